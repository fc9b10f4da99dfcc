/*
 * Modal dialog that lets a user type a product key and install it through an
 * EncryptedLicenseProvider, or uninstall the key already installed. Callers set ProductName,
 * TypeToLicense, LicenseFile and InstalledLicense, either directly or through a ShowDialog
 * overload, before the form loads. OnLoad then builds the provider from those values and switches
 * the layout between entering a new key and showing an existing one. OK installs the key and
 * closes with DialogResult.OK, so the overloads return InstalledLicense; Cancel and Uninstall
 * close with Cancel, so the overloads return null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorraTia.Licensing
{
	/// <summary>
	/// This form allows you to register an EncryptedLicense with an application.
	/// </summary>
	public class EncryptedLicenseInstallForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container     components   = null;
		private string                              productName  = null;
		/// <summary>
		/// Serves as both input and output: a license passed in puts the form in read-only mode,
		/// and a successful install replaces it with the provider's result.
		/// </summary>
		private EncryptedLicense                    installedLicense = null;
		private EncryptedLicenseProvider            licenseProvider  = null;
		private Type								typeToLicense  = null;
		private string                              licenseFile    = null;

		protected System.Windows.Forms.Label messageLabel;
		protected System.Windows.Forms.Label keyLabel;
		protected System.Windows.Forms.TextBox keyText;
		protected System.Windows.Forms.Panel buttonPanel;
		protected System.Windows.Forms.Button cancellationButton;
		protected System.Windows.Forms.Button okButton;
		protected System.Windows.Forms.Button uninstallButton;

		/// <summary>
		/// The Cancel button closes the dialog through its DialogResult alone, with no click
		/// handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.messageLabel = new System.Windows.Forms.Label();
			this.keyLabel = new System.Windows.Forms.Label();
			this.keyText = new System.Windows.Forms.TextBox();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.uninstallButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancellationButton = new System.Windows.Forms.Button();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// messageLabel
			//
			this.messageLabel.Location = new System.Drawing.Point(8, 8);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(376, 32);
			this.messageLabel.TabIndex = 0;
			this.messageLabel.Text = "Please enter the product key you received when you purchased this product.";
			//
			// keyLabel
			//
			this.keyLabel.Location = new System.Drawing.Point(8, 48);
			this.keyLabel.Name = "keyLabel";
			this.keyLabel.Size = new System.Drawing.Size(376, 16);
			this.keyLabel.TabIndex = 1;
			this.keyLabel.Text = "Product key:";
			//
			// keyText
			//
			this.keyText.Location = new System.Drawing.Point(8, 68);
			this.keyText.Multiline = true;
			this.keyText.Name = "keyText";
			this.keyText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.keyText.Size = new System.Drawing.Size(376, 64);
			this.keyText.TabIndex = 2;
			this.keyText.TextChanged += new System.EventHandler(this.OnKeyTextChanged);
			//
			// buttonPanel
			//
			this.buttonPanel.Controls.Add(this.uninstallButton);
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Controls.Add(this.cancellationButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 140);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(392, 40);
			this.buttonPanel.TabIndex = 3;
			//
			// uninstallButton
			//
			this.uninstallButton.Location = new System.Drawing.Point(8, 8);
			this.uninstallButton.Name = "uninstallButton";
			this.uninstallButton.Size = new System.Drawing.Size(88, 24);
			this.uninstallButton.TabIndex = 2;
			this.uninstallButton.Text = "Uninstall";
			this.uninstallButton.Click += new System.EventHandler(this.OnUninstallButtonClick);
			//
			// okButton
			//
			this.okButton.Location = new System.Drawing.Point(200, 8);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(88, 24);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.OnOkButtonClick);
			//
			// cancellationButton
			//
			this.cancellationButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancellationButton.Location = new System.Drawing.Point(296, 8);
			this.cancellationButton.Name = "cancellationButton";
			this.cancellationButton.Size = new System.Drawing.Size(88, 24);
			this.cancellationButton.TabIndex = 1;
			this.cancellationButton.Text = "Cancel";
			//
			// EncryptedLicenseInstallForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 180);
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.keyText);
			this.Controls.Add(this.keyLabel);
			this.Controls.Add(this.messageLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EncryptedLicenseInstallForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Install Product Key";
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public EncryptedLicenseInstallForm()
		{
			this.InitializeComponent();
		}

		public EncryptedLicenseProvider LicenseProvider
		{
			get{return this.licenseProvider;}
			set{this.licenseProvider = value;}
		}

		public string ProductName
		{
			get{return this.productName;}
			set{this.productName = value;}
		}

		public Type TypeToLicense
		{
			get{return this.typeToLicense;}
			set{this.typeToLicense = value;}
		}

		public string LicenseFile
		{
			get{return this.licenseFile;}
			set{this.licenseFile = value;}
		}

		public EncryptedLicense InstalledLicense
		{
			get{return this.installedLicense;}
			set{this.installedLicense = value;}
		}

		public bool AllowMultilineKeys
		{
			// Allowing multiline keys turns word wrap off, so long lines stay as typed.
			get{return !this.keyText.WordWrap;}
			set{this.keyText.WordWrap = !value;}
		}

		public EncryptedLicense ShowDialog(string productName, Type typeToLicense,
			EncryptedLicense installedLicense)
		{
			this.productName = productName;
			// LicenseFile is not reset here, so a file set earlier still reaches
			// GetLicenseProvider.
			this.typeToLicense = typeToLicense;
			this.installedLicense = installedLicense;
			if(this.ShowDialog() == DialogResult.OK)
				return this.InstalledLicense;
			return null;
		}

		public EncryptedLicense ShowDialog(string licenseFile, EncryptedLicense installedLicense)
		{
			this.productName = null;
			this.typeToLicense = null;
			this.licenseFile = licenseFile;
			this.installedLicense = installedLicense;
			if(this.ShowDialog() == DialogResult.OK)
				return this.InstalledLicense;
			return null;
		}

		public EncryptedLicense ShowDialog(string productName, string licenseFile,
			EncryptedLicense installedLicense)
		{
			this.productName = productName;
			this.typeToLicense = null;
			this.licenseFile = licenseFile;
			this.installedLicense = installedLicense;
			if(this.ShowDialog() == DialogResult.OK)
				return this.InstalledLicense;
			return null;
		}

		protected override void OnLoad(EventArgs e)
		{
			// The provider is built here, so the naming properties must already be set; a form
			// with no ProductName and no TypeToLicense throws from GetLicenseProvider at this
			// point.
			this.LicenseProvider = this.GetLicenseProvider();
			if(this.InstalledLicense != null)
			{
				string key = this.InstalledLicense.LicenseKey;
				this.keyText.Text = key;
				this.keyText.Enabled = false;
				this.okButton.Text = "Save";
				this.AcceptButton = this.okButton;
				this.cancellationButton.Text = "Cancel";
				this.CancelButton = this.cancellationButton;
				this.uninstallButton.Visible = true;
			}
			else
			{
				this.keyText.Text = null;
				this.keyText.Enabled = true;
				this.okButton.Text = "OK";
				this.AcceptButton = null;
				this.cancellationButton.Text = "Cancel";
				this.CancelButton = this.cancellationButton;
				this.uninstallButton.Visible = false;
			}
			// Setting keyText.Text above can raise TextChanged, which enables this button; because
			// this line runs afterwards, the button ends up enabled only when a license is
			// installed.
			this.uninstallButton.Enabled = (this.InstalledLicense != null);
			this.keyText.Focus();
			base.OnLoad(e);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
				if(this.components != null)
					this.components.Dispose();
			base.Dispose(disposing);
		}

		protected virtual EncryptedLicenseProvider GetLicenseProvider()
		{
			// A product name takes precedence over a type. With a name, the provider uses that
			// name, plus LicenseFile when one is given. Without a name, the type is required and
			// LicenseFile is passed through even if it is null or empty.
			if(this.ProductName == null || this.ProductName.Length == 0)
			{
				if(this.TypeToLicense == null)
					throw new ArgumentException("TorraTia.Licensing.EncryptedLicenseInstallForm.TypeToLicense "+
						"must not be null", "TypeToLicense");
				return new EncryptedLicenseProvider(this.TypeToLicense, this.LicenseFile);
			}
			if(this.LicenseFile == null || this.LicenseFile.Length == 0)
				return new EncryptedLicenseProvider(this.ProductName);
			return new EncryptedLicenseProvider(this.ProductName, this.LicenseFile);
		}

		/// <summary>
		/// The default implementation of this method attempts to install the key
		/// using the object's LicenseProvider instance.
		/// </summary>
		/// <param name="key">The key to install.</param>
		/// <returns>true if the key was installed, false otherwise.</returns>
		protected virtual bool InstallLicenseKey(string key)
		{
			// Try to validate the key.
			try
			{
				// Validate the key.
				this.InstalledLicense = this.LicenseProvider.AddLicenseKey(key);
				return true;
			}
			catch(Exception ex)
			{
				// Show the exception message.
				MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				// Any exception from AddLicenseKey is shown to the user and leaves
				// InstalledLicense as it was.
				return false;
			}
		}

		protected virtual void OnOkButtonClick(object sender, EventArgs e)
		{
			string key = this.keyText.Text;
			// Only null or empty text is refused here; whitespace-only text is passed on to the
			// provider. The warning names the button's current caption, OK or Save.
			if(key == null || key.Length == 0)
			{
				MessageBox.Show(this, "You have entered an empty key.  Please provide a "+
					"valid key before clicking the "+this.okButton.Text+" button.",
					"Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.keyText.Focus();
				return;
			}
			// On failure the dialog stays open so the user can correct the key.
			if(this.InstallLicenseKey(key))
			{
				MessageBox.Show(this, "The product key was successfully installed.", "OK",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		protected virtual void OnUninstallButtonClick(object sender, EventArgs e)
		{
			// A false result from the provider leaves the dialog open, with no message shown.
			if(this.LicenseProvider.UninstallLicense() == false)
				return;
			MessageBox.Show(this, "The product key was successfully uninstalled.", "OK",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
			// Closing with Cancel makes the ShowDialog overloads return null after an uninstall,
			// even though InstalledLicense still holds the old license.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected virtual void OnKeyTextChanged(object sender, EventArgs e)
		{
			// Any edit re-enables Uninstall; while no license is installed the button is hidden,
			// so this has no visible effect then.
			this.uninstallButton.Enabled = true;
		}
	}
}
