using System;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace com.torratia.logginghandler
{
    public static class LoggingHelper
    {
        /// <summary>
        /// Maps an event log entry type to the trace severity the logger takes.
        /// </summary>
        public static TraceEventType ConvertToTraceEventType(EventLogEntryType eventLogEntryType)
        {
            switch (eventLogEntryType)
            {
                case EventLogEntryType.Error:
                case EventLogEntryType.FailureAudit:
                    return TraceEventType.Error;
                case EventLogEntryType.Warning:
                    return TraceEventType.Warning;
                default:
                    return TraceEventType.Information;
            }
        }

        /// <summary>
        /// Writes an exception to the log under the exception category.
        /// </summary>
        public static void LogError(Exception ex)
        {
            Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
        }
    }
}
