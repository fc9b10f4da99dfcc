using System;
using System.Drawing;
using System.Windows.Forms;
using com.torratia.eftp.client.Properties;
using com.torratia.emaillistener;

namespace com.torratia.eftp.client.windows
{
    /// <summary>
    /// Adds or edits a target: the server's email address the requests are sent to, with the
    /// encryption key and notes kept for it in Settings.HostProperties.
    /// </summary>
    public class TargetSettingsWindow : Form
    {
        private string _selectedTargetAccount = "";

        private Label lblAddress;
        private TextBox txtAddress;
        private Label lblEncryptionKey;
        private TextBox txtEncryptionKey;
        private Label lblNotes;
        private TextBox txtNotes;
        private Button cmdOK;
        private Button cmdCancel;
        private ErrorProvider errorProvider1;

        public TargetSettingsWindow(FileTransferWindow fileTransferWindow)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The target's email address. Setting it shows the address and the key and notes stored
        /// for it; after OK it holds the address entered.
        /// </summary>
        public string SelectedTargetAccount
        {
            get { return _selectedTargetAccount; }
            set
            {
                _selectedTargetAccount = value ?? "";
                txtAddress.Text = _selectedTargetAccount;
                HostProperty host = FindHost(_selectedTargetAccount);
                txtEncryptionKey.Text = host != null ? host.EncryptionKey : "";
                txtNotes.Text = host != null ? host.Notes : "";
            }
        }

        private static HostProperty FindHost(string emailAddress)
        {
            if (Settings.Default.HostProperties == null || String.IsNullOrEmpty(emailAddress))
                return null;
            foreach (HostProperty host in Settings.Default.HostProperties)
                if (String.Compare(host.HostEmailAddress, emailAddress, true) == 0)
                    return host;
            return null;
        }

        private void InitializeComponent()
        {
            this.lblAddress = new Label();
            this.txtAddress = new TextBox();
            this.lblEncryptionKey = new Label();
            this.txtEncryptionKey = new TextBox();
            this.lblNotes = new Label();
            this.txtNotes = new TextBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.errorProvider1 = new ErrorProvider();
            this.SuspendLayout();

            DialogLayout.LabelledTextBox(this.lblAddress, "Target email address", this.txtAddress, "txtAddress", 145, 12, 215, 0);
            DialogLayout.LabelledTextBox(this.lblEncryptionKey, "Encryption key", this.txtEncryptionKey, "txtEncryptionKey", 145, 41, 215, 1);
            DialogLayout.LabelledTextBox(this.lblNotes, "Notes", this.txtNotes, "txtNotes", 145, 70, 215, 2);
            this.txtNotes.Multiline = true;
            this.txtNotes.Size = new Size(215, 50);
            DialogLayout.OkCancel(this, this.cmdOK, "OK", this.cmdCancel, 204, 132, 3);
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            DialogLayout.FixedDialog(this, new Size(374, 167), "TargetSettingsWindow", "Target Settings",
                this.lblAddress, this.txtAddress, this.lblEncryptionKey, this.txtEncryptionKey, this.lblNotes, this.txtNotes, this.cmdOK, this.cmdCancel);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            string address = txtAddress.Text.Trim();
            if (!ProcessEmail.IsValidEmailAddress(address))
            {
                errorProvider1.SetError(txtAddress, "Please enter a valid email address");
                return;
            }
            errorProvider1.SetError(txtAddress, "");

            if (Settings.Default.HostProperties == null)
                Settings.Default.HostProperties = new HostPropertyList();

            // An edit of an existing target keeps its entry (and ID); a new address gets a new one.
            HostProperty host = FindHost(_selectedTargetAccount) ?? FindHost(address);
            if (host == null)
            {
                host = new HostProperty();
                int maxID = 0;
                foreach (HostProperty h in Settings.Default.HostProperties)
                    maxID = Math.Max(maxID, h.HostID);
                host.HostID = maxID + 1;
                Settings.Default.HostProperties.Add(host);
            }
            host.HostEmailAddress = address;
            host.EncryptionKey = txtEncryptionKey.Text;
            host.Notes = txtNotes.Text;

            _selectedTargetAccount = address;
            this.DialogResult = DialogResult.OK;
        }
    }
}
