/*
 * Lets a user enter, install, save, load and uninstall an authenticated licence key through a
 * modal Windows Forms dialog backed by an AuthenticatedLicenseProvider. A ShowDialog overload
 * stores the product name, licence file and current licence, then OnLoad finds a provider if none
 * was set, checks the product id and shows the provider's status. If a licence is already
 * installed, OnLoad starts a background worker that revalidates it, and its completion refreshes
 * the labels. The button handlers route through InstallLicense, SaveLicense and UpdateLicenseInfo,
 * and each reads and writes the shared installedLicense and licenseFile fields. The value of
 * installedLicense when the dialog closes is what ShowDialog returns.
 */
#pragma warning disable 1587

using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

#pragma warning disable 1591
namespace TorraTia.Licensing
{
	public partial class AuthenticatedLicenseInstallForm : Form
	{
		#region Components

		protected Panel buttonPanel;
		protected Button closeButton;
		protected Button saveButton;
		protected Button loadButton;
		protected Button uninstallButton;
		protected Button installButton;
		protected Label messageLabel;
		protected Label authenticationKeyLabel;
		protected TextBox authenticationKeyText;
		protected TextBox licenseStatusText;
		protected Label licenseStatusLabel;
		protected TextBox computerText;
		protected Label computerLabel;
		protected System.Windows.Forms.Timer authenticationTimer;
		protected BackgroundWorker authenticationWorker;

		/// <summary>
		/// Designer container for non-control components; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion

		#region Member fields

		string productName;
		/// <summary>
		/// Licence shown and edited by the dialog; installs replace it, uninstall sets it to null,
		/// and each ShowDialog overload returns its final value.
		/// </summary>
		AuthenticatedLicense installedLicense;
		AuthenticatedLicenseProvider licensing;
		Type typeToLicense;
		/// <summary>
		/// Path of the last saved or loaded licence; the load dialog uses it to preselect the file
		/// and folder.
		/// </summary>
		string licenseFile;

		#endregion

		#region Constructor

		/// <summary>
		/// InitializeComponent runs first because the AcceptButton and CancelButton assignments and
		/// AllowMultilineKeys all use designer-created controls.
		/// </summary>
		public AuthenticatedLicenseInstallForm()
		{
			InitializeComponent();
			base.AcceptButton = this.installButton;
			base.CancelButton = this.closeButton;
		}

		#endregion


		#region Public Properties

		/// <summary>
		/// If left null, OnLoad fills this from GetLicenseProvider before any other member uses the
		/// provider.
		/// </summary>
		public AuthenticatedLicenseProvider LicenseProvider
		{
			get
			{
				return licensing;
			}
			set
			{
				licensing = value;
			}
		}

		public string ProductName
		{
			get
			{
				return productName;
			}
			set
			{
				productName = value;
			}
		}

		public Type TypeToLicense
		{
			get
			{
				return typeToLicense;
			}
			set
			{
				typeToLicense = value;
			}
		}

		public string LicenseFile
		{
			get
			{
				return licenseFile;
			}
			set
			{
				licenseFile = value;
			}
		}

		public AuthenticatedLicense InstalledLicense
		{
			get
			{
				return installedLicense;
			}
			set
			{
				installedLicense = value;
			}
		}

		/// <summary>
		/// Reads and writes the key text box directly, so it only works after the constructor has
		/// created the controls.
		/// </summary>
		public bool AllowMultilineKeys
		{
			get
			{
				return authenticationKeyText.Multiline;
			}
			set
			{
				authenticationKeyText.Multiline = value;
			}
		}

		#endregion

		#region Show

		/// <summary>
		/// Blocks until the form closes and then returns installedLicense, which is null if the
		/// user uninstalled, or a new licence if an install succeeded.
		/// </summary>
		public AuthenticatedLicense ShowDialog(string productName, Type typeToLicense, AuthenticatedLicense installedLicense)
		{
			this.productName = productName;
			this.installedLicense = installedLicense;
			this.typeToLicense = typeToLicense;

			base.ShowDialog();

			return this.installedLicense;
		}

		/// <summary>
		/// Sets no product name, so it keeps any value from an earlier call or the property; if
		/// that value is null, InstallLicense just closes the form.
		/// </summary>
		public AuthenticatedLicense ShowDialog(string licenseFile, AuthenticatedLicense installedLicense)
		{
			this.licenseFile = licenseFile;
			this.installedLicense = installedLicense;

			base.ShowDialog();

			return this.installedLicense;
		}

		public AuthenticatedLicense ShowDialog(string productName, string licenseFile, AuthenticatedLicense installedLicense)
		{
			this.productName = productName;
			this.licenseFile = licenseFile;
			this.installedLicense = installedLicense;

			base.ShowDialog();

			return this.installedLicense;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// The known key is put in the text box before base.OnLoad so the key box shows it when the
		/// form first appears.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if(installedLicense != null)
			{
				authenticationKeyText.Text = installedLicense.AuthenticationKey;
			}

			base.OnLoad(e);

			// Throws a LicenseException, which stops the load, when no provider is set and none
			// comes from the licensing context.
			if(this.LicenseProvider == null)
			{
				this.licensing = GetLicenseProvider();
				if(this.licensing == null)
				{
					throw new LicenseException(typeToLicense,this, Resources.NoLicenseProviderFound);
				}
			}

			// A product id is required unless the provider sets IgnoreProductId; a null or empty
			// name throws.
			if (licensing.IgnoreProductId == false && (productName == null || productName.Length <= 0))
			{
				throw new LicenseException(typeToLicense, this, Resources.ProductIdNotProvided);
			}

			this.installButton.Text = Resources.InstallButton;
			this.saveButton.Text = Resources.SaveLicenseButton;
			this.loadButton.Text = Resources.LoadLicenseButton;
			this.uninstallButton.Text = Resources.UninstallButton;
			this.closeButton.Text = Resources.CloseButton;

			AuthenticationStatus authStat = licensing.LicenseStates.AuthenticationStatus;
			switch (authStat)
			{
				case AuthenticationStatus.NotValidated:
					this.messageLabel.Text = Resources.NotValidatedMessage;
					break;
				case AuthenticationStatus.Validating:
					this.messageLabel.Text = Resources.ValidatingMessage;
					break;
				case AuthenticationStatus.NotAuthenticated:
					this.messageLabel.Text = Resources.NotAuthenticatedMessage;
					break;
				case AuthenticationStatus.NoLicenseKey:
					this.messageLabel.Text = Resources.NoLicenseKeyMessage;
					break;
				case AuthenticationStatus.NoLicenseKeyText:
					this.messageLabel.Text = Resources.NoLicenseKeyTextMessage;
					break;
				case AuthenticationStatus.NoAuthKey:
					this.messageLabel.Text = Resources.NoAuthKeyMessage;
					break;
				case AuthenticationStatus.Authenticated:
					this.messageLabel.Text = Resources.AuthenticatedMessage;
					break;
				case AuthenticationStatus.Revoked:
					this.messageLabel.Text = Resources.RevokedMessage;
					break;
				default:
					break;
			}

			UpdateLicenseInfo();

			// An installed licence is checked with the licence server in the background.
			if (installedLicense != null && !authenticationWorker.IsBusy)
			{
				authenticationWorker.RunWorkerAsync();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#endregion

		#region Utilities

		/// <summary>
		/// Asks the current licensing context for a provider; the 'as' cast gives null when the
		/// service is missing or of another type, and OnLoad treats null as an error.
		/// </summary>
		protected virtual AuthenticatedLicenseProvider GetLicenseProvider()
		{
			return LicenseManager.CurrentContext.GetService(typeof(AuthenticatedLicenseProvider)) as AuthenticatedLicenseProvider;
		}

		/// <summary>
		/// Meant as a DoWork handler, so it runs off the UI thread: it revalidates through the
		/// provider and hands back the resulting AuthenticationStatus, but touches no controls.
		/// </summary>
		private void VerificationWorkerWorker(object sender, DoWorkEventArgs e)
		{
			licensing.ValidateLicense(false);
			e.Result = licensing.AuthenticationStatus;
		}

		/// <summary>
		/// The args may be null when the timer tick calls it directly. A worker error is rethrown
		/// here on the UI thread instead of being lost in the completed event.
		/// </summary>
		private void VerificationWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e != null && e.Error != null)
			{
				throw e.Error;
			}

			// Reads the provider's AuthenticationStatus, not e.Result, so the timer path with null
			// args works the same way.
			AuthenticationStatus authStat = licensing.AuthenticationStatus;

			switch (authStat)
			{
				case AuthenticationStatus.NotValidated:
					this.messageLabel.Text = Resources.NotValidatedMessage;
					break;
				case AuthenticationStatus.Validating:
					this.messageLabel.Text = Resources.ValidatingMessage;
					break;
				case AuthenticationStatus.NotAuthenticated:
					this.messageLabel.Text = Resources.NotAuthenticatedMessage;
					break;
				case AuthenticationStatus.NoLicenseKey:
					this.messageLabel.Text = Resources.NoLicenseKeyMessage;
					break;
				case AuthenticationStatus.NoLicenseKeyText:
					this.messageLabel.Text = Resources.NoLicenseKeyTextMessage;
					break;
				case AuthenticationStatus.NoAuthKey:
					this.messageLabel.Text = Resources.NoAuthKeyMessage;
					break;
				case AuthenticationStatus.Authenticated:
					this.messageLabel.Text = Resources.AuthenticatedMessage;
					break;
				case AuthenticationStatus.Revoked:
					this.messageLabel.Text = Resources.RevokedMessage;
					break;
				default:
					break;
			}

			UpdateLicenseInfo();
		}

		/// <summary>
		/// Polls until the worker is no longer busy, then stops the timer so the refresh happens
		/// only once.
		/// </summary>
		private void VerificationWorkerTimerTick(object sender, EventArgs e)
		{
			if (authenticationWorker.IsBusy == false)
			{
				authenticationTimer.Enabled = false;
				VerificationWorkerCompleted(this, null);
			}
		}

		/// <summary>
		/// The chosen path is stored in licenseFile before writing, so a later Load dialog opens at
		/// the same file; a cancelled dialog saves nothing.
		/// </summary>
		protected virtual void SaveLicense(AuthenticatedLicense license)
		{
			SaveFileDialog licenseDialog = new SaveFileDialog();
			string buildFilter = Resources.LicenseFilter;
			licenseDialog.Filter = buildFilter;
			licenseDialog.FilterIndex = 0;
			licenseDialog.OverwritePrompt = true;
			licenseDialog.Title = Resources.SaveLicenseTitle;

			if (licenseDialog.ShowDialog() == DialogResult.OK)
			{
				licenseFile = licenseDialog.FileName;
				licensing.SaveLicenseFile(licenseFile, license);
			}
		}

		/// <summary>
		/// The key is copied into the text box first so a key read from a file becomes visible and
		/// drives the button state through the text-changed handler.
		/// </summary>
		protected virtual void InstallLicense(string authenticationKey)
		{
			authenticationKeyText.Text = authenticationKey;

			// With no product name there is nothing to install against, so the form closes and
			// ShowDialog returns the licence it was given.
			if (productName == null)
			{
				this.Close();
			}
			else
			{
				AuthenticatedLicense license = null;
				try
				{
					// Only ArgumentException is caught and shown in the message label, leaving
					// installedLicense unchanged; other exceptions pass to the caller.
					license = licensing.InstallAuthenticatedLicense(productName, authenticationKey, true, typeToLicense);
				}
				catch (ArgumentException err)
				{
					this.messageLabel.Text = err.Message;
					return;
				}

				installedLicense = license;

				string message = null;

				// Check the authentication status of the license

				AuthenticationStatus auth = licensing.LicenseStates.AuthenticationStatus;

				switch (auth)
				{
					case AuthenticationStatus.NotValidated:
						message = Resources.NotValidatedMessage;
						break;
					case AuthenticationStatus.Validating:
						message = Resources.ValidatingMessage;
						break;
					case AuthenticationStatus.NotAuthenticated:
						message = Resources.NotAuthenticatedMessage;
						break;
					case AuthenticationStatus.NoLicenseKey:
						message = Resources.NoLicenseKeyMessage;
						break;
					case AuthenticationStatus.NoAuthKey:
						message = Resources.NoAuthKeyMessage;
						break;
					case AuthenticationStatus.NoLicenseKeyText:
						message = Resources.NoLicenseKeyTextMessage;
						break;
					case AuthenticationStatus.Authenticated:
						message = Resources.AuthenticatedMessage;
						break;
					case AuthenticationStatus.Revoked:
						message = Resources.RevokedMessage;
						break;
					default:
						break;
				}

				this.messageLabel.Text = message;

				installedLicense = license;
				
				message = null;

				// Check the revocation status of the license
				StatusCode status = this.licensing.LicenseStates.RevocationStatus.Status;
				// The revocation result is shown after the authentication message. Because the
				// label changes only when message is non-null, a status with no case keeps the
				// authentication text.
				switch (status)
				{
					// A valid licence closes the dialog at once, so ShowDialog returns the new
					// licence.
					case StatusCode.Valid:
						message = Resources.LicenseValidMessage;
						this.Close();
						break;

					case StatusCode.InvalidSignature:
						message = Resources.InvalidSignature;
						break;

					case StatusCode.InvalidXml:
						message = Resources.InvalidXml;
						break;

					case StatusCode.Expired:
						// The expiry is converted to local time and formatted with the resource
						// pattern before it goes into the LicenseExpired message.
						DateTime expirationDate = licensing.LicenseStates.RevocationStatus.Expiration;

						string dtFormat = Resources.ExpirationDateFormat;
						string formatted = expirationDate.ToLocalTime().ToString(dtFormat);
						message = String.Format(Resources.LicenseExpired, formatted);
						break;

					default:
						break;
				}

				if (message != null)
				{
					this.messageLabel.Text = message;
				}
			}
		}

		/// <summary>
		/// Refreshes the computer field and status caption from the provider. It does not reset the
		/// colour for Validating, so the earlier colour stays.
		/// </summary>
		protected virtual void UpdateLicenseInfo()
		{
			// A null or empty installation id shows the ComputerIdentity resource text instead.
			if (licensing.InstallationId == null || licensing.InstallationId.Length <= 0)
			{
				this.computerText.Text = Resources.ComputerIdentity;
			}
			else
			{
				this.computerText.Text = licensing.InstallationId;
			}

			switch (licensing.LicenseStates.AuthenticationStatus)
			{
				case AuthenticationStatus.NotValidated:
					licenseStatusText.Text = Resources.NotValidatedCaption;
					licenseStatusText.ForeColor = Color.Red;
					break;
				case AuthenticationStatus.Validating:
					licenseStatusText.Text = Resources.ValidatingCaption;
					break;
				case AuthenticationStatus.NotAuthenticated:
					licenseStatusText.Text = Resources.NotAuthenticatedCaption;
					licenseStatusText.ForeColor = Color.Red;
					break;
				case AuthenticationStatus.NoLicenseKey:
					licenseStatusText.Text = Resources.NoLicenseKeyCaption;
					licenseStatusText.ForeColor = Color.Red;
					break;
				case AuthenticationStatus.NoLicenseKeyText:
					licenseStatusText.Text = Resources.NoAuthKeyCaption;
					licenseStatusText.ForeColor = Color.Red;
					break;
				case AuthenticationStatus.NoAuthKey:
					licenseStatusText.Text = Resources.NoAuthKeyCaption;
					licenseStatusText.ForeColor = Color.Red;
					break;
				case AuthenticationStatus.Revoked:
					licenseStatusText.Text = Resources.RevokedCaption;
					licenseStatusText.ForeColor = Color.Red;
					break;
				case AuthenticationStatus.Authenticated:
					licenseStatusText.Text = Resources.AuthenticatedCaption;
					// An empty Color resets ForeColor to the control's default, clearing the red
					// used for the other states.
					licenseStatusText.ForeColor = new Color();
					break;
				default:
					break;
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Saving is disabled while the typed key differs from the installed licence's key, because
		/// Save writes installedLicense, not the typed text. With no installed licence, Save stays
		/// enabled and the click shows an error.
		/// </summary>
		protected virtual void OnAuthenticationKeyTextChanged(object sender, EventArgs e)
		{
			if (installedLicense != null && authenticationKeyText.Text != installedLicense.AuthenticationKey)
			{
				this.saveButton.Enabled = false;
			}
			else
			{
				this.saveButton.Enabled = true;
			}

			// Install is enabled only for a non-empty key; for example, clearing the box disables
			// it.
			if (authenticationKeyText.Text.Length <= 0)
			{
				this.installButton.Enabled = false;
			}
			else
			{
				this.installButton.Enabled = true;
			}
		}

		protected virtual void OnInstallButtonClick(object sender, EventArgs e)
		{
			InstallLicense(authenticationKeyText.Text);
		}

		protected virtual void OnSaveButtonClick(object sender, EventArgs e)
		{
			if (installedLicense != null)
			{
				SaveLicense(installedLicense);
			}
			else
			{
				MessageBox.Show(this, Resources.NoLicenseSave, Resources.ValidationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		protected void OnLoadButtonClick(object sender, EventArgs e)
		{
			OpenFileDialog licenseDialog = new OpenFileDialog();
			string buildFilter = Resources.LicenseFilter;
			licenseDialog.Filter = buildFilter;
			licenseDialog.FilterIndex = 0;
			licenseDialog.Multiselect = false;
			licenseDialog.Title = Resources.LoadLicenseTitle;

			// Preselects the last known licence file and its folder when one is recorded.
			if (licenseFile != null)
			{
				licenseDialog.FileName = licenseFile;
				licenseDialog.InitialDirectory = Path.GetDirectoryName(licenseFile);
			}

			if (licenseDialog.ShowDialog() == DialogResult.OK)
			{
				// A loaded licence becomes licenseFile and is installed by its key; a null result
				// or empty key only shows a message and keeps the earlier file.
				if (licenseDialog.FileName != null && File.Exists(licenseDialog.FileName))
				{
					AuthenticatedLicense license = licensing.LoadLicenseFile(licenseDialog.FileName);
					if (license != null)
					{
						licenseFile = licenseDialog.FileName;
						if (license.AuthenticationKey != null && license.AuthenticationKey.Length > 0)
						{
							InstallLicense(license.AuthenticationKey);
						}
						else
						{
							this.messageLabel.Text = Resources.LicenseEmpty;
						}
					}
					else
					{
						this.messageLabel.Text = Resources.LicenseError;
					}
				}
			}
		}

		/// <summary>
		/// Uninstalls by ProductName and clears the key and installedLicense, so ShowDialog returns
		/// null unless a later install succeeds.
		/// </summary>
		protected void OnUninstallButtonClick(object sender, EventArgs e)
		{
			licensing.UninstallAuthenticatedLicense(this.ProductName);

			authenticationKeyText.Text = string.Empty;
			
			installedLicense = null;

			licenseStatusText.Text = Resources.NotValidatedCaption;
			licenseStatusText.ForeColor = Color.Red;
			messageLabel.Text = Resources.NotValidatedMessage;

			// Runs after the manual reset, so the provider's current state can replace the
			// NotValidated caption and colour set just above.
			UpdateLicenseInfo();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
		}

		#endregion

	}
}
