using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using MimeKit;
using Xunit;

namespace com.torratia.tests.plugins
{
    /// <summary>
    /// The plug-ins of the core package (007 JPEG, 010 PDF, 013 text, 011/012 replies, 009
    /// Outlook), loaded by the listener from the installed package and reached through rules.
    /// </summary>
    public class PlugInTests : IClassFixture<PlugInFixture>
    {
        private readonly PlugInFixture fixture;

        public PlugInTests(PlugInFixture fixture)
        {
            this.fixture = fixture;
        }

        private void CheckEmail(Persist data, int accountID)
        {
            string errorMessage;
            bool ok = fixture.Host.CheckEmail(ref data, accountID, false, true, out errorMessage);
            Assert.True(ok, errorMessage);
            Assert.Equal("", errorMessage);
        }

        [Fact]
        public void JpegAndPdfAttachmentsAreSavedAndPrintedAndOtherTypesLeftAlone()
        {
            string subject = Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), "eftp_plugins_" + subject);
            Directory.CreateDirectory(folder);
            byte[] jpeg = PlugInFixture.Jpeg();
            byte[] pdf = PlugInFixture.Pdf("Invoice " + subject);
            byte[] text = Encoding.UTF8.GetBytes("not for the JPEG or PDF action");
            // Save and Print for both types; Save for text/plain too, which reaches the JPEG and
            // PDF actions and must be left alone by both
            Persist data = PlugInFixture.Account("POP", subject, out int accountID,
                new object[] { ActionValues.ActionListEnum.Save, "image/jpeg", folder },
                new object[] { ActionValues.ActionListEnum.Print, "image/jpeg", PlugInFixture.PRINTER },
                new object[] { ActionValues.ActionListEnum.Save, "application/pdf", folder },
                new object[] { ActionValues.ActionListEnum.Print, "application/pdf", PlugInFixture.PRINTER },
                new object[] { ActionValues.ActionListEnum.Save, "text/plain", folder });
            List<ExtensionReplyArgs> replies = new List<ExtensionReplyArgs>();
            ActionExtensionReplyEvent onReply = (source, args) => replies.Add(args);
            fixture.Host.ActionExtensionReply += onReply;
            try
            {
                PlugInFixture.Send(PlugInFixture.Message(subject + " photo", "a JPEG",
                    Tuple.Create("photo.jpg", jpeg, new ContentType("image", "jpeg")),
                    Tuple.Create("notes.txt", text, new ContentType("text", "plain"))));
                PlugInFixture.Send(PlugInFixture.Message(subject + " invoice", "a PDF",
                    Tuple.Create("invoice.pdf", pdf, new ContentType("application", "pdf")),
                    Tuple.Create("notes.txt", text, new ContentType("text", "plain"))));
                string[] printedBefore = PlugInFixture.PrintedFiles();

                CheckEmail(data, accountID);

                // saved into the folder: the JPEG byte for byte; the PDF as PDFsharp wrote it
                // again (it opens and saves the document), with its page and text
                Assert.Equal(jpeg, File.ReadAllBytes(Path.Combine(folder, "photo.jpg")));
                string savedPdf = Path.Combine(folder, "invoice.pdf");
                Assert.Matches("Pages: +1\n", PlugInFixture.Poppler("pdfinfo", "\"" + savedPdf + "\""));
                Assert.Contains("Invoice " + subject, PlugInFixture.Poppler("pdftotext", "\"" + savedPdf + "\" -"));
                Assert.Equal(new[] { "invoice.pdf", "photo.jpg" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray());
                // every hand-over is answered and none failed, the JPEG saved without a printer
                // included (the text/plain attachments were answered as handled by both actions)
                Assert.True(replies.Count >= 12, "replies: " + replies.Count);
                Assert.True(replies.Count(r => !r.Success) == 0, string.Join(" | ", replies.Where(r => !r.Success).Select(r => r.ExtensionException.ToString())));
                // one printed job per file
                Assert.Equal(2, PlugInFixture.WaitForPrinted(printedBefore, 2).Count);
            }
            finally
            {
                fixture.Host.ActionExtensionReply -= onReply;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void BrokenPdfIsReportedAndNotSaved()
        {
            string subject = Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), "eftp_plugins_" + subject);
            Directory.CreateDirectory(folder);
            Persist data = PlugInFixture.Account("POP", subject, out int accountID,
                new object[] { ActionValues.ActionListEnum.Save, "application/pdf", folder });
            List<ExtensionReplyArgs> replies = new List<ExtensionReplyArgs>();
            ActionExtensionReplyEvent onReply = (source, args) => replies.Add(args);
            fixture.Host.ActionExtensionReply += onReply;
            try
            {
                PlugInFixture.Send(PlugInFixture.Message(subject + " broken", "not a PDF inside",
                    Tuple.Create("broken.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 this is no PDF"), new ContentType("application", "pdf"))));

                CheckEmail(data, accountID);

                // PDFsharp parses the attachment before anything is written
                Assert.Single(replies, r => !r.Success && r.ExtensionException != null);
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally
            {
                fixture.Host.ActionExtensionReply -= onReply;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TextActionPrintsHeaderAndBodyOverSeveralPages()
        {
            string subject = Guid.NewGuid().ToString("N");
            StringBuilder body = new StringBuilder();
            for (int line = 1; line <= 120; line++)
            {
                body.AppendLine("Line " + line + " of the body");
            }
            Persist data = PlugInFixture.Account("POP", subject, out int accountID,
                new object[] { ActionValues.ActionListEnum.Print, "0", PlugInFixture.PRINTER });
            PlugInFixture.Send(PlugInFixture.Message(subject + " letter", body.ToString()));
            string[] printedBefore = PlugInFixture.PrintedFiles();

            CheckEmail(data, accountID);

            List<string> printed = PlugInFixture.WaitForPrinted(printedBefore, 1);
            Assert.Single(printed);
            int pages = int.Parse(PlugInFixture.Poppler("pdfinfo", "\"" + printed[0] + "\"").Split('\n')
                .First(l => l.StartsWith("Pages:")).Substring(6).Trim());
            Assert.True(pages >= 2, "pages: " + pages);
            string printedText = PlugInFixture.Poppler("pdftotext", "\"" + printed[0] + "\" -");
            Assert.Contains("Subject: " + subject + " letter", printedText);
            Assert.Contains("From: " + PlugInFixture.ADDRESS, printedText);
            Assert.Contains("Line 1 of the body", printedText);
            Assert.Contains("Line 120 of the body", printedText);
        }

        [Fact]
        public void ReplyRuleSendsTheGenericAndTheStatsReplyToTheSender()
        {
            string subject = Guid.NewGuid().ToString("N") + " question";
            // the stats reply attaches the logs found in the listener's log folder
            Directory.CreateDirectory(fixture.Host.GetServerStats().LogPath);
            Persist data = PlugInFixture.Account("POP", subject, out int accountID,
                new object[] { ActionValues.ActionListEnum.Reply, "Generic Reply", "" },
                new object[] { ActionValues.ActionListEnum.Reply, "Stats Reply", "" });
            PlugInFixture.Send(PlugInFixture.Message(subject, "How are things?"));

            CheckEmail(data, accountID);

            // both leave through the listener's outbox
            List<MimeMessage> replies = PlugInFixture.WaitForMessages("Reply-" + subject, 2, TimeSpan.FromSeconds(90));
            Assert.Equal(2, replies.Count);
            Assert.All(replies, r => Assert.Equal(PlugInFixture.ADDRESS, r.To.Mailboxes.Single().Address));
            // each shows what its plug-in wrote in every part, none the received body
            MimeMessage generic = replies.Single(r => r.HtmlBody == null || !r.HtmlBody.Contains("<table"));
            Assert.Equal("Email was received.", generic.TextBody.Trim());
            Assert.Null(generic.HtmlBody);
            MimeMessage stats = replies.Single(r => r.HtmlBody != null && r.HtmlBody.Contains("<table"));
            Assert.Null(stats.TextBody);
            // the template filled: counts and one row per action counter, no placeholder left
            Assert.Matches("Emails processed</strong></td><td>[0-9]+</td>", stats.HtmlBody);
            Assert.Matches("Errors</strong></td><td>[0-9]+</td>", stats.HtmlBody);
            Assert.Contains("<tr><td><strong>Reply</strong></td>", stats.HtmlBody);
            Assert.DoesNotContain("{0}", stats.HtmlBody);
            Assert.DoesNotContain("{2}", stats.HtmlBody);
        }

        [Fact]
        public void OutlookProviderReadsTheStandInsInboxThroughCheckEmailAndSendsThroughIt()
        {
            string subject = Guid.NewGuid().ToString("N") + " from Outlook";
            string inbox = Path.Combine(fixture.OutlookFolder, "Inbox");
            Directory.CreateDirectory(inbox);
            MimeMessage message = PlugInFixture.Message(subject, "kept by Outlook");
            message.WriteTo(Path.Combine(inbox, "item1.eml"));
            Persist data = PlugInFixture.Account(EmailServerType.OUTLOOK.ToString(), subject, out int accountID);
            List<EmailHandlingArgs> handled = new List<EmailHandlingArgs>();
            EventDelegates.EmailHandlingEvent onMessage = (source, args) => handled.Add(args);
            fixture.Host.HandlingEmailNotification += onMessage;
            try
            {
                CheckEmail(data, accountID);

                EmailHandlingArgs read = Assert.Single(handled);
                Assert.Equal(subject, read.Message.Subject);
                Assert.Contains("kept by Outlook", read.Message.Body);
                Assert.True(read.MatchFound);
                // the listener reads new mail only: a second check finds nothing new
                handled.Clear();
                CheckEmail(data, accountID);
                Assert.Empty(handled);

                // mail sent through the account leaves by Outlook (filed in Sent Items)
                fixture.Host.SendEmailMessage("", 0, false, "", "", new TorraTiaMailMessage(PlugInFixture.ADDRESS, "eftpclient@localhost", "Re: " + subject, "answer", "<p>answer</p>"), out string errorMessage);
                Assert.Equal("", errorMessage);
                MimeMessage sent = MimeMessage.Load(Assert.Single(Directory.GetFiles(Path.Combine(fixture.OutlookFolder, "Sent Items"))));
                Assert.Equal("Re: " + subject, sent.Subject);
                Assert.Equal("eftpclient@localhost", sent.To.Mailboxes.Single().Address);

                // a saved email of the account leaves by Outlook too, its body as it was written
                fixture.Host.SaveEmailToDisk(PlugInFixture.ADDRESS, "", 0, false, "", "", new TorraTiaMailMessage(PlugInFixture.ADDRESS, "eftpclient@localhost", "Saved " + subject, "saved answer", null), out errorMessage);
                Assert.Equal("", errorMessage);
                string sentItems = Path.Combine(fixture.OutlookFolder, "Sent Items");
                Assert.True(System.Threading.SpinWait.SpinUntil(() => Directory.GetFiles(sentItems).Length == 2, TimeSpan.FromSeconds(30)));
                MimeMessage saved = Directory.GetFiles(sentItems).Select(f => MimeMessage.Load(f)).Single(m => m.Subject == "Saved " + subject);
                Assert.Equal("saved answer", saved.TextBody.Trim());
            }
            finally
            {
                fixture.Host.HandlingEmailNotification -= onMessage;
            }
        }
    }
}
