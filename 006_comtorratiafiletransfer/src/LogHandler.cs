using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace com.torratia.filetransfer
{
    /// <summary>
    /// The log call the file-transfer code makes (category, level, message), written through the
    /// Enterprise Library logger the rest of the product uses.
    /// </summary>
    internal static class LogHandler
    {
        public static void Log(string category, string level, string message)
        {
            Logger.Write(message, category, 0, 0, level == "Error" ? TraceEventType.Error : TraceEventType.Verbose);
        }
    }
}
