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
        private FileTransferWindow _fileTransferWindow;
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
            _fileTransferWindow = fileTransferWindow;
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

            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new Point(12, 15);
            this.lblAddress.Text = "Target email address";
            this.txtAddress.Location = new Point(145, 12);
            this.txtAddress.Size = new Size(215, 20);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.TabIndex = 0;

            this.lblEncryptionKey.AutoSize = true;
            this.lblEncryptionKey.Location = new Point(12, 44);
            this.lblEncryptionKey.Text = "Encryption key";
            this.txtEncryptionKey.Location = new Point(145, 41);
            this.txtEncryptionKey.Size = new Size(215, 20);
            this.txtEncryptionKey.Name = "txtEncryptionKey";
            this.txtEncryptionKey.TabIndex = 1;

            this.lblNotes.AutoSize = true;
            this.lblNotes.Location = new Point(12, 73);
            this.lblNotes.Text = "Notes";
            this.txtNotes.Location = new Point(145, 70);
            this.txtNotes.Size = new Size(215, 50);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.TabIndex = 2;

            this.cmdOK.Location = new Point(204, 132);
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Text = "OK";
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);

            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(285, 132);
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.TabIndex = 4;

            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(374, 167);
            this.Controls.AddRange(new Control[] { this.lblAddress, this.txtAddress, this.lblEncryptionKey, this.txtEncryptionKey, this.lblNotes, this.txtNotes, this.cmdOK, this.cmdCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "TargetSettingsWindow";
            this.Text = "Target Settings";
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
