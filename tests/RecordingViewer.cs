/*
 * Records each IPdfViewer call as a line of its name and arguments for tests to compare. Each call
 * returns true, except that either LoadFile throws FileNotFoundException for MissingFile. Tests
 * set IsClosed to act as a closed window, and Dispose only sets IsDisposed, so tests can see the
 * viewer was dropped.
 */
using System.Collections.Generic;
using System.IO;

namespace PdfControlLibrary.Tests
{
    /// <summary>
    /// The caller's viewer window, as the upper layer registers it: keeps each call it gets, and
    /// throws while loading MissingFile.
    /// </summary>
    public class RecordingViewer : IPdfViewer
    {
        public const string MissingFile = "/missing/a.pdf";

        public List<string> Calls { get; } = new List<string>();

        public bool IsClosed { get; set; }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }

        public bool Goto(string destination)
        {
            Calls.Add($"Goto {destination}");
            return true;
        }

        public bool GoToAcrobatReaderPage(int pageNumber)
        {
            Calls.Add($"GoToAcrobatReaderPage {pageNumber}");
            return true;
        }

        public bool LoadFile(string Filename)
        {
            // The call is recorded before the throw, so a failed load still shows in Calls.
            Calls.Add($"LoadFile {Filename}");
            if (Filename == MissingFile)
            {
                throw new FileNotFoundException(Filename);
            }
            return true;
        }

        public bool LoadFile(string Filename, string destination)
        {
            // The destination is recorded with the file in one line, so tests can tell this call
            // from a load followed by Goto.
            Calls.Add($"LoadFile {Filename} {destination}");
            if (Filename == MissingFile)
            {
                throw new FileNotFoundException(Filename);
            }
            return true;
        }
    }
}
