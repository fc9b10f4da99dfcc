namespace com.torratia.eftp.server.windows
{
    partial class Monitor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Monitor));
            this.cboAccounts = new System.Windows.Forms.ComboBox();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.cmdExpandCollapse = new System.Windows.Forms.Button();
            this.cmdStart = new System.Windows.Forms.Button();
            this.cmdStop = new System.Windows.Forms.Button();
            this.cmdPause = new System.Windows.Forms.Button();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editFiltersToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.editAccountsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAccountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.enableTraceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runAsServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.extensionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.resetSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdateAtStartupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpOnlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLogFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.supportRequestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailProgressBar = new System.Windows.Forms.ProgressBar();
            this.emailServiceController = new System.ServiceProcess.ServiceController();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolTrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripEditFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAccounts = new System.Windows.Forms.ToolStripComboBox();
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdResetRead = new System.Windows.Forms.Button();
            this.lblErrorCountDesc = new System.Windows.Forms.Label();
            this.lblErrorCount = new System.Windows.Forms.Label();
            this.eventLogEmailError = new System.Diagnostics.EventLog();
            this.backgroundProcessEmail = new System.ComponentModel.BackgroundWorker();
            this.cbContinuousPoll = new System.Windows.Forms.CheckBox();
            this.txtPollInterval = new System.Windows.Forms.TextBox();
            this.timerPoll = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripEmailsReadCounter = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusEmailErrorsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusEmailErrors = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripCurrentEmailAccount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.emailLog = new System.Windows.Forms.RichTextBox();
            this.cmdResetCounters = new System.Windows.Forms.Button();
            this.forumsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMain.SuspendLayout();
            this.toolTrayMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventLogEmailError)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            this.cboAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAccounts.FormattingEnabled = true;
            this.cboAccounts.Location = new System.Drawing.Point(13, 27);
            this.cboAccounts.Name = "cboAccounts";
            this.cboAccounts.Size = new System.Drawing.Size(201, 21);
            this.cboAccounts.TabIndex = 0;
            this.cboAccounts.VisibleChanged += new System.EventHandler(this.cboAccounts_VisibleChanged);
            this.cboAccounts.SelectedIndexChanged += new System.EventHandler(this.cboAccounts_SelectedIndexChanged);
            // 
            // panelStatus
            // 
            this.panelStatus.AutoScroll = true;
            this.panelStatus.Location = new System.Drawing.Point(12, 71);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(210, 233);
            this.panelStatus.TabIndex = 1;
            // 
            // cmdExpandCollapse
            // 
            this.cmdExpandCollapse.Location = new System.Drawing.Point(222, 176);
            this.cmdExpandCollapse.Name = "cmdExpandCollapse";
            this.cmdExpandCollapse.Size = new System.Drawing.Size(28, 23);
            this.cmdExpandCollapse.TabIndex = 3;
            this.cmdExpandCollapse.Text = ">>";
            this.cmdExpandCollapse.UseVisualStyleBackColor = true;
            this.cmdExpandCollapse.Click += new System.EventHandler(this.cmdExpandCollapse_Click);
            // 
            // cmdStart
            // 
            this.cmdStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdStart.Location = new System.Drawing.Point(20, 336);
            this.cmdStart.Name = "cmdStart";
            this.cmdStart.Size = new System.Drawing.Size(75, 23);
            this.cmdStart.TabIndex = 4;
            this.cmdStart.Text = "Start";
            this.cmdStart.UseVisualStyleBackColor = true;
            this.cmdStart.Click += new System.EventHandler(this.cmdStart_Click);
            this.cmdStart.EnabledChanged += new System.EventHandler(this.cmdStart_EnabledChanged);
            // 
            // cmdStop
            // 
            this.cmdStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdStop.Enabled = false;
            this.cmdStop.Location = new System.Drawing.Point(127, 336);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(75, 23);
            this.cmdStop.TabIndex = 5;
            this.cmdStop.Text = "Stop";
            this.cmdStop.UseVisualStyleBackColor = true;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            this.cmdStop.EnabledChanged += new System.EventHandler(this.cmdStop_EnabledChanged);
            // 
            // cmdPause
            // 
            this.cmdPause.Location = new System.Drawing.Point(194, 357);
            this.cmdPause.Name = "cmdPause";
            this.cmdPause.Size = new System.Drawing.Size(75, 23);
            this.cmdPause.TabIndex = 6;
            this.cmdPause.Text = "Pause";
            this.cmdPause.UseVisualStyleBackColor = true;
            this.cmdPause.Visible = false;
            this.cmdPause.Click += new System.EventHandler(this.cmdPause_Click);
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.propertiesToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(575, 24);
            this.menuStripMain.TabIndex = 8;
            this.menuStripMain.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editFiltersToolStripMenuItem1,
            this.editAccountsToolStripMenuItem,
            this.deleteAccountToolStripMenuItem,
            this.toolStripSeparator3,
            this.enableTraceToolStripMenuItem,
            this.runAsServiceToolStripMenuItem,
            this.toolStripSeparator4,
            this.propertiesToolStripMenuItem1,
            this.toolStripSeparator5,
            this.extensionsToolStripMenuItem,
            this.toolStripSeparator6,
            this.resetSettingsToolStripMenuItem,
            this.checkForUpdateAtStartupToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // editFiltersToolStripMenuItem1
            // 
            this.editFiltersToolStripMenuItem1.Name = "editFiltersToolStripMenuItem1";
            this.editFiltersToolStripMenuItem1.Size = new System.Drawing.Size(226, 22);
            this.editFiltersToolStripMenuItem1.Text = "Edit Filters";
            this.editFiltersToolStripMenuItem1.Click += new System.EventHandler(this.editFiltersToolStripMenuItem_Click);
            // 
            // editAccountsToolStripMenuItem
            // 
            this.editAccountsToolStripMenuItem.Name = "editAccountsToolStripMenuItem";
            this.editAccountsToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.editAccountsToolStripMenuItem.Text = "Edit Accounts";
            this.editAccountsToolStripMenuItem.Click += new System.EventHandler(this.editAccountsToolStripMenuItem_Click);
            // 
            // deleteAccountToolStripMenuItem
            // 
            this.deleteAccountToolStripMenuItem.Name = "deleteAccountToolStripMenuItem";
            this.deleteAccountToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.deleteAccountToolStripMenuItem.Text = "Delete Account";
            this.deleteAccountToolStripMenuItem.Click += new System.EventHandler(this.deleteAccountToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(223, 6);
            // 
            // enableTraceToolStripMenuItem
            // 
            this.enableTraceToolStripMenuItem.CheckOnClick = true;
            this.enableTraceToolStripMenuItem.Name = "enableTraceToolStripMenuItem";
            this.enableTraceToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.enableTraceToolStripMenuItem.Text = "Enable EmailTrace";
            this.enableTraceToolStripMenuItem.Click += new System.EventHandler(this.enableTraceToolStripMenuItem_Click);
            // 
            // runAsServiceToolStripMenuItem
            // 
            this.runAsServiceToolStripMenuItem.CheckOnClick = true;
            this.runAsServiceToolStripMenuItem.Name = "runAsServiceToolStripMenuItem";
            this.runAsServiceToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.runAsServiceToolStripMenuItem.Text = "Run as Service";
            this.runAsServiceToolStripMenuItem.Visible = false;
            this.runAsServiceToolStripMenuItem.Click += new System.EventHandler(this.runAsServiceToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(223, 6);
            // 
            // propertiesToolStripMenuItem1
            // 
            this.propertiesToolStripMenuItem1.Name = "propertiesToolStripMenuItem1";
            this.propertiesToolStripMenuItem1.Size = new System.Drawing.Size(226, 22);
            this.propertiesToolStripMenuItem1.Text = "Properties";
            this.propertiesToolStripMenuItem1.Click += new System.EventHandler(this.propertiesToolStripMenuItem1_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(223, 6);
            // 
            // extensionsToolStripMenuItem
            // 
            this.extensionsToolStripMenuItem.Name = "extensionsToolStripMenuItem";
            this.extensionsToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.extensionsToolStripMenuItem.Text = "Plug-ins";
            this.extensionsToolStripMenuItem.Click += new System.EventHandler(this.extensionsToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(223, 6);
            // 
            // resetSettingsToolStripMenuItem
            // 
            this.resetSettingsToolStripMenuItem.Name = "resetSettingsToolStripMenuItem";
            this.resetSettingsToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.resetSettingsToolStripMenuItem.Text = "Reset Settings";
            this.resetSettingsToolStripMenuItem.Click += new System.EventHandler(this.resetSettingsToolStripMenuItem_Click);
            // 
            // checkForUpdateAtStartupToolStripMenuItem
            // 
            this.checkForUpdateAtStartupToolStripMenuItem.CheckOnClick = true;
            this.checkForUpdateAtStartupToolStripMenuItem.Name = "checkForUpdateAtStartupToolStripMenuItem";
            this.checkForUpdateAtStartupToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.checkForUpdateAtStartupToolStripMenuItem.Text = "Check for Updates at Startup";
            this.checkForUpdateAtStartupToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateAtStartupToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(118, 20);
            this.propertiesToolStripMenuItem.Text = "Extension Properties";
            this.propertiesToolStripMenuItem.Visible = false;
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpOnlineToolStripMenuItem,
            this.checkForUpdateToolStripMenuItem,
            this.openLogFolderToolStripMenuItem,
            this.toolStripSeparator7,
            this.supportRequestToolStripMenuItem,
            this.forumsToolStripMenuItem,
            this.toolStripSeparator8,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpOnlineToolStripMenuItem
            // 
            this.helpOnlineToolStripMenuItem.Name = "helpOnlineToolStripMenuItem";
            this.helpOnlineToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.helpOnlineToolStripMenuItem.Text = "Help Online";
            this.helpOnlineToolStripMenuItem.Click += new System.EventHandler(this.helpOnlineToolStripMenuItem_Click);
            // 
            // checkForUpdateToolStripMenuItem
            // 
            this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
            this.checkForUpdateToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.checkForUpdateToolStripMenuItem.Text = "Check for Update";
            this.checkForUpdateToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            // 
            // openLogFolderToolStripMenuItem
            // 
            this.openLogFolderToolStripMenuItem.Name = "openLogFolderToolStripMenuItem";
            this.openLogFolderToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.openLogFolderToolStripMenuItem.Text = "Open Log Folder";
            this.openLogFolderToolStripMenuItem.Click += new System.EventHandler(this.openLogFolderToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(166, 6);
            // 
            // supportRequestToolStripMenuItem
            // 
            this.supportRequestToolStripMenuItem.Name = "supportRequestToolStripMenuItem";
            this.supportRequestToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.supportRequestToolStripMenuItem.Text = "Support Request";
            this.supportRequestToolStripMenuItem.Click += new System.EventHandler(this.supportRequestToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(166, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // emailProgressBar
            // 
            this.emailProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.emailProgressBar.Location = new System.Drawing.Point(21, 365);
            this.emailProgressBar.Name = "emailProgressBar";
            this.emailProgressBar.Size = new System.Drawing.Size(180, 23);
            this.emailProgressBar.TabIndex = 9;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipText = "TipText";
            this.notifyIcon1.BalloonTipTitle = "TipTitle";
            this.notifyIcon1.ContextMenuStrip = this.toolTrayMenu;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "EFTPS";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseMove);
            // 
            // toolTrayMenu
            // 
            this.toolTrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripEditFilters,
            this.toolStripSeparator1,
            this.toolStripAccounts,
            this.restoreToolStripMenuItem,
            this.toolStripSeparator2,
            this.startToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.exitToolStripMenuItem1});
            this.toolTrayMenu.Name = "toolTrayMenu";
            this.toolTrayMenu.Size = new System.Drawing.Size(182, 151);
            this.toolTrayMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolTrayMenu_ItemClicked);
            this.toolTrayMenu.Opening += new System.ComponentModel.CancelEventHandler(this.toolTrayMenu_Opening);
            // 
            // toolStripEditFilters
            // 
            this.toolStripEditFilters.Name = "toolStripEditFilters";
            this.toolStripEditFilters.Size = new System.Drawing.Size(181, 22);
            this.toolStripEditFilters.Text = "Edit Filters";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // toolStripAccounts
            // 
            this.toolStripAccounts.Items.AddRange(new object[] {
            "All Accounts"});
            this.toolStripAccounts.Name = "toolStripAccounts";
            this.toolStripAccounts.Size = new System.Drawing.Size(121, 21);
            this.toolStripAccounts.ToolTipText = "Accounts";
            this.toolStripAccounts.SelectedIndexChanged += new System.EventHandler(this.toolStripAccounts_SelectedIndexChanged);
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.restoreToolStripMenuItem.Text = "Restore";
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.startToolStripMenuItem.Text = "Start";
            this.startToolStripMenuItem.Visible = false;
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Enabled = false;
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.stopToolStripMenuItem.Text = "Stop";
            this.stopToolStripMenuItem.Visible = false;
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(181, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // cmdResetRead
            // 
            this.cmdResetRead.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdResetRead.Location = new System.Drawing.Point(72, 394);
            this.cmdResetRead.Name = "cmdResetRead";
            this.cmdResetRead.Size = new System.Drawing.Size(75, 23);
            this.cmdResetRead.TabIndex = 10;
            this.cmdResetRead.Text = "Reset Read";
            this.cmdResetRead.UseVisualStyleBackColor = true;
            this.cmdResetRead.Visible = false;
            this.cmdResetRead.Click += new System.EventHandler(this.cmdResetRead_Click);
            // 
            // lblErrorCountDesc
            // 
            this.lblErrorCountDesc.AutoSize = true;
            this.lblErrorCountDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrorCountDesc.Location = new System.Drawing.Point(258, 28);
            this.lblErrorCountDesc.Name = "lblErrorCountDesc";
            this.lblErrorCountDesc.Size = new System.Drawing.Size(122, 16);
            this.lblErrorCountDesc.TabIndex = 11;
            this.lblErrorCountDesc.Text = "Message Errors:";
            this.lblErrorCountDesc.Visible = false;
            // 
            // lblErrorCount
            // 
            this.lblErrorCount.AutoSize = true;
            this.lblErrorCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrorCount.Location = new System.Drawing.Point(386, 28);
            this.lblErrorCount.Name = "lblErrorCount";
            this.lblErrorCount.Size = new System.Drawing.Size(16, 16);
            this.lblErrorCount.TabIndex = 12;
            this.lblErrorCount.Text = "0";
            this.lblErrorCount.Visible = false;
            // 
            // eventLogEmailError
            // 
            this.eventLogEmailError.SynchronizingObject = this;
            // 
            // backgroundProcessEmail
            // 
            this.backgroundProcessEmail.WorkerReportsProgress = true;
            this.backgroundProcessEmail.WorkerSupportsCancellation = true;
            this.backgroundProcessEmail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundProcessEmail_DoWork);
            this.backgroundProcessEmail.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundProcessEmail_RunWorkerCompleted);
            this.backgroundProcessEmail.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundProcessEmail_ProgressChanged);
            // 
            // cbContinuousPoll
            // 
            this.cbContinuousPoll.AutoSize = true;
            this.cbContinuousPoll.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbContinuousPoll.Location = new System.Drawing.Point(13, 311);
            this.cbContinuousPoll.Name = "cbContinuousPoll";
            this.cbContinuousPoll.Size = new System.Drawing.Size(134, 20);
            this.cbContinuousPoll.TabIndex = 14;
            this.cbContinuousPoll.Text = "Continuous Poll";
            this.cbContinuousPoll.UseVisualStyleBackColor = true;
            this.cbContinuousPoll.CheckedChanged += new System.EventHandler(this.cbContinuousPoll_CheckedChanged);
            // 
            // txtPollInterval
            // 
            this.txtPollInterval.Location = new System.Drawing.Point(166, 310);
            this.txtPollInterval.Name = "txtPollInterval";
            this.txtPollInterval.Size = new System.Drawing.Size(48, 20);
            this.txtPollInterval.TabIndex = 15;
            this.txtPollInterval.Text = "15";
            this.txtPollInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPollInterval.Visible = false;
            this.txtPollInterval.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPollInterval_KeyDown);
            // 
            // timerPoll
            // 
            this.timerPoll.Tick += new System.EventHandler(this.timerPoll_Tick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripEmailsReadCounter,
            this.toolStripStatusEmailErrorsLabel,
            this.toolStripStatusEmailErrors,
            this.toolStripStatus,
            this.toolStripCurrentEmailAccount,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 423);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(575, 22);
            this.statusStrip1.TabIndex = 16;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(68, 17);
            this.toolStripStatusLabel1.Text = "Emails Read:";
            // 
            // toolStripEmailsReadCounter
            // 
            this.toolStripEmailsReadCounter.Name = "toolStripEmailsReadCounter";
            this.toolStripEmailsReadCounter.Size = new System.Drawing.Size(13, 17);
            this.toolStripEmailsReadCounter.Text = "0";
            // 
            // toolStripStatusEmailErrorsLabel
            // 
            this.toolStripStatusEmailErrorsLabel.Name = "toolStripStatusEmailErrorsLabel";
            this.toolStripStatusEmailErrorsLabel.Size = new System.Drawing.Size(40, 17);
            this.toolStripStatusEmailErrorsLabel.Text = "Errors:";
            // 
            // toolStripStatusEmailErrors
            // 
            this.toolStripStatusEmailErrors.Name = "toolStripStatusEmailErrors";
            this.toolStripStatusEmailErrors.Size = new System.Drawing.Size(13, 17);
            this.toolStripStatusEmailErrors.Text = "0";
            // 
            // toolStripStatus
            // 
            this.toolStripStatus.Name = "toolStripStatus";
            this.toolStripStatus.Size = new System.Drawing.Size(324, 17);
            this.toolStripStatus.Spring = true;
            // 
            // toolStripCurrentEmailAccount
            // 
            this.toolStripCurrentEmailAccount.Name = "toolStripCurrentEmailAccount";
            this.toolStripCurrentEmailAccount.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // emailLog
            // 
            this.emailLog.AcceptsTab = true;
            this.emailLog.BackColor = System.Drawing.SystemColors.Control;
            this.emailLog.Location = new System.Drawing.Point(256, 54);
            this.emailLog.Name = "emailLog";
            this.emailLog.Size = new System.Drawing.Size(313, 333);
            this.emailLog.TabIndex = 17;
            this.emailLog.Text = "";
            this.emailLog.WordWrap = false;
            // 
            // cmdResetCounters
            // 
            this.cmdResetCounters.Location = new System.Drawing.Point(62, 48);
            this.cmdResetCounters.Name = "cmdResetCounters";
            this.cmdResetCounters.Size = new System.Drawing.Size(96, 21);
            this.cmdResetCounters.TabIndex = 18;
            this.cmdResetCounters.Text = "Reset Counters";
            this.cmdResetCounters.UseVisualStyleBackColor = true;
            this.cmdResetCounters.Click += new System.EventHandler(this.cmdResetCounters_Click);
            // 
            // forumsToolStripMenuItem
            // 
            this.forumsToolStripMenuItem.Name = "forumsToolStripMenuItem";
            this.forumsToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.forumsToolStripMenuItem.Text = "Forums";
            this.forumsToolStripMenuItem.Click += new System.EventHandler(this.forumsToolStripMenuItem_Click);
            // 
            // Monitor
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(575, 445);
            this.Controls.Add(this.cmdResetCounters);
            this.Controls.Add(this.emailLog);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.txtPollInterval);
            this.Controls.Add(this.cbContinuousPoll);
            this.Controls.Add(this.lblErrorCount);
            this.Controls.Add(this.lblErrorCountDesc);
            this.Controls.Add(this.cmdResetRead);
            this.Controls.Add(this.emailProgressBar);
            this.Controls.Add(this.cmdPause);
            this.Controls.Add(this.cmdStop);
            this.Controls.Add(this.cmdStart);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.cmdExpandCollapse);
            this.Controls.Add(this.cboAccounts);
            this.Controls.Add(this.menuStripMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStripMain;
            this.MaximizeBox = false;
            this.Name = "Monitor";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Monitor";
            this.Load += new System.EventHandler(this.Monitor_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Monitor_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Monitor_DragEnter);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Monitor_FormClosing);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.toolTrayMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.eventLogEmailError)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox cboAccounts;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Button cmdExpandCollapse;
        private System.Windows.Forms.Button cmdStart;
        private System.Windows.Forms.Button cmdStop;
        private System.Windows.Forms.Button cmdPause;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ProgressBar emailProgressBar;
        private System.ServiceProcess.ServiceController emailServiceController;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip toolTrayMenu;
        private System.Windows.Forms.ToolStripMenuItem toolStripEditFilters;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripComboBox toolStripAccounts;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editFiltersToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem editAccountsToolStripMenuItem;
        private System.Windows.Forms.Button cmdResetRead;
        private System.Windows.Forms.Label lblErrorCountDesc;
        private System.Windows.Forms.Label lblErrorCount;
        private System.Diagnostics.EventLog eventLogEmailError;
        private System.ComponentModel.BackgroundWorker backgroundProcessEmail;
        private System.Windows.Forms.CheckBox cbContinuousPoll;
        private System.Windows.Forms.TextBox txtPollInterval;
        private System.Windows.Forms.Timer timerPoll;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripEmailsReadCounter;
        private System.Windows.Forms.ToolStripStatusLabel toolStripCurrentEmailAccount;
        private System.Windows.Forms.ToolStripMenuItem enableTraceToolStripMenuItem;
        private System.Windows.Forms.RichTextBox emailLog;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runAsServiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusEmailErrorsLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusEmailErrors;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatus;
        private System.Windows.Forms.ToolStripMenuItem deleteAccountToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem extensionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem resetSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdateAtStartupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpOnlineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripMenuItem openLogFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.Button cmdResetCounters;
        private System.Windows.Forms.ToolStripMenuItem supportRequestToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem forumsToolStripMenuItem;
    }
}
