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

            DialogLayout.LabelledTextBox(this.lblFileName, "Name contains", this.txtFileName, "txtFileName", 100, 12, 260, 0);
            DialogLayout.LabelledTextBox(this.lblLookIn, "Look in", this.txtLookIn, "txtLookIn", 100, 41, 260, 1);
            DialogLayout.OkCancel(this, this.cmdOK, "Search", this.cmdCancel, 204, 72, 2);
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            DialogLayout.FixedDialog(this, new Size(374, 107), "Search", "Search",
                this.lblFileName, this.txtFileName, this.lblLookIn, this.txtLookIn, this.cmdOK, this.cmdCancel);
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
