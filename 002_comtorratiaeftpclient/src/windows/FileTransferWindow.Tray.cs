using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using com.torratia.filetransfer;
using com.torratia.eftp.client.controls;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using com.torratia.applicationdownloader;

namespace com.torratia.eftp.client.windows
{
    /// <summary>
    /// Class FileTransferWindow
    /// </summary>
    public partial class FileTransferWindow : Form
    {
        #region Private Methods

        /// <summary>
        /// Builds the tool tray counter string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String BuildToolTrayCounterString()
        {
            // This text becomes the tray tooltip. A failure here must not reach the tray code, so
            // it is logged and an empty string is returned.
            try
            {
                StringBuilder tooltipText = new StringBuilder();

                // The blank line separates the title from the queue summary.
                tooltipText.Append("EFTP Client" + Environment.NewLine + Environment.NewLine);

                tooltipText.Append(queueList1.GetQueuedListStatusDescription());

                return tooltipText.ToString();
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, goes to the exception category at
                // error level.
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                return "";
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the Opening event of the toolTrayMenu control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolTrayMenu_Opening(object sender, CancelEventArgs e)
        {
            // With no email accounts the tray account picker would show an empty list, so it is
            // hidden each time the menu opens. The check runs on every opening, so adding the
            // first account makes it visible again.
            if (Program.EmailData.EmailAccounts.Count == 0)
            {
                toolStripAccounts.Visible = false;
                return;
            }

            toolStripAccounts.Visible = true;
        }

        /// <summary>
        /// Handles the ItemClicked event of the toolTrayMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ToolStripItemClickedEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolTrayMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }



        /// <summary>
        /// Handles the SelectedIndexChanged event of the toolStripAccounts control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStripAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any failure while syncing the two account pickers is logged and dropped, so a bad
            // index never escapes the tray menu's event.
            try
            {
                // During the initial load the window's account list is still being filled, so tray
                // index changes are not copied across. Afterwards both lists share the same order,
                // so the tray index selects the same account in the window.
                if (!_initialLoad)
                    cboAccounts.SelectedIndex = toolStripAccounts.SelectedIndex;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the allowFileOverwritingToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void allowFileOverwritingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the in-memory setting changes here. It lasts beyond this session only if
            // Settings.Save runs later.
            Properties.Settings.Default.AllowFileOverwriting = allowFileOverwritingToolStripMenuItem.Checked;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the process ID.
        /// </summary>
        /// <param name="directoryControlType">Type of the directory control.</param>
        /// <param name="processID">The process ID.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddProcessID(DirectoryControlType directoryControlType, String processID)
        {
            // Every side other than Local goes to the second directories control. A new side added
            // later would land there too unless it gets its own branch.
            if (directoryControlType == DirectoryControlType.Local)
            {
                // IDs are added as given. Duplicates and null are not filtered here.
                directoriesLocal.ProcessIDs.Add(processID);

            }
            else
            {
                directories1.ProcessIDs.Add(processID);
            }
        }

        #endregion

        #region Controls Related Events

        /// <summary>
        /// Handles the Click event of the forumsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void forumsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The forum opens through the shell in the default browser. A failure, such as no
                // registered handler, is logged rather than shown to the user.
                Process.Start("http://forum.torratia.com");
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }



        #endregion

        #region Other Events

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true"/> to release both managed and unmanaged resources; <see langword="false"/> to release only unmanaged resources.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }

}
