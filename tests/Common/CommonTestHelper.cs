using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using com.torratia.emaillistener;
using MailKit.Net.Pop3;

namespace com.torratia.tests.common
{
    /// <summary>
    /// What the common tests share: the plug-in package and the eftpcommon mailbox.
    /// </summary>
    internal static class CommonTestHelper
    {
        public const string MAILBOX = "eftpcommon";
        public const string ADDRESS = "eftpcommon@localhost";

        /// <summary>
        /// The core package the build puts beside the program (packaging/ copies it into the tests'
        /// PlugIns folder).
        /// </summary>
        public static string CorePackage
        {
            get { return Path.Combine(ExtensionHandlerBase.PlugInFolderPath, "EFTP_Server_CoreExtensions.eftp"); }
        }

        /// <summary>
        /// Installs the core package for the product (the mail provider comes with it).
        /// </summary>
        public static void InstallCorePackage(string product)
        {
            if (!File.Exists(CorePackage))
            {
                throw new InvalidOperationException("The core plug-in package is not built: " + CorePackage);
            }
            if (!com.torratia.common.controls.PlugInHelper.InstallPlugin(CorePackage, product, out bool pendingRestart, out string errorMessage))
            {
                throw new InvalidOperationException(errorMessage);
            }
        }

        /// <summary>
        /// Uninstalls what was installed for the product (its install folders), as the monitor's
        /// "uninstall all" does for every folder.
        /// </summary>
        public static void UninstallPackages(string product)
        {
            string installRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), product);
            foreach (string folder in Directory.Exists(installRoot) ? Directory.GetDirectories(installRoot) : new string[0])
            {
                com.torratia.common.controls.PlugInHelper.UnInstallPlugin(folder, product, out bool pendingRestart, out string errorMessage);
            }
        }

        /// <summary>
        /// Deletes everything in the test mailbox.
        /// </summary>
        public static void EmptyMailbox()
        {
            using (Pop3Client client = Connect())
            {
                for (int i = 0; i < client.Count; i++)
                {
                    client.DeleteMessage(i);
                }
                client.Disconnect(true);
            }
        }

        /// <summary>
        /// Waits (up to a minute) for a message whose subject contains the text; null when none came.
        /// </summary>
        public static MimeKit.MimeMessage WaitForMessage(string subjectPart)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                using (Pop3Client client = Connect())
                {
                    for (int i = 0; i < client.Count; i++)
                    {
                        MimeKit.MimeMessage message = client.GetMessage(i);
                        if (message.Subject != null && message.Subject.Contains(subjectPart))
                        {
                            return message;
                        }
                    }
                    client.Disconnect(true);
                }
                Thread.Sleep(1000);
            }
            return null;
        }

        /// <summary>
        /// Pumps window messages until the condition holds (at most the given time).
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, TimeSpan timeout)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > timeout)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        private static Pop3Client Connect()
        {
            Pop3Client client = new Pop3Client();
            client.Connect("127.0.0.1", 110, MailKit.Security.SecureSocketOptions.None);
            client.Authenticate(MAILBOX, MAILBOX + "1");
            return client;
        }
    }
}
