using System.ServiceProcess;

namespace com.torratia.emaillistener
{
    static class Program
    {
        /// <summary>
        /// The service's start: hands emailService to the service control manager
        /// (mono-service -l:LOCKFILE -d:WORKDIR com.torratia.emaillistener.exe).
        /// </summary>
        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new emailService() });
        }
    }

    /// <summary>
    /// Names shown for the service.
    /// </summary>
    internal static class Localizer
    {
        internal static class Data
        {
            internal const string MailListenerEmailService = "WarpedEmailListener";
        }
    }
}
