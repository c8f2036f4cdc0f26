/*
 * Last launch level: hands the PDF path to the operating system shell, which opens it with the
 * application associated with the file. Page numbers and named destinations are ignored.
 */
using System.Diagnostics;
using System.IO;
using Core.Lib.Interface;

namespace PdfControlLibrary
{
    public class PdfLaunchRunShellCommandStrategy : PdfLaunchStrategyBase
    {
        protected ICustomLogger logger = null;

        public PdfLaunchRunShellCommandStrategy(ICustomLogger logger)
        {
            this.logger = logger;
        }

        public override bool GoToAcrobatReaderPage(int pageNumber)
        {
            // Always succeeds without navigating, so page requests never trigger a further
            // downgrade.
            return true;
        }

        public override bool LoadFile(string fileName)
        {
            return OpenFileInAcrobatReader(fileName);
        }

        public override bool LoadFile(string fileName, string destination)
        {
            // The destination is dropped.
            return LoadFile(fileName);
        }

        public override bool OpenFileInAcrobatReader(string fileName)
        {
            try
            {
                OpenFileWithArguments(fileName);
                return true;
            }
            catch
            {
                // A start failure returns false, which in the manager ends the chain with the
                // error message.
                return false;
            }
        }

        public override bool OpenFileInAcrobatReaderAtPage(string fileName, int pageNumber)
        {
            return OpenFileInAcrobatReader(fileName);
        }

        private void OpenFileWithArguments(string filePath)
        {
            // The working directory is the file's own folder, and UseShellExecute makes the shell
            // choose the program by file association.
            string directory = Path.GetDirectoryName(filePath); 
            var processStart = new ProcessStartInfo
            {
                WorkingDirectory=directory,  
                FileName = filePath,
                UseShellExecute = true
            };
            Process.Start(processStart);
        }
    }
}
