/*
 * Hosts the ActiveX PDF viewer inside a Windows Forms user control and forwards file loading, page
 * navigation and named-destination navigation to it. The constructor creates the ActiveX control
 * and records whether that worked. Each public method checks that flag and throws if it is false,
 * and the resize handler keeps the viewer sized to the control.
 */
using System;
using System.Windows.Forms;
using AxAcroPDFLib;

using Core.Lib.Interface;

namespace PdfControlLibrary
{
    public partial class PdfCtrl : UserControl
    {
#region members
        /// <summary>
        /// Set only after InitializeComponent returns; stays false if creating the ActiveX control
        /// threw.
        /// </summary>
        protected bool             ifInitialized = false;
        protected ICustomLogger    logger        = null;
#endregion

        public PdfCtrl(ICustomLogger logger)
        {
            this.logger = logger;

            try
            {
                InitializeComponent();
                ifInitialized = true;
            }
            catch
            {
                // Construction still succeeds, so the failure only surfaces later, as an exception
                // from any load or navigation call.
                logger.Error("Error while instantiating AxAdobePDFLib");
            }
        }

        // Load/Refresh a specific PDF file
        //
        public void Goto(string destination)
        {
            if(!ifInitialized)
            {
                throw new Exception("PdfCtrl was not properly initialized");
            }

            // Jumps to a named destination in the document already loaded; it does not load a
            // file.
            axAcroPDF1.setNamedDest(destination);
        }

        // Load/Refresh a specific PDF File
        //
        public void GoToAcrobatReaderPage(int pageNumber)
        {
            if(!ifInitialized)
            {
                throw new Exception("PdfCtrl was not properly initialized");
            }

            axAcroPDF1.setCurrentPage(pageNumber);
        }

        // Load/Refresh a specific PDF File
        //
        public void LoadFile(string Filename)
        {
            if(!ifInitialized)
            {
                throw new Exception("PdfCtrl was not properly initialized");
            }

            axAcroPDF1.LoadFile(Filename);
        }

        private void PdfCtrl_Resize(object sender, EventArgs e)
        {
            // The designer places the viewer at (3,3), so copying the full width and height makes
            // it overhang the right and bottom edges by 3 pixels.
            this.axAcroPDF1.Width  = this.Width;
            this.axAcroPDF1.Height = this.Height;
        }
    }
}
