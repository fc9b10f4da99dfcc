using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.torratia.common.controls.windows
{
    /// <summary>
    /// Shown when a program closes while it runs without a licence: thanks the user for trying
    /// the application.
    /// </summary>
    public class ExitSurvey : Form
    {
        private Label lblMessage;
        private Button btnClose;
        private string applicationName = "";

        public ExitSurvey()
        {
            InitializeComponent();
        }

        public string ApplicationName
        {
            get { return applicationName; }
            set
            {
                applicationName = value;
                this.Text = value + " - Survey";
                this.lblMessage.Text = string.Format("Thank you for trying {0}. A licence keeps all of its features available.", value);
            }
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(360, 30);
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(297, 48);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "&Close";
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 80);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExitSurvey";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
