using System;
using System.Windows.Forms;

namespace com.torratia.common.controls.windows
{
    public partial class UpdatesAvailable : Form
    {
        private bool bApplicationUpdateAvailable;

        /// <summary>
        /// Builds the grid columns, buttons and labels declared in the designer file, and wires the
        /// Update and Cancel click handlers.
        /// </summary>
        public UpdatesAvailable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only; the value appears as the version label text at the top of the dialog.
        /// </summary>
        public string VersionDisplay
        {
            set { lblVersionNum.Text = value; }
        }

        public bool ApplicationUpdateAvailable
        {
            set { bApplicationUpdateAvailable = value; }
            get { return true; }
        }

        /// <summary>
        /// The Cancel button also carries DialogResult.Cancel, so a modal dialog closes with that
        /// result.
        /// </summary>
        private void btnCancelHandler(object sender, EventArgs e)
        {
        }

        private void btnUpdateHandler(object sender, EventArgs e)
        {
        }

        private void OnClosing(object sender, EventArgs e)
        {
        }
    }
}
