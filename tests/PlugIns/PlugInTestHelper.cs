using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using MailKit.Net.Pop3;
using MailKit.Net.Smtp;
using MimeKit;

namespace com.torratia.tests.plugins
{
    /// <summary>
    /// What the plug-in tests share: the core package built by packaging/ installed for a test
    /// product (as the installer lays it out), one listener that loaded it, the eftpplugins
    /// mailbox, the CUPS printer "PDF" (pages land in ~/PDF) and the Outlook stand-in's folder.
    /// </summary>
    public class PlugInFixture : IDisposable
    {
        public const string PRODUCT = "EFTP PlugIns Test";
        public const string MAILBOX = "eftpplugins";
        public const string ADDRESS = "eftpplugins@localhost";
        public const string PRINTER = "PDF";

        public readonly ProcessEmail Host;
        public readonly string OutlookFolder;
        private readonly string installFolder;

        public PlugInFixture()
        {
            installFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), PRODUCT);
            if (Directory.Exists(installFolder))
            {
                Directory.Delete(installFolder, true);
            }
            string package = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlugIns", "EFTP_Server_CoreExtensions.eftp");
            ZipFile.ExtractToDirectory(package, Path.Combine(installFolder, DateTime.Now.Ticks.ToString()));

            // the Outlook stand-in keeps its mail here (read when a provider instance is made)
            OutlookFolder = Path.Combine(Path.GetTempPath(), "eftp_outlook_" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("OUTLOOK_STANDIN_FOLDER", OutlookFolder);

            FilterValues.Initialize();
            ActionValues.Initialize();
            Host = new ProcessEmail();
            Host.Initialize(PRODUCT);
            EmptyMailbox();
        }

        public void Dispose()
        {
            foreach (string folder in new[] { OutlookFolder, installFolder })
            {
                try
                {
                    Directory.Delete(folder, true);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The eftpplugins account (POP on this machine's server, or the Outlook stand-in) with one
        /// filter: subject contains <paramref name="subject"/> → the given action rows
        /// (ActionListEnum, target, value).
        /// </summary>
        public static Persist Account(string serverType, string subject, out int accountID, params object[][] actions)
        {
            Persist data = new Persist();
            Persist.EmailAccountsRow account = data.EmailAccounts.AddEmailAccountsRow("PlugIns", "127.0.0.1", serverType == "OUTLOOK" ? ADDRESS : MAILBOX, MAILBOX + "1",
                serverType, 110, false, ADDRESS, "127.0.0.1", 25, 0, false, "", "", "New", null, null);
            Persist.FiltersRow filter = data.Filters.AddFiltersRow("PlugIns test", account, true, (int)FilterMatchConditionType.MatchAll, 0);
            data.FilterMatchChoices.AddFilterMatchChoicesRow(filter, (int)FilterListEnum.Subject, (int)ComparisonEnum.Contains, subject);
            foreach (object[] action in actions)
            {
                data.ActionMatchChoices.AddActionMatchChoicesRow(filter, (int)(ActionValues.ActionListEnum)action[0], (string)action[2], (string)action[1], 0);
            }
            accountID = account.ID;
            return data;
        }

        public static MimeMessage Message(string subject, string text, params Tuple<string, byte[], ContentType>[] attachments)
        {
            MimeMessage message = new MimeMessage();
            message.From.Add(MailboxAddress.Parse(ADDRESS));
            message.To.Add(MailboxAddress.Parse(ADDRESS));
            message.Subject = subject;
            BodyBuilder body = new BodyBuilder { TextBody = text };
            foreach (Tuple<string, byte[], ContentType> attachment in attachments)
            {
                body.Attachments.Add(attachment.Item1, attachment.Item2, attachment.Item3);
            }
            message.Body = body.ToMessageBody();
            return message;
        }

        /// <summary>
        /// Sends the message to the eftpplugins mailbox and waits until it can be read there.
        /// </summary>
        public static void Send(MimeMessage message)
        {
            using (SmtpClient client = new SmtpClient())
            {
                client.Connect("127.0.0.1", 25, MailKit.Security.SecureSocketOptions.None);
                client.Send(message);
                client.Disconnect(true);
            }
            if (WaitForMessages(message.Subject, 1, TimeSpan.FromSeconds(30)).Count == 0)
            {
                throw new TimeoutException("The test message was not delivered: " + message.Subject);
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
                if (client.Count > 0)
                {
                    client.DeleteMessages(0, client.Count);
                }
                client.Disconnect(true);
            }
        }

        /// <summary>
        /// The mailbox's messages whose subject is <paramref name="subject"/>, once there are at
        /// least <paramref name="count"/> of them (or the time is up).
        /// </summary>
        public static List<MimeMessage> WaitForMessages(string subject, int count, TimeSpan timeout)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                List<MimeMessage> found = new List<MimeMessage>();
                using (Pop3Client client = Connect())
                {
                    for (int i = 0; i < client.Count; i++)
                    {
                        MimeMessage message = client.GetMessage(i);
                        if (message.Subject == subject)
                        {
                            found.Add(message);
                        }
                    }
                    client.Disconnect(true);
                }
                if (found.Count >= count || watch.Elapsed > timeout)
                {
                    return found;
                }
                Thread.Sleep(1000);
            }
        }

        public static string PrintedFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"); }
        }

        public static string[] PrintedFiles()
        {
            return Directory.Exists(PrintedFolder) ? Directory.GetFiles(PrintedFolder, "*.pdf") : new string[0];
        }

        /// <summary>
        /// The pages the printer wrote after <paramref name="before"/> was taken, once there are
        /// at least <paramref name="count"/> of them (CUPS prints in the background).
        /// </summary>
        public static List<string> WaitForPrinted(string[] before, int count)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                List<string> printed = PrintedFiles().Except(before).ToList();
                if (printed.Count >= count || watch.Elapsed > TimeSpan.FromSeconds(60))
                {
                    // let cups-pdf finish writing the last one
                    Thread.Sleep(1000);
                    return printed;
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// A small JPEG image.
        /// </summary>
        public static byte[] Jpeg()
        {
            using (Bitmap bitmap = new Bitmap(160, 90))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.SteelBlue);
                    graphics.FillEllipse(Brushes.Orange, 20, 10, 60, 60);
                }
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A one-page PDF that shows <paramref name="text"/>.
        /// </summary>
        public static byte[] Pdf(string text)
        {
            string content = "BT /F1 18 Tf 72 720 Td (" + text + ") Tj ET";
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        /// <summary>
        /// Runs a poppler tool (pdfinfo, pdftotext) on a file and returns what it printed.
        /// </summary>
        public static string Poppler(string tool, string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(tool, arguments);
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            using (Process process = Process.Start(startInfo))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
