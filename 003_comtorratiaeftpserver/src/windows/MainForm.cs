/*
 * Lets a user pick an email account, edit or add it through a wizard, and manage the ordered list
 * of filter rules bound to that account. Account and filter rows live in the shared
 * Program.EmailData data set. Each change is written back with Program.SaveData, and the grid is
 * then rebound through LoadGrid, which shows only the current account's Filters rows sorted by
 * SortOrder. LoadAccountsComboBox always puts an add-account entry at index 0, so real accounts
 * sit at index 1 and up, and the handlers test the selected index against that. The Close button
 * renumbers SortOrder from the grid's order, saves, and returns OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.torratia.common.controls;
using com.torratia.eftp.server.Properties;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using EmailPrinterApp;

namespace com.torratia.eftp.server.windows
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Monitor handed on to the FilterLog dialog; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private Monitor _parent;

        /// <summary>
        /// ID of the account whose filters are shown, with -1 for none. A caller can set it before
        /// Load to preselect an account. It changes when the combo selection changes or the wizard
        /// saves an account.
        /// </summary>
        public int EmailAccountID = -1;
        public MainForm(Monitor parent)
        {
            InitializeComponent();
            _parent = parent;
        }

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps an integer action code to its display name. Any value that is not Print, Save or
        /// Run falls back to "Print". For example, the underlying value of Run gives "Run", while
        /// 99 casts to an unnamed enum value and gives "Print".
        /// </summary>
        public string TranslateEmailActionType(int actionType)
        {

            try
            {
                EmailActionType at = (EmailActionType)actionType;
                switch (at)
                {
                    case EmailActionType.Print:
                        return "Print";
                    case EmailActionType.Save:
                        return "Save";
                    case EmailActionType.Run:
                        return "Run";
                    default:
                        return "Print";
                }
            }
            catch
            {
            }
            return "Print";
        }

        /// <summary>
        /// Rebinds the grid to the given data set, limited to rows whose EmailAccountID equals
        /// accountID and ordered by SortOrder. For example, accountID 3 sets the row filter to
        /// "EmailAccountID=3". It is called again after every change that deletes, adds, copies or
        /// reorders filters.
        /// </summary>
        public void LoadGrid(com.torratia.emaillibrary.Persist persistData, int accountID)
        {
            filtersBindingSource.DataSource = persistData;
            // Mono clears DataMember when DataSource is set; the grid lists the Filters table.
            filtersBindingSource.DataMember = "Filters";
            // SortOrder is the run order described by the label above the grid. The move handlers
            // swap these values, and Close rewrites them as 0, 1, 2 and so on.
            filtersBindingSource.Sort = "SortOrder";
            filtersBindingSource.Filter = "EmailAccountID=" + accountID.ToString();
            // Mono's grid keeps the columns it bound to the designer's empty list; binding it
            // again fills them from the data set.
            filtersGrid.DataSource = null;
            filtersGrid.DataSource = filtersBindingSource;
        }
        /// <summary>
        /// Opens the email wizard for one account, prefilled from its row when the ID is found. An
        /// ID of -1, or one with no row, leaves the wizard empty, and OK then creates a new row.
        /// When no email plugin is installed, a message is shown and nothing else happens.
        /// </summary>
        private void EmailAccountEdit(int emailAccountID)
        {
            if (!EmailDirector.PlugInInstalled())
            {
                MessageBox.Show(ListenerResources.NoEmailPlugin);
                return;
            }
            EmailWizard emailWizard = new EmailWizard(ApplicationTypeEnum.Server);

            emailWizard.EmailAccountID = emailAccountID;

            com.torratia.emaillibrary.Persist.EmailAccountsRow accountRow = Program.EmailData.EmailAccounts.FindByID(emailAccountID);

            if (accountRow != null)
            {
                emailWizard.EmailAccountID = emailAccountID;
                emailWizard.EmailSettings.Name = accountRow.EmailAccountName;
                emailWizard.EmailSettings.EmailAddress = accountRow.EmailAddress;
                emailWizard.EmailSettings.EmailServerType = new ServerType(accountRow.EmailServerType, accountRow.EmailServerType);
                emailWizard.EmailSettings.Password = accountRow.EmailPassword;
                emailWizard.EmailSettings.ServerIncomingAddress = accountRow.EmailIncomingServerAddress;
                emailWizard.EmailSettings.ServerIncomingPort = accountRow.EmailIncomingServerPort;
                emailWizard.EmailSettings.ServerOutgoingAddress = accountRow.EmailOutgoingServerAddress;
                emailWizard.EmailSettings.ServerOutgoingPort = accountRow.EmailOutgoingServerPort;
                emailWizard.EmailSettings.UserID = accountRow.EmailUserName;
                emailWizard.EmailSettings.UseSSL = accountRow.EmailServerUseSSL;
                emailWizard.EmailSettings.EmailRetrievalNumberOfDaysBack = accountRow.EmailRetrievalNumberOfDaysBack;
                emailWizard.EmailSettings.OutgoingUserID = accountRow.EmailServerOutgoingUserName;
                emailWizard.EmailSettings.OutgoingPassword = accountRow.EmailServerOutgoingPassword;
                emailWizard.EmailSettings.OutgoingUseSSL = accountRow.EmailServerOutgoingUserSSL;
                // Enum.Parse throws unless the stored text is a name of EmailReadStatusType. The
                // value is written back below with ToString, so rows saved here keep a parsable
                // name.
                emailWizard.EmailSettings.EmailReadStatus = (EmailExtensionBase.EmailReadStatusType)Enum.Parse(typeof(EmailExtensionBase.EmailReadStatusType), accountRow.EmailReadStatus);
            }



            // The wizard is modal; nothing is written to the data set unless it returns OK.
            DialogResult dr = emailWizard.ShowDialog(this);

            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                // A new row stays detached until it is added below; editing a row marks it
                // modified by itself.
                if (accountRow == null)
                {
                    accountRow = Program.EmailData.EmailAccounts.NewEmailAccountsRow();
                }

                // Every field read into the wizard above is copied back here, with the server type
                // stored as its ServerID and the read status stored as the enum name.
                accountRow.EmailAccountName = emailWizard.EmailSettings.Name;
                accountRow.EmailAddress = emailWizard.EmailSettings.EmailAddress;
                accountRow.EmailServerType = emailWizard.EmailSettings.EmailServerType.ServerID;
                accountRow.EmailPassword = emailWizard.EmailSettings.Password;
                accountRow.EmailIncomingServerAddress = emailWizard.EmailSettings.ServerIncomingAddress;
                accountRow.EmailIncomingServerPort = emailWizard.EmailSettings.ServerIncomingPort;
                accountRow.EmailOutgoingServerAddress = emailWizard.EmailSettings.ServerOutgoingAddress;
                accountRow.EmailOutgoingServerPort = emailWizard.EmailSettings.ServerOutgoingPort;
                accountRow.EmailUserName = emailWizard.EmailSettings.UserID;
                accountRow.EmailServerUseSSL = emailWizard.EmailSettings.UseSSL;
                accountRow.EmailRetrievalNumberOfDaysBack = emailWizard.EmailSettings.EmailRetrievalNumberOfDaysBack;
                accountRow.EmailServerOutgoingUserName = emailWizard.EmailSettings.OutgoingUserID;
                accountRow.EmailServerOutgoingPassword = emailWizard.EmailSettings.OutgoingPassword;
                accountRow.EmailServerOutgoingUserSSL = emailWizard.EmailSettings.OutgoingUseSSL;
                accountRow.EmailReadStatus = emailWizard.EmailSettings.EmailReadStatus.ToString();
                if (accountRow.RowState == DataRowState.Detached)
                {
                    Program.EmailData.EmailAccounts.Rows.Add(accountRow);
                }

                Program.SaveData();
                // The list is rebuilt so a new or renamed account shows, and selected so its
                // rules load.
                EmailAccountID = accountRow.ID;
                // Rebuilding clears and refills the combo, and selecting the saved ID switches the
                // grid to that account.
                LoadAccountsComboBox(EmailAccountID);

            }
        }
        /// <summary>
        /// Selects the combo item whose value parses to selectedEmailID. When no item matches, it
        /// falls back to index 0, the add-account entry, as long as the list is not empty. A change
        /// of SelectedIndex raises SelectedIndexChanged, which reloads the grid for an account or
        /// opens the wizard at index 0.
        /// </summary>
        private void SelectAccountsComboBoxItem(int selectedEmailID)
        {

            for (int x = 0; x < cboEmailAccounts.Items.Count; x++)
            {
                ComboBoxItem s = (ComboBoxItem)cboEmailAccounts.Items[x];
                // Account items hold an int ID and the add entry holds the string "-1", so the
                // value goes through ToString before parsing.
                if (int.Parse(s.ItemValue.ToString()) == selectedEmailID)
                {
                    cboEmailAccounts.SelectedIndex = x;
                    return;
                }

            }
            if (cboEmailAccounts.Items.Count > 0)
            {
                cboEmailAccounts.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Refills the combo from every account row, then inserts the add-account entry at index 0,
        /// which shifts all accounts up by one. With -1 this method selects nothing, so it raises
        /// no selection of its own.
        /// </summary>
        private void LoadAccountsComboBox(int selectedEmailID)
        {
            cboEmailAccounts.Items.Clear();
            foreach (com.torratia.emaillibrary.Persist.EmailAccountsRow accountRow in Program.EmailData.EmailAccounts.Rows)
            {
                cboEmailAccounts.Items.Add(new ComboBoxItem(accountRow.EmailAccountName, accountRow.ID));
            }
            cboEmailAccounts.Items.Insert(0, new ComboBoxItem("<<< Add New Account >>>", "-1"));
            if (selectedEmailID != -1)
            {
                SelectAccountsComboBoxItem(selectedEmailID);
            }

        }

        /// <summary>
        /// Fills the combo with EmailAccountID preselected and binds the grid when at least one
        /// account exists. The log button is enabled only when the EnableFilterLogging setting is
        /// on. With EmailAccountID still at -1, the grid filter "EmailAccountID=-1" shows no rows.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.LoadAccountsComboBox(EmailAccountID);

            if (Program.EmailData.EmailAccounts.Count > 0)
            {
                this.LoadGrid(Program.EmailData,EmailAccountID);
            }

            if (Settings.Default.EnableFilterLogging)
            {
                this.cmdFilterLog.Enabled = true;
            }
            else
            {
                this.cmdFilterLog.Enabled = false;
            }
        }

        private void cmdEditAccount_Click(object sender, EventArgs e)
        {
            // With no account chosen (-1) the wizard adds one, as the add-account entry does.
            if (cboEmailAccounts.SelectedIndex < 1)
            {
                EmailAccountEdit(-1);
            }
            else
            {
                // Index 1 or above is a real account, whose ID is parsed from the item value.
                EmailAccountEdit(int.Parse(((ComboBoxItem)cboEmailAccounts.SelectedItem).ItemValue.ToString()));
            }
        }

        /// <summary>
        /// Index 0 is the add-account entry and opens the wizard for a new account. Any other index
        /// records that account's ID and rebinds the grid to its filters.
        /// </summary>
        private void cboEmailAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboEmailAccounts.SelectedIndex == 0)
            {
                EmailAccountEdit(-1);
            }
            else
            {
                EmailAccountID = int.Parse(((ComboBoxItem)cboEmailAccounts.SelectedItem).ItemValue.ToString());
                LoadGrid(Program.EmailData, EmailAccountID);
            }
        }

        /// <summary>
        /// Writes SortOrder 0, 1, 2 and so on in the order the grid shows its rows, so the stored
        /// run order matches the view even after the user sorts by the Enabled column. For example,
        /// three rows shown with SortOrder 5, 2 and 9 are stored as 0, 1 and 2.
        /// </summary>
        private void cmdClose_Click(object sender, EventArgs e)
        {
            int newSortOrder = 0;
            foreach (DataGridViewRow dgvr in this.filtersGrid.Rows)
            {
                // Each grid row is bound to a DataRowView, whose Row is the typed Filters row
                // being edited.
                Persist.FiltersRow fvr = (com.torratia.emaillibrary.Persist.FiltersRow)((System.Data.DataRowView)(dgvr.DataBoundItem)).Row;
                fvr.BeginEdit();
                fvr.SortOrder = newSortOrder;
                fvr.EndEdit();
                newSortOrder++;
            }
            Program.SaveData();
            // OK tells the Monitor to take over the chosen account and reload its list.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// First collects every row whose tick box in column 0 is checked, then deletes them in a
        /// second loop. Deleting inside the first loop would change the bound rows while they are
        /// being walked. EditedFormattedValue is read so that a tick still being edited is counted.
        /// </summary>
        private void cmdDeleteFilter_Click(object sender, EventArgs e)
        {

            Persist.FiltersRow fvr;
            List<Persist.FiltersRow> filters = new List<Persist.FiltersRow>();
            foreach (DataGridViewRow dgvr in this.filtersGrid.Rows)
            {
                DataGridViewCheckBoxCell c = (DataGridViewCheckBoxCell)dgvr.Cells[0];
                if (bool.Parse(c.EditedFormattedValue.ToString()))
                {
                    fvr = (com.torratia.emaillibrary.Persist.FiltersRow)((System.Data.DataRowView)(dgvr.DataBoundItem)).Row;
                    filters.Add(fvr);
                }
            }
            if (filters.Count > 0)
            {
                foreach (Persist.FiltersRow f in filters)
                {
                    // Delete only marks the row. SaveData then persists the removal, and LoadGrid
                    // drops it from the view.
                    f.Delete();
                }
                Program.SaveData();
                LoadGrid(Program.EmailData, EmailAccountID);
            }
            else
            {
                MessageBox.Show("No filters selected to delete");
            }
        }

        /// <summary>
        /// Collects the IDs of the ticked filters and passes them, together with the current
        /// account, to the FilterCopyTo dialog. The grid is reloaded only when that dialog returns
        /// OK. With nothing ticked, a message is shown and nothing is opened.
        /// </summary>
        private void cmdCopyFilter_Click(object sender, EventArgs e)
        {
            List<int> filterIDs = new List<int>();
            Persist.FiltersRow fvr;
            foreach (DataGridViewRow dgvr in this.filtersGrid.Rows)
            {
                DataGridViewCheckBoxCell c = (DataGridViewCheckBoxCell)dgvr.Cells[0];
                if (bool.Parse(c.EditedFormattedValue.ToString()))
                {
                    fvr = (com.torratia.emaillibrary.Persist.FiltersRow)((System.Data.DataRowView)(dgvr.DataBoundItem)).Row;
                    filterIDs.Add(fvr.ID);
                }
            }
            if (filterIDs.Count == 0)
            {
                MessageBox.Show("Please select filter(s) to copy");
                return;
            }
            FilterCopyTo ft = new FilterCopyTo();
            ft.SourceEmailID = this.EmailAccountID;
            ft.FilterIDs = filterIDs;
            DialogResult dr = ft.ShowDialog(this);
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                this.LoadGrid(Program.EmailData, EmailAccountID);
            }
        }

        /// <summary>
        /// Raised by cmdNewRule_Click; the null check skips the call when no handler is attached.
        /// </summary>
        public event AddRuleEvent AddRule;
        private void cmdNewRule_Click(object sender, EventArgs e)
        {
            if (AddRule != null)
            {
                AddRule(sender, e);
            }
        }

        /// <summary>
        /// A count of 1 or less means the combo holds only the add-account entry, so no account
        /// exists yet. Once that check passes, FilterRules opens in New mode with FilterID -1 for
        /// the selected account, and the grid reloads only on OK.
        /// </summary>
        private void cmdNewFilter_Click(object sender, EventArgs e)
        {
            if (cboEmailAccounts.Items.Count <= 1)
            {
                MessageBox.Show("There are no email accounts configured, please configure an email account first", "No Email Accoungs");
                return;
            }
            // A rule needs a real account: none chosen (-1) or the add-account entry has no ID.
            if (cboEmailAccounts.SelectedIndex < 1)
            {
                MessageBox.Show("You must select an email account first.");
                return;
            }
            FilterRules fr = new FilterRules();
            fr.FilterRulesMode = FilterRulesModeType.New;
            fr.FilterID = -1;
            fr.EmailAccountID = int.Parse(((ComboBoxItem)cboEmailAccounts.SelectedItem).ItemValue.ToString());
            DialogResult dr = fr.ShowDialog(this);
            // The dialog result is read before Dispose, so disposing the form does not lose it.
            fr.Dispose();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                LoadGrid(Program.EmailData, EmailAccountID);
            }
        }

        /// <summary>
        /// Opens FilterRules in Edit mode for exactly one selected row, passing that row's filter
        /// ID and the account chosen in the combo. An empty grid or no selection shows a message
        /// instead.
        /// </summary>
        private void cmdEditFilter_Click(object sender, EventArgs e)
        {
            if (this.filtersGrid.Rows.Count > 0)
            {
                if (this.filtersGrid.SelectedRows.Count == 0)
                {
                    MessageBox.Show("You must select a filter to edit.");
                    return;
                }
                else if (this.filtersGrid.SelectedRows.Count > 1)
                {
                    MessageBox.Show("You may only select one filter to edit.");
                    return;
                }
                else
                {
                    com.torratia.emaillibrary.Persist.FiltersRow f = (com.torratia.emaillibrary.Persist.FiltersRow)((System.Data.DataRowView)(this.filtersGrid.SelectedRows[0].DataBoundItem)).Row;

                    FilterRules fr = new FilterRules();
                    fr.FilterRulesMode = FilterRulesModeType.Edit;
                    fr.FilterID = f.ID;
                    fr.EmailAccountID = int.Parse(((ComboBoxItem)cboEmailAccounts.SelectedItem).ItemValue.ToString());
                    fr.ShowDialog(this);
                    fr.Dispose();

                    return;
                }

            }
            else
            {
                MessageBox.Show("No filters to edit.");
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void filtersGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                DataGridViewRow dgvr = this.filtersGrid.Rows[e.RowIndex];
                DataGridViewCell ekpDGVC = dgvr.Cells[3];

                com.torratia.emaillibrary.Persist.FiltersRow filterRow = (com.torratia.emaillibrary.Persist.FiltersRow)((System.Data.DataRowView)(this.filtersGrid.Rows[0].DataBoundItem)).Row;

            }
        }

        private void filtersGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Column 3 is colEnabled, the fourth column in the designer's column list. When its edit
        /// ends, the cell value is copied into the bound row's Enabled field.
        /// </summary>
        private void filtersGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3)
            {
                // Enabled Checkbox clicked
                Persist.FiltersRow filterRow = (com.torratia.emaillibrary.Persist.FiltersRow)((System.Data.DataRowView)(this.filtersGrid.Rows[e.RowIndex].DataBoundItem)).Row;
                filterRow.BeginEdit();
                filterRow.Enabled = Convert.ToBoolean(this.filtersGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                filterRow.EndEdit();
            }
        }

        /// <summary>
        /// Swaps SortOrder between the selected row and the row above it, then saves and rebinds,
        /// so the sorted view shows the two rows exchanged. For example, rows holding 4 and 7:
        /// moving the 7 up gives it 4 and gives the other row 7. The top row, at index 0, is left
        /// where it is.
        /// </summary>
        private void cmdMoveUp_Click(object sender, EventArgs e)
        {
            if (this.filtersGrid.SelectedRows.Count == 1)
            {
                if (this.filtersGrid.SelectedRows[0].Index > 0)
                {
                    DataGridViewRow current = this.filtersGrid.SelectedRows[0];
                    DataGridViewRow previous = this.filtersGrid.Rows[current.Index - 1];
                    Persist.FiltersRow curFilter = (com.torratia.emaillibrary.Persist.FiltersRow)((System.Data.DataRowView)(current.DataBoundItem)).Row;
                    Persist.FiltersRow prevFilter = (com.torratia.emaillibrary.Persist.FiltersRow)((System.Data.DataRowView)(previous.DataBoundItem)).Row;
                    int curSortOrder = curFilter.SortOrder;
                    curFilter.BeginEdit();
                    curFilter.SortOrder = prevFilter.SortOrder;
                    curFilter.EndEdit();

                    prevFilter.BeginEdit();
                    prevFilter.SortOrder = curSortOrder;
                    prevFilter.EndEdit();
                    Program.SaveData();
                    LoadGrid(Program.EmailData, EmailAccountID);


                }
            }
        }

        /// <summary>
        /// Same swap as Move Up, but with the row below. The last row is left where it is.
        /// </summary>
        private void cmdMoveDown_Click(object sender, EventArgs e)
        {
            if (this.filtersGrid.SelectedRows.Count == 1)
            {
                if (this.filtersGrid.SelectedRows[0].Index < this.filtersGrid.Rows.Count - 1)
                {
                    DataGridViewRow current = this.filtersGrid.SelectedRows[0];
                    DataGridViewRow next = this.filtersGrid.Rows[current.Index + 1];
                    Persist.FiltersRow curFilter = (com.torratia.emaillibrary.Persist.FiltersRow)((System.Data.DataRowView)(current.DataBoundItem)).Row;
                    Persist.FiltersRow nextFilter = (com.torratia.emaillibrary.Persist.FiltersRow)((System.Data.DataRowView)(next.DataBoundItem)).Row;
                    int curSortOrder = curFilter.SortOrder;
                    curFilter.BeginEdit();
                    curFilter.SortOrder = nextFilter.SortOrder;
                    curFilter.EndEdit();

                    nextFilter.BeginEdit();
                    nextFilter.SortOrder = curSortOrder;
                    nextFilter.EndEdit();
                    Program.SaveData();
                    LoadGrid(Program.EmailData, EmailAccountID);


                }
            }
        }

        /// <summary>
        /// Opens the FilterLog viewer on today's log file for the current account, and refuses with
        /// a message while EmailAccountID is -1.
        /// </summary>
        private void cmdFilterLog_Click(object sender, EventArgs e)
        {
            if (this.EmailAccountID == -1)
            {
                MessageBox.Show("Please select an Email Account", "Select Email Account");
                return;
            }
            string fileDateAdd = DateTime.Now.ToString("yyyyMMdd");
            FileInfo f = new FileInfo(Settings.Default.FilterLogPath);
            // Puts today's date as yyyyMMdd between the configured file name and its extension, so
            // a setting of filter.log gives filterYYYYMMDD.log in the same folder.
            string filePath = Path.Combine(f.DirectoryName, f.Name.Replace(f.Extension, "") + fileDateAdd + f.Extension);
            com.torratia.emaillibrary.Persist.EmailAccountsRow accountRow = Program.EmailData.EmailAccounts.FindByID(this.EmailAccountID);

            FilterLog fl = new FilterLog(_parent);
            fl.LogPath = filePath;
            fl.EmailAccountName = accountRow.EmailAccountName;
            fl.ShowDialog(this);

        }

    }
}
