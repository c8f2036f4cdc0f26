/*
 * Checks PdfCtrl against the AxAcroPDF it hosts as its first child. After a file loads, the
 * child's text shows the last destination or page sent. Resizing PdfCtrl resizes the child to the
 * same size, and nothing is logged.
 */
using System.IO;
using System.Windows.Forms;
using AxAcroPDFLib;
using Xunit;

namespace PdfControlLibrary.Tests
{
    public class PdfCtrlTests
    {
        [Fact]
        public void LoadsFileGoesToDestinationAndPageAndFillsItsAreaOnResize()
        {
            // GetTempFileName creates the file, so the viewer's File.Exists check passes.
            string file = Path.GetTempFileName();
            var logger = new RecordingLogger();
            using (var form = new Form())
            using (var pdfCtrl = new PdfCtrl(logger))
            {
                form.Controls.Add(pdfCtrl);
                var viewer = (AxAcroPDF)pdfCtrl.Controls[0];

                pdfCtrl.LoadFile(file);
                pdfCtrl.Goto("Intro");
                Assert.Equal($"{file}\ndestination Intro", viewer.Text);
                pdfCtrl.GoToAcrobatReaderPage(3);
                Assert.Equal($"{file}\npage 3", viewer.Text);

                pdfCtrl.Size = new System.Drawing.Size(640, 480);
                Assert.Equal(new System.Drawing.Size(640, 480), viewer.Size);
                Assert.Empty(logger.Lines);
            }
            File.Delete(file);
        }
    }
}
