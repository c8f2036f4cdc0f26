using System.Collections.Generic;
using Core.Lib.Interface;

namespace PdfControlLibrary.Tests
{
    /// <summary>
    /// The caller's logger: keeps each line it is given.
    /// </summary>
    public class RecordingLogger : ICustomLogger
    {
        public List<string> Lines { get; } = new List<string>();

        public void Error(string message)
        {
            Lines.Add("Error: " + message);
        }

        public void Warn(string message)
        {
            Lines.Add("Warn: " + message);
        }
    }
}
