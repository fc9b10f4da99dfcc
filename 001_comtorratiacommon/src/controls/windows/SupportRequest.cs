using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.torratia.common.controls.windows
{
    /// <summary>
    /// Asks for the problem to report and the files to attach. OK hands both back through
    /// Problem and FilesList; the program sends the request by e-mail.
    /// </summary>
    public class SupportRequest : Form
    {
        private Label lblProblem;
        private TextBox txtProblem;
        private Label lblFiles;
        private ListBox lstFiles;
        private Button btnAddFile;
        private Button btnRemoveFile;
        private Button btnOK;
        private Button btnCancel;

        public SupportRequest()
        {
            InitializeComponent();
        }

        public string Problem
        {
            get { return this.txtProblem.Text; }
            set { this.txtProblem.Text = value; }
        }

        public string[] FilesList
        {
            get
            {
                string[] files = new string[this.lstFiles.Items.Count];
                this.lstFiles.Items.CopyTo(files, 0);
                return files;
            }
            set
            {
                this.lstFiles.Items.Clear();
                this.lstFiles.Items.AddRange(value);
            }
        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Multiselect = true;
                openFileDialog.Title = "Files to attach";
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.lstFiles.Items.AddRange(openFileDialog.FileNames);
                }
            }
        }

        private void btnRemoveFile_Click(object sender, EventArgs e)
        {
            if (this.lstFiles.SelectedIndex >= 0)
            {
                this.lstFiles.Items.RemoveAt(this.lstFiles.SelectedIndex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.txtProblem.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please describe the problem.", "Support Request", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblProblem = new Label();
            this.txtProblem = new TextBox();
            this.lblFiles = new Label();
            this.lstFiles = new ListBox();
            this.btnAddFile = new Button();
            this.btnRemoveFile = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblProblem.AutoSize = true;
            this.lblProblem.Location = new Point(12, 9);
            this.lblProblem.Name = "lblProblem";
            this.lblProblem.Text = "Please describe the problem:";
            this.txtProblem.Location = new Point(12, 28);
            this.txtProblem.Multiline = true;
            this.txtProblem.Name = "txtProblem";
            this.txtProblem.ScrollBars = ScrollBars.Vertical;
            this.txtProblem.Size = new Size(400, 120);
            this.lblFiles.AutoSize = true;
            this.lblFiles.Location = new Point(12, 158);
            this.lblFiles.Name = "lblFiles";
            this.lblFiles.Text = "Files to attach (log files, settings):";
            this.lstFiles.Location = new Point(12, 177);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new Size(319, 82);
            this.btnAddFile.Location = new Point(337, 177);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new Size(75, 23);
            this.btnAddFile.Text = "&Add...";
            this.btnAddFile.Click += new EventHandler(this.btnAddFile_Click);
            this.btnRemoveFile.Location = new Point(337, 206);
            this.btnRemoveFile.Name = "btnRemoveFile";
            this.btnRemoveFile.Size = new Size(75, 23);
            this.btnRemoveFile.Text = "&Remove";
            this.btnRemoveFile.Click += new EventHandler(this.btnRemoveFile_Click);
            this.btnOK.Location = new Point(256, 272);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "&Send";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(337, 272);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "&Cancel";
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(424, 307);
            this.Controls.Add(this.lblProblem);
            this.Controls.Add(this.txtProblem);
            this.Controls.Add(this.lblFiles);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.btnRemoveFile);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SupportRequest";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Support Request";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
