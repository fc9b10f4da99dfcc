using System;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace com.torratia.logginghandler
{
    public static class Log
    {
        /// <summary>
        /// Writes a titled notice (e.g. a failure that was handled) to the log.
        /// </summary>
        public static void AddAnnouncement(string title, string text)
        {
            Logger.Write(title + Environment.NewLine + text, Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Warning);
        }
    }
}
