using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;

using com.torratia.common.controls;
using com.torratia.eftp.client.controls;
using com.torratia.eftp.client.Properties;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using com.torratia.filetransfer;
using com.torratia.filetransfer.custom.requestobjects;
using com.torratia.filetransfer.requestobjects;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using static com.torratia.emaillibrary.Persist;

namespace com.torratia.eftp.client.windows
{
    /// <summary>
    /// The window's state, start-up, queue and the request engine: each Send...Request puts a
    /// Pending item in the queue and emails the request to the chosen target; while the queue has
    /// pending items the mailbox is polled, and each reply is parsed and handed to the directory
    /// controls through the response events (raised on the UI thread).
    /// </summary>
    public partial class FileTransferWindow : Form
    {
        #region Fields

        private const string SUPPORT_EMAIL_ADDRESS = "support@helpdesk.example";

        private ProcessEmail processEmail;
        private List<BackgroundWorker> receiveEmailWorkerList = new List<BackgroundWorker>();
        private com.torratia.appupdaterclient.UpdateCheckerClient updateCheckerClient;
        private bool _showMessageIfUpdateNotAvailable;
        private bool _loadingComboBox;
        private bool _initialLoad = true;
        private string _encryptionKey = "";
        private NodeClipboard _nodeClipboard = new NodeClipboard();

        /// <summary>
        /// Replies read by the mail worker, handed to the UI thread when the check completes.
        /// </summary>
        private List<ResponseHandler> _receivedResponses = new List<ResponseHandler>();
        private object _receivedResponsesLock = new object();

        /// <summary>
        /// The parts in so far of each file that comes in parts (by multipart ID, then part number),
        /// and the multipart IDs of the files already put together.
        /// </summary>
        private Dictionary<string, SortedDictionary<int, AttachmentFilePathObject>> _multipartFiles = new Dictionary<string, SortedDictionary<int, AttachmentFilePathObject>>();
        private List<string> _multipartsJoined = new List<string>();

        #endregion

        #region Events

        public event DriveResponseEvent DriveResponse;
        public event DirectoryResponseEvent DirectoryResponse;
        public event FileRequestResponseEvent FileRequestResponse;
        public event FilePutRequestResponseEvent FilePutRequestResponse;
        public event FileMoveRequestResponseEvent FileMoveRequestResponse;
        public event FileCopyRequestResponseEvent FileCopyRequestResponse;
        public event FileDeleteResponseEvent FileDeleteResponse;
        public event FileFindRequestResponseEvent FileFindRequestResponse;
        public event MakeDirectoryResponseEvent MakeDirectoryResponse;
        public event RemoveDirectoryResponseEvent RemoveDirectoryResponse;
        public event RenameRequestResponseEvent RenameRequestResponse;
        public event EncryptionKeyRequestResponseEvent EncryptionKeyRequestResponse;
        public event MultipartReceivedEvent MultipartReceived;
        public event IncludeSizesChangeEvent IncludeSizesChange;
        public event DiagnoseChangeEvent DiagnoseChange;
        public event RemoveQueuedItemEventHandler RemoveQueuedItemEvent;
        public event NodeClipboardChangeEventHandler NodeClipboardChangeEvent;

        #endregion

        #region Constructor

        public FileTransferWindow()
        {
            InitializeComponent();

            // The trees are bound before their Load runs (a control's Load comes before the form's).
            directoriesLocal.DirectoryControl = DirectoryControlType.Local;
            directories1.DirectoryControl = DirectoryControlType.Remote;
            directoriesLocal.Initialize(this);
            directories1.Initialize(this);

            _nodeClipboard.NodeClipboardChange += new NodeClipboardChangeEventHandler(nodeClipboard_NodeClipboardChange);
            queueList1.RemoveQueuedItem += new RemoveQueuedItemEventHandler(queueList1_RemoveQueuedItem);
        }

        #endregion

        #region Properties

        public NodeClipboard NodeClipboardObject
        {
            get { return _nodeClipboard; }
        }

        /// <summary>
        /// Reply failures are shown in a message box only while the window is shown; hidden in the
        /// tray they go to the queue only.
        /// </summary>
        public bool ShowResponseMessageBox
        {
            get { return this.WindowState != FormWindowState.Minimized && this.ShowInTaskbar; }
        }

        public bool IncludeSizesEnabled
        {
            get { return Settings.Default.IncludeFileSizes; }
        }

        public bool DiagnoseMode
        {
            get { return Settings.Default.DiagnoseMode; }
        }

        public long SelectedMaximumAttachmentSize
        {
            get { return GetSelectedMaximumAttachmentSize(); }
        }

        public string EncryptionKey
        {
            get { return GetEncryptionKey(); }
        }

        /// <summary>
        /// The settings of the chosen account (LastUsedEmailAccount), or null when none is chosen.
        /// </summary>
        public EmailSettingsEventArgs CurrentEmailSettings
        {
            get
            {
                EmailAccountsRow row = Program.EmailData.EmailAccounts.FindByID(Settings.Default.LastUsedEmailAccount);
                if (row == null)
                    return null;

                EmailSettingsEventArgs settings = new EmailSettingsEventArgs();
                settings.Name = row.EmailAccountName;
                settings.EmailAddress = row.EmailAddress;
                settings.UserID = row.EmailUserName;
                settings.Password = row.EmailPassword;
                settings.ServerIncomingAddress = row.EmailIncomingServerAddress;
                settings.ServerIncomingPort = row.EmailIncomingServerPort;
                settings.UseSSL = row.EmailServerUseSSL;
                settings.ServerOutgoingAddress = row.EmailOutgoingServerAddress;
                settings.ServerOutgoingPort = row.EmailOutgoingServerPort;
                settings.OutgoingUseSSL = row.EmailServerOutgoingUserSSL;
                settings.OutgoingUserID = row.EmailServerOutgoingUserName;
                settings.OutgoingPassword = row.EmailServerOutgoingPassword;
                return settings;
            }
        }

        #endregion

        #region Load

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FileTransferWindow_Load(object sender, EventArgs e)
        {
            try
            {
                _initialLoad = true;
                this.Text = Application.ProductName;

                // menu checks and combos from the settings
                deleteEmailsToolStripMenuItem.Checked = Settings.Default.DeleteEmails;
                diagnoseModeToolStripMenuItem.Checked = Settings.Default.DiagnoseMode;
                includeDirectoryFileSizesToolStripMenuItem.Checked = Settings.Default.IncludeFileSizes;
                allowFileOverwritingToolStripMenuItem.Checked = Settings.Default.AllowFileOverwriting;
                checkForUpdatesToolStripMenuItem.Checked = Settings.Default.CheckForUpdates;
                toolStripPollInterval.SelectedItem = Settings.Default.EmailPollerIntervalSeconds.ToString();
                checkEmailTimer.Interval = Math.Max(1, Settings.Default.EmailPollerIntervalSeconds) * 1000;
                cboMaxAttachmentSize.Text = Settings.Default.LastSelectedEmailAttachmentSize.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);

                processEmail = new ProcessEmail();
                processEmail.HandlingEmailNotification += new EventDelegates.EmailHandlingEvent(processEmail_HandlingEmailNotification);
                // the accounts saved emails are sent for
                processEmail.PersistData = Program.EmailData;
                processEmail.Initialize(Application.ProductName);

                directoriesLocal.AttachmentReceiving += new AttachmentHandlingEvent(directories_AttachmentReceiving);
                directories1.AttachmentReceiving += new AttachmentHandlingEvent(directories_AttachmentReceiving);
                directoriesLocal.StatusMessageEvent += new Directories.StatusMessageEventHandler(directories_StatusMessageEvent);
                directories1.StatusMessageEvent += new Directories.StatusMessageEventHandler(directories_StatusMessageEvent);
                if (Settings.Default.DiagnoseMode)
                    diagnoseModeToolStripMenuItem_Click(this, EventArgs.Empty);
                if (Settings.Default.IncludeFileSizes && IncludeSizesChange != null)
                    IncludeSizesChange(includeDirectoryFileSizesToolStripMenuItem, EventArgs.Empty);

                if (Program.EmailData.EmailAccounts.Rows.Count == 0)
                    Settings.Default.LastUsedEmailAccount = -1;

                LoadAccountsComboBox(Settings.Default.LastUsedEmailAccount);
                LoadRecipientEmailAddressComboBox(Settings.Default.LastRecipientEmailAddress);
                UpdateRecipientEmailAddressButtons();
                LoadWorkingState();

                Program.EnsureFilters();

                _initialLoad = false;

                // No account yet: the first-time wizard sets up the account and the target.
                if (Program.EmailData.EmailAccounts.Rows.Count == 0)
                {
                    FirstTimeWizard firstTimeWizard = new FirstTimeWizard(processEmail, this);
                    if (firstTimeWizard.ShowDialog(this) == DialogResult.OK)
                    {
                        Program.SaveSettings();
                        Program.EnsureFilters();
                        LoadAccountsComboBox(Settings.Default.LastUsedEmailAccount);
                        LoadRecipientEmailAddressComboBox(Settings.Default.LastRecipientEmailAddress);
                        UpdateRecipientEmailAddressButtons();
                    }
                }

                UpdateActionNotification();

                // the local tree opens on the last local folder, or on the home folder
                directoriesLocal.PerformDirectoryChange(Settings.Default.LocalPathHistory.Length > 0 ? Settings.Default.LocalPathHistory : Environment.SpecialFolder.Personal.ToString());

                if (checkForUpdatesToolStripMenuItem.Checked)
                    CheckForUpdate();

                pollEmailTrigger.Start();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            finally
            {
                _initialLoad = false;
            }
        }

        /// <summary>
        /// The blinking notice in the status bar asks for what is still missing before a request
        /// can be sent (an account, a target); the attention timer blinks it while it shows.
        /// </summary>
        private void UpdateActionNotification()
        {
            string notice = "";
            if (Settings.Default.LastUsedEmailAccount == -1)
                notice = "Select or add an email account";
            else if (Settings.Default.LastRecipientEmailAddress.Length == 0)
                notice = "Select or add a target";
            SetActionNotification(notice);
        }

        private void SetActionNotification(string notice)
        {
            toolStripActionNotification.Text = notice;
            toolStripActionNotification.Visible = notice.Length > 0;
            if (notice.Length > 0)
                statusAttentionTimer.Start();
            else
            {
                statusAttentionTimer.Stop();
                toolStripActionNotification.ForeColor = Color.Black;
            }
        }

        #endregion

        #region Accounts and targets

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadAccountsComboBox(int selectedEmailID)
        {
            try
            {
                _loadingComboBox = true;
                cboAccounts.Items.Clear();
                toolStripAccounts.Items.Clear();
                foreach (EmailAccountsRow row in Program.EmailData.EmailAccounts.Rows)
                {
                    if (row.RowState == System.Data.DataRowState.Deleted)
                        continue;
                    cboAccounts.Items.Add(new ComboBoxItem(row.EmailAccountName, row.ID));
                    toolStripAccounts.Items.Add(new ComboBoxItem(row.EmailAccountName, row.ID));
                }
                cboAccounts.Items.Insert(0, new ComboBoxItem("<<< Add New Account >>>", "-1"));
                toolStripAccounts.Items.Insert(0, new ComboBoxItem("<<< Add New Account >>>", "-1"));

                int index = -1;
                for (int i = 1; i < cboAccounts.Items.Count; i++)
                    if (int.Parse(((ComboBoxItem)cboAccounts.Items[i]).ItemValue.ToString()) == selectedEmailID)
                        index = i;
                cboAccounts.SelectedIndex = index;
                toolStripAccounts.SelectedIndex = index;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            finally
            {
                _loadingComboBox = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cboAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loadingComboBox || _initialLoad)
                return;

            try
            {
                if (cboAccounts.SelectedIndex == 0)
                {
                    // "<<< Add New Account >>>": the account wizard, as Edit Accounts does for a new row
                    Settings.Default.LastUsedEmailAccount = -1;
                    editAccountsToolStripMenuItem_Click(sender, e);
                    Program.EnsureFilters();
                }
                else if (cboAccounts.SelectedIndex > 0)
                {
                    Settings.Default.LastUsedEmailAccount = int.Parse(((ComboBoxItem)cboAccounts.SelectedItem).ItemValue.ToString());
                    _loadingComboBox = true;
                    toolStripAccounts.SelectedIndex = cboAccounts.SelectedIndex;
                    _loadingComboBox = false;
                }
                UpdateActionNotification();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Fills the target combo from RecipientEmailAddresses (index 0 adds a new target) and
        /// selects the given address, adding it to the list when it is not there yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadRecipientEmailAddressComboBox(string selectedEmailAddress)
        {
            try
            {
                _loadingComboBox = true;
                if (Settings.Default.RecipientEmailAddresses == null)
                    Settings.Default.RecipientEmailAddresses = new System.Collections.Specialized.StringCollection();
                if (!String.IsNullOrEmpty(selectedEmailAddress) && !Settings.Default.RecipientEmailAddresses.Contains(selectedEmailAddress))
                    Settings.Default.RecipientEmailAddresses.Add(selectedEmailAddress);

                cboRecipientEmailAddress.Items.Clear();
                cboRecipientEmailAddress.Items.Add(new ComboBoxItem("<<< Add New Target >>>", ""));
                int index = -1;
                foreach (string address in Settings.Default.RecipientEmailAddresses)
                {
                    int i = cboRecipientEmailAddress.Items.Add(new ComboBoxItem(address, address));
                    if (String.Compare(address, selectedEmailAddress, true) == 0)
                        index = i;
                }
                cboRecipientEmailAddress.SelectedIndex = index;
                if (index > 0)
                    Settings.Default.LastRecipientEmailAddress = cboRecipientEmailAddress.Text;
                _encryptionKey = "";
                GetEncryptionKey();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            finally
            {
                _loadingComboBox = false;
                if (!_initialLoad)
                    UpdateActionNotification();
            }
        }

        /// <summary>
        /// Edit is offered only while a real target is chosen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateRecipientEmailAddressButtons()
        {
            bool targetSelected = cboRecipientEmailAddress.SelectedIndex > 0;
            cmdEditTargetAccount.Enabled = targetSelected;
            editTargetAccountToolStripMenuItem.Enabled = targetSelected;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string EmailAccountSelectedFromAddress()
        {
            if (this.InvokeRequired)
                return (string)this.Invoke(new EmailAccountSelectedFromAddressCallback(EmailAccountSelectedFromAddress));

            EmailSettingsEventArgs settings = CurrentEmailSettings;
            return settings == null ? "" : settings.EmailAddress;
        }

        #endregion

        #region Thread safe UI helpers

        public DialogResult MessageBoxShow(string text, string caption, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon)
        {
            if (this.InvokeRequired)
                return (DialogResult)this.Invoke(new MessageBoxShowCallback(MessageBoxShow), new object[] { text, caption, messageBoxButtons, messageBoxIcon });

            return MessageBox.Show(this, text, caption, messageBoxButtons, messageBoxIcon);
        }

        private void SetTextboxControl(TextBox textBox, string value)
        {
            if (textBox.InvokeRequired)
            {
                textBox.BeginInvoke(new SetTextboxControlCallback(SetTextboxControl), new object[] { textBox, value });
                return;
            }
            textBox.AppendText(value);
        }

        public void WriteToLog(string message)
        {
            SetTextboxControl(txtLog, String.Format("{0:HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
        }

        /// <summary>
        /// The attachment size chosen in the combo (bytes); read on the UI thread.
        /// </summary>
        internal long GetSelectedMaximumAttachmentSize()
        {
            if (this.InvokeRequired)
                return (long)this.Invoke(new GetSelectedMaximumAttachmentSizeCallback(GetSelectedMaximumAttachmentSize));

            long size;
            if (Int64.TryParse(cboMaxAttachmentSize.Text.Replace(",", ""), out size) && size > 0)
                return size;
            return Settings.Default.LastSelectedEmailAttachmentSize;
        }

        internal ArrayList GetTreeViewSelectedNodes(DirectoryControlType directoryControlType)
        {
            if (directoryControlType == DirectoryControlType.Local)
                return directoriesLocal.GetTreeViewSelectedNodes();
            return directories1.GetTreeViewSelectedNodes();
        }

        private void directories_StatusMessageEvent(object source, string message)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Directories.StatusMessageEventHandler(directories_StatusMessageEvent), new object[] { source, message });
                return;
            }
            toolStripStatus.Text = message.Length > 0 ? message : "Ready";
        }

        /// <summary>
        /// Received attachments are decrypted with the target's key by the listener's attachment
        /// handler, which fills each item's AttachmentFileLocation (or AttachmentException).
        /// </summary>
        private void directories_AttachmentReceiving(object source, AttachmentEventArgs args)
        {
            try
            {
                args.EncryptionKey = EncryptionKey;
                List<string> receivedLocations = new List<string>();
                foreach (AttachmentItem item in args.AttachmentItems)
                    receivedLocations.Add(item.AttachmentFileLocation);

                processEmail.HandleAttachment(args);

                // With no attachment handler (nothing to decrypt) the output is a copy of the
                // received file, since the controls delete the received temporary files.
                for (int i = 0; i < args.AttachmentItems.Count; i++)
                {
                    AttachmentItem item = args.AttachmentItems[i];
                    if (item.HasException || item.AttachmentFileLocation != receivedLocations[i])
                        continue;
                    string output = Path.Combine(ZipHelper.GetTempPath(Application.ProductName), Guid.NewGuid().ToString("N"));
                    File.Copy(item.AttachmentFileLocation, output);
                    item.AttachmentFileLocation = output;
                }
            }
            catch (Exception ex)
            {
                foreach (AttachmentItem item in args.AttachmentItems)
                    item.AttachmentException = ex;
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void nodeClipboard_NodeClipboardChange(int numberOfNodes)
        {
            if (NodeClipboardChangeEvent != null)
                NodeClipboardChangeEvent(numberOfNodes);
        }

        #endregion

        #region Queue

        private QueueListItem FindQueueListItemByProcessID(string processID)
        {
            if (queueList1.InvokeRequired)
                return (QueueListItem)queueList1.Invoke(new FindQueueListItemByProcessIDCallback(FindQueueListItemByProcessID), new object[] { processID });
            return queueList1.FindItem(processID);
        }

        internal bool IsProcessIDInQueueList(string processID)
        {
            return FindQueueListItemByProcessID(processID) != null;
        }

        internal void RemoveProcessByProcessID(string processID)
        {
            if (queueList1.InvokeRequired)
            {
                queueList1.Invoke(new Action<string>(RemoveProcessByProcessID), new object[] { processID });
                return;
            }
            queueList1.RemoveItem(processID);
        }

        private void queueList1_RemoveQueuedItem(string processID)
        {
            if (RemoveQueuedItemEvent != null)
                RemoveQueuedItemEvent(processID);
            SaveWorkingState();
        }

        /// <summary>
        /// The queue items of the given request kinds, in queue order.
        /// </summary>
        internal List<QueueListItem> GetQueueListItems(params RequestObjectTypeEnum[] requestObjectTypes)
        {
            if (queueList1.InvokeRequired)
                return (List<QueueListItem>)queueList1.Invoke(new Func<RequestObjectTypeEnum[], List<QueueListItem>>(GetQueueListItems), new object[] { requestObjectTypes });

            List<QueueListItem> items = new List<QueueListItem>();
            foreach (QueueListItem item in queueList1.Items)
                if (Array.IndexOf(requestObjectTypes, item.RequestObjectType) >= 0)
                    items.Add(item);
            return items;
        }

        /// <summary>
        /// Ends a pending queued request with the reply's result and message. A server whose file
        /// transfer extension is not fully licensed is reported in the status bar.
        /// </summary>
        internal void UpdateQueueItem(string processID, ResultType result, string response, Licensing.LicenseStateEnum licenseState)
        {
            if (queueList1.InvokeRequired)
            {
                queueList1.Invoke(new Action<string, ResultType, string, Licensing.LicenseStateEnum>(UpdateQueueItem), new object[] { processID, result, response, licenseState });
                return;
            }

            // A request ends once: an item already Success, Failed or Canceled keeps its result.
            QueueListItem item = queueList1.FindItem(processID);
            if (item == null || item.QueueItemStatus != NodeStatusType.Pending)
                return;

            item.QueueItemStatus = ToNodeStatus(result);
            item.QueueItemMessage = response ?? "";
            WriteToLog(String.Format("{0}: {1} {2}", item.QueueItemDescription, item.Text, response));

            if (licenseState != Licensing.LicenseStateEnum.FullAccess)
                SetActionNotification(String.Format("The server's file transfer extension is in {0} state", licenseState));

            SaveWorkingState();
        }

        internal void UpdateQueueItem(MultipartArgs args)
        {
            if (queueList1.InvokeRequired)
            {
                queueList1.Invoke(new Action<MultipartArgs>(UpdateQueueItem), new object[] { args });
                return;
            }

            QueueListItem item = queueList1.FindItem(args.ProcessID);
            if (item == null)
                return;

            if (!item.PartNumbersReceived.Contains(args.PartNumber))
                item.PartNumbersReceived.Add(args.PartNumber);
            item.PartsReceived = item.PartNumbersReceived.Count;
            item.NumberOfParts = args.NumberOfParts;
            item.PartsMissing = args.MissingParts ?? new string[0];
            item.RefreshMultipartMessage();
        }

        internal static NodeStatusType ToNodeStatus(ResultType result)
        {
            switch (result)
            {
                case ResultType.Success:
                    return NodeStatusType.Success;
                case ResultType.Canceled:
                    return NodeStatusType.Canceled;
                default:
                    return NodeStatusType.Failed;
            }
        }

        private void AddQueueItem(QueueListItem item)
        {
            if (queueList1.InvokeRequired)
            {
                queueList1.Invoke(new Action<QueueListItem>(AddQueueItem), new object[] { item });
                return;
            }
            queueList1.AddItem(item);
            SaveWorkingState();
        }

        /// <summary>
        /// Writes the queue into Program.QueueListStorageXMLDocument (saved with the data).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveWorkingState()
        {
            try
            {
                Program.QueueListStorageXMLDocument = SerializeQueue(queueList1.Items);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Restores the queue saved by SaveWorkingState.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadWorkingState()
        {
            try
            {
                foreach (QueueListItem item in DeserializeQueue(Program.QueueListStorageXMLDocument))
                    queueList1.AddItem(item);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        internal static XmlDocument SerializeQueue(List<QueueListItem> items)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("QueueList");
            document.AppendChild(root);
            foreach (QueueListItem item in items)
            {
                XmlNode node = item.Serialize(document);
                if (node != null)
                    root.AppendChild(node);
            }
            return document;
        }

        internal static List<QueueListItem> DeserializeQueue(XmlDocument document)
        {
            List<QueueListItem> items = new List<QueueListItem>();
            if (document == null || document.DocumentElement == null)
                return items;

            foreach (XmlNode node in document.DocumentElement.SelectNodes("QueueListItem"))
            {
                QueueListItem item = new QueueListItem();
                item.ProcessID = Attribute(node, "ID");
                item.AssignStatus((NodeStatusType)Enum.Parse(typeof(NodeStatusType), Attribute(node, "Status")));
                item.SetStartMarkDateTime(Attribute(node, "StartTime"));
                item.SetSuccessMarkDateTime(Attribute(node, "EndTime"));
                item.SetTimeSpan(Attribute(node, "TimeSpan"));
                item.QueueItemDescription = Attribute(node, "Description");
                item.SetMessage(Attribute(node, "Message"));
                item.ActionTarget = (DirectoryControlType)Enum.Parse(typeof(DirectoryControlType), Attribute(node, "ActionTarget"));
                item.RequestObjectType = (RequestObjectTypeEnum)Enum.Parse(typeof(RequestObjectTypeEnum), Attribute(node, "RequestObjectType"));
                items.Add(item);
            }
            return items;
        }

        private static string Attribute(XmlNode node, string name)
        {
            XmlAttribute attribute = node.Attributes[name];
            return attribute == null ? "" : attribute.Value;
        }

        #endregion

        #region Sending requests

        public void SendDriveRequest(string processID)
        {
            DriveRequest request = new DriveRequest(processID);
            request.ID = processID;
            SendRequest(builder => builder.AddDriveRequest(request), processID, RequestObjectTypeEnum.DriveRequest, DirectoryControlType.Remote, "Drive list");
        }

        public void SendDirectoryRequest(string path, string processID, bool includeSize, bool includeChildDirectories)
        {
            DirectoryRequest request = new DirectoryRequest(path, processID);
            request.Name = path;
            request.IncludeSize = includeSize;
            request.IncludeChildDirectories = includeChildDirectories;
            SendRequest(builder => builder.AddDirectoryRequest(request), processID, RequestObjectTypeEnum.DirectoryRequest, DirectoryControlType.Remote, "List directory " + path);
        }

        public void SendDeleteRequest(string path, string processID)
        {
            FileDeleteRequest request = new FileDeleteRequest(path);
            request.Name = path;
            request.ID = processID;
            SendRequest(builder => builder.AddDeleteRequest(request), processID, RequestObjectTypeEnum.FileDeleteRequest, DirectoryControlType.Remote, "Delete file " + path);
        }

        public void SendRemoveDirectoryRequest(string path, string processID)
        {
            RemoveDirectoryRequest request = new RemoveDirectoryRequest(path);
            request.Name = path;
            request.ID = processID;
            SendRequest(builder => builder.AddRemoveDirectoryRequest(request), processID, RequestObjectTypeEnum.RemoveDirectoryRequest, DirectoryControlType.Remote, "Remove directory " + path);
        }

        public void SendMakeDirectoryRequest(string rootPath, string newDirectoryPath, string parentPath, string processID)
        {
            MakeDirectoryRequest request = new MakeDirectoryRequest(newDirectoryPath);
            request.Name = newDirectoryPath;
            request.ID = processID;
            request.CurrentDirectory = rootPath;
            request.SelectedDirectory = parentPath;
            SendRequest(builder => builder.AddMakeDirectoryRequest(request), processID, RequestObjectTypeEnum.MakeDirectoryRequest, DirectoryControlType.Remote, "Make directory " + newDirectoryPath);
        }

        public void SendFileRenameRequest(string oldName, string newName, string processID)
        {
            SendRenameRequest(FileDirectoryType.File, oldName, newName, processID);
        }

        public void SendDirectoryRenameRequest(string oldName, string newName, string processID)
        {
            SendRenameRequest(FileDirectoryType.Directory, oldName, newName, processID);
        }

        private void SendRenameRequest(FileDirectoryType type, string oldName, string newName, string processID)
        {
            RenameRequest request = new RenameRequest(type, oldName, newName);
            request.Name = oldName;
            request.ID = processID;
            SendRequest(builder => builder.AddRenameRequest(request), processID, RequestObjectTypeEnum.RenameRequest, DirectoryControlType.Remote, String.Format("Rename {0} to {1}", oldName, newName));
        }

        /// <summary>
        /// Download: the server sends the file (or the directory's files) back; a file larger than
        /// maxAttachmentSize comes split into emails of at most that many bytes.
        /// </summary>
        public void SendFileGetRequest(string source, string destination, FileDirectoryType type, long maxAttachmentSize, string processID, bool includeSize)
        {
            FileRequest request = new FileRequest(source);
            request.Name = LastPathSegment(source);
            request.ID = processID;
            request.SourcePath = source;
            request.Destination = destination;
            request.TransferType = type;
            request.IncludeSize = includeSize;
            request.EmailAttachmentSizeInBytes = maxAttachmentSize;
            SendRequest(builder => builder.AddFileGetRequest(request), processID, RequestObjectTypeEnum.FileRequest, DirectoryControlType.Local, String.Format("Download {0} to {1}", source, destination));
        }

        /// <summary>
        /// Upload: the file, or every file under the directory, travels as attachments of the
        /// request email.
        /// </summary>
        public void SendFilePutRequest(string source, string destination, FileDirectoryType type, string processID, bool includeSize)
        {
            FilePutRequest request = new FilePutRequest(source);
            request.Name = LastPathSegment(source);
            request.ID = processID;
            request.SourcePath = source;
            request.Destination = destination;
            request.TransferType = type;
            request.IncludeSize = includeSize;

            // A file travels under its name; a directory's files under their full client path,
            // which the server maps from SourcePath to Destination.
            List<string> files = new List<string>();
            if (type == FileDirectoryType.File)
                files.Add(source);
            else if (Directory.Exists(source))
                files.AddRange(Directory.GetFiles(source, "*", SearchOption.AllDirectories));
            foreach (string file in files)
                request.AttachmentFilePathList.Add(new AttachmentFilePathObject(file, type == FileDirectoryType.File ? Path.GetFileName(file) : file));

            SendRequest(builder => builder.AddFilePutRequest(request), processID, RequestObjectTypeEnum.FilePutRequest, DirectoryControlType.Remote, String.Format("Upload {0} to {1}", source, destination), request.AttachmentFilePathList);
        }

        public void SendFileCopyRequest(string source, string destinationFullPath, FileDirectoryType type, string processID)
        {
            FileCopyRequest request = new FileCopyRequest(source);
            request.Name = source;
            request.ID = processID;
            request.Destination = destinationFullPath;
            request.CopyType = type;
            SendRequest(builder => builder.AddFileCopyRequest(request), processID, RequestObjectTypeEnum.FileCopyRequest, DirectoryControlType.Remote, String.Format("Copy {0} to {1}", source, destinationFullPath));
        }

        public void SendFileMoveRequest(string source, string destinationFolder, FileDirectoryType type, string processID)
        {
            FileMoveRequest request = new FileMoveRequest(source);
            request.Name = source;
            request.ID = processID;
            request.Destination = destinationFolder;
            request.MoveType = type;
            SendRequest(builder => builder.AddFileMoveRequest(request), processID, RequestObjectTypeEnum.FileMoveRequest, DirectoryControlType.Remote, String.Format("Move {0} to {1}", source, destinationFolder));
        }

        public void SendFileFindRequest(string pattern, string startingDirectory, string processID)
        {
            FileFindRequest request = new FileFindRequest(pattern);
            request.ID = processID;
            request.StartingDirectory = startingDirectory;
            SendRequest(builder => builder.AddFileFindRequest(request), processID, RequestObjectTypeEnum.FileFindRequest, DirectoryControlType.Remote, String.Format("Search {0} for {1}", startingDirectory, pattern));
        }

        /// <summary>
        /// The file or directory name a transfer's reply is shown under (the last segment of a local
        /// or a server path, whichever separator it uses).
        /// </summary>
        internal static string LastPathSegment(string path)
        {
            string trimmed = path.TrimEnd('\\', '/');
            int index = trimmed.LastIndexOfAny(new char[] { '\\', '/' });
            return index < 0 ? trimmed : trimmed.Substring(index + 1);
        }

        /// <summary>
        /// Queues the request as Pending and emails it (addRequest puts it into the request
        /// document) from the chosen account to the chosen target; a request that can't be sent
        /// ends Failed with the reason.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendRequest(Action<RequestBuilder> addRequest, string processID, RequestObjectTypeEnum requestObjectType, DirectoryControlType actionTarget, string description, List<AttachmentFilePathObject> attachments = null)
        {
            RequestBuilder builder = new RequestBuilder();
            addRequest(builder);
            QueueListItem item = new QueueListItem();
            item.ProcessID = processID;
            item.RequestObjectType = requestObjectType;
            item.ActionTarget = actionTarget;
            item.QueueItemDescription = description;
            item.QueueItemStatus = NodeStatusType.Pending;
            AddQueueItem(item);
            try
            {
                string errorMessage;
                TorraTiaMailMessage message = BuildRequestMessage(builder, Settings.Default.DeleteEmails, attachments, out errorMessage);
                EmailSettingsEventArgs account = (EmailSettingsEventArgs)this.Invoke(new Func<EmailSettingsEventArgs>(() => CurrentEmailSettings));
                if (message != null && account == null)
                    errorMessage = "No email account selected";
                if (message != null && account != null)
                {
                    processEmail.SendEmailMessage(account.ServerOutgoingAddress, account.ServerOutgoingPort, account.OutgoingUseSSL,
                        account.OutgoingUserID, account.OutgoingPassword, message, out errorMessage);
                }

                if (!String.IsNullOrEmpty(errorMessage))
                {
                    UpdateQueueItem(item.ProcessID, ResultType.Failed, errorMessage, Licensing.LicenseStateEnum.FullAccess);
                    return;
                }
                WriteToLog("Sent: " + item.QueueItemDescription);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                UpdateQueueItem(item.ProcessID, ResultType.Failed, ex.Message, Licensing.LicenseStateEnum.FullAccess);
            }
        }

        /// <summary>
        /// The request email: from the chosen account to the chosen target, subject
        /// Constants.FileTransferSubject, the request document as the body, files attached.
        /// </summary>
        internal TorraTiaMailMessage BuildRequestMessage(RequestBuilder builder, bool deleteEmails, List<AttachmentFilePathObject> attachments, out string errorMessage)
        {
            errorMessage = null;
            string from = EmailAccountSelectedFromAddress();
            string to = (string)this.Invoke(new Func<string>(() => Settings.Default.LastRecipientEmailAddress));
            if (String.IsNullOrEmpty(from))
            {
                errorMessage = "No email account selected";
                return null;
            }
            if (String.IsNullOrEmpty(to))
            {
                errorMessage = "No target selected";
                return null;
            }

            TorraTiaMailMessage message = new TorraTiaMailMessage(from, to);
            message.Subject = Constants.FileTransferSubject;
            message.Body = builder.ToXML(deleteEmails).OuterXml;
            if (attachments != null)
                foreach (AttachmentFilePathObject attachment in attachments)
                {
                    message.AddFileAttachment(attachment.FilePath);
                    message.SetAttachmentFilename(message.NumAttachments - 1, attachment.FileName);
                }
            return message;
        }

        #endregion

        #region Receiving replies

        /// <summary>
        /// Polls the chosen account for replies; one check runs at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkEmailTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                foreach (BackgroundWorker worker in receiveEmailWorkerList)
                    if (worker.IsBusy)
                        return;
                if (Settings.Default.LastUsedEmailAccount == -1)
                    return;

                receiveEmailWorkerList.Clear();
                BackgroundWorker receiveEmailWorker = new BackgroundWorker();
                receiveEmailWorker.WorkerSupportsCancellation = true;
                receiveEmailWorker.DoWork += new DoWorkEventHandler(receiveEmailWorker_DoWork);
                receiveEmailWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(receiveEmailWorker_RunWorkerCompleted);
                receiveEmailWorkerList.Add(receiveEmailWorker);
                toolStripStatus.Text = "Checking for replies...";
                receiveEmailWorker.RunWorkerAsync(new object[] { Settings.Default.LastUsedEmailAccount, Settings.Default.DeleteEmails });
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        private void receiveEmailWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] arguments = (object[])e.Argument;
            string errorMessage;
            processEmail.CheckEmail(ref Program.EmailData, (int)arguments[0], (bool)arguments[1], false, out errorMessage);
            e.Result = errorMessage;
        }

        /// <summary>
        /// A message that matched the reply filter is parsed into its per-request results.
        /// </summary>
        private void processEmail_HandlingEmailNotification(object source, EmailHandlingArgs args)
        {
            try
            {
                if (!args.MatchFound || args.Message == null)
                    return;

                ResponseHandler responseHandler = ParseReply(args.Message);
                if (responseHandler != null)
                    lock (_receivedResponsesLock)
                        _receivedResponses.Add(responseHandler);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        internal static ResponseHandler ParseReply(TorraTiaMailMessage message)
        {
            if (String.Compare(message.Subject, Constants.FileTransferReplySubject, true) != 0)
                return null;
            ResponseHandler responseHandler = new ResponseHandler();
            responseHandler.Initialize(message.Body, message);
            return responseHandler;
        }

        private void receiveEmailWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                toolStripStatus.Text = "Ready";
                if (e.Error != null)
                    WriteToLog("Checking for replies failed: " + e.Error.Message);
                else if (!String.IsNullOrEmpty(e.Result as string))
                    WriteToLog("Checking for replies failed: " + e.Result);

                List<ResponseHandler> responses;
                lock (_receivedResponsesLock)
                {
                    responses = new List<ResponseHandler>(_receivedResponses);
                    _receivedResponses.Clear();
                }
                foreach (ResponseHandler response in responses)
                    RaiseResponseEvents(response);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Hands each kind of result to the directory controls, then ends any queue item of the
        /// reply that no control took (a request from an earlier run, or one its control finished
        /// without updating the queue).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseResponseEvents(ResponseHandler response)
        {
            List<RequestBase> all = new List<RequestBase>();

            response.FileRequests.RemoveAll(request => request.NumberOfParts > 0 && !JoinPart(request));
            if (response.DriveRequests.Count > 0 && DriveResponse != null) DriveResponse(this, response.DriveRequests);
            if (response.DirectoryRequests.Count > 0 && DirectoryResponse != null) DirectoryResponse(this, response.DirectoryRequests);
            if (response.FileRequests.Count > 0 && FileRequestResponse != null) FileRequestResponse(this, response.FileRequests);
            if (response.FilePutRequests.Count > 0 && FilePutRequestResponse != null) FilePutRequestResponse(this, response.FilePutRequests);
            if (response.FileMoveRequests.Count > 0 && FileMoveRequestResponse != null) FileMoveRequestResponse(this, response.FileMoveRequests);
            if (response.FileCopyRequests.Count > 0 && FileCopyRequestResponse != null) FileCopyRequestResponse(this, response.FileCopyRequests);
            if (response.FileDeleteRequests.Count > 0 && FileDeleteResponse != null) FileDeleteResponse(this, response.FileDeleteRequests);
            if (response.FileFindRequests.Count > 0 && FileFindRequestResponse != null) FileFindRequestResponse(this, response.FileFindRequests);
            if (response.MakeDirectoryRequests.Count > 0 && MakeDirectoryResponse != null) MakeDirectoryResponse(this, response.MakeDirectoryRequests);
            if (response.RemoveDirectoryRequests.Count > 0 && RemoveDirectoryResponse != null) RemoveDirectoryResponse(this, response.RemoveDirectoryRequests);
            if (response.RenameRequests.Count > 0 && RenameRequestResponse != null) RenameRequestResponse(this, response.RenameRequests);
            if (response.EncryptionKeyRequests.Count > 0 && EncryptionKeyRequestResponse != null) EncryptionKeyRequestResponse(this, response.EncryptionKeyRequests);

            all.AddRange(response.DriveRequests);
            all.AddRange(response.DirectoryRequests);
            all.AddRange(response.FileRequests);
            all.AddRange(response.FilePutRequests);
            all.AddRange(response.FileMoveRequests);
            all.AddRange(response.FileCopyRequests);
            all.AddRange(response.FileDeleteRequests);
            all.AddRange(response.FileFindRequests);
            all.AddRange(response.MakeDirectoryRequests);
            all.AddRange(response.RemoveDirectoryRequests);
            all.AddRange(response.RenameRequests);

            foreach (RequestBase request in all)
            {
                if (request.ID == null || directoriesLocal.ProcessIDs.Contains(request.ID) || directories1.ProcessIDs.Contains(request.ID))
                    continue;
                QueueListItem item = queueList1.FindItem(request.ID);
                if (item != null && item.QueueItemStatus == NodeStatusType.Pending)
                    UpdateQueueItem(request.ID, request.Result, request.Response, request.LicenseState);
            }
        }

        /// <summary>
        /// Keeps one part of a file that comes in parts and shows the progress in the queue. Once
        /// all parts are in, the request carries the file put together and goes on as a one-part
        /// download; true then. A part of a file already put together is dropped.
        /// </summary>
        private bool JoinPart(FileRequest request)
        {
            if (_multipartsJoined.Contains(request.MultiPartID) || request.AttachmentFilePathList.Count != 1)
                return false;
            SortedDictionary<int, AttachmentFilePathObject> parts;
            if (!_multipartFiles.TryGetValue(request.MultiPartID, out parts))
                _multipartFiles.Add(request.MultiPartID, parts = new SortedDictionary<int, AttachmentFilePathObject>());
            parts[request.PartNumber] = request.AttachmentFilePathList[0];
            // missing: the parts before the last one received that are not in yet
            List<string> missing = new List<string>();
            for (int part = 1; part < parts.Keys.Max(); part++)
                if (!parts.ContainsKey(part))
                    missing.Add(part.ToString());
            if (MultipartReceived != null)
                MultipartReceived(this, new MultipartArgs(request.ID, request.PartNumber, request.NumberOfParts, missing.ToArray()));
            if (parts.Count < request.NumberOfParts)
                return false;

            string joined = Path.Combine(ZipHelper.GetTempPath(Application.ProductName), Guid.NewGuid().ToString("N"));
            using (FileStream output = File.Create(joined))
                foreach (AttachmentFilePathObject part in parts.Values)
                {
                    using (FileStream input = File.OpenRead(part.FilePath))
                        input.CopyTo(output);
                    File.Delete(part.FilePath);
                }
            request.AttachmentFilePathList = new List<AttachmentFilePathObject> { new AttachmentFilePathObject(joined, request.AttachmentFilePathList[0].FileName) };
            _multipartFiles.Remove(request.MultiPartID);
            _multipartsJoined.Add(request.MultiPartID);
            return true;
        }

        #endregion

        #region Update check

        private void updateCheckerClient_NewVersionAvailableEvent(object sender, com.torratia.appupdaterclient.com.torratia.updateservice.NewVersionAvailableCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null || e.Cancelled)
                {
                    if (_showMessageIfUpdateNotAvailable)
                        MessageBoxShow("Unable to check for an update at this time.", "Check For Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (e.Result)
                {
                    if (MessageBoxShow(String.Format("Version {0} of {1} is available. Download it now?", e.newVersion, Application.ProductName), "Update Available", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        com.torratia.applicationdownloader.Downloader downloader = new com.torratia.applicationdownloader.Downloader();
                        downloader.ProductName = Application.ProductName;
                        downloader.StartDownload(e.updatePath, Path.Combine(ZipHelper.GetTempPath(), Path.GetFileName(e.updatePath)));
                        downloader.ShowDialog(this);
                    }
                }
                else if (_showMessageIfUpdateNotAvailable)
                {
                    MessageBoxShow(String.Format("{0} is up to date.", Application.ProductName), "Check For Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            finally
            {
                _showMessageIfUpdateNotAvailable = false;
            }
        }

        #endregion
    }
}
