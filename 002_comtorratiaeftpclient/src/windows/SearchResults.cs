using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.torratia.filetransfer.requestobjects;

namespace com.torratia.eftp.client.windows
{
    /// <summary>
    /// Lists the matches of a search (name and directory); OK or a double-click picks one.
    /// </summary>
    public class SearchResults : Form
    {
        private ListView listResults;
        private Button cmdOK;
        private Button cmdCancel;

        public string SelectedDirectory = "";
        public string SelectedFile = "";

        public SearchResults()
        {
            InitializeComponent();
        }

        public void LoadData(List<FileFindRequest.SearchObject> searchObjects)
        {
            listResults.Items.Clear();
            if (searchObjects == null)
                return;
            foreach (FileFindRequest.SearchObject so in searchObjects)
            {
                ListViewItem item = new ListViewItem(so.FileDirectoryName);
                item.SubItems.Add(so.FileDirectoryPath);
                item.Tag = so;
                listResults.Items.Add(item);
            }
            if (listResults.Items.Count > 0)
                listResults.Items[0].Selected = true;
        }

        private void InitializeComponent()
        {
            this.listResults = new ListView();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();

            this.listResults.Location = new Point(12, 12);
            this.listResults.Size = new Size(460, 220);
            this.listResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listResults.View = View.Details;
            this.listResults.FullRowSelect = true;
            this.listResults.MultiSelect = false;
            this.listResults.HideSelection = false;
            this.listResults.Name = "listResults";
            this.listResults.Columns.Add("Name", 150);
            this.listResults.Columns.Add("Directory", 300);
            this.listResults.DoubleClick += new EventHandler(this.cmdOK_Click);

            this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdOK.Location = new Point(316, 240);
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Text = "Go To";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);

            this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(397, 240);
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Text = "Cancel";

            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(484, 275);
            this.Controls.AddRange(new Control[] { this.listResults, this.cmdOK, this.cmdCancel });
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "SearchResults";
            this.Text = "Search Results";
            this.ResumeLayout(false);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (listResults.SelectedItems.Count == 0)
                return;
            FileFindRequest.SearchObject so = (FileFindRequest.SearchObject)listResults.SelectedItems[0].Tag;
            SelectedDirectory = so.FileDirectoryPath;
            SelectedFile = so.FileDirectoryName;
            this.DialogResult = DialogResult.OK;
        }
    }
}
