using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.torratia.emaillistener;
using com.torratia.filetransfer.custom.data;

namespace com.torratia.filetransfer.custom
{
    /// <summary>
    /// The file-transfer properties window: the addresses allowed to send requests (the "*" row
    /// stands for every other address), each address's home directory and the rights granted on it,
    /// and the server's encryption key settings. Saved to Permissions.FileTransferSettings.
    /// </summary>
    [PlugIn(Name = "File Transfer Settings", Description = "Addresses, home directories and rights for file transfer", Author = "TorraTia.com")]
    public class FileTransferSettingsWindow : PropertiesWindowBase
    {
        private FlowLayoutPanel addressPanel = new FlowLayoutPanel();
        private Button btnAddAddress = new Button();
        private TextBox txtHomeDirectory = new TextBox();
        private Button btnBrowse = new Button();
        private CheckedListBox lstPermissions = new CheckedListBox();
        private TextBox txtEncryptionKey = new TextBox();
        private CheckBox chkAllowKeyRetrieval = new CheckBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();
        private EmailAddressItem selectedItem;
        private bool loading;

        public FileTransferSettingsWindow()
        {
            Text = "File Transfer Settings";
            ClientSize = new Size(560, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            addressPanel.SetBounds(8, 8, 230, 300);
            addressPanel.FlowDirection = FlowDirection.TopDown;
            addressPanel.WrapContents = false;
            addressPanel.AutoScroll = true;
            addressPanel.BorderStyle = BorderStyle.FixedSingle;
            btnAddAddress.SetBounds(8, 316, 230, 26);
            btnAddAddress.Text = "Add Email Address";
            btnAddAddress.Click += btnAddAddress_Click;
            Label lblHome = new Label { Text = "Home directory:", Bounds = new Rectangle(250, 8, 300, 18) };
            txtHomeDirectory.SetBounds(250, 28, 260, 23);
            txtHomeDirectory.TextChanged += delegate { SaveSelected(); };
            btnBrowse.SetBounds(514, 27, 36, 25);
            btnBrowse.Text = "...";
            btnBrowse.Click += btnBrowse_Click;
            Label lblRights = new Label { Text = "Rights on the home directory:", Bounds = new Rectangle(250, 58, 300, 18) };
            lstPermissions.SetBounds(250, 78, 300, 170);
            lstPermissions.CheckOnClick = true;
            foreach (Permissions.TransferPermissionType permission in Enum.GetValues(typeof(Permissions.TransferPermissionType)))
                lstPermissions.Items.Add(permission);
            lstPermissions.ItemCheck += delegate { BeginInvoke(new MethodInvoker(SaveSelected)); };
            Label lblKey = new Label { Text = "Encryption key:", Bounds = new Rectangle(250, 256, 100, 18) };
            txtEncryptionKey.SetBounds(350, 254, 200, 23);
            chkAllowKeyRetrieval.SetBounds(250, 282, 300, 20);
            chkAllowKeyRetrieval.Text = "Allow encryption key retrieval";
            btnOK.SetBounds(394, 322, 75, 26);
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;
            btnCancel.SetBounds(475, 322, 75, 26);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { addressPanel, btnAddAddress, lblHome, txtHomeDirectory, btnBrowse, lblRights, lstPermissions, lblKey, txtEncryptionKey, chkAllowKeyRetrieval, btnOK, btnCancel });
        }

        private PropertyData Data
        {
            get { return Permissions.FileTransferData; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Permissions.LoadData();
            // The same window is shown on each opening, so its address list is built anew.
            addressPanel.Controls.Clear();
            foreach (PropertyData.EmailAddressRow row in Data.EmailAddress.Where(r => r.RowState != DataRowState.Deleted && r.EmailAccountID == SelectedEmailAccountID))
                AddItem(row);
            if (Data.Settings.Count > 0)
            {
                txtEncryptionKey.Text = Data.Settings[0].IsEncryptionKeyNull() ? "" : Data.Settings[0].EncryptionKey;
                chkAllowKeyRetrieval.Checked = Permissions.AllowEncryptionKeyRetrieval;
            }
        }

        private void AddItem(PropertyData.EmailAddressRow row)
        {
            EmailAddressItem item = new EmailAddressItem(this, row.ID);
            item.EmailAddress = row.IsEmailAddressNull() ? "" : row.EmailAddress;
            item.EmailAddressEntered += delegate { Select(item); };
            item.EmailAddressChanged += delegate
            {
                if (!loading)
                    Row(item).EmailAddress = item.EmailAddress;
            };
            item.EmailAddressDeleting += delegate
            {
                PropertyData.EmailAddressRow address = Row(item);
                foreach (PropertyData.DirectoriesRow directory in address.GetDirectoriesRows())
                {
                    foreach (PropertyData.EmailAddressPermissionsRow permission in directory.GetEmailAddressPermissionsRows())
                        permission.Delete();
                    directory.Delete();
                }
                address.Delete();
                addressPanel.Controls.Remove(item);
                if (selectedItem == item)
                    selectedItem = null;
            };
            addressPanel.Controls.Add(item);
        }

        private PropertyData.EmailAddressRow Row(EmailAddressItem item)
        {
            return Data.EmailAddress.First(r => r.RowState != DataRowState.Deleted && r.ID == item.EmailAddressID);
        }

        private PropertyData.DirectoriesRow HomeDirectory(PropertyData.EmailAddressRow address)
        {
            return address.GetDirectoriesRows().FirstOrDefault(d => !d.IsIsHomeNull() && d.IsHome);
        }

        private void Select(EmailAddressItem item)
        {
            foreach (EmailAddressItem other in addressPanel.Controls)
                other.SelectItem(other == item);
            selectedItem = item;
            loading = true;
            PropertyData.DirectoriesRow home = HomeDirectory(Row(item));
            txtHomeDirectory.Text = home == null || home.IsDirectoryNull() ? "" : home.Directory;
            for (int i = 0; i < lstPermissions.Items.Count; i++)
                lstPermissions.SetItemChecked(i, home != null && home.GetEmailAddressPermissionsRows().Any(p => p.PermissionID == (int)lstPermissions.Items[i]));
            loading = false;
        }

        /// <summary>
        /// Writes the home directory and the checked rights of the selected address into its rows.
        /// </summary>
        private void SaveSelected()
        {
            if (loading || selectedItem == null)
                return;
            PropertyData.EmailAddressRow address = Row(selectedItem);
            PropertyData.DirectoriesRow home = HomeDirectory(address);
            if (home == null)
                home = Data.Directories.AddDirectoriesRow(address, txtHomeDirectory.Text, true);
            else
                home.Directory = txtHomeDirectory.Text;
            for (int i = 0; i < lstPermissions.Items.Count; i++)
            {
                int permissionID = (int)lstPermissions.Items[i];
                PropertyData.EmailAddressPermissionsRow granted = home.GetEmailAddressPermissionsRows().FirstOrDefault(p => p.PermissionID == permissionID);
                if (lstPermissions.GetItemChecked(i) && granted == null)
                    Data.EmailAddressPermissions.AddEmailAddressPermissionsRow(home, Data.Permission.FindByID(permissionID));
                else if (!lstPermissions.GetItemChecked(i) && granted != null)
                    granted.Delete();
            }
        }

        private void btnAddAddress_Click(object sender, EventArgs e)
        {
            PropertyData.EmailAddressRow row = Data.EmailAddress.AddEmailAddressRow(SelectedEmailAccountID, "");
            AddItem(row);
            Select((EmailAddressItem)addressPanel.Controls[addressPanel.Controls.Count - 1]);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = txtHomeDirectory.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtHomeDirectory.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (EmailAddressItem item in addressPanel.Controls)
            {
                item.SetError("");
                if (item.EmailAddress != "*" && !item.EmailAddress.Contains("@"))
                {
                    item.SetError("Enter an email address, or * for every other address.");
                    return;
                }
            }
            if (Data.Settings.Count == 0)
                Data.Settings.AddSettingsRow(txtEncryptionKey.Text, chkAllowKeyRetrieval.Checked);
            else
            {
                Data.Settings[0].EncryptionKey = txtEncryptionKey.Text;
                Data.Settings[0].AllowEncryptionKeyRetrieval = chkAllowKeyRetrieval.Checked;
            }
            string errorMessage;
            if (!Data.Save(out errorMessage))
            {
                MessageBox.Show(this, errorMessage, "File Transfer Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
                Data.RejectChanges();
            base.OnFormClosed(e);
        }
    }
}
