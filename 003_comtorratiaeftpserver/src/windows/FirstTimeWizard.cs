#region Using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using com.torratia.common.controls;
using com.torratia.emaillibrary;
using static com.torratia.emaillibrary.Persist;
using com.torratia.eftp.server.Properties;
using com.torratia.emaillistener;
using EmailPrinterApp;

#endregion

namespace com.torratia.eftp.server.windows
{
    #region FirstTimeWizard Class

    /// <summary>
    /// First-run setup of the server when the File Transfer plug-in is loaded: step 1 adds the
    /// e-mail account the server listens on, step 2 gives that account the file-transfer
    /// defaults (the plug-in's default permissions and a rule that hands file-transfer requests
    /// to the File Transfer action). OK is enabled only after both.
    /// </summary>
    public class FirstTimeWizard : Form
    {
        /// <summary>
        /// The wizard moves forward only: Step1, then Step2, then Final.
        /// </summary>
        private enum Steps
        {
            Step1,
            Step2,
            Final
        }

        #region Class Variables

        ProcessEmail _processEmail;
        int _emailAccountID = -1;

        #endregion

        #region Constructors

        /// <summary>
        /// processEmail is subscribed to the new account's server type and asked for the
        /// file-transfer default permissions.
        /// </summary>
        public FirstTimeWizard(ProcessEmail processEmail)
        {
            this.InitializeComponent();

            _processEmail = processEmail;
        }

        #endregion

        #region Private Functions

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
            this.cmdEmailAccount = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblEmailAccountStatus = new System.Windows.Forms.Label();
            this.lblPermissionsStatus = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmdPermissions = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmdEmailAccount
            // 
            this.cmdEmailAccount.Location = new System.Drawing.Point(13, 13);
            this.cmdEmailAccount.Name = "cmdEmailAccount";
            this.cmdEmailAccount.Size = new System.Drawing.Size(75, 23);
            this.cmdEmailAccount.TabIndex = 0;
            this.cmdEmailAccount.Text = "Step 1";
            this.cmdEmailAccount.UseVisualStyleBackColor = true;
            this.cmdEmailAccount.Click += new System.EventHandler(this.cmdEmailAccount_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(94, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Setup Email Account";
            // 
            // lblEmailAccountStatus
            // 
            this.lblEmailAccountStatus.AutoSize = true;
            this.lblEmailAccountStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmailAccountStatus.ForeColor = System.Drawing.Color.Green;
            this.lblEmailAccountStatus.Location = new System.Drawing.Point(298, 16);
            this.lblEmailAccountStatus.Name = "lblEmailAccountStatus";
            this.lblEmailAccountStatus.Size = new System.Drawing.Size(45, 16);
            this.lblEmailAccountStatus.TabIndex = 2;
            this.lblEmailAccountStatus.Text = "Done";
            this.lblEmailAccountStatus.Visible = false;
            // 
            // lblPermissionsStatus
            // 
            this.lblPermissionsStatus.AutoSize = true;
            this.lblPermissionsStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPermissionsStatus.ForeColor = System.Drawing.Color.Green;
            this.lblPermissionsStatus.Location = new System.Drawing.Point(298, 55);
            this.lblPermissionsStatus.Name = "lblPermissionsStatus";
            this.lblPermissionsStatus.Size = new System.Drawing.Size(45, 16);
            this.lblPermissionsStatus.TabIndex = 8;
            this.lblPermissionsStatus.Text = "Done";
            this.lblPermissionsStatus.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(94, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(160, 16);
            this.label4.TabIndex = 7;
            this.label4.Text = "Setup File Transfer";
            // 
            // cmdPermissions
            // 
            this.cmdPermissions.Location = new System.Drawing.Point(13, 52);
            this.cmdPermissions.Name = "cmdPermissions";
            this.cmdPermissions.Size = new System.Drawing.Size(75, 23);
            this.cmdPermissions.TabIndex = 6;
            this.cmdPermissions.Text = "Step 2";
            this.cmdPermissions.UseVisualStyleBackColor = true;
            this.cmdPermissions.Click += new System.EventHandler(this.cmdPermissions_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(87, 94);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 9;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(193, 94);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 10;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // FirstTimeWizard
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(368, 134);
            this.ControlBox = false;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblPermissionsStatus);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmdPermissions);
            this.Controls.Add(this.lblEmailAccountStatus);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdEmailAccount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirstTimeWizard";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Initial Setup";
            this.Load += new System.EventHandler(this.FirstTimeWizard_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #region Instance Variables

        private System.Windows.Forms.Button cmdEmailAccount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblEmailAccountStatus;
        private System.Windows.Forms.Label lblPermissionsStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button cmdPermissions;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Private Functions

        private void SetStep(Steps step)
        {
            // OK starts disabled for every step, and only Final turns it back on.
            this.cmdOK.Enabled = false;

            switch (step)
            {
                case Steps.Step1:
                    this.cmdEmailAccount.Enabled = true;
                    this.cmdPermissions.Enabled = false;

                    this.lblEmailAccountStatus.Visible = false;
                    this.lblPermissionsStatus.Visible = false;
                    break;

                case Steps.Step2:
                    this.cmdEmailAccount.Enabled = false;
                    this.cmdPermissions.Enabled = true;

                    this.lblEmailAccountStatus.Visible = true;
                    this.lblPermissionsStatus.Visible = false;
                    break;

                case Steps.Final:
                    this.cmdEmailAccount.Enabled = false;
                    this.cmdPermissions.Enabled = false;

                    this.lblEmailAccountStatus.Visible = true;
                    this.lblPermissionsStatus.Visible = true;
                    this.cmdOK.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Adds the rule that hands the account's file-transfer requests (subject equals
        /// Constants.FileTransferSubject) to the File Transfer action.
        /// </summary>
        internal static void AddFileTransferFilter(Persist emailData, int emailAccountID)
        {
            FiltersRow filtersRow = emailData.Filters.NewFiltersRow();
            filtersRow.BeginEdit();
            filtersRow.FilterName = "File Transfer";
            filtersRow.EmailAccountID = emailAccountID;
            filtersRow.FilterMatchCondition = (int)FilterMatchConditionType.MatchAll;
            filtersRow.Enabled = true;
            filtersRow.SortOrder = emailData.Filters.Count;
            filtersRow.EndEdit();
            emailData.Filters.Rows.Add(filtersRow);

            FilterMatchChoicesRow matchRow = emailData.FilterMatchChoices.NewFilterMatchChoicesRow();
            matchRow.BeginEdit();
            matchRow.FilterID = filtersRow.ID;
            matchRow.FilterObjectID = (int)FilterListEnum.Subject;
            matchRow.FilterObjectOperatorID = (int)ComparisonEnum.Equals;
            matchRow.Value = Constants.FileTransferSubject;
            matchRow.EndEdit();
            emailData.FilterMatchChoices.Rows.Add(matchRow);

            ActionMatchChoicesRow actionRow = emailData.ActionMatchChoices.NewActionMatchChoicesRow();
            actionRow.BeginEdit();
            actionRow.FilterID = filtersRow.ID;
            actionRow.FilterActionID = (int)ActionValues.ActionListEnum.FileTransfer;
            actionRow.FilterActionTarget = "-1";
            actionRow.FilterActionValue = "";
            actionRow.EndEdit();
            emailData.ActionMatchChoices.Rows.Add(actionRow);
        }

        #endregion

        #region Private Events

        private void cmdEmailAccount_Click(object sender, EventArgs e)
        {
            if (!EmailDirector.PlugInInstalled())
            {
                MessageBox.Show(ListenerResources.NoEmailPlugin);
                return;
            }

            EmailWizard emailWizard = new EmailWizard(ApplicationTypeEnum.Server);
            if (emailWizard.ShowDialog(this) == DialogResult.OK)
            {
                EmailAccountsRow emailAccountsRow = Program.EmailData.EmailAccounts.NewEmailAccountsRow();
                emailAccountsRow.EmailAccountName = emailWizard.EmailSettings.Name;
                emailAccountsRow.EmailAddress = emailWizard.EmailSettings.EmailAddress;
                emailAccountsRow.EmailServerType = emailWizard.EmailSettings.EmailServerType.ServerID;
                emailAccountsRow.EmailPassword = emailWizard.EmailSettings.Password;
                emailAccountsRow.EmailIncomingServerAddress = emailWizard.EmailSettings.ServerIncomingAddress;
                emailAccountsRow.EmailIncomingServerPort = emailWizard.EmailSettings.ServerIncomingPort;
                emailAccountsRow.EmailOutgoingServerAddress = emailWizard.EmailSettings.ServerOutgoingAddress;
                emailAccountsRow.EmailOutgoingServerPort = emailWizard.EmailSettings.ServerOutgoingPort;
                emailAccountsRow.EmailUserName = emailWizard.EmailSettings.UserID;
                emailAccountsRow.EmailServerUseSSL = emailWizard.EmailSettings.UseSSL;
                emailAccountsRow.EmailServerOutgoingUserName = emailWizard.EmailSettings.OutgoingUserID;
                emailAccountsRow.EmailServerOutgoingPassword = emailWizard.EmailSettings.OutgoingPassword;
                emailAccountsRow.EmailServerOutgoingUserSSL = emailWizard.EmailSettings.OutgoingUseSSL;
                emailAccountsRow.EmailRetrievalNumberOfDaysBack = emailWizard.EmailSettings.EmailRetrievalNumberOfDaysBack;
                emailAccountsRow.EmailReadStatus = emailWizard.EmailSettings.EmailReadStatus.ToString();

                Program.EmailData.EmailAccounts.Rows.Add(emailAccountsRow);

                // The ID is read after Rows.Add, when the table has given the row its key.
                _emailAccountID = emailAccountsRow.ID;
                Program.SaveData();

                Settings.Default.LastUsedEmailAccount = _emailAccountID;

                EmailDirector.Subscribe(emailWizard.EmailSettings.EmailServerType, _processEmail, false);

                // A cancelled e-mail dialog leaves the wizard on step 1 so the user can retry.
                this.SetStep(Steps.Step2);
            }
        }

        private void cmdPermissions_Click(object sender, EventArgs e)
        {
            object data;
            string errorMessage;
            if (!_processEmail.CreateDefaultExtensionHandlingPermissions(_emailAccountID, out data, out errorMessage))
            {
                MessageBox.Show(string.Format("Unable to create the File Transfer permissions: {0}", errorMessage), "File Transfer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            AddFileTransferFilter(Program.EmailData, _emailAccountID);
            Program.SaveData();

            this.SetStep(Steps.Final);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FirstTimeWizard_Load(object sender, EventArgs e)
        {
            this.SetStep(Steps.Step1);
        }

        #endregion
    }

    #endregion
}
