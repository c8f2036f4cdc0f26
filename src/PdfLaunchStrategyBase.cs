using System;

namespace PdfControlLibrary
{
    /// <summary>
    /// Base for all launch strategies. Each operation returns false to ask the manager for the next
    /// lower strategy.
    /// </summary>
    public abstract class PdfLaunchStrategyBase : IDisposable
    {
        protected bool ifDisposed = false;

        // use C# destructor syntax for finalization code.
        ~PdfLaunchStrategyBase()
        {
            // Simply call Dispose(false).
            Dispose(false);
        }


        // Implement IDisposable. 
        // Do not make this method virtual. 
        // A derived class should not be able to override this method. 
        public void Dispose()
        {
            // A second Dispose is a no-op. The flag is set after Dispose(true), so if that throws
            // the finalizer still runs.
            if (ifDisposed)
            {
                return;
            }

            Dispose(true);
            ifDisposed = true;

            GC.SuppressFinalize(this);
        }


        // Dispose(bool disposing) executes in two distinct scenarios. 
        // If disposing equals true, the method has been called directly 
        // or indirectly by a user's code. Managed and unmanaged resources 
        // can be disposed. 
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference  
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
        }


        // interface contract
        public abstract bool GoToAcrobatReaderPage(int pageNumber);
        /// <summary>
        /// Implementations return false instead of throwing; the manager relies on this to
        /// downgrade.
        /// </summary>
        public abstract bool LoadFile(string Filename);
        public abstract bool LoadFile(string Filename, string destination);
        public abstract bool OpenFileInAcrobatReader(string fileName);
        public abstract bool OpenFileInAcrobatReaderAtPage(string fileName, int pageNumber);
    }
}
