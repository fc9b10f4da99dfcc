/*
 * Hosts the listener core: it scans plug-in assemblies from disk, creates their [PlugIn] types,
 * and wires them and an email provider to this object's events. CheckEmail takes an account row
 * from the Persist data set and connects through the subscribed provider. It runs each retrieved
 * message through the account's filters and turns the matching action items into event raises for
 * the print, save, reply, forward, file-transfer and delete handlers. Forwarded messages go to an
 * on-disk outbox as an .eml file plus a server-data .xml file, and a one-shot timer drains the
 * outbox through SendSavedMessagesAsync. _checkEmailLock serialises checks and outbox sends,
 * because both depend on which provider is subscribed. _outboxSending, with Monitor wait and
 * pulse, keeps a saved email from being handed to the provider twice.
 */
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
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using com.torratia.emaillibrary;
using com.torratia.emaillistener.extensions;
using com.torratia.emaillistener.shared;
using com.torratia.logginghandler;

namespace com.torratia.emaillistener
{
    public class ProcessEmail
    {
        #region Variables

        #region Internal Visible (can be set outside class)
        /// <summary>
        /// Compared with a found provider's runtime type in EnsureProviderSubscribed to decide
        /// whether subscribing again is needed; cleared together with the provider events in
        /// UnSubscribeEmailEvents.
        /// </summary>
        public System.Type CurrentEmailAssembly;
        public List<Type> LoadedEmailAssemblies = new List<Type>();
        public string ApplicationName = null;
        /// <summary>
        /// The handler objects below are recreated by CheckForExtensions whenever a scan finds new
        /// plug-in types; the action handler is built last, after the action extensions are
        /// subscribed and the properties windows are created.
        /// </summary>
        private ActionExtensionHandler _LoadedActionExtensions = null;
        private CustomExtensionHandler _LoadedCustomExtensions = null;
        private EmailExtensionHandler _LoadedEmailExtensions = null;
        private ReplyExtensionHandler _LoadedReplyExtensions = null;
        private AttachmentExtensionHandler _LoadedAttachmentExtensions = null;
        /// <summary>
        /// Created once in the constructor with this host passed in, so it lives as long as the
        /// listener.
        /// </summary>
        private EmailListenerCore.EmailFolderWatcher _emailFolderWatcher = null;
        private string _filterValue;
        public string EmailAddress;
        private bool _ErrorOccuring = false;
        /// <summary>
        /// Data set of the most recent check, assigned by CheckEmailAccount; the short CheckEmail
        /// overload, ProcessMessage and AccountServerType read it, so outbox routing finds no
        /// account until a check has stored it.
        /// </summary>
        public Persist PersistData;
        /// <summary>
        /// Account ID of the most recent check, reused by the two-argument CheckEmail overload; it
        /// stays 0 until a check runs.
        /// </summary>
        private int _currentEmailRetrieveID;
        /// <summary>
        /// Passed to reply extensions as it is, but to file-transfer actions only when it is
        /// greater than zero.
        /// </summary>
        public long MaxAttachmentSize;
        /// <summary>
        /// Replaced on every check with a handler over that check's Persist data; the filters of
        /// the account come from it.
        /// </summary>
        public EmailDataHandler emailLibraryHandler = null;
        /// <summary>
        /// Grows with every scan that finds PropertiesWindowBase types; earlier windows are kept.
        /// </summary>
        public List<PropertiesWindowBase> PropertiesWindows;
        /// <summary>
        /// Holds each plug-in attribute once (AddExtensionsLoaded checks Contains); the name, ID
        /// and licence lookups search this list.
        /// </summary>
        public List<PlugInAttribute> ExtensionsLoaded;
        /// <summary>
        /// Account the extension handlers are created for.
        /// </summary>
        public int InstallingAccount;
        /// <summary>
        /// Base folder of the listener's data (outbox, extension replies):
        /// ApplicationData\TorraTia.com\&lt;ApplicationName&gt;.
        /// </summary>
        public string EmailBaseDirectory;
        #endregion

        #region Private
        /// <summary>
        /// Read status passed to the current check; the Status filter item treats Read as "Read"
        /// and any other value as "New" for every message of that check.
        /// </summary>
        private EmailExtensionBase.EmailReadStatusType _emailExtensionReadStatus;
        /// <summary>
        /// The outbox timer. A System.Timers timer raises Elapsed on a pool thread, so it also runs
        /// in the service and in processes without a display.
        /// </summary>
        private System.Timers.Timer outboxTimer;
        /// <summary>
        /// Tracks whether outboxTimer has been started, so the timer is not started twice.
        /// </summary>
        private bool timerStarted = false;
        /// <summary>
        /// Guards timerStarted and the restart decision at the end of each tick, so a save and a
        /// finishing tick cannot both leave the timer stopped.
        /// </summary>
        private readonly object _outboxLock = new object();
        /// <summary>
        /// One check at a time per host (the provider subscribed belongs to the account being checked).
        /// </summary>
        private readonly object _checkEmailLock = new object();
        /// <summary>
        /// Saved emails handed to the provider and not finished yet (by ServerDataPath), so a
        /// tick never sends one twice.
        /// </summary>
        private readonly HashSet<string> _outboxSending = new HashSet<string>();
        /// <summary>
        /// Volatile because CancelEmailProcessing or a host handler can set it from another thread
        /// while the message loop tests it before each message.
        /// </summary>
        private volatile bool _cancelProcessing;
        private EmailServerType _emailServer;
        /// <summary>
        /// Passed to the provider as the read time-out of every account assignment.
        /// </summary>
        private const int ReadTimeOutSeconds = 30;
        /// <summary>
        /// Normal outbox interval: 5000 ms between ticks.
        /// </summary>
        private const double OutboxInterval = 5000;
        /// <summary>
        /// Interval after a tick with a failure (60000 ms); SendSavedMessages also uses it as the
        /// longest single wait for completion reports.
        /// </summary>
        private const double OutboxRetryInterval = 60000;
        /// <summary>
        /// Counters per action (and filter matches), reported by GetServerStats.
        /// </summary>
        private readonly Dictionary<ActionValues.ActionListEnum, int> _processHistory = new Dictionary<ActionValues.ActionListEnum, int>();
        /// <summary>
        /// Plain counters with no lock, incremented by the check path and by failed action replies,
        /// and reported by GetServerStats.
        /// </summary>
        private int _numberOfEmails;
        private int _numberOfErrors;
        /// <summary>
        /// Licensing components keyed by ComponentID, with a null ID stored under ""; a later
        /// component with the same ID replaces the earlier one.
        /// </summary>
        private readonly Dictionary<string, Licensing> _licensing = new Dictionary<string, Licensing>();
        /// <summary>
        /// Shared with every extension handler through the static ExtensionHandlerBase._logger set
        /// in the constructor.
        /// </summary>
        internal ExtensionLogger logger;
        /// <summary>
        /// Plug-in assemblies and [PlugIn] types found so far, and the ones found by the current scan.
        /// </summary>
        internal List<Assembly> PlugInAssemblies = new List<Assembly>();
        /// <summary>
        /// Accumulates across scans; its FullName entries decide which types a later scan skips.
        /// </summary>
        internal List<Type> PlugInTypes = new List<Type>();
        /// <summary>
        /// Replaced by a new list at the start of each scan, so it holds only the types that scan
        /// added.
        /// </summary>
        internal List<Type> PendingPlugInTypes = new List<Type>();
        /// <summary>
        /// Attribute found for each pending type, announced through AddExtensionsLoaded once the
        /// scan has set everything up.
        /// </summary>
        private readonly Dictionary<Type, PlugInAttribute> _pendingAttributes = new Dictionary<Type, PlugInAttribute>();

        /// <summary>
        /// Creates each plug-in type of the current scan that derives from T and hands it to use; a
        /// type that fails is logged (as a "kind") and skipped.
        /// </summary>
        internal void CreatePendingPlugIns<T>(string kind, Action<Type, T> use)
        {
            foreach (Type type in PendingPlugInTypes)
            {
                // IsAssignableFrom also accepts types that derive from T indirectly, so subclasses
                // of subclasses are created as well.
                if (typeof(T).IsAssignableFrom(type))
                {
                    try
                    {
                        // Needs a public parameterless constructor. An exception thrown by use
                        // itself is caught too and logged as a load failure of that type.
                        use(type, (T)Activator.CreateInstance(type));
                    }
                    catch (Exception ex)
                    {
                        // Logs the whole exception text (ex, not ex.Message) as an Error, which
                        // WriteToLog files under the exception category.
                        WriteToLog("Unable to load " + kind + " " + type.FullName + ": " + ex, EventLogEntryType.Error);
                    }
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Notifications towards the host and the extensions; this class checks for a subscriber
        /// before raising them.
        /// </summary>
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
        /// <summary>
        /// The events from EmailAccountAssign through ReceiveTestEmail, plus EmailProccessingCancel
        /// and ResetEmailsReadEvent, are the provider's side; UnSubscribeEmailEvents clears exactly
        /// these.
        /// </summary>
        public event EventDelegates.EmailAccountAssignEvent EmailAccountAssign;
        public event EventDelegates.DeleteEmailEvent DeleteEmail;
        public event EventDelegates.DeleteEmailByMessageIDEvent DeleteEmailByMessageID;
        public event EventDelegates.MarkEmailUnreadEvent MarkEmailUnread;
        public event EventDelegates.GetEmailEvent GetEmail;
        public event EventDelegates.GetEmailByMessageEvent GetEmailByMessage;
        public event EventDelegates.GetTopEvent GetTop;
        public event EventDelegates.GetEmailsEvent GetEmails;
        public event EventDelegates.GetStatsEvent GetStats;
        public event EventDelegates.CloseCurrentConnectionEvent CloseCurrentConnection;
        public event EventDelegates.SendEmailEvent SendEmail;
        public event EventDelegates.SendEmailEvent SendEmailAsync;
        public event EventDelegates.SendSavedEmailsEvent SendSavedEmailsAsync;
        public event EventDelegates.SendTestEmailEvent SendTestEmail;
        public event EventDelegates.ReceiveTestEmailEvent ReceiveTestEmail;
        public event EventDelegates.AttachmentHandlingEvent AttachmentHandling;
        public event EventDelegates.EmailAccountDeletingEventHandler EmailAccountDeleting;
        /// <summary>
        /// Relayed from each action extension by actionExtension_Reply, after failures are counted.
        /// </summary>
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
            if (string.IsNullOrWhiteSpace(sEmail))
            {
                return false;
            }
            try
            {
                MailAddress mailAddress = new MailAddress(sEmail.Trim());
                return mailAddress.Address == sEmail.Trim() && mailAddress.Host.Length > 0 && mailAddress.User.Length > 0;
            }
            catch (FormatException)
            {
                // Malformed text makes MailAddress throw FormatException, which becomes false;
                // other exception types are not caught here.
                return false;
            }
        }

        public void AddExtensionsLoaded(PlugInAttribute plugInAttribute)
        {
            // Duplicates are kept out of the list, but ExtensionLoaded below is raised even when
            // the attribute was already present.
            if (!ExtensionsLoaded.Contains(plugInAttribute))
            {
                ExtensionsLoaded.Add(plugInAttribute);
            }
            if (ExtensionLoaded != null)
            {
                ExtensionLoaded(this, plugInAttribute);
            }
        }

        public void AddActionValue(com.torratia.emaillibrary.ActionObject actionObject)
        {
            // Nothing is added when ActionObjects is null or already holds an object with the same
            // ID, so repeated registrations are harmless.
            if (ActionValues.ActionObjects != null && !ActionValues.ActionObjects.Exists(a => a.ID == actionObject.ID))
            {
                ActionValues.ActionObjects.Add(actionObject);
            }
        }

        public EmailServerType EmailServer
        {
            get
            {
                return _emailServer;
            }
        }

        public bool ExtensionNameFound(string name)
        {
            // Names are compared without regard to case.
            return ExtensionsLoaded.Exists(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public bool ExtensionIDFound(string id)
        {
            // A null or empty ID gives false without searching.
            return !string.IsNullOrEmpty(id) && ExtensionsLoaded.Exists(p => string.Equals(p.ID, id, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Asks HasValidLicenseEvent when the host answers it; otherwise whether the plug-in's
        /// licensing component reported a full licence (an evaluation or none: not valid).
        /// </summary>
        public bool HasValidLicense(string plugInID)
        {
            // The host's answer wins, including a false one; the plug-in list is consulted only
            // when nobody handles the event.
            HasValidLicenseEventHandler handler = HasValidLicenseEvent;
            if (handler != null)
            {
                return handler(this, plugInID);
            }
            // Uses the first loaded plug-in whose ID matches without regard to case; only
            // FullAccess counts as valid.
            PlugInAttribute plugIn = ExtensionsLoaded.Find(p => string.Equals(p.ID, plugInID, StringComparison.OrdinalIgnoreCase));
            return plugIn != null && plugIn.LicenseState == Licensing.LicenseStateEnum.FullAccess;
        }

        /// <summary>
        /// True when a file-transfer extension subscribed to FileTransferActionHandling.
        /// </summary>
        public bool FileTransferHandlerExist
        {
            get
            {
                return FileTransferActionHandling != null;
            }
        }
        #endregion

        #region Events
        #region Event Handling
        public void smtpClient_AllEmailsSent(object sender, AsyncCompletedEventArgs e)
        {
            // e may be null; the error text is appended only when an error was reported.
            WriteToLog("Saved emails sent" + (e != null && e.Error != null ? ": " + e.Error.Message : "."), Categories.EXTENSION_CATEGORY, EventLogEntryType.Information);
        }

        public void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The saved email comes from the completion's UserState first, and otherwise from
            // sender itself.
            SavedEmail savedEmail = (e != null ? e.UserState as SavedEmail : null) ?? sender as SavedEmail;
            if (savedEmail == null)
            {
                return;
            }
            // The path leaves the in-flight set and PulseAll wakes SendSavedMessages, which is
            // waiting on the same object for completion reports.
            lock (_outboxSending)
            {
                _outboxSending.Remove(savedEmail.ServerDataPath ?? "");
                System.Threading.Monitor.PulseAll(_outboxSending);
            }
            // Success deletes both outbox files, so the next tick does not send the email again.
            // SendSavedMessages may call DeleteEmailFromDisk again, which is harmless because it
            // checks File.Exists first.
            if (e.Error == null && !e.Cancelled)
            {
                savedEmail.SendState = SavedEmail.SendStateType.Success;
                string errorMessage;
                DeleteEmailFromDisk(savedEmail, out errorMessage);
            }
            else
            {
                // A failed email stays on disk with state Failed; the tick sees it and retries
                // after the longer interval.
                savedEmail.SendState = SavedEmail.SendStateType.Failed;
                savedEmail.MessageException = e.Error;
                WriteToLog("Unable to send saved email " + savedEmail.MessagePath + ": " + (e.Error != null ? e.Error.Message : "cancelled"), EventLogEntryType.Warning);
            }
        }
        #endregion

        public ProcessEmail()
        {
            ExtensionsLoaded = new List<PlugInAttribute>();
            PropertiesWindows = new List<PropertiesWindowBase>();
            logger = new ExtensionLogger(this);
            ExtensionHandlerBase._logger = logger;
            // AutoReset false makes each start produce one Elapsed; outboxTimer_Tick decides
            // whether to start the timer again.
            outboxTimer = new System.Timers.Timer(OutboxInterval);
            outboxTimer.AutoReset = false;
            outboxTimer.Elapsed += new System.Timers.ElapsedEventHandler(outboxTimer_Tick);
            // saves whole messages (Save › Email Message)
            _emailFolderWatcher = new EmailListenerCore.EmailFolderWatcher(this);
            // The resolver is static, so removing it before adding keeps one subscription in the
            // AppDomain even when several listeners are constructed.
            AppDomain.CurrentDomain.AssemblyResolve -= ResolveLoadedAssembly;
            AppDomain.CurrentDomain.AssemblyResolve += ResolveLoadedAssembly;
        }

        #region Licensing
        /// <summary>
        /// Sink for a licensing component: keeps its state for the plug-in it belongs to
        /// (ComponentID = the plug-in's ID) and hands it to the host.
        /// </summary>
        public void LicenseComponentInitiated(object source, Licensing licensing)
        {
            // A null component is ignored.
            if (licensing == null)
            {
                return;
            }
            lock (_licensing)
            {
                _licensing[licensing.ComponentID ?? ""] = licensing;
            }
            // The state is applied again to every loaded plug-in, so plug-ins found before their
            // component arrived also get it.
            foreach (PlugInAttribute plugIn in ExtensionsLoaded)
            {
                ApplyLicensing(plugIn);
            }
            if (LicenseComponentInitiatedEvent != null)
            {
                // Forwarded with the original source, not this listener.
                LicenseComponentInitiatedEvent(source, licensing);
            }
        }

        private void ApplyLicensing(PlugInAttribute plugIn)
        {
            Licensing licensing;
            lock (_licensing)
            {
                // The lock covers only the lookup. A plug-in with no ID, or with no component
                // registered yet, keeps its current state.
                if (string.IsNullOrEmpty(plugIn.ID) || !_licensing.TryGetValue(plugIn.ID, out licensing))
                {
                    return;
                }
            }
            // State and key are copied onto the attribute; HasValidLicense later reads
            // LicenseState from it.
            plugIn.LicenseState = licensing.LicenseState;
            plugIn.LicenseKey = licensing.LicenseKey;
        }
        #endregion

        /// <summary>
        /// Creates the property windows (PropertiesWindowBase plug-ins) found by the last scan.
        /// </summary>
        private void BuildPropertiesWindow()
        {
            // Only the types of the latest scan are visited, so windows created by earlier scans
            // are not duplicated.
            foreach (Type type in PendingPlugInTypes)
            {
                if (typeof(PropertiesWindowBase).IsAssignableFrom(type))
                {
                    try
                    {
                        PropertiesWindows.Add((PropertiesWindowBase)Activator.CreateInstance(type));
                    }
                    catch (Exception ex)
                    {
                        // Only the exception message is logged, as a warning; the other windows
                        // are still created.
                        WriteToLog("Unable to create the properties window " + type.FullName + ": " + ex.Message, EventLogEntryType.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Timer callback. Sends the saved emails of the outbox.
        /// </summary>
        private void outboxTimer_Tick(object sender, EventArgs e)
        {
            bool failed = false;
            try
            {
                // Reads every complete entry of the outbox, oldest first.
                SavedEmail[] savedEmails = LoadEmailsFromDisk();
                if (savedEmails.Length > 0)
                {
                    // Blocks until the provider reports results or the waits in SendSavedMessages
                    // time out.
                    SendSavedMessagesAsync(savedEmails);
                    // One Failed email is enough to switch the next tick to the 60-second retry
                    // interval.
                    failed = savedEmails.Any(s => s.SendState == SavedEmail.SendStateType.Failed);
                }
            }
            catch (Exception ex)
            {
                // An exception counts as a failure, so the next attempt waits for the retry
                // interval.
                failed = true;
                WriteToLog("Outbox: " + ex.Message, EventLogEntryType.Error);
            }
            finally
            {
                // The outbox is listed again under the lock. SaveEmailToDisk writes its files
                // before StartOutboxTimer takes the same lock, so an email saved during a tick is
                // either seen here or starts the timer itself.
                lock (_outboxLock)
                {
                    // keep going while something is left to send; failures are retried later
                    if (LoadEmailsFromDisk().Length > 0)
                    {
                        // Anything left restarts the timer, including entries for unknown
                        // accounts. For example, one email whose sender matches no account is
                        // skipped without failing, so ticks keep coming every 5000 ms until an
                        // account for it appears.
                        outboxTimer.Interval = failed ? OutboxRetryInterval : OutboxInterval;
                        outboxTimer.Start();
                    }
                    else
                    {
                        // Cleared only when the outbox is empty, so the next save starts the timer
                        // again.
                        timerStarted = false;
                    }
                }
            }
        }

        private void StartOutboxTimer()
        {
            lock (_outboxLock)
            {
                // The flag stops a second save from restarting the timer and resetting its
                // interval while a run is pending.
                if (!timerStarted)
                {
                    timerStarted = true;
                    outboxTimer.Interval = OutboxInterval;
                    outboxTimer.Start();
                }
            }
        }

        /// <summary>
        /// Finds the plug-in assemblies (installed ones in every sub-folder of
        /// CommonApplicationData\&lt;ApplicationName&gt;, and any *.dll directly in
        /// ExtensionHandlerBase.PlugInFolderPath), loads the [PlugIn] types not loaded yet and
        /// subscribes them to this host.
        /// </summary>
        public void CheckForExtensions()
        {
            // A new list, so references to the previous scan's list keep their contents.
            PendingPlugInTypes = new List<Type>();
            _pendingAttributes.Clear();

            foreach (string file in PlugInAssemblyFiles())
            {
                Assembly assembly;
                try
                {
                    assembly = LoadPlugInAssembly(file);
                }
                catch (Exception ex)
                {
                    // A file that cannot be read as an assembly is logged and skipped; the scan
                    // goes on with the next file.
                    WriteToLog("Unable to load plug-in assembly " + file + ": " + ex.Message, EventLogEntryType.Warning);
                    continue;
                }
                foreach (Type type in GetLoadableTypes(assembly))
                {
                    // Only concrete classes can be created with Activator.
                    if (!type.IsClass || type.IsAbstract)
                    {
                        continue;
                    }
                    object[] attributes = type.GetCustomAttributes(typeof(PlugInAttribute), false);
                    // A type whose FullName was loaded by an earlier scan, or found in another
                    // copy of the assembly, is skipped; rescans therefore add only new types.
                    if (attributes.Length == 0 || PlugInTypes.Exists(t => t.FullName == type.FullName))
                    {
                        continue;
                    }
                    // Only the first PlugIn attribute is used. It is filled from the assembly and
                    // type before it is announced.
                    PlugInAttribute plugInAttribute = (PlugInAttribute)attributes[0];
                    plugInAttribute.FullPath = assembly.Location;
                    plugInAttribute.BaseType = type.BaseType;
                    plugInAttribute.Assembly = assembly.GetName().Name;
                    plugInAttribute.Version = assembly.GetName().Version.ToString();
                    plugInAttribute.Type = PlugInKind(type);
                    // Applies a licensing component that arrived before this scan; later
                    // components are applied by LicenseComponentInitiated.
                    ApplyLicensing(plugInAttribute);
                    PlugInTypes.Add(type);
                    PendingPlugInTypes.Add(type);
                    _pendingAttributes[type] = plugInAttribute;
                }
            }

            // With nothing new, the existing handlers, windows and subscriptions stay as they are.
            if (PendingPlugInTypes.Count == 0)
            {
                return;
            }

            // Handlers are recreated after each scan with new types, so they are built with the
            // current pending list.
            _LoadedEmailExtensions = new EmailExtensionHandler(this);
            _LoadedReplyExtensions = new ReplyExtensionHandler(this);
            _LoadedAttachmentExtensions = new AttachmentExtensionHandler(this);
            _LoadedCustomExtensions = new CustomExtensionHandler(this);
            foreach (Type type in PendingPlugInTypes)
            {
                // Action extensions are created, subscribed and hooked to the reply relay here,
                // before the action handler is built.
                if (typeof(ActionExtensionBase).IsAssignableFrom(type))
                {
                    try
                    {
                        ActionExtensionBase actionExtension = (ActionExtensionBase)Activator.CreateInstance(type);
                        actionExtension.Subscribe(this);
                        actionExtension.ActionExtensionReply += new ActionExtensionReplyEvent(actionExtension_Reply);
                        // the attachment types offered to print actions in the filter editor
                        foreach (string mimeType in actionExtension.SupportedMIMETypes())
                        {
                            if (!FilterValues.SupportedPrintAttachmentContentTypeList.Contains(mimeType))
                            {
                                FilterValues.SupportedPrintAttachmentContentTypeList.Add(mimeType);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing action extension is logged and skipped; the others in the scan
                        // still load.
                        WriteToLog("Unable to load action extension " + type.FullName + ": " + ex.Message, EventLogEntryType.Error);
                    }
                }
            }
            // Properties windows come before the action handler; the announcements come after
            // both, so listeners of ExtensionLoaded see a finished setup.
            BuildPropertiesWindow();
            _LoadedActionExtensions = new ActionExtensionHandler(this);

            foreach (Type type in PendingPlugInTypes)
            {
                // Goes through AddExtensionsLoaded, so ExtensionLoaded fires once per new type.
                AddExtensionsLoaded(_pendingAttributes[type]);
            }
        }

        private static string PlugInKind(Type type)
        {
            Type[] bases = { typeof(EmailExtensionBase), typeof(ActionExtensionBase), typeof(ReplyExtensionBase), typeof(CustomExtensionBase),
                             typeof(AttachmentExtensionBase), typeof(SecurityExtensionBase), typeof(PropertiesWindowBase) };
            // The first base in array order that the type derives from names its kind; for
            // example, a subclass of ReplyExtensionBase reports "ReplyExtensionBase".
            foreach (Type baseType in bases)
            {
                if (baseType.IsAssignableFrom(type))
                {
                    return baseType.Name;
                }
            }
            // A type matching none of them gets its direct base class name, or "" when it has
            // none.
            return type.BaseType != null ? type.BaseType.Name : "";
        }

        private List<string> PlugInAssemblyFiles()
        {
            List<string> files = new List<string>();
            // The installed folder is searched only when ApplicationName is set, and only its
            // direct subfolders. DLLs in the folder itself or deeper down are not listed.
            string installedFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ApplicationName ?? "");
            if (!string.IsNullOrEmpty(ApplicationName) && Directory.Exists(installedFolder))
            {
                foreach (string folder in Directory.GetDirectories(installedFolder))
                {
                    files.AddRange(Directory.GetFiles(folder, "*.dll"));
                }
            }
            if (Directory.Exists(ExtensionHandlerBase.PlugInFolderPath))
            {
                // Only the top level of the plug-in folder is listed; a file listed twice is
                // loaded once because LoadPlugInAssembly matches by name.
                files.AddRange(Directory.GetFiles(ExtensionHandlerBase.PlugInFolderPath, "*.dll"));
            }
            return files;
        }

        /// <summary>
        /// Loads a plug-in assembly once: an assembly of the same name already in the process is
        /// used as it is (plug-in folders also carry copies of the product's own assemblies).
        /// </summary>
        private Assembly LoadPlugInAssembly(string file)
        {
            // Reads the file's identity without loading it; a file that is not a managed assembly
            // throws, and CheckForExtensions logs it and skips it.
            AssemblyName assemblyName = AssemblyName.GetAssemblyName(file);
            // Matches by simple name only, ignoring version, so an already loaded copy wins over
            // the file.
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName.Name);
            if (assembly == null)
            {
                assembly = Assembly.LoadFrom(file);
            }
            if (!PlugInAssemblies.Contains(assembly))
            {
                PlugInAssemblies.Add(assembly);
            }
            return assembly;
        }

        /// <summary>
        /// The types of an assembly that could be loaded (a missing optional dependency leaves the others usable).
        /// </summary>
        internal static Type[] GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types that failed to load appear as null entries in ex.Types and are dropped;
                // the rest are returned.
                return ex.Types.Where(t => t != null).ToArray();
            }
        }

        /// <summary>
        /// Resolves the plug-ins' references to assemblies already loaded (the product's own, other plug-ins).
        /// </summary>
        private static Assembly ResolveLoadedAssembly(object sender, ResolveEventArgs args)
        {
            // Matched by simple name; when nothing matches the result is null and the runtime
            // reports the load failure as usual.
            string name = new AssemblyName(args.Name).Name;
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
        }

        public void Initialize(string applicationName)
        {
            // Both are set before the scan because PlugInAssemblyFiles reads ApplicationName, and
            // the outbox path reads EmailBaseDirectory.
            ApplicationName = applicationName;
            EmailBaseDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorraTia.com", applicationName);
            CheckForExtensions();

            // saved emails left from an earlier run
            if (LoadEmailsFromDisk().Length > 0)
            {
                // Starts draining entries a previous run left on disk without waiting for a new
                // save.
                StartOutboxTimer();
            }
        }

        /// <summary>
        /// Base folder of the program.
        /// </summary>
        public string GetBaseDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        private void actionExtension_Reply(object sender, ExtensionReplyArgs e)
        {
            if (!e.Success)
            {
                // A failed reply is counted in _numberOfErrors before it reaches the host.
                _numberOfErrors++;
            }
            if (ActionExtensionReply != null)
            {
                ActionExtensionReply(sender, e);
            }
        }

        public bool CreateDefaultExtensionHandlingPermissions(int emailAccountID, out object data, out string errorMessage)
        {
            // Both out values must be set on every path. With no extension subscribed there is
            // nothing to create: null data, an empty errorMessage and true.
            data = null;
            errorMessage = "";

            // With several subscribers, the return value and out values come from the last one
            // invoked, as C# defines for multicast delegates.
            EventDelegates.ExtensionSetDefaultPermissions handler = ExtensionSetDefaultPermissionsHandling;
            if (handler == null)
            {
                return true;
            }
            return handler(emailAccountID, out data, out errorMessage);
        }

        #region Logging
        public void WriteToLog(string message)
        {
            // Defaults to the extension category and Information.
            WriteToLog(message, Categories.EXTENSION_CATEGORY, EventLogEntryType.Information, null);
        }

        public void WriteToLog(string message, string category, EventLogEntryType eventLogEntryType)
        {
            WriteToLog(message, category, eventLogEntryType, null);
        }

        public void WriteToLog(string message, EventLogEntryType eventLogEntryType)
        {
            WriteToLog(message, eventLogEntryType, null);
        }

        public void WriteToLog(string message, EventLogEntryType eventLogEntryType, byte[] eventData)
        {
            // Error entries go to the exception category and every other type to the extension
            // category.
            WriteToLog(message, eventLogEntryType == EventLogEntryType.Error ? Categories.EXCEPTION_CATEGORY : Categories.EXTENSION_CATEGORY, eventLogEntryType, eventData);
        }

        public void WriteToLog(string message, string category, EventLogEntryType eventLogEntryType, byte[] eventData)
        {
            // With no Logging subscriber the message is dropped.
            if (Logging != null)
            {
                Logging(this, message, category, eventLogEntryType, eventData);
            }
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
            // An empty errorMessage is the success signal of this void method; anything else is
            // the reason it failed.
            errorMessage = "";
            EventDelegates.EmailAccountAssignEvent handler = EmailAccountAssign;
            if (handler == null)
            {
                // No provider subscribed: the reason is the no-plug-in resource text.
                errorMessage = ListenerResources.NoEmailPlugin;
                return;
            }
            handler(serverAddress, serverPort, useSSL, userName, userPassword, readTimeOutSeconds, numDaysBack, out errorMessage);
            // A provider may leave null; it is replaced so callers can test Length.
            errorMessage = errorMessage ?? "";
        }

        public bool EmailPlugInInstalled()
        {
            return EmailDirector.PlugInInstalled();
        }

        /// <summary>
        /// Whether a provider plug-in serves the account's server type; serverType is that type.
        /// </summary>
        public bool EmailPlugInInstalled(Persist persistData, int accountID, out ServerType serverType)
        {
            // callers show serverType.ServerDescription when false, so it is never null
            serverType = new ServerType("", "");
            // An unknown account returns false with the empty ServerType set above.
            Persist.EmailAccountsRow account = persistData.EmailAccounts.FindByID(accountID);
            if (account == null)
            {
                return false;
            }
            string serverID = Text(account, "EmailServerType");
            EmailServerType emailServerType;
            // Parsing ignores case; a known name is stored in the enum's own spelling with the
            // director's description. Text that is not an enum name is used unchanged as both ID
            // and description.
            serverType = Enum.TryParse(serverID, true, out emailServerType)
                ? new ServerType(emailServerType.ToString(), EmailDirector.Description(emailServerType))
                : new ServerType(serverID, serverID);

            // True only when the director finds a provider for that type.
            return EmailDirector.Find(serverType) != null;
        }


        /// <summary>
        /// Checks the filters for a given account id
        /// </summary>
        /// <param name="persistData">Persist Data Set</param>
        /// <param name="accountID">Id of the account to check</param>
        /// <returns>boolean if valid filters</returns>
        public bool ValidFilters(Persist persistData, int accountID, out System.Collections.Hashtable accountProblems)
        {
            accountProblems = new System.Collections.Hashtable();

            EmailDataHandler dataHandler = new EmailDataHandler(ref persistData);
            foreach (EmailFilter filter in dataHandler.Filters(accountID))
            {
                List<string> filterProblems;
                if (!ValidFilter(filter, out filterProblems))
                {
                    // Keyed by filter name, or by ID when the name is null; two filters with the
                    // same name keep only the later problem list. Problems are joined with
                    // newlines.
                    accountProblems[filter.FilterName ?? filter.ID.ToString()] = string.Join(Environment.NewLine, filterProblems);
                }
            }

            return accountProblems.Count == 0;
        }

        public bool ValidFilter(EmailFilter filter, out List<string> filterProblems)
        {
            // A filter is valid only when the handler says so and reports no problems; a null
            // problem list is replaced with an empty one.
            bool valid = new EmailDataHandler().ValidateFilter(filter, out filterProblems);
            filterProblems = filterProblems ?? new List<string>();

            return valid && filterProblems.Count == 0;
        }

        public void DeleteEmailMessageByMessageID(string messageID, out string errorMessage)
        {
            errorMessage = "";
            EventDelegates.DeleteEmailByMessageIDEvent handler = DeleteEmailByMessageID;
            if (handler == null)
            {
                errorMessage = ListenerResources.NoEmailPlugin;
                return;
            }
            handler(messageID, out errorMessage);
            errorMessage = errorMessage ?? "";
        }

        /// <summary>
        /// Deletes an email message from an email account
        /// </summary>
        /// <param name="accountRow">Email account row</param>
        /// <param name="message">Message object</param>
        /// <param name="errorMessage">Message if any problems occur</param>
        public void DeleteEmailMessage(Persist.EmailAccountsRow accountRow, TorraTiaMailMessage message, out string errorMessage)
        {
            errorMessage = "";
            EventDelegates.DeleteEmailEvent handler = DeleteEmail;
            // The delete-by-message handler is preferred. Without it, the message ID route is
            // tried, which reports the no-plug-in text when that handler is missing too.
            if (handler != null)
            {
                handler(message, out errorMessage);
                errorMessage = errorMessage ?? "";
            }
            else
            {
                DeleteEmailMessageByMessageID(message.MessageId, out errorMessage);
            }
        }

        /// <summary>
        /// Overload taking only flags and a read status; checks the account of the last check
        /// again (the account-specific overload below takes Persist by ref).
        /// </summary>
        public void CheckEmail(bool forceRetrieveAllMessageParts, EmailExtensionBase.EmailReadStatusType emailReadStatus)
        {
            string errorMessage;
            // Copied into a local because the overload takes it by ref. Read messages are not
            // deleted here, and the error message is discarded.
            Persist persistData = PersistData;
            CheckEmail(ref persistData, _currentEmailRetrieveID, false, forceRetrieveAllMessageParts, emailReadStatus, out errorMessage);
        }

        /// <summary>
        /// Detaches the email provider currently subscribed to this host.
        /// </summary>
        public void UnSubscribeEmailEvents()
        {
            // Assigning null to a field-like event inside its class drops every subscriber at
            // once.
            EmailAccountAssign = null;
            DeleteEmail = null;
            DeleteEmailByMessageID = null;
            MarkEmailUnread = null;
            GetEmail = null;
            GetEmailByMessage = null;
            GetTop = null;
            GetEmails = null;
            GetStats = null;
            CloseCurrentConnection = null;
            SendEmail = null;
            SendEmailAsync = null;
            SendSavedEmailsAsync = null;
            SendTestEmail = null;
            ReceiveTestEmail = null;
            EmailProccessingCancel = null;
            ResetEmailsReadEvent = null;
            CurrentEmailAssembly = null;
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
            Persist.EmailAccountsRow account = persistData.EmailAccounts.FindByID(accountID);
            EmailExtensionBase.EmailReadStatusType readStatus;
            // A missing account or an unparsable stored status falls back to New.
            if (account == null || !Enum.TryParse(Text(account, "EmailReadStatus"), true, out readStatus))
            {
                readStatus = EmailExtensionBase.EmailReadStatusType.New;
            }
            return CheckEmail(ref persistData, accountID, deleteReadEmailMessages, retrieveAllMessageParts, readStatus, out errorMessage);
        }

        /// <summary>
        /// Connects the account through its provider, runs every message through the account's
        /// enabled filters and hands the matches to the actions. The returned bool and
        /// errorMessage go together: true is paired with "", false with the reason.
        /// </summary>
        private bool CheckEmail(ref Persist persistData, int accountID, bool deleteReadEmailMessages, bool retrieveAllMessageParts, EmailExtensionBase.EmailReadStatusType readStatus, out string errorMessage)
        {
            // A second check blocks until the first ends; SendSavedMessagesAsync takes the same
            // lock, so outbox sends wait too.
            lock (_checkEmailLock)
            {
                return CheckEmailAccount(persistData, accountID, deleteReadEmailMessages, retrieveAllMessageParts, readStatus, out errorMessage);
            }
        }

        private bool CheckEmailAccount(Persist persistData, int accountID, bool deleteReadEmailMessages, bool retrieveAllMessageParts, EmailExtensionBase.EmailReadStatusType readStatus, out string errorMessage)
        {
            errorMessage = "";
            bool connected = false;
            // Cleared at the start, so a cancel requested before this check began does not stop
            // it.
            _cancelProcessing = false;
            // Stored for the short overload, the Status filter and outbox routing.
            PersistData = persistData;
            _currentEmailRetrieveID = accountID;
            _emailExtensionReadStatus = readStatus;

            try
            {
                // Starting is raised before validation, so even a check that fails at once also
                // reports Done from the finally block.
                RaiseCheckingEmailStatus(EmailCheckingStatusType.Starting, 0, 0);

                Persist.EmailAccountsRow account = persistData.EmailAccounts.FindByID(accountID);
                if (account == null)
                {
                    errorMessage = string.Format("Email account {0} does not exist.", accountID);
                    // Returning here still runs the finally block: nothing is closed,
                    // ProcessExceptionException carries the message, and Done is raised.
                    return false;
                }
                EmailAddress = Text(account, "EmailAddress");

                ServerType serverType;
                // Both the provider lookup and its subscription must succeed before connecting.
                if (!EmailPlugInInstalled(persistData, accountID, out serverType) || !EmailDirector.Subscribe(serverType, this, true))
                {
                    errorMessage = ListenerResources.NoEmailPlugin;
                    return false;
                }
                // A ServerID that is not an EmailServerType name leaves the enum's default value.
                Enum.TryParse(serverType.ServerID, true, out _emailServer);

                emailLibraryHandler = new EmailDataHandler(ref persistData);
                EmailFilters filters = emailLibraryHandler.Filters(accountID);

                // Missing or null columns become "", 0 or false through the helpers below, so an
                // incomplete row still reaches the provider.
                AssignEmailAccount(Text(account, "EmailIncomingServerAddress"), Number(account, "EmailIncomingServerPort"), Flag(account, "EmailServerUseSSL"),
                    Text(account, "EmailUserName"), Text(account, "EmailPassword"), ReadTimeOutSeconds, Number(account, "EmailRetrievalNumberOfDaysBack"), out errorMessage);
                // A failed assignment returns before connected is set, so no close is attempted.
                if (errorMessage.Length > 0)
                {
                    return false;
                }
                connected = true;

                List<TorraTiaMailMessage> messages = null;
                EventDelegates.GetEmailsEvent getEmails = GetEmails;
                if (getEmails != null)
                {
                    messages = getEmails(retrieveAllMessageParts, readStatus, out errorMessage);
                    errorMessage = errorMessage ?? "";
                }
                // Without a GetEmails subscriber there are no messages and no error, so the check
                // succeeds with zero messages.
                messages = messages ?? new List<TorraTiaMailMessage>();
                // An error together with some messages is a partial retrieval. The error is held
                // in retrieveError while the messages are processed. For example, 3 messages plus
                // a timeout text means all 3 are processed and the check still returns false with
                // that text.
                if (errorMessage.Length > 0 && messages.Count == 0)
                {
                    return false;
                }
                string retrieveError = errorMessage;
                errorMessage = "";

                RaiseCheckingEmailStatus(EmailCheckingStatusType.NumberOfEmails, 0, messages.Count);

                int counter = 0;
                foreach (TorraTiaMailMessage message in messages)
                {
                    // Checked before each message; the message already being processed finishes
                    // first, and Canceled reports how many were started.
                    if (_cancelProcessing)
                    {
                        RaiseCheckingEmailStatus(EmailCheckingStatusType.Canceled, counter, messages.Count);
                        break;
                    }
                    // Counting is 1-based, so the third of five messages reports Working(3, 5).
                    counter++;
                    RaiseCheckingEmailStatus(EmailCheckingStatusType.Working, counter, messages.Count);
                    UpdateProgressBarValue(counter, messages.Count);
                    // One failing message is counted and reported through EmailMessageException,
                    // and the loop goes on; it does not change the check's result.
                    try
                    {
                        ProcessMessage(account, filters, message, deleteReadEmailMessages);
                    }
                    catch (Exception ex)
                    {
                        _numberOfErrors++;
                        if (EmailMessageException != null)
                        {
                            EmailMessageException(this, new EmailMessageExceptionArgs(ex));
                        }
                    }
                }

                if (retrieveError.Length > 0)
                {
                    // some messages could not be read; the others were processed
                    errorMessage = retrieveError;
                }
            }
            catch (Exception ex)
            {
                _numberOfErrors++;
                // An unexpected exception returns its message; the full exception text goes to the
                // log.
                errorMessage = ex.Message;
                WriteToLog(ex.ToString(), Categories.EXCEPTION_CATEGORY, EventLogEntryType.Error);
            }
            finally
            {
                // The connection closes even after an exception; a failing close is only logged,
                // so it does not replace errorMessage.
                if (connected && CloseCurrentConnection != null)
                {
                    try
                    {
                        CloseCurrentConnection();
                    }
                    catch (Exception ex)
                    {
                        WriteToLog(ex.Message, EventLogEntryType.Warning);
                    }
                }
                // Any error, including an unknown account or a missing plug-in, is reported once
                // here.
                if (errorMessage.Length > 0 && ProcessExceptionException != null)
                {
                    ProcessExceptionException(this, new ProcessExceptionArgs(errorMessage));
                }
                // Stopped when a cancel was requested during the check, otherwise Done; counts are
                // zero.
                RaiseCheckingEmailStatus(_cancelProcessing ? EmailCheckingStatusType.Stopped : EmailCheckingStatusType.Done, 0, 0);
            }

            return errorMessage.Length == 0;
        }

        private void RaiseCheckingEmailStatus(EmailCheckingStatusType status, int counter, int total)
        {
            if (CheckingEmailStatus != null)
            {
                CheckingEmailStatus(this, new CheckingEmailArgs(status, counter, total));
            }
        }

        /// <summary>
        /// One message: the custom extensions, then each enabled filter (in order) and, on a
        /// match, its actions; then the host is told about the message.
        /// </summary>
        private void ProcessMessage(Persist.EmailAccountsRow account, EmailFilters filters, TorraTiaMailMessage message, bool deleteReadEmailMessages)
        {
            // Every message counts, matched or not.
            _numberOfEmails++;
            // Custom extensions see each message before any filter runs.
            if (CustomActionHandling != null)
            {
                CustomActionHandling(this, new CustomActionArgs(message));
            }

            bool matchFound = false;
            Persist persistData = PersistData;
            EmailFilters matchedFilters = new EmailFilters(ref persistData);
            bool deleteMessage = false;
            bool stopFilterExecution = false;
            bool markUnread = false;
            // Filters run in collection order; later ones see the flags set by earlier ones.
            foreach (EmailFilter filter in filters)
            {
                if (!filter.Enabled || !FilterMatches(filter, message))
                {
                    continue;
                }
                matchFound = true;
                matchedFilters.Add(filter);
                // FilterMatch is counted once per matching filter, separately from the actions.
                RaiseFilterActionNotification(ActionValues.ActionListEnum.FilterMatch);

                if (filter.UserSelectedActionItems != null)
                {
                    foreach (UserSelectedActionItem actionItem in filter.UserSelectedActionItems)
                    {
                        // The stored action object ID is cast straight to the enum, so IDs must
                        // equal the enum values.
                        ActionValues.ActionListEnum actionType = (ActionValues.ActionListEnum)actionItem.actionObjectID;
                        HandleAction(actionType, actionItem, account, message, ref deleteMessage, ref stopFilterExecution, ref markUnread);
                        // The notification and counter follow every action item, including kinds
                        // the switch in HandleAction ignores.
                        RaiseFilterActionNotification(actionType);
                    }
                }
                // Checked after all actions of the current filter, so its remaining actions still
                // run and only later filters are skipped. For example, if filter A has Forward
                // then Stop, and filter B would also match, the message is forwarded and B is not
                // evaluated.
                if (stopFilterExecution)
                {
                    break;
                }
            }

            EmailHandlingArgs emailHandlingArgs = new EmailHandlingArgs(message, matchedFilters, matchFound);
            // Reported as unread when any matched filter asked for it.
            emailHandlingArgs.MessageRead = !markUnread;
            emailHandlingArgs.EmailAccountID = account.ID;
            if (HandlingEmailNotification != null)
            {
                HandlingEmailNotification(this, emailHandlingArgs);
            }
            // The host can end the rest of the check by setting Cancel; this message still gets
            // its delete or unread step below.
            if (emailHandlingArgs.Cancel)
            {
                _cancelProcessing = true;
            }

            // Delete wins over mark-unread. deleteReadEmailMessages deletes every processed
            // message regardless of filters.
            if (deleteMessage || deleteReadEmailMessages)
            {
                string errorMessage;
                DeleteEmailMessage(account, message, out errorMessage);
                if (errorMessage.Length > 0 && EmailMessageException != null)
                {
                    EmailMessageException(this, new EmailMessageExceptionArgs(errorMessage));
                }
            }
            else if (markUnread && MarkEmailUnread != null)
            {
                // the provider marked it read when reading it; the next check reads it again
                string errorMessage;
                MarkEmailUnread(message.MessageId, out errorMessage);
                // IsNullOrEmpty, since the provider may leave the out value null.
                if (!string.IsNullOrEmpty(errorMessage) && EmailMessageException != null)
                {
                    EmailMessageException(this, new EmailMessageExceptionArgs(errorMessage));
                }
            }
        }

        private void RaiseFilterActionNotification(ActionValues.ActionListEnum actionType)
        {
            // Counted before the host is notified, so a handler reading the statistics already
            // sees this action.
            UpdateProcessHistory(actionType);
            if (FilterActionNotification != null)
            {
                FilterActionNotification(this, new FilterActionNotificationArgs(actionType));
            }
        }

        private void RaiseNoActionExtensionSubscribed(string action)
        {
            string message = string.Format("No extension is installed to handle the {0} action.", action);
            // Logged as a warning and also raised, so both the log and the host learn that the
            // action was skipped.
            WriteToLog(message, EventLogEntryType.Warning);
            if (NoActionExtensionSubscribed != null)
            {
                NoActionExtensionSubscribed(this, new NoExtensionSubscribedArgs(message));
            }
        }

        #region Filters
        private bool FilterMatches(EmailFilter filter, TorraTiaMailMessage message)
        {
            // A filter with no item list behaves as one with an empty list.
            UserSelectedFilterItemList items = filter.UserSelectedFilterItems ?? new UserSelectedFilterItemList();
            foreach (UserSelectedFilterItem item in items)
            {
                // MatchFound is written onto each item, and the same items reach handlers through
                // matchedFilters. MatchAllMessages marks every item true without evaluating it.
                item.MatchFound = filter.FilterMatchCondition == FilterMatchConditionType.MatchAllMessages || ItemMatches(item, message);
            }
            switch (filter.FilterMatchCondition)
            {
                case FilterMatchConditionType.MatchAllMessages:
                    return true;
                case FilterMatchConditionType.MatchAny:
                    // An empty item list gives false here, since Exists finds nothing.
                    return items.Exists(i => i.MatchFound);
                default:
                    // Every item must match, and an empty list matches nothing. For example, items
                    // [false, true] satisfy MatchAny but not this branch.
                    return items.Count > 0 && items.TrueForAll(i => i.MatchFound);
            }
        }

        private bool ItemMatches(UserSelectedFilterItem item, TorraTiaMailMessage message)
        {
            // Both the field and the operator are stored as numbers and cast to the enums.
            ComparisonEnum comparison = (ComparisonEnum)item.FilterObjectOperatorID;
            string value = item.Value ?? "";
            switch ((FilterListEnum)item.FilterObjectID)
            {
                case FilterListEnum.Sender:
                    return AnyAddressMatches(message.From, comparison, value);
                case FilterListEnum.Recipient:
                    // To and Cc header fields are joined with ", ", leaving out the empty ones;
                    // Bcc is not part of the check.
                    return AnyAddressMatches(JoinHeaders(message, "To", "Cc"), comparison, value);
                case FilterListEnum.Subject:
                    return Compare(message.Subject ?? "", comparison, value);
                case FilterListEnum.Header:
                    return Compare(HeaderText(message), comparison, value);
                case FilterListEnum.Body:
                    // The plain body is tested first. For positive comparisons the HTML body can
                    // also match, but negative ones test the plain body only. For example,
                    // DoesNotContain "x" is true when only the HTML part contains "x".
                    return Compare(message.Body ?? "", comparison, value) ||
                           (comparison != ComparisonEnum.NotEquals && comparison != ComparisonEnum.DoesNotContain && Compare(message.GetHtmlBody() ?? "", comparison, value));
                case FilterListEnum.ReceiveDate:
                    DateTime date;
                    // Compares by calendar day; text that does not parse as a date makes the item
                    // fail. Contains-style operators are false for dates.
                    return DateTime.TryParse(value, out date) && Compare(message.EmailDate.Date.CompareTo(date.Date), comparison);
                case FilterListEnum.AgeInDays:
                    int days;
                    // Age is whole days, truncated: a message 2.9 days old has age 2, so
                    // GreaterThan 2 is false.
                    return int.TryParse(value, out days) && Compare(((int)(DateTime.Now - message.EmailDate).TotalDays).CompareTo(days), comparison);
                case FilterListEnum.Priority:
                    // The stored number is turned into its priority name before the text
                    // comparison.
                    return Compare(MessagePriority(message), comparison, TypeName(FilterValues.PriorityTypes, value));
                case FilterListEnum.Status:
                    // The status is the read status the whole check was run with, the same for
                    // every message.
                    string status = _emailExtensionReadStatus == EmailExtensionBase.EmailReadStatusType.Read ? "Read" : "New";
                    string wanted = TypeName(FilterValues.StatusTypes, value);
                    // A wanted value of "Unread" counts the same as "New".
                    bool same = string.Equals(status, wanted, StringComparison.OrdinalIgnoreCase) ||
                                (status == "New" && string.Equals(wanted, "Unread", StringComparison.OrdinalIgnoreCase));
                    // Only NotEquals inverts; every other operator acts as equality here.
                    return comparison == ComparisonEnum.NotEquals ? !same : same;
                case FilterListEnum.PrintAttachmentContentType:
                    List<string> contentTypes = Attachments(message).Select(a => AttachmentContentType(a)).ToList();
                    // Negative comparisons need every attachment to pass, so a message without
                    // attachments passes. Positive ones need at least one, so a message without
                    // attachments fails.
                    return comparison == ComparisonEnum.NotEquals || comparison == ComparisonEnum.DoesNotContain
                        ? contentTypes.TrueForAll(c => Compare(c, comparison, value))
                        : contentTypes.Exists(c => Compare(c, comparison, value));
                default:
                    return false;
            }
        }

        /// <summary>
        /// Text comparison, case ignored.
        /// </summary>
        private static bool Compare(string text, ComparisonEnum comparison, string value)
        {
            // A null text is compared as "". value must not be null, which the callers ensure with
            // Item.Value ?? "".
            text = text ?? "";
            switch (comparison)
            {
                case ComparisonEnum.Equals:
                    // Only Equals and NotEquals trim; the other operators use the text as given.
                    return string.Equals(text.Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase);
                case ComparisonEnum.NotEquals:
                    return !string.Equals(text.Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase);
                case ComparisonEnum.Contains:
                    // An empty value is found at index 0, so Contains "" matches any text.
                    return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
                case ComparisonEnum.DoesNotContain:
                    return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) < 0;
                case ComparisonEnum.StartsWith:
                    return text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
                case ComparisonEnum.EndsWith:
                    return text.EndsWith(value, StringComparison.OrdinalIgnoreCase);
                case ComparisonEnum.GreaterThan:
                    // Ordinal, case-ignoring string order, so digits compare as text: "10" is
                    // LessThan "9" because '1' sorts before '9'.
                    return string.Compare(text, value, StringComparison.OrdinalIgnoreCase) > 0;
                case ComparisonEnum.LessThan:
                    return string.Compare(text, value, StringComparison.OrdinalIgnoreCase) < 0;
                default:
                    // Unknown operators do not match.
                    return false;
            }
        }

        /// <summary>
        /// Comparison of an already compared pair (CompareTo result).
        /// </summary>
        private static bool Compare(int compared, ComparisonEnum comparison)
        {
            // Works on a CompareTo result: a negative result means less, zero equal and a positive
            // result greater; any other operator returns false.
            switch (comparison)
            {
                case ComparisonEnum.Equals:
                    return compared == 0;
                case ComparisonEnum.NotEquals:
                    return compared != 0;
                case ComparisonEnum.GreaterThan:
                    return compared > 0;
                case ComparisonEnum.LessThan:
                    return compared < 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// An address list matches when the whole text or one of its addresses does (all of
        /// them for the negative comparisons).
        /// </summary>
        private static bool AnyAddressMatches(string addressList, ComparisonEnum comparison, string value)
        {
            List<string> candidates = new List<string>();
            try
            {
                MailAddressCollection addresses = new MailAddressCollection();
                // Semicolons become commas so the collection parses both separators. A list that
                // does not parse leaves the candidates empty, and only the whole text is compared.
                addresses.Add((addressList ?? "").Replace(';', ','));
                candidates.AddRange(addresses.Select(a => a.Address));
            }
            catch (FormatException)
            {
            }
            if (comparison == ComparisonEnum.NotEquals || comparison == ComparisonEnum.DoesNotContain)
            {
                // For negative comparisons the whole text and every parsed address must pass.
                return Compare(addressList, comparison, value) && candidates.TrueForAll(c => Compare(c, comparison, value));
            }
            return Compare(addressList, comparison, value) || candidates.Exists(c => Compare(c, comparison, value));
        }

        private static string JoinHeaders(TorraTiaMailMessage message, params string[] names)
        {
            // Empty or missing headers are left out, so no stray separators remain.
            return string.Join(", ", names.Select(n => message.GetHeaderField(n)).Where(v => !string.IsNullOrEmpty(v)));
        }

        /// <summary>
        /// The header block of the message.
        /// </summary>
        private static string HeaderText(TorraTiaMailMessage message)
        {
            string eml = message.GetEml() ?? "";
            // The header block ends at the first blank line; CRLF is looked for first, then bare
            // LF. Without a blank line the whole text counts as header.
            int end = eml.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            if (end < 0)
            {
                end = eml.IndexOf("\n\n", StringComparison.Ordinal);
            }
            return end < 0 ? eml : eml.Substring(0, end);
        }

        /// <summary>
        /// High, Normal or Low from the X-Priority / Importance headers.
        /// </summary>
        private static string MessagePriority(TorraTiaMailMessage message)
        {
            string xPriority = message.GetHeaderField("X-Priority");
            // The first digit of X-Priority decides: 1 or 2 gives High, 3 Normal, and 4 or above
            // Low. For example, "2 (High)" gives 2 and so High; a 0 also gives High.
            if (!string.IsNullOrEmpty(xPriority) && char.IsDigit(xPriority.Trim()[0]))
            {
                int priority = xPriority.Trim()[0] - '0';
                return priority <= 2 ? "High" : priority >= 4 ? "Low" : "Normal";
            }
            string importance = message.GetHeaderField("Importance");
            if (!string.IsNullOrEmpty(importance))
            {
                // Importance is used as written (for example "high"); the comparison ignores case
                // later.
                return importance.Trim();
            }
            // With neither header, the message's own Priority name is used.
            return message.Priority.ToString();
        }

        /// <summary>
        /// The name stored for a value of PriorityTypes / StatusTypes (the filter stores the number).
        /// </summary>
        private static string TypeName(Dictionary<string, int> types, string value)
        {
            int number;
            // A number maps to the first key holding that value. Text that is not a number, or a
            // number no key holds, is returned unchanged.
            if (int.TryParse(value, out number))
            {
                foreach (KeyValuePair<string, int> pair in types)
                {
                    if (pair.Value == number)
                    {
                        return pair.Key;
                    }
                }
            }
            return value;
        }
        #endregion

        #region Actions
        private void HandleAction(ActionValues.ActionListEnum actionType, UserSelectedActionItem actionItem, Persist.EmailAccountsRow account, TorraTiaMailMessage message, ref bool deleteMessage, ref bool stopFilterExecution, ref bool markUnread)
        {
            // FilterActionTarget: content type of the attachments (or an operator for the whole
            // message), reply template; FilterActionValue: printer, folder or address
            string target = actionItem.actionTargetID == null ? "" : actionItem.actionTargetID.ToString();
            string value = actionItem.Value ?? "";
            switch (actionType)
            {
                case ActionValues.ActionListEnum.Print:
                    // A target that looks like a content type prints the matching attachments on
                    // the printer named in value; otherwise the whole message goes to that
                    // printer.
                    if (IsContentType(target))
                    {
                        HandleAttachments(message, target, "", value, actionType);
                    }
                    else
                    {
                        HandleWholeMessage(new HandleEmailArgs(message, "", value), actionType);
                    }
                    break;
                case ActionValues.ActionListEnum.Save:
                    if (IsContentType(target))
                    {
                        // Same split as Print, with value as the save folder and no printer.
                        HandleAttachments(message, target, value, "", actionType);
                    }
                    else
                    {
                        HandleWholeMessage(new HandleEmailArgs(message, value, ""), actionType);
                    }
                    break;
                case ActionValues.ActionListEnum.Forward:
                    // value is the address the copy goes to.
                    ForwardMessage(account, message, value);
                    break;
                case ActionValues.ActionListEnum.Reply:
                    // The target names the reply template.
                    ReplyToMessage(account, message, target);
                    break;
                case ActionValues.ActionListEnum.Delete:
                    // The delete, stop and unread cases only set flags; ProcessMessage applies
                    // their effect after all filters.
                    deleteMessage = true;
                    break;
                case ActionValues.ActionListEnum.StopFilterExecution:
                    stopFilterExecution = true;
                    break;
                case ActionValues.ActionListEnum.MarkMessageAsUnRead:
                    markUnread = true;
                    break;
                case ActionValues.ActionListEnum.FileTransfer:
                    EventDelegates.FileTransferActionHandlingEvent fileTransfer = FileTransferActionHandling;
                    if (fileTransfer == null)
                    {
                        RaiseNoActionExtensionSubscribed(actionType.ToString());
                        break;
                    }
                    FileTransferActionArgs fileTransferArgs = new FileTransferActionArgs(message);
                    fileTransferArgs.AccountsRow = account;
                    // Zero or a negative size leaves the args' own default.
                    if (MaxAttachmentSize > 0)
                    {
                        fileTransferArgs.MaximumAttachmentSize = MaxAttachmentSize;
                    }
                    fileTransfer(this, fileTransferArgs);
                    // The extension may ask for the requesting email to be deleted, which is
                    // carried out after the filters.
                    if (fileTransferArgs.DeleteRequestingEmail)
                    {
                        deleteMessage = true;
                    }
                    break;
            }
        }

        private static bool IsContentType(string target)
        {
            // A slash after the first character counts as a content type: "application/pdf" is
            // true, while "" and "/x" are false.
            return target.IndexOf('/') > 0;
        }

        private static List<AttachmentFilePathObject> Attachments(TorraTiaMailMessage message)
        {
            return message.AttachmentFilePathList ?? new List<AttachmentFilePathObject>();
        }

        private static string AttachmentContentType(AttachmentFilePathObject attachment)
        {
            // The type comes from the file name's extension, not from the MIME headers. For
            // example, "report.pdf" gives "application/pdf", and unknown extensions give
            // "application/octet-stream".
            return System.Web.MimeMapping.GetMimeMapping(attachment.FileName ?? attachment.FilePath ?? "");
        }

        private void HandleWholeMessage(HandleEmailArgs handleEmailArgs, ActionValues.ActionListEnum actionType)
        {
            if (EmailExtensionHandling == null)
            {
                RaiseNoActionExtensionSubscribed(actionType.ToString());
                return;
            }
            EmailExtensionHandling(this, handleEmailArgs);
        }

        /// <summary>
        /// Hands each attachment of the content type to the attachment action extensions.
        /// </summary>
        private void HandleAttachments(TorraTiaMailMessage message, string contentType, string saveFilePath, string printerName, ActionValues.ActionListEnum actionType)
        {
            // Without a subscriber the warning is raised once per action, not once per attachment.
            if (EmailAttachmentHandling == null)
            {
                RaiseNoActionExtensionSubscribed(actionType.ToString());
                return;
            }
            foreach (AttachmentFilePathObject attachment in Attachments(message))
            {
                string attachmentContentType = AttachmentContentType(attachment);
                // Types are compared without regard to case, and the file must exist on disk. Each
                // matching attachment is read fully into memory and raised as its own event.
                if (string.Equals(attachmentContentType, contentType, StringComparison.OrdinalIgnoreCase) && File.Exists(attachment.FilePath))
                {
                    EmailAttachmentHandling(this, new HandleAttachmentArgs(File.ReadAllBytes(attachment.FilePath), attachment.FileName, attachmentContentType, saveFilePath, printerName));
                }
            }
        }

        private static string SenderAddress(TorraTiaMailMessage message)
        {
            try
            {
                return new MailAddress(message.From).Address;
            }
            catch (Exception)
            {
                // Any parse failure gives the raw From text back, which may be null.
                return message.From;
            }
        }

        private void ForwardMessage(Persist.EmailAccountsRow account, TorraTiaMailMessage message, string forwardAddress)
        {
            string html = message.GetHtmlBody();
            // The HTML body is used when present, otherwise the plain body; the subject gets "FW:
            // " in front and the sender is the account's address.
            TorraTiaMailMessage forward = new TorraTiaMailMessage(Text(account, "EmailAddress"), forwardAddress, "FW: " + message.Subject, message.Body, string.IsNullOrEmpty(html) ? message.Body : html);
            string errorMessage;
            // The copy is not sent here: it is saved to the outbox with the account's outgoing
            // settings, and the timer sends it later.
            SaveEmailToDisk(Text(account, "EmailAddress"), Text(account, "EmailOutgoingServerAddress"), Number(account, "EmailOutgoingServerPort"), Flag(account, "EmailServerOutgoingUserSSL"),
                Text(account, "EmailServerOutgoingUserName"), Text(account, "EmailServerOutgoingPassword"), forward, out errorMessage);
            if (errorMessage.Length > 0 && EmailMessageException != null)
            {
                EmailMessageException(this, new EmailMessageExceptionArgs(errorMessage));
            }
        }

        /// <summary>
        /// Hands a reply (to the sender, with the received subject) to the reply extensions; the
        /// one whose name is the template writes its body and saves it.
        /// </summary>
        private void ReplyToMessage(Persist.EmailAccountsRow account, TorraTiaMailMessage message, string replyTemplateName)
        {
            if (ReplyHandling == null)
            {
                RaiseNoActionExtensionSubscribed(ActionValues.ActionListEnum.Reply.ToString());
                return;
            }
            // Goes to the sender's bare address with the subject unchanged and no body; the reply
            // extension fills in the body.
            TorraTiaMailMessage reply = new TorraTiaMailMessage(Text(account, "EmailAddress"), SenderAddress(message), message.Subject, null, null);
            ReplyArgs replyArgs = new ReplyArgs(reply, replyTemplateName);
            // Carries the original message ID to the extension.
            replyArgs.MultiPartID = message.MessageId;
            replyArgs.MaximumAttachmentSize = MaxAttachmentSize;
            replyArgs.Emailsettings = EmailSettingsFromAccount(account);
            ReplyHandling(this, replyArgs);
            if (!string.IsNullOrEmpty(replyArgs.ErrorMessage) && EmailMessageException != null)
            {
                EmailMessageException(this, new EmailMessageExceptionArgs(replyArgs.ErrorMessage));
            }
        }

        private static EmailSettingsEventArgs EmailSettingsFromAccount(Persist.EmailAccountsRow account)
        {
            EmailSettingsEventArgs settings = new EmailSettingsEventArgs();
            settings.Name = Text(account, "EmailAccountName");
            settings.EmailAddress = Text(account, "EmailAddress");
            settings.UserID = Text(account, "EmailUserName");
            settings.Password = Text(account, "EmailPassword");
            settings.ServerIncomingAddress = Text(account, "EmailIncomingServerAddress");
            settings.ServerIncomingPort = Number(account, "EmailIncomingServerPort");
            settings.UseSSL = Flag(account, "EmailServerUseSSL");
            settings.ServerOutgoingAddress = Text(account, "EmailOutgoingServerAddress");
            settings.ServerOutgoingPort = Number(account, "EmailOutgoingServerPort");
            settings.OutgoingUseSSL = Flag(account, "EmailServerOutgoingUserSSL");
            settings.OutgoingUserID = Text(account, "EmailServerOutgoingUserName");
            settings.OutgoingPassword = Text(account, "EmailServerOutgoingPassword");
            settings.EmailRetrievalNumberOfDaysBack = Number(account, "EmailRetrievalNumberOfDaysBack");
            EmailServerType emailServerType;
            // Server type and read status are set only when the stored text parses; otherwise the
            // args keep their defaults.
            if (Enum.TryParse(Text(account, "EmailServerType"), true, out emailServerType))
            {
                settings.EmailServerType = new ServerType(emailServerType.ToString(), EmailDirector.Description(emailServerType));
            }
            EmailExtensionBase.EmailReadStatusType readStatus;
            if (Enum.TryParse(Text(account, "EmailReadStatus"), true, out readStatus))
            {
                settings.EmailReadStatus = readStatus;
            }
            // Found is set to true whatever the row contains.
            settings.Found = true;
            return settings;
        }

        private static string Text(DataRow row, string column)
        {
            // A missing column or DBNull gives "", 0 or false in these three helpers. A present
            // value is converted with Convert, which throws on content it cannot convert; for
            // example, "abc" in a number column throws FormatException.
            return row.Table.Columns.Contains(column) && !row.IsNull(column) ? Convert.ToString(row[column]) : "";
        }

        private static int Number(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && !row.IsNull(column) ? Convert.ToInt32(row[column]) : 0;
        }

        private static bool Flag(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && !row.IsNull(column) && Convert.ToBoolean(row[column]);
        }
        #endregion

        #region extension object events
        public void emailExtension_EmailWarning(object source, string warningText, string response)
        {
            // These four handlers only relay provider notifications to the host, without changing
            // the values.
            if (EmailWarning != null)
            {
                EmailWarning(source, warningText, response);
            }
        }

        public void emailExtension_EmailRead(object source, int emailID, int numberOfEmails)
        {
            if (EmailExtension_EmailRead != null)
            {
                EmailExtension_EmailRead(source, emailID, numberOfEmails);
            }
        }

        public void emailExtension_EmailIncomingTrace(object source, string traceText)
        {
            if (EmailIncomingTrace != null)
            {
                EmailIncomingTrace(source, traceText);
            }
        }

        public void emailExtension_EmailOutgoingTrace(object source, string traceText)
        {
            if (EmailOutgoingTrace != null)
            {
                EmailOutgoingTrace(source, traceText);
            }
        }
        #endregion

        /// <summary>
        /// Subscribes the provider of serverType unless it is the one subscribed; without one a
        /// provider is still needed for sending even when no account was checked yet: the first
        /// one loaded is subscribed then.
        /// </summary>
        private bool EnsureProviderSubscribed(ServerType serverType)
        {
            // A provider for the requested type is used when one is found.
            EmailExtensionBase provider = EmailDirector.Find(serverType);
            if (provider != null)
            {
                // The provider already subscribed gives true without subscribing again.
                return CurrentEmailAssembly == provider.GetType() || EmailDirector.Subscribe(serverType, this, true);
            }
            // With no provider for the type, any existing send subscriber is accepted as it is.
            if (SendEmail != null || SendSavedEmailsAsync != null || SendTestEmail != null)
            {
                return true;
            }
            // Otherwise the first supported type whose provider subscribes successfully is used;
            // false when none does.
            foreach (ServerType supported in EmailServerTypes.SupportedServerTypes.ToArray())
            {
                if (EmailDirector.Subscribe(supported, this, true))
                {
                    return true;
                }
            }
            return false;
        }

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
            // errorMessage being non-empty.
            errorMessage = "";
            // The result is not checked here; the subscriber check below decides.
            EnsureProviderSubscribed(null);
            EventDelegates.SendEmailEvent handler = SendEmail;
            if (handler == null)
            {
                errorMessage = ListenerResources.NoEmailPlugin;
                return;
            }
            handler(serverAddress, serverPort, useSSL, serverUserID, serverPassword, message, out errorMessage);
            errorMessage = errorMessage ?? "";
        }

        /// <summary>
        /// Hands saved emails to the provider of the account they were saved for (the account of
        /// their sender address) and waits for the results; the ones sent are removed from the outbox.
        /// </summary>
        public void SendSavedMessagesAsync(SavedEmail[] savedEmails)
        {
            // the provider subscribed belongs to the account being checked: no check runs meanwhile
            lock (_checkEmailLock)
            {
                foreach (IGrouping<string, SavedEmail> accountEmails in savedEmails.GroupBy(s => (s.FromEmailAddress ?? "").ToLowerInvariant()))
                {
                    SendSavedMessages(accountEmails.Key, accountEmails.ToArray());
                }
            }
        }

        private void SendSavedMessages(string fromEmailAddress, SavedEmail[] savedEmails)
        {
            // one saved for an account this listener does not know (or has no provider for) waits for one that does
            ServerType serverType = AccountServerType(fromEmailAddress);
            if (serverType == null)
            {
                return;
            }
            EnsureProviderSubscribed(serverType);
            EventDelegates.SendSavedEmailsEvent handler = SendSavedEmailsAsync;
            if (handler == null)
            {
                WriteToLog(ListenerResources.NoEmailPlugin, EventLogEntryType.Warning);
                return;
            }
            SavedEmail[] toSend;
            lock (_outboxSending)
            {
                // one sent meanwhile (while waiting for a check) is gone from the outbox
                toSend = savedEmails.Where(s => File.Exists(s.ServerDataPath) && _outboxSending.Add(s.ServerDataPath)).ToArray();
            }
            if (toSend.Length == 0)
            {
                return;
            }
            // The provider may finish synchronously or report later through
            // smtpClient_SendCompleted.
            handler(toSend);
            // a provider sending in the background reports each one to smtpClient_SendCompleted
            lock (_outboxSending)
            {
                // Monitor.Wait releases the lock and returns true on a pulse, or false after 60 s
                // with none, which ends the loop. For example, with two emails, a report at 3 s
                // wakes the loop. If the other never reports, the loop gives up 60 s after that
                // pulse.
                while (toSend.Any(s => s.SendState == SavedEmail.SendStateType.UnSent) && System.Threading.Monitor.Wait(_outboxSending, TimeSpan.FromMilliseconds(OutboxRetryInterval)))
                {
                }
            }
            foreach (SavedEmail savedEmail in toSend)
            {
                string errorMessage;
                // Emails sent successfully are removed from disk; failed ones stay for the retry.
                if (savedEmail.SendState == SavedEmail.SendStateType.Success)
                {
                    DeleteEmailFromDisk(savedEmail, out errorMessage);
                }
                // Finished emails leave the in-flight set. Emails still UnSent stay in it, so
                // later ticks do not hand them out again while the provider may still be sending;
                // the completion callback removes them.
                if (savedEmail.SendState != SavedEmail.SendStateType.UnSent)
                {
                    lock (_outboxSending)
                    {
                        _outboxSending.Remove(savedEmail.ServerDataPath ?? "");
                    }
                }
            }
        }

        /// <summary>
        /// The server type of the account with that email address (PersistData), as
        /// EmailPlugInInstalled reads it; null when no account has that address or no provider
        /// serves its type.
        /// </summary>
        private ServerType AccountServerType(string emailAddress)
        {
            Persist persistData = PersistData;
            // The first account whose address matches without regard to case; nothing is found
            // before a check has set PersistData.
            Persist.EmailAccountsRow account = persistData == null ? null
                : persistData.EmailAccounts.FirstOrDefault(a => string.Equals(Text(a, "EmailAddress"), emailAddress, StringComparison.OrdinalIgnoreCase));
            ServerType serverType;
            return account != null && EmailPlugInInstalled(persistData, account.ID, out serverType) ? serverType : null;
        }
        #endregion

        #region Internal Helpers
        private bool IsValid8BitString(string input)
        {
           // Null gives false, and an empty string gives true; each character must be at most
           // U+00FF.
           return input != null && input.All(c => c <= '\u00FF');
        }

        private bool IsValidCharset(string input)
        {
            try
            {
                // Unknown names throw ArgumentException. Null throws ArgumentNullException, which
                // derives from it, so null also gives false.
                Encoding.GetEncoding(input);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private bool CorrectBoundry(string input, ContentType ct)
        {
               // Looks for the part delimiter, which is "--" followed by the boundary.
               return ct != null && !string.IsNullOrEmpty(ct.Boundary) && input != null && input.Contains("--" + ct.Boundary);
        }

        /// <summary>
        /// Counts the actions taken (and filter matches) for the server statistics.
        /// </summary>
        private void UpdateProcessHistory(ActionValues.ActionListEnum actionType)
        {
            lock (_processHistory)
            {
                int count;
                // A missing key leaves count at 0, so the first use of an action stores 1.
                _processHistory.TryGetValue(actionType, out count);
                _processHistory[actionType] = count + 1;
                // Filter matches are not counted in the total. For example, a match with Forward
                // and Delete gives FilterMatch 1, Forward 1, Delete 1 and ActionTotalCounter 2.
                if (actionType != ActionValues.ActionListEnum.FilterMatch)
                {
                    _processHistory.TryGetValue(ActionValues.ActionListEnum.ActionTotalCounter, out count);
                    _processHistory[ActionValues.ActionListEnum.ActionTotalCounter] = count + 1;
                }
            }
        }

        #region Network Diagnostics
        public void TestNetworkAsync(TestNetworkEventArgs testNetworkEventArgs)
        {
            NetworkHelper.TestNetwork(testNetworkEventArgs);
        }

        public void SearchEmailSettingsAsync(EmailSettingsEventArgs searchEmailSettingsEventArgs)
        {
            NetworkHelper.SearchEmailSettings(searchEmailSettingsEventArgs);
        }
        #endregion

        private string OutboxDirectory
        {
            get
            {
                // EmailBaseDirectory is used when set; otherwise the same layout is built from
                // ApplicationData, using ApplicationName or a fixed default name, and "Outbox" is
                // appended.
                return Path.Combine(EmailBaseDirectory ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorraTia.com", ApplicationName ?? "EFTP Server"), "Outbox");
            }
        }

        /// <summary>
        /// Puts a message into the outbox (its .eml and its server data); the outbox timer sends it.
        /// </summary>
        public void SaveEmailToDisk(string fromEmailAddress, string serverAddress, int serverPort, bool useSSL, string serverUserID, string serverPassword, TorraTiaMailMessage message, out string errorMessage)
        {
            // An empty errorMessage means the message was saved.
            errorMessage = "";
            try
            {
                SavedEmail savedEmail = new SavedEmail(fromEmailAddress, serverAddress, serverPort, useSSL, serverUserID, serverPassword, message);
                string outbox = OutboxDirectory;
                // Has no effect when the folder already exists.
                Directory.CreateDirectory(outbox);
                // A 17-digit timestamp down to milliseconds keeps the ordinal name order equal to
                // the save order; the GUID keeps two saves in the same millisecond apart.
                string name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N");
                savedEmail.MessagePath = Path.Combine(outbox, name + ".eml");
                savedEmail.ServerDataPath = Path.Combine(outbox, name + ".xml");
                // The .eml file is written before the server data, so a listed entry already has
                // its message.
                File.WriteAllText(savedEmail.MessagePath, message.GetEml());
                // the server data is written last: the outbox reads only complete entries
                string temporaryPath = savedEmail.ServerDataPath + ".tmp";
                // The ".xml.tmp" file does not match the "*.xml" listing, and the Move publishes
                // the finished file under its final name.
                savedEmail.ToXML().Save(temporaryPath);
                File.Move(temporaryPath, savedEmail.ServerDataPath);
                // Started only after both files exist, which the tick's final recheck relies on.
                StartOutboxTimer();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                WriteToLog("Unable to save email: " + ex, Categories.EXCEPTION_CATEGORY, EventLogEntryType.Error);
            }
        }

        public bool DeleteEmailFromDisk(SavedEmail savedEmail, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // The .xml file goes first, so the entry drops out of the outbox listing even if
                // deleting the .eml fails. Missing files are fine, so calling this twice returns
                // true both times.
                if (!string.IsNullOrEmpty(savedEmail.ServerDataPath) && File.Exists(savedEmail.ServerDataPath))
                {
                    File.Delete(savedEmail.ServerDataPath);
                }
                if (!string.IsNullOrEmpty(savedEmail.MessagePath) && File.Exists(savedEmail.MessagePath))
                {
                    File.Delete(savedEmail.MessagePath);
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The saved emails waiting in the outbox, oldest first (an empty array when none).
        /// </summary>
        public SavedEmail[] LoadEmailsFromDisk()
        {
            List<SavedEmail> savedEmails = new List<SavedEmail>();
            string outbox = OutboxDirectory;
            if (Directory.Exists(outbox))
            {
                // Ordinal order of the timestamped names is the order the emails were saved in.
                foreach (string file in Directory.GetFiles(outbox, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                {
                    try
                    {
                        savedEmails.Add(new SavedEmail(file));
                    }
                    catch (Exception ex)
                    {
                        // An entry that cannot be read is logged and left out of this listing.
                        WriteToLog("Unable to read saved email " + file + ": " + ex.Message, EventLogEntryType.Warning);
                    }
                }
            }
            return savedEmails.ToArray();
        }

        public void SendTestEmailAsync(TestEmailEventArgs sendTestEmailEventArgs)
        {
            // Uses the server type from the test settings when they carry one.
            EnsureProviderSubscribed(sendTestEmailEventArgs.Emailsettings != null ? sendTestEmailEventArgs.Emailsettings.EmailServerType : null);
            EventDelegates.SendTestEmailEvent handler = SendTestEmail;
            if (handler == null)
            {
                // The failure is reported on the args, since the method returns nothing.
                sendTestEmailEventArgs.Passed = false;
                sendTestEmailEventArgs.EmailServerErrorMessage = ListenerResources.NoEmailPlugin;
                return;
            }
            handler(sendTestEmailEventArgs);
        }

        public void DeleteEmailAccount(int emailAccountID)
        {
            if (EmailAccountDeleting != null)
            {
                EmailAccountDeleting(this, emailAccountID);
            }
        }

        public void UpdateProgressBarValue(int progressValue, int progressTotal)
        {
            if (UpdateProgressBarValueEvent != null)
            {
                UpdateProgressBarValueEvent(this, progressValue, progressTotal);
            }
        }

        public void ReceiveTestEmailAsync(TestEmailEventArgs receiveTestEmailEventArgs)
        {
            ServerType serverType = receiveTestEmailEventArgs.Emailsettings != null ? receiveTestEmailEventArgs.Emailsettings.EmailServerType : null;
            // The settings' provider is subscribed directly, even when another one is active. Only
            // when that fails, or no type is given, is any provider accepted.
            if (serverType == null || !EmailDirector.Subscribe(serverType, this, true))
            {
                EnsureProviderSubscribed(null);
            }
            EventDelegates.ReceiveTestEmailEvent handler = ReceiveTestEmail;
            if (handler == null)
            {
                receiveTestEmailEventArgs.Passed = false;
                receiveTestEmailEventArgs.EmailServerErrorMessage = ListenerResources.NoEmailPlugin;
                return;
            }
            handler(receiveTestEmailEventArgs);
        }

        #region Attachment Handling
        public bool HasAttachmentHandler
        {
            get
            {
                return AttachmentHandling != null;
            }
        }

        public void HandleAttachment(AttachmentEventArgs attachmentEventArgs)
        {
            if (AttachmentHandling != null)
            {
                AttachmentHandling(this, attachmentEventArgs);
            }
        }
      
        #endregion
        
        public void CancelEmailProcessing(EmailCancelReasonType emailCancelReasonType)
        {
            // The flag is set before the provider is told, so the message loop stops before its
            // next message.
            _cancelProcessing = true;
            if (EmailProccessingCancel != null)
            {
                EmailProccessingCancel(this, emailCancelReasonType);
            }
        }

        public int ResetEmailsRead()
        {
            int resetCount = 0;

            ResetEmailsReadHandler handler = ResetEmailsReadEvent;
            if (handler != null)
            {
                // Without a provider the count is 0.
                resetCount = handler();
            }

            return resetCount;
        }

        public void UpdateStatusText(string text)
        {
            if (UpdateStatusTextEvent != null)
            {
                UpdateStatusTextEvent(this, text);
            }
        }

        /// <summary>
        /// The host's statistics (GetServerStatsEvent) or, with no host answering, this
        /// listener's own counters.
        /// </summary>
        public StatsData GetServerStats()
        {
            StatsData serverStatsData = null;

            GetServerStatsEventHandler handler = GetServerStatsEvent;
            if (handler != null)
            {
                // The host's statistics win; a null answer, or no handler at all, falls back to
                // this listener's counters.
                serverStatsData = handler(this);
            }
            if (serverStatsData == null)
            {
                serverStatsData = new StatsData();
                serverStatsData.LogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorraTia.com");
                // nothing may have been logged yet on a fresh machine; readers list the folder's files
                Directory.CreateDirectory(serverStatsData.LogPath);
                serverStatsData.NumberOfEmails = _numberOfEmails;
                serverStatsData.NumberOfErrors = _numberOfErrors;
                lock (_processHistory)
                {
                    foreach (KeyValuePair<ActionValues.ActionListEnum, int> pair in _processHistory)
                    {
                        // Actions are reported by their enum names with their counts.
                        serverStatsData.ActionCounterDataList.Add(new KeyValuePair<string, int>(pair.Key.ToString(), pair.Value));
                    }
                }
            }

            return serverStatsData;
        }
        #endregion

        #region Plug In Updates
        /// <summary>
        /// Plug-ins with a newer version available (NewVersion, UpdatePath set); no update source
        /// is known to the listener, so none are reported.
        /// </summary>
        public List<PlugInAttribute> CheckForPluginUpdates()
        {
            List<PlugInAttribute> updates = new List<PlugInAttribute>();

            return updates;
        }
        #endregion
        #endregion
    }
}
