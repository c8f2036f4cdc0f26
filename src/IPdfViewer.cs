/*
 * Viewer contract that the ActiveX strategy resolves from the container; IsClosed tells it when to
 * fetch a fresh viewer.
 */
namespace PdfControlLibrary
{
    public interface IPdfViewer
    {
        bool IsClosed { get; set; }

        void Dispose();
        bool Goto(string destination);
        bool GoToAcrobatReaderPage(int pageNumber);
        bool LoadFile(string Filename);
        bool LoadFile(string Filename, string destination);
    }
}
