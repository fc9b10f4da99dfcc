/*
 * Runs the server's main window. It fills the account lists from Program.EmailData, creates one
 * ProcessEmail in Monitor_Load, subscribes to its events, and shows the progress of each check in
 * action counters, status-strip counts, a progress bar, a coloured log and an optional trace
 * window. Start hands a check to a BackgroundWorker whose DoWork calls ProcessEmail.CheckEmail for
 * the last used account. With continuous polling, timerPoll reuses an idle worker or adds one
 * while fewer than five exist. ServiceRunStatus, set only by SetupServiceControlButtons, decides
 * whether handled messages are counted or cancelled, and handlers raised on worker threads reach
 * the UI thread through Invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using com.torratia.appupdaterclient;
using com.torratia.applicationdownloader;
using com.torratia.common.controls;
using com.torratia.common.controls.windows;
using com.torratia.eftp.server.controls;
using com.torratia.emaillibrary;
using static com.torratia.emaillibrary.Persist;
using com.torratia.emaillistener;
using com.torratia.emaillistener.shared;
using com.torratia.logginghandler;

using Microsoft.Practices.EnterpriseLibrary.Logging;
using EmailPrinterApp;
using com.torratia.eftp.server.Properties;

namespace com.torratia.eftp.server.windows
{
    public partial class Monitor : Form
    {
        #region Constants

        /// <summary>
        /// Upper bound on backgroundEmailWorkerList that timerPoll_Tick checks before it creates
        /// another worker. The first worker made by cmdStart_Click is not checked against it, but
        /// it counts towards the limit once it is in the list.
        /// </summary>
        private const int MAXEMAILWORKERTHREADS = 5;
        /// <summary>
        /// Recipient of the mail built in supportRequestToolStripMenuItem_Click.
        /// </summary>
        private const string SUPPORT_EMAIL_ADDRESS = "support@helpdesk.example";

        #endregion

        #region Private Variables

        /// <summary>
        /// Null until Monitor_Load creates it. Almost every handler below calls it, so they all
        /// rely on Load having run. A failure in Load before this assignment leaves it null, and
        /// the later calls then throw into their own catch blocks.
        /// </summary>
        private ProcessEmail processEmail;
        /// <summary>
        /// Start, Stop or Pause state, written only by SetupServiceControlButtons.
        /// processEmail_HandlingEmailNotification sets Cancel on each message while this is
        /// anything but Running.
        /// </summary>
        private ServiceStatusType ServiceRunStatus;
        /// <summary>
        /// Widths that the WindowFormState setter applies. The getter treats only an exact match
        /// with _expandedWidth, or a minimized window, as expanded, so any other width reads as
        /// Collapsed.
        /// </summary>
        private int _expandedWidth = 593;
        private int _collapsedWidth = 262;
        /// <summary>
        /// Captions for cmdExpandCollapse. They show the action the button will take: '&gt;&gt;'
        /// while collapsed and '&lt;&lt;' while expanded. The designer starts the button at
        /// '&gt;&gt;' until Monitor_Load calls SetupExpandCollapseButton.
        /// </summary>
        private string _expandCollapseButton_CollapsedState = ">>";
        private string _expandCollapseButton_ExpandedState = "<<";
        /// <summary>
        /// True while Monitor_Load fills the combo boxes. Both SelectedIndexChanged handlers check
        /// it, so the add-account wizard doesn't open and the tray selection isn't copied while
        /// loading. Load clears it before it may select index 0 itself, and that selection is then
        /// allowed to open the wizard.
        /// </summary>
        private bool _initialLoad = true;
        /// <summary>
        /// Each ActionCounter gets this form through Subscribe in LoadCounterControls.
        /// IncrementCounter and IncrementFilterMatchCounter raise this event with an action ID and
        /// a step. It is null while nothing has subscribed, and the raisers check for that.
        /// </summary>
        public event UpdateActionCounterEvent UpdateActionCounter;
        /// <summary>
        /// Raised by ResetCounters with empty CounterArgs to the same counters that subscribed for
        /// UpdateActionCounter.
        /// </summary>
        public event ResetActionCounterEvent ResetActionCounter;
        /// <summary>
        /// Set from the NumberOfEmails status and used as the progress bar maximum. ResetCounters
        /// zeroes it.
        /// </summary>
        private int _totalEmails = 0;
        /// <summary>
        /// Count of per-message errors since the last reset. It is shown in lblErrorCount and
        /// reported as NumberOfErrors by processEmail_GetServerStatsEvent, and ResetCounters zeroes
        /// it.
        /// </summary>
        private int _totalExceptions = 0;
        /// <summary>
        /// Created on first access through TraceWindowObject and kept for the form's life, so the
        /// trace text it holds survives hiding and showing it again.
        /// </summary>
        private TraceWindow _traceWindow = null;
        private bool _runAsService = false;
        /// <summary>
        /// Replaced by every CheckForUpdate call, and the result handler is attached to each new
        /// instance.
        /// </summary>
        private UpdateCheckerClient updateCheckerClient = null;
        /// <summary>
        /// Set by the manual Check for Update menu item, so the result dialog opens even when
        /// nothing is newer. At startup it is false, so the dialog opens only when the application
        /// or a plug-in has an update.
        /// </summary>
        private bool _showMessageIfUpdateNotAvailable = false;
        /// <summary>
        /// Workers made by CreateNewBackgroundEmailWorker. RunWorkerCompleted disposes each
        /// finished worker, and its Disposed handler takes it out of this list. Stop and the
        /// closing branch call CancelAsync on every worker still listed.
        /// </summary>
        private List<BackgroundWorker> backgroundEmailWorkerList = new List<BackgroundWorker>();
        /// <summary>
        /// Holds the worker most recently disposed while backgroundEmailWorker_Disposed removes it
        /// from the list.
        /// </summary>
        private BackgroundWorker backgroundEmailWorker = null;
        /// <summary>
        /// Last licensing object that ProcessEmail reported through LicenseComponentInitiatedEvent.
        /// </summary>
        private Licensing licensing = null;
        /// <summary>
        /// Re-entry guard for Logger_LoggerWriteEvent. It is true while an exception mail is being
        /// built and sent, so errors logged during that work don't start another mail.
        /// </summary>
        private bool _sendingExceptionEmail = false;
        /// <summary>
        /// The File Transfer plug-in's ID, under which its licence is kept.
        /// </summary>
        private const string FileTransferComponentID = Licensing.FileTransferComponentID;
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the designer's controls and wires their handlers. ProcessEmail, the counters and
        /// the account lists are set up later, in Monitor_Load.
        /// </summary>
        public Monitor()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Creates the trace window on first use and hooks its closing event, so closing it by hand
        /// clears the Enable EmailTrace check mark. Every later call returns the same window, and
        /// clearing or hiding it still creates one if none exists.
        /// </summary>
        public TraceWindow TraceWindowObject
        {
            get
            {
                if (_traceWindow == null)
                {
                    _traceWindow = new TraceWindow();
                    _traceWindow.TraceWindowClosing += new TraceWindowClosingEvent(_traceWindow_TraceWindowClosing);
                }
                return _traceWindow;
            }
        }

        public WindowFormStateType WindowFormState
        {
            get
            {
                // A minimized window counts as expanded. While the form sits in the tray, messages
                // still go to the log and status text is still kept. For example, a width of 593
                // reads Expanded, and 262 reads Collapsed unless the window is minimized.
                if ((Size.Width == _expandedWidth) || (WindowState == FormWindowState.Minimized))
                {
                    return WindowFormStateType.Expanded;
                }
                else
                {
                    return WindowFormStateType.Collapsed;
                }
            }
            set
            {
                // Collapsing shrinks the form to _collapsedWidth, sets a fixed title and clears
                // the status text. UpdateToolStripStatus shows text only while the form is
                // expanded, so the status field stays empty after this.
                if (value == WindowFormStateType.Collapsed)
                {
                    Size = new Size(_collapsedWidth, this.Size.Height);
                    this.Text = "EFTP Server";
                    UpdateToolStripStatus("");
                }
                else
                {
                    // Expanding restores the full width and puts the product name back as the
                    // title. The caller must then call SetupExpandCollapseButton to update the
                    // caption.
                    Size = new Size(_expandedWidth, this.Size.Height);
                    this.Text = Application.ProductName;
                }
            }
        }

        #endregion
         
        #region Private Functions

        /// <summary>
        /// Loads the counter controls.
        /// </summary>
        private void LoadCounterControls()
        {
            // Builds the counters in a fixed order: Filter Matches, then one counter for each
            // ActionObject, then Total Actions. processEmail_GetServerStatsEvent reports them in
            // the same panel order.
            try
            {
                //Filter Matches
                ActionCounter counter = new ActionCounter();
                // Filled from FilterActionNotification events of type FilterMatch through
                // IncrementCounter. Its green colours set it apart from the plain action counters.
                counter.ActionID = ActionValues.ActionListEnum.FilterMatch;
                counter.ActionDescription = "Filter Matches";
                counter.ActionCounterNumber = 0;
                counter.ActionBackColor = Color.Green;
                counter.ActionCounterFontColor = Color.White;
                counter.ActionFontColor = Color.White;
                // Subscribe hands the counter this form, which raises UpdateActionCounter and
                // ResetActionCounter for it.
                counter.Subscribe(this);
                // Each counter is placed below the ones already added: Top is the panel's child
                // count times the counter's height. With a height of h, Filter Matches sits at 0,
                // the first action at h and the total below the last action. Anything else added
                // to the panel first would shift them all down.
                counter.Top = this.panelStatus.Controls.Count * counter.Height;
                this.panelStatus.Controls.Add(counter);

                //Create the action counter
                foreach (ActionObject action in ActionValues.ActionObjects)
                {
                    // One counter per entry in ActionValues.ActionObjects, in that collection's
                    // order. Each takes the action's ID and description and keeps the default
                    // colours.
                    counter = new ActionCounter();
                    counter.ActionID = action.ID;
                    counter.ActionDescription = action.Description;
                    counter.ActionCounterNumber = 0;
                    counter.Subscribe(this);
                    counter.Top = this.panelStatus.Controls.Count * counter.Height;
                    this.panelStatus.Controls.Add(counter);
                }

                //Total Counter
                counter = new ActionCounter();
                // processEmail_FilterActionNotification adds one here for every action other than
                // FilterMatch, so this counter is the sum of the action counters between it and
                // Filter Matches.
                counter.ActionID = ActionValues.ActionListEnum.ActionTotalCounter;
                counter.ActionDescription = "Total Actions";
                counter.ActionCounterNumber = 0;
                counter.ActionBackColor = Color.Black;
                counter.ActionCounterFontColor = Color.White;
                counter.ActionFontColor = Color.White;
                counter.Subscribe(this);
                counter.Top = this.panelStatus.Controls.Count * counter.Height;
                this.panelStatus.Controls.Add(counter);
            }
            catch (Exception ex)
            {
                // A failure here leaves the panel holding only the counters added before it.
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Increments the filter match counter.
        /// </summary>
        private void IncrementFilterMatchCounter()
        {
            try
            {
                // With no subscriber, for example before LoadCounterControls has run, nothing is
                // counted and no error is raised.
                if (UpdateActionCounter != null)
                {
                    CounterArgs counterArgs = new CounterArgs();
                    counterArgs.ActionID = ActionValues.ActionListEnum.FilterMatch;
                    counterArgs.Counter = 1;
                    UpdateActionCounter(this, counterArgs);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Logs the filters found.
        /// </summary>
        /// <param name="args">The args.</param>
        private void LogFiltersFound(EmailHandlingArgs args)
        {
            try
            {
                // Old daily logs are pruned before each append, so the retention setting is
                // applied only when a match is logged.
                FilterLogFileCleanup();

                // Builds one pipe-separated line: subject, sender, the message date as yyyyMMdd,
                // then each matched filter name followed by a semicolon. For example, a message
                // 'Invoice' that matched filters Orders and Archive gives
                // 'Invoice|sender|yyyyMMdd|Orders;Archive;' and a line break.
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append(args.Message.Subject);
                strBuilder.Append("|");
                strBuilder.Append(args.Message.From);
                strBuilder.Append("|");
                strBuilder.Append(args.Message.EmailDate.ToString("yyyyMMdd"));
                strBuilder.Append("|");

                foreach (EmailFilter filter in args.Filters)
                {
                    strBuilder.Append(filter.FilterName);
                    strBuilder.Append(";");
                }

                strBuilder.Append(Environment.NewLine);

                // The day's file name is the configured name with today's yyyyMMdd inserted before
                // the extension, in the same folder. With a path ending in filter.log, entries go
                // to filter plus the date plus .log, which is the pattern FilterLogFileCleanup
                // matches.
                string today = DateTime.Now.ToString("yyyyMMdd");
                // An empty FilterLogPath makes FileInfo throw, and the catch only logs it. The
                // Properties dialog stores a default path whenever it opens with an empty one.
                FileInfo fileInfo = new FileInfo(Settings.Default.FilterLogPath);
                string filePath = Path.Combine(fileInfo.DirectoryName, fileInfo.Name.Replace(fileInfo.Extension, "") + today + fileInfo.Extension);
                // AppendAllText creates the day's file on its first match and appends to it after
                // that, so a day's matches end up in one file.
                File.AppendAllText(Path.Combine(Application.UserAppDataPath, filePath), strBuilder.ToString());

            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Filters the log file cleanup.
        /// </summary>
        private void FilterLogFileCleanup()
        {
            // A retention of 0 keeps every file. The Properties handler also stores 0 whenever
            // filter logging is switched off.
            if (Settings.Default.FilterLogRetentionDays == 0)
            {
                return;
            }

            try
            {
                FileInfo fileInfo = new FileInfo(Settings.Default.FilterLogPath);
                // Eight '?' wildcards stand for the yyyyMMdd stamp that LogFiltersFound inserts.
                // Only files with the same base name and extension are candidates, so other files
                // in the folder are never deleted.
                string fileName = fileInfo.Name.Replace(fileInfo.Extension, "") + "????????" + fileInfo.Extension;
                DirectoryInfo directoryInfo = new FileInfo(Settings.Default.FilterLogPath).Directory;
                FileInfo[] files = directoryInfo.GetFiles(fileName);
                for (int i = 0; i < files.Length; i++)
                {
                    // Age is counted from the last write, so the file that is still being appended
                    // to today is always young enough to keep.
                    DateTime fileCreationDate = files[i].LastWriteTime;
                    // TimeSpan.Days counts whole days only. With a retention of 7, a file last
                    // written 7 days and 20 hours ago gives Days of 7 and stays. It is deleted
                    // once 8 full days have passed.
                    if (DateTime.Now.Subtract(fileCreationDate).Days > Settings.Default.FilterLogRetentionDays)
                    {
                        files[i].Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Increments the counter.
        /// </summary>
        /// <param name="actionItem">The action item.</param>
        /// <param name="counterIncrement">The counter increment.</param>
        private void IncrementCounter(ActionValues.ActionListEnum actionItem, int counterIncrement)
        {
            try
            {
                // Raises UpdateActionCounter with the given action ID and step. Which counter
                // reacts to it is up to the subscribed ActionCounter controls.
                if (UpdateActionCounter != null)
                {
                    CounterArgs counterArgs = new CounterArgs();
                    counterArgs.ActionID = actionItem;
                    counterArgs.Counter = counterIncrement;
                    UpdateActionCounter(this, counterArgs);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Setups the expand collapse button.
        /// </summary>
        private void SetupExpandCollapseButton()
        {
            // The caption names the opposite of the current state, so this must run after every
            // change of WindowFormState.
            if (WindowFormState == WindowFormStateType.Collapsed)
            {
                this.cmdExpandCollapse.Text = _expandCollapseButton_CollapsedState;
            }
            else
            {
                this.cmdExpandCollapse.Text = _expandCollapseButton_ExpandedState;
            }
        }

        /// <summary>
        /// Resets the emailsRead.
        /// </summary>
        private void ResetCounters()
        {
            try
            {
                // Zeroes the status-strip counts and the private totals. It hides the status-strip
                // error fields until the next message error shows them again, then asks every
                // ActionCounter to reset. lblErrorCount keeps its visibility and only has its text
                // set to 0.
                this.toolStripEmailsReadCounter.Text = "0";
                this.lblErrorCount.Text = "0";
                _totalEmails = 0;
                _totalExceptions = 0;
                this.toolStripStatusEmailErrors.Text = "0";
                this.toolStripStatusEmailErrors.Visible = false;
                this.toolStripStatusEmailErrorsLabel.Visible = false;

                if (ResetActionCounter != null)
                {
                    CounterArgs counterArgs = new CounterArgs();
                    ResetActionCounter(this, counterArgs);
                    // DoEvents handles pending window messages, so the zeroed counters repaint
                    // before the caller goes on.
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Setups the service control buttons.
        /// </summary>
        /// <param name="serviceCommandType">Type of the service command.</param>
        private void SetupServiceControlButtons(ServiceCommandType serviceCommandType)
        {
            try
            {
                // Each case sets the buttons, the input controls and ServiceRunStatus together.
                // cmdStart_EnabledChanged and cmdStop_EnabledChanged copy the button states to the
                // tray menu items, so the tray follows these calls too.
                switch (serviceCommandType)
                {
                    // Pause enables Start and Stop again but keeps the account list locked. Once
                    // the state is Paused, processEmail_HandlingEmailNotification cancels every
                    // further message.
                    case ServiceCommandType.Pause:
                        SetControlVisible(cmdStop, true);
                        SetControlEnabled(cmdStart, true);
                        SetControlEnabled(cmdStop, true);
                        SetControlEnabled(cboAccounts, false);
                        ServiceRunStatus = ServiceStatusType.Paused;
                        break;
                    // Start locks the account and polling controls. The worker reads
                    // Settings.Default.LastUsedEmailAccount, which a change in cboAccounts would
                    // overwrite in the middle of a run. It then empties the bar, zeroes the
                    // counters, sets Running and clears the log.
                    case ServiceCommandType.Start:
                        SetControlVisible(cmdStop, true);
                        SetControlEnabled(cmdStart, false);
                        SetControlEnabled(cmdStop, true);

                        SetControlEnabled(cbContinuousPoll, false);
                        SetControlEnabled(txtPollInterval, false);

                        // A value of 0 resets the progress bar to empty instead of adding to it.
                        this.IncrementProgressBarValue(0);
                        SetControlEnabled(cboAccounts, false);
                        ResetCounters();
                        ServiceRunStatus = ServiceStatusType.Running;
                        this.emailLog.Text = "";
                        break;
                    // Stop runs on the Stop button, on the Done status of a single run and while
                    // closing. It unlocks the inputs, empties both progress bars and sets the
                    // state to Stopped.
                    case ServiceCommandType.Stop:
                        SetControlVisible(cmdStop, true);
                        SetControlEnabled(cmdStart, true);
                        SetControlEnabled(cmdStop, false);
                        this.stopToolStripMenuItem.Enabled = false;

                        SetControlEnabled(cbContinuousPoll, true);
                        SetControlEnabled(txtPollInterval, true);

                        IncrementProgressBarValue(0);
                        SetToolStripProgressBarValue(0, 0);
                        SetControlEnabled(cboAccounts, true);
                        ServiceRunStatus = ServiceStatusType.Stopped;

                        //Reset the loop
                        this.timerPoll.Enabled = false;

                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Toggles the collapse expand state.
        /// </summary>
        private void ToggleCollapseExpandState()
        {
            // Flips the state through the property setter, which resizes the form and sets its
            // title, then updates the caption to match.
            if (WindowFormState == WindowFormStateType.Collapsed)
            {
                WindowFormState = WindowFormStateType.Expanded;
            }
            else
            {
                WindowFormState = WindowFormStateType.Collapsed;
            }

            SetupExpandCollapseButton();
        }

        /// <summary>
        /// Builds the tray tooltip text: the product name, a blank line, then 'Total Emails: n'
        /// taken from the status-strip counter. If the counter text doesn't parse, the catch logs
        /// it and the tooltip becomes empty.
        /// </summary>
        private string BuildToolTrayCounterString()
        {
            try
            {
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append(Application.ProductName + Environment.NewLine + Environment.NewLine);
                strBuilder.Append(string.Format("Total Emails: {0}", int.Parse(this.toolStripEmailsReadCounter.Text)));
                return strBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                return "";
            }
        }

        /// <summary>
        /// Selects the accounts combo box item.
        /// </summary>
        /// <param name="selectedEmailID">The selected email ID.</param>
        private void SelectAccountsComboBoxItem(int selectedEmailID)
        {
            try
            {
                // Looks for the item whose value is the given account ID and selects the same
                // index in both combo boxes. This works because LoadAccountsComboBox fills both in
                // the same order.
                for (int i = 0; i < cboAccounts.Items.Count; i++)
                {
                    ComboBoxItem cboItem = (ComboBoxItem)cboAccounts.Items[i];
                    // Item values are the row IDs, apart from the add-account entry's string "-1",
                    // so each value goes through ToString and int.Parse before the compare.
                    if (int.Parse(cboItem.ItemValue.ToString()) == selectedEmailID)
                    {
                        cboAccounts.SelectedIndex = i;
                        toolStripAccounts.SelectedIndex = i;
                        return;
                    }
                }

                // If no item matches, for example a stale ID, index 0 is selected, which is the
                // add-account entry. Once _initialLoad is false, changing to index 0 raises
                // cboAccounts_SelectedIndexChanged, and that opens the wizard.
                if (cboAccounts.Items.Count > 0)
                {
                    cboAccounts.SelectedIndex = 0;
                    toolStripAccounts.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Loads the accounts combo box.
        /// </summary>
        /// <param name="selectedEmailID">The selected email ID.</param>
        private void LoadAccountsComboBox(int selectedEmailID)
        {
            try
            {
                // Rebuilds both combo boxes from the EmailAccounts rows. The add-account entry
                // with value -1 then goes in at index 0, so the account in row i ends up at index
                // i+1 in both lists.
                cboAccounts.Items.Clear();
                toolStripAccounts.Items.Clear();
                foreach (EmailAccountsRow row in Program.EmailData.EmailAccounts.Rows)
                {
                    cboAccounts.Items.Add(new ComboBoxItem(row.EmailAccountName, row.ID));
                    toolStripAccounts.Items.Add(new ComboBoxItem(row.EmailAccountName, row.ID));
                }
                cboAccounts.Items.Insert(0, new ComboBoxItem("<<< Add New Account >>>", "-1"));
                toolStripAccounts.Items.Insert(0, new ComboBoxItem("<<< Add New Account >>>", "-1"));

                // With -1, no selection is made, so both lists stay unselected after they are
                // cleared.
                if (selectedEmailID != -1)
                {
                    SelectAccountsComboBoxItem(selectedEmailID);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Adds the log item.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="matchFound">if set to <c>true</c> a filter matched.</param>
        private void AddLogItem(TorraTiaMailMessage message, bool matchFound)
        {
            try
            {
                //Adds an item to the log that shows if the email has been matched to a filter or not
                EmailLogItem emailLogItem = new EmailLogItem();

                //Prepare the subject
                string messageLabel;

                // The label is the server's message number when it is positive, and otherwise the
                // message time as HH:mm. A tab follows it, and the 4-pixel tab stop that
                // Monitor_Load sets on emailLog lines it up. For example, message 12 with subject
                // Hello is written as 12, a tab, then Hello.
                if (message.MessageNum > 0)
                {
                    messageLabel = message.MessageNum.ToString();
                }
                else
                {
                    messageLabel = message.EmailDate.ToString("HH:mm");
                }

                emailLogItem.Subject = messageLabel + "\t" + message.Subject;

                // A blank or all-space subject replaces the whole line with an error marker that
                // carries the message number.
                if (message.Subject.Trim().Length == 0)
                {
                    string subjectLine = string.Format("ERROR: Message Num:{0}", message.MessageNum.ToString());
                    emailLogItem.Subject = subjectLine;
                }

                emailLogItem.MatchFound = matchFound;
                // SetRichTextBoxControl writes the line in green bold for a match and in red
                // regular text otherwise.
                SetRichTextBoxControl(this.emailLog, emailLogItem);

                // DoEvents lets the new log line paint while a run is feeding many messages one
                // after another.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Fires when the trace window is closing.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _traceWindow_TraceWindowClosing(object source, EventArgs args)
        {
            // Keeps the menu check mark in step with the window. Every trace handler tests that
            // check mark, so after this they stop writing to the window.
            enableTraceToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Handles the HandlingEmailNotification event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="args">The <see cref="EmailHandlingArgs"/> instance containing the event data.</param>
        private void processEmail_HandlingEmailNotification(object source, EmailHandlingArgs args)
        {
            // Raised on the email worker thread; the handler runs on the UI thread, and Invoke
            // waits, so args.Cancel set here still reaches the worker.
            if (InvokeRequired)
            {
                Invoke(new EventDelegates.EmailHandlingEvent(processEmail_HandlingEmailNotification), new object[] { source, args });
                return;
            }
            try
            {
                // One step per handled message. The bar's maximum comes from the earlier
                // NumberOfEmails status, so with 20 messages the bar is full after 20
                // notifications.
                IncrementProgressBarValue(1);

                // Matches are counted elsewhere. This handler only adds them to the filter log
                // file when filter logging is on.
                if (args.MatchFound)
                {
                    // The match is counted where the listener reports each matched filter:
                    // FilterActionNotification (FilterMatch).
                    if (Settings.Default.EnableFilterLogging)
                    {
                        LogFiltersFound(args);
                    }
                }
                #region Code Block

                // Outside Running, after Stop or Pause, the message is neither counted nor logged
                // and Cancel is set on the shared args.
                if (ServiceRunStatus != ServiceStatusType.Running)
                {
                    args.Cancel = true;
                }
                else
                {
                    // Both branches count the message and add a log line while the form is
                    // expanded, so single runs and continuous polling are treated alike here.
                    if (!cbContinuousPoll.Checked)
                    {
                        // The count lives only in the label text: it is parsed, incremented and
                        // written back, so '41' becomes '42'. ResetCounters puts it back to '0'.
                        toolStripEmailsReadCounter.Text = (int.Parse(toolStripEmailsReadCounter.Text) + 1).ToString();
                        if (WindowFormState == WindowFormStateType.Expanded)
                        {
                            AddLogItem(args.Message, args.MatchFound);
                        }
                    }
                    else
                    {
                        toolStripEmailsReadCounter.Text = (int.Parse(toolStripEmailsReadCounter.Text) + 1).ToString();
                        if (WindowFormState == WindowFormStateType.Expanded)
                        {
                            AddLogItem(args.Message, args.MatchFound);
                        }
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the ProcessExceptionException event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="args">The <see cref="ProcessExceptionArgs"/> instance containing the event data.</param>
        private void processEmail_ProcessExceptionException(object source, ProcessExceptionArgs args)
        {
            // This handler doesn't switch threads itself. MessageBoxShow and UpdateToolStripStatus
            // each move to the UI thread when they need to, and the message is always logged
            // before anything is shown.
            try
            {
                Logger.Write(args.Message, Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                if (args.ShowMessageBox)
                {
                    // The box appears only when ProcessEmail asks for it. Otherwise the problem
                    // shows only in the log, the status strip and, if tracing is on, the trace
                    // window.
                    MessageBoxShow(args.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                UpdateToolStripStatus(args.Message);
                if (enableTraceToolStripMenuItem.Checked)
                {
                    TraceWindowObject.AddWarning(args.Message, "");
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the EmailMessageException event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="args">The <see cref="EmailMessageExceptionArgs"/> instance containing the event data.</param>
        private void processEmail_EmailMessageException(object source, EmailMessageExceptionArgs args)
        {
            if (InvokeRequired)
            {
                Invoke(new EventDelegates.EmailMessageExceptionEvent(processEmail_EmailMessageException), new object[] { source, args });
                return;
            }
            try
            {
                // The large error labels stay hidden until the first message error and then stay
                // visible. ResetCounters zeroes their text but doesn't hide them.
                if (lblErrorCount.Visible == false)
                {
                    SetControlVisible(lblErrorCount, true);
                    SetControlVisible(lblErrorCountDesc, true);
                }

                this.toolStripStatusEmailErrors.Visible = true;
                this.toolStripStatusEmailErrorsLabel.Visible = true;

                // The status-strip error count is kept in its own text, while lblErrorCount shows
                // _totalExceptions. Both go up by one here and both start again from 0 after
                // ResetCounters.
                this.toolStripStatusEmailErrors.Text = (Convert.ToInt32(this.toolStripStatusEmailErrors.Text) + 1).ToString();

                _totalExceptions = _totalExceptions + 1;

                // A message that failed still counts as read, so 'Emails Read' includes the
                // errors.
                toolStripEmailsReadCounter.Text = (int.Parse(toolStripEmailsReadCounter.Text) + 1).ToString();

                SetLabelControl(lblErrorCount, _totalExceptions.ToString());

                // The full exception goes to the log, but only its message text goes to the trace
                // window.
                Logger.Write(args.Error.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                if (enableTraceToolStripMenuItem.Checked)
                {
                    TraceWindowObject.AddWarning(args.Message, "");
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the FilterActionNotification event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="args">The <see cref="FilterActionNotificationArgs"/> instance containing the event data.</param>
        private void processEmail_FilterActionNotification(object source, FilterActionNotificationArgs args)
        {
            try
            {
                // Adds one to the counter for the reported action. A FilterMatch report counts a
                // match only, and every other action also adds one to Total Actions. For example,
                // reports of FilterMatch, Print and Forward give Filter Matches +1, Print +1,
                // Forward +1 and Total Actions +2.
                IncrementCounter(args.ActionItemType, 1);
                if (args.ActionItemType != ActionValues.ActionListEnum.FilterMatch)
                {
                    IncrementCounter(ActionValues.ActionListEnum.ActionTotalCounter, 1);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the CheckingEmailStatus event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="args">The <see cref="CheckingEmailArgs"/> instance containing the event data.</param>
        private void processEmail_CheckingEmailStatus(object source, CheckingEmailArgs args)
        {
            if (InvokeRequired)
            {
                Invoke(new EventDelegates.CheckingEmailStatusEvent(processEmail_CheckingEmailStatus), new object[] { source, args });
                return;
            }
            try
            {
                switch (args.EmailStatus)
                {
                    // Done ends a single run: the controls go back to stopped and a 'Done' box is
                    // shown. With continuous polling the controls stay running and the next tick
                    // starts another check.
                    case EmailCheckingStatusType.Done:
                        if (!cbContinuousPoll.Checked)
                        {
                            SetupServiceControlButtons(ServiceCommandType.Stop);
                            // DoEvents lets the re-enabled buttons repaint before the modal box
                            // blocks the UI thread.
                            Application.DoEvents();
                            MessageBoxShow("Done", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        break;
                    case EmailCheckingStatusType.NumberOfEmails:
                        {
                            // The total is kept and becomes the bar's maximum, and each handled
                            // message then moves the bar one step towards it.
                            _totalEmails = args.TotalCount;
                            SetProgressBarMaximum(_totalEmails);
                        }
                        break;
                    case EmailCheckingStatusType.Working:
                        break;
                    case EmailCheckingStatusType.Starting:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the NoActionExtensionSubscribed event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="args">The <see cref="NoExtensionSubscribedArgs"/> instance containing the event data.</param>
        private void processEmail_NoActionExtensionSubscribed(object source, NoExtensionSubscribedArgs args)
        {
            // MessageBoxShow moves the box to the UI thread when this is raised from a worker.
            MessageBoxShow(args.Message, "Extension", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Handles the EmailOutgoingTrace event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="traceText">The trace text.</param>
        private void processEmail_EmailOutgoingTrace(object source, string traceText)
        {
            try
            {
                // Trace text is dropped unless Enable EmailTrace is checked. Nothing builds up
                // while tracing is off.
                if (enableTraceToolStripMenuItem.Checked)
                {
                    TraceWindowObject.AddOutgoingTrace(traceText);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the EmailIncomingTrace event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="traceText">The trace text.</param>
        private void processEmail_EmailIncomingTrace(object source, string traceText)
        {
            try
            {
                // Incoming trace follows the same rule as outgoing trace: it is written only while
                // the menu item is checked.
                if (enableTraceToolStripMenuItem.Checked)
                {
                    TraceWindowObject.AddIncomingTrace(traceText);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the EmailWarning event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="warningText">The warning text.</param>
        /// <param name="response">The response.</param>
        private void processEmail_Warning(object source, string warningText, string response)
        {
            try
            {
                // Besides warnings from ProcessEmail, this form calls the handler itself to report
                // when a worker is created, disposed or cancelled.
                if (enableTraceToolStripMenuItem.Checked)
                {
                    TraceWindowObject.AddWarning(warningText, response);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the ActionExtensionReply event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="args">The <see cref="ExtensionReplyArgs"/> instance containing the event data.</param>
        private void processEmail_ActionExtensionReply(object source, ExtensionReplyArgs args)
        {
            // Only failed extension replies are logged. Successful replies are ignored.
            if (!args.Success)
            {
                Logger.Write(args.ExtensionException.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the editFiltersToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void editFiltersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // MainForm opens on the last used account. When it returns OK, its chosen account
                // becomes the last used one and both combo boxes reload with that account
                // selected.
                MainForm main = new MainForm(this);
                main.EmailAccountID = Settings.Default.LastUsedEmailAccount;
                if (DialogResult.OK == main.ShowDialog(this))
                {
                    Settings.Default.LastUsedEmailAccount = main.EmailAccountID;
                    //Load the combo boxes
                    LoadAccountsComboBox(Settings.Default.LastUsedEmailAccount);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the FormClosing event of the Monitor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void Monitor_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closing the window by hand only minimizes it to the tray, hides it from the
                // taskbar and cancels the close. Other reasons, such as Application.Exit from the
                // Exit menus or from GetUpdate, run the shutdown branch.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    this.WindowState = FormWindowState.Minimized;
                    notifyIcon1.ShowBalloonTip(3000, Application.ProductName + " not closed", Application.ProductName + " is still running", ToolTipIcon.Info);

                    e.Cancel = true;
                    ShowInTaskbar = false;

                }
                else
                {
                    //Exiting the application
                    Program.SaveSettings();
                    // Settings and data are saved before the workers are cancelled, so a worker
                    // that is still running doesn't hold up the save.
                    Program.SaveData();

                    //Signal the active background worker
                    foreach (BackgroundWorker worker in backgroundEmailWorkerList)
                    {
                        try
                        {
                            // Only busy workers get CancelAsync. The call only sets
                            // CancellationPending, and a single worker's failure is ignored so the
                            // rest are still reached.
                            if (worker.IsBusy)
                            {
                                worker.CancelAsync();
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Returns the controls to the stopped state and turns off timerPoll, so no
                    // tick starts a worker while the form closes.
                    SetupServiceControlButtons(ServiceCommandType.Stop);
                    TraceWindowObject.Hide();
                    //Add survey if trial version
                    if (processEmail.FileTransferHandlerExist && !processEmail.HasValidLicense(FileTransferComponentID))
                    {
                        // The survey is shown only when the File Transfer handler is loaded and
                        // its component has no valid licence.
                        ExitSurvey exitSurvey = new ExitSurvey();
                        exitSurvey.ApplicationName = Application.ProductName;
                        exitSurvey.ShowDialog(this);
                    }
                    // The tray icon is taken down here, while the display is still there: left to
                    // its finalizer at the process's end, it fails with the display closed.
                    notifyIcon1.Dispose();
                    // The process is ended by Program.Main once Application.Run returns: exiting
                    // here, inside Application.Exit's loop over the open forms, deadlocks Mono's
                    // shutdown with the finalizer.

                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the notifyIcon1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void notifyIcon1_MouseMove(object sender, MouseEventArgs e)
        {
            // The tooltip is rebuilt on each mouse move over the tray icon, so it always shows the
            // current read count.
            notifyIcon1.Text = BuildToolTrayCounterString();
        }

        /// <summary>
        /// Handles the ItemClicked event of the toolTrayMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ToolStripItemClickedEventArgs"/> instance containing the event data.</param>
        private void toolTrayMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                #region Edit Filters

                // Only Edit Filters is handled here; the other tray items have their own Click
                // handlers. The window is restored and put back in the taskbar before the dialog
                // it owns opens.
                if (e.ClickedItem == toolStripEditFilters)
                {
                    WindowState = FormWindowState.Normal;
                    ShowInTaskbar = true;
                    MainForm main = new MainForm(this);
                    main.EmailAccountID = Settings.Default.LastUsedEmailAccount;
                    if (DialogResult.OK == main.ShowDialog(this))
                    {
                        Settings.Default.LastUsedEmailAccount = main.EmailAccountID;
                        //Load the combo boxes
                        LoadAccountsComboBox(Settings.Default.LastUsedEmailAccount);
                    }
                } 

                #endregion
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the deleteAccountToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void deleteAccountToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (cboAccounts.SelectedItem != null)
                {
                    ComboBoxItem selectedItem = (ComboBoxItem)cboAccounts.SelectedItem;
                    // -1 is the add-account entry, which has no row to delete, so the user is
                    // asked to pick a real account.
                    int emailAccountID = int.Parse(selectedItem.ItemValue.ToString());
                    if (emailAccountID == -1)
                    {
                        MessageBoxShow("Please select an email account to delete", "Delete Account", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    string emailAccount = selectedItem.ItemDisplay;
                    if (MessageBoxShow(string.Format("Are you sure you want to delete the email account: {0}?", emailAccount), "Delete Account", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        //Delete the account
                        DeleteEmailAccount(emailAccountID);
                        // After the deletion no account is the last used one, and both lists
                        // reload with nothing selected.
                        Settings.Default.LastUsedEmailAccount = -1;
                        LoadAccountsComboBox(-1);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Deletes the email account.
        /// </summary>
        /// <param name="emailAccountID">The email account ID.</param>
        internal void DeleteEmailAccount(int emailAccountID)
        {
            // An ID with no row is ignored. Otherwise the row is marked deleted, ProcessEmail is
            // told to drop the account, and the data is saved with the true flag.
            EmailAccountsRow row = Program.EmailData.EmailAccounts.FindByID(emailAccountID);
            if (row != null)
            {
                row.Delete();
                processEmail.DeleteEmailAccount(emailAccountID);
                Program.SaveData(true);
            }
        }
        /// <summary>
        /// Handles the Click event of the editAccountsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void editAccountsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Without an e-mail plug-in the wizard can't work with any server type, so a
                // notice is shown and nothing else happens.
                if (!EmailDirector.PlugInInstalled())
                {
                    MessageBox.Show(ListenerResources.NoEmailPlugin);
                    return;
                }

                // The wizard opens on the last used account. When that row exists, all of its
                // fields are copied into the wizard. Otherwise the wizard starts empty, and OK
                // adds a new row.
                EmailWizard emailWizard = new EmailWizard(ApplicationTypeEnum.Server);
                emailWizard.EmailAccountID = Settings.Default.LastUsedEmailAccount;
                EmailAccountsRow row = Program.EmailData.EmailAccounts.FindByID(Settings.Default.LastUsedEmailAccount);
                if (row != null)
                {
                    emailWizard.EmailAccountID = Settings.Default.LastUsedEmailAccount;
                    emailWizard.EmailSettings.Name = row.EmailAccountName;
                    emailWizard.EmailSettings.EmailAddress = row.EmailAddress;
                    // The row stores a single server type string, and it is passed as both the ID
                    // and the description.
                    emailWizard.EmailSettings.EmailServerType = new ServerType(row.EmailServerType, row.EmailServerType);
                    emailWizard.EmailSettings.Password = row.EmailPassword;
                    emailWizard.EmailSettings.ServerIncomingAddress = row.EmailIncomingServerAddress;
                    emailWizard.EmailSettings.ServerIncomingPort = row.EmailIncomingServerPort;
                    emailWizard.EmailSettings.ServerOutgoingAddress = row.EmailOutgoingServerAddress;
                    emailWizard.EmailSettings.ServerOutgoingPort = row.EmailOutgoingServerPort;
                    emailWizard.EmailSettings.UserID = row.EmailUserName;
                    emailWizard.EmailSettings.UseSSL = row.EmailServerUseSSL;
                    emailWizard.EmailSettings.EmailRetrievalNumberOfDaysBack = row.EmailRetrievalNumberOfDaysBack;

                    emailWizard.EmailSettings.OutgoingUserID = row.EmailServerOutgoingUserName;
                    emailWizard.EmailSettings.OutgoingPassword = row.EmailServerOutgoingPassword;
                    emailWizard.EmailSettings.OutgoingUseSSL = row.EmailServerOutgoingUserSSL;

                    // The read status is stored as the enum's name and parsed back here; saving
                    // writes it again with ToString. A name that doesn't parse throws, and the
                    // catch skips the dialog.
                    emailWizard.EmailSettings.EmailReadStatus = (EmailExtensionBase.EmailReadStatusType)Enum.Parse(typeof(EmailExtensionBase.EmailReadStatusType), row.EmailReadStatus);
                }
                
                emailWizard.AllowAdvancedSettings = true;

                DialogResult result = emailWizard.ShowDialog(this);
                // A No result from the wizard is a request to delete the account shown, and a
                // confirmation is asked first.
                if (result == DialogResult.No)
                {
                    //Delete the account
                    if (MessageBoxShow(string.Format("Are you sure you want to delete the email account: {0}?", emailWizard.EmailSettings.Name), "Delete Account", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DeleteEmailAccount(emailWizard.EmailAccountID);
                        LoadAccountsComboBox(-1);
                    }
                }
                else if (result == DialogResult.OK)
                {
                    // On OK the existing row is updated in place, or a new row is filled in and
                    // then added to the table.
                    Settings.Default.LastUsedEmailAccount = emailWizard.EmailAccountID;
                    if (row == null)
                    {
                        row = Program.EmailData.EmailAccounts.NewEmailAccountsRow();
                    }

                    row.EmailAccountName = emailWizard.EmailSettings.Name;
                    row.EmailAddress = emailWizard.EmailSettings.EmailAddress;
                    row.EmailServerType = emailWizard.EmailSettings.EmailServerType.ServerID;
                    row.EmailPassword = emailWizard.EmailSettings.Password;
                    row.EmailIncomingServerAddress = emailWizard.EmailSettings.ServerIncomingAddress;
                    row.EmailIncomingServerPort = emailWizard.EmailSettings.ServerIncomingPort;
                    row.EmailOutgoingServerAddress = emailWizard.EmailSettings.ServerOutgoingAddress;
                    row.EmailOutgoingServerPort = emailWizard.EmailSettings.ServerOutgoingPort;
                    row.EmailUserName = emailWizard.EmailSettings.UserID;
                    row.EmailServerUseSSL = emailWizard.EmailSettings.UseSSL;
                    row.EmailRetrievalNumberOfDaysBack = emailWizard.EmailSettings.EmailRetrievalNumberOfDaysBack;

                    row.EmailServerOutgoingUserName = emailWizard.EmailSettings.OutgoingUserID;
                    row.EmailServerOutgoingPassword = emailWizard.EmailSettings.OutgoingPassword;
                    row.EmailServerOutgoingUserSSL = emailWizard.EmailSettings.OutgoingUseSSL;
                    row.EmailReadStatus = emailWizard.EmailSettings.EmailReadStatus.ToString();

                    // A row from NewEmailAccountsRow stays Detached until it is added. Rows that
                    // already exist are in the table, so only new rows are added here.
                    if (row.RowState == DataRowState.Detached)
                    {
                        Program.EmailData.EmailAccounts.Rows.Add(row);
                    }

                    EmailPrinterApp.Program.SaveData();
                    // The selection follows the saved row's own ID, which also covers a row that
                    // was new when the wizard opened.
                    Settings.Default.LastUsedEmailAccount = row.ID;
                    LoadAccountsComboBox(row.ID);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboAccounts control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cboAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any change of account clears the counters and hides Reset Read until the new
                // account's server type has been checked.
                ResetCounters();
                this.cmdResetRead.Visible = false;
                // Index 0 is the add-account entry. Outside Monitor_Load it opens the wizard, and
                // on OK it adds, saves and selects the new account. Cancelling leaves index 0
                // selected.
                if (cboAccounts.SelectedIndex == 0)
                {
                    if (!_initialLoad)
                    {

                        if (!EmailDirector.PlugInInstalled())
                        {
                            MessageBox.Show(ListenerResources.NoEmailPlugin);
                            return;
                        }

                        //Add Emailaccount
                        EmailWizard emailWizard = new EmailWizard(ApplicationTypeEnum.Server);
                        if (DialogResult.OK == emailWizard.ShowDialog(this))
                        {
                            EmailAccountsRow row = Program.EmailData.EmailAccounts.NewEmailAccountsRow();
                            row.EmailAccountName = emailWizard.EmailSettings.Name;
                            row.EmailAddress = emailWizard.EmailSettings.EmailAddress;
                            row.EmailServerType = emailWizard.EmailSettings.EmailServerType.ServerID;
                            row.EmailPassword = emailWizard.EmailSettings.Password;
                            row.EmailIncomingServerAddress = emailWizard.EmailSettings.ServerIncomingAddress;
                            row.EmailIncomingServerPort = emailWizard.EmailSettings.ServerIncomingPort;
                            row.EmailOutgoingServerAddress = emailWizard.EmailSettings.ServerOutgoingAddress;
                            row.EmailOutgoingServerPort = emailWizard.EmailSettings.ServerOutgoingPort;
                            row.EmailUserName = emailWizard.EmailSettings.UserID;
                            row.EmailServerUseSSL = emailWizard.EmailSettings.UseSSL;
                            row.EmailServerOutgoingUserName = emailWizard.EmailSettings.OutgoingUserID;
                            row.EmailServerOutgoingPassword = emailWizard.EmailSettings.OutgoingPassword;
                            row.EmailServerOutgoingUserSSL = emailWizard.EmailSettings.OutgoingUseSSL;
                            row.EmailRetrievalNumberOfDaysBack = emailWizard.EmailSettings.EmailRetrievalNumberOfDaysBack;
                            row.EmailReadStatus = emailWizard.EmailSettings.EmailReadStatus.ToString();
                            // The row's ID is read once the row is in the table and is then used
                            // both as the last used account and for the selection.
                            Program.EmailData.EmailAccounts.Rows.Add(row);
                            int newEmailAccountID = row.ID;

                            EmailPrinterApp.Program.SaveData();
                            Settings.Default.LastUsedEmailAccount = newEmailAccountID;
                            LoadAccountsComboBox(newEmailAccountID);
                        }
                    }
                }
                else
                {
                    // Any other index makes its item's value the last used account, which Start,
                    // the properties windows and the support request read.
                    Settings.Default.LastUsedEmailAccount = int.Parse(((ComboBoxItem)cboAccounts.SelectedItem).ItemValue.ToString());
                    EmailAccountsRow row = Program.EmailData.EmailAccounts.FindByID(Settings.Default.LastUsedEmailAccount);
                    if (row != null)
                    {

                        //Check to see if POP or IMAP
                        if (string.Compare(row.EmailServerType, "POP", true) == 0 || string.Compare(row.EmailServerType, "IMAP", true) == 0)
                        {
                            this.cmdResetRead.Visible = true;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the cmdResetRead control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdResetRead_Click(object sender, EventArgs e)
        {
            //Reset the emails read on the server
            int count = processEmail.ResetEmailsRead();
            // Shows the count that ResetEmailsRead returns, for example '3 messages reset'.
            MessageBoxShow(string.Format("{0} messages reset", count), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Handles the Click event of the cmdPause control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdPause_Click(object sender, EventArgs e)
        {
            // Pause marks the state Paused, so HandlingEmailNotification cancels further messages
            // while Start stays usable.
            SetupServiceControlButtons(ServiceCommandType.Pause);
        }

        /// <summary>
        /// Handles the Click event of the cmdStart control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdStart_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the trace window before a new run. This also creates the window if it
                // doesn't exist yet.
                TraceWindowObject.Clear();

                //Verify that the plug-in is installed for the current account and if we have filters
                ServerType serverType;
                // Checks that a plug-in exists for the last used account's server type. The server
                // type comes back through out so the warning can name it.
                if (!processEmail.EmailPlugInInstalled(Program.EmailData, Settings.Default.LastUsedEmailAccount, out serverType))
                {
                    MessageBoxShow(string.Format("{0} Email Provider Plug-in Not Found", serverType.ServerDescription), "Missing Plugin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                //Check to see if the filters are valid, if only warnings, continue, otherwise stop

                Hashtable errorMessages;
                if (!processEmail.ValidFilters(Program.EmailData, Settings.Default.LastUsedEmailAccount, out errorMessages))
                {
                    string responseMessage = "";
                    // Each entry adds its key, a line break, its value and a blank line. For
                    // example, one entry gives 'key', a line break, 'value' and two line breaks.
                    foreach (DictionaryEntry entry in errorMessages)
                    {
                        responseMessage += entry.Key.ToString() + Environment.NewLine;
                        responseMessage += entry.Value.ToString() + Environment.NewLine + Environment.NewLine;
                    }

                    // If ValidFilters fails but returns no entries, the run goes ahead. Any entry
                    // stops the run and shows the whole list.
                    if (responseMessage.Length > 0)
                    {
                        MessageBoxShow(responseMessage, "Error in Filters", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // -1 means no account is selected, so nothing starts.
                if (Settings.Default.LastUsedEmailAccount != -1)
                {
                    if (cbContinuousPoll.Checked)
                    {
                        int pollIntervalSeconds = 0;
                        // The interval is in whole seconds. The box starts at 15, and its KeyDown
                        // handler lets only digits and Backspace through, so 15 becomes a 15000 ms
                        // timer. Text that doesn't parse shows a warning, while 0 parses and
                        // starts nothing.
                        if (int.TryParse(txtPollInterval.Text, out pollIntervalSeconds))
                        {
                            if (pollIntervalSeconds > 0)
                            {
                                // The first check starts at once. timerPoll then ticks every
                                // interval and starts further checks through timerPoll_Tick.
                                timerPoll.Interval = pollIntervalSeconds * 1000;
                                SetupServiceControlButtons(ServiceCommandType.Start);
                                ResetCounters();
                                this.timerPoll.Enabled = true;
                                BackgroundWorker worker = CreateNewBackgroundEmailWorker();
                                worker.RunWorkerAsync();
                            }
                        }
                        else
                        {
                            MessageBoxShow("Please enter a valid Email Poll Interval", "Poll Interval", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }
                    else
                    {
                        // Without polling, one worker makes a single pass. Its Done status returns
                        // the controls to stopped and shows 'Done'.
                        SetupServiceControlButtons(ServiceCommandType.Start);
                        ResetCounters();
                        BackgroundWorker worker = CreateNewBackgroundEmailWorker();
                        worker.RunWorkerAsync();
                    }

                }
                else
                {
                    MessageBoxShow("Please select an Email Account", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the cmdStop control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdStop_Click(object sender, EventArgs e)
        {
            try
            {
                // ProcessEmail is told about the user's cancel first, then each worker is asked to
                // cancel. A single worker's failure is ignored so the rest are still reached, and
                // the controls return to stopped at the end.
                processEmail.CancelEmailProcessing(EmailCancelReasonType.UserCancel);
                foreach (BackgroundWorker worker in backgroundEmailWorkerList)
                {
                    try
                    {
                        worker.CancelAsync();
                    }
                    catch
                    {
                    }
                }
                SetupServiceControlButtons(ServiceCommandType.Stop);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the cmdExpandCollapse control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdExpandCollapse_Click(object sender, EventArgs e)
        {
            ToggleCollapseExpandState();
        }

        /// <summary>
        /// Handles the Load event of the Monitor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Monitor_Load(object sender, EventArgs e)
        {
            try
            {
                // The order matters. The account lists fill while _initialLoad is true,
                // ProcessEmail is created and wired before Initialize, and the menus and counters
                // are built. Only then is _initialLoad cleared, so later selection changes take
                // effect.
                _initialLoad = true;
                //Setup the menu to be checked
                this.Text = Application.ProductName;
                checkForUpdateAtStartupToolStripMenuItem.Checked = Settings.Default.CheckForUpdates;
                // The form starts expanded, so log lines and status text are shown from the first
                // run.
                WindowFormState = WindowFormStateType.Expanded;
                SetupExpandCollapseButton();

                //Load the accounts combo
                LoadAccountsComboBox(Settings.Default.LastUsedEmailAccount);
                this.Text = Application.ProductName;

                //Load Email Plugins
                processEmail = new ProcessEmail();
                // Every handler is attached before Initialize runs, so anything raised during
                // Initialize already reaches this form.
                processEmail.HandlingEmailNotification += new EventDelegates.EmailHandlingEvent(processEmail_HandlingEmailNotification);
                processEmail.CheckingEmailStatus += new EventDelegates.CheckingEmailStatusEvent(processEmail_CheckingEmailStatus);
                processEmail.FilterActionNotification += new EventDelegates.FilterActionNotificationEvent(processEmail_FilterActionNotification);
                processEmail.EmailMessageException += new EventDelegates.EmailMessageExceptionEvent(processEmail_EmailMessageException);
                processEmail.ProcessExceptionException += new EventDelegates.ProcessExceptionEvent(processEmail_ProcessExceptionException);
                processEmail.NoActionExtensionSubscribed += new EventDelegates.NoActionExtensionSubscribedEvent(processEmail_NoActionExtensionSubscribed);
                processEmail.ActionExtensionReply += new ActionExtensionReplyEvent(processEmail_ActionExtensionReply);
                processEmail.EmailWarning += new EmailWarningHandler(processEmail_Warning);
                processEmail.EmailIncomingTrace += new EmailTraceHandler(processEmail_EmailIncomingTrace);
                processEmail.EmailOutgoingTrace += new EmailTraceHandler(processEmail_EmailOutgoingTrace);
                processEmail.Logging += new LoggingHandler(processEmail_Logging);
                processEmail.EmailExtension_EmailRead += new EmailExtension_EmailReadHandler(processEmail_EmailExtension_EmailRead);
                processEmail.ExtensionLoaded += new ExtensionLoadedHandler(processEmail_ExtensionLoaded);
                processEmail.UpdateProgressBarValueEvent += new UpdateProgressBarValueEventHandler(processEmail_UpdateProgressBarValueEvent);
                processEmail.UpdateStatusTextEvent += new UpdateStatusTextEventHandler(processEmail_UpdateStatusTextEvent);
                processEmail.GetServerStatsEvent += new GetServerStatsEventHandler(processEmail_GetServerStatsEvent);

                processEmail.LicenseComponentInitiatedEvent += new LicenseComponentInitiatedEventHandler(processEmail_LicenseComponentInitiatedEvent);

                // the accounts saved emails are sent for
                processEmail.PersistData = Program.EmailData;
                // Initialize gets the product name. PropertiesWindows and FileTransferHandlerExist
                // are read after this call.
                processEmail.Initialize(Application.ProductName);
                // The licence state found at start, for the plug-ins' licence column and the
                // exit survey.
                processEmail.LicenseComponentInitiated(this, new Licensing(Program.LicenseState) { ComponentID = FileTransferComponentID });

                //Setup the extension properties menu
                LoadExtensionMenuItems();

                //Load counter controls
                LoadCounterControls();

                // A 4-pixel tab stop lines up the 'label, tab, subject' lines that AddLogItem
                // writes.
                emailLog.SelectionTabs = new int[] { 4 };

                // From here on, selecting index 0 in cboAccounts opens the add-account wizard, and
                // a tray selection is copied to cboAccounts.
                _initialLoad = false;

                //Reset the account to -1 if there arent any
                if (Program.EmailData.EmailAccounts.Rows.Count == 0)
                {
                    // With no rows, the last used ID is cleared so it can't point at an account
                    // that no longer exists.
                    Settings.Default.LastUsedEmailAccount = -1;
                }
                //Check to see if the File Transfer Extension is loaded, if so, if there are no settings then suggest
                //running the first time wizard
                if (cboAccounts.Items.Count == 1 && processEmail.FileTransferHandlerExist)
                {
                    if (MessageBoxShow("The File Transfer Extension was detected, would you like to use the Setup Wizard?", "File Transfer Extension Detected", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        //Run the wizard
                        FirstTimeWizard firstTimeWizard = new FirstTimeWizard(processEmail);
                        if (firstTimeWizard.ShowDialog(this) == DialogResult.OK)
                        {
                            LoadAccountsComboBox(Settings.Default.LastUsedEmailAccount);
                        }
                    }
                    else
                    {
                        cboAccounts.SelectedIndex = 0;
                    }
                }
                else if (cboAccounts.Items.Count == 1)
                {
                    cboAccounts.SelectedIndex = 0;
                }

                // The startup check leaves _showMessageIfUpdateNotAvailable false, so a dialog
                // appears only when something newer exists.
                if (checkForUpdateAtStartupToolStripMenuItem.Checked)
                {
                    CheckForUpdate();
                }
                // Hooked last, so errors logged while the form loads are not mailed.
                Logger.LoggerWriteEvent += new Logger.LoggerWriteEventHandler(Logger_LoggerWriteEvent);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the LicenseComponentInitiatedEvent event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="licensing">Licensing.</param>
        private void processEmail_LicenseComponentInitiatedEvent(object source, Licensing licensing)
        {
            // Keeps the latest licensing object that ProcessEmail reports.
            this.licensing = licensing;
        }

        /// <summary>
        /// Handles the LoggerWriteEvent event of the Logger control.
        /// </summary>
        /// <param name="logEntry">The log entry.</param>
        private void Logger_LoggerWriteEvent(LogEntry logEntry)
        {
            // sending records whether this call set the guard, so only the call that set it clears
            // it in finally. Nested calls leave the guard as it is.
            bool sending = false;
            try
            {
                // An error logged while the exception e-mail is being sent would start another one.
                if (Settings.Default.EnableExceptionEmails && !_sendingExceptionEmail)
                {
                    // Only Error and Critical entries are mailed, and only while exception mails
                    // are turned on and no other mail is being sent.
                    if (logEntry.Severity == TraceEventType.Error || logEntry.Severity == TraceEventType.Critical)
                    {
                        _sendingExceptionEmail = sending = true;
                        string response = "";
                        TorraTiaMailMessage exceptionMessage = new TorraTiaMailMessage();
                        exceptionMessage.AddTo(Settings.Default.ExceptionEmailAddress, Settings.Default.ExceptionEmailAddress);
                        exceptionMessage.Subject = Application.ProductName + " Exception";
                        exceptionMessage.Body = logEntry.Message + Environment.NewLine;
                        exceptionMessage.Priority = System.Net.Mail.MailPriority.High;

                        // Attaches every *Exception.log and *Trace.log file from the log folder
                        // under ApplicationData. A missing folder throws into the empty catch, and
                        // no mail is sent.
                        string directory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TorraTia.com";
                        List<string> exceptionFiles = new List<string>();

                        foreach (string file in Directory.GetFiles(directory, "*Exception.log"))
                        {
                            exceptionFiles.Add(file);
                        }

                        foreach (string file in Directory.GetFiles(directory, "*Trace.log"))
                        {
                            exceptionFiles.Add(file);
                        }

                        foreach (string file in exceptionFiles)
                        {
                            exceptionMessage.AddFileAttachment(file);
                        }

                        // The mail goes out through the last used account's outgoing server. With
                        // no such account nothing is sent. Errors are swallowed, because logging
                        // them would raise this event again.
                        EmailAccountsRow row = Program.EmailData.EmailAccounts.FindByID(Settings.Default.LastUsedEmailAccount);
                        if (row != null)
                        {
                            processEmail.SaveEmailToDisk(row.EmailAddress, row.EmailOutgoingServerAddress, row.EmailOutgoingServerPort, row.EmailServerOutgoingUserSSL, row.EmailServerOutgoingUserName, row.EmailServerOutgoingPassword, exceptionMessage, out response);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (sending)
                {
                    _sendingExceptionEmail = false;
                }
            }
        }

        /// <summary>
        /// Handles the GetServerStatsEvent event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        private StatsData processEmail_GetServerStatsEvent(object source)
        {
            // Reports each counter's description and number in panel order, the 'Emails Read'
            // count (0 if the text doesn't parse), _totalExceptions, and the log folder path.
            List<KeyValuePair<string, int>> counterList = new List<KeyValuePair<string, int>>();
            StatsData stats = new StatsData();

            //Add the action counters
            foreach (ActionCounter item in this.panelStatus.Controls)
            {
                counterList.Add(new KeyValuePair<string, int>(item.ActionDescription, item.ActionCounterNumber));
            }

            stats.ActionCounterDataList = counterList;

            int emailsRead = 0;
            int.TryParse(this.toolStripEmailsReadCounter.Text, out emailsRead);
            stats.LogPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TorraTia.com";
            stats.NumberOfEmails = emailsRead;
            stats.NumberOfErrors = _totalExceptions;

            return stats;
        }

        /// <summary>
        /// Handles the UpdateStatusTextEvent event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="message">The message.</param>
        private void processEmail_UpdateStatusTextEvent(object source, string message)
        {
            // The text shows only while the form is expanded. UpdateToolStripStatus moves the
            // update to the UI thread when needed.
            UpdateToolStripStatus(message);
        }

        /// <summary>
        /// Handles the UpdateProgressBarValueEvent event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="progressValue">The progress value.</param>
        /// <param name="progressTotal">The progress total.</param>
        private void processEmail_UpdateProgressBarValueEvent(object source, int progressValue, int progressTotal)
        {
            try
            {
                // Sets the tool strip bar's maximum and value together. A value above the total
                // throws, and the catch logs it.
                SetToolStripProgressBarValue(progressValue, progressTotal);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void updateCheckerClient_NewVersionAvailableEvent(object sender, com.torratia.appupdaterclient.com.torratia.updateservice.NewVersionAvailableCompletedEventArgs e)
        {
            try
            {
                // Plug-in updates are checked whatever the update service returned, so the dialog
                // can list plug-ins even when the application check failed.
                List<PlugInAttribute> updatedPlugins = processEmail.CheckForPluginUpdates();
                UpdatesAvailable updatesAvailable = new UpdatesAvailable();
                updatesAvailable.newPlugins = updatedPlugins;
                // A service error is shown as the version text, with no application update
                // offered.
                if (e.Error != null)
                {
                    updatesAvailable.ApplicationUpdateAvailable = false;
                    updatesAvailable.VersionDisplay = e.Error.Message;
                }
                else
                {
                    // The placeholders are swapped in the format: {1} is the new version and comes
                    // first, and {0} is the running assembly's version.
                    string message = string.Format("An updated version is available: {1}. Your version is {0}.", Assembly.GetExecutingAssembly().GetName().Version.ToString(), e.newVersion);
                    // A cancelled call leaves the dialog's defaults and takes neither branch.
                    if (!e.Cancelled)
                    {
                        bool result = e.Result;

                        if (result)
                        {
                            updatesAvailable.ApplicationUpdateAvailable = true;
                            updatesAvailable.VersionDisplay = message;

                        }
                        else
                        {
                            updatesAvailable.ApplicationUpdateAvailable = false;
                            updatesAvailable.VersionDisplay = "There is no Application update available at this time.";
                        }
                    }
                }

                bool showMessageBox = false;

                // The dialog opens after a manual check whatever the result. At startup it opens
                // only when the application or at least one plug-in has an update.
                if (!_showMessageIfUpdateNotAvailable)
                {
                    if (updatesAvailable.ApplicationUpdateAvailable || updatedPlugins.Count > 0)
                    {
                        showMessageBox = true;
                    }
                }
                else
                {
                    showMessageBox = true;
                }

                if (showMessageBox)
                {
                    if (updatesAvailable.ShowDialog(this) == DialogResult.OK)
                    {
                        //Get Application update
                        if (updatesAvailable.ApplicationUpdateAvailable)
                        {
                            // Downloads and starts the installer only when the dialog was
                            // confirmed and an application update was found.
                            GetUpdate(e.updatePath);
                        }
                        //Get the plug-in files
                        List<PlugInAttribute> plugins = new List<PlugInAttribute>();

                        // Plug-ins are de-duplicated by Assembly, and the first entry of each is
                        // kept. For example, entries A, B, A give downloads for A and B.
                        foreach (PlugInAttribute plugin in updatedPlugins)
                        {
                            bool alreadyListed = false;
                            foreach (PlugInAttribute item in plugins)
                            {
                                if (plugin.Assembly == item.Assembly)
                                {
                                    alreadyListed = true;
                                    break;
                                }
                            }
                            if (!alreadyListed)
                            {
                                plugins.Add(plugin);
                            }
                        }
                        GetPluginUpdates(plugins);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Gets the plugin updates.
        /// </summary>
        /// <param name="plugIns">The plugins.</param>
        private void GetPluginUpdates(List<PlugInAttribute> plugIns)
        {
            bool restartRequired = false;
            foreach (PlugInAttribute plugInAttribute in plugIns)
            {
                try
                {
                    // Each plug-in downloads to its own temporary .eftp file through a modal
                    // Downloader dialog, one at a time.
                    string file = ZipHelper.GetTempFileName(".eftp");
                    Downloader downloader = new Downloader();
                    downloader.ProductName = Application.ProductName;
                    downloader.StartDownload(plugInAttribute.UpdatePath, file);
                    DialogResult result = downloader.ShowDialog(this);
                    switch (result)
                    {
                        // Abort means the download failed. Its exception is logged, and the loop
                        // moves on to the next plug-in.
                        case DialogResult.Abort:
                            Logger.Write(downloader.DownloaderException.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                            break;
                        case DialogResult.OK:
                            {
                                string errorMessage = "";
                                bool pendingRestart = false;
                                // On OK the file is installed. Any single install that needs a
                                // restart sets restartRequired, and the others can't clear it.
                                if (!PlugInHelper.InstallPlugin(file, Application.ProductName, out pendingRestart, out errorMessage))
                                {
                                    Logger.Write(errorMessage, Categories.EXTENSION_CATEGORY, 0, 0, TraceEventType.Error);
                                }
                                else
                                {
                                    if (pendingRestart)
                                    {
                                        restartRequired = pendingRestart;
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                }
            }

            //load the file transfer class if added
            processEmail.CheckForExtensions();

            // One restart notice is shown after all the plug-ins, rather than one per plug-in.
            if (restartRequired)
            {
                //Restart the app
                MessageBox.Show("Please re-start the application to complete installation.", "Application restart required", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Gets the update.
        /// </summary>
        /// <param name="updatePath">The update path.</param>
        private void GetUpdate(string updatePath)
        {
            try
            {
                // The installer is always saved as update.msi in the temp folder given by
                // ZipHelper.
                string file = Path.Combine(ZipHelper.GetTempPath(), "update.msi");
                Downloader downloader = new Downloader();
                downloader.ProductName = Application.ProductName;
                downloader.StartDownload(updatePath, file);
                DialogResult result = downloader.ShowDialog(this);
                switch (result)
                {
                    // On OK the installer is started, settings and data are saved, and
                    // Application.Exit closes the forms. That raises FormClosing with a reason
                    // other than the user's, so the full shutdown branch runs.
                    case DialogResult.OK:
                        //Run the msi
                        Process.Start(file);
                        Program.SaveSettings();
                        Program.SaveData();
                        Application.Exit();
                        break;
                    case DialogResult.Abort:
                        // Abort means the download failed, and nothing is started.
                        Logger.Write(downloader.DownloaderException.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Loads the extension menu items.
        /// </summary>
        private void LoadExtensionMenuItems()
        {
            try
            {
                // The menu is rebuilt from scratch each time, so repeated calls after
                // ExtensionLoaded don't add duplicate items. It is only made visible when at least
                // one properties window exists.
                this.propertiesToolStripMenuItem.DropDownItems.Clear();

                if (processEmail.PropertiesWindows.Count > 0)
                {
                    propertiesToolStripMenuItem.Visible = true;
                    foreach (PropertiesWindowBase window in processEmail.PropertiesWindows)
                    {
                        Type type = window.GetType();
                        // Each window's type must carry PlugInAttribute. Its Name is the menu text
                        // and the key that propertiesWindowMenuItem_Click matches on. A type
                        // without the attribute throws and stops the rebuild at that point.
                        string name = ((PlugInAttribute)type.GetCustomAttributes(typeof(PlugInAttribute), false)[0]).Name;
                        ToolStripMenuItem menuItem = new ToolStripMenuItem(name);
                        menuItem.Click += new EventHandler(propertiesWindowMenuItem_Click);
                        this.propertiesToolStripMenuItem.DropDownItems.Add(menuItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the ExtensionLoaded event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="plugInAttribute">The plug in attribute.</param>
        private void processEmail_ExtensionLoaded(object source, PlugInAttribute plugInAttribute)
        {
            // Rebuilds the Extension Properties menu whenever an extension is loaded.
            LoadExtensionMenuItems();
        }

        /// <summary>
        /// Handles the EmailExtension_EmailRead event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="emailID">The email ID.</param>
        /// <param name="numberOfEmails">The number of emails.</param>
        private void processEmail_EmailExtension_EmailRead(object source, int emailID, int numberOfEmails)
        {
            // For example, email 7 of 20 shows 'Checking Email...EmailID:7 Total:20'.
            UpdateToolStripStatus(string.Format("Checking Email...EmailID:{0} Total:{1}", emailID, numberOfEmails));
            Application.DoEvents();
        }

        /// <summary>
        /// Handles the Logging event of the processEmail control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="eventLogEntryType">Type of the event log entry.</param>
        /// <param name="eventData">The event data.</param>
        private void processEmail_Logging(object source, string message, string category, EventLogEntryType eventLogEntryType, byte[] eventData)
        {
            // Converts the event log entry type to a TraceEventType so ProcessEmail's messages go
            // through the same Logger as this form's.
            Logger.Write(message, category, 0, 0, LoggingHelper.ConvertToTraceEventType(eventLogEntryType));
        }

        /// <summary>
        /// Handles the Click event of the propertiesWindowMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void propertiesWindowMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The properties window is given the last used account, so an account has to exist
                // first.
                if (Settings.Default.LastUsedEmailAccount == -1)
                {
                    MessageBoxShow("Please add an email account", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                ToolStripMenuItem senderMenuItem = (ToolStripMenuItem)sender;
                foreach (PropertiesWindowBase window in processEmail.PropertiesWindows)
                {
                    Type type = window.GetType();
                    string name = ((PlugInAttribute)type.GetCustomAttributes(typeof(PlugInAttribute), false)[0]).Name;
                    // The clicked item is found by comparing its text with each window's
                    // PlugInAttribute name. If two plug-ins share a name, the first one in the
                    // list opens.
                    if (senderMenuItem.Text == name)
                    {
                        // The same window object from PropertiesWindows is set up as a plain modal
                        // dialog and reused on every click.
                        PropertiesWindowBase propertiesWindow = window;
                        propertiesWindow.EmailData = Program.EmailData;
                        propertiesWindow.StartPosition = FormStartPosition.CenterParent;
                        propertiesWindow.MaximizeBox = false;
                        propertiesWindow.MinimizeBox = false;
                        propertiesWindow.ShowInTaskbar = false;
                        propertiesWindow.TopMost = false;
                        propertiesWindow.ShowIcon = false;
                        propertiesWindow.Text = name;
                        propertiesWindow.SelectedEmailAccountID = Settings.Default.LastUsedEmailAccount;
                        if (propertiesWindow.ShowDialog(this) == DialogResult.OK)
                        {
                            // On OK the account chosen in the window becomes the last used one,
                            // and the lists reload with it selected.
                            Settings.Default.LastUsedEmailAccount = propertiesWindow.SelectedEmailAccountID;
                            //Load the combo boxes
                            LoadAccountsComboBox(Settings.Default.LastUsedEmailAccount);
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the txtPollInterval control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void txtPollInterval_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only top-row digits, keypad digits and Backspace get through. Every other key,
                // including Delete and the arrow keys, is suppressed.
                if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) || e.KeyCode == Keys.Back)
                {
                }
                else
                {
                    e.SuppressKeyPress = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the cbContinuousPoll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbContinuousPoll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                CheckBox cbPolling = (CheckBox)sender;
                // The interval box is shown only while polling is checked. Its text is kept while
                // it is hidden.
                if (cbPolling.Checked)
                {
                    txtPollInterval.Visible = true;
                }
                else
                {
                    txtPollInterval.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the Tick event of the timerPoll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void timerPoll_Tick(object sender, EventArgs e)
        {
            try
            {
                // Restarts the first listed worker that isn't busy and returns, so a tick starts
                // at most one check. If every worker is busy, a new one is added while fewer than
                // MAXEMAILWORKERTHREADS exist. For example, with five busy workers the tick starts
                // nothing.
                foreach (BackgroundWorker worker in backgroundEmailWorkerList)
                {
                    try
                    {
                        if (worker == null)
                        {
                            backgroundEmailWorkerList.Remove(worker);
                            continue;
                        }
                        if (!worker.IsBusy)
                        {
                            worker.RunWorkerAsync();
                            return;
                        }
                    }
                    catch
                    {
                    }
                }

                //Still here, check to see if we have too many threads, if not, create a new one and run it
                if (backgroundEmailWorkerList.Count < MAXEMAILWORKERTHREADS)
                {
                    BackgroundWorker worker = CreateNewBackgroundEmailWorker();
                    worker.RunWorkerAsync();
                }

            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the DoWork event of the backgroundProcessEmail control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void backgroundProcessEmail_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on a thread-pool thread. The progress and status helpers it calls move to
                // the UI thread themselves.
                BackgroundWorker worker = (BackgroundWorker)sender;

                IncrementProgressBarValue(0);
                UpdateToolStripStatus("Checking Email...");

                string errorMessage = "";

                // CheckEmail works on the shared Program.EmailData, passed by ref, for the last
                // used account. A false result, or true with a non-empty errorMessage, is stored
                // in Result, logged as a warning and followed by a cancel request on the worker.
                if (!processEmail.CheckEmail(ref Program.EmailData, Settings.Default.LastUsedEmailAccount, false, false, out errorMessage))
                {
                    e.Result = errorMessage;
                    Logger.Write(errorMessage, Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Warning);
                    worker.CancelAsync();
                }
                else
                {
                    if (errorMessage.Length > 0)
                    {
                        e.Result = errorMessage;
                        Logger.Write(errorMessage, Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Warning);
                        worker.CancelAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private BackgroundWorker CreateNewBackgroundEmailWorker()
        {
            // Each worker gets the same handlers as the designer's backgroundProcessEmail, plus a
            // Disposed handler that takes it out of the list. It is added to
            // backgroundEmailWorkerList before it is returned, and its creation is reported to the
            // trace with the new total.
            BackgroundWorker backgroundEmailWorker = new BackgroundWorker();

            try
            {
                backgroundEmailWorker.WorkerReportsProgress = true;
                backgroundEmailWorker.WorkerSupportsCancellation = true;
                backgroundEmailWorker.DoWork += new DoWorkEventHandler(backgroundProcessEmail_DoWork);
                backgroundEmailWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundProcessEmail_RunWorkerCompleted);
                backgroundEmailWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundProcessEmail_ProgressChanged);
                backgroundEmailWorker.Disposed += new EventHandler(backgroundEmailWorker_Disposed);
                this.backgroundEmailWorkerList.Add(backgroundEmailWorker);
                processEmail_Warning(this, string.Format("Email Background Worker Created-Total:{0}", backgroundEmailWorkerList.Count.ToString()), "");
                return backgroundEmailWorker;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                // On failure the worker is still returned, so the caller's RunWorkerAsync runs
                // even if some handlers or the list entry are missing.
                return backgroundEmailWorker;
            }
        }

        private void backgroundEmailWorker_Disposed(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    // RunWorkerCompleted disposes every finished worker, so the worker leaves the
                    // list here. The trace then shows the remaining total.
                    this.backgroundEmailWorker = (BackgroundWorker)sender;
                    this.backgroundEmailWorkerList.Remove(this.backgroundEmailWorker);
                    processEmail_Warning(this, string.Format("Email Background Worker Disposed-Total:{0}", backgroundEmailWorkerList.Count.ToString()), "");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the ProgressChanged event of the backgroundProcessEmail control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
        private void backgroundProcessEmail_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the backgroundProcessEmail control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void backgroundProcessEmail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                BackgroundWorker worker = (BackgroundWorker)sender;

                // A cancelled run shows 'Checking Email Canceled.' and logs any error. A normal
                // finish clears the status text.
                if (e.Cancelled)
                {
                    processEmail_Warning(this, "email worker thread canceling", "");
                    UpdateToolStripStatus("Checking Email Canceled.");
                    if (e.Error != null)
                    {
                        Exception ex = e.Error;
                        Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                    }

                    worker.CancelAsync();
                }
                else
                {
                    UpdateToolStripStatus("");
                }

                // Disposing the worker fires backgroundEmailWorker_Disposed, which takes it out of
                // backgroundEmailWorkerList. Every run therefore ends with its worker removed from
                // the list.
                worker.Dispose();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        #region Control Updates

        /// <summary>
        /// Sets the label control thread safe.
        /// </summary>
        /// <param name="labelControl">The label control.</param>
        /// <param name="text">The text.</param>
        private void SetLabelControl(Label labelControl, string text)
        {
            try
            {
                // The same pattern is used by all the Set helpers: from another thread the call
                // runs itself again through Invoke on the UI thread and waits; on the UI thread it
                // sets the property directly.
                if (labelControl.InvokeRequired)
                {
                    SetLabelControlCallback callback = new SetLabelControlCallback(SetLabelControl);
                    Invoke(callback, new object[] { labelControl, text });
                }
                else
                {
                    labelControl.Text = text;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Gets the label control text.
        /// </summary>
        /// <param name="labelControl">The label control.</param>
        /// <returns></returns>
        private string GetLabelControlText(Label labelControl)
        {
            try
            {
                if (labelControl.InvokeRequired)
                {
                    GetLabelControlCallback callback = new GetLabelControlCallback(GetLabelControlText);
                    // EndInvoke(BeginInvoke(...)) waits for the UI thread and returns its result
                    // as an object, which is then turned back into text.
                    return EndInvoke(BeginInvoke(callback, new object[] { labelControl })).ToString();
                }
                else
                {
                    return labelControl.Text;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                return "";
            }
        }

        /// <summary>
        /// Gets the check box control checked.
        /// </summary>
        /// <param name="checkBox">The check box.</param>
        /// <returns></returns>
        private bool GetCheckBoxControlChecked(CheckBox checkBox)
        {
            try
            {
                if (checkBox.InvokeRequired)
                {
                    GetCheckBoxCheckedCallback callback = new GetCheckBoxCheckedCallback(GetCheckBoxControlChecked);
                    // The boxed bool comes back through ToString and bool.Parse. Any failure
                    // returns false.
                    return bool.Parse(EndInvoke(BeginInvoke(callback, new object[] { checkBox })).ToString());
                }
                else
                {
                    return checkBox.Checked;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                return false;
            }
        }

        /// <summary>
        /// Sets the control visible thread safe.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        private void SetControlVisible(Control control, bool visible)
        {
            try
            {
                // From a worker thread the change runs on the UI thread through Invoke.
                if (control.InvokeRequired)
                {
                    SetControlVisibleCallback callback = new SetControlVisibleCallback(SetControlVisible);
                    Invoke(callback, new object[] { control, visible });
                }
                else
                {
                    control.Visible = visible;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Sets the control enabled.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void SetControlEnabled(Control control, bool enable)
        {
            try
            {
                // From a worker thread the change runs on the UI thread through Invoke.
                if (control.InvokeRequired)
                {
                    SetControlEnabledCallback callback = new SetControlEnabledCallback(SetControlEnabled);
                    Invoke(callback, new object[] { control, enable });
                }
                else
                {
                    control.Enabled = enable;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Sets the rich text box control.
        /// </summary>
        /// <param name="richTextBoxControl">The rich text box control.</param>
        /// <param name="emailLogItem">The email log item.</param>
        private void SetRichTextBoxControl(RichTextBox richTextBoxControl, EmailLogItem emailLogItem)
        {
            try
            {
                if (richTextBoxControl.InvokeRequired)
                {
                    SetRichTextControlCallback callback = new SetRichTextControlCallback(SetRichTextBoxControl);
                    Invoke(callback, new object[] { richTextBoxControl, emailLogItem });
                }
                else
                {
                    // Colour and font are set on the selection before AppendText, so the new line
                    // takes them. A new Font object is created on every call.
                    if (emailLogItem.MatchFound)
                    {
                        richTextBoxControl.SelectionColor = Color.Green;
                        richTextBoxControl.SelectionFont = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
                    }
                    else
                    {
                        richTextBoxControl.SelectionColor = Color.Red;
                        richTextBoxControl.SelectionFont = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
                    }
                    richTextBoxControl.AppendText(emailLogItem.Subject + Environment.NewLine);
                    // Focus and putting the caret at the end mean the next line's colour and font
                    // apply from the end of the text.
                    richTextBoxControl.Focus();
                    richTextBoxControl.SelectionStart = richTextBoxControl.Text.Length;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Sets the panel control.
        /// </summary>
        /// <param name="panelControl">The panel control.</param>
        /// <param name="emailLogItem">The email log item.</param>
        private void SetPanelControl(Panel panelControl, EmailLogItem emailLogItem)
        {
            try
            {
                if (panelControl.InvokeRequired)
                {
                    SetPanelControlCallback callback = new SetPanelControlCallback(SetPanelControl);
                    Invoke(callback, new object[] { panelControl, emailLogItem });
                }
                else
                {
                    // Stacks each item below the existing children by child count times the item's
                    // height, and scrolls the panel to that position before adding it.
                    emailLogItem.Top = panelControl.Controls.Count * emailLogItem.Height;
                    panelControl.AutoScrollPosition = new Point(0, emailLogItem.Top);
                    panelControl.Controls.Add(emailLogItem);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Numbers the of controls.
        /// </summary>
        /// <param name="parentControl">The parent control.</param>
        /// <param name="childControlToCount">The child control to count.</param>
        /// <returns></returns>
        private int NumberOfControls(Control parentControl, Control childControlToCount)
        {
            int count = 0;
            try
            {
                // Counts children whose exact runtime type equals the sample's type, so subclasses
                // are not counted. For example, a panel with three ActionCounter controls and one
                // Label, given an ActionCounter, returns 3.
                foreach (Control ctrl in parentControl.Controls)
                {
                    if (ctrl.GetType() == childControlToCount.GetType())
                    {
                        count = count + 1;
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                return count;
            }
        }

        /// <summary>
        /// Gets the control visible.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns></returns>
        private bool GetControlVisible(Control control)
        {
            try
            {
                if (control.InvokeRequired)
                {
                    GetControlVisibleCallback callback = new GetControlVisibleCallback(GetControlVisible);
                    // The boxed bool comes back through ToString and bool.Parse. Any failure
                    // returns false.
                    return bool.Parse(EndInvoke(BeginInvoke(callback, new object[] { control })).ToString());
                }
                else
                {
                    return control.Visible;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                return false;
            }
        }

        /// <summary>
        /// Sets the progress bar maximum.
        /// </summary>
        /// <param name="maxValue">The max value.</param>
        private void SetProgressBarMaximum(int maxValue)
        {
            try
            {
                if (emailProgressBar.InvokeRequired)
                {
                    SetIntCallback callback = new SetIntCallback(SetProgressBarMaximum);
                    // From a worker thread the call runs again on the UI thread.
                    Invoke(callback, new object[] { maxValue });
                }
                else
                {
                    this.emailProgressBar.Maximum = maxValue;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Sets the tool strip progress bar value.
        /// </summary>
        /// <param name="progressValue">The progress value.</param>
        /// <param name="progressTotal">The progress total.</param>
        private void SetToolStripProgressBarValue(int progressValue, int progressTotal)
        {
            try
            {
                // The thread check is made on emailProgressBar, which lives on the same UI thread
                // as the tool strip bar.
                if (emailProgressBar.InvokeRequired)
                {
                    SetProgressValue callback = new SetProgressValue(SetToolStripProgressBarValue);
                    Invoke(callback, new object[] { progressValue, progressTotal });
                }
                else
                {
                    // Maximum is set before Value, so a value above the old maximum is accepted.
                    // For example, Stop passes 0 and 0, which empties the bar.
                    this.toolStripProgressBar1.Maximum = progressTotal;
                    this.toolStripProgressBar1.Value = progressValue;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Increments the progress bar value.
        /// </summary>
        /// <param name="value">The value.</param>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                if (emailProgressBar.InvokeRequired)
                {
                    SetIntCallback callback = new SetIntCallback(IncrementProgressBarValue);
                    Invoke(callback, new object[] { value });
                }
                else
                {
                    // 0 means reset rather than add. Start, Stop and each worker's start pass 0,
                    // and each handled message passes 1.
                    if (value == 0)
                    {
                        this.emailProgressBar.Value = 0;
                        return;
                    }
                    if (value <= emailProgressBar.Maximum)
                    {
                        this.emailProgressBar.Value += value;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="message">The message.</param>
        public void LogError(string message)
        {
            // Writes the message as an Error in the exception category, which can also raise the
            // exception mail in Logger_LoggerWriteEvent.
            Logger.Write(message, Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
        }

        #endregion

        #endregion

        private void enableTraceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped the check mark by the time this runs, so Checked
            // holds the new state.
            if (enableTraceToolStripMenuItem.Checked)
            {
                TraceWindowObject.Show();
            }
            else
            {
                TraceWindowObject.Hide();
            }
        }

        private void runAsServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already set Checked, so the new state is passed on.
            RunAsService(this.runAsServiceToolStripMenuItem.Checked);
        }

        private void RunAsService(bool enabled)
        {
            // Only stores the choice in settings.
            Settings.Default.RunAsService = enabled;
        }

        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Brings the window back from the tray and shows it in the taskbar again.
            WindowState = FormWindowState.Normal;
            ShowInTaskbar = true;
        }

        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Application.Exit raises FormClosing with a reason other than the user's, so
                // Monitor_FormClosing saves, stops the workers and removes the tray icon.
                Application.Exit();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void toolStripAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!_initialLoad)
                {
                    // Copies the tray selection into cboAccounts, whose own handler does the work.
                    // The indexes match because both lists are filled in the same order.
                    cboAccounts.SelectedIndex = toolStripAccounts.SelectedIndex;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tray Start item reuses the button's handler, so every check on the way is the
            // same.
            cmdStart_Click(this, new EventArgs());
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tray Stop item reuses the button's handler.
            cmdStop_Click(this, new EventArgs());
        }

        private void cboAccounts_VisibleChanged(object sender, EventArgs e)
        {
            // Keeps the tray account list's visibility the same as the main list's.
            toolStripAccounts.Visible = cboAccounts.Visible;
        }

        private void cmdStart_EnabledChanged(object sender, EventArgs e)
        {
            // Keeps the tray Start item's enabled state the same as the button's, whichever code
            // changes the button.
            startToolStripMenuItem.Enabled = cmdStart.Enabled;
        }

        private void cmdStop_EnabledChanged(object sender, EventArgs e)
        {
            // Keeps the tray Stop item's enabled state the same as the button's, whichever code
            // changes the button.
            stopToolStripMenuItem.Enabled = cmdStop.Enabled;
        }

        private void propertiesToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                Properties properties = new Properties();

                // An empty log path gets a default filter.log in the common application data
                // folder before the dialog opens. The default is stored in settings even if the
                // dialog is cancelled.
                if (Settings.Default.FilterLogPath.Length == 0)
                {
                    Settings.Default.FilterLogPath = Path.Combine(Application.CommonAppDataPath, "filter.log");
                }
                properties.FilterLogPath = Settings.Default.FilterLogPath;
                properties.EnableFilterLogging = Settings.Default.EnableFilterLogging;
                properties.FilterLogRetentionDays = Settings.Default.FilterLogRetentionDays;
                properties.EnableExceptionEmails = Settings.Default.EnableExceptionEmails;
                properties.ExceptionEmailAddress = Settings.Default.ExceptionEmailAddress;

                if (properties.ShowDialog(this) == DialogResult.OK)
                {
                    Settings.Default.EnableFilterLogging = properties.EnableFilterLogging;
                    // Turning filter logging off clears the path and sets retention to 0, which
                    // FilterLogFileCleanup treats as keep every file.
                    if (properties.EnableFilterLogging)
                    {
                        Settings.Default.FilterLogPath = properties.FilterLogPath;
                        Settings.Default.FilterLogRetentionDays = properties.FilterLogRetentionDays;
                    }
                    else
                    {
                        Settings.Default.FilterLogPath = "";
                        Settings.Default.FilterLogRetentionDays = 0;
                    }

                    Settings.Default.EnableExceptionEmails = properties.EnableExceptionEmails;
                    // The address is kept only while exception mails are on. Otherwise it is
                    // stored as empty, and settings are saved at once.
                    Settings.Default.ExceptionEmailAddress = properties.EnableExceptionEmails ? properties.ExceptionEmailAddress : "";
                    Program.SaveSettings();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void extensionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog works on this form's ProcessEmail instance, and the form is repainted
                // afterwards.
                Extensions extensions = new Extensions(this.processEmail);
                extensions.ShowDialog(this);
                this.Refresh();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void resetSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a No answer stops the reset. A Yes clears every account and setting that
                // follows.
                if (MessageBoxShow("Are you sure you want to reset all the settings?", "Reset All Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                Settings.Default.LastUsedEmailAccount = -1;

                // Clears every table in EmailData. AcceptChanges then leaves no pending changes,
                // and the empty data is saved at once.
                Program.EmailData.Clear();
                Program.EmailData.AcceptChanges();
                Program.SaveData(true);

                bool showRestart = false;

                // Uninstalling the plug-ins is a separate choice. showRestart is true when
                // uninstalling needs a restart to finish.
                if (MessageBoxShow("Would you like to uninstall all of the plug-ins?", "Unintall Plugins", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string errorMessage = "";
                    if (!PlugInHelper.UnInstallAllPlugins(Application.ProductName, out showRestart, out errorMessage))
                    {
                        Logger.Write(string.Format("Uninstall All Plugins:{0}", errorMessage), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                        MessageBox.Show("Unable to Uninstall Plug-ins, please see exception log.", "Uninstall Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (showRestart)
                    {
                        MessageBox.Show("Please re-start application to complete uninstall of plug-ins.", "Uninstall Plug-in", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Plug-ins successfully uninstalled.", "Uninstall Plug-ins", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // When a restart is needed, the account lists are left as they are. Otherwise they
                // reload empty, and the same first-run choice as in Monitor_Load follows.
                if (!showRestart)
                {
                    LoadAccountsComboBox(Settings.Default.LastUsedEmailAccount);
                    if (processEmail.FileTransferHandlerExist)
                    {
                        if (MessageBoxShow("The File Transfer Extension was detected, would you like to use the Setup Wizard?", "File Transfer Extension Detected", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            //Run the wizard
                            FirstTimeWizard firstTimeWizard = new FirstTimeWizard(processEmail);
                            if (firstTimeWizard.ShowDialog(this) == DialogResult.OK)
                            {
                                LoadAccountsComboBox(Settings.Default.LastUsedEmailAccount);
                            }
                        }
                        else
                        {
                            cboAccounts.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        cboAccounts.SelectedIndex = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A manual check always shows the result dialog, even when no update exists.
            _showMessageIfUpdateNotAvailable = true;
            CheckForUpdate();
        }

        private void CheckForUpdate()
        {
            try
            {
                // A new client is made on each call, and the handler is attached before the
                // asynchronous request. The result arrives in
                // updateCheckerClient_NewVersionAvailableEvent.
                updateCheckerClient = new UpdateCheckerClient();
                updateCheckerClient.NewVersionAvailableEvent += new com.torratia.appupdaterclient.com.torratia.updateservice.NewVersionAvailableCompletedEventHandler(updateCheckerClient_NewVersionAvailableEvent);
                // Sends the application's ID and the running assembly's version, so the service
                // can compare versions.
                updateCheckerClient.NewVersionAvailableAsync(Program.ApplicationGUID, Assembly.GetExecutingAssembly().GetName().Version.ToString());
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void checkForUpdateAtStartupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // CheckOnClick has already toggled the item, and the setting follows it.
                Settings.Default.CheckForUpdates = checkForUpdateAtStartupToolStripMenuItem.Checked;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void helpOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help site with the system's default handler. A failure is only logged.
                Process.Start("http://help.vendor.example");
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void toolTrayMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The tray's account list is hidden while there are no accounts and shown again as
            // soon as one exists.
            if (Program.EmailData.EmailAccounts.Count == 0)
            {
                toolStripAccounts.Visible = false;
            }
            else
            {
                toolStripAccounts.Visible = true;
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AboutBox aboutBox = new AboutBox(Assembly.GetExecutingAssembly());
                // Shows the product's license key from Program in the About box.
                aboutBox.LicenseKey = Program.LicenseKey;
                aboutBox.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        public DialogResult MessageBoxShow(string text, string caption, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon)
        {
            // cboAccounts is used to test the thread. From a worker, the box runs on the UI thread
            // through Invoke, and the user's answer comes back as the result.
            if (cboAccounts.InvokeRequired)
            {
                MessageBoxShowCallback callback = new MessageBoxShowCallback(MessageBoxShow);
                return (DialogResult)this.Invoke(callback, new object[] { text, caption, messageBoxButtons, messageBoxIcon });
            }
            else
            {
                return MessageBox.Show(text, caption, messageBoxButtons, messageBoxIcon);
            }
        }

        private void UpdateToolStripStatus(string text)
        {
            // From a worker thread it runs again on the UI thread and waits. Text shows only while
            // the form is expanded; otherwise the field is cleared, and any error is ignored.
            if (InvokeRequired)
            {
                Invoke(new Action<string>(UpdateToolStripStatus), new object[] { text });
                return;
            }
            try
            {
                if (WindowFormState == WindowFormStateType.Expanded)
                {
                    this.toolStripStatus.Text = text;
                }
                else
                {
                    this.toolStripStatus.Text = "";
                }
            }
            catch { }
        }

        private void openLogFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Path.Combine: the folder is handed to the desktop as it is, so a backslash would
                // name another folder on Linux.
                Process.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorraTia.com"));
            }
            catch { }
        }

        private void cmdResetCounters_Click(object sender, EventArgs e)
        {
            // Zeroes the status-strip counts, the totals and every action counter without stopping
            // a run.
            ResetCounters();
        }

        #region Support Requests

        private string GetSupportEmailBody(string problemText)
        {
            // Builds a short HTML body: the problem text as given, two line breaks, then the OS
            // version, temp path and program folder under bold labels.
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append(@"<HTML>");
            strBuilder.Append(problemText + "<BR/>");
            strBuilder.Append("<BR/>");
            strBuilder.Append("<BR/>");

            string osVersion = Environment.OSVersion.ToString();
            string tempPath = ZipHelper.GetTempPath();
            string startupPath = Application.StartupPath;
            strBuilder.Append(string.Format("<strong>Operating System:</strong> {0}<BR/>", osVersion));
            strBuilder.Append(string.Format("<strong>Temp Path:</strong> {0}<BR/>", tempPath));
            strBuilder.Append(string.Format("<strong>Application Path:</strong> {0}<BR/>", startupPath));

            strBuilder.Append(@"<BR/>");

            strBuilder.Append("</HTML>");

            return strBuilder.ToString();
        }

        private void supportRequestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The request is sent through the last used account. Without one, the user is told to
            // pick an account first.
            EmailAccountsRow row = Program.EmailData.EmailAccounts.FindByID(Settings.Default.LastUsedEmailAccount);
            if (row == null)
            {
                MessageBox.Show("Please select an email account to use for sending the support request", "Email Account Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            SupportRequest supportRequest = new SupportRequest();
            if (supportRequest.ShowDialog(this) == DialogResult.OK)
            {
                string[] files = supportRequest.FilesList;

                string problem = supportRequest.Problem;

                // The mail goes from the account's address to the support address, and the account
                // is also added as CC.
                TorraTiaMailMessage mail = new TorraTiaMailMessage(row.EmailAddress, SUPPORT_EMAIL_ADDRESS);
                mail.AddCC(row.EmailUserName, row.EmailAddress);
                mail.Subject = Application.ProductName + " Support Request - EFTP Server";
                string body = GetSupportEmailBody(problem);
                mail.SetHtmlBody(body);
                foreach (string file in files)
                {
                    mail.AddFileAttachment(file);
                }

                string response = "";
                // SaveEmailToDisk fills response on failure, so any response text counts as a
                // failed send.
                processEmail.SaveEmailToDisk(row.EmailAddress, row.EmailOutgoingServerAddress, row.EmailOutgoingServerPort, row.EmailServerOutgoingUserSSL, row.EmailServerOutgoingUserName, row.EmailServerOutgoingPassword, mail, out response);

                if (response.Length > 0)
                {
                    MessageBox.Show("Problem sending support Email");
                }
            }
        }

        private void Monitor_DragDrop(object sender, DragEventArgs e)
        {
            string installMessage = "";
            bool pendingRestart = false;
            bool successInstall = true;

            //Install the files from the files that were dragged onto the form
            string[] droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
            foreach (string file in droppedFiles)
            {
                if (File.Exists(file) && (string.Compare(new FileInfo(file).Extension, ".eftp", true) == 0))
                {
                    string errorMessage = "";
                    if (!PlugInHelper.InstallPlugin(file, Application.ProductName, out pendingRestart, out errorMessage))
                    {
                        successInstall = false;
                        installMessage += string.Format("Failed to install '{0}'\r", file);
                        Logger.Write(errorMessage, Categories.EXTENSION_CATEGORY, 0, 0, TraceEventType.Error);
                    }
                }
            }

            // A pending restart returns before any success or failure message, so the restart
            // notice is the only one shown.
            if (pendingRestart)
            {
                MessageBox.Show("Please re-start the application to complete installation.", "Application restart required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // With no failed install, extensions are reloaded and success is reported. This also
            // happens when no .eftp file was dropped.
            if (successInstall)
            {
                processEmail.CheckForExtensions();
                MessageBox.Show("Plug-ins has been installed successfully", "Plug-in Installation", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                this.Refresh();
                MessageBox.Show(installMessage, "Plug-in Installation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Monitor_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is offered for any file drop, and the extension is checked only when the files
            // are dropped.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        #endregion

        private void forumsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the forum site with the system's default handler. A failure is only
                // logged.
                Process.Start("http://forum.vendor.example");
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        #region Delegates

        /// <summary>
        /// These signatures match the helpers above, so each helper can Invoke itself on the UI
        /// thread with the same arguments.
        /// </summary>
        private delegate bool GetCheckBoxCheckedCallback(CheckBox checkBox);
        private delegate bool GetControlVisibleCallback(Control control);
        private delegate string GetLabelControlCallback(Label label);
        private delegate DialogResult MessageBoxShowCallback(string text, string caption, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon);
        private delegate void SetControlEnabledCallback(Control control, bool enabled);
        private delegate void SetControlVisibleCallback(Control control, bool visible);
        private delegate void SetIntCallback(int value);
        private delegate void SetLabelControlCallback(Label label, string value);
        private delegate void SetPanelControlCallback(Panel panel, EmailLogItem emailLogItem);
        private delegate void SetProgressValue(int progressValue, int progressTotal);
        private delegate void SetRichTextControlCallback(RichTextBox richTextBox, EmailLogItem emailLogItem);
        private delegate void SetToolStripMenuItemEnabledCallback(ToolStripMenuItem menuItem, bool enabled);
        private delegate void ShowWindowCallback();

        #endregion
    }
}
