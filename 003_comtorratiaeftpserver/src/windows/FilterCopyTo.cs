/*
 * Dialog that copies the filters whose IDs the caller puts in FilterIDs to another email account
 * chosen from a combo box. The caller sets SourceEmailID and FilterIDs before showing it, and on
 * Load the combo lists every account except the source, plus a leading "Add New Account" entry.
 * Picking that entry runs EmailWizard, adds and saves the new account, and reloads the combo with
 * the new account selected. OK copies the filters in the shared EmailPrinterApp.Program.EmailData
 * and saves it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using com.torratia.logginghandler;
using com.torratia.emaillibrary;
using static com.torratia.emaillibrary.Persist;
using com.torratia.common;
using com.torratia.emaillistener;
using com.torratia.common.controls;


namespace com.torratia.eftp.server.windows
{
    public class FilterCopyTo : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cboAccounts;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelFilters;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// The account the filters come from. It is left out of the destination list, so filters
        /// cannot be copied back onto it.
        /// </summary>
        public int SourceEmailID = -1;
        /// <summary>
        /// IDs of the filters to copy. They are listed on Load and passed to CopyFilters on OK.
        /// </summary>
        public List<int> FilterIDs = new List<int>();


        
        public FilterCopyTo()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Finds the item whose value parses to selectedEmailID. If none matches, it falls back to
        /// the first item.
        /// </summary>
        void SelectAccountsComboBoxItem(int selectedEmailID)
        {
            for (int i = 0; i < cboAccounts.Items.Count; i++)
            {
                ComboBoxItem item = (ComboBoxItem)cboAccounts.Items[i];
                // Values are stored as an int for accounts and as the string "-1" for the add-new
                // entry, so both go through ToString and int.Parse.
                if (int.Parse(item.ItemValue.ToString()) == selectedEmailID)
                {
                    cboAccounts.SelectedIndex = i;
                    return;
                }
            }
            if (cboAccounts.Items.Count > 0)
                cboAccounts.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the account list and then puts the add-new entry at index 0, so real accounts
        /// start at index 1.
        /// </summary>
        void LoadEmailAccountComboBox(int selectedEmailID)
        {
            cboAccounts.Items.Clear();
            foreach (EmailAccountsRow row in EmailPrinterApp.Program.EmailData.EmailAccounts)
            {
                if (row.ID != SourceEmailID)
                    cboAccounts.Items.Add(new ComboBoxItem(row.EmailAccountName, row.ID));
            }

            cboAccounts.Items.Insert(0, new ComboBoxItem("<<< Add New Account >>>", "-1"));
            // With -1 nothing is selected, and after Items.Clear the SelectedIndex stays -1.
            if (selectedEmailID != -1)
                SelectAccountsComboBoxItem(selectedEmailID);

        }


        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Rejects both -1 (nothing chosen) and 0 (the add-new entry); only real accounts reach
            // the copy.
            if (cboAccounts.SelectedIndex <= 0)
            {
                MessageBox.Show("Please select a destination Email Account");
                return;
            }
            int destEmailAccount = int.Parse((((ComboBoxItem)cboAccounts.SelectedItem).ItemValue).ToString());

            // EmailData is passed by ref, so CopyFilters may replace the shared dataset reference
            // before it is saved.
            new EmailDataHandler().CopyFilters(ref EmailPrinterApp.Program.EmailData, this.FilterIDs, destEmailAccount);
            EmailPrinterApp.Program.SaveData();

            // Setting DialogResult closes the modal dialog and reports OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void cboAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the add-new entry, so selecting it starts account creation instead of
            // choosing a destination.
            if (cboAccounts.SelectedIndex == 0)
            {
                // Account creation needs the email plug-in; without it, the user gets the
                // listener's message and the selection stays on the add-new entry.
                if (!EmailDirector.PlugInInstalled())
                {
                    MessageBox.Show(com.torratia.emaillistener.ListenerResources.NoEmailPlugin);
                    return;
                }
                EmailWizard emailDialog = new EmailWizard(ApplicationTypeEnum.Server);
                // -1 puts the wizard in new-account mode.
                emailDialog.EmailAccountID = -1;

                DialogResult result = emailDialog.ShowDialog(this);

                if (result == DialogResult.OK)
                {
                    EmailAccountsRow newRow = EmailPrinterApp.Program.EmailData.EmailAccounts.NewEmailAccountsRow();
                    newRow.EmailAccountName = emailDialog.EmailSettings.Name;
                    newRow.EmailAddress = emailDialog.EmailSettings.EmailAddress;
                    newRow.EmailServerType = emailDialog.EmailSettings.EmailServerType.ServerID;
                    newRow.EmailPassword = emailDialog.EmailSettings.Password;
                    newRow.EmailIncomingServerAddress = emailDialog.EmailSettings.ServerIncomingAddress;
                    newRow.EmailIncomingServerPort = emailDialog.EmailSettings.ServerIncomingPort;
                    newRow.EmailOutgoingServerAddress = emailDialog.EmailSettings.ServerOutgoingAddress;
                    newRow.EmailOutgoingServerPort = emailDialog.EmailSettings.ServerOutgoingPort;
                    newRow.EmailUserName = emailDialog.EmailSettings.UserID;
                    newRow.EmailServerUseSSL = emailDialog.EmailSettings.UseSSL;
                    newRow.EmailRetrievalNumberOfDaysBack = emailDialog.EmailSettings.EmailRetrievalNumberOfDaysBack;
                    newRow.EmailServerOutgoingUserName = emailDialog.EmailSettings.OutgoingUserID;
                    newRow.EmailServerOutgoingPassword = emailDialog.EmailSettings.OutgoingPassword;
                    newRow.EmailServerOutgoingUserSSL = emailDialog.EmailSettings.OutgoingUseSSL;
                    newRow.EmailReadStatus = emailDialog.EmailSettings.EmailReadStatus.ToString();

                    EmailPrinterApp.Program.EmailData.EmailAccounts.Rows.Add(newRow);
                    // The ID is read after Rows.Add, so the value the table holds once the row is
                    // added is the one selected below.
                    int newEmailAccountID = newRow.ID;

                    EmailPrinterApp.Program.SaveData();
                    // Reloading with the new ID moves the selection off index 0 onto the new
                    // account.
                    LoadEmailAccountComboBox(newEmailAccountID);
                }

            }

        }

        private void FilterCopyTo_Load(object sender, EventArgs e)
        {
            LoadEmailAccountComboBox(-1);

            // load the filterIDs
            if (FilterIDs.Count > 0)
            {
                // Labels follow the order of the Filters table, not the order of FilterIDs. The
                // inner break stops after the first matching ID, so a duplicated ID still yields
                // one label.
                foreach (FiltersRow row in EmailPrinterApp.Program.EmailData.Filters)
                {
                    foreach (int id in FilterIDs)
                    {
                        if (id == row.ID)
                        {
                            Label lbl = new Label();
                            lbl.Text = row.FilterName;
                            // Labels are stacked by count: the third one gets Top = 2 × label
                            // height, and the panel scrolls when they overflow.
                            lbl.Top = panelFilters.Controls.Count * lbl.Height;
                            panelFilters.Controls.Add(lbl);
                            break;
                        }
                    }
                }

            }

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
            this.cboAccounts = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelFilters = new System.Windows.Forms.Panel();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cboAccounts
            // 
            this.cboAccounts.FormattingEnabled = true;
            this.cboAccounts.Location = new System.Drawing.Point(12, 28);
            this.cboAccounts.Name = "cboAccounts";
            this.cboAccounts.Size = new System.Drawing.Size(268, 21);
            this.cboAccounts.TabIndex = 0;
            this.cboAccounts.SelectedIndexChanged += new System.EventHandler(this.cboAccounts_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Copy to:";
            // 
            // panelFilters
            // 
            this.panelFilters.AutoScroll = true;
            this.panelFilters.Location = new System.Drawing.Point(12, 81);
            this.panelFilters.Name = "panelFilters";
            this.panelFilters.Size = new System.Drawing.Size(267, 124);
            this.panelFilters.TabIndex = 2;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(44, 211);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "Ok";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(161, 211);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(12, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "Filters to copy:";
            // 
            // FilterCopyTo
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(292, 247);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.panelFilters);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboAccounts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterCopyTo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy Filter to...";
            this.Load += new System.EventHandler(this.FilterCopyTo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }
}
