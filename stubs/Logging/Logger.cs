// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging (Enterprise Library Logging Application
// Block), which is not served. Holds only the members the product calls: Logger.Write(object, string,
// int, int, TraceEventType), the LoggerWriteEvent the server monitor listens to, and LogEntry.
// Entries are written to %APPDATA%\TorraTia.com\<ProductName>Exception.log (Error and Critical) or
// <ProductName>Trace.log (all other severities), the files the monitor and the stats reply attach.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// One log entry as handed to Logger.Write.
    /// </summary>
    public class LogEntry
    {
        public string Message;
        public string Category;
        public int Priority;
        public int EventId;
        public TraceEventType Severity;
        public DateTime TimeStamp;

        public LogEntry(object message, string category, int priority, int eventId, TraceEventType severity)
        {
            Message = message == null ? string.Empty : message.ToString();
            Category = category;
            Priority = priority;
            EventId = eventId;
            Severity = severity;
            TimeStamp = DateTime.Now;
        }

        public override string ToString()
        {
            return string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} [{2}] {3}", TimeStamp, Severity, Category, Message);
        }
    }

    public static class Logger
    {
        public delegate void LoggerWriteEventHandler(LogEntry logEntry);

        /// <summary>
        /// Raised after each entry has been written.
        /// </summary>
        public static event LoggerWriteEventHandler LoggerWriteEvent;

        private static readonly object _lock = new object();

        /// <summary>
        /// Folder of the log files: ApplicationData\TorraTia.com.
        /// </summary>
        public static string LogFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorraTia.com"); }
        }

        public static void Write(object message, string category, int priority, int eventId, TraceEventType severity)
        {
            LogEntry logEntry = new LogEntry(message, category, priority, eventId, severity);

            try
            {
                string suffix = (severity == TraceEventType.Error || severity == TraceEventType.Critical) ? "Exception.log" : "Trace.log";
                string folder = LogFolder;
                lock (_lock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, ProductName() + suffix), logEntry.ToString() + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            LoggerWriteEventHandler handler = LoggerWriteEvent;
            if (handler != null)
            {
                handler(logEntry);
            }
        }

        private static string ProductName()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly != null)
            {
                object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length > 0 && ((AssemblyProductAttribute)attributes[0]).Product.Length > 0)
                {
                    return ((AssemblyProductAttribute)attributes[0]).Product;
                }
                return assembly.GetName().Name;
            }
            return Process.GetCurrentProcess().ProcessName;
        }
    }
}
