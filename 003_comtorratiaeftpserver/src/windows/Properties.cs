using System;
using System.IO;
using System.Windows.Forms;

namespace com.torratia.eftp.server.windows
{
    /// <summary>
    /// Tools › Properties: filter-match logging (on/off, log file, days kept; 0 keeps every file)
    /// and exception e-mails (on/off, address). Monitor fills the values before ShowDialog and
    /// stores them in Settings when it returns OK. The class sits in the windows namespace so it
    /// does not clash with the com.torratia.eftp.server.Properties settings namespace.
    /// </summary>
    public class Properties : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupFilterLog;
        private System.Windows.Forms.CheckBox cbEnableFilterLogging;
        private System.Windows.Forms.Label lblFilterLogPath;
        private System.Windows.Forms.TextBox txtFilterLogPath;
        private System.Windows.Forms.Button cmdBrowse;
        private System.Windows.Forms.Label lblRetention;
        private System.Windows.Forms.NumericUpDown numRetentionDays;
        private System.Windows.Forms.GroupBox groupExceptions;
        private System.Windows.Forms.CheckBox cbEnableExceptionEmails;
        private System.Windows.Forms.Label lblExceptionEmailAddress;
        private System.Windows.Forms.TextBox txtExceptionEmailAddress;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;

        public Properties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The log file; the day is added before its extension (filter.log → filter20240131.log).
        /// </summary>
        public string FilterLogPath
        {
            get { return txtFilterLogPath.Text; }
            set { txtFilterLogPath.Text = value; }
        }

        public bool EnableFilterLogging
        {
            get { return cbEnableFilterLogging.Checked; }
            set { cbEnableFilterLogging.Checked = value; }
        }

        public int FilterLogRetentionDays
        {
            get { return (int)numRetentionDays.Value; }
            set { numRetentionDays.Value = Math.Max(numRetentionDays.Minimum, Math.Min(numRetentionDays.Maximum, value)); }
        }

        public bool EnableExceptionEmails
        {
            get { return cbEnableExceptionEmails.Checked; }
            set { cbEnableExceptionEmails.Checked = value; }
        }

        public string ExceptionEmailAddress
        {
            get { return txtExceptionEmailAddress.Text; }
            set { txtExceptionEmailAddress.Text = value; }
        }

        private void SetupControls()
        {
            txtFilterLogPath.Enabled = cbEnableFilterLogging.Checked;
            cmdBrowse.Enabled = cbEnableFilterLogging.Checked;
            numRetentionDays.Enabled = cbEnableFilterLogging.Checked;
            txtExceptionEmailAddress.Enabled = cbEnableExceptionEmails.Checked;
        }

        private void cbEnable_CheckedChanged(object sender, EventArgs e)
        {
            SetupControls();
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog browse = new SaveFileDialog();
            browse.Title = "Filter Log File";
            browse.Filter = "Log files|*.log|All files|*.*";
            browse.DefaultExt = ".log";
            browse.OverwritePrompt = false;
            if (txtFilterLogPath.Text.Length > 0)
            {
                browse.InitialDirectory = Path.GetDirectoryName(txtFilterLogPath.Text);
                browse.FileName = Path.GetFileName(txtFilterLogPath.Text);
            }
            if (browse.ShowDialog(this) == DialogResult.OK)
            {
                txtFilterLogPath.Text = browse.FileName;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (cbEnableFilterLogging.Checked && txtFilterLogPath.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter the filter log file", "Filter Log", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (cbEnableExceptionEmails.Checked && !com.torratia.emaillistener.ProcessEmail.IsValidEmailAddress(txtExceptionEmailAddress.Text))
            {
                MessageBox.Show("Please enter a valid email address for exception emails", "Exception Emails", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupFilterLog = new System.Windows.Forms.GroupBox();
            this.cbEnableFilterLogging = new System.Windows.Forms.CheckBox();
            this.lblFilterLogPath = new System.Windows.Forms.Label();
            this.txtFilterLogPath = new System.Windows.Forms.TextBox();
            this.cmdBrowse = new System.Windows.Forms.Button();
            this.lblRetention = new System.Windows.Forms.Label();
            this.numRetentionDays = new System.Windows.Forms.NumericUpDown();
            this.groupExceptions = new System.Windows.Forms.GroupBox();
            this.cbEnableExceptionEmails = new System.Windows.Forms.CheckBox();
            this.lblExceptionEmailAddress = new System.Windows.Forms.Label();
            this.txtExceptionEmailAddress = new System.Windows.Forms.TextBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numRetentionDays)).BeginInit();
            this.groupFilterLog.SuspendLayout();
            this.groupExceptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupFilterLog
            // 
            this.groupFilterLog.Controls.Add(this.cbEnableFilterLogging);
            this.groupFilterLog.Controls.Add(this.lblFilterLogPath);
            this.groupFilterLog.Controls.Add(this.txtFilterLogPath);
            this.groupFilterLog.Controls.Add(this.cmdBrowse);
            this.groupFilterLog.Controls.Add(this.lblRetention);
            this.groupFilterLog.Controls.Add(this.numRetentionDays);
            this.groupFilterLog.Location = new System.Drawing.Point(12, 12);
            this.groupFilterLog.Name = "groupFilterLog";
            this.groupFilterLog.Size = new System.Drawing.Size(400, 110);
            this.groupFilterLog.TabIndex = 0;
            this.groupFilterLog.TabStop = false;
            this.groupFilterLog.Text = "Filter Logging";
            // 
            // cbEnableFilterLogging
            // 
            this.cbEnableFilterLogging.AutoSize = true;
            this.cbEnableFilterLogging.Location = new System.Drawing.Point(10, 20);
            this.cbEnableFilterLogging.Name = "cbEnableFilterLogging";
            this.cbEnableFilterLogging.TabIndex = 0;
            this.cbEnableFilterLogging.Text = "Log filter matches";
            this.cbEnableFilterLogging.CheckedChanged += new System.EventHandler(this.cbEnable_CheckedChanged);
            // 
            // lblFilterLogPath
            // 
            this.lblFilterLogPath.AutoSize = true;
            this.lblFilterLogPath.Location = new System.Drawing.Point(10, 50);
            this.lblFilterLogPath.Name = "lblFilterLogPath";
            this.lblFilterLogPath.Text = "Log file:";
            // 
            // txtFilterLogPath
            // 
            this.txtFilterLogPath.Location = new System.Drawing.Point(90, 47);
            this.txtFilterLogPath.Name = "txtFilterLogPath";
            this.txtFilterLogPath.Size = new System.Drawing.Size(220, 20);
            this.txtFilterLogPath.TabIndex = 1;
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Location = new System.Drawing.Point(316, 45);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(75, 23);
            this.cmdBrowse.TabIndex = 2;
            this.cmdBrowse.Text = "Browse...";
            this.cmdBrowse.UseVisualStyleBackColor = true;
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // lblRetention
            // 
            this.lblRetention.AutoSize = true;
            this.lblRetention.Location = new System.Drawing.Point(10, 80);
            this.lblRetention.Name = "lblRetention";
            this.lblRetention.Text = "Keep days (0 = all):";
            // 
            // numRetentionDays
            // 
            this.numRetentionDays.Location = new System.Drawing.Point(130, 78);
            this.numRetentionDays.Maximum = new decimal(new int[] { 3650, 0, 0, 0 });
            this.numRetentionDays.Name = "numRetentionDays";
            this.numRetentionDays.Size = new System.Drawing.Size(60, 20);
            this.numRetentionDays.TabIndex = 3;
            // 
            // groupExceptions
            // 
            this.groupExceptions.Controls.Add(this.cbEnableExceptionEmails);
            this.groupExceptions.Controls.Add(this.lblExceptionEmailAddress);
            this.groupExceptions.Controls.Add(this.txtExceptionEmailAddress);
            this.groupExceptions.Location = new System.Drawing.Point(12, 130);
            this.groupExceptions.Name = "groupExceptions";
            this.groupExceptions.Size = new System.Drawing.Size(400, 80);
            this.groupExceptions.TabIndex = 1;
            this.groupExceptions.TabStop = false;
            this.groupExceptions.Text = "Exception Emails";
            // 
            // cbEnableExceptionEmails
            // 
            this.cbEnableExceptionEmails.AutoSize = true;
            this.cbEnableExceptionEmails.Location = new System.Drawing.Point(10, 20);
            this.cbEnableExceptionEmails.Name = "cbEnableExceptionEmails";
            this.cbEnableExceptionEmails.TabIndex = 0;
            this.cbEnableExceptionEmails.Text = "Email errors with the exception and trace logs";
            this.cbEnableExceptionEmails.CheckedChanged += new System.EventHandler(this.cbEnable_CheckedChanged);
            // 
            // lblExceptionEmailAddress
            // 
            this.lblExceptionEmailAddress.AutoSize = true;
            this.lblExceptionEmailAddress.Location = new System.Drawing.Point(10, 50);
            this.lblExceptionEmailAddress.Name = "lblExceptionEmailAddress";
            this.lblExceptionEmailAddress.Text = "Send to:";
            // 
            // txtExceptionEmailAddress
            // 
            this.txtExceptionEmailAddress.Location = new System.Drawing.Point(90, 47);
            this.txtExceptionEmailAddress.Name = "txtExceptionEmailAddress";
            this.txtExceptionEmailAddress.Size = new System.Drawing.Size(300, 20);
            this.txtExceptionEmailAddress.TabIndex = 1;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(124, 220);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(224, 220);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // Properties
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(424, 255);
            this.Controls.Add(this.groupFilterLog);
            this.Controls.Add(this.groupExceptions);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Properties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Properties";
            ((System.ComponentModel.ISupportInitialize)(this.numRetentionDays)).EndInit();
            this.groupFilterLog.ResumeLayout(false);
            this.groupFilterLog.PerformLayout();
            this.groupExceptions.ResumeLayout(false);
            this.groupExceptions.PerformLayout();
            this.ResumeLayout(false);
            SetupControls();
        }
    }
}
