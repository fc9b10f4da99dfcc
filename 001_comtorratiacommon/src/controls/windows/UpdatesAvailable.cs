/*
 * Dialog that lists pending updates in a read-only grid and reports the user's choice through
 * DialogResult. The caller sets ApplicationUpdateAvailable, VersionDisplay and newPlugins before
 * showing it, because the Load handler reads them to build the rows. Every row starts with "1" in
 * the check column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.torratia.emaillistener;

namespace com.torratia.common.controls.windows
{
    public partial class UpdatesAvailable : Form
    {
        private bool bApplicationUpdateAvailable;
        private string versionDisplay = "";

        /// <summary>
        /// The plug-ins with a newer version, listed under the application update.
        /// </summary>
        public List<PlugInAttribute> newPlugins = new List<PlugInAttribute>();

        public UpdatesAvailable()
        {
            InitializeComponent();
            this.Load += new EventHandler(this.UpdatesAvailable_Load);
        }

        public string VersionDisplay
        {
            // Sets the label now and keeps the text for the application row's Description cell,
            // which is built at Load.
            set { lblVersionNum.Text = value; versionDisplay = value; }
        }

        public bool ApplicationUpdateAvailable
        {
            set { bApplicationUpdateAvailable = value; }
            get { return bApplicationUpdateAvailable; }
        }

        private void btnCancelHandler(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult closes the dialog.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnUpdateHandler(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// One row for the application update (when there is one) and one per plug-in update.
        /// </summary>
        private void UpdatesAvailable_Load(object sender, EventArgs e)
        {
            // Clearing first means the grid holds only the rows built here.
            dgvUpdatesAvailable.Rows.Clear();
            if (bApplicationUpdateAvailable)
            {
                // Cells follow the designer's column order (check, current, type, target,
                // description, full path); the application row's path is empty.
                dgvUpdatesAvailable.Rows.Add("1", Application.ProductVersion, "Application", Application.ProductName, versionDisplay, "");
            }
            // A null list is skipped, which leaves at most the application row.
            if (newPlugins != null)
            {
                foreach (PlugInAttribute plugIn in newPlugins)
                {
                    dgvUpdatesAvailable.Rows.Add("1", plugIn.Version, "Plug-in", plugIn.Name, plugIn.Description, plugIn.UpdatePath);
                }
            }
        }

        private void OnClosing(object sender, EventArgs e)
        {
        }
    }
}
