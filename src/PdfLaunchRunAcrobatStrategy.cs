/*
 * Launch level that starts the reader executable directly with command-line arguments. The
 * constructor locates the install folder once: it checks the registry under the local machine,
 * then under the current user, then a configured fixed path. An empty result makes every operation
 * return false. Opening at a page passes a page argument and also runs a helper program, which
 * receives a control id chosen from the detected major version.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Core.Lib.Interface;
using Core.Lib.Utils;
using Microsoft.Win32;

namespace PdfControlLibrary
{
    public class PdfLaunchRunAcrobatStrategy : PdfLaunchStrategyBase
    {
        protected string adobeReaderFixedInstallPathSetting = null;
        protected ICustomLogger logger = null;

        private const string AcrobatExeName       = "AcroRd32.exe";
        private const string AcrobatWindowId      = "AcrobatSDIWindow";
        /// <summary>
        /// Empty when no folder holding the executable was found; set only by initializeReaderPath.
        /// </summary>
        private string       acrobatReaderInstallationPath = null;
        /// <summary>
        /// Major version from the registry scan: int.MaxValue when a DC subkey was seen, 0 if no
        /// subkey name parsed, and -1 if no registry key could be opened.
        /// </summary>
        private int          detectedVersion = -1;

        public PdfLaunchRunAcrobatStrategy(ICustomLogger logger, string adobeReaderFixedInstallPathSetting)
        {
            this.logger = logger;
            this.adobeReaderFixedInstallPathSetting = adobeReaderFixedInstallPathSetting;

            initializeReaderPath(adobeReaderFixedInstallPathSetting);
        }

        public bool HasInstalledAdobeReader
        {
            get
            {
                return !String.IsNullOrWhiteSpace(acrobatReaderInstallationPath);
            }
        }

        public override bool GoToAcrobatReaderPage(int pageNumber)
        {
            try
            {
                // A negative page or a missing reader returns false, so the manager can fall back.
                if (!HasInstalledAdobeReader || pageNumber < 0)
                {
                    return false;
                }

                // Version 8 selects one control id and every other value, including -1 and
                // int.MaxValue, selects the other. The helper receives the page, the window class
                // and that id as its arguments.
                string pageNavigationId = (detectedVersion == 8)?"Edit3":"Edit5";

                // The helper runs with this assembly's folder as working directory; true only
                // means it was started, not that the page changed.
                Process.Start(new ProcessStartInfo
                {
                    WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                    FileName = "SetAcrobatPage.exe",
                    Arguments = $"{pageNumber} {AcrobatWindowId} {pageNavigationId}"
                });

                return true;
            }
            catch
            {
                return false;
            }
        }

        public override bool LoadFile(string fileName)
        {
            // Same as opening the file with no page or destination.
            return OpenFileInAcrobatReader(fileName);
        }

        public override bool LoadFile(string fileName, string destination)
        {
            try
            {
                if (!HasInstalledAdobeReader)
                {
                    return false;
                }

                // Example: destination ch1 and file C:\docs\a.pdf give /A "namedest=ch1"
                // "C:\docs\a.pdf". Quotes inside either value are removed so they cannot end the
                // quoted argument early.
                string Parameters = "/A \"namedest=" + StripQuotes(destination) + "\" \"" + StripQuotes(fileName) + "\"";

                OpenFileWithArguments(Parameters);

                // True means the process was started; how the reader handles the destination is
                // not checked.
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override bool OpenFileInAcrobatReader(string fileName)
        {
            try
            {
                if (!HasInstalledAdobeReader)
                {
                    return false;
                }

                // https://stackoverflow.com/questions/12570136/working-directory-of-child-process-gets-overwritten-under-windows-7
                //
                var processStart = new ProcessStartInfo
                {                 
                    WorkingDirectory = acrobatReaderInstallationPath,
                    FileName = AcrobatExeName,
                    Arguments =  "\"" + StripQuotes(fileName) + "\""
                // UseShellExecute intentionally not set
                };

                Process.Start(processStart);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public override bool OpenFileInAcrobatReaderAtPage(string fileName, int pageNumber)
        {
            try
            {
                if (!HasInstalledAdobeReader)
                {
                    return false;
                }

                // Example: page 12 and C:\docs\a.pdf give /A "page=12" "C:\docs\a.pdf". Unlike
                // GoToAcrobatReaderPage, this path does not reject a negative page.
                string Parameters = "/A \"page=" + pageNumber.ToString() + "\" \"" + StripQuotes(fileName) + "\"";

                OpenFileWithArguments(Parameters);

                GoToAcrobatReaderPage(pageNumber); // This call sets the page directly using the undocumented Acrobat Reader interface

                // The helper's result is ignored, so success depends only on the reader process
                // having started.
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static string StripQuotes(string value)
        {
            // Removes every double quote and leaves null as null; for example a"b.pdf becomes
            // ab.pdf.
            return value?.Replace("\"", string.Empty);
        }

        #region detecting Adobe Readers Location

        private static string GetPathFromInstallerKey(RegistryKey adobeKey, string versionStr)
        {
            // Reads the Path value under <version>\Installer. A missing subkey gives an empty
            // string, and a missing or non-string value gives null.
            using (var subKey = adobeKey.OpenSubKey($@"{versionStr}\Installer"))
            {
                if(subKey == null)
                {
                    return String.Empty;
                }

                return subKey.GetValue("Path") as string;
            }
        }

        private static string GetPathFromInstallPathKey(RegistryKey adobeKey, string versionStr)
        {
            using (var subKey = adobeKey.OpenSubKey($@"{versionStr}\InstallPath"))
            {
                if(subKey == null)
                {
                    return String.Empty;
                }

                // The empty name reads the subkey's default value.
                return subKey.GetValue("") as string;
            }
        }

        private bool evaluateReaderPath(string readerPath)
        {
            // A folder counts only if it exists and directly contains the reader executable.
            return !String.IsNullOrWhiteSpace(readerPath) &&
                    Directory.Exists(readerPath) &&
                    File.Exists(Path.Combine(readerPath, AcrobatExeName));
        }

        private string GetAcrobatReaderInstallationPath()
        {
            RegistryKey adobeKey = GetAcrobatReaderKeyFromHKLM();
            string path = GetPathFromRegistryKey(adobeKey);
            // Each key is closed as soon as it has been scanned; the ?. covers a key that could
            // not be opened.
            adobeKey?.Close();

            // The current-user key is tried only when the machine-wide result is not a usable
            // folder. Its result is returned even if it is also unusable, and if that key exists
            // its scan overwrites detectedVersion.
            if(!evaluateReaderPath(path))
            {
                adobeKey = GetAcrobatReaderKeyFromHKCU();
                path = GetPathFromRegistryKey(adobeKey);
                adobeKey?.Close();
            }

            return path;
        }

        private RegistryKey GetAcrobatReaderKeyFromHKCU()
        {
            return Registry.CurrentUser.OpenSubKey(@"Software\Adobe\Acrobat Reader", false);
        }

        private RegistryKey GetAcrobatReaderKeyFromHKLM()
        {
            return Registry.LocalMachine.OpenSubKey(@"Software\Adobe\Acrobat Reader", false);
        }

        private string GetPathFromRegistryKey(RegistryKey adobeKey)
        {
            if(adobeKey == null)
            {
                return string.Empty;
            }

            var maxReaderVersion = 0;
            string detectedVersionName = "";

            // Example: subkeys 9.0, 11.0 and DC give 9, then 11, then int.MaxValue with DC as the
            // stored name, so DC beats ordinary version numbers in any order. A name like 10.5 is
            // stored as 10, and names that neither parse nor equal DC are skipped.
            foreach (string subKeyName in adobeKey.GetSubKeyNames())
            {
                double v;
                if (StringUtils.TryParseDouble(subKeyName, out v))
                {
                    if (v > maxReaderVersion)
                    {
                        maxReaderVersion = (int)v;
                        detectedVersionName = subKeyName;
                    }
                }
                else if(subKeyName.Equals("DC", StringComparison.OrdinalIgnoreCase))
                {
                    maxReaderVersion = int.MaxValue;
                    detectedVersionName = subKeyName;
                }
            }

            detectedVersion = maxReaderVersion;

            // No parseable or DC subkey was found, so there is no version folder to look up.
            if (detectedVersion == 0)
            {
                return string.Empty;
            }

            // check path set by Installer
            var installFolder = GetPathFromInstallerKey(adobeKey, detectedVersionName);

            // The Installer key is preferred and InstallPath is the fallback; a folder from either
            // must pass evaluateReaderPath.
            if(evaluateReaderPath(installFolder))
            {
                return installFolder;
            }

            // check path set by installer - alternate
            installFolder = GetPathFromInstallPathKey(adobeKey, detectedVersionName);
            if(evaluateReaderPath(installFolder))
            {
                return installFolder;
            }

            return string.Empty;
        }

        private void initializeReaderPath(string adobeReaderFixedInstallPathSetting)
        {
            // Candidates are tried in order: registry, then the configured fixed path, then empty;
            // each one must pass evaluateReaderPath.
            acrobatReaderInstallationPath = GetAcrobatReaderInstallationPath();

            if (!evaluateReaderPath(acrobatReaderInstallationPath))
            {
                acrobatReaderInstallationPath = adobeReaderFixedInstallPathSetting;
            }

            // Acrobat Reader not installed at all
            if (!evaluateReaderPath(acrobatReaderInstallationPath))
            {
                acrobatReaderInstallationPath = string.Empty;
            }
        }

        private void OpenFileWithArguments(string parameters)
        {
            // https://stackoverflow.com/questions/12570136/working-directory-of-child-process-gets-overwritten-under-windows-7
            //
            var processStart = new ProcessStartInfo 
            {
                WorkingDirectory=acrobatReaderInstallationPath,  
                FileName = AcrobatExeName,
                Arguments = parameters
             };  

             Process.Start(processStart);  
        }

        #endregion detecting Adobe Readers Location
    }
}
