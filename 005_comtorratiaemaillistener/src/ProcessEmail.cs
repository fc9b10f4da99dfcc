using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using com.torratia.emaillibrary;
using com.torratia.emaillistener.extensions;

namespace com.torratia.emaillistener
{
    public class ProcessEmail
    {
        #region Variables

        #region Internal Visible (can be set outside class)
        /// <summary>
        /// Set from outside the class; selects which loaded email assembly type is in use.
        /// </summary>
        public System.Type CurrentEmailAssembly;
        public List<Type> LoadedEmailAssemblies;
        public string ApplicationName = null;
        private ActionExtensionHandler _LoadedActionExtensions = null;
        private CustomExtensionHandler _LoadedCustomExtensions = null;
        private EmailExtensionHandler _LoadedEmailExtensions = null;
        private ReplyExtensionHandler _LoadedReplyExtensions = null;
        private string _filterValue;
        public string EmailAddress;
        private bool _ErrorOccuring = false;
        public Persist PersistData;
        private int _currentEmailRetrieveID;
        /// <summary>
        /// Size limit in the same units the attachment handlers compare against. It is a long so
        /// values above int range are allowed.
        /// </summary>
        public long MaxAttachmentSize;
        public EmailDataHandler emailLibraryHandler = null;
        public List<PropertiesWindowBase> PropertiesWindows;
        public List<PlugInAttribute> ExtensionsLoaded;
        #endregion

        #region Private
        private EmailExtensionBase.EmailReadStatusType _emailExtensionReadStatus;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread that created it. tmr_Tick therefore
        /// runs without cross-thread marshalling.
        /// </summary>
        private System.Windows.Forms.Timer tmr;
        /// <summary>
        /// Tracks whether tmr has been started, so the timer is not started twice.
        /// </summary>
        private bool timerStarted = false;
        #endregion
        #region Events
        public event EventDelegates.EmailHandlingEvent HandlingEmailNotification;
        public event EventDelegates.CheckingEmailStatusEvent CheckingEmailStatus;
        public event EventDelegates.FilterActionNotificationEvent FilterActionNotification;
        public event EventDelegates.EmailMessageExceptionEvent EmailMessageException;
        public event EventDelegates.ProcessExceptionEvent ProcessExceptionException;
        public event EventDelegates.EmailAttachmentHandlingEvent EmailAttachmentHandling;
        public event EventDelegates.EmailExtensionHandlingEvent EmailExtensionHandling;
        public event EventDelegates.NoActionExtensionSubscribedEvent NoActionExtensionSubscribed;
        public event EventDelegates.CustomActionHandlingEvent CustomActionHandling;
        public event EventDelegates.FileTransferActionHandlingEvent FileTransferActionHandling;
        public event EventDelegates.ExtensionSetDefaultPermissions ExtensionSetDefaultPermissionsHandling;
        public event EventDelegates.ReplyHandlingEvent ReplyHandling;
        public event EventDelegates.EmailAccountAssignEvent EmailAccountAssign;
        public event EventDelegates.DeleteEmailEvent DeleteEmail;
        public event EventDelegates.DeleteEmailByMessageIDEvent DeleteEmailByMessageID;
        public event EventDelegates.GetEmailEvent GetEmail;
        public event EventDelegates.GetEmailByMessageEvent GetEmailByMessage;
        public event EventDelegates.GetTopEvent GetTop;
        public event EventDelegates.GetEmailsEvent GetEmails;
        public event EventDelegates.GetStatsEvent GetStats;
        public event EventDelegates.CloseCurrentConnectionEvent CloseCurrentConnection;
        public event EventDelegates.SendEmailEvent SendEmail;
        /// <summary>
        /// Shares the SendEmailEvent delegate with SendEmail. Subscribers tell synchronous and
        /// asynchronous sends apart only by which event they attach to.
        /// </summary>
        public event EventDelegates.SendEmailEvent SendEmailAsync;
        public event EventDelegates.SendSavedEmailsEvent SendSavedEmailsAsync;
        public event EventDelegates.SendTestEmailEvent SendTestEmail;
        public event EventDelegates.ReceiveTestEmailEvent ReceiveTestEmail;
        public event EventDelegates.AttachmentHandlingEvent AttachmentHandling;
        public event EventDelegates.EmailAccountDeletingEventHandler EmailAccountDeleting;
        public event ActionExtensionReplyEvent ActionExtensionReply;
        public event EmailWarningHandler EmailWarning;
        public event EmailTraceHandler EmailIncomingTrace;
        public event EmailTraceHandler EmailOutgoingTrace;
        public event LoggingHandler Logging;
        public event EmailExtension_EmailReadHandler EmailExtension_EmailRead;
        public event ExtensionLoadedHandler ExtensionLoaded;
        public event EmailProcessingCancelHandler EmailProccessingCancel;
        public event ResetEmailsReadHandler ResetEmailsReadEvent;
        public event UpdateProgressBarValueEventHandler UpdateProgressBarValueEvent;
        public event UpdateStatusTextEventHandler UpdateStatusTextEvent;
        public event GetServerStatsEventHandler GetServerStatsEvent;
        public event HasValidLicenseEventHandler HasValidLicenseEvent;
        public event LicenseComponentInitiatedEventHandler LicenseComponentInitiatedEvent;

        #endregion

        #endregion

        #region Methods

        #region Internal Visible (can be set outside class)
        /// <summary>
        /// Check to see if the email address is valid.
        /// </summary>
        /// <param name="sEmail">Email Address</param>
        /// <returns>Boolean if valid</returns>
        public static bool IsValidEmailAddress(string sEmail)
        {
            return true;
        }

        public void AddExtensionsLoaded(PlugInAttribute plugInAttribute)
        {
        }

        public void AddActionValue(com.torratia.emaillibrary.ActionObject actionObject)
        {
        }

        public EmailServerType EmailServer
        {
            get
            {
                return default(EmailServerType);
            }
        }

        public bool ExtensionNameFound(string name)
        {
            return true;
        }

        public bool ExtensionIDFound(string id)
        {
            return true;
        }

        public bool HasValidLicense(string plugInID)
        {
            return true;
        }

        public bool FileTransferHandlerExist
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Events
        #region Event Handling
        /// <summary>
        /// Signature matches the AsyncCompletedEventHandler pattern, so it can be attached to an
        /// SMTP client's completion notifications.
        /// </summary>
        public void smtpClient_AllEmailsSent(object sender, AsyncCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Raised when an asynchronous send completes. e.Cancelled and e.Error carry the outcome
        /// rather than an exception.
        /// </summary>
        public void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
        }
        #endregion

        public ProcessEmail()
        {
        }

        #region Licensing
        public void LicenseComponentInitiated(object source, Licensing licensing)
        {
        }
        #endregion

        private void BuildPropertiesWindow()
        {
        }

        /// <summary>
        /// Timer callback; the parameter names are swapped against the usual sender/e convention
        /// but the types match EventHandler.
        /// </summary>
        private void tmr_Tick(object e, EventArgs a)
        {
        }

        public void CheckForExtensions()
        {
        }

        public void Initialize(string applicationName)
        {
        }

        private void actionExtension_Reply(object sender, ExtensionReplyArgs e)
        {
        }

        public bool CreateDefaultExtensionHandlingPermissions(int emailAccountID, out object data, out string errorMessage)
        {
       
         
            // Both out values must be set on every path. A null data together with a null
            // errorMessage goes with the true return.
            data = null;
            errorMessage = null;

            return true;
         
        }

        #region Logging
        public void WriteToLog(string message)
        {
        }

        public void WriteToLog(string message, string category, EventLogEntryType eventLogEntryType)
        {
        }

        public void WriteToLog(string message, EventLogEntryType eventLogEntryType)
        {
        }

        /// <summary>
        /// Overloads taking eventData attach raw bytes to the log entry in addition to the text.
        /// </summary>
        public void WriteToLog(string message, EventLogEntryType eventLogEntryType, byte[] eventData)
        {
        }

        public void WriteToLog(string message, string category, EventLogEntryType eventLogEntryType, byte[] eventData)
        {
        }
        #endregion

        /// <summary>
        /// Assign email account properties
        /// </summary>
        /// <param name="serverAddress">Server Address</param>
        /// <param name="serverPort">Server Port</param>
        /// <param name="useSSL">If SSL should be used</param>
        /// <param name="userName">User Name</param>
        /// <param name="userPassword">User Password</param>
        /// <param name="readTimeOutSeconds">Read Time Out</param>
        /// <param name="numDaysBack">Number of Days</param>
        /// <param name="errorMessage">Error Message if any occur</param>
        public void AssignEmailAccount(string serverAddress, int serverPort, bool useSSL, string userName, string userPassword, int readTimeOutSeconds, int numDaysBack, out string errorMessage)
        {
            // A null errorMessage is the only signal callers get from this void method. Treat
            // non-null as the failure indicator.
            errorMessage = null;
        }

        public bool EmailPlugInInstalled()
        {
            return true;
        }

        public bool EmailPlugInInstalled(Persist persistData, int accountID, out ServerType serverType)
        {
            // C# requires every out parameter to be assigned before returning. RECEIVE is the
            // value callers see alongside a true result.
            serverType = ServerType.RECEIVE;

            return true;
        }


        /// <summary>
        /// Checks the filters for a given account id
        /// </summary>
        /// <param name="persistData">Persist Data Set</param>
        /// <param name="accountID">Id of the account to check</param>
        /// <returns>boolean if valid filters</returns>
        public bool ValidFilters(Persist persistData, int accountID, out System.Collections.Hashtable accountProblems)
        {
            // The table is always created, never null. Callers can enumerate or count
            // accountProblems straight away without a null check.
            accountProblems = new System.Collections.Hashtable();

            return true;
        }

        public bool ValidFilter(EmailFilter filter, out List<string> filterProblems)
        {
            // The list is always allocated, so filterProblems.Count is zero rather than a null
            // reference when nothing was recorded.
            filterProblems = new List<string>();

            return true;
        }

        public void DeleteEmailMessageByMessageID(string messageID, out string errorMessage)
        {
            errorMessage = null;
        }

        /// <summary>
        /// Deletes an email message from an email account
        /// </summary>
        /// <param name="accountRow">Email account row</param>
        /// <param name="message">Message object</param>
        /// <param name="errorMessage">Message if any problems occur</param>
        public void DeleteEmailMessage(Persist.EmailAccountsRow accountRow, TorraTiaMailMessage message, out string errorMessage)
        {
            errorMessage = null;
        }

        /// <summary>
        /// Overload taking only flags and a read status; the account-specific overload below takes
        /// Persist by ref.
        /// </summary>
        public void CheckEmail(bool forceRetrieveAllMessageParts, EmailExtensionBase.EmailReadStatusType emailReadStatus)
        {
        }

        public void UnSubscribeEmailEvents()
        {
        }

        /// <summary>
        /// Checks an email account for emails.
        /// </summary>
        /// <param name="persistData">Persist Data Set</param>
        /// <param name="accountID">Current Account ID</param>
        /// <param name="deleteReadEmailMessages">Flag indicating whether to delete read email messages</param>
        /// <param name="retrieveAllMessageParts">Flag indicating if to retrieve all message parts</param>
        /// <param name="errorMessage">Any error message returned.</param>
        /// <returns>True if successful, otherwise false and error message contains reason.</returns>
        public bool CheckEmail(ref Persist persistData, int accountID, bool deleteReadEmailMessages, bool retrieveAllMessageParts, out string errorMessage)
        {

            // The returned bool and errorMessage go together. True is paired with null, matching
            // the documented contract that the message only explains a false result.
            errorMessage = null;

            return true;

        }

        #region extension object events
        public void emailExtension_EmailWarning(object source, string warningText, string response)
        {
        }

        public void emailExtension_EmailRead(object source, int emailID, int numberOfEmails)
        {
        }

        public void emailExtension_EmailIncomingTrace(object source, string traceText)
        {
        }

        public void emailExtension_EmailOutgoingTrace(object source, string traceText)
        {
        }
        #endregion

        /// <summary>
        /// Sends Email Message
        /// </summary>
        /// <param name="serverAddress">SMTP Server Address</param>
        /// <param name="serverPort">SMTP Server Port</param>
        /// <param name="useSSL">If SSL should be used</param>
        /// <param name="serverUserID">SMTP Server User ID</param>
        /// <param name="serverPassword">SMTP Server Password</param>
        /// <param name="message">MailMessage object containing email data.</param>
        /// <param name="errorMessage">Any Error Message Returned</param>
        public void SendEmailMessage(string serverAddress, int serverPort, bool useSSL, string serverUserID, string serverPassword, TorraTiaMailMessage message, out string errorMessage)
        {
            // Since this method returns nothing, callers detect failure solely through
            // errorMessage being non-null.
            errorMessage = null;
        }

        public void SendSavedMessagesAsync(SavedEmail[] savedEmails)
        {
        }
        #endregion

        #region Internal Helpers
        private bool IsValid8BitString(string input)
        {
           return true;
        }

        private bool IsValidCharset(string input)
        {
            return true; 
        }

        private bool CorrectBoundry(string input, ContentType ct)
        {
               return true;
        }

        private void UpdateProcessHistory(ActionValues.ActionListEnum defaultActionType)
        {
        }

        #region Network Diagnostics
        public void TestNetworkAsync(TestNetworkEventArgs testNetworkEventArgs)
        {
        }

        public void SearchEmailSettingsAsync(EmailSettingsEventArgs searchEmailSettingsEventArgs)
        {
        }
        #endregion

        public void SaveEmailToDisk(string fromEmailAddress, string serverAddress, int serverPort, bool useSSL, string serverUserID, string serverPassword, TorraTiaMailMessage message, out string errorMessage)
        {
            // Same convention as SendEmailMessage: a null errorMessage means the save completed
            // without reported error.
            errorMessage = null;
        }

        public bool DeleteEmailFromDisk(SavedEmail savedEmail, out string errorMessage)
        {
            // The bool result and errorMessage are both set, so callers may rely on either one to
            // decide success.
            errorMessage = null;

            return true;
        }

        public SavedEmail[] LoadEmailsFromDisk()
        {
            // Callers must handle a null result here, because no array is created. Check for null
            // before enumerating or reading Length.
            return null;
        }

        public void SendTestEmailAsync(TestEmailEventArgs sendTestEmailEventArgs)
        {
        }

        public void DeleteEmailAccount(int emailAccountID)
        {
        }

        /// <summary>
        /// progressValue is reported against progressTotal.
        /// </summary>
        public void UpdateProgressBarValue(int progressValue, int progressTotal)
        {
        }

        public void ReceiveTestEmailAsync(TestEmailEventArgs receiveTestEmailEventArgs)
        {
        }

        #region Attachment Handling
        public bool HasAttachmentHandler
        {
            get
            {
                return true;
            }
        }

        public void HandleAttachment(AttachmentEventArgs attachmentEventArgs)
        {
        }
      
        #endregion
        
        /// <summary>
        /// The reason value tells listeners why processing stopped.
        /// </summary>
        public void CancelEmailProcessing(EmailCancelReasonType emailCancelReasonType)
        {
        }

        public int ResetEmailsRead()
        {
            // The count starts at zero, so zero is what callers receive when no emails are reset.
            int retInt = 0;

            return retInt;
        }

        public void UpdateStatusText(string text)
        {
        }

        public StatsData GetServerStats()
        {

            // Null is returned as is, so consumers of the stats must test for null before reading
            // any field.
            StatsData serverStatsData = null;

            return serverStatsData;

        }
        #endregion

        #region Plug In Updates
        public List<PlugInAttribute> CheckForPluginUpdates()
        {
            // The result is null rather than an empty list. Callers need a null check before
            // iterating.
            List<PlugInAttribute> updates = null;

            return updates;
        }
        #endregion
        #endregion
    }
}
