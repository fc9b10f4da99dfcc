using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.torratia.eftp.server.windows
{
    /// <summary>
    /// Shows the protocol trace of the mail provider: incoming lines, outgoing lines and warnings.
    /// Monitor keeps one instance and shows or hides it from Tools › Enable EmailTrace, so a user
    /// close only hides the window and raises TraceWindowClosing. The Add methods are called from
    /// the email worker threads and marshal onto the UI thread.
    /// </summary>
    public class TraceWindow : Form
    {
        public event TraceWindowClosingEvent TraceWindowClosing;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox traceLog;
        private System.Windows.Forms.Button cmdClear;
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.Panel panelBottom;

        private delegate void AddTraceCallback(string text, Color color);

        public TraceWindow()
        {
            InitializeComponent();
            // The handle is made here, on the thread that builds the window, so worker threads
            // can always marshal through Invoke.
            IntPtr handle = this.Handle;
        }

        public void AddWarning(string warningText, string response)
        {
            string text = warningText;
            if (response != null && response.Length > 0)
            {
                text += " " + response;
            }
            AddTrace("!! " + text, Color.Red);
        }

        public void AddIncomingTrace(string traceText)
        {
            AddTrace("<< " + traceText, Color.Blue);
        }

        public void AddOutgoingTrace(string traceText)
        {
            AddTrace(">> " + traceText, Color.Green);
        }

        public void Clear()
        {
            if (traceLog.InvokeRequired)
            {
                Invoke(new MethodInvoker(Clear));
            }
            else
            {
                traceLog.Clear();
            }
        }

        private void AddTrace(string text, Color color)
        {
            if (traceLog.InvokeRequired)
            {
                Invoke(new AddTraceCallback(AddTrace), new object[] { text, color });
            }
            else
            {
                traceLog.SelectionStart = traceLog.TextLength;
                traceLog.SelectionColor = color;
                traceLog.AppendText(text.TrimEnd('\r', '\n') + Environment.NewLine);
                traceLog.SelectionStart = traceLog.TextLength;
                traceLog.ScrollToCaret();
            }
        }

        private void TraceWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                if (TraceWindowClosing != null)
                {
                    TraceWindowClosing(this, new EventArgs());
                }
            }
        }

        private void cmdClear_Click(object sender, EventArgs e)
        {
            Clear();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.traceLog = new System.Windows.Forms.RichTextBox();
            this.cmdClear = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // traceLog
            // 
            this.traceLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.traceLog.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.traceLog.Name = "traceLog";
            this.traceLog.ReadOnly = true;
            this.traceLog.TabIndex = 0;
            this.traceLog.Text = "";
            this.traceLog.WordWrap = false;
            // 
            // cmdClear
            // 
            this.cmdClear.Location = new System.Drawing.Point(8, 6);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(75, 23);
            this.cmdClear.TabIndex = 1;
            this.cmdClear.Text = "Clear";
            this.cmdClear.UseVisualStyleBackColor = true;
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.Location = new System.Drawing.Point(89, 6);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 23);
            this.cmdClose.TabIndex = 2;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.cmdClear);
            this.panelBottom.Controls.Add(this.cmdClose);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(584, 35);
            this.panelBottom.TabIndex = 3;
            // 
            // TraceWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this.traceLog);
            this.Controls.Add(this.panelBottom);
            this.MinimizeBox = false;
            this.Name = "TraceWindow";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Email Trace";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TraceWindow_FormClosing);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
