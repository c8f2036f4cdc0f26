/*
 * Hosts the PDF control in a window and turns each viewer call into a bool, with Try mapping any
 * exception to false. LoadFile shows the form only after the control has loaded the file. The
 * two-argument LoadFile goes to the destination only when that load succeeded. IsClosed turns true
 * when the window closes, so whoever holds the viewer can tell it is gone.
 */
using System;
using System.Windows.Forms;
using Core.Lib.Interface;
using PdfControlLibrary;

namespace PdfExample
{
    /// <summary>
    /// The viewer window that the launch manager resolves from the container: a PdfCtrl filling a
    /// Form. Each call returns false where PdfCtrl throws.
    /// </summary>
    public class PdfViewerForm : Form, IPdfViewer
    {
        private readonly PdfCtrl pdfCtrl;

        public PdfViewerForm(ICustomLogger logger)
        {
            pdfCtrl = new PdfCtrl(logger) { Dock = DockStyle.Fill };
            Controls.Add(pdfCtrl);
        }

        public bool IsClosed { get; set; }

        public bool Goto(string destination)
        {
            return Try(() => pdfCtrl.Goto(destination));
        }

        public bool GoToAcrobatReaderPage(int pageNumber)
        {
            return Try(() => pdfCtrl.GoToAcrobatReaderPage(pageNumber));
        }

        public bool LoadFile(string Filename)
        {
            // If the control throws while loading, Show is skipped and the window stays hidden.
            return Try(() => { pdfCtrl.LoadFile(Filename); Show(); });
        }

        public bool LoadFile(string Filename, string destination)
        {
            // && short-circuits, so a failed load returns false without calling Goto.
            return LoadFile(Filename) && Goto(destination);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Set before the base handler raises FormClosed, so handlers of that event already see
            // IsClosed as true.
            IsClosed = true;
            base.OnFormClosed(e);
        }

        private static bool Try(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
