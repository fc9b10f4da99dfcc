using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace com.torratia.applicationdownloader
{
    /// <summary>
    /// Downloads one file with a progress bar. StartDownload names the file; the download runs
    /// once the dialog is shown, which closes with OK when the file is saved, Abort when it fails
    /// (DownloaderException tells why) and Cancel when the user stops it.
    /// </summary>
    public class Downloader : Form
    {
        private ProgressBar progressBar;
        private Label lblStatus;
        private Button btnCancel;
        private WebClient webClient;
        private string url;
        private string file;

        public Exception DownloaderException;

        public Downloader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The product the download belongs to, shown in the title.
        /// </summary>
        public new string ProductName
        {
            get { return this.Text; }
            set { this.Text = value + " - Download"; }
        }

        public void StartDownload(string url, string file)
        {
            this.url = url;
            this.file = file;
        }

        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.lblStatus = new Label();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(12, 9);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Downloading...";
            this.progressBar.Location = new Point(12, 30);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(360, 20);
            this.btnCancel.Location = new Point(297, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 92);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Downloader";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Download";
            this.Shown += new EventHandler(this.Downloader_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Downloader_Shown(object sender, EventArgs e)
        {
            this.lblStatus.Text = "Downloading " + this.url;
            this.webClient = new WebClient();
            this.webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.webClient_DownloadProgressChanged);
            this.webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(this.webClient_DownloadFileCompleted);
            try
            {
                this.webClient.DownloadFileAsync(new Uri(this.url), this.file);
            }
            catch (Exception ex)
            {
                this.DownloaderException = ex;
                this.DialogResult = DialogResult.Abort;
            }
        }

        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.progressBar.Value = e.ProgressPercentage;
        }

        private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (e.Error != null)
            {
                this.DownloaderException = e.Error;
                this.DialogResult = DialogResult.Abort;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (this.webClient != null && this.webClient.IsBusy)
            {
                this.webClient.CancelAsync();
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }
    }
}
