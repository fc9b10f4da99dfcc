using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.torratia.eftp.client.windows;

namespace com.torratia.eftp.client.controls
{
    /// <summary>
    /// The request queue: one QueueListItem per request sent (status, start, end, duration,
    /// description, message). The header button expands or collapses the list; Remove takes the
    /// selected items out and reports each one's process ID, so the trees forget it.
    /// </summary>
    public class QueueList : UserControl
    {
        public event EventHandler ExpandEvent;
        public event EventHandler CollapseEvent;
        public event FileTransferWindow.RemoveQueuedItemEventHandler RemoveQueuedItem;

        private Panel panelHeader;
        private Label lblQueue;
        private Button cmdExpand;
        private ListView listQueue;
        private ContextMenuStrip queueContextMenu;
        private ToolStripMenuItem removeToolStripMenuItem;
        private bool _expanded;

        public QueueList()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panelHeader = new Panel();
            this.lblQueue = new Label();
            this.cmdExpand = new Button();
            this.listQueue = new ListView();
            this.queueContextMenu = new ContextMenuStrip();
            this.removeToolStripMenuItem = new ToolStripMenuItem();
            this.SuspendLayout();

            this.panelHeader.Dock = DockStyle.Top;
            this.panelHeader.Height = 24;
            this.panelHeader.Controls.Add(this.lblQueue);
            this.panelHeader.Controls.Add(this.cmdExpand);

            this.lblQueue.AutoSize = true;
            this.lblQueue.Location = new Point(3, 5);
            this.lblQueue.Text = "Queue";

            this.cmdExpand.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdExpand.Size = new Size(75, 21);
            this.cmdExpand.Location = new Point(this.Width - 78, 1);
            this.cmdExpand.Name = "cmdExpand";
            this.cmdExpand.Text = "Expand";
            this.cmdExpand.Click += new EventHandler(this.cmdExpand_Click);

            this.listQueue.Dock = DockStyle.Fill;
            this.listQueue.View = View.Details;
            this.listQueue.FullRowSelect = true;
            this.listQueue.HideSelection = false;
            this.listQueue.Name = "listQueue";
            this.listQueue.Columns.Add("Status", 70);
            this.listQueue.Columns.Add("Start", 65);
            this.listQueue.Columns.Add("End", 65);
            this.listQueue.Columns.Add("Duration", 65);
            this.listQueue.Columns.Add("Description", 330);
            this.listQueue.Columns.Add("Message", 300);
            this.listQueue.ContextMenuStrip = this.queueContextMenu;
            this.listQueue.KeyDown += new KeyEventHandler(this.listQueue_KeyDown);

            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new EventHandler(this.removeToolStripMenuItem_Click);
            this.queueContextMenu.Items.AddRange(new ToolStripItem[] { this.removeToolStripMenuItem });

            this.Controls.Add(this.listQueue);
            this.Controls.Add(this.panelHeader);
            this.Name = "QueueList";
            this.Size = new Size(900, 131);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The items in the order they were added.
        /// </summary>
        public List<QueueListItem> Items
        {
            get
            {
                List<QueueListItem> items = new List<QueueListItem>();
                foreach (ListViewItem item in listQueue.Items)
                    if (item is QueueListItem)
                        items.Add((QueueListItem)item);
                return items;
            }
        }

        public void AddItem(QueueListItem item)
        {
            listQueue.Items.Add(item);
            item.EnsureVisible();
        }

        public QueueListItem FindItem(string processID)
        {
            foreach (QueueListItem item in Items)
                if (item.ProcessID == processID)
                    return item;
            return null;
        }

        /// <summary>
        /// Takes the item out of the list and reports its process ID. Returns false when no item
        /// has that ID.
        /// </summary>
        public bool RemoveItem(string processID)
        {
            QueueListItem item = FindItem(processID);
            if (item == null)
                return false;

            listQueue.Items.Remove(item);
            if (RemoveQueuedItem != null)
                RemoveQueuedItem(processID);
            return true;
        }

        /// <summary>
        /// True when an item is still Pending. An empty list of sides means any side; otherwise only
        /// items whose ActionTarget is in the list count.
        /// </summary>
        public bool PendingJobs(List<FileTransferWindow.DirectoryControlType> directoryControlTypes)
        {
            foreach (QueueListItem item in Items)
            {
                if (item.QueueItemStatus != NodeStatusType.Pending)
                    continue;
                if (directoryControlTypes == null || directoryControlTypes.Count == 0 || directoryControlTypes.Contains(item.ActionTarget))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Short summary of the queue for the tray tooltip, e.g. "2 pending, 5 done, 1 failed".
        /// </summary>
        public string GetQueuedListStatusDescription()
        {
            int pending = 0, success = 0, failed = 0;
            foreach (QueueListItem item in Items)
            {
                switch (item.QueueItemStatus)
                {
                    case NodeStatusType.Pending:
                        pending++;
                        break;
                    case NodeStatusType.Success:
                        success++;
                        break;
                    case NodeStatusType.Failed:
                    case NodeStatusType.Canceled:
                        failed++;
                        break;
                }
            }
            return string.Format("{0} pending, {1} done, {2} failed", pending, success, failed);
        }

        private void cmdExpand_Click(object sender, EventArgs e)
        {
            _expanded = !_expanded;
            cmdExpand.Text = _expanded ? "Collapse" : "Expand";

            if (_expanded)
            {
                if (ExpandEvent != null)
                    ExpandEvent(this, new EventArgs());
            }
            else
            {
                if (CollapseEvent != null)
                    CollapseEvent(this, new EventArgs());
            }
        }

        private void RemoveSelected()
        {
            List<string> processIDs = new List<string>();
            foreach (ListViewItem item in listQueue.SelectedItems)
                if (item is QueueListItem)
                    processIDs.Add(((QueueListItem)item).ProcessID);

            foreach (string processID in processIDs)
                RemoveItem(processID);
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveSelected();
        }

        private void listQueue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                RemoveSelected();
        }
    }
}
