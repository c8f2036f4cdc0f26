using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace PdfControlLibrary.Tests
{
    /// <summary>
    /// A temporary Reader folder on PATH whose AcroRd32.exe and SetAcrobatPage.exe record their
    /// name, working directory and arguments, one line a start.
    /// </summary>
    public class FakeReader : IDisposable
    {
        private readonly string oldPath = Environment.GetEnvironmentVariable("PATH");

        public FakeReader()
        {
            Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Folder);
            foreach (string name in new[] { "AcroRd32.exe", "SetAcrobatPage.exe" })
            {
                string script = Path.Combine(Folder, name);
                File.WriteAllText(script, "#!/bin/sh\nline=\"$(basename \"$0\") $PWD\"\nfor a; do line=\"$line [$a]\"; done\necho \"$line\" >> \"$(dirname \"$0\")/calls.log\"\n");
                Process.Start("chmod", $"+x \"{script}\"").WaitForExit();
            }
            Environment.SetEnvironmentVariable("PATH", Folder + Path.PathSeparator + oldPath);
        }

        public string Folder { get; }

        /// <summary>
        /// Waits for the given number of recorded starts and returns them.
        /// </summary>
        public List<string> Calls(int count)
        {
            string log = Path.Combine(Folder, "calls.log");
            for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); i++)
            {
                Thread.Sleep(50);
            }
            return File.Exists(log) ? File.ReadAllLines(log).ToList() : new List<string>();
        }

        /// <summary>
        /// A new empty folder, removed with this one; with AcroRd32.exe in it, it counts as a Reader
        /// folder.
        /// </summary>
        public string NewFolder(bool withReader = false)
        {
            string folder = Path.Combine(Folder, Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            if (withReader)
            {
                File.WriteAllText(Path.Combine(folder, "AcroRd32.exe"), string.Empty);
            }
            return folder;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", oldPath);
            Directory.Delete(Folder, true);
        }
    }
}
