using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using com.torratia.emailprovider;
using Xunit;

namespace com.torratia.tests.mail
{
    /// <summary>
    /// The POP3 / IMAP / SMTP provider against the local mail server: eftpclient sends to the
    /// test mailbox eftpmail, which is read back over POP3 and IMAP.
    /// </summary>
    public class MailProviderTests
    {
        private const string Server = "127.0.0.1";
        private const string Mailbox = "eftpmail";
        private const string MailboxAddress = "eftpmail@localhost";

        private static MailServerHandler CreateProvider(string serverType)
        {
            return serverType == "POP" ? (MailServerHandler)new PopHandler() : new ImapHandler();
        }

        private static int IncomingPort(string serverType)
        {
            return serverType == "POP" ? 110 : 143;
        }

        /// <summary>Reads the messages in the given state until the one with that subject is there.</summary>
        private static TorraTiaMailMessage WaitForMessage(MailServerHandler provider, string subject, EmailExtensionBase.EmailReadStatusType status)
        {
            for (int attempt = 0; attempt < 20; attempt++)
            {
                string errorMessage;
                List<TorraTiaMailMessage> messages = provider.GetEmails(true, status, out errorMessage);
                Assert.Equal("", errorMessage);
                TorraTiaMailMessage found = messages.FirstOrDefault(m => m.Subject == subject);
                if (found != null)
                {
                    return found;
                }
                provider.CloseCurrentConnection();
                Thread.Sleep(500);
            }
            return null;
        }

        [Theory]
        [InlineData("POP")]
        [InlineData("IMAP")]
        public void MessageWithAttachmentIsSentReadMarkedReadAndDeleted(string serverType)
        {
            string subject = "Mail test " + Guid.NewGuid();
            byte[] content = new byte[3000];
            new Random(7).NextBytes(content);
            string attachment = Path.Combine(Path.GetTempPath(), "report " + Guid.NewGuid().ToString("N") + ".bin");
            File.WriteAllBytes(attachment, content);

            MailServerHandler provider = CreateProvider(serverType);
            ProcessEmail processEmail = new ProcessEmail();
            try
            {
                Assert.True(provider.ThisServerType(new ServerType(serverType, serverType)));
                provider.Subscribe(processEmail);

                TorraTiaMailMessage outgoing = new TorraTiaMailMessage("eftpclient@localhost", MailboxAddress);
                outgoing.Subject = subject;
                outgoing.Body = "<TorraTiaMetaData>request data,Directory_x002C_File,client 7</TorraTiaMetaData>Please list the folder.";
                outgoing.AddFileAttachment(attachment);
                string errorMessage;
                processEmail.SendEmailMessage(Server, 25, false, "eftpclient", "eftpclient1", outgoing, out errorMessage);
                Assert.Equal("", errorMessage);

                processEmail.AssignEmailAccount(Server, IncomingPort(serverType), false, Mailbox, Mailbox + "1", 30, 0, out errorMessage);
                Assert.Equal("", errorMessage);
                Assert.True(provider.isConnected);

                TorraTiaMailMessage received = WaitForMessage(provider, subject, EmailExtensionBase.EmailReadStatusType.New);
                Assert.NotNull(received);
                Assert.Contains("eftpclient@localhost", received.From);
                Assert.Contains("Please list the folder.", received.Body);
                Assert.Equal("request data", received.HeaderData);
                Assert.Equal("Directory,File", received.RequestTypes);
                Assert.Equal("client 7", received.ClientID);
                Assert.Equal("eftpclient@localhost", received.Message.From.Address);
                AttachmentFilePathObject saved = Assert.Single(received.AttachmentFilePathList);
                Assert.Equal(Path.GetFileName(attachment), saved.FileName);
                Assert.Equal(content, File.ReadAllBytes(saved.FilePath));

                // Read once, it is no longer new, but still there.
                Assert.DoesNotContain(provider.GetEmails(true, EmailExtensionBase.EmailReadStatusType.New, out errorMessage), m => m.Subject == subject);
                Assert.Contains(provider.GetEmails(true, EmailExtensionBase.EmailReadStatusType.Read, out errorMessage), m => m.Subject == subject);

                EmailExtensionBase.EmailStats before = provider.GetStats(out errorMessage);
                Assert.Equal("", errorMessage);
                Assert.True(before.StatsRead);
                Assert.True(before.numberOfEmailsInMailBox >= 1);
                Assert.True(before.mailBoxSize > content.Length);

                processEmail.DeleteEmailMessageByMessageID(received.MessageId, out errorMessage);
                Assert.Equal("", errorMessage);
                EmailExtensionBase.EmailStats after = provider.GetStats(out errorMessage);
                Assert.Equal(before.numberOfEmailsInMailBox - 1, after.numberOfEmailsInMailBox);
                Assert.DoesNotContain(provider.GetEmails(true, EmailExtensionBase.EmailReadStatusType.All, out errorMessage), m => m.Subject == subject);
            }
            finally
            {
                provider.CloseCurrentConnection();
                File.Delete(attachment);
            }
        }

        [Fact]
        public void ResetEmailsReadMakesReadMessagesNewAgain()
        {
            string subject = "Reset test " + Guid.NewGuid();
            MailServerHandler provider = new ImapHandler();
            ProcessEmail processEmail = new ProcessEmail();
            provider.Subscribe(processEmail);
            try
            {
                string errorMessage;
                provider.SendEmail(Server, 25, false, "", "", new TorraTiaMailMessage("eftpclient@localhost", MailboxAddress, subject, "text", null), out errorMessage);
                Assert.Equal("", errorMessage);
                provider.EmailAccountAssign(Server, 143, false, Mailbox, Mailbox + "1", 30, 0, out errorMessage);
                TorraTiaMailMessage received = WaitForMessage(provider, subject, EmailExtensionBase.EmailReadStatusType.New);
                Assert.NotNull(received);

                Assert.True(processEmail.ResetEmailsRead() >= 1);
                Assert.Contains(provider.GetEmails(true, EmailExtensionBase.EmailReadStatusType.New, out errorMessage), m => m.Subject == subject);
                provider.DeleteEmail(received.MessageId, out errorMessage);
                Assert.Equal("", errorMessage);
            }
            finally
            {
                provider.CloseCurrentConnection();
            }
        }

        [Fact]
        public void WrongPasswordGivesTheProvidersErrorMessage()
        {
            string serverType = "IMAP";
            MailServerHandler provider = CreateProvider(serverType);
            string errorMessage;
            provider.EmailAccountAssign(Server, IncomingPort(serverType), false, Mailbox, "wrong password", 30, 0, out errorMessage);
            Assert.StartsWith("Could not log in to " + serverType + " server " + Server + ":" + IncomingPort(serverType) + " as " + Mailbox, errorMessage);
            Assert.False(provider.isConnected);
        }

        [Fact]
        public void CancelledProcessingReadsNothingUntilTheNextConnect()
        {
            MailServerHandler provider = new PopHandler();
            ProcessEmail processEmail = new ProcessEmail();
            provider.Subscribe(processEmail);
            try
            {
                string errorMessage;
                processEmail.AssignEmailAccount(Server, 110, false, Mailbox, Mailbox + "1", 30, 0, out errorMessage);
                Assert.Equal("", errorMessage);

                processEmail.CancelEmailProcessing(EmailCancelReasonType.UserCancel);
                Assert.Empty(provider.GetEmails(true, EmailExtensionBase.EmailReadStatusType.All, out errorMessage));
                Assert.Equal("Email processing was cancelled.", errorMessage);
                Assert.False(provider.isConnected);

                processEmail.AssignEmailAccount(Server, 110, false, Mailbox, Mailbox + "1", 30, 0, out errorMessage);
                provider.GetEmails(true, EmailExtensionBase.EmailReadStatusType.All, out errorMessage);
                Assert.Equal("", errorMessage);
            }
            finally
            {
                provider.CloseCurrentConnection();
            }
        }

        [Fact]
        public void SavedEmailIsSentInTheBackgroundWithProgress()
        {
            string subject = "Outbox test " + Guid.NewGuid();
            TorraTiaMailMessage message = new TorraTiaMailMessage();
            message.AddTo("", MailboxAddress);
            message.Subject = subject;
            message.Body = "saved for later";
            string messagePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eml");
            File.WriteAllText(messagePath, message.GetEml());
            SavedEmail saved = new SavedEmail(message);
            saved.FromEmailAddress = "eftpclient@localhost";
            saved.ServerAddress = Server;
            saved.ServerPort = 25;
            saved.MessagePath = messagePath;

            MailServerHandler provider = new PopHandler();
            List<int> percents = new List<int>();
            provider.OnPercentDoneSend += (sender, e) => { lock (percents) { percents.Add(e.ProgressPercentage); } };
            try
            {
                provider.SendEmailAsync(new[] { saved });
                for (int wait = 0; wait < 100 && saved.SendState == SavedEmail.SendStateType.UnSent; wait++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal(SavedEmail.SendStateType.Success, saved.SendState);

                string errorMessage;
                provider.EmailAccountAssign(Server, 110, false, Mailbox, Mailbox + "1", 30, 0, out errorMessage);
                TorraTiaMailMessage received = WaitForMessage(provider, subject, EmailExtensionBase.EmailReadStatusType.All);
                Assert.NotNull(received);
                Assert.Contains("eftpclient@localhost", received.From);
                Assert.Equal("Produced by TorraTia EFTP", received.GetHeaderField("X-Mailer"));
                lock (percents)
                {
                    Assert.Contains(100, percents);
                }
                provider.DeleteEmail(received.MessageId, out errorMessage);
                Assert.Equal("", errorMessage);
            }
            finally
            {
                provider.CloseCurrentConnection();
                File.Delete(messagePath);
            }
        }

        [Fact]
        public void TestEmailIsSentAndReceived()
        {
            EmailSettingsEventArgs settings = new EmailSettingsEventArgs
            {
                EmailAddress = MailboxAddress,
                ServerOutgoingAddress = Server,
                ServerOutgoingPort = 25,
                ServerIncomingAddress = Server,
                ServerIncomingPort = 110,
                UserID = Mailbox,
                Password = Mailbox + "1",
                EmailServerType = new ServerType("POP", "POP3")
            };
            ProcessEmail processEmail = new ProcessEmail();
            new PopHandler().Subscribe(processEmail);

            TestEmailEventArgs send = new TestEmailEventArgs { Emailsettings = settings };
            processEmail.SendTestEmailAsync(send);
            Assert.True(send.Passed, send.EmailServerErrorMessage);

            TestEmailEventArgs receive = new TestEmailEventArgs { Emailsettings = settings };
            processEmail.ReceiveTestEmailAsync(receive);
            Assert.True(receive.Passed, receive.EmailServerErrorMessage);
        }
    }
}
