using System;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using System.Runtime.CompilerServices;
using com.torratia.common.controls.controls;

namespace com.torratia.common.controls
{
	public partial class EmailWizard: Form
	{
		#region "Constructors"
		public EmailWizard()
		{
			InitializeComponent();
		}

		public EmailWizard(ApplicationTypeEnum applicationType)
		{
			// Set before InitializeComponent so the value is in place while controls are built.
			// The parameterless constructor leaves it at the enum's default.
			this.editorLaunch = applicationType;
			InitializeComponent();
		}
		#endregion
		
		#region "Enums"
		public enum NextButtonStateType
		{
			Next,
			Retry,
			Finish
		}

		public enum WizardPageType
		{
			Basic,
			Auto,
			Manual,
			Outlook
		}		
		#endregion

		#region "Variables"
		private com.torratia.emaillistener.ProcessEmail processEmail;
		private int portTestAttempts = 0;
		private bool cancelQueued = false;
		public int EmailAccountID = -1;
		public bool AllowAdvancedSettings = false;
		private Assembly emailLibraryAssembly;
		private ApplicationTypeEnum editorLaunch;
		#endregion
		
		#region "Properties"
		/// <summary>
		/// Maps the selected tab page to a page type. The page named tabProxy reports as Outlook,
		/// and any page not listed falls back to Basic.
		/// </summary>
		public WizardPageType CurrentTab
		{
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
			// Unboxes the Tag, so setNextButtonState must have run at least once. A null Tag
			// throws here.
			return (NextButtonStateType) this.btnSave.Tag;
		}

		private void setNextButtonState(NextButtonStateType buttonState, bool visibility, bool isDefault)
		{
			switch (buttonState)
			{
				case NextButtonStateType.Next:
					// Image indexes 0, 1 and 2 are tied to Next, Retry and Finish. Reordering
					// prtImageList changes every button icon.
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
				// An unknown state leaves the text and image alone, but it is still written to Tag
				// below.
				default:
					break;
			}
			// Tag is the only record of the state that getNextButtonState reads back.
			this.btnSave.Tag = buttonState;
			if (isDefault == true)
			{
				// Making it the AcceptButton lets Enter trigger it, and Select moves focus to it.
				this.AcceptButton = this.btnSave;
				this.btnSave.Select();
			}
		}

		private void setTabButtons(WizardPageType currentPage)
		{
			switch (currentPage)
			{
				case WizardPageType.Basic:
					// The frame is shown and then sent behind its siblings, so other controls that
					// overlap it stay on top.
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
			// Only an empty string fails. Whitespace such as "  " counts as a value.
			if ((txtBox.Text.Length == 0))
			{
				this.emailValidationError.SetError(helpLabel, "Please enter a value");
				return false;
			}
			else
			{
				// An empty message clears any earlier error icon on the label.
				this.emailValidationError.SetError(helpLabel, "");
				return true;
			}
		}

		private bool validateCombobox(ComboBox comboBox, Label helpLabel)
		{
			// -1 means nothing is selected. Any chosen item passes, including index 0.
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
			switch (currentPage)
			{
				case WizardPageType.Basic:
					// Stops at the first empty field, so only one new error appears per call.
					// Icons on later fields keep whatever state they had before.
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
					// The authentication choice is validated before its dependent fields are
					// checked.
					if ((validateCombobox(this.cbOutgoingAuthentication, this.lblOutgoingAuthenticationHelp)) == false) return false;
					// if we have auth, need to validate auth fields
					if ((this.cbOutgoingAuthentication.SelectedIndex == 1))
					{
						if ((validateTextbox(this.txtOutgoingUsername, this.lblOutgoingUsernameHelp)) == false) return false;
						if ((validateTextbox(this.txtOutgoingPassword, this.lblOutgoingPasswordHelp)) == false) return false;
					}
					break;
				case WizardPageType.Outlook:
					// This page has no required fields.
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
				// No warning appears when security is already at index 2.
				if (this.cbIncomeSecurity.SelectedIndex != 2)
				{
					DialogResult result = MessageBox.Show("Incoming server pop3.gmail.com is being deprecated in favor of pop3s on port 995, setting security to SSL/TLS.", "Incorrect Values", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

		}

		private void valOutgoingServer(object sender, System.EventArgs e)
		{
			// Ports are compared as exact text, so "025" or " 25" do not match. The server check
			// ignores case.
			if (((this.txtOutgoingPort.Text == "25") || this.txtOutgoingPort.Text == "465") && this.txtOutgoingServer.Text.ToLower() == "smtp.gmail.com")
			{

				// Port 25 expects index 2 and port 465 expects index 1. A matching selection shows
				// no message.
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
		private void shutdownEmailProcessing()
		{

		}

		private void loadIncomingServerSettings(com.torratia.emaillistener.EmailSettingsEventArgs incomingServer)
		{

		}
		#endregion

		#region "Background Threads"
		private void poplookupWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{

		}

		private void poplookupWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{

		}

		private void smtplookupWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{

		}

		private void smptlookupWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{

		}

		private void testSettingWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{

		}

		private void testSettingWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{

		}

		private void wizardEmailAccount_FormClosing(object sender, System.EventArgs e)
		{

		}

		private void wizardEmailAccount_FormShow(object sender, System.EventArgs e)
		{

		}
		#endregion

		#region "Internal Tests"
		private void emailLibraryWorker()
		{

		}

		#endregion
		#region "Helper Functions"
		private void showLoading(Button button)
		{
			
		}
		#endregion
		#endregion		
	}
}
