/*
 * Event handlers for the main transfer form. They copy menu, combo box and timer changes into
 * Properties.Settings.Default and save them through Program.SaveSettings and Program.SaveData.
 * They also open modal dialogs for sender email accounts, recipient target settings, support
 * requests, update checks and extensions. An account edit moves a row of
 * Program.EmailData.EmailAccounts into an EmailWizard and back, then reloads the accounts combo
 * box. Choosing a recipient clears the shared _encryptionKey field, and GetEncryptionKey refills
 * it from HostProperties. Closing by the user only hides the form to the tray, while other close
 * reasons save state, settings and data and ask receive email workers to cancel.
 */
using System;
using System.Reflection;
using System.Security.Principal;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Configuration.Install;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Chilkat;

using com.torratia.common.controls;
using com.torratia.eftp.client.controls;
using com.torratia.filetransfer;
using com.torratia.logginghandler;
using com.torratia.appupdaterclient;
using com.torratia.emaillibrary;
using static com.torratia.emaillibrary.Persist;
using com.torratia.emaillistener;
using com.torratia.applicationdownloader;
using com.torratia.common.controls.windows;

namespace com.torratia.eftp.client.windows
{
    public partial class FileTransferWindow : Form
    {
        /// <summary>
        /// NoInlining, as on every method here, stops the JIT from inlining this method into its
        /// callers, so it always runs as its own stack frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cboMaxAttachmentSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Commas are stripped before parsing, so "5,000,000" becomes 5000000. Text that is
                // not a whole number makes Int64.Parse throw FormatException. The catch logs it
                // and leaves the saved size and the error icon unchanged.
                Properties.Settings.Default.LastSelectedEmailAttachmentSize = Int64.Parse(cboMaxAttachmentSize.Text.Replace(",", ""));
                // An empty message removes any error icon that TextUpdate set on the combo box.
                errorProvider1.SetError(cboMaxAttachmentSize, "");
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cboMaxAttachmentSize_TextUpdate(object sender, EventArgs e)
        {
            try
            {
                Int64 attachmentSize = 0;

                // TryParse with default styles accepts only an optional sign and digits once
                // commas are removed. "1,500,000" is stored as 1500000, while "12.5" or "abc"
                // fails and the error is shown instead.
                if (Int64.TryParse(cboMaxAttachmentSize.Text.Replace(",", ""), out attachmentSize))
                {
                    Properties.Settings.Default.LastSelectedEmailAttachmentSize = attachmentSize;
                    errorProvider1.SetError(cboMaxAttachmentSize, "");
                }
                else
                {
                    // The message names FileTransfer.MinimumAttachmentSizeInBytes as the lower
                    // bound. It is shown only when the text does not parse.
                    errorProvider1.SetError(cboMaxAttachmentSize, string.Format("Value must be between {0} and {1}", FileTransfer.MinimumAttachmentSizeInBytes, "10,000,000"));
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void editAccountsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Stays null when no account was last used or its ID is no longer in the table. A
                // null row later means a new row is created on OK.
                EmailAccountsRow emailAccountRow = null;

                EmailWizard emailWizard = new EmailWizard(ApplicationTypeEnum.Client);
                emailWizard.AllowAdvancedSettings = true;

                // -1 is the "no account" value, which the delete branch and the reset handler both
                // write back.
                if (Properties.Settings.Default.LastUsedEmailAccount != -1)
                {
                    emailAccountRow = Program.EmailData.EmailAccounts.FindByID(Properties.Settings.Default.LastUsedEmailAccount);

                    if (emailAccountRow != null)
                    {
                        emailWizard.EmailAccountID = Properties.Settings.Default.LastUsedEmailAccount;
                        emailWizard.EmailSettings.Name = emailAccountRow.EmailAccountName;
                        emailWizard.EmailSettings.EmailAddress = emailAccountRow.EmailAddress;
                        // The stored server type value is passed as both arguments of the
                        // ServerType constructor.
                        emailWizard.EmailSettings.EmailServerType = new ServerType(emailAccountRow.EmailServerType, emailAccountRow.EmailServerType);
                        emailWizard.EmailSettings.Password = emailAccountRow.EmailPassword;
                        emailWizard.EmailSettings.ServerIncomingAddress = emailAccountRow.EmailIncomingServerAddress;
                        emailWizard.EmailSettings.ServerIncomingPort = emailAccountRow.EmailIncomingServerPort;
                        emailWizard.EmailSettings.ServerOutgoingAddress = emailAccountRow.EmailOutgoingServerAddress;
                        emailWizard.EmailSettings.ServerOutgoingPort = emailAccountRow.EmailOutgoingServerPort;
                        emailWizard.EmailSettings.UserID = emailAccountRow.EmailUserName;
                        emailWizard.EmailSettings.UseSSL = emailAccountRow.EmailServerUseSSL;
                        emailWizard.EmailSettings.OutgoingPassword = emailAccountRow.EmailServerOutgoingPassword;
                        emailWizard.EmailSettings.OutgoingUserID = emailAccountRow.EmailServerOutgoingUserName;
                        emailWizard.EmailSettings.OutgoingUseSSL = emailAccountRow.EmailServerOutgoingUserSSL;
                        emailWizard.EmailSettings.EmailRetrievalNumberOfDaysBack = emailAccountRow.EmailRetrievalNumberOfDaysBack;
                        // The stored text must match an EmailReadStatusType member name, as
                        // written by ToString on save. Otherwise Enum.Parse throws, the catch logs
                        // it and the wizard is never shown.
                        emailWizard.EmailSettings.EmailReadStatus = (EmailExtensionBase.EmailReadStatusType)Enum.Parse(typeof(EmailExtensionBase.EmailReadStatusType), emailAccountRow.EmailReadStatus);
                    }
                }


                // OK means save the settings, and No means the user asked to delete the account.
                // Any other result, such as Cancel, changes nothing.
                DialogResult dialogResult = emailWizard.ShowDialog(this);

                if (dialogResult == DialogResult.OK)
                {
                    // NewEmailAccountsRow gives a row with the table's schema that stays detached
                    // until it is added below.
                    if (emailAccountRow == null)
                        emailAccountRow = Program.EmailData.EmailAccounts.NewEmailAccountsRow();

                    emailAccountRow.EmailAccountName = emailWizard.EmailSettings.Name;
                    emailAccountRow.EmailAddress = emailWizard.EmailSettings.EmailAddress;
                    emailAccountRow.EmailServerType = emailWizard.EmailSettings.EmailServerType.ServerID;
                    emailAccountRow.EmailPassword = emailWizard.EmailSettings.Password;
                    emailAccountRow.EmailServerOutgoingUserName = emailWizard.EmailSettings.OutgoingUserID;
                    emailAccountRow.EmailServerOutgoingPassword = emailWizard.EmailSettings.OutgoingPassword;
                    emailAccountRow.EmailServerOutgoingUserSSL = emailWizard.EmailSettings.OutgoingUseSSL;
                    emailAccountRow.EmailIncomingServerAddress = emailWizard.EmailSettings.ServerIncomingAddress;
                    emailAccountRow.EmailIncomingServerPort = emailWizard.EmailSettings.ServerIncomingPort;
                    emailAccountRow.EmailOutgoingServerAddress = emailWizard.EmailSettings.ServerOutgoingAddress;
                    emailAccountRow.EmailOutgoingServerPort = emailWizard.EmailSettings.ServerOutgoingPort;
                    emailAccountRow.EmailUserName = emailWizard.EmailSettings.UserID;
                    emailAccountRow.EmailServerUseSSL = emailWizard.EmailSettings.UseSSL;
                    emailAccountRow.EmailRetrievalNumberOfDaysBack = emailWizard.EmailSettings.EmailRetrievalNumberOfDaysBack;
                    emailAccountRow.EmailReadStatus = emailWizard.EmailSettings.EmailReadStatus.ToString();

                    // Only a new (detached) row is added to the table. An existing row being
                    // edited already belongs to it, and adding it to a DataTable a second time
                    // would throw.
                    if (emailAccountRow.RowState == System.Data.DataRowState.Detached)
                        Program.EmailData.EmailAccounts.Rows.Add(emailAccountRow);


                    // Data is saved after the row is filled and added, so the stored account
                    // matches what the wizard returned.
                    Program.SaveData();

                    // Remembering the ID preselects this account both in the combo box reload and
                    // the next time the wizard opens.
                    Properties.Settings.Default.LastUsedEmailAccount = emailAccountRow.ID;

                    LoadAccountsComboBox(emailAccountRow.ID);
                }
                else if (dialogResult == DialogResult.No)
                {
                    // Deletion happens only after a second, explicit Yes. Answering No to this box
                    // leaves the account untouched.
                    if (MessageBoxShow("Are you sure you want to delete this account?", "Delete Account", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Delete marks the row as deleted, and the SaveData call that follows
                        // persists its removal.
                        emailAccountRow.Delete();

                        Program.SaveData();

                        // Resets to the "no account" value so neither the combo box nor the next
                        // wizard opening points at the removed row.
                        Properties.Settings.Default.LastUsedEmailAccount = -1;
                        LoadAccountsComboBox(-1);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes through Shutdown, so FormClosing then sees a non-user close reason and runs
                // the full save path.
                Shutdown();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FileTransferWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Both directory paths are copied before the close reason is checked, so they are
                // updated even when the form only hides to the tray. They live in memory until
                // settings are saved.
                Properties.Settings.Default.LocalPathHistory = directoriesLocal.SelectedDirectory;
                Properties.Settings.Default.RemotePathHistory = directories1.SelectedDirectory;

                // Only a user close, such as the title bar button, is turned into minimizing.
                // Application.Exit reports CloseReason.ApplicationExitCall, and shutdown by
                // Windows reports its own reason, so both fall through to the save steps.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    this.WindowState = FormWindowState.Minimized;
                    // The balloon shows for 3000 ms and tells the user the application is still
                    // running in the tray.
                    notifyIcon1.ShowBalloonTip(3000, Application.ProductName + " not closed", Application.ProductName + " is still running", ToolTipIcon.Info);

                    // Cancelling keeps the form alive. Hiding it from the taskbar leaves only the
                    // tray icon, and restoreToolStripMenuItem_Click undoes both changes.
                    e.Cancel = true;
                    this.ShowInTaskbar = false;
                    return;
                }
                
                // The order is working state, then settings, then data, and only afterwards are
                // the background receivers signalled.
                SaveWorkingState();

                Program.SaveSettings();
                Program.SaveData();

                // CancelAsync only sets CancellationPending on each busy worker and does not wait
                // for it to stop. The empty catch lets the loop reach the remaining workers if one
                // throws, for example because cancellation is not supported.
                foreach (System.ComponentModel.BackgroundWorker receiveEmailWorker in receiveEmailWorkerList)
                {
                    try
                    {
                        if (receiveEmailWorker.IsBusy)
                            receiveEmailWorker.CancelAsync();
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Shutdown()
        {
            // Application.Exit closes every open form, raising FormClosing with
            // CloseReason.ApplicationExitCall, and then ends the message loop.
            Application.Exit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void deleteEmailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the in-memory setting changes here. It is written out with the next
            // Program.SaveSettings call, at the latest when the form closes.
            Properties.Settings.Default.DeleteEmails = deleteEmailsToolStripMenuItem.Checked;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void diagnoseModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The setting follows the menu check mark, and subscribers receive Activated when
                // checked or Deactivated when cleared.
                Properties.Settings.Default.DiagnoseMode = diagnoseModeToolStripMenuItem.Checked;

                // The null check skips raising the event when nothing has subscribed.
                if (DiagnoseChange != null)
                {
                    DiagnoseEventArgs args = new DiagnoseEventArgs(diagnoseModeToolStripMenuItem.Checked ?
                        DiagnoseEventArgs.DiagnoseEventModeType.Activated : DiagnoseEventArgs.DiagnoseEventModeType.Deactivated);
                    DiagnoseChange(this, args);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void clearReadMessagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The count returned by ResetEmailsRead is shown as is, so 0 means no messages
                // were marked as read.
                int resetCount = processEmail.ResetEmailsRead();
                MessageBoxShow(String.Format("{0} messages reset", resetCount), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cboRecipientEmailAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void includeDirectoryFileSizesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike DeleteEmails, this setting is saved at once, before the listeners are
                // told about it.
                Properties.Settings.Default.IncludeFileSizes = includeDirectoryFileSizesToolStripMenuItem.Checked;
                Program.SaveSettings();

                // Listeners receive the menu item as sender, not the form.
                if (IncludeSizesChange != null)
                    IncludeSizesChange.Invoke(includeDirectoryFileSizesToolStripMenuItem, new EventArgs());
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void pollEmailTrigger_Tick(object sender, EventArgs e)
        {
            try
            {
                // The email check timer runs only while the queue reports pending jobs, so no
                // polling happens when nothing is queued. The empty list passed in adds no
                // directory control types to the check.
                if (queueList1.PendingJobs(new List<DirectoryControlType>()))
                {
                    checkEmailTimer.Enabled = true;
                }
                else
                {
                    checkEmailTimer.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // This logger call passes the exception object itself, unlike the ToString text
                // used elsewhere.
                Logger.Write(ex, Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void directories1_Load(object sender, EventArgs e)
        {

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cboRecipientEmailAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes raised while _loadingComboBox is set are ignored, so filling the
            // list does not open dialogs or reset the key.
            if (_loadingComboBox)
                return;

            try
            {
                // The key is cleared first so a previous recipient's key never carries over.
                // GetEncryptionKey at the end fills it again when a host matches.
                _encryptionKey = "";

                // Index 0 is not a recipient. Choosing it opens the target settings dialog with an
                // empty address so a new target can be added.
                if (cboRecipientEmailAddress.SelectedIndex == 0 )
                {
                    // A count of 1 means the accounts list holds only its first entry and no real
                    // account yet.
                    if (cboAccounts.Items.Count == 1)
                    {
                        MessageBoxShow("Please add an email account first", "Email Account Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // -1 (nothing selected) or 0 (the first entry) both mean no real sender
                    // account is chosen.
                    if (cboAccounts.SelectedIndex < 1)
                    {
                        MessageBoxShow("Please select an email account first", "Email Account Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Clearing the remembered recipient means that if the dialog is cancelled, no
                    // stale address is restored later.
                    Properties.Settings.Default.LastRecipientEmailAddress = "";

                    string newTargetEmailAddress = "";

                    // The list is reloaded only when the dialog returns OK, using the address it
                    // handed back through the ref argument. The buttons are refreshed in both
                    // cases.
                    if (this.TargetSettingsDisplay(ref newTargetEmailAddress))
                        LoadRecipientEmailAddressComboBox(newTargetEmailAddress);
                    UpdateRecipientEmailAddressButtons();
                }
                else
                    Properties.Settings.Default.LastRecipientEmailAddress = cboRecipientEmailAddress.Text;

                //set encryption key
                GetEncryptionKey();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetEncryptionKey()
        {
            try
            {
                // Index 0 or -1 skips the lookup, so _encryptionKey keeps the empty value that
                // cboRecipientEmailAddress_SelectedIndexChanged set.
                if ( cboRecipientEmailAddress.SelectedIndex > 0 )
                {
                    // The address comes from the item's ItemValue rather than its display text.
                    string emailAddress = ((ComboBoxItem)cboRecipientEmailAddress.SelectedItem).ItemValue.ToString();

                    // The loop does not stop at the first match. If two hosts share an address
                    // regardless of case, the key of the last one wins.
                    foreach (HostProperty host in Properties.Settings.Default.HostProperties)
                    {
                        // The third argument makes the comparison ignore case, so "A@x" and "a@x"
                        // match.
                        if (String.Compare(emailAddress, host.HostEmailAddress, true) == 0)
                            _encryptionKey = host.EncryptionKey;
                    }
                }

                // The result is stored in the field as well as returned, and the selection handler
                // relies on the field rather than the return value.
                return _encryptionKey;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
                // Returns empty on error but leaves _encryptionKey at whatever value it held when
                // the exception was thrown.
                return "";
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void editTargetAccountToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                // Starts the dialog from the visible text of the combo box.
                // cmdEditTargetAccount_Click uses the selected item's value instead.
                string targetEmailAddress = cboRecipientEmailAddress.Text;

                if (this.TargetSettingsDisplay(ref targetEmailAddress))
                {
                    LoadRecipientEmailAddressComboBox(targetEmailAddress);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cmdEditTargetAccount_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selected item, SelectedItem is null and the cast throws. The catch logs
                // this and no dialog opens.
                string emailAddress = ((ComboBoxItem)cboRecipientEmailAddress.SelectedItem).ItemValue.ToString();

                if (this.TargetSettingsDisplay(ref emailAddress))
                {
                    LoadRecipientEmailAddressComboBox(emailAddress);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// targetEmailAddress works in both directions: it preselects an account in the dialog and,
        /// on OK only, receives the account chosen there. The method returns true only for OK,
        /// after saving settings, and false for any other result or error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool TargetSettingsDisplay(ref string targetEmailAddress)
        {
            try
            {
                TargetSettingsWindow targetSettingsWindow = new TargetSettingsWindow(this);
                targetSettingsWindow.SelectedTargetAccount = targetEmailAddress;

                if (targetSettingsWindow.ShowDialog(this) == DialogResult.OK)
                {
                    // Read back only on OK, so a cancelled dialog leaves the caller's string
                    // unchanged.
                    targetEmailAddress = targetSettingsWindow.SelectedTargetAccount;

                    Program.SaveSettings();
                
                    targetSettingsWindow.Close();
                    targetSettingsWindow = null;

                    return true;
                }

                targetSettingsWindow.Close();
                targetSettingsWindow = null;

                return false;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void resetSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A YesNo box returns only Yes or No, so any answer other than No goes on to erase
                // everything.
                if (MessageBoxShow("Are you sure you want to reset all the settings?", "Reset All Settings", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // All email data and every setting go back to their defaults before both are
                // saved, so the reset survives a restart.
                Program.EmailData.Clear();
                Properties.Settings.Default.Reset();

                Program.SaveData(true);
                Program.SaveSettings();

                // The controls are rebuilt from the now empty data: no recipient address and the
                // "no account" value -1.
                UpdateRecipientEmailAddressButtons();
                LoadRecipientEmailAddressComboBox("");

                LoadAccountsComboBox(-1);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The about box reads its details from the running assembly and shows the
                // program's license key.
                AboutBox aboutBox1 = new AboutBox(System.Reflection.Assembly.GetExecutingAssembly());
                aboutBox1.LicenseKey = Program.LicenseKey;
                aboutBox1.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag is set only in this manual menu path. CheckForUpdate itself never
                // changes it.
                _showMessageIfUpdateNotAvailable = true;
                CheckForUpdate();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckForUpdate()
        {
            try
            {
                // A new client is created for every check, and the handler is attached to that
                // instance before the asynchronous call. The result arrives later through the
                // event rather than as a return value.
                updateCheckerClient = new UpdateCheckerClient();
                updateCheckerClient.NewVersionAvailableEvent += new com.torratia.appupdaterclient.com.torratia.updateservice.NewVersionAvailableCompletedEventHandler(updateCheckerClient_NewVersionAvailableEvent);
                // Sends the application GUID with the running assembly's version text in
                // major.minor.build.revision form.
                updateCheckerClient.NewVersionAvailableAsync(Program.ApplicationGUID, Assembly.GetExecutingAssembly().GetName().Version.ToString());
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the preference is saved here; no check is started.
                Properties.Settings.Default.CheckForUpdates = checkForUpdatesToolStripMenuItem.Checked;
                Program.SaveSettings();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void helpOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start hands the web address to the system's default handler, and any
                // failure is logged.
                System.Diagnostics.Process.Start("http://apps.vendor.example"); 
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void extensionsLoadedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Extensions extensionsForm = new Extensions();
                // Passes the extension list from processEmail into the dialog before it is shown.
                extensionsForm.ExtensionsLoaded = this.processEmail.ExtensionsLoaded;
                extensionsForm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void toolStripPollInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when nothing is chosen, and then the timer and setting are
                // left alone.
                if (toolStripPollInterval.SelectedIndex > -1)
                {
                    int pollInterval =30;

                    if ( Int32.TryParse(toolStripPollInterval.Items[toolStripPollInterval.SelectedIndex].ToString(), out pollInterval) )
                    {
                        // The entry is in seconds and the timer uses milliseconds, so "60" gives
                        // 60000. A parsed 0 makes the Interval setter throw
                        // ArgumentOutOfRangeException, which is logged, and the setting is not
                        // changed.
                        checkEmailTimer.Interval = pollInterval * 1000;
                        Properties.Settings.Default.EmailPollerIntervalSeconds = pollInterval;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            } 
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void toolStripPollInterval_DropDownClosed(object sender, EventArgs e)
        {

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void queueList1_Load(object sender, EventArgs e)
        {

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void queueList1_CollapseEvent(object source, EventArgs args)
        {
            // Collapsing the queue shows the log box and shrinks the list to 131 pixels. Expanding
            // reverses this at 189, so the two handlers must keep matching heights.
            txtLog.Visible = true;
            this.queueList1.Height = 131;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void queueList1_ExpandEvent(object source, EventArgs args)
        {
            txtLog.Visible = false;
            this.queueList1.Height = 189;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void resetWarningsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting both flags back to true lets the local and remote full folder structure
                // warnings appear again.
                Properties.Settings.Default.WarningFullFolderStructureLocal = true;
                Properties.Settings.Default.WarningFullFolderStructureRemote = true;
                Program.SaveSettings();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void statusAttentionTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Each tick swaps red and black, so the notification text blinks at the timer's
                // interval for as long as the timer runs.
                if (toolStripActionNotification.ForeColor == Color.Red)
                    toolStripActionNotification.ForeColor = Color.Black;
                else
                    toolStripActionNotification.ForeColor = Color.Red;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void openLogFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the log folder under the roaming ApplicationData folder. Errors, such as a
                // missing folder, are dropped without logging.
                System.Diagnostics.Process.Start(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\TorraTia.com");
            }
            catch
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetSupportEmailBody(string problemText)
        {
            // Builds an HTML body with the user's text, two blank lines and then the OS version,
            // temp path and startup path, each on its own line.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("<HTML>");
            sb.Append(problemText + "<BR/>");
            sb.Append("<BR/>");
            sb.Append("<BR/>");

            string osVersion = Environment.OSVersion.ToString();
            string tempPath = com.torratia.emaillibrary.ZipHelper.GetTempPath();
            string applicationStartupPath = System.Windows.Forms.Application.StartupPath;

            sb.Append(String.Format("<strong>Operating System:</strong> {0}<BR/>", osVersion));
            sb.Append(String.Format("<strong>Temp Path:</strong> {0}<BR/>", tempPath));
            sb.Append(String.Format("<strong>Application Path:</strong> {0}<BR/>", applicationStartupPath));
            sb.Append("<BR/>");
            sb.Append("</HTML>");
            
            return sb.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void supportRequestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without a current account there is no sender address or outgoing server to send
            // through, so the request stops before the form opens.
            if (CurrentEmailSettings == null)
            {
                MessageBoxShow("Please select an email account first", "Email Account Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            SupportRequest supportRequestForm = new SupportRequest();

            if (supportRequestForm.ShowDialog(this)==System.Windows.Forms.DialogResult.OK)
            {
                string[] filesList = supportRequestForm.FilesList;
                string problem = supportRequestForm.Problem;

                // create request email
                TorraTiaMailMessage em = new TorraTiaMailMessage(CurrentEmailSettings.EmailAddress, SUPPORT_EMAIL_ADDRESS);
                em.AddCC(CurrentEmailSettings.UserID, CurrentEmailSettings.EmailAddress);
                em.Subject = System.Windows.Forms.Application.ProductName + " Support Request - EFTP Client";
                em.SetHtmlBody(GetSupportEmailBody(problem));

                // Every file chosen in the support form is attached, and an empty list sends the
                // message without attachments.
                foreach (string fileName in filesList)
                    em.AddFileAttachment(fileName);
                
                string sendError = "";
                // Failure is signalled only through sendError. Null or an empty string means
                // success, and any text at all shows the failure message.
                this.processEmail.SaveEmailToDisk(this.CurrentEmailSettings.EmailAddress, this.CurrentEmailSettings.ServerOutgoingAddress,
                    this.CurrentEmailSettings.ServerOutgoingPort, this.CurrentEmailSettings.OutgoingUseSSL,
                    this.CurrentEmailSettings.OutgoingUserID, this.CurrentEmailSettings.OutgoingPassword, em, out sendError);

                // This handler has no try/catch, so an exception from the dialog or from
                // SaveEmailToDisk is not logged here.
                if (!String.IsNullOrEmpty(sendError))
                    MessageBox.Show("Problem sending support Email");
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reverses what FormClosing did when the user closed the window, bringing it back to
            // normal size and to the taskbar.
            this.WindowState = FormWindowState.Normal;
            this.ShowInTaskbar = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // The tray menu's exit takes the same Application.Exit path as the main menu's
                // exit.
                Shutdown();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void notifyIcon1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The tooltip counters are rebuilt each time the mouse moves over the tray icon. A
                // string longer than the tray tooltip allows makes the Text setter throw, and the
                // empty catch discards that.
                notifyIcon1.Text = BuildToolTrayCounterString();
            }
            catch
            {
            }
        }
    }
}
