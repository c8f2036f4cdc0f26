/*
 * Launch level that shows PDFs in an embedded viewer resolved from the Unity container. Every
 * operation first calls RefreshViewer, which resolves a viewer when none is held or the last one
 * reports closed, and then delegates to that viewer. Any exception, refusal or missing viewer is
 * reported as false, which the launch manager treats as the signal to drop to a lower level.
 */
using Core.Lib.Interface;
using Unity;

namespace PdfControlLibrary
{
    public class PdfLaunchActiveXAcrobatStrategy : PdfLaunchStrategyBase
    {
        protected IUnityContainer container = null;
        protected ICustomLogger   logger    = null;
        protected IPdfViewer      pdfViewer = null;


        //-----------------------------------------------------------------
        public PdfLaunchActiveXAcrobatStrategy(ICustomLogger logger, IUnityContainer container)
        {
            this.logger = logger;
            this.container = container;
        }


        public override bool GoToAcrobatReaderPage(int pageNumber)
        {
            if (!RefreshViewer())
            {
                return false;
            }

            try
            {
                // Negative pages are refused here, so the manager falls back instead of passing
                // them to the viewer.
                if (pageNumber < 0)
                {
                    return false;
                }

                return pdfViewer.GoToAcrobatReaderPage(pageNumber);
            }
            catch
            {
                return false;
            }
        }


        /// Note: pdfViewer's LoadFile parameter usage is different from ours.
        /// Since there is no way to simply use the library as is, the ctrl has 
        /// one more param (the destination).
        /// Therefore instead of referring to this class, we have to refer to 
        /// the actual control in the upper layer.
        //
        public override bool LoadFile(string fileName)
        {
            if (!RefreshViewer())
            {
                return false;
            }

            try
            {
                return pdfViewer.LoadFile(fileName);
            }
            catch
            {
                return false;
            }
        }


        public override bool LoadFile(string fileName, string destination)
        {
            if (!RefreshViewer())
            {
                return false;
            }

            try
            {
                // Both arguments are forwarded unchanged to the viewer's two-argument load.
                return pdfViewer.LoadFile(fileName, destination);
            }
            catch
            {
                return false;
            }
        }


        public override bool OpenFileInAcrobatReader(string fileName)
        {
            return LoadFile(fileName);
        }


        public override bool OpenFileInAcrobatReaderAtPage(string fileName, int pageNumber)
        {
            // Both steps must succeed: a failed load skips page navigation, and a failure in
            // either step returns false.
            if (!LoadFile(fileName))
            {
                return false;
            }

            if (!GoToAcrobatReaderPage(pageNumber))
            {
                return false;
            }

            return true;
        }


        protected override void Dispose(bool disposing)
        {
            // Releases the viewer and clears the reference, so a later RefreshViewer would resolve
            // a new one.
            if (null != pdfViewer)
            {
                pdfViewer.Dispose();
                pdfViewer = null;
            }
        }

        private bool RefreshViewer()
        {
            try
            {
                // A viewer that reports IsClosed is disposed before a new one is resolved, so at
                // most one viewer is held at a time.
                if ((null == pdfViewer) || (pdfViewer.IsClosed))
                {
                    if (null != pdfViewer)
                    {
                        pdfViewer.Dispose();
                    }
                    pdfViewer = container.Resolve<IPdfViewer>();
                }
            }
            catch
            {
                return false;
            }

            // Resolve returning null counts as a failure, just like an exception.
            if (null == pdfViewer)
            {
                return false;
            }

            return true;
        }
    }
}
