/*
 * Runs a two-step first-run dialog that sets up an email account and then a target recipient
 * before OK can be pressed. SetStep enables only the button for the current step and shows a Done
 * label for each finished step; the Load handler starts at Step1. Step 1 shows EmailWizard, stores
 * its settings as a new account row, saves the data, records the account as last used, reloads the
 * transfer window's account list and subscribes the passed ProcessEmail for the chosen server
 * type. Step 2 shows TargetSettingsWindow and stores the chosen target in the recipient settings,
 * which enables OK.
 */
#region Using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using com.torratia.common.controls;
using static com.torratia.emaillibrary.Persist;
using com.torratia.eftp.client.Properties;
using com.torratia.emaillistener;

#endregion

namespace com.torratia.eftp.client.windows
{
    #region FirstTimeWizard Class

    public class FirstTimeWizard : Form
    {
        /// <summary>
        /// Steps are reached only through the previous step's success, and no path leads back to an
        /// earlier step.
        /// </summary>
        private enum Steps
        {
            Step1,
            Step2,
            Final
        }

        #region Class Variables

        ProcessEmail _processEmail;
        FileTransferWindow _fileTransferWindow;
        
        #endregion

        #region Constructors

        public FirstTimeWizard(ProcessEmail processEmail, FileTransferWindow fileTransferWindow)
        {
            this.InitializeComponent();

            _processEmail = processEmail;
            _fileTransferWindow = fileTransferWindow;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Disposes designer components when disposing; components stays null here because
        /// InitializeComponent never assigns it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the two step buttons and their Done labels, which stay hidden until SetStep
        /// shows them. OK is the accept button and Cancel is the cancel button. The control box is
        /// removed, so the dialog closes only through OK or Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdEmailAccount = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblEmailAccountStatus = new System.Windows.Forms.Label();
            this.lblPermissionsStatus = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmdTarget = new System.Windows.Forms.Button();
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
            this.label4.Size = new System.Drawing.Size(86, 16);
            this.label4.TabIndex = 7;
            this.label4.Text = "Setup Target";
            // 
            // cmdTarget
            // 
            this.cmdTarget.Location = new System.Drawing.Point(13, 52);
            this.cmdTarget.Name = "cmdTarget";
            this.cmdTarget.Size = new System.Drawing.Size(75, 23);
            this.cmdTarget.TabIndex = 6;
            this.cmdTarget.Text = "Step 2";
            this.cmdTarget.UseVisualStyleBackColor = true;
            this.cmdTarget.Click += new System.EventHandler(this.cmdTarget_Click);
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
            this.Controls.Add(this.cmdTarget);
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
        private System.Windows.Forms.Button cmdTarget;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
        
        #region Private Functions

        /// <summary>
        /// OK is disabled first and turned back on only in Final, so it stays off until both steps
        /// are done.
        /// </summary>
        private void SetStep(Steps step)
        {
            this.cmdOK.Enabled = false; 
            
            switch(step)
            {
                case Steps.Step1:
                    this.cmdEmailAccount.Enabled = true;
                    this.cmdTarget.Enabled = false;

                    this.lblEmailAccountStatus.Visible = false;
                    this.lblPermissionsStatus.Visible = false;
                    break;

                case Steps.Step2:
                    this.cmdEmailAccount.Enabled = false;
                    this.cmdTarget.Enabled = true;

                    this.lblEmailAccountStatus.Visible = true;
                    this.lblPermissionsStatus.Visible = false;
                    break;

                case Steps.Final:
                    this.cmdEmailAccount.Enabled = false;
                    this.cmdTarget.Enabled = false;

                    this.lblEmailAccountStatus.Visible = true;
                    this.lblPermissionsStatus.Visible = true;
                    this.cmdOK.Enabled = true;
                    break;
            }
        }

        #endregion

        #region Private Events

        /// <summary>
        /// If EmailWizard is cancelled, the dialog stays on Step1 so the user can try again.
        /// </summary>
        private void cmdEmailAccount_Click(object sender, EventArgs e)
        {
            EmailWizard emailWizard = new EmailWizard(ApplicationTypeEnum.Client);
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

                // The new row's ID is read before SaveData and reused both as LastUsedEmailAccount
                // and for LoadAccountsComboBox.
                int emailAccountID = emailAccountsRow.ID;
                Program.SaveData();

                Settings.Default.LastUsedEmailAccount = emailAccountID;
                _fileTransferWindow.LoadAccountsComboBox(emailAccountID);

                EmailDirector.Subscribe(emailWizard.EmailSettings.EmailServerType, _processEmail, false);

                this.SetStep(Steps.Step2);
            }
        }

        /// <summary>
        /// OK is enabled only in Final, so closing with OK means both steps ran.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancel may follow a finished step 1, in which case the email account already saved stays
        /// saved.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FirstTimeWizard_Load(object sender, EventArgs e)
        {
            this.SetStep(Steps.Step1);
        }

        /// <summary>
        /// If the target window is cancelled, Step2 stays active.
        /// </summary>
        private void cmdTarget_Click(object sender, EventArgs e)
        {
            TargetSettingsWindow ts = new TargetSettingsWindow(_fileTransferWindow);
            if (ts.ShowDialog(this) == DialogResult.OK)
            {
                // The setting can be null, so the collection is created before the first Add.
                if (Settings.Default.RecipientEmailAddresses == null)
                    Settings.Default.RecipientEmailAddresses = new System.Collections.Specialized.StringCollection();

                Settings.Default.RecipientEmailAddresses.Add(ts.SelectedTargetAccount);
                Settings.Default.LastRecipientEmailAddress = ts.SelectedTargetAccount;

                this.SetStep(Steps.Final);
            }
        }

        #endregion
    }

    #endregion
}
