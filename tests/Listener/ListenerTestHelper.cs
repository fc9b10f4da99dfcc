using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using MailKit.Net.Pop3;
using MailKit.Net.Smtp;
using Microsoft.CSharp;
using MimeKit;

namespace com.torratia.tests.listener
{
    /// <summary>
    /// What the listener tests share: the eftplistener mailbox, an installed plug-in folder for a
    /// product (the mail provider and a small action/reply plug-in) and an account with a filter.
    /// </summary>
    internal static class ListenerTestHelper
    {
        public const string MAILBOX = "eftplistener";
        public const string ADDRESS = "eftplistener@localhost";
        public const string TEST_REPLY = "Listener Test Reply";

        private static string _testPlugIn;

        /// <summary>
        /// A plug-in assembly with an action (saves text/plain attachments into SaveFilePath) and a
        /// reply template (prefixes "Reply-" and saves the reply to the outbox), like 007/011.
        /// </summary>
        private static string TestPlugIn
        {
            get
            {
                if (_testPlugIn == null)
                {
                    string folder = Path.Combine(Path.GetTempPath(), "h005plugin_" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(folder);
                    CompilerParameters parameters = new CompilerParameters();
                    parameters.OutputAssembly = Path.Combine(folder, "ListenerTestPlugIns.dll");
                    parameters.ReferencedAssemblies.Add("System.dll");
                    parameters.ReferencedAssemblies.Add(typeof(ProcessEmail).Assembly.Location);
                    parameters.ReferencedAssemblies.Add(typeof(TorraTiaMailMessage).Assembly.Location);
                    parameters.ReferencedAssemblies.Add(typeof(Chilkat.Email).Assembly.Location);
                    CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, @"
using System; using System.Collections.Generic; using System.IO;
using com.torratia.emaillistener;
[PlugIn(Name = ""Listener Test Save"")]
public class ListenerTestSave : ActionExtensionBase {
    public override event ActionExtensionReplyEvent ActionExtensionReply;
    public override void Subscribe(object host) { ((ProcessEmail)host).EmailAttachmentHandling += Handle; }
    public override List<string> SupportedMIMETypes() { return new List<string> { ""text/plain"" }; }
    void Handle(object source, HandleAttachmentArgs args) {
        if (args.AttachmentContentType != ""text/plain"") return;
        File.WriteAllBytes(Path.Combine(args.SaveFilePath, args.AttachmentName), args.AttachmentData);
        if (ActionExtensionReply != null) ActionExtensionReply(this, new ExtensionReplyArgs { Success = true });
    }
}
[PlugIn(Name = ""Listener Test Reply"")]
public class ListenerTestReply : ReplyExtensionBase {
    ProcessEmail host;
    public override string Name { get { return """ + TEST_REPLY + @"""; } }
    public override bool Subscribe(object h) { host = (ProcessEmail)h; host.ReplyHandling += Handle; return true; }
    void Handle(object source, ReplyArgs args) {
        if (args.ReplyTemplateName != Name) return;
        ((Chilkat.Email)args.Message).Subject = ""Reply-"" + ((Chilkat.Email)args.Message).Subject;
        string error;
        host.SaveEmailToDisk(args.Emailsettings.EmailAddress, args.Emailsettings.ServerOutgoingAddress, args.Emailsettings.ServerOutgoingPort,
            args.Emailsettings.OutgoingUseSSL, args.Emailsettings.OutgoingUserID, args.Emailsettings.OutgoingPassword, args.Message, out error);
        args.ErrorMessage = error;
    }
}");
                    if (results.Errors.HasErrors)
                    {
                        throw new InvalidOperationException(results.Errors[0].ToString());
                    }
                    _testPlugIn = parameters.OutputAssembly;
                }
                return _testPlugIn;
            }
        }

        /// <summary>
        /// Lays out an installed plug-in folder for the product, as the installer does
        /// (CommonApplicationData\product\ticks): the mail provider, and the test plug-in when asked.
        /// Returns that folder (delete it when done).
        /// </summary>
        public static string InstallPlugIns(string product, bool withTestPlugIn)
        {
            string productFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), product);
            string folder = Path.Combine(productFolder, DateTime.Now.Ticks.ToString());
            Directory.CreateDirectory(folder);
            string provider = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "com.torratia.emailprovider.dll");
            File.Copy(provider, Path.Combine(folder, Path.GetFileName(provider)));
            if (withTestPlugIn)
            {
                File.Copy(TestPlugIn, Path.Combine(folder, Path.GetFileName(TestPlugIn)));
            }
            return folder;
        }

        /// <summary>
        /// Installs the core package as the server monitor does (the providers, Outlook's included,
        /// and the actions); returns its folder (delete it when done).
        /// </summary>
        public static string InstallCorePackage(string product)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), product, DateTime.Now.Ticks.ToString());
            ZipFile.ExtractToDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlugIns", "EFTP_Server_CoreExtensions.eftp"), folder);
            return folder;
        }

        /// <summary>
        /// The eftplistener account (POP, this machine's server) with one filter:
        /// subject contains <paramref name="subject"/> → the given action row.
        /// </summary>
        public static Persist AccountWithFilter(string subject, ComparisonEnum comparison, ActionValues.ActionListEnum action, string target, string value, out int accountID)
        {
            Persist data = new Persist();
            Persist.EmailAccountsRow account = data.EmailAccounts.AddEmailAccountsRow("Listener", "127.0.0.1", MAILBOX, MAILBOX + "1", "POP", 110, false,
                ADDRESS, "127.0.0.1", 25, 0, false, "", "", "New", null, null);
            Persist.FiltersRow filter = data.Filters.AddFiltersRow("Listener test", account, true, (int)FilterMatchConditionType.MatchAll, 0);
            data.FilterMatchChoices.AddFilterMatchChoicesRow(filter, (int)FilterListEnum.Subject, (int)comparison, subject);
            data.ActionMatchChoices.AddActionMatchChoicesRow(filter, (int)action, value, target, 0);
            accountID = account.ID;
            return data;
        }

        /// <summary>
        /// Starts the service as the README does (mono-service), with its own HOME and event log
        /// under root, on what the server monitor left there: the eftplistener account with a rule
        /// forwarding mail whose subject starts with <paramref name="subject"/> back to it, and the
        /// evaluation record of an evaluation started <paramref name="evaluationDaysAgo"/> days ago.
        /// </summary>
        public static void StartService(string root, string subject, int evaluationDaysAgo)
        {
            string dataFolder = Path.Combine(root, "home", ".config", "TorraTia.com", "EFTP Server");
            Directory.CreateDirectory(dataFolder);
            int accountID;
            Persist data = AccountWithFilter(subject, ComparisonEnum.StartsWith, ActionValues.ActionListEnum.Forward, "", ADDRESS, out accountID);
            data.EmailAccounts.FindByID(accountID).EmailPassword = Common.Encrypt(MAILBOX + "1");
            data.WriteXml(Path.Combine(dataFolder, "Accounts.dat"));
            // the evaluation started by the licensing library as the server monitor starts it, on a clock set back
            ProcessStartInfo evaluation = new ProcessStartInfo("faketime", string.Format("-f -{0}d csharp -r:\"{1}\" -e \"new TorraTia.Licensing.EvaluationMonitor(\\\"EFTP Server\\\", \\\"EFTP Server\\\");\"",
                evaluationDaysAgo, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TorraTia.Licensing.dll")));
            evaluation.UseShellExecute = false;
            evaluation.EnvironmentVariables["HOME"] = Path.Combine(root, "home");
            evaluation.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(root, "home", ".config");
            Process.Start(evaluation).WaitForExit(60000);

            string bin = AppDomain.CurrentDomain.BaseDirectory;
            ProcessStartInfo start = new ProcessStartInfo("mono-service", string.Format("-l:\"{0}\" -d:\"{1}\" \"{2}\"", Path.Combine(root, "service.lock"), bin, Path.Combine(bin, "com.torratia.emaillistener.exe")));
            start.UseShellExecute = false;
            start.EnvironmentVariables["HOME"] = Path.Combine(root, "home");
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(root, "home", ".config");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(root, "eventlog");
            start.EnvironmentVariables.Remove("DISPLAY");
            Process.Start(start).WaitForExit(30000);
        }

        public static void StopService(string root)
        {
            string lockFile = Path.Combine(root, "service.lock");
            if (File.Exists(lockFile))
            {
                Process.Start("kill", File.ReadAllText(lockFile).Trim()).WaitForExit();
                // mono-service removes its lock file as it exits
                for (int i = 0; i < 20 && File.Exists(lockFile); i++)
                {
                    Thread.Sleep(500);
                }
            }
            Directory.Delete(root, true);
        }

        public static void Send(string subject, string attachmentName = null, string attachmentText = null)
        {
            MimeMessage message = new MimeMessage();
            message.From.Add(MailboxAddress.Parse(ADDRESS));
            message.To.Add(MailboxAddress.Parse(ADDRESS));
            message.Subject = subject;
            BodyBuilder body = new BodyBuilder { TextBody = "listener test" };
            if (attachmentName != null)
            {
                body.Attachments.Add(attachmentName, System.Text.Encoding.UTF8.GetBytes(attachmentText), new ContentType("text", "plain"));
            }
            message.Body = body.ToMessageBody();
            using (SmtpClient client = new SmtpClient())
            {
                client.Connect("127.0.0.1", 25, MailKit.Security.SecureSocketOptions.None);
                client.Send(message);
                client.Disconnect(true);
            }
        }

        private static Pop3Client Connect()
        {
            Pop3Client client = new Pop3Client();
            client.Connect("127.0.0.1", 110, MailKit.Security.SecureSocketOptions.None);
            client.Authenticate(MAILBOX, MAILBOX + "1");
            return client;
        }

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
        /// The subjects in the mailbox.
        /// </summary>
        public static List<string> Subjects()
        {
            using (Pop3Client client = Connect())
            {
                List<string> subjects = new List<string>();
                for (int i = 0; i < client.Count; i++)
                {
                    subjects.Add(client.GetMessage(i).Subject);
                }
                client.Disconnect(true);
                return subjects;
            }
        }

        /// <summary>
        /// Waits (up to the timeout) until a subject satisfying the condition is in the mailbox.
        /// </summary>
        public static bool WaitFor(Func<List<string>, bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (condition(Subjects()))
                {
                    return true;
                }
                Thread.Sleep(1000);
            }
            return false;
        }
    }
}
