using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using com.torratia.emaillistener;
using MailKit.Net.Pop3;
using Microsoft.CSharp;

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
        /// A package holding one small plug-in assembly (a [PlugIn] class), for when the core
        /// package has not been built.
        /// </summary>
        public static string BuildSmallPackage(string assemblyName)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            CompilerParameters parameters = new CompilerParameters();
            parameters.OutputAssembly = Path.Combine(folder, assemblyName + ".dll");
            parameters.ReferencedAssemblies.Add(typeof(PlugInAttribute).Assembly.Location);
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters,
                "[com.torratia.emaillistener.PlugIn(Name = \"Common Test Plug-in\")] public class CommonTestPlugIn { }");
            if (results.Errors.HasErrors)
            {
                throw new InvalidOperationException(results.Errors[0].ToString());
            }
            string package = folder + ".eftp";
            ZipFile.CreateFromDirectory(folder, package);
            Directory.Delete(folder, true);
            return package;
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
