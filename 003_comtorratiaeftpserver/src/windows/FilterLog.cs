using System;
using System.IO;
using System.Windows.Forms;

namespace com.torratia.eftp.server.windows
{
    /// <summary>
    /// Shows one day's filter-match log, the file Monitor.LogFiltersFound appends to. Each line is
    /// Subject|From|yyyyMMdd|filter1;filter2; and carries no account, so EmailAccountName is only
    /// shown in the title. Read errors are handed to the Monitor's log.
    /// </summary>
    public class FilterLog : Form
    {
        private Monitor _parent;

        /// <summary>
        /// The dated log file to show. A missing file shows an empty list.
        /// </summary>
        public string LogPath = "";
        public string EmailAccountName = "";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView logList;
        private System.Windows.Forms.ColumnHeader colSubject;
        private System.Windows.Forms.ColumnHeader colFrom;
        private System.Windows.Forms.ColumnHeader colDate;
        private System.Windows.Forms.ColumnHeader colFilters;
        private System.Windows.Forms.Label lblLogPath;
        private System.Windows.Forms.Button cmdClose;

        public FilterLog(Monitor parent)
        {
            InitializeComponent();
            _parent = parent;
        }

        private void LoadLog()
        {
            logList.Items.Clear();
            lblLogPath.Text = LogPath;
            try
            {
                if (!File.Exists(LogPath))
                {
                    return;
                }

                foreach (string line in File.ReadAllLines(LogPath))
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    string[] fields = line.Split('|');
                    ListViewItem item = new ListViewItem(fields[0]);
                    item.SubItems.Add(fields.Length > 1 ? fields[1] : "");
                    item.SubItems.Add(fields.Length > 2 ? fields[2] : "");
                    item.SubItems.Add(fields.Length > 3 ? fields[3].TrimEnd(';') : "");
                    logList.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                if (_parent != null)
                {
                    _parent.LogError(ex.ToString());
                }
            }
        }

        private void FilterLog_Load(object sender, EventArgs e)
        {
            this.Text = string.Format("Filter Log - {0}", EmailAccountName);
            LoadLog();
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
            this.logList = new System.Windows.Forms.ListView();
            this.colSubject = new System.Windows.Forms.ColumnHeader();
            this.colFrom = new System.Windows.Forms.ColumnHeader();
            this.colDate = new System.Windows.Forms.ColumnHeader();
            this.colFilters = new System.Windows.Forms.ColumnHeader();
            this.lblLogPath = new System.Windows.Forms.Label();
            this.cmdClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // logList
            // 
            this.logList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSubject,
            this.colFrom,
            this.colDate,
            this.colFilters});
            this.logList.FullRowSelect = true;
            this.logList.Location = new System.Drawing.Point(12, 28);
            this.logList.Name = "logList";
            this.logList.Size = new System.Drawing.Size(560, 290);
            this.logList.TabIndex = 0;
            this.logList.View = System.Windows.Forms.View.Details;
            // 
            // colSubject
            // 
            this.colSubject.Text = "Subject";
            this.colSubject.Width = 200;
            // 
            // colFrom
            // 
            this.colFrom.Text = "From";
            this.colFrom.Width = 140;
            // 
            // colDate
            // 
            this.colDate.Text = "Date";
            this.colDate.Width = 70;
            // 
            // colFilters
            // 
            this.colFilters.Text = "Filters";
            this.colFilters.Width = 140;
            // 
            // lblLogPath
            // 
            this.lblLogPath.AutoEllipsis = true;
            this.lblLogPath.Location = new System.Drawing.Point(12, 9);
            this.lblLogPath.Name = "lblLogPath";
            this.lblLogPath.Size = new System.Drawing.Size(560, 16);
            this.lblLogPath.TabIndex = 1;
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Location = new System.Drawing.Point(255, 326);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 23);
            this.cmdClose.TabIndex = 2;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // FilterLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.lblLogPath);
            this.Controls.Add(this.logList);
            this.MinimizeBox = false;
            this.Name = "FilterLog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Log";
            this.Load += new System.EventHandler(this.FilterLog_Load);
            this.ResumeLayout(false);
        }
    }
}
