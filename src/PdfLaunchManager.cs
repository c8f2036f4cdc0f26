/*
 * Opens PDFs through a chain of launch strategies. It starts with the embedded ActiveX viewer,
 * falls back to running the reader executable, and then to a plain shell open. Every public
 * operation goes through RunStrategy, which repeats the same action on the next lower level each
 * time a strategy reports failure. The current strategy and its enum id are shared state that
 * RunStrategy changes, so a downgrade persists for all later calls.
 */
using System;
using System.Windows.Forms;
using Core.Lib.Interface;
using Unity;

namespace PdfControlLibrary
{
    public class PdfLaunchManager : IPdfLaunchManager
    {
        protected IUnityContainer container = null;
        
        /// <summary>
        /// Null once every level has failed; RunStrategy then returns at once without doing
        /// anything.
        /// </summary>
        protected PdfLaunchStrategyBase currentStrategy = null;
        protected PdfLaunchStrategyEnum currentStrategyId = PdfLaunchStrategyEnum.Unknown;
        
        protected ICustomLogger logger = null;

        private readonly string adobeReaderFixedInstallPathSetting;


        public PdfLaunchManager(ICustomLogger logger, IUnityContainer container, string adobeReaderFixedInstallPathSetting)
        {
            this.logger = logger;
            this.container = container;
            this.adobeReaderFixedInstallPathSetting = adobeReaderFixedInstallPathSetting;
            currentStrategyId = GetDefaultStrategyId();
            currentStrategy = GetStrategyByEnum(currentStrategyId);
        }

        public bool HasInstalledAdobeReader
        {
            // Becomes false only after RunStrategy has fallen past the shell level, because the
            // constructor always starts at ActiveX.
            get { return currentStrategyId != PdfLaunchStrategyEnum.Unknown; }
        }

        /// <summary>
        /// Steps one level down: ActiveX gives RunAcrobat, RunAcrobat gives ShellExecute, and
        /// ShellExecute or any other value gives Unknown, which ends the chain.
        /// </summary>
        public PdfLaunchStrategyEnum DowngradeStrategy(PdfLaunchStrategyEnum id)
        {
            switch (id)
            {
                case PdfLaunchStrategyEnum.ActiveX: return PdfLaunchStrategyEnum.RunAcrobat;
                case PdfLaunchStrategyEnum.RunAcrobat: return PdfLaunchStrategyEnum.ShellExecute;
                case PdfLaunchStrategyEnum.ShellExecute:
                case PdfLaunchStrategyEnum.Unknown:
                default:
                    return PdfLaunchStrategyEnum.Unknown;
            }
        }

        /// <summary>
        /// Builds a new instance without touching the current strategy or its id.
        /// </summary>
        public PdfLaunchStrategyBase GetDefaultStrategy()
        {
            return GetStrategyByEnum(GetDefaultStrategyId());
        }

        public PdfLaunchStrategyBase GetLowerStrategy(PdfLaunchStrategyEnum id)
        {
            // Replaces the current strategy with a new instance one level below id;
            // currentStrategyId is not updated here.
            currentStrategy = GetStrategyByEnum(DowngradeStrategy(id));
            return currentStrategy;
        }

        public PdfLaunchStrategyBase GetStrategyByEnum(PdfLaunchStrategyEnum id)
        {
            switch (id)
            {
                case PdfLaunchStrategyEnum.ActiveX:
                    return new PdfLaunchActiveXAcrobatStrategy(logger, container);
                case PdfLaunchStrategyEnum.RunAcrobat:
                    return new PdfLaunchRunAcrobatStrategy(logger, adobeReaderFixedInstallPathSetting);
                case PdfLaunchStrategyEnum.ShellExecute:
                    return new PdfLaunchRunShellCommandStrategy(logger);
                // Unknown maps to null, which RunStrategy treats as no strategy left.
                case PdfLaunchStrategyEnum.Unknown:
                default:
                    return null;
            }
        }

        public void GoToAcrobatReaderPage(int pageNumber)
        {
            RunStrategy(strategy => strategy.GoToAcrobatReaderPage(pageNumber));
        }

        public void LoadFile(string fileName)
        {
            // The single-argument load is routed to the open call, not to the strategy's LoadFile.
            OpenFileInAcrobatReader(fileName);
        }

        public void LoadFile(string fileName, string destination)
        {
            RunStrategy(strategy => strategy.LoadFile(fileName, destination));
        }

        public void OpenFileInAcrobatReader(string filePath)
        {
            RunStrategy(strategy => strategy.OpenFileInAcrobatReader(filePath));
        }

        public void OpenFileInAcrobatReaderAtPage(string filePath, int translatedManualPage)
        {
            RunStrategy(strategy => strategy.OpenFileInAcrobatReaderAtPage(filePath, translatedManualPage));
        }

        //-----------------------------------------------------------------
        protected void RunStrategy(Func<PdfLaunchStrategyBase, bool> action)
        {
            if (null == currentStrategy)
            {
                return;
            }

            bool result = false;

            // Example: ActiveX returns false, so it is disposed, RunAcrobat is built and the same
            // action runs again. If RunAcrobat and then the shell level also fail, the id reaches
            // Unknown and the method leaves through the message box.
            while (!result)
            {
                result = action(currentStrategy);
                if (!result)
                {
                    // Built before the id changes, so the log names the level that just failed.
                    string downgradeStrategyMessage = $"Downgrading PDF launch strategy from {currentStrategyId}";

                    // The failed strategy is disposed before its replacement is created, which
                    // lets the ActiveX level release its viewer.
                    currentStrategy.Dispose();
                    currentStrategy = null;

                    currentStrategyId = DowngradeStrategy(currentStrategyId);

                    currentStrategy = GetStrategyByEnum(currentStrategyId);
                    if (null == currentStrategy)
                    {
                        logger.Warn($"{downgradeStrategyMessage} - no more strategies available");
                        logger.Error("Unable to launch PDF file in any way");
                        MessageBox.Show("In order to use help, install the latest Adobe reader from www.adobe.com", "Adobe reader not installed or version too old", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }

                    logger.Warn($"{downgradeStrategyMessage} to {currentStrategyId}");
                }
            }
        }

        private PdfLaunchStrategyEnum GetDefaultStrategyId()
        {
            return PdfLaunchStrategyEnum.ActiveX;
        }
    }
}
