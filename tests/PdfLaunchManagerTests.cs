/*
 * Tests PdfLaunchManager's order of strategies: a viewer resolved from a Unity container, then
 * AcroRd32.exe started from a Reader folder, then the system opening the file. A warning is logged
 * at each step down, and an error once none is left. ManagerWithViewer registers a factory that
 * keeps every resolved viewer in creation order, so tests can count viewers and check each one's
 * calls. Tests that reach the second strategy put a FakeReader folder on PATH and read back its
 * recorded starts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Unity;
using Xunit;

namespace PdfControlLibrary.Tests
{
    public class PdfLaunchManagerTests
    {
        /// <summary>
        /// This path is never created; the recording viewer and the recorded starts take it only as
        /// text.
        /// </summary>
        private const string File = "/m/a.pdf";

        private readonly RecordingLogger logger = new RecordingLogger();
        private readonly List<RecordingViewer> viewers = new List<RecordingViewer>();

        private PdfLaunchManager ManagerWithViewer(string readerFolder = null)
        {
            var container = new UnityContainer();
            // The factory runs on every resolve, so a second viewer appears only when the manager
            // resolves again.
            container.RegisterFactory<IPdfViewer>(c =>
            {
                var viewer = new RecordingViewer();
                viewers.Add(viewer);
                return viewer;
            });
            return new PdfLaunchManager(logger, container, readerFolder);
        }

        [Fact]
        public void OpensFileInTheViewer()
        {
            var manager = ManagerWithViewer();

            manager.OpenFileInAcrobatReader(File);
            manager.LoadFile(File);

            // Both calls reach the single viewer, so the manager keeps the one it resolved, and
            // both methods arrive as a one-argument load.
            Assert.Equal(new[] { $"LoadFile {File}", $"LoadFile {File}" }, viewers.Single().Calls);
        }

        [Fact]
        public void OpensFileAtDestinationInTheViewer()
        {
            IPdfLaunchManager manager = ManagerWithViewer();

            manager.LoadFile(File, "Intro");

            // The destination goes through in the one call rather than as a load followed by Goto.
            Assert.Equal(new[] { $"LoadFile {File} Intro" }, viewers.Single().Calls);
        }

        [Fact]
        public void OpensFileAtPageAndGoesToPageInTheViewer()
        {
            var manager = ManagerWithViewer();

            ((IPdfLaunchManager)manager).OpenFileInAcrobatReaderAtPage(File, 5);
            manager.GoToAcrobatReaderPage(7);

            // Opening at page 5 becomes a load and then a page change, and the later page 7 goes
            // to the same viewer.
            Assert.Equal(new[] { $"LoadFile {File}", "GoToAcrobatReaderPage 5", "GoToAcrobatReaderPage 7" }, viewers.Single().Calls);
            Assert.Empty(logger.Lines);
        }

        [Fact]
        public void ResolvesViewerOnFirstUseAndAgainAfterItIsClosed()
        {
            var manager = ManagerWithViewer();
            // Constructing the manager resolves nothing; the first viewer appears with the first
            // call.
            Assert.Empty(viewers);

            manager.LoadFile(File, "Intro");
            // Once the viewer reports closed, the next call disposes it and resolves a new one,
            // which gets only the page change, not a reload.
            viewers[0].IsClosed = true;
            manager.GoToAcrobatReaderPage(2);

            Assert.Equal(2, viewers.Count);
            Assert.True(viewers[0].IsDisposed);
            Assert.Equal(new[] { "GoToAcrobatReaderPage 2" }, viewers[1].Calls);
        }

        [Fact]
        public void DowngradesToRunAcrobatWhenNoViewerIsRegisteredAndStaysThere()
        {
            using (var reader = new FakeReader())
            {
                // An empty container cannot resolve IPdfViewer, so the first call falls back to
                // AcroRd32.exe, whose logged working directory is reader.Folder.
                var manager = new PdfLaunchManager(logger, new UnityContainer(), reader.Folder);

                manager.OpenFileInAcrobatReaderAtPage(File, 5);
                // Two starts are expected: AcroRd32.exe with /A page=5, then SetAcrobatPage.exe
                // with 5, AcrobatSDIWindow and Edit5.
                var calls = reader.Calls(2);
                Assert.Contains($"AcroRd32.exe {reader.Folder} [/A] [page=5] [{File}]", calls);
                Assert.Contains(calls, call => call.StartsWith("SetAcrobatPage.exe ") && call.EndsWith(" [5] [AcrobatSDIWindow] [Edit5]"));
                Assert.Equal(new[] { "Warn: Downgrading PDF launch strategy from ActiveX to RunAcrobat" }, logger.Lines);

                // No second warning appears, so the downgrade lasts for the manager's lifetime.
                manager.LoadFile(File, "Intro");
                Assert.Equal($"AcroRd32.exe {reader.Folder} [/A] [namedest=Intro] [{File}]", reader.Calls(3).Last());
                Assert.Single(logger.Lines);
                Assert.True(manager.HasInstalledAdobeReader);
            }
        }

        [Fact]
        public void NegativePageInTheViewerDowngrades()
        {
            using (var reader = new FakeReader())
            {
                var manager = ManagerWithViewer(reader.Folder);

                // Page -1 makes the viewer strategy give up: the viewer is disposed and
                // AcroRd32.exe still gets page=-1 unchanged.
                manager.OpenFileInAcrobatReaderAtPage(File, -1);

                Assert.True(viewers.Single().IsDisposed);
                Assert.Equal($"AcroRd32.exe {reader.Folder} [/A] [page=-1] [{File}]", reader.Calls(1).Single());
                Assert.Equal(new[] { "Warn: Downgrading PDF launch strategy from ActiveX to RunAcrobat" }, logger.Lines);
            }
        }

        [Fact]
        public void ViewerThatThrowsWhileLoadingDowngrades()
        {
            using (var reader = new FakeReader())
            {
                // Each call gets its own manager, so each logs its own downgrade after the viewer
                // throws on MissingFile.
                ManagerWithViewer(reader.Folder).OpenFileInAcrobatReader(RecordingViewer.MissingFile);
                ManagerWithViewer(reader.Folder).LoadFile(RecordingViewer.MissingFile, "Intro");

                var calls = reader.Calls(2);
                // Opening without a page or destination passes only the file, with no /A.
                Assert.Contains($"AcroRd32.exe {reader.Folder} [{RecordingViewer.MissingFile}]", calls);
                Assert.Contains($"AcroRd32.exe {reader.Folder} [/A] [namedest=Intro] [{RecordingViewer.MissingFile}]", calls);
                string downgrade = "Warn: Downgrading PDF launch strategy from ActiveX to RunAcrobat";
                Assert.Equal(new[] { downgrade, downgrade }, logger.Lines);
            }
        }

        [Fact]
        public void WhenEveryStrategyFailsLogsAndShowsTheInstallMessageOnce()
        {
            // With an empty container and no fixed Reader folder, the last strategy also fails,
            // because the file does not exist.
            var manager = new PdfLaunchManager(logger, new UnityContainer(), null);
            int boxes = 0;
            // This WinForms timer ticks only while a message loop runs, such as the message box's.
            // It closes and counts each open form so the test does not block.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    {
                        boxes++;
                        box.Close();
                    }
                };
                timer.Start();

                // ShellExecute fails too: the file cannot be opened.
                manager.OpenFileInAcrobatReaderAtPage("/missing/a.pdf", 1);
                manager.LoadFile("/missing/a.pdf", "Intro");
            }

            // There is one box across two calls, and the second call logs nothing more once no
            // strategies are left.
            Assert.Equal(1, boxes);
            Assert.False(manager.HasInstalledAdobeReader);
            Assert.Equal(new[]
            {
                "Warn: Downgrading PDF launch strategy from ActiveX to RunAcrobat",
                "Warn: Downgrading PDF launch strategy from RunAcrobat to ShellExecute",
                "Warn: Downgrading PDF launch strategy from ShellExecute - no more strategies available",
                "Error: Unable to launch PDF file in any way"
            }, logger.Lines);
        }
    }
}
