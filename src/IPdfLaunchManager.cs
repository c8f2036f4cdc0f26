/*
 * Names the PDF launch levels, from a plain shell open up to the embedded ActiveX viewer, and the
 * two calls used to open a file.
 */
namespace PdfControlLibrary
{
    public enum PdfLaunchStrategyEnum
    {
        Unknown = 0x0,
        ShellExecute = 0x1,
        RunAcrobat = 0x2,
        ActiveX = 0x4
    }

    public interface IPdfLaunchManager
    {
        void LoadFile(string fileName, string destination);

        void OpenFileInAcrobatReaderAtPage(string filePath, int translatedManualPage);
    }
}
