/*
 * Tests how PdfLaunchRunAcrobatStrategy picks the folder it starts AcroRd32.exe in. It looks at
 * per-version registry keys in LocalMachine, then CurrentUser, then the fixed folder from the
 * constructor, and takes a folder only if it holds AcroRd32.exe. Installer writes a version's
 * Installer\Path and creates its folder under the FakeReader. FolderFound reads the chosen folder
 * back from the latest start's working directory. The page control used for version 8, quote
 * stripping, and failure with no Reader folder are also covered.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace PdfControlLibrary.Tests
{
    /// <summary>
    /// Writes Reader's keys only under Software\Adobe\Acrobat Reader, and removes them after each
    /// test. The folder a start ran in tells which Reader folder was found.
    /// </summary>
    public class PdfLaunchRunAcrobatStrategyTests : IDisposable
    {
        private const string AdobeKey = @"Software\Adobe\Acrobat Reader";
        private const string File = "/m/a.pdf";

        private readonly FakeReader reader = new FakeReader();
        /// <summary>
        /// Counts the starts made so far, so FolderFound waits until the new start is logged.
        /// </summary>
        private int starts = 0;

        public void Dispose()
        {
            foreach (RegistryKey hive in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                // Passing false means a missing key raises no error.
                hive.DeleteSubKeyTree(AdobeKey, false);
                using (var adobe = hive.OpenSubKey(@"Software\Adobe"))
                {
                    // Software\Adobe is deleted only when it is left empty, so other keys under it
                    // survive.
                    if (adobe != null && adobe.SubKeyCount == 0 && adobe.ValueCount == 0)
                    {
                        hive.DeleteSubKey(@"Software\Adobe");
                    }
                }
            }
            reader.Dispose();
        }

        private static void SetPath(RegistryKey hive, string version, string subKey, string name, string folder)
        {
            using (var key = hive.CreateSubKey($@"{AdobeKey}\{version}\{subKey}"))
            {
                key.SetValue(name, folder);
            }
        }

        private string Installer(RegistryKey hive, string version, bool withReader = true)
        {
            string folder = reader.NewFolder(withReader);
            SetPath(hive, version, "Installer", "Path", folder);
            return folder;
        }

        /// <summary>
        /// The folder AcroRd32.exe was started in, with the fake reader's folder as fixed setting.
        /// </summary>
        private string FolderFound()
        {
            Assert.True(new PdfLaunchRunAcrobatStrategy(new RecordingLogger(), reader.Folder).OpenFileInAcrobatReader(File));
            // A log line holds the name, the working directory and then bracketed arguments. Field
            // 1 is the folder only while its path has no space.
            return reader.Calls(++starts).Last().Split(' ')[1];
        }

        [Fact]
        public void ReadsLocalMachineThenCurrentUserThenFixedSettingAndNeedsAcroRd32()
        {
            string machine = Installer(Registry.LocalMachine, "11.0");
            string user = Installer(Registry.CurrentUser, "11.0");
            // With both hives set, LocalMachine wins.
            Assert.Equal(machine, FolderFound());

            // Pointing the same version at a folder without AcroRd32.exe makes that entry skipped,
            // so CurrentUser's folder is used next.
            Installer(Registry.LocalMachine, "11.0", withReader: false);
            Assert.Equal(user, FolderFound());

            // With neither hive usable, the fixed folder is used.
            Installer(Registry.CurrentUser, "11.0", withReader: false);
            Assert.Equal(reader.Folder, FolderFound());
        }

        [Fact]
        public void HighestNumericVersionWinsAndDcBeatsAll()
        {
            // Versions compare as numbers, so 11.0 beats 10.1 and 9.5, although "9.5" sorts after
            // "11.0" as text. A DC key then beats every numeric version.
            Installer(Registry.LocalMachine, "9.5");
            string eleven = Installer(Registry.LocalMachine, "11.0");
            Installer(Registry.LocalMachine, "10.1");
            Assert.Equal(eleven, FolderFound());

            string dc = Installer(Registry.LocalMachine, "DC");
            Assert.Equal(dc, FolderFound());
        }

        [Fact]
        public void ReadsInstallerPathThenInstallPathDefaultValue()
        {
            string installer = Installer(Registry.LocalMachine, "11.0");
            string installPath = reader.NewFolder(withReader: true);
            // An empty value name writes the key's default value.
            SetPath(Registry.LocalMachine, "11.0", "InstallPath", "", installPath);
            // Installer\Path is preferred while its folder holds the Reader; once it does not, the
            // InstallPath default value is used.
            Assert.Equal(installer, FolderFound());

            Installer(Registry.LocalMachine, "11.0", withReader: false);
            Assert.Equal(installPath, FolderFound());
        }

        [Fact]
        public void VersionEightSetsPageThroughEdit3()
        {
            Installer(Registry.LocalMachine, "8.0");

            // With no fixed folder, only the version 8.0 registry entry can be found, and for it
            // the page goes to Edit3 instead of Edit5.
            Assert.True(new PdfLaunchRunAcrobatStrategy(new RecordingLogger(), null).OpenFileInAcrobatReaderAtPage(File, 5));

            Assert.Contains(reader.Calls(2), call => call.StartsWith("SetAcrobatPage.exe ") && call.EndsWith(" [5] [AcrobatSDIWindow] [Edit3]"));
        }

        [Fact]
        public void StripsQuotesFromFileAndDestination()
        {
            var strategy = new PdfLaunchRunAcrobatStrategy(new RecordingLogger(), reader.Folder);

            // Double quotes are removed before starting, so /m/"a.pdf and In"tro arrive as
            // /m/a.pdf and Intro.
            Assert.True(strategy.LoadFile("/m/\"a.pdf", "In\"tro"));
            Assert.True(strategy.OpenFileInAcrobatReader("/m/a.pdf\""));

            var calls = reader.Calls(2);
            Assert.Contains($"AcroRd32.exe {reader.Folder} [/A] [namedest=Intro] [{File}]", calls);
            Assert.Contains($"AcroRd32.exe {reader.Folder} [{File}]", calls);
        }

        [Fact]
        public void WithoutReaderEveryOperationFails()
        {
            // AcroRd32.exe is still on PATH here, yet with this empty fixed folder and no registry
            // keys each call returns false.
            var strategy = new PdfLaunchRunAcrobatStrategy(new RecordingLogger(), reader.NewFolder());

            Assert.False(strategy.OpenFileInAcrobatReader(File));
            Assert.False(strategy.OpenFileInAcrobatReaderAtPage(File, 1));
            Assert.False(strategy.LoadFile(File));
            Assert.False(strategy.LoadFile(File, "Intro"));
            Assert.False(strategy.GoToAcrobatReaderPage(1));
        }
    }
}
