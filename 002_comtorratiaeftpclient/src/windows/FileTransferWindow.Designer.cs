namespace com.torratia.eftp.client.windows
{
    partial class FileTransferWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileTransferWindow));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editAccountsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editTargetAccountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteEmailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diagnoseModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.includeDirectoryFileSizesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allowFileOverwritingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pollIntervalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPollInterval = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.clearReadMessagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetWarningsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.extensionsLoadedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLogFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpOnlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.forumsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportRequestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblAccounts = new System.Windows.Forms.Label();
            this.cboAccounts = new System.Windows.Forms.ComboBox();
            this.lblRecipient = new System.Windows.Forms.Label();
            this.cboRecipientEmailAddress = new System.Windows.Forms.ComboBox();
            this.cmdEditTargetAccount = new System.Windows.Forms.Button();
            this.lblMaxAttachmentSize = new System.Windows.Forms.Label();
            this.cboMaxAttachmentSize = new System.Windows.Forms.ComboBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.directoriesLocal = new com.torratia.eftp.client.controls.Directories();
            this.directories1 = new com.torratia.eftp.client.controls.Directories();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.queueList1 = new com.torratia.eftp.client.controls.QueueList();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripActionNotification = new System.Windows.Forms.ToolStripStatusLabel();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolTrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripAccounts = new System.Windows.Forms.ToolStripComboBox();
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.checkEmailTimer = new System.Windows.Forms.Timer(this.components);
            this.pollEmailTrigger = new System.Windows.Forms.Timer(this.components);
            this.statusAttentionTimer = new System.Windows.Forms.Timer(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuStrip1.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolTrayMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(984, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editAccountsToolStripMenuItem,
            this.editTargetAccountToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            this.editAccountsToolStripMenuItem.Name = "editAccountsToolStripMenuItem";
            this.editAccountsToolStripMenuItem.Text = "Edit Email Account...";
            this.editAccountsToolStripMenuItem.Click += new System.EventHandler(this.editAccountsToolStripMenuItem_Click);
            this.editTargetAccountToolStripMenuItem.Name = "editTargetAccountToolStripMenuItem";
            this.editTargetAccountToolStripMenuItem.Text = "Edit Target...";
            this.editTargetAccountToolStripMenuItem.Click += new System.EventHandler(this.editTargetAccountToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteEmailsToolStripMenuItem,
            this.diagnoseModeToolStripMenuItem,
            this.includeDirectoryFileSizesToolStripMenuItem,
            this.allowFileOverwritingToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem,
            this.pollIntervalToolStripMenuItem,
            this.toolStripSeparator2,
            this.clearReadMessagesToolStripMenuItem,
            this.resetWarningsToolStripMenuItem,
            this.resetSettingsToolStripMenuItem,
            this.toolStripSeparator3,
            this.extensionsLoadedToolStripMenuItem,
            this.openLogFolderToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "&Options";
            this.deleteEmailsToolStripMenuItem.CheckOnClick = true;
            this.deleteEmailsToolStripMenuItem.Name = "deleteEmailsToolStripMenuItem";
            this.deleteEmailsToolStripMenuItem.Text = "Delete Emails";
            this.deleteEmailsToolStripMenuItem.Click += new System.EventHandler(this.deleteEmailsToolStripMenuItem_Click);
            this.diagnoseModeToolStripMenuItem.CheckOnClick = true;
            this.diagnoseModeToolStripMenuItem.Name = "diagnoseModeToolStripMenuItem";
            this.diagnoseModeToolStripMenuItem.Text = "Diagnose Mode";
            this.diagnoseModeToolStripMenuItem.Click += new System.EventHandler(this.diagnoseModeToolStripMenuItem_Click);
            this.includeDirectoryFileSizesToolStripMenuItem.CheckOnClick = true;
            this.includeDirectoryFileSizesToolStripMenuItem.Name = "includeDirectoryFileSizesToolStripMenuItem";
            this.includeDirectoryFileSizesToolStripMenuItem.Text = "Include Directory File Sizes";
            this.includeDirectoryFileSizesToolStripMenuItem.Click += new System.EventHandler(this.includeDirectoryFileSizesToolStripMenuItem_Click);
            this.allowFileOverwritingToolStripMenuItem.CheckOnClick = true;
            this.allowFileOverwritingToolStripMenuItem.Name = "allowFileOverwritingToolStripMenuItem";
            this.allowFileOverwritingToolStripMenuItem.Text = "Allow File Overwriting";
            this.allowFileOverwritingToolStripMenuItem.Click += new System.EventHandler(this.allowFileOverwritingToolStripMenuItem_Click);
            this.checkForUpdatesToolStripMenuItem.CheckOnClick = true;
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Text = "Check For Updates At Startup";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            this.pollIntervalToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPollInterval});
            this.pollIntervalToolStripMenuItem.Name = "pollIntervalToolStripMenuItem";
            this.pollIntervalToolStripMenuItem.Text = "Poll Interval (seconds)";
            this.toolStripPollInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripPollInterval.Items.AddRange(new object[] {
            "10",
            "20",
            "30",
            "60",
            "120",
            "300"});
            this.toolStripPollInterval.Name = "toolStripPollInterval";
            this.toolStripPollInterval.SelectedIndexChanged += new System.EventHandler(this.toolStripPollInterval_SelectedIndexChanged);
            this.toolStripPollInterval.DropDownClosed += new System.EventHandler(this.toolStripPollInterval_DropDownClosed);
            this.clearReadMessagesToolStripMenuItem.Name = "clearReadMessagesToolStripMenuItem";
            this.clearReadMessagesToolStripMenuItem.Text = "Clear Read Messages";
            this.clearReadMessagesToolStripMenuItem.Click += new System.EventHandler(this.clearReadMessagesToolStripMenuItem_Click);
            this.resetWarningsToolStripMenuItem.Name = "resetWarningsToolStripMenuItem";
            this.resetWarningsToolStripMenuItem.Text = "Reset Warnings";
            this.resetWarningsToolStripMenuItem.Click += new System.EventHandler(this.resetWarningsToolStripMenuItem_Click);
            this.resetSettingsToolStripMenuItem.Name = "resetSettingsToolStripMenuItem";
            this.resetSettingsToolStripMenuItem.Text = "Reset All Settings";
            this.resetSettingsToolStripMenuItem.Click += new System.EventHandler(this.resetSettingsToolStripMenuItem_Click);
            this.extensionsLoadedToolStripMenuItem.Name = "extensionsLoadedToolStripMenuItem";
            this.extensionsLoadedToolStripMenuItem.Text = "Extensions Loaded...";
            this.extensionsLoadedToolStripMenuItem.Click += new System.EventHandler(this.extensionsLoadedToolStripMenuItem_Click);
            this.openLogFolderToolStripMenuItem.Name = "openLogFolderToolStripMenuItem";
            this.openLogFolderToolStripMenuItem.Text = "Open Log Folder";
            this.openLogFolderToolStripMenuItem.Click += new System.EventHandler(this.openLogFolderToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpOnlineToolStripMenuItem,
            this.forumsToolStripMenuItem,
            this.supportRequestToolStripMenuItem,
            this.checkForUpdateToolStripMenuItem,
            this.toolStripSeparator4,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            this.helpOnlineToolStripMenuItem.Name = "helpOnlineToolStripMenuItem";
            this.helpOnlineToolStripMenuItem.Text = "Help Online";
            this.helpOnlineToolStripMenuItem.Click += new System.EventHandler(this.helpOnlineToolStripMenuItem_Click);
            this.forumsToolStripMenuItem.Name = "forumsToolStripMenuItem";
            this.forumsToolStripMenuItem.Text = "Forums";
            this.forumsToolStripMenuItem.Click += new System.EventHandler(this.forumsToolStripMenuItem_Click);
            this.supportRequestToolStripMenuItem.Name = "supportRequestToolStripMenuItem";
            this.supportRequestToolStripMenuItem.Text = "Support Request...";
            this.supportRequestToolStripMenuItem.Click += new System.EventHandler(this.supportRequestToolStripMenuItem_Click);
            this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
            this.checkForUpdateToolStripMenuItem.Text = "Check For Update";
            this.checkForUpdateToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lblAccounts);
            this.panelTop.Controls.Add(this.cboAccounts);
            this.panelTop.Controls.Add(this.lblRecipient);
            this.panelTop.Controls.Add(this.cboRecipientEmailAddress);
            this.panelTop.Controls.Add(this.cmdEditTargetAccount);
            this.panelTop.Controls.Add(this.lblMaxAttachmentSize);
            this.panelTop.Controls.Add(this.cboMaxAttachmentSize);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 24);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(984, 34);
            this.panelTop.TabIndex = 1;
            this.lblAccounts.AutoSize = true;
            this.lblAccounts.Location = new System.Drawing.Point(6, 10);
            this.lblAccounts.Name = "lblAccounts";
            this.lblAccounts.Text = "Account";
            this.cboAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAccounts.Location = new System.Drawing.Point(58, 6);
            this.cboAccounts.Name = "cboAccounts";
            this.cboAccounts.Size = new System.Drawing.Size(210, 21);
            this.cboAccounts.TabIndex = 0;
            this.cboAccounts.SelectedIndexChanged += new System.EventHandler(this.cboAccounts_SelectedIndexChanged);
            this.lblRecipient.AutoSize = true;
            this.lblRecipient.Location = new System.Drawing.Point(282, 10);
            this.lblRecipient.Name = "lblRecipient";
            this.lblRecipient.Text = "Target";
            this.cboRecipientEmailAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRecipientEmailAddress.Location = new System.Drawing.Point(326, 6);
            this.cboRecipientEmailAddress.Name = "cboRecipientEmailAddress";
            this.cboRecipientEmailAddress.Size = new System.Drawing.Size(230, 21);
            this.cboRecipientEmailAddress.TabIndex = 1;
            this.cboRecipientEmailAddress.SelectedIndexChanged += new System.EventHandler(this.cboRecipientEmailAddress_SelectedIndexChanged);
            this.cboRecipientEmailAddress.Validating += new System.ComponentModel.CancelEventHandler(this.cboRecipientEmailAddress_Validating);
            this.cmdEditTargetAccount.Location = new System.Drawing.Point(560, 5);
            this.cmdEditTargetAccount.Name = "cmdEditTargetAccount";
            this.cmdEditTargetAccount.Size = new System.Drawing.Size(50, 23);
            this.cmdEditTargetAccount.TabIndex = 2;
            this.cmdEditTargetAccount.Text = "Edit";
            this.cmdEditTargetAccount.UseVisualStyleBackColor = true;
            this.cmdEditTargetAccount.Click += new System.EventHandler(this.cmdEditTargetAccount_Click);
            this.lblMaxAttachmentSize.AutoSize = true;
            this.lblMaxAttachmentSize.Location = new System.Drawing.Point(626, 10);
            this.lblMaxAttachmentSize.Name = "lblMaxAttachmentSize";
            this.lblMaxAttachmentSize.Text = "Max attachment (bytes)";
            this.cboMaxAttachmentSize.Items.AddRange(new object[] {
            "1,048,576",
            "2,097,152",
            "5,242,880",
            "10,000,000"});
            this.cboMaxAttachmentSize.Location = new System.Drawing.Point(752, 6);
            this.cboMaxAttachmentSize.Name = "cboMaxAttachmentSize";
            this.cboMaxAttachmentSize.Size = new System.Drawing.Size(110, 21);
            this.cboMaxAttachmentSize.TabIndex = 3;
            this.cboMaxAttachmentSize.SelectedIndexChanged += new System.EventHandler(this.cboMaxAttachmentSize_SelectedIndexChanged);
            this.cboMaxAttachmentSize.TextUpdate += new System.EventHandler(this.cboMaxAttachmentSize_TextUpdate);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 58);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.directoriesLocal);
            this.splitContainer1.Panel2.Controls.Add(this.directories1);
            this.splitContainer1.Size = new System.Drawing.Size(984, 389);
            this.splitContainer1.SplitterDistance = 490;
            this.splitContainer1.TabIndex = 2;
            this.directoriesLocal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.directoriesLocal.Name = "directoriesLocal";
            this.directoriesLocal.TabIndex = 0;
            this.directories1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.directories1.Name = "directories1";
            this.directories1.TabIndex = 0;
            this.directories1.Load += new System.EventHandler(this.directories1_Load);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.txtLog);
            this.panelBottom.Controls.Add(this.queueList1);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 447);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(984, 189);
            this.panelBottom.TabIndex = 3;
            this.queueList1.Dock = System.Windows.Forms.DockStyle.Top;
            this.queueList1.Name = "queueList1";
            this.queueList1.Size = new System.Drawing.Size(984, 131);
            this.queueList1.TabIndex = 0;
            this.queueList1.Load += new System.EventHandler(this.queueList1_Load);
            this.queueList1.ExpandEvent += new System.EventHandler(this.queueList1_ExpandEvent);
            this.queueList1.CollapseEvent += new System.EventHandler(this.queueList1_CollapseEvent);
            this.txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.TabIndex = 1;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatus,
            this.toolStripActionNotification});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.TabIndex = 4;
            this.toolStripStatus.Name = "toolStripStatus";
            this.toolStripStatus.Spring = true;
            this.toolStripStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatus.Text = "Ready";
            this.toolStripActionNotification.Name = "toolStripActionNotification";
            this.toolStripActionNotification.Visible = false;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.toolTrayMenu;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "EFTP Client";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            this.notifyIcon1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseMove);
            // 
            // toolTrayMenu
            // 
            this.toolTrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripAccounts,
            this.restoreToolStripMenuItem,
            this.exitToolStripMenuItem1});
            this.toolTrayMenu.Name = "toolTrayMenu";
            this.toolTrayMenu.Opening += new System.ComponentModel.CancelEventHandler(this.toolTrayMenu_Opening);
            this.toolTrayMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolTrayMenu_ItemClicked);
            this.toolStripAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripAccounts.Name = "toolStripAccounts";
            this.toolStripAccounts.SelectedIndexChanged += new System.EventHandler(this.toolStripAccounts_SelectedIndexChanged);
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.Text = "Restore";
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // timers
            // 
            this.checkEmailTimer.Interval = 30000;
            this.checkEmailTimer.Tick += new System.EventHandler(this.checkEmailTimer_Tick);
            this.pollEmailTrigger.Interval = 2000;
            this.pollEmailTrigger.Tick += new System.EventHandler(this.pollEmailTrigger_Tick);
            this.statusAttentionTimer.Interval = 500;
            this.statusAttentionTimer.Tick += new System.EventHandler(this.statusAttentionTimer_Tick);
            this.errorProvider1.ContainerControl = this;
            // 
            // FileTransferWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 658);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(800, 500);
            this.Name = "FileTransferWindow";
            this.Text = "EFTP Client";
            this.Load += new System.EventHandler(this.FileTransferWindow_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileTransferWindow_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolTrayMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editAccountsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editTargetAccountToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteEmailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diagnoseModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem includeDirectoryFileSizesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allowFileOverwritingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pollIntervalToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripPollInterval;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem clearReadMessagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetWarningsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem extensionsLoadedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openLogFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpOnlineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem forumsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportRequestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label lblAccounts;
        private System.Windows.Forms.ComboBox cboAccounts;
        private System.Windows.Forms.Label lblRecipient;
        private System.Windows.Forms.ComboBox cboRecipientEmailAddress;
        private System.Windows.Forms.Button cmdEditTargetAccount;
        private System.Windows.Forms.Label lblMaxAttachmentSize;
        private System.Windows.Forms.ComboBox cboMaxAttachmentSize;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private com.torratia.eftp.client.controls.Directories directoriesLocal;
        private com.torratia.eftp.client.controls.Directories directories1;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.TextBox txtLog;
        private com.torratia.eftp.client.controls.QueueList queueList1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripActionNotification;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip toolTrayMenu;
        private System.Windows.Forms.ToolStripComboBox toolStripAccounts;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.Timer checkEmailTimer;
        private System.Windows.Forms.Timer pollEmailTrigger;
        private System.Windows.Forms.Timer statusAttentionTimer;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
