using System;
using System.Linq;
using System.Diagnostics;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Timers;
using System.ComponentModel;
using System.Threading;
using com.torratia.emaillibrary;
using static com.torratia.emaillibrary.ActionValues;
using com.torratia.logginghandler;
using Bootstrap;

namespace com.torratia.emaillistener
{
    public partial class emailService : ServiceBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tCustomCommands;

        //define event handler to provide forward notifications
        public event EventDelegates.EmailHandlingEvent EmailHandling;
        // define event handler for the test hook
        public event TestEvent Test;

        /// <summary>
        /// Static, so the value is shared by every instance of the service in the process.
        /// </summary>
        public static int CurrentEmailAccountID = 0;

        /// <summary>
        /// Owns the email-processing work; its events are wired once in the constructor and
        /// reported through this service's event log.
        /// </summary>
        ProcessEmail pe;
        System.Timers.Timer tProcessEmails;

        /// <summary>
        /// Retry count for processing runs; it starts at zero for each service instance.
        /// </summary>
        int _processEmailRetry = 0;

        /// <summary>
        /// Guards against overlapping runs; a tick that finds it already set does no work.
        /// </summary>
        bool _processing;

        /// <summary>
        /// The server product's licence state, read at start; with NoAccess no email is processed.
        /// </summary>
        Licensing _licensing = new Licensing();

        // Define a structure for the associated parameters
        public struct TestParameters
        {
            public Boolean bTest;
        }

        // Define the Test event handler.
        public delegate void TestEvent(String strText);

        /// <summary>
        /// release the components
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, never from a finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// create the components of the service
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tCustomCommands = new System.Windows.Forms.Timer(this.components);
            this.CanPauseAndContinue = true;

            // The ServiceName property affects the EventLog source and the service name.
            this.ServiceName = Localizer.Data.MailListenerEmailService;
        }

        /// <summary>
        /// True when the configuration (the accounts and filters the server monitor saved) could
        /// be loaded; otherwise the service creates nothing and stays idle.
        /// </summary>
        static bool ConfigurationLoaded
        {
            get
            {
                try
                {
                    return Bootstrapper.DefaultConfig != null;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// One-off set-up before the components: the working folder and the filter and action
        /// vocabularies.
        /// </summary>
        static void PrepareService(emailService service)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            FilterValues.Initialize();
            ActionValues.Initialize();
            service.AutoLog = true;
            service.CanStop = true;
        }

        /// <summary>
        /// The server product's licence state as the server monitor left it, only read: FullAccess
        /// with its authenticated licence, Evaluation while the evaluation it started has days
        /// left, otherwise NoAccess. No evaluation is started and nothing is shown or written.
        /// </summary>
        static Licensing ReadLicensing(string product)
        {
            TorraTia.Licensing.AuthenticatedLicenseProvider provider = new TorraTia.Licensing.AuthenticatedLicenseProvider(Licensing.LICENSE_PARAMETERS, Licensing.LicenseFile(product));
            TorraTia.Licensing.AuthenticatedLicense license = provider.LoadLicenseFile(Licensing.LicenseFile(product));
            if (license != null && provider.AuthenticationStatus == TorraTia.Licensing.AuthenticationStatus.Authenticated)
            {
                return new Licensing(Licensing.LicenseStateEnum.FullAccess) { LicenseKey = license.AuthenticationKey, ComponentID = Licensing.FileTransferComponentID };
            }
            TorraTia.Licensing.EvaluationMonitor evaluation = new TorraTia.Licensing.EvaluationMonitor(product, product, true) { TrialDays = Licensing.TrialDays };
            return new Licensing(evaluation.DaysInUse, evaluation.UsageCount, evaluation.FirstUseDate, evaluation.LastUseDate)
            {
                LicenseState = evaluation.Expired ? Licensing.LicenseStateEnum.NoAccess : Licensing.LicenseStateEnum.Evaluation,
                ComponentID = Licensing.FileTransferComponentID
            };
        }

        /// <summary>
        /// test hook
        /// </summary>
        /// <returns></returns>
        public int TestMethod()
        {
            return 2;
        }

        /// <summary>
        /// service startup
        /// </summary>
        public emailService()
        {
            // When this is false, no timer or processor is created, so the members used by
            // OnStart, OnStop, OnPause and OnContinue stay null.
            if (ConfigurationLoaded)
            {
                //Process incoming emails
                tProcessEmails = new System.Timers.Timer(15000);

                PrepareService(this);

                // Instantiate the visual controls.
                InitializeComponent();

                // The processor must exist before its events can be subscribed below.
                pe = new ProcessEmail();

                pe.EmailIncomingTrace += new EmailTraceHandler(pe_EmailIncomingTrace); 
                // wire up processing event
                pe.HandlingEmailNotification += new EventDelegates.EmailHandlingEvent(pe_EmailHandling);               
                pe.FilterActionNotification += new EventDelegates.FilterActionNotificationEvent(pe_FilterActionNotification);
                pe.CheckingEmailStatus += new EventDelegates.CheckingEmailStatusEvent(pe_CheckingEmailStatus);
                pe.EmailMessageException += new EventDelegates.EmailMessageExceptionEvent(pe_EmailMessageException);
                pe.ProcessExceptionException += new EventDelegates.ProcessExceptionEvent(pe_ProcessExceptionException);
                pe.NoActionExtensionSubscribed += new EventDelegates.NoActionExtensionSubscribedEvent(pe_NoActionExtensionSubscribed);
                pe.ActionExtensionReply += new ActionExtensionReplyEvent(pe_ActionExtensionReply);
                pe.EmailWarning += new EmailWarningHandler(pe_EmailWarning);
                pe.Logging += new LoggingHandler(pe_Logging);

                // load the plug-ins installed for the server monitor (providers, actions, replies)
                pe.PersistData = Bootstrapper.DefaultConfig;
                pe.Initialize(Bootstrapper.ProductName);
                // the server's licence state, for the file-transfer plug-in as the server monitor hands it
                _licensing = ReadLicensing(Bootstrapper.ProductName);
                pe.LicenseComponentInitiated(this, _licensing);

                // The timer stays off after construction. Only OnStart (when accounts exist and the
                // licence state is not NoAccess), OnContinue and DebugStart turn it on.
                tProcessEmails.Enabled = false;
                tProcessEmails.Elapsed += new System.Timers.ElapsedEventHandler(tProcessEmails_Tick);
            }
        }

        /// <summary>
        /// method to facilitate debugging            
        /// </summary>
        public void DebugStart()
        {
            // Starts polling directly, without the account-count check that OnStart makes.
            this.tProcessEmails.Enabled = true;
        }
                
        /// <summary>
        /// service startup
        /// </summary>
        /// <param name="args"></param>
        /// 
        protected override void OnStart(string[] args)
        {
            try
            {
                // Write an entry to the event log.
                this.EventLog.WriteEntry("In Main");

                // With NoAccess, or with zero configured accounts, the timer stays disabled, so the
                // service runs but stays idle. OnStop, OnPause and OnContinue never reread this count.
                if (_licensing.LicenseState == Licensing.LicenseStateEnum.NoAccess)
                {
                    this.EventLog.WriteEntry(Bootstrapper.ProductName + " has no authenticated licence and no evaluation running (the evaluation the server monitor starts has expired or was never started): no email is processed.", EventLogEntryType.Warning);
                }
                else if (Bootstrapper.DefaultConfig.EmailAccounts.Rows.Count > 0)
                {
                    // message event handler for the service operation
                    this.tProcessEmails.Enabled = true;
                }

                // This still runs when no accounts are configured. It is skipped only if an
                // exception is thrown earlier in the block.
                base.OnStart(args);
                this.EventLog.WriteEntry("Email accounts: " + Bootstrapper.DefaultConfig.EmailAccounts.Rows.Count.ToString());
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so OnStart returns normally and the
                // service is still reported as started.
                this.EventLog.WriteEntry(ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// service is stopping method
        /// </summary>
        protected override void OnStop()
        {
            // write to the windows event log
            this.EventLog.WriteEntry("Stopping");

            //disable the  timer
            if (this.tProcessEmails != null)
            {
                this.tProcessEmails.Enabled = false;
            }
        }

        /// <summary>
        /// service is restarting method
        /// </summary>
        protected override void OnContinue()
        {
            // The timer is enabled whatever the account count is, so resuming after a start with
            // no accounts begins polling anyway.
            base.OnContinue();
            // enable the process email timer
            if (this.tProcessEmails != null)
            {
                this.tProcessEmails.Enabled = true;
            }
        }

        /// <summary>
        /// service is pausing.
        /// </summary>
        protected override void OnPause()
        {
            // Disabling stops further Elapsed events. A handler that is already running is not
            // interrupted.
            base.OnPause();
            // disables the process email timer
            if (this.tProcessEmails != null)
            {
                this.tProcessEmails.Enabled = false;
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Email handling event sink for the service process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pe_EmailHandling(object sender, EmailHandlingArgs e)
        {
            // check to determine if a matching address record was processed
            if (e.MatchFound == true)
            {
            }
        }

        /// <summary>
        /// email process exception
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pe_ProcessExceptionException(object sender, ProcessExceptionArgs e)
        {
            //show error
            this.EventLog.WriteEntry(e.Message, EventLogEntryType.Error);
        }

        /// <summary>
        /// email process exception
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pe_EmailMessageException(object sender, EmailMessageExceptionArgs e)
        {
            //show error
            this.EventLog.WriteEntry(e.Error.ToString(), EventLogEntryType.Error);
        }

        /// <summary>
        /// filter action notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pe_FilterActionNotification(object sender, FilterActionNotificationArgs e)
        {
            // Each action type is recognised here, and nothing more is done with it in this
            // service.
            switch (e.ActionItemType)
            {
                case ActionListEnum.Print:
                    break;
                case ActionListEnum.Save:
                  
                    break;
                case ActionListEnum.Delete:
                    
                    break;
                case ActionListEnum.StopFilterExecution:
                 
                    break;
                case ActionListEnum.MarkMessageAsUnRead:
                 
                    break;
                case ActionListEnum.Forward:
                    
                    break;
                case ActionListEnum.FileTransfer:
                   
                    break;
                case ActionListEnum.Reply:
                   
                    break;
                case ActionListEnum.FilterMatch:
                    break;
            }
        }

        /// <summary>
        /// status updates for checking email.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pe_CheckingEmailStatus(object sender, CheckingEmailArgs e)
        {
            // Status changes are received without being written to the event log.
            switch (e.EmailStatus)
            {
                case EmailCheckingStatusType.Starting:
                    break;
                case EmailCheckingStatusType.Done:
                    break;
                case EmailCheckingStatusType.Canceled:
                    break;
                case EmailCheckingStatusType.Stopped:
                    break;
            }
        }

        /// <summary>
        /// from filter processing if no action are subscribed to recieve reply for actions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        void pe_NoActionExtensionSubscribed(object sender, NoExtensionSubscribedArgs e)
        {
            // Written with the default entry type, so it appears as information rather than as an
            // error.
            this.EventLog.WriteEntry(e.Message);
        }

        void pe_EmailIncomingTrace(object sender, string message)
        {
        }

        /// <summary>
        /// listener log entries go to the service's event log
        /// </summary>
        void pe_Logging(object source, string message, string category, EventLogEntryType eventLogEntryType, byte[] eventData)
        {
            this.EventLog.WriteEntry(message, eventLogEntryType);
        }

        /// <summary>
        /// wanring handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="errorType"></param>
        /// <param name="message"></param>
        void pe_EmailWarning(object sender, string errorType, string message)
        {
            // The error type is placed before the message so the entry can be identified from its
            // first word.
            this.EventLog.WriteEntry(errorType + " " + message, EventLogEntryType.Warning);
        }


        /// <summary>
        /// Data return from user apps. If false, it send back a message that an exception has happened in the requested extension
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        void pe_ActionExtensionReply(object sender, ExtensionReplyArgs e)
        {
            //if false report that something has gone wrong
            if (!e.Success)
                this.EventLog.WriteEntry(e.ExtensionException.Message);
        }

        /// <summary>
        /// processing tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void tProcessEmails_Tick(object sender, EventArgs e)
        {
            // With NoAccess no email is processed, whatever turned the timer on (OnStart said why).
            if (_licensing.LicenseState == Licensing.LicenseStateEnum.NoAccess)
            {
                return;
            }
            try
            {
                this.EventLog.WriteEntry("Processing");

                // The flag is set before the work and cleared after it, so a tick that arrives in
                // between is skipped rather than queued.
                if (!_processing)
                {
                    _processing = true;
                    try
                    {
                        // each account the server monitor saved, with its filters
                        Persist config = Bootstrapper.DefaultConfig;
                        foreach (Persist.EmailAccountsRow account in config.EmailAccounts.Select())
                        {
                            CurrentEmailAccountID = account.ID;
                            string errorMessage;
                            if (pe.CheckEmail(ref config, account.ID, false, false, out errorMessage))
                            {
                                _processEmailRetry = 0;
                            }
                            else
                            {
                                _processEmailRetry++;
                                this.EventLog.WriteEntry("Email account " + account.ID + " (attempt " + _processEmailRetry + "): " + errorMessage, EventLogEntryType.Error);
                            }
                        }

                        this.EventLog.WriteEntry("Processing complete");
                    }
                    finally
                    {
                        _processing = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The stack trace is logged along with the message, and the exception does not
                // escape the tick.
                this.EventLog.WriteEntry(ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// event for custom commands calling.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void tCustomCommands_Tick(object sender, EventArgs e)
        {
           
        }

    }
}
