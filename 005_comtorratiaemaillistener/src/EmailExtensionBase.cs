using System;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Linq;
using Chilkat;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Net.Security;
using com.torratia.emaillibrary;
using System.Diagnostics;
using com.torratia.emaillistener.schema;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.IO;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Base for mail server connectors. Derived classes supply connection, stats, delete and cancel
    /// logic, while this class holds shared message conversion and settings storage.
    /// </summary>
    public abstract class EmailExtensionBase
    {
        //Class Constants
        private const string XMailerHeaderKey = "X-Mailer"; //Constant declared and set to be used for the sent email
        /// <summary>
        /// Written as a custom header on every message built by ConvertToChilkatEmail.
        /// </summary>
        private const string XMailerHeaderValue = "Produced by TorraTia EFTP"; //Constant declared and set to be used for the X-Mailer key sent email

        //Public Events
        public abstract void Subscribe(object host);

        //Public Enums
        public enum EmailReadStatusType { New, Read, All };

        //Public Structures
        public struct EmailStats
        {
            public bool StatsRead;
            public int numberOfEmailsInMailBox;
            public int mailBoxSize;
        }

        //Public Properties
        public virtual string Name { get { return ""; } }
        public virtual string Description { get { return ""; } }

        //Public Delegates
        /// <summary>
        /// Decalre the delegate directly using the OnPercentDone event to trigger the method directly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void OnPercentDoneSendEventHandler(object sender, SendProgressChangedEventArgs e);
        /// <summary>
        /// Declare the event using the delegate that raises the event directly only from this class
        /// </summary>
        public event OnPercentDoneSendEventHandler OnPercentDoneSend;

        /// <summary>
        /// Raised towards the host (ProcessEmail.emailExtension_EmailWarning, _EmailRead,
        /// _EmailIncomingTrace, _EmailOutgoingTrace).
        /// </summary>
        public event EmailWarningHandler EmailWarning;
        public event EmailExtension_EmailReadHandler EmailRead;
        public event EmailTraceHandler EmailIncomingTrace;
        public event EmailTraceHandler EmailOutgoingTrace;

        /// <summary>
        /// Subject of the message SendTestEmail sends and ReceiveTestEmail looks for.
        /// </summary>
        protected const string TestEmailSubject = "EFTP Test Email";

        //Public Event Handlers
        public abstract void EmailAccountAssign(string serverAddress, int serverPort, bool useSSL, string userName, string userPassword, int readTimeOutSeconds, int numDaysBack, out string errorMessage);
        public abstract void DeleteEmail(String messageID, out string errorMessage);
        public abstract void CancelEmailProcessing();
        public abstract int ResetEmailsRead();
        public abstract EmailExtensionBase.EmailStats GetStats(out string errorMessage);
        public abstract void CloseCurrentConnection();
        public abstract bool Connect(out string errorMessage);
        public abstract bool isConnected { get; }
        public abstract void ReceiveTestEmail(TestEmailEventArgs testEmailEventArgs);
        public abstract void EmailProcessingCancelEvent(object source, EmailCancelReasonType emailCancelReason);
        public abstract void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e);
        public abstract void smtpClient_AllEmailsSent(object sender, AsyncCompletedEventArgs e);

        //Class Variables
        bool flag = false;
        private string firstValue;
        string secondValue;
        string thirdValue;
        Chilkat.MailMan mailMan = new Chilkat.MailMan();
        System.ComponentModel.BackgroundWorker backgroundWorker;
        SavedEmail currentSavedEmail;
        readonly System.Collections.Generic.Queue<SavedEmail[]> pendingSends = new System.Collections.Generic.Queue<SavedEmail[]>();

        private BackgroundWorker CreateBackgroundWorker()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(BackgroundWorkerDoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorkerProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerCompleted);
            return worker;
        }

        private void BackgroundWorkerStarted(object sender, System.EventArgs e)
        {
            OnEmailOutgoingTrace("Sending saved emails");
        }

        private void BackgroundWorkerProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            OnPercentDoneSendEventHandler handler = OnPercentDoneSend;
            if (handler != null)
            {
                handler(this, new SendProgressChangedEventArgs(e.ProgressPercentage, e.UserState));
            }
        }

        private void BackgroundWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            smtpClient_AllEmailsSent(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.Error == null && !e.Cancelled ? e.Result : null));
            lock (pendingSends)
            {
                if (pendingSends.Count > 0 && !backgroundWorker.IsBusy)
                {
                    BackgroundWorkerStarted(this, EventArgs.Empty);
                    backgroundWorker.RunWorkerAsync(pendingSends.Dequeue());
                }
            }
        }

        /// <summary>
        /// Sends each saved email (e.Argument, a SavedEmail[]) over the SMTP server stored with it.
        /// </summary>
        private void BackgroundWorkerDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            SavedEmail[] savedEmails = (SavedEmail[])e.Argument;
            foreach (SavedEmail savedEmail in savedEmails)
            {
                if (backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                currentSavedEmail = savedEmail;
                Exception error = null;
                try
                {
                    TorraTiaMailMessage message = new TorraTiaMailMessage();
                    message.SetEmlContent(File.ReadAllText(savedEmail.MessagePath));
                    if (String.IsNullOrEmpty(message.FromAddress))
                    {
                        message.SetFromAddress(savedEmail.FromEmailAddress);
                    }
                    string errorMessage;
                    Send(mailMan, savedEmail.ServerAddress, savedEmail.ServerPort, savedEmail.UseSSL, savedEmail.UserID, savedEmail.Password, message, out errorMessage);
                    if (errorMessage.Length > 0)
                    {
                        error = new Exception(errorMessage);
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (savedEmail.ResponseMessages == null)
                {
                    savedEmail.ResponseMessages = new System.Collections.Generic.List<string>();
                }
                savedEmail.SendState = error == null ? SavedEmail.SendStateType.Success : SavedEmail.SendStateType.Failed;
                savedEmail.MessageException = error;
                savedEmail.ResponseMessages.Add(error == null ? "Sent" : error.Message);
                smtpClient_SendCompleted(this, new AsyncCompletedEventArgs(error, false, savedEmail));
            }
            currentSavedEmail = null;
            e.Result = savedEmails;
        }

        /// <summary>
        /// Sends a message over SMTP with the given outgoing server settings; errorMessage is "" on
        /// success. No login is made when serverUserID is empty.
        /// </summary>
        protected void Send(Chilkat.MailMan smtp, string serverAddress, int serverPort, bool useSSL, string serverUserID, string serverPassword, TorraTiaMailMessage message, out string errorMessage)
        {
            smtp.SmtpHost = serverAddress;
            smtp.SmtpPort = serverPort;
            smtp.SmtpSsl = useSSL;
            smtp.SmtpUsername = serverUserID ?? "";
            smtp.SmtpPassword = serverPassword ?? "";
            OnEmailOutgoingTrace(String.Format("Sending \"{0}\" to {1} over {2}:{3}", message.Subject, String.Join(", ", message.Recipients), serverAddress, serverPort));
            if (smtp.SendEmail(ConvertToChilkatEmail(message)))
            {
                errorMessage = "";
            }
            else
            {
                errorMessage = smtp.LastErrorText;
                OnEmailWarning("Email send error", errorMessage);
            }
        }

        protected void OnEmailWarning(string warningText, string response)
        {
            EmailWarningHandler handler = EmailWarning;
            if (handler != null)
            {
                handler(this, warningText, response);
            }
        }

        protected void OnEmailRead(int emailID, int numberOfEmails)
        {
            EmailExtension_EmailReadHandler handler = EmailRead;
            if (handler != null)
            {
                handler(this, emailID, numberOfEmails);
            }
        }

        protected void OnEmailIncomingTrace(string traceText)
        {
            EmailTraceHandler handler = EmailIncomingTrace;
            if (handler != null)
            {
                handler(this, traceText);
            }
        }

        protected void OnEmailOutgoingTrace(string traceText)
        {
            EmailTraceHandler handler = EmailOutgoingTrace;
            if (handler != null)
            {
                handler(this, traceText);
            }
        }

        /// <summary>
        /// Define rules for validating the server SSL certificate
        /// </summary>
        /// <returns>true to accept a certificate, otherwise false</returns>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a certificate only when the platform reports no policy errors at all; a name
            // mismatch or a broken chain is rejected.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        public static int GetEnumValue(Type enumType, string enumName)
        {
            return (int)Enum.Parse(enumType, enumName, true);
        }

        /// <summary>
        /// Initialize extension calls.  Contains intializing code that is consistent for all child classes
        /// </summary>
        public virtual void Initialize(string name)
        {
            if (backgroundWorker == null)
            {
                backgroundWorker = CreateBackgroundWorker();
                mailMan.OnPercentDone += new Chilkat.MailPercentDoneEventHandler(MailManPercentDone);
            }
        }

        /// <summary>
        /// Determine if the derived class server types match those expected by the base class.  Should be overriden in a child class
        /// </summary>
        /// <returns>bool</returns>
        public virtual bool ThisServerType(ServerType requestedServerType)
        {
            // Base answer matches any server type, so a connector that does not override this
            // claims every requested type.
            return true;
        }

        /// <summary>
        /// Convert from TorraTiaMailMessage to Chilkat.Email
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private Chilkat.Email ConvertToChilkatEmail(TorraTiaMailMessage message)
        {
            // A copy of the whole message (headers, bodies, attachments), so the caller's message
            // does not get the X-Mailer header.
            Chilkat.Email email = new Chilkat.Email();
            email.SetEmlContent(message.GetEml());
            //Add the X-Mailer header
            email.AddCustomHeader(XMailerHeaderKey, XMailerHeaderValue);
            return email;
        }

        private void MailManPercentDone(object sender, Chilkat.MailPercentDoneEventArgs e)
        {
            // Runs on the worker thread; ReportProgress hands it to the thread that started the send.
            if (backgroundWorker != null && backgroundWorker.IsBusy)
            {
                backgroundWorker.ReportProgress(e.PercentDone, currentSavedEmail);
            }
        }

        /// <summary>
        /// Sends the saved emails on the background worker; while a send is running they wait
        /// for it to finish.
        /// </summary>
        public void SendEmailAsync(SavedEmail[] savedEmails)
        {
            Initialize(Name);
            if (savedEmails == null || savedEmails.Length == 0)
            {
                return;
            }
            lock (pendingSends)
            {
                if (backgroundWorker.IsBusy)
                {
                    pendingSends.Enqueue(savedEmails);
                    return;
                }
                BackgroundWorkerStarted(this, EventArgs.Empty);
                backgroundWorker.RunWorkerAsync(savedEmails);
            }
        }

        /// <summary>
        /// Serialize the email settings information to a file path
        /// </summary>
        /// <param name="providerTable"></param>
        /// <param name="filePath"></param>
        public void SaveEmailSettings(schema.EmailSettings.EmailProviderDataTable providerTable, string filePath)
        {
            try
            {
                // The whole table (user names and passwords included) is stored encrypted.
                System.IO.StringWriter writer = new System.IO.StringWriter();
                providerTable.WriteXml(writer);
                System.IO.File.WriteAllText(filePath, Common.Encrypt(writer.ToString()));
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers cannot tell whether the file was
                // saved.
                Logger.Write("Email save settings error!" + "\r\n" + "error:" + "\r\n" + ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Sends a test message from the account's address to itself over its outgoing server;
        /// Passed and EmailServerErrorMessage tell the result.
        /// </summary>
        public void SendTestEmail(TestEmailEventArgs testEmailEventArgs)
        {
            EmailSettingsEventArgs settings = testEmailEventArgs.Emailsettings;
            try
            {
                TorraTiaMailMessage message = new TorraTiaMailMessage(settings.EmailAddress, settings.EmailAddress);
                message.Subject = TestEmailSubject;
                message.SetBody("This message was sent to test the email account settings.");
                string userID = settings.OutgoingRequiresAuthentification ? settings.OutgoingUserID : "";
                string errorMessage;
                Send(new Chilkat.MailMan(), settings.ServerOutgoingAddress, settings.ServerOutgoingPort, settings.OutgoingUseSSL, userID, settings.OutgoingPassword, message, out errorMessage);
                testEmailEventArgs.Passed = errorMessage.Length == 0;
                testEmailEventArgs.EmailServerErrorMessage = errorMessage;
            }
            catch (Exception ex)
            {
                testEmailEventArgs.Passed = false;
                testEmailEventArgs.EmailServerErrorMessage = ex.Message;
            }
        }
    }
}
