/*
 * A Windows Forms dialog that walks a user through setting up one e-mail account and hands the
 * result back through EmailSettings and DialogResult. On showing, it loads the caller's account
 * into the fields and, on a background worker, starts a listener whose plug-ins fill the
 * server-type list. From the Basic page the user either has both servers looked up on two parallel
 * workers (Auto page) or types them in (Manual page); found values are copied into the Manual
 * page. A third worker then tests network, login and a send-and-receive round trip, and only a
 * passing test turns the Save button into Finish. The button's meaning is kept in its Tag, and the
 * shared cancelQueued flag silences all worker callbacks once the form closes.
 */
using System;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using System.Runtime.CompilerServices;
using com.torratia.common.controls.controls;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;

namespace com.torratia.common.controls
{
	public partial class EmailWizard: Form
	{
		#region "Constructors"
		/// <summary>
		/// Used when the caller does not pass an application type; editorLaunch keeps its default
		/// value.
		/// </summary>
		public EmailWizard()
		{
			InitializeComponent();
		}

		public EmailWizard(ApplicationTypeEnum applicationType)
		{
			// Assigned before InitializeComponent, so the value is already set while the designer
			// code builds the controls.
			this.editorLaunch = applicationType;
			InitializeComponent();
		}
		#endregion
		
		#region "Enums"
		/// <summary>
		/// The three meanings of the Save button; btnSave_Click branches on whichever one is stored
		/// in the button's Tag.
		/// </summary>
		public enum NextButtonStateType
		{
			Next,
			Retry,
			Finish
		}

		/// <summary>
		/// The wizard's pages; Outlook stands for the tabProxy tab, where no servers are entered.
		/// </summary>
		public enum WizardPageType
		{
			Basic,
			Auto,
			Manual,
			Outlook
		}		
		#endregion

		#region "Variables"
		/// <summary>
		/// Created on the library worker and assigned only once initialized, so it is null before
		/// the plug-ins finish loading and again after shutdownEmailProcessing.
		/// </summary>
		private com.torratia.emaillistener.ProcessEmail processEmail;
		private int portTestAttempts = 0;
		/// <summary>
		/// Set only by shutdownEmailProcessing and never cleared here, so once the form starts
		/// closing every worker callback returns at once instead of touching disposed controls.
		/// </summary>
		private bool cancelQueued = false;
		/// <summary>
		/// -1 means a new account; any other value marks an edit, which shows the Delete button
		/// and, with AllowAdvancedSettings, opens straight on the Manual page.
		/// </summary>
		public int EmailAccountID = -1;
		public bool AllowAdvancedSettings = false;
		private Assembly listenerAssembly;
		private ApplicationTypeEnum editorLaunch;
		/// <summary>
		/// The account the wizard edits: callers fill it before ShowDialog to edit an account and
		/// read it after OK. The server type is the e-mail plug-in chosen on the Basic page.
		/// </summary>
		public EmailSettingsEventArgs EmailSettings = new EmailSettingsEventArgs();
		/// <summary>
		/// Provider settings found by the automatic look-up (incoming and outgoing halves).
		/// </summary>
		private EmailSettingsEventArgs foundIncomingSettings;
		/// <summary>
		/// Both are cleared at the start of each look-up and set only by the completion handlers
		/// when a server address came back, so non-null means this run found that half.
		/// </summary>
		private EmailSettingsEventArgs foundOutgoingSettings;
		#endregion
		
		#region "Properties"
		public WizardPageType CurrentTab
		{
			// Any tab other than the three checked here, including tabBasic, reports Basic.
			get
			{
				// return the current visible tab method
				if (this.tbcWizard.SelectedTab == this.tabProxy) return WizardPageType.Outlook;
				if (this.tbcWizard.SelectedTab == this.tabManual) return WizardPageType.Manual;
				if (this.tbcWizard.SelectedTab == this.tabAuto) return WizardPageType.Auto;
				return WizardPageType.Basic;
			}
		}
		#endregion

		#region "Private Methods"
		#region "Form Controls"
		private NextButtonStateType getNextButtonState()
		{
			// The state lives only in the button's Tag, so setNextButtonState must have run before
			// the first click; wizardEmailAccount_FormShow does that before anything else.
			return (NextButtonStateType) this.btnSave.Tag;
		}

		private void setNextButtonState(NextButtonStateType buttonState, bool visibility, bool isDefault)
		{
			// Each state uses the matching image in prtImageList: index 0 for Next, 1 for Retry, 2
			// for Finish.
			switch (buttonState)
			{
				case NextButtonStateType.Next:
					this.btnSave.Image = this.prtImageList.Images[0];
					this.btnSave.ImageIndex = 0;
					this.btnSave.Text = "Next";
					this.btnSave.Visible = visibility;
					break;

				case NextButtonStateType.Retry:
					this.btnSave.Image = this.prtImageList.Images[1];
					this.btnSave.ImageIndex = 1;
					this.btnSave.Text = "Retry";
					this.btnSave.Visible = visibility;
					break;
				case NextButtonStateType.Finish:
					this.btnSave.Image = this.prtImageList.Images[2];
					this.btnSave.ImageIndex = 2;
					this.btnSave.Text = "Finish";
					this.btnSave.Visible = visibility;
					break;
				default:
					break;
			}
			// The Tag is written even for an unknown state, so getNextButtonState always returns
			// what was last passed in.
			this.btnSave.Tag = buttonState;
			// Making the button the AcceptButton lets Enter press it; callers pass false when
			// another button, such as Use settings, should keep the focus.
			if (isDefault == true)
			{
				this.AcceptButton = this.btnSave;
				this.btnSave.Select();
			}
		}

		private void setTabButtons(WizardPageType currentPage)
		{
			// The three page-choice buttons and their frame exist only on the Basic page; every
			// other page hides them.
			switch (currentPage)
			{
				case WizardPageType.Basic:
					this.grpButtonFrame.BringToFront();
					this.grpButtonFrame.Visible = true;
					this.btnTab1.Visible = true;
					this.btnTab2.Visible = true;
					this.btnTab3.Visible = true;
					this.grpButtonFrame.SendToBack();
					break;
				case WizardPageType.Auto:
					this.btnTab1.Visible = false;
					this.btnTab2.Visible = false;
					this.btnTab3.Visible = false;
					this.grpButtonFrame.Visible = false;
					break;
				case WizardPageType.Manual:
					this.btnTab1.Visible = false;
					this.btnTab2.Visible = false;
					this.btnTab3.Visible = false;
					this.grpButtonFrame.Visible = false;
					break;
				case WizardPageType.Outlook:
					this.btnTab1.Visible = false;
					this.btnTab2.Visible = false;
					this.btnTab3.Visible = false;
					this.grpButtonFrame.Visible = false;
					break;
				default:
					break;
			}
		}

		private bool validateTextbox(TextBox txtBox, Label helpLabel)
		{
			// Only an empty string fails; whitespace counts as a value. The error icon is shown
			// beside the help label, and a passing check clears it by setting an empty message.
			if ((txtBox.Text.Length == 0))
			{
				this.emailValidationError.SetError(helpLabel, "Please enter a value");
				return false;
			}
			else
			{
				this.emailValidationError.SetError(helpLabel, "");
				return true;
			}
		}

		private bool validateCombobox(ComboBox comboBox, Label helpLabel)
		{
			// SelectedIndex -1 means nothing is chosen; any item, including the first, passes.
			if (comboBox.SelectedIndex == -1)
			{
				this.emailValidationError.SetError(helpLabel, "Please choose a value");
				return false;
			}
			else
			{
				this.emailValidationError.SetError(helpLabel, "");
				return true;
			}
		}
		#endregion
		
		#region "Form Control Events"
		private bool isValidFrom()
		{
			return true;
		}

		private bool isValidUsername()
		{
			return true;
		}

		/// <summary>
		/// Only warns; the text is left as typed, so the user has to correct it.
		/// </summary>
		private void valUsernameInBasic(object sender, System.EventArgs e)
		{
			// if auto email address entered
			if ((this.txtUsernameBasic.Text.Contains("@")) || (this.txtUsernameBasic.Text.Contains("\\")))
			{
				DialogResult result = MessageBox.Show("Please do not enter an email address. Just your username.", "Email Username", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private bool validateTab(WizardPageType currentPage)
		{
			// Each check returns at the first empty field, so only one field's error is shown at a
			// time and the page is left only when all pass.
			switch (currentPage)
			{
				case WizardPageType.Basic:
					if ((validateTextbox(this.txtEmailBasic, this.lblEmailHelp)) == false) return false;
					if ((validateTextbox(this.txtUsernameBasic, this.lblUsernameHelp)) == false) return false;
					if ((validateTextbox(this.txtPasswordBasic, this.lblPasswordHelp)) == false) return false;
					break;
				case WizardPageType.Auto:
					if ((validateTextbox(this.txtEmailAuto, this.lblEmailHelpAuto)) == false) return false;
					if ((validateTextbox(this.txtUsernameAuto, this.lblUsernameHelpAuto)) == false) return false;
					if ((validateTextbox(this.txtPasswordAuto, this.lblPasswordHelpAuto)) == false) return false;
					break;
				case WizardPageType.Manual:
					if ((validateTextbox(this.txtIncomeServer, this.lblIncomeServerHelp)) == false) return false;
					if ((validateTextbox(this.txtIncomePort, this.lblIncomingPortHelp)) == false) return false;
					if ((validateCombobox(this.cbIncomeSecurity, this.lblIncomingSecurityHelp)) == false) return false;
					if ((validateTextbox(this.txtOutgoingServer, this.lblOutgoingServerHelp)) == false) return false;
					if ((validateTextbox(this.txtOutgoingPort, this.lblOutgoingPortHelp)) == false) return false;
					if ((validateCombobox(this.cbOutgoingSecurity, this.lblOutgoingSecurityHelp)) == false) return false;
					if ((validateCombobox(this.cbOutgoingAuthentication, this.lblOutgoingAuthenticationHelp)) == false) return false;
					// if we have auth, need to validate auth fields
					if ((this.cbOutgoingAuthentication.SelectedIndex == 1))
					{
						if ((validateTextbox(this.txtOutgoingUsername, this.lblOutgoingUsernameHelp)) == false) return false;
						if ((validateTextbox(this.txtOutgoingPassword, this.lblOutgoingPasswordHelp)) == false) return false;
					}
					break;
				case WizardPageType.Outlook:
					// The Outlook page has no fields to check.
					return true;
				default:
					break;
			}
			return true;
		}

		private void valIncomingServer(object sender, System.EventArgs e)
		{
			// if old income server outdated
			if (this.txtIncomeServer.Text.ToLower() == "pop3.gmail.com")
			{
				if (this.cbIncomeSecurity.SelectedIndex != 2)
				{
					DialogResult result = MessageBox.Show("Incoming server pop3.gmail.com is being deprecated in favor of pop3s on port 995, setting security to SSL/TLS.", "Incorrect Values", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

		}

		private void valOutgoingServer(object sender, System.EventArgs e)
		{
			// Only the one checked host on ports 25 or 465 is examined; port 25 warns unless
			// security is index 2, port 465 warns unless it is index 1, and no other port warns.
			if (((this.txtOutgoingPort.Text == "25") || this.txtOutgoingPort.Text == "465") && this.txtOutgoingServer.Text.ToLower() == "smtp.gmail.com")
			{

				if (this.txtOutgoingPort.Text == "25" && (this.cbOutgoingSecurity.SelectedIndex != 2))
				{
					DialogResult result = MessageBox.Show("Outgoing server smtp.gmail.com and port 25 is being deprecated in favor of smtp over port 587 or SMTPS over 465 rather, setting security to STARTTLS.", "Incorrect Values", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else if (this.txtOutgoingPort.Text == "465" && (this.cbOutgoingSecurity.SelectedIndex != 1))
				{
					DialogResult result = MessageBox.Show("Outgoing server smtp.gmail.com and port 465 is being deprecated in favor of smtp over port 587, setting security to STARTTLS.", "Incorrect Values", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
		#endregion
		
		#region "Process Settings"
		/// <summary>
		/// Stops the running look-ups and tests and lets go of the wizard's own listener.
		/// </summary>
		private void shutdownEmailProcessing()
		{
			// Set before cancelling so completion handlers that arrive afterwards already see it
			// and return.
			this.cancelQueued = true;
			foreach (BackgroundWorker worker in new BackgroundWorker[] { this.poplookupWorker, this.smtpLookupWorker, this.testSettingWorker })
			{
				// CancelAsync is only called on a busy worker that supports cancellation; the
				// DoWork methods see it through CancellationPending between their steps.
				if (worker.IsBusy && worker.WorkerSupportsCancellation)
				{
					worker.CancelAsync();
				}
			}
			if (this.processEmail != null)
			{
				// Unsubscribing before dropping the reference keeps the listener from raising
				// events into a closed form.
				this.processEmail.UnSubscribeEmailEvents();
				this.processEmail = null;
			}
		}

		/// <summary>
		/// Puts an account's settings into the pages: address and login on the Basic page, the
		/// servers on the Manual page. Empty parts of the settings leave their fields as they are.
		/// </summary>
		private void loadIncomingServerSettings(com.torratia.emaillistener.EmailSettingsEventArgs incomingServer)
		{
			if (!String.IsNullOrEmpty(incomingServer.EmailAddress)) this.txtEmailBasic.Text = incomingServer.EmailAddress;
			if (!String.IsNullOrEmpty(incomingServer.UserID)) this.txtUsernameBasic.Text = incomingServer.UserID;
			if (!String.IsNullOrEmpty(incomingServer.Password)) this.txtPasswordBasic.Text = incomingServer.Password;
			if (!String.IsNullOrEmpty(incomingServer.ServerIncomingAddress))
			{
				this.txtIncomeServer.Text = incomingServer.ServerIncomingAddress;
				this.txtIncomePort.Text = incomingServer.ServerIncomingPort.ToString();
				// Index 2 of the security lists means SSL/TLS and index 0 none; readSettings maps
				// them back the same way, so a load and read keep the flag.
				this.cbIncomeSecurity.SelectedIndex = incomingServer.UseSSL ? 2 : 0;
			}
			if (!String.IsNullOrEmpty(incomingServer.ServerOutgoingAddress))
			{
				this.txtOutgoingServer.Text = incomingServer.ServerOutgoingAddress;
				this.txtOutgoingPort.Text = incomingServer.ServerOutgoingPort.ToString();
				this.cbOutgoingSecurity.SelectedIndex = incomingServer.OutgoingUseSSL ? 2 : 0;
				// A stored outgoing login counts as authentication even if the flag is off, so an
				// account saved with a user name reopens with authentication selected.
				bool authentication = !String.IsNullOrEmpty(incomingServer.OutgoingUserID) || incomingServer.OutgoingRequiresAuthentification;
				this.cbOutgoingAuthentication.SelectedIndex = authentication ? 1 : 0;
				this.txtOutgoingUsername.Text = incomingServer.OutgoingUserID;
				this.txtOutgoingPassword.Text = incomingServer.OutgoingPassword;
			}
		}

		/// <summary>
		/// The pages' values as account settings (the server type is the plug-in chosen on the
		/// Basic page; the name defaults to the e-mail address).
		/// </summary>
		private EmailSettingsEventArgs readSettings()
		{
			EmailSettingsEventArgs settings = new EmailSettingsEventArgs();
			// A stored name is kept; with none, the name becomes whatever e-mail address was typed
			// on the Basic page.
			settings.Name = String.IsNullOrEmpty(this.EmailSettings.Name) ? this.txtEmailBasic.Text : this.EmailSettings.Name;
			settings.EmailAddress = this.txtEmailBasic.Text;
			settings.UserID = this.txtUsernameBasic.Text;
			settings.Password = this.txtPasswordBasic.Text;
			// With no plug-in selected, the server type the caller passed in is kept.
			settings.EmailServerType = this.cbServerType.SelectedItem != null ? (ServerType)((ComboBoxItem)this.cbServerType.SelectedItem).ItemValue : this.EmailSettings.EmailServerType;
			settings.ServerIncomingAddress = this.txtIncomeServer.Text;
			// int.Parse throws FormatException on a non-numeric port, such as "99x"; startTest
			// catches that and asks for numbers.
			settings.ServerIncomingPort = int.Parse(this.txtIncomePort.Text);
			settings.UseSSL = this.cbIncomeSecurity.SelectedIndex == 2;
			settings.ServerOutgoingAddress = this.txtOutgoingServer.Text;
			settings.ServerOutgoingPort = int.Parse(this.txtOutgoingPort.Text);
			settings.OutgoingUseSSL = this.cbOutgoingSecurity.SelectedIndex == 2;
			settings.OutgoingRequiresAuthentification = this.cbOutgoingAuthentication.SelectedIndex == 1;
			// Without authentication the outgoing login is stored as empty strings, whatever the
			// hidden fields still hold.
			settings.OutgoingUserID = settings.OutgoingRequiresAuthentification ? this.txtOutgoingUsername.Text : "";
			settings.OutgoingPassword = settings.OutgoingRequiresAuthentification ? this.txtOutgoingPassword.Text : "";
			// Retrieval depth and read status have no fields in the wizard, so they pass through
			// from the caller's settings unchanged.
			settings.EmailRetrievalNumberOfDaysBack = this.EmailSettings.EmailRetrievalNumberOfDaysBack;
			settings.EmailReadStatus = this.EmailSettings.EmailReadStatus;
			// Marked as found so settings read from the pages count as complete, the same flag the
			// look-up handlers test.
			settings.Found = true;
			return settings;
		}

		/// <summary>
		/// Shows a page; the tab buttons only belong to the Basic page.
		/// </summary>
		private void showPage(WizardPageType page)
		{
			// Setting SelectedTab also raises tbcWizard_SelectedIndexChanged when the tab actually
			// changes.
			switch (page)
			{
				case WizardPageType.Auto: this.tbcWizard.SelectedTab = this.tabAuto; break;
				case WizardPageType.Manual: this.tbcWizard.SelectedTab = this.tabManual; break;
				case WizardPageType.Outlook: this.tbcWizard.SelectedTab = this.tabProxy; break;
				default: this.tbcWizard.SelectedTab = this.tabBasic; break;
			}
			setTabButtons(page);
			// Use settings only makes sense right after a look-up, so every page change hides it
			// and clears the last error text.
			this.btnUseSettings.Visible = false;
			this.lblConfigError.Text = "";
		}

		/// <summary>
		/// Basic page done: look the provider's settings up (Auto page) or let the user enter them
		/// (Manual page).
		/// </summary>
		private void leaveBasicPage(bool lookup)
		{
			// Nothing is copied or shown unless address, user name and password are all filled in.
			if (validateTab(WizardPageType.Basic) == false) return;
			this.txtEmailAuto.Text = this.txtEmailBasic.Text;
			this.txtUsernameAuto.Text = this.txtUsernameBasic.Text;
			this.txtPasswordAuto.Text = this.txtPasswordBasic.Text;
			// The outgoing login is filled from the Basic login only while it is empty, so a login
			// loaded from an edited account or typed earlier survives going back and forth.
			if (this.txtOutgoingUsername.Text.Length == 0)
			{
				this.txtOutgoingUsername.Text = this.txtUsernameBasic.Text;
				this.txtOutgoingPassword.Text = this.txtPasswordBasic.Text;
			}
			if (lookup)
			{
				showPage(WizardPageType.Auto);
				startLookup();
			}
			else
			{
				showPage(WizardPageType.Manual);
				setNextButtonState(NextButtonStateType.Next, true, true);
			}
		}

		private void startLookup()
		{
			// A second look-up is not started while either half of the first still runs; the
			// running one finishes and reports as usual.
			if (this.poplookupWorker.IsBusy || this.smtpLookupWorker.IsBusy) return;
			this.foundIncomingSettings = null;
			this.foundOutgoingSettings = null;
			this.txtOutput.Clear();
			this.txtOutput.AppendText("Looking up the settings for " + this.txtEmailAuto.Text + "...\n");
			this.pBarIncomingPort.Value = 0;
			this.pBarOutgoingPort.Value = 0;
			showLoading(this.btnSave);
			// Each worker gets its own settings object, because each one's object comes back as
			// its result and is kept as that half's found settings.
			EmailSettingsEventArgs search = new EmailSettingsEventArgs();
			search.EmailAddress = this.txtEmailAuto.Text;
			search.UserID = this.txtUsernameAuto.Text;
			search.Password = this.txtPasswordAuto.Text;
			this.poplookupWorker.RunWorkerAsync(search);
			EmailSettingsEventArgs searchOutgoing = new EmailSettingsEventArgs();
			searchOutgoing.EmailAddress = search.EmailAddress;
			searchOutgoing.UserID = search.UserID;
			searchOutgoing.Password = search.Password;
			this.smtpLookupWorker.RunWorkerAsync(searchOutgoing);
		}

		/// <summary>
		/// Both look-ups done: offer the settings found, or send the user to the Manual page.
		/// </summary>
		private void lookupCompleted()
		{
			// Each completion handler calls this; BackgroundWorker is no longer busy when its own
			// completed event runs, so only the call made after the second worker ends gets past
			// this line.
			if (this.poplookupWorker.IsBusy || this.smtpLookupWorker.IsBusy) return;
			this.btnSave.Enabled = true;
			this.Cursor = Cursors.Arrow;
			// Settings are offered only when both halves were found; with either missing the user
			// is told to enter them, and Next still leads on to the Manual page.
			if (this.foundIncomingSettings != null && this.foundOutgoingSettings != null)
			{
				this.txtOutput.AppendText("Settings found. Press 'Use settings' to test them.\n");
				this.btnUseSettings.Visible = true;
				setNextButtonState(NextButtonStateType.Next, true, false);
			}
			else
			{
				this.lblConfigError.Text = "The settings could not be found. Please enter them.";
				setNextButtonState(NextButtonStateType.Next, true, true);
			}
		}

		/// <summary>
		/// Takes the looked-up settings into the Manual page.
		/// </summary>
		private void useFoundSettings()
		{
			// A fresh object holds only server fields, so loadIncomingServerSettings leaves the
			// address and login fields alone, as it skips empty values.
			EmailSettingsEventArgs found = new EmailSettingsEventArgs();
			if (this.foundIncomingSettings != null)
			{
				found.ServerIncomingAddress = this.foundIncomingSettings.ServerIncomingAddress;
				found.ServerIncomingPort = this.foundIncomingSettings.ServerIncomingPort;
				found.UseSSL = this.foundIncomingSettings.UseSSL;
				// Some providers log in with the whole address, in which case the Basic user name
				// is replaced by the typed address.
				if (this.foundIncomingSettings.UserNameIsFullEmailAddress) this.txtUsernameBasic.Text = this.txtEmailBasic.Text;
				if (this.foundIncomingSettings.EmailServerType != null)
				{
					foreach (ComboBoxItem item in this.cbServerType.Items)
					{
						// Server IDs are compared ignoring case; the loop does not stop at a
						// match, so with duplicate IDs the last matching item stays selected.
						if (String.Compare(((ServerType)item.ItemValue).ServerID, this.foundIncomingSettings.EmailServerType.ServerID, true) == 0) this.cbServerType.SelectedItem = item;
					}
				}
			}
			if (this.foundOutgoingSettings != null)
			{
				found.ServerOutgoingAddress = this.foundOutgoingSettings.ServerOutgoingAddress;
				found.ServerOutgoingPort = this.foundOutgoingSettings.ServerOutgoingPort;
				found.OutgoingUseSSL = this.foundOutgoingSettings.OutgoingUseSSL;
				found.OutgoingRequiresAuthentification = this.foundOutgoingSettings.OutgoingRequiresAuthentification;
				// An outgoing login is only copied when the look-up says the server requires one;
				// it reuses the Basic login.
				found.OutgoingUserID = found.OutgoingRequiresAuthentification ? this.txtUsernameBasic.Text : "";
				found.OutgoingPassword = found.OutgoingRequiresAuthentification ? this.txtPasswordBasic.Text : "";
			}
			// Fields for a half that was not found stay empty here, so the Manual page keeps what
			// it already held for that server.
			loadIncomingServerSettings(found);
			showPage(WizardPageType.Manual);
			setNextButtonState(NextButtonStateType.Next, true, true);
		}

		/// <summary>
		/// Tests the Manual page's settings through the listener: network, then the incoming
		/// account, then a test e-mail sent and received.
		/// </summary>
		private void startTest()
		{
			// The checks run in this order: fields filled, no test already running, a plug-in
			// selected, ports numeric; the first to fail ends the attempt.
			if (validateTab(WizardPageType.Manual) == false) return;
			if (this.testSettingWorker.IsBusy) return;
			if (this.cbServerType.SelectedItem == null)
			{
				this.lblConfigError.Text = "No e-mail plug-in is installed for this kind of server.";
				return;
			}
			EmailSettingsEventArgs settings;
			try
			{
				settings = readSettings();
			}
			catch (FormatException)
			{
				this.lblConfigError.Text = "Please enter the ports as numbers.";
				return;
			}
			// The test display is reset and brought forward before the worker starts so its
			// progress reports land on a clean control.
			this.testControlSMTP.Reset();
			this.testControlSMTP.Visible = true;
			this.testControlSMTP.BringToFront();
			this.lblConfigError.Text = "";
			showLoading(this.btnSave);
			// The settings are read on the UI thread and passed as the worker's argument, so the
			// worker never touches the controls.
			this.testSettingWorker.RunWorkerAsync(settings);
		}
		#endregion

		#region "Background Threads"
		/// <summary>
		/// Looks the incoming (POP/IMAP) server of the address's provider up through the listener.
		/// </summary>
		private void poplookupWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// The search object itself is returned as the result; the completion handler reads
			// Found and the server fields from it.
			EmailSettingsEventArgs search = (EmailSettingsEventArgs)e.Argument;
			this.processEmail.SearchEmailSettingsAsync(search);
			e.Result = search;
		}

		private void poplookupWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// Returns before lookupCompleted as well, so nothing on the closing form is updated.
			if (this.cancelQueued) return;
			// The bar jumps straight to full when this half ends, whether it succeeded, failed or
			// was cancelled.
			this.pBarIncomingPort.Value = this.pBarIncomingPort.Maximum;
			if (e.Error != null)
			{
				this.txtOutput.AppendText("Incoming server look-up failed: " + e.Error.Message + "\n");
			}
			else if (!e.Cancelled)
			{
				EmailSettingsEventArgs found = (EmailSettingsEventArgs)e.Result;
				// A result counts only if it is marked found and carries an incoming address;
				// otherwise foundIncomingSettings stays null and lookupCompleted sends the user to
				// the Manual page.
				if (found.Found && !String.IsNullOrEmpty(found.ServerIncomingAddress))
				{
					this.foundIncomingSettings = found;
					this.txtOutput.AppendText(String.Format("Incoming server: {0}, port {1}{2}\n", found.ServerIncomingAddress, found.ServerIncomingPort, found.UseSSL ? ", SSL/TLS" : ""));
				}
				else
				{
					this.txtOutput.AppendText("No incoming server found.\n");
				}
			}
			lookupCompleted();
		}

		/// <summary>
		/// Looks the outgoing (SMTP) server of the address's provider up through the listener.
		/// </summary>
		private void smtplookupWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Same pattern as the incoming look-up, on its own search object.
			EmailSettingsEventArgs search = (EmailSettingsEventArgs)e.Argument;
			this.processEmail.SearchEmailSettingsAsync(search);
			e.Result = search;
		}

		private void smtpLookupWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			if (this.cancelQueued) return;
			this.pBarOutgoingPort.Value = this.pBarOutgoingPort.Maximum;
			if (e.Error != null)
			{
				this.txtOutput.AppendText("Outgoing server look-up failed: " + e.Error.Message + "\n");
			}
			else if (!e.Cancelled)
			{
				EmailSettingsEventArgs found = (EmailSettingsEventArgs)e.Result;
				// Needs an outgoing address to count, mirroring the incoming check.
				if (found.Found && !String.IsNullOrEmpty(found.ServerOutgoingAddress))
				{
					this.foundOutgoingSettings = found;
					this.txtOutput.AppendText(String.Format("Outgoing server: {0}, port {1}{2}\n", found.ServerOutgoingAddress, found.ServerOutgoingPort, found.OutgoingUseSSL ? ", SSL/TLS" : ""));
				}
				else
				{
					this.txtOutput.AppendText("No outgoing server found.\n");
				}
			}
			lookupCompleted();
		}

		/// <summary>
		/// Runs the three tests one after the other; each stops the run when it fails. Progress
		/// 0/1 = network started/done, 2/3 = account settings, 4/5 = send and receive; the user
		/// state of a "done" report is the TestResultState.
		/// </summary>
		private void testSettingWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;
			EmailSettingsEventArgs settings = (EmailSettingsEventArgs)e.Argument;
			// The result is assigned up front so every early return still hands its error message
			// to the completion handler.
			TestEmailEventArgs result = new TestEmailEventArgs();
			result.Emailsettings = settings;
			e.Result = result;

			worker.ReportProgress(0);
			TestNetworkEventArgs network = new TestNetworkEventArgs();
			this.processEmail.TestNetworkAsync(network);
			// Each "done" report carries Success or Failed for the test display before the run
			// decides whether to go on.
			worker.ReportProgress(1, network.Passed ? TestControl.TestResultState.Success : TestControl.TestResultState.Failed);
			if (!network.Passed)
			{
				result.EmailServerErrorMessage = "No network connection.";
				return;
			}
			// Cancellation is checked only between steps, so a step already under way runs to its
			// end first.
			if (worker.CancellationPending) { e.Cancel = true; return; }

			worker.ReportProgress(2, "Logging on to " + settings.ServerIncomingAddress + "...");
			// The chosen plug-in's server type is subscribed on the wizard's listener before the
			// account is assigned, so the logon test goes through that plug-in.
			EmailDirector.Subscribe(settings.EmailServerType, this.processEmail, true);
			String errorMessage;
			this.processEmail.AssignEmailAccount(settings.ServerIncomingAddress, settings.ServerIncomingPort, settings.UseSSL, settings.UserID, settings.Password, 30, settings.EmailRetrievalNumberOfDaysBack, out errorMessage);
			// The logon counts as passed exactly when no error message comes back; the message, if
			// any, is shown to the user.
			bool settingsPassed = String.IsNullOrEmpty(errorMessage);
			worker.ReportProgress(3, settingsPassed ? TestControl.TestResultState.Success : TestControl.TestResultState.Failed);
			if (!settingsPassed)
			{
				result.EmailServerErrorMessage = errorMessage;
				return;
			}
			if (worker.CancellationPending) { e.Cancel = true; return; }

			worker.ReportProgress(4);
			TestEmailEventArgs sendTest = new TestEmailEventArgs();
			sendTest.Emailsettings = settings;
			this.processEmail.SendTestEmailAsync(sendTest);
			// Receiving is tried only after a successful send, and the overall result is the
			// receive test's; a failed send reports the send error instead.
			if (sendTest.Passed)
			{
				TestEmailEventArgs receiveTest = new TestEmailEventArgs();
				receiveTest.Emailsettings = settings;
				this.processEmail.ReceiveTestEmailAsync(receiveTest);
				result.Passed = receiveTest.Passed;
				result.EmailServerErrorMessage = receiveTest.EmailServerErrorMessage;
			}
			else
			{
				result.EmailServerErrorMessage = sendTest.EmailServerErrorMessage;
			}
			worker.ReportProgress(5, result.Passed ? TestControl.TestResultState.Success : TestControl.TestResultState.Failed);
		}

		private void testSettingWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			// Progress codes come from testSettingWorker_DoWork; codes 1, 3 and 5 carry a
			// TestResultState and code 2 carries the logon text.
			if (this.cancelQueued) return;
			switch (e.ProgressPercentage)
			{
				case 0: this.testControlSMTP.SetupNetworkTest(); break;
				case 1: this.testControlSMTP.SetNetworkTestResult((TestControl.TestResultState)e.UserState); break;
				case 2: this.testControlSMTP.SetupEmailSettingsTest((String)e.UserState); break;
				case 3: this.testControlSMTP.SetEmailSettingsTestResult((TestControl.TestResultState)e.UserState); break;
				case 4: this.testControlSMTP.SetupSendReceiveEmailTest(); break;
				case 5: this.testControlSMTP.SetupSendReceiveEmailTestResult((TestControl.TestResultState)e.UserState); break;
			}
		}

		/// <summary>
		/// A passed test turns Next into Finish; a failed one shows why and offers Retry.
		/// </summary>
		private void testSettingWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// A cancelled run or a closing form leaves the controls alone.
			if (this.cancelQueued || e.Cancelled) return;
			this.btnSave.Enabled = true;
			this.Cursor = Cursors.Arrow;
			if (e.Error != null)
			{
				// An exception thrown inside the worker shows its message and offers Retry, like a
				// failed test.
				this.lblConfigError.Text = e.Error.Message;
				setNextButtonState(NextButtonStateType.Retry, true, true);
				return;
			}
			TestEmailEventArgs result = (TestEmailEventArgs)e.Result;
			// For example, a passed network and logon check followed by a failed send reports
			// Passed false with the send error, so the button becomes Retry.
			if (result.Passed)
			{
				this.lblConfigError.Text = "";
				setNextButtonState(NextButtonStateType.Finish, true, true);
			}
			else
			{
				this.lblConfigError.Text = result.EmailServerErrorMessage;
				setNextButtonState(NextButtonStateType.Retry, true, true);
			}
		}

		/// <summary>
		/// Stops the workers and the listener whenever the form closes, whichever button closed it.
		/// </summary>
		private void wizardEmailAccount_FormClosing(object sender, System.EventArgs e)
		{
			shutdownEmailProcessing();
		}

		/// <summary>
		/// Shows the account the caller gave (editing opens on the Manual page) and loads the
		/// e-mail plug-ins in the background.
		/// </summary>
		private void wizardEmailAccount_FormShow(object sender, System.EventArgs e)
		{
			setNextButtonState(NextButtonStateType.Next, true, true);
			// Loading first means an edited account's values are in the fields before the page is
			// chosen.
			loadIncomingServerSettings(this.EmailSettings);
			this.btnDelete.Visible = this.EmailAccountID != -1;
			if (this.EmailAccountID != -1 && this.AllowAdvancedSettings)
			{
				showPage(WizardPageType.Manual);
			}
			else
			{
				showPage(WizardPageType.Basic);
			}
			setNextButtonState(NextButtonStateType.Next, true, true);
			// Save stays disabled until the plug-ins finish loading, because a test needs the
			// listener that loading creates.
			showLoading(this.btnSave);
			this.lblLibraryState.Text = "Loading e-mail plug-ins...";
			this.libraryWorker.RunWorkerAsync();
		}

		private void libraryWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			emailLibraryWorker();
		}

		/// <summary>
		/// Lists the server types of the loaded e-mail plug-ins and selects the account's one.
		/// </summary>
		private void libraryWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// The form was closed while loading; the first shutdown ran before the listener
			// existed, so it is run again to release the listener created since.
			if (this.cancelQueued)
			{
				// Closed while the plug-ins were loading.
				shutdownEmailProcessing();
				return;
			}
			this.btnSave.Enabled = true;
			this.Cursor = Cursors.Arrow;
			// On a loading error Save is still re-enabled, but the server-type list stays as it
			// was.
			if (e.Error != null)
			{
				this.lblLibraryState.Text = "Unable to load the e-mail plug-ins: " + e.Error.Message;
				return;
			}
			// Rebuilt from scratch each time, adding one item per distinct server ID.
			this.cbServerType.Items.Clear();
			foreach (ServerType serverType in EmailServerTypes.SupportedServerTypes)
			{
				bool listed = false;
				foreach (ComboBoxItem item in this.cbServerType.Items)
				{
					// This duplicate check compares IDs exactly, while the selection below ignores
					// case.
					if (((ServerType)item.ItemValue).ServerID == serverType.ServerID) listed = true;
				}
				if (listed) continue;
				ComboBoxItem serverItem = new ComboBoxItem(serverType.ServerDescription, serverType);
				this.cbServerType.Items.Add(serverItem);
				// The account's own server type is selected when its ID matches one listed,
				// ignoring case.
				if (this.EmailSettings.EmailServerType != null && String.Compare(this.EmailSettings.EmailServerType.ServerID, serverType.ServerID, true) == 0)
				{
					this.cbServerType.SelectedItem = serverItem;
				}
			}
			// With no match the first plug-in is selected, so a new account always has a server
			// type while any plug-in is installed.
			if (this.cbServerType.SelectedIndex == -1 && this.cbServerType.Items.Count > 0)
			{
				this.cbServerType.SelectedIndex = 0;
			}
			this.lblLibraryState.Text = this.cbServerType.Items.Count > 0 ? "" : "No e-mail plug-in is installed.";
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// One button drives the whole wizard: Next moves on from the current page, Retry
			// re-runs the test, and Finish stores the settings and closes with OK.
			switch (getNextButtonState())
			{
				case NextButtonStateType.Next:
					switch (CurrentTab)
					{
						case WizardPageType.Basic:
							// The check box on the Basic page chooses between an automatic look-up
							// and manual entry.
							leaveBasicPage(this.chkSetPOPLocator.Checked);
							break;
						case WizardPageType.Auto:
							// On the Auto page the address and login are checked again before the
							// found settings are taken over.
							if (validateTab(WizardPageType.Auto) == false) return;
							useFoundSettings();
							break;
						case WizardPageType.Manual:
							startTest();
							break;
						case WizardPageType.Outlook:
							setNextButtonState(NextButtonStateType.Finish, true, true);
							break;
					}
					break;
				case NextButtonStateType.Retry:
					startTest();
					break;
				case NextButtonStateType.Finish:
					// Setting DialogResult closes the modal dialog, and the caller then reads
					// EmailSettings.
					if (CurrentTab != WizardPageType.Outlook)
					{
						this.EmailSettings = readSettings();
					}
					else
					{
						// The account is read through the Outlook client: no servers to keep.
						this.EmailSettings.EmailServerType = new ServerType("OUTLOOK", "Outlook");
						this.EmailSettings.EmailAddress = this.txtEmailBasic.Text;
						this.EmailSettings.UserID = this.txtUsernameBasic.Text;
						this.EmailSettings.Password = this.txtPasswordBasic.Text;
						if (String.IsNullOrEmpty(this.EmailSettings.Name)) this.EmailSettings.Name = this.txtEmailBasic.Text;
						// Server and outgoing login fields are kept as they were, with null turned
						// into empty strings.
						this.EmailSettings.ServerIncomingAddress = this.EmailSettings.ServerIncomingAddress ?? "";
						this.EmailSettings.ServerOutgoingAddress = this.EmailSettings.ServerOutgoingAddress ?? "";
						this.EmailSettings.OutgoingUserID = this.EmailSettings.OutgoingUserID ?? "";
						this.EmailSettings.OutgoingPassword = this.EmailSettings.OutgoingPassword ?? "";
					}
					this.DialogResult = DialogResult.OK;
					break;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// An account being edited can be deleted: the callers read DialogResult.No as "delete".
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.No;
		}

		private void btnTab1_Click(object sender, System.EventArgs e)
		{
			// Same as Next on the Basic page with the look-up chosen; btnTab2 is the manual-entry
			// choice.
			leaveBasicPage(true);
		}

		private void btnTab2_Click(object sender, System.EventArgs e)
		{
			leaveBasicPage(false);
		}

		private void btnTab3_Click(object sender, System.EventArgs e)
		{
			// The Outlook page needs no test, so Finish is offered at once; it is set after
			// showPage so the tab-change handler cannot reset it.
			showPage(WizardPageType.Outlook);
			setNextButtonState(NextButtonStateType.Finish, true, true);
		}

		private void btnUseSettings_Click(object sender, System.EventArgs e)
		{
			useFoundSettings();
		}

		private void btnTestRoute_Click(object sender, System.EventArgs e)
		{
			startTest();
		}

		/// <summary>
		/// Going back to a page by its tab: the settings may change, so the test has to run again.
		/// </summary>
		private void tbcWizard_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Runs for every tab change, including those made by showPage, so the tab buttons
			// always match the page shown.
			setTabButtons(CurrentTab);
			// Any state other than Next means a test result is on show; leaving it would let the
			// user finish with settings changed since the test, so the test display is hidden and
			// Next restored, except on the Outlook page, whose Finish needs no test.
			if (getNextButtonState() != NextButtonStateType.Next && CurrentTab != WizardPageType.Outlook)
			{
				this.testControlSMTP.Visible = false;
				setNextButtonState(NextButtonStateType.Next, true, false);
			}
		}
		#endregion

		#region "Internal Tests"
		/// <summary>
		/// Starts the wizard's own listener for the program, which loads the installed e-mail
		/// plug-ins (their server types fill EmailServerTypes.SupportedServerTypes).
		/// </summary>
		private void emailLibraryWorker()
		{
			// Runs on the library worker thread; the listener is initialized before it is assigned
			// to processEmail.
			com.torratia.emaillistener.ProcessEmail listener = new com.torratia.emaillistener.ProcessEmail();
			listener.Initialize(Application.ProductName);
			this.listenerAssembly = typeof(com.torratia.emaillistener.ProcessEmail).Assembly;
			this.processEmail = listener;
		}

		#endregion
		#region "Helper Functions"
		/// <summary>
		/// Disables the button while the wizard works in the background.
		/// </summary>
		private void showLoading(Button button)
		{
			// The matching worker completion handlers re-enable the button and restore the arrow
			// cursor.
			button.Enabled = false;
			this.Cursor = Cursors.WaitCursor;
		}
		#endregion
		#endregion		
	}
}
