/*
 * Builds the example's launch manager and drives it from the command line. A console logger and
 * PdfViewerForm, registered for IPdfViewer, go into a Unity container. The manager gets that
 * container along with the Reader folder from app settings. The arguments after the file are
 * handled in order, and then the message loop runs on the first open form.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Core.Lib.Interface;
using PdfControlLibrary;
using Unity;

namespace PdfExample
{
    public static class Program
    {
        /// <summary>
        /// PdfExample file.pdf [page | destination]...: opens the file, then at each page number
        /// or named destination, and runs while a viewer window is open.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: PdfExample file.pdf [page | destination]...");
                return;
            }

            var logger = new ConsoleLogger();
            var container = new UnityContainer();
            container.RegisterInstance<ICustomLogger>(logger);
            container.RegisterType<IPdfViewer, PdfViewerForm>();

            var manager = new PdfLaunchManager(logger, container, ConfigurationManager.AppSettings["AdobeReaderFixedInstallPath"]);

            string file = args[0];
            // With only a file given, it is opened once; otherwise each later argument opens it
            // again at that page or destination.
            if (args.Length == 1)
            {
                manager.OpenFileInAcrobatReader(file);
            }

            for (int i = 1; i < args.Length; i++)
            {
                int page;
                // A whole number such as 3 is a page; anything else, such as Intro or 3.5, is a
                // named destination.
                if (int.TryParse(args[i], out page))
                {
                    manager.OpenFileInAcrobatReaderAtPage(file, page);
                }
                else
                {
                    manager.LoadFile(file, args[i]);
                }
            }

            // If no form is open, Main returns without running a message loop.
            if (Application.OpenForms.Count > 0)
            {
                Application.Run(Application.OpenForms[0]);
            }
        }
    }
}
