using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.torratia.eftp.client.windows
{
    /// <summary>
    /// Asks for the name (or part of a name) to search for and the directory to look in.
    /// </summary>
    public class Search : Form
    {
        private Label lblFileName;
        private TextBox txtFileName;
        private Label lblLookIn;
        private TextBox txtLookIn;
        private Button cmdOK;
        private Button cmdCancel;

        public Search()
        {
            InitializeComponent();
        }

        public string LookInPath
        {
            get { return txtLookIn.Text.Trim(); }
            set { txtLookIn.Text = value; }
        }

        public string SearchFileName
        {
            get { return txtFileName.Text.Trim(); }
        }

        private void InitializeComponent()
        {
            this.lblFileName = new Label();
            this.txtFileName = new TextBox();
            this.lblLookIn = new Label();
            this.txtLookIn = new TextBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();

            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new Point(12, 15);
            this.lblFileName.Text = "Name contains";
            this.txtFileName.Location = new Point(100, 12);
            this.txtFileName.Size = new Size(260, 20);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.TabIndex = 0;

            this.lblLookIn.AutoSize = true;
            this.lblLookIn.Location = new Point(12, 44);
            this.lblLookIn.Text = "Look in";
            this.txtLookIn.Location = new Point(100, 41);
            this.txtLookIn.Size = new Size(260, 20);
            this.txtLookIn.Name = "txtLookIn";
            this.txtLookIn.TabIndex = 1;

            this.cmdOK.Location = new Point(204, 72);
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Text = "Search";
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);

            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(285, 72);
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.TabIndex = 3;

            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(374, 107);
            this.Controls.AddRange(new Control[] { this.lblFileName, this.txtFileName, this.lblLookIn, this.txtLookIn, this.cmdOK, this.cmdCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "Search";
            this.Text = "Search";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (SearchFileName.Length == 0)
                return;
            this.DialogResult = DialogResult.OK;
        }
    }
}
