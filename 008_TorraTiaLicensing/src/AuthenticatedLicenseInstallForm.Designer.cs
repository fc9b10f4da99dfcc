namespace TorraTia.Licensing
{
	public partial class AuthenticatedLicenseInstallForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.installButton = new System.Windows.Forms.Button();
			this.uninstallButton = new System.Windows.Forms.Button();
			this.loadButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.messageLabel = new System.Windows.Forms.Label();
			this.authenticationKeyLabel = new System.Windows.Forms.Label();
			this.authenticationKeyText = new System.Windows.Forms.TextBox();
			this.licenseStatusLabel = new System.Windows.Forms.Label();
			this.licenseStatusText = new System.Windows.Forms.TextBox();
			this.computerLabel = new System.Windows.Forms.Label();
			this.computerText = new System.Windows.Forms.TextBox();
			this.authenticationTimer = new System.Windows.Forms.Timer(this.components);
			this.authenticationWorker = new System.ComponentModel.BackgroundWorker();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// messageLabel
			//
			this.messageLabel.Location = new System.Drawing.Point(8, 8);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(456, 40);
			this.messageLabel.TabIndex = 0;
			//
			// authenticationKeyLabel
			//
			this.authenticationKeyLabel.Location = new System.Drawing.Point(8, 52);
			this.authenticationKeyLabel.Name = "authenticationKeyLabel";
			this.authenticationKeyLabel.Size = new System.Drawing.Size(456, 16);
			this.authenticationKeyLabel.TabIndex = 1;
			this.authenticationKeyLabel.Text = "Authentication key:";
			//
			// authenticationKeyText
			//
			this.authenticationKeyText.Location = new System.Drawing.Point(8, 70);
			this.authenticationKeyText.Multiline = true;
			this.authenticationKeyText.Name = "authenticationKeyText";
			this.authenticationKeyText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.authenticationKeyText.Size = new System.Drawing.Size(456, 64);
			this.authenticationKeyText.TabIndex = 2;
			this.authenticationKeyText.TextChanged += new System.EventHandler(this.OnAuthenticationKeyTextChanged);
			//
			// licenseStatusLabel
			//
			this.licenseStatusLabel.Location = new System.Drawing.Point(8, 144);
			this.licenseStatusLabel.Name = "licenseStatusLabel";
			this.licenseStatusLabel.Size = new System.Drawing.Size(120, 16);
			this.licenseStatusLabel.TabIndex = 3;
			this.licenseStatusLabel.Text = "Licence status:";
			//
			// licenseStatusText
			//
			this.licenseStatusText.Location = new System.Drawing.Point(132, 142);
			this.licenseStatusText.Name = "licenseStatusText";
			this.licenseStatusText.ReadOnly = true;
			this.licenseStatusText.Size = new System.Drawing.Size(332, 20);
			this.licenseStatusText.TabIndex = 4;
			//
			// computerLabel
			//
			this.computerLabel.Location = new System.Drawing.Point(8, 172);
			this.computerLabel.Name = "computerLabel";
			this.computerLabel.Size = new System.Drawing.Size(120, 16);
			this.computerLabel.TabIndex = 5;
			this.computerLabel.Text = "Computer:";
			//
			// computerText
			//
			this.computerText.Location = new System.Drawing.Point(132, 170);
			this.computerText.Name = "computerText";
			this.computerText.ReadOnly = true;
			this.computerText.Size = new System.Drawing.Size(332, 20);
			this.computerText.TabIndex = 6;
			//
			// buttonPanel
			//
			this.buttonPanel.Controls.Add(this.installButton);
			this.buttonPanel.Controls.Add(this.uninstallButton);
			this.buttonPanel.Controls.Add(this.loadButton);
			this.buttonPanel.Controls.Add(this.saveButton);
			this.buttonPanel.Controls.Add(this.closeButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 200);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(472, 40);
			this.buttonPanel.TabIndex = 7;
			//
			// installButton
			//
			this.installButton.Enabled = false;
			this.installButton.Location = new System.Drawing.Point(8, 8);
			this.installButton.Name = "installButton";
			this.installButton.Size = new System.Drawing.Size(84, 24);
			this.installButton.TabIndex = 0;
			this.installButton.Click += new System.EventHandler(this.OnInstallButtonClick);
			//
			// uninstallButton
			//
			this.uninstallButton.Location = new System.Drawing.Point(100, 8);
			this.uninstallButton.Name = "uninstallButton";
			this.uninstallButton.Size = new System.Drawing.Size(84, 24);
			this.uninstallButton.TabIndex = 1;
			this.uninstallButton.Click += new System.EventHandler(this.OnUninstallButtonClick);
			//
			// loadButton
			//
			this.loadButton.Location = new System.Drawing.Point(192, 8);
			this.loadButton.Name = "loadButton";
			this.loadButton.Size = new System.Drawing.Size(84, 24);
			this.loadButton.TabIndex = 2;
			this.loadButton.Click += new System.EventHandler(this.OnLoadButtonClick);
			//
			// saveButton
			//
			this.saveButton.Location = new System.Drawing.Point(284, 8);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(84, 24);
			this.saveButton.TabIndex = 3;
			this.saveButton.Click += new System.EventHandler(this.OnSaveButtonClick);
			//
			// closeButton
			//
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(380, 8);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(84, 24);
			this.closeButton.TabIndex = 4;
			//
			// authenticationTimer
			//
			this.authenticationTimer.Interval = 500;
			this.authenticationTimer.Tick += new System.EventHandler(this.VerificationWorkerTimerTick);
			//
			// authenticationWorker
			//
			this.authenticationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.VerificationWorkerWorker);
			this.authenticationWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.VerificationWorkerCompleted);
			//
			// AuthenticatedLicenseInstallForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 240);
			this.Controls.Add(this.computerText);
			this.Controls.Add(this.computerLabel);
			this.Controls.Add(this.licenseStatusText);
			this.Controls.Add(this.licenseStatusLabel);
			this.Controls.Add(this.authenticationKeyText);
			this.Controls.Add(this.authenticationKeyLabel);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AuthenticatedLicenseInstallForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Install Licence";
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
