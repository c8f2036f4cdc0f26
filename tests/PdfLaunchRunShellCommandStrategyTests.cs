/*
 * Checks that PdfLaunchRunShellCommandStrategy hands the file to the system and drops page and
 * destination. The FakeReader's executable script is opened directly, so each open is logged as
 * one start with no arguments.
 */
using System.IO;
using Xunit;

namespace PdfControlLibrary.Tests
{
    public class PdfLaunchRunShellCommandStrategyTests
    {
        [Fact]
        public void OpensFileWithTheSystemHandlerIgnoringPageAndDestination()
        {
            // An executable file is one the system opens by running it; it records its arguments.
            using (var reader = new FakeReader())
            {
                var strategy = new PdfLaunchRunShellCommandStrategy(new RecordingLogger());
                string file = Path.Combine(reader.Folder, "AcroRd32.exe");

                Assert.True(strategy.OpenFileInAcrobatReaderAtPage(file, 5));
                Assert.True(strategy.LoadFile(file, "Intro"));
                // Going to a page reports success yet starts nothing, so only two starts are
                // logged.
                Assert.True(strategy.GoToAcrobatReaderPage(3));

                Assert.Equal(new[] { $"AcroRd32.exe {reader.Folder}", $"AcroRd32.exe {reader.Folder}" }, reader.Calls(2));
            }
        }
    }
}
