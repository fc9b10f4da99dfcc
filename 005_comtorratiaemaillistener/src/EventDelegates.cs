/*
 * Declares the delegate signatures that carry events and calls between the host, its subscribers
 * and the email provider plug-in. The types nested in EventDelegates cover message handling,
 * status, exception, reply, attachment and account-deletion events, and the calls into the
 * provider, which return results directly and report errors through out parameters. The top-level
 * delegates cover tracing, logging, warnings, progress, licensing, cancellation and server stats
 * callbacks.
 */
#region

using System.Collections.Generic;
using System.Diagnostics;
using com.torratia.emaillibrary;
using com.torratia.emaillistener.shared;

#endregion

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Has no members besides an empty constructor; it only groups the nested delegates, which are
    /// referred to as EventDelegates.Name.
    /// </summary>
    public class EventDelegates
    {
        public EventDelegates()
        {
        }

        // host -> subscribers (the application, the service and the action/reply plug-ins)
        public delegate void EmailHandlingEvent(object source, EmailHandlingArgs args);
        public delegate void CheckingEmailStatusEvent(object source, CheckingEmailArgs args);
        public delegate void FilterActionNotificationEvent(object source, FilterActionNotificationArgs args);
        public delegate void EmailMessageExceptionEvent(object source, EmailMessageExceptionArgs args);
        public delegate void ProcessExceptionEvent(object source, ProcessExceptionArgs args);
        public delegate void NoActionExtensionSubscribedEvent(object source, NoExtensionSubscribedArgs args);
        public delegate void EmailAttachmentHandlingEvent(object source, HandleAttachmentArgs args);
        public delegate void EmailExtensionHandlingEvent(object source, HandleEmailArgs args);
        public delegate void ReplyHandlingEvent(object source, ReplyArgs args);
        public delegate void CustomActionHandlingEvent(object source, CustomActionArgs args);
        public delegate void FileTransferActionHandlingEvent(object source, FileTransferActionArgs args);
        /// <summary>
        /// The only nested delegate that returns bool; success is the result, and data and
        /// errorMessage are out parameters that every implementation must assign on every path.
        /// </summary>
        public delegate bool ExtensionSetDefaultPermissions(int emailAccountID, out object data, out string errorMessage);
        public delegate void AttachmentHandlingEvent(object source, AttachmentEventArgs args);
        /// <summary>
        /// Takes the account ID itself rather than an EventArgs object, unlike the handler
        /// delegates above it.
        /// </summary>
        public delegate void EmailAccountDeletingEventHandler(object source, int emailAccountID);

        // host -> email provider plug-in (EmailExtensionBase); same shapes as the provider's members
        public delegate void EmailAccountAssignEvent(string serverAddress, int serverPort, bool useSSL, string userName, string userPassword, int readTimeOutSeconds, int numDaysBack, out string errorMessage);
        /// <summary>
        /// These provider calls report failure only through errorMessage, since they return
        /// nothing.
        /// </summary>
        public delegate void DeleteEmailEvent(TorraTiaMailMessage message, out string errorMessage);
        public delegate void DeleteEmailByMessageIDEvent(string messageID, out string errorMessage);
        public delegate void MarkEmailUnreadEvent(string messageID, out string errorMessage);
        /// <summary>
        /// Fetches by message number, whereas GetEmailByMessageEvent fetches by message ID.
        /// </summary>
        public delegate TorraTiaMailMessage GetEmailEvent(int messageNumber, out string errorMessage);
        public delegate TorraTiaMailMessage GetEmailByMessageEvent(string messageID, out string errorMessage);
        public delegate TorraTiaMailMessage GetTopEvent(int messageNumber, out string errorMessage);
        public delegate List<TorraTiaMailMessage> GetEmailsEvent(bool retrieveAllMessageParts, EmailExtensionBase.EmailReadStatusType emailReadStatus, out string errorMessage);
        public delegate EmailExtensionBase.EmailStats GetStatsEvent(out string errorMessage);
        /// <summary>
        /// The only provider delegate with no parameters at all.
        /// </summary>
        public delegate void CloseCurrentConnectionEvent();
        public delegate void SendEmailEvent(string serverAddress, int serverPort, bool useSSL, string serverUserID, string serverPassword, TorraTiaMailMessage message, out string errorMessage);
        /// <summary>
        /// These send delegates have no errorMessage out parameter; SavedEmail and
        /// TestEmailEventArgs hold outcome fields (SendState, ResponseMessages, Passed,
        /// EmailServerErrorMessage).
        /// </summary>
        public delegate void SendSavedEmailsEvent(SavedEmail[] savedEmails);
        public delegate void SendTestEmailEvent(TestEmailEventArgs testEmailEventArgs);
        public delegate void ReceiveTestEmailEvent(TestEmailEventArgs testEmailEventArgs);
    }

    public delegate void ActionExtensionReplyEvent(object source, ExtensionReplyArgs args);
    public delegate void EmailWarningHandler(object source, string warningText, string response);
    public delegate void EmailTraceHandler(object source, string traceText);
    public delegate void LoggingHandler(object source, string message, string category, EventLogEntryType eventLogEntryType, byte[] eventData);
    public delegate void EmailExtension_EmailReadHandler(object source, int emailID, int numberOfEmails);
    public delegate void ExtensionLoadedHandler(object source, PlugInAttribute plugInAttribute);
    public delegate void EmailProcessingCancelHandler(object source, EmailCancelReasonType emailCancelReason);
    /// <summary>
    /// Takes no source and returns an int count, unlike the handlers around it.
    /// </summary>
    public delegate int ResetEmailsReadHandler();
    public delegate void UpdateProgressBarValueEventHandler(object source, int progressValue, int progressTotal);
    public delegate void UpdateStatusTextEventHandler(object source, string message);
    /// <summary>
    /// Returns data to the raiser; if several handlers subscribe, a multicast call yields only the
    /// last handler's result.
    /// </summary>
    public delegate StatsData GetServerStatsEventHandler(object source);
    /// <summary>
    /// The same applies to this bool: with several subscribers only the last handler's answer is
    /// returned.
    /// </summary>
    public delegate bool HasValidLicenseEventHandler(object source, string plugInID);
    public delegate void LicenseComponentInitiatedEventHandler(object source, Licensing licensing);
}
