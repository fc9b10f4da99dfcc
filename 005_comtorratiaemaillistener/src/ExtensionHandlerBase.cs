using System;
using System.Diagnostics;
using System.IO;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Common base of the listener's extension handlers: where plug-ins are found, the logger they
    /// report through and the account being installed.
    /// </summary>
    public class ExtensionHandlerBase
    {
        /// <summary>
        /// Folder beside the program holding the plug-in packages (.eftp), their installer manifests
        /// and plug-in assemblies placed there directly.
        /// </summary>
        public static string PlugInFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlugIns");

        /// <summary>
        /// Set by the ProcessEmail that loads the handlers; reports to its Logging event.
        /// </summary>
        protected internal static ExtensionLogger _logger = new ExtensionLogger(null);

        /// <summary>
        /// Account the handler works for (ProcessEmail.InstallingAccount).
        /// </summary>
        public int InstallingAccount;
        public string Name;
        public string Description;
        protected internal ProcessEmail ene;

        public ExtensionHandlerBase()
        {
        }

        /// <summary>
        /// True while the file cannot be opened exclusively (still being written by someone else).
        /// </summary>
        protected static bool IsFileLocked(FileInfo file)
        {
            try
            {
                using (FileStream stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Routes the handlers' notifications to the owning ProcessEmail's Logging event.
    /// </summary>
    public class ExtensionLogger
    {
        private ProcessEmail _processEmail;

        public ExtensionLogger(ProcessEmail processEmail)
        {
            _processEmail = processEmail;
        }

        public void Notify(string message, EventLogEntryType eventLogEntryType)
        {
            if (_processEmail != null)
            {
                _processEmail.WriteToLog(message, eventLogEntryType);
            }
        }

        public void PublishError(string message, string title)
        {
            if (_processEmail != null)
            {
                _processEmail.WriteToLog(title + ": " + message, EventLogEntryType.Error);
            }
        }
    }
}
