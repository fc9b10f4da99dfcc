using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using MailKit;
using MailKit.Security;
using MimeKit;

namespace com.torratia.emailprovider
{
    /// <summary>
    /// What the POP3 and the IMAP provider share: the account settings, the subscription to the
    /// host's events, connecting, cancelling, sending over SMTP and the test emails. The protocol
    /// work itself is done by the derived class.
    /// </summary>
    public abstract class MailServerHandler : EmailExtensionBase
    {
        protected ProcessEmail host;
        protected string serverAddress = "";
        protected int serverPort;
        protected bool useSSL;
        protected string userName = "";
        protected string userPassword = "";
        protected int readTimeOutSeconds;
        protected int numDaysBack;
        protected CancellationTokenSource cancelSource = new CancellationTokenSource();
        private Chilkat.MailMan smtp = new Chilkat.MailMan();

        protected MailServerHandler()
        {
            base.Initialize(Name);
        }

        /// <summary>The server type this provider answers for ("POP" or "IMAP").</summary>
        protected abstract EmailServerType HandledServerType { get; }

        public override bool ThisServerType(ServerType requestedServerType)
        {
            return requestedServerType != null
                && string.Equals(requestedServerType.ServerID, HandledServerType.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public override void Subscribe(object host)
        {
            ProcessEmail processEmail = (ProcessEmail)host;
            this.host = processEmail;
            processEmail.EmailAccountAssign += new EventDelegates.EmailAccountAssignEvent(EmailAccountAssign);
            processEmail.DeleteEmail += new EventDelegates.DeleteEmailEvent(DeleteEmail);
            processEmail.DeleteEmailByMessageID += new EventDelegates.DeleteEmailByMessageIDEvent(DeleteEmail);
            processEmail.MarkEmailUnread += new EventDelegates.MarkEmailUnreadEvent(MarkEmailUnread);
            processEmail.GetEmail += new EventDelegates.GetEmailEvent(GetEmail);
            processEmail.GetEmailByMessage += new EventDelegates.GetEmailByMessageEvent(GetEmailByMessage);
            processEmail.GetTop += new EventDelegates.GetTopEvent(GetTop);
            processEmail.GetEmails += new EventDelegates.GetEmailsEvent(GetEmails);
            processEmail.GetStats += new EventDelegates.GetStatsEvent(GetStats);
            processEmail.CloseCurrentConnection += new EventDelegates.CloseCurrentConnectionEvent(CloseCurrentConnection);
            processEmail.SendEmail += new EventDelegates.SendEmailEvent(SendEmail);
            processEmail.SendEmailAsync += new EventDelegates.SendEmailEvent(SendEmail);
            processEmail.SendSavedEmailsAsync += new EventDelegates.SendSavedEmailsEvent(SendEmailAsync);
            processEmail.SendTestEmail += new EventDelegates.SendTestEmailEvent(SendTestEmail);
            processEmail.ReceiveTestEmail += new EventDelegates.ReceiveTestEmailEvent(ReceiveTestEmail);
            processEmail.EmailProccessingCancel += new EmailProcessingCancelHandler(EmailProcessingCancelEvent);
            processEmail.ResetEmailsReadEvent += new ResetEmailsReadHandler(ResetEmailsRead);
            EmailWarning += new EmailWarningHandler(processEmail.emailExtension_EmailWarning);
            EmailRead += new EmailExtension_EmailReadHandler(processEmail.emailExtension_EmailRead);
            EmailIncomingTrace += new EmailTraceHandler(processEmail.emailExtension_EmailIncomingTrace);
            EmailOutgoingTrace += new EmailTraceHandler(processEmail.emailExtension_EmailOutgoingTrace);
        }

        #region Connection

        /// <summary>
        /// Takes the account's incoming server settings and connects with them; errorMessage is ""
        /// when connected, otherwise the reason (e.g. the login was refused).
        /// </summary>
        public override void EmailAccountAssign(string serverAddress, int serverPort, bool useSSL, string userName, string userPassword, int readTimeOutSeconds, int numDaysBack, out string errorMessage)
        {
            CloseCurrentConnection();
            this.serverAddress = serverAddress ?? "";
            this.serverPort = serverPort;
            this.useSSL = useSSL;
            this.userName = userName ?? "";
            this.userPassword = userPassword ?? "";
            this.readTimeOutSeconds = readTimeOutSeconds;
            this.numDaysBack = numDaysBack;
            Connect(out errorMessage);
        }

        public override bool Connect(out string errorMessage)
        {
            errorMessage = "";
            if (isConnected)
            {
                return true;
            }
            if (cancelSource.IsCancellationRequested)
            {
                cancelSource = new CancellationTokenSource();
            }
            try
            {
                OnEmailIncomingTrace(string.Format("Connecting to {0}:{1} as {2}", serverAddress, serverPort, userName));
                OpenConnection(cancelSource.Token);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = string.Format("Could not log in to {0} server {1}:{2} as {3}: {4}", HandledServerType, serverAddress, serverPort, userName, ex.Message);
                OnEmailWarning("Email connection error", errorMessage);
                CloseCurrentConnection();
                return false;
            }
        }

        /// <summary>TLS on connect for the SSL ports (993, 995), STARTTLS on any other port.</summary>
        protected SecureSocketOptions SocketOptions
        {
            get
            {
                if (!useSSL)
                {
                    return SecureSocketOptions.None;
                }
                return serverPort == 993 || serverPort == 995 ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTls;
            }
        }

        protected int TimeoutMilliseconds
        {
            get { return readTimeOutSeconds > 0 ? readTimeOutSeconds * 1000 : 2 * 60 * 1000; }
        }

        /// <summary>Connects and logs in with the assigned settings; throws on failure.</summary>
        protected abstract void OpenConnection(CancellationToken cancellationToken);

        /// <summary>
        /// Connects the client to the assigned server and logs in. One plain login (USER/PASS, LOGIN):
        /// trying every mechanism the server offers would, with a wrong password, count as several
        /// failed logins.
        /// </summary>
        protected void LogIn(MailService client, CancellationToken cancellationToken)
        {
            client.Timeout = TimeoutMilliseconds;
            client.Connect(serverAddress, serverPort, SocketOptions, cancellationToken);
            client.AuthenticationMechanisms.Clear();
            client.Authenticate(userName, userPassword, cancellationToken);
        }

        /// <summary>Logs the client out and frees it; a failing logout is only traced.</summary>
        protected void LogOut(MailService client)
        {
            if (client == null)
            {
                return;
            }
            try
            {
                if (client.IsConnected)
                {
                    client.Disconnect(true);
                }
            }
            catch (Exception ex)
            {
                OnEmailIncomingTrace("Disconnect: " + ex.Message);
            }
            finally
            {
                client.Dispose();
            }
        }

        /// <summary>Connects again when the connection was closed; throws with the reason on failure.</summary>
        protected void EnsureConnected()
        {
            string errorMessage;
            if (!Connect(out errorMessage))
            {
                throw new InvalidOperationException(errorMessage);
            }
        }

        /// <summary>Messages older than this are left out of GetEmails (numDaysBack > 0).</summary>
        protected DateTime? OldestDate
        {
            get { return numDaysBack > 0 ? DateTime.Today.AddDays(-numDaysBack) : (DateTime?)null; }
        }

        #endregion

        #region Reading

        public abstract TorraTiaMailMessage GetEmail(int messageNumber, out string errorMessage);
        public abstract TorraTiaMailMessage GetEmailByMessage(string messageID, out string errorMessage);
        public abstract TorraTiaMailMessage GetTop(int messageNumber, out string errorMessage);

        /// <summary>Marks the message with that Message-ID unread again, so the next check reads it.</summary>
        public abstract void MarkEmailUnread(string messageID, out string errorMessage);

        /// <summary>
        /// Reads the messages in the given read state and marks them read; on failure or cancelling
        /// errorMessage holds the reason and the messages read so far are returned.
        /// </summary>
        public List<TorraTiaMailMessage> GetEmails(bool retrieveAllMessageParts, EmailReadStatusType emailReadStatus, out string errorMessage)
        {
            // Messages are always retrieved whole: the body and attachments carry the requests.
            errorMessage = "";
            List<TorraTiaMailMessage> messages = new List<TorraTiaMailMessage>();
            try
            {
                EnsureConnected();
                ReadEmails(emailReadStatus, messages, cancelSource.Token);
            }
            catch (OperationCanceledException)
            {
                errorMessage = "Email processing was cancelled.";
                CloseCurrentConnection();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                OnEmailWarning("Email read error", ex.Message);
            }
            return messages;
        }

        /// <summary>Adds the messages in the given read state to messages, marking each read.</summary>
        protected abstract void ReadEmails(EmailReadStatusType emailReadStatus, List<TorraTiaMailMessage> messages, CancellationToken token);

        /// <summary>
        /// The message as the product's message: bodies and headers, attachments saved to the temp
        /// folder (AttachmentFilePathList), the TorraTia metadata read from the body.
        /// </summary>
        protected static TorraTiaMailMessage ToTorraTiaMailMessage(MimeMessage mimeMessage, int messageNumber, bool fullyRetrieved)
        {
            Chilkat.Email email = new Chilkat.Email();
            email.Load(mimeMessage);
            TorraTiaMailMessage message = new TorraTiaMailMessage(email, messageNumber);
            message.EmailFullyRetrieved = fullyRetrieved;
            return message;
        }

        /// <summary>
        /// Connects when needed and does the work; errorMessage is "" or the reason it failed.
        /// </summary>
        protected void Run(Action work, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                EnsureConnected();
                work();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Connects when needed and reads a message; on failure errorMessage holds the reason and
        /// null is returned.
        /// </summary>
        protected TorraTiaMailMessage Read(Func<TorraTiaMailMessage> read, out string errorMessage)
        {
            TorraTiaMailMessage message = null;
            Run(() => message = read(), out errorMessage);
            return message;
        }

        /// <summary>The error a message looked for by its Message-ID gives when it is not there.</summary>
        protected static Exception MessageNotFound(string messageID)
        {
            return new InvalidOperationException("No message with ID " + messageID);
        }

        /// <summary>Whether a message read (or not) is one GetEmails asks for.</summary>
        protected static bool IsWanted(EmailReadStatusType emailReadStatus, bool read)
        {
            return emailReadStatus == EmailReadStatusType.All
                || (emailReadStatus == EmailReadStatusType.New && !read)
                || (emailReadStatus == EmailReadStatusType.Read && read);
        }

        /// <summary>A Message-ID without its angle brackets and blanks, for comparing.</summary>
        protected static string NormalizeMessageID(string messageID)
        {
            return (messageID ?? "").Trim().Trim('<', '>').Trim();
        }

        public void DeleteEmail(TorraTiaMailMessage message, out string errorMessage)
        {
            DeleteEmail(message.MessageId, out errorMessage);
        }

        #endregion

        #region Cancel

        public override void CancelEmailProcessing()
        {
            cancelSource.Cancel();
        }

        public override void EmailProcessingCancelEvent(object source, EmailCancelReasonType emailCancelReason)
        {
            CancelEmailProcessing();
        }

        #endregion

        #region Sending

        /// <summary>Sends the message at once over the given SMTP server; errorMessage is "" on success.</summary>
        public void SendEmail(string serverAddress, int serverPort, bool useSSL, string serverUserID, string serverPassword, TorraTiaMailMessage message, out string errorMessage)
        {
            lock (smtp)
            {
                Send(smtp, serverAddress, serverPort, useSSL, serverUserID, serverPassword, message, out errorMessage);
            }
        }

        public override void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.Write(e.Error.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            if (host != null)
            {
                host.smtpClient_SendCompleted(sender, e);
            }
        }

        public override void smtpClient_AllEmailsSent(object sender, AsyncCompletedEventArgs e)
        {
            if (host != null)
            {
                host.smtpClient_AllEmailsSent(sender, e);
            }
        }

        #endregion

        #region Test email

        /// <summary>
        /// Looks, over the incoming settings of the test, for the message SendTestEmail sent
        /// (waiting a little for its delivery) and deletes it; Passed tells whether it was found.
        /// </summary>
        public override void ReceiveTestEmail(TestEmailEventArgs testEmailEventArgs)
        {
            EmailSettingsEventArgs settings = testEmailEventArgs.Emailsettings;
            MailServerHandler tester = (MailServerHandler)Activator.CreateInstance(GetType());
            try
            {
                string errorMessage;
                tester.EmailAccountAssign(settings.ServerIncomingAddress, settings.ServerIncomingPort, settings.UseSSL, settings.UserID, settings.Password, 30, 0, out errorMessage);
                if (errorMessage.Length > 0)
                {
                    testEmailEventArgs.Passed = false;
                    testEmailEventArgs.EmailServerErrorMessage = errorMessage;
                    return;
                }
                for (int attempt = 0; attempt < 10; attempt++)
                {
                    EmailStats stats = tester.GetStats(out errorMessage);
                    for (int number = stats.numberOfEmailsInMailBox; number >= 1 && errorMessage.Length == 0; number--)
                    {
                        TorraTiaMailMessage header = tester.GetTop(number, out errorMessage);
                        if (header != null && header.Subject == TestEmailSubject)
                        {
                            tester.DeleteEmail(header.MessageId, out errorMessage);
                            testEmailEventArgs.Passed = true;
                            testEmailEventArgs.EmailServerErrorMessage = "";
                            return;
                        }
                    }
                    if (errorMessage.Length > 0)
                    {
                        break;
                    }
                    // The test message may still be on its way; ask again after a second.
                    tester.CloseCurrentConnection();
                    Thread.Sleep(1000);
                }
                testEmailEventArgs.Passed = false;
                testEmailEventArgs.EmailServerErrorMessage = errorMessage.Length > 0 ? errorMessage : "The test email did not arrive.";
            }
            finally
            {
                tester.CloseCurrentConnection();
            }
        }

        #endregion
    }
}
