using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.torratia.eftp.server.controls {
    /// <summary>
    /// One line of the Monitor's email log: the message number or time and the subject, green
    /// and bold when a filter matched, red when none did.
    /// </summary>
    public class EmailLogItem : UserControl {
        private Label lblSubject;
        private bool _matchFound = false;

        public EmailLogItem() {
            lblSubject = new Label();
            lblSubject.Dock = DockStyle.Fill;
            lblSubject.AutoEllipsis = true;
            lblSubject.TextAlign = ContentAlignment.MiddleLeft;
            this.Controls.Add(lblSubject);
            this.Height = 18;
            this.Width = 300;
            MatchFound = false;
        }

        public string Subject {
            get { return lblSubject.Text; }
            set { lblSubject.Text = value; }
        }

        public bool MatchFound {
            get { return _matchFound; }
            set {
                _matchFound = value;
                lblSubject.ForeColor = value ? Color.Green : Color.Red;
                lblSubject.Font = new Font("Microsoft Sans Serif", 9.75f, value ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point, 0);
            }
        }
    }
}
