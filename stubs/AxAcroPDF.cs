// Plain stand-in for Adobe Reader's ActiveX viewer, which cannot be had here: it renders nothing
// and shows as text the file it loaded and the destination or page it was last sent.
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AxAcroPDFLib
{
    public class AxAcroPDF : Label, ISupportInitialize
    {
        private string loadedFile = string.Empty;

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public bool LoadFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }

            loadedFile = fileName;
            Text = loadedFile;
            return true;
        }

        public void setNamedDest(string destination)
        {
            Text = $"{loadedFile}\ndestination {destination}";
        }

        public void setCurrentPage(int pageNumber)
        {
            Text = $"{loadedFile}\npage {pageNumber}";
        }
    }
}
