/*
 * Drives the directory tree for either the local machine or the remote server. Helpers that touch
 * the tree or other controls check InvokeRequired and pass the call to the UI thread. Setters post
 * themselves and return at once, while getters wait for the result. Local deletes and directory
 * creation run directly against the file system. Remote ones get a new GUID process ID, which goes
 * into the shared _processIDs list and onto a tree node, before the request is sent through
 * _parentWindow. When a response arrives, IsInProcessIDs matches its ID and the tree node is found
 * by its Name. The node's status is then updated, and the result is reported to the queue.
 */
using com.torratia.eftp.client.windows;
using com.torratia.filetransfer;
using com.torratia.filetransfer.custom;
using com.torratia.filetransfer.requestobjects;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace com.torratia.eftp.client.controls
{
	public partial class Directories : UserControl
	{
        /// <summary>
        /// Each delegate matches the signature of one UI-thread helper below, so that helper can
        /// pass itself to BeginInvoke when it is called from another thread.
        /// </summary>
        private delegate void SetDirectoryComboBoxTextCallback(ComboBox control, string text);		
		private delegate int GetTreeViewControlNodesCountCallback(TreeViewMS control);
        private delegate TreeNode GetTreeViewControlSelecteNodeCallback(TreeViewMS control);
        private delegate System.Collections.ArrayList GetTreeViewControlSelecteNodesCallback();
        private delegate TreeNode GetTreeViewControlFromXYCallback(TreeViewMS control, int x, int y);
        private delegate TreeNode FindNodeByProcessIDCallback(string processID, TreeNode treeNode);
        private delegate void SetLoadImageVisibleEventHandler(bool visible);
        private delegate void SetNodeStatusPropertyCallback(TreeNode treeNode, string processID, NodeProperty nodeProperty);

        /// <summary>
        /// Label = display name + status suffix + optional size. Clear and Success add no suffix.
        /// Failed adds " (Failed)" and Pending adds " (Pending)". For example, a non-root node
        /// named C:\data\logs with Pending status and size 2500 shows as "logs (Pending) [2.5 Kb]".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BuildNodeText(TreeNode treeNode)
        {
            string status = "";
            NodeStatusType nodeStatus = this.GetNodeStatus(treeNode);
            switch (nodeStatus)
            {
                case NodeStatusType.Clear:
                    break;
                case NodeStatusType.Success:
                    break;
                default:
                    if (nodeStatus == NodeStatusType.Failed)
                    {
                        status = " (Failed)";
                    }
                    else if (nodeStatus == NodeStatusType.Pending)
                    {
                        status = " (Pending)";
                    }
                    break;
            }
            // Size is shown only while the include-size check box is ticked.
            if (this.chkIncludeSize.Checked)
            {
                long size = 0;
                size = this.GetNodeSize(treeNode);
                // A size of zero or less adds no bracket, so directories with no recorded size
                // stay unmarked.
                if (size > 0)
                    status += " [" + this.FormatSize(this.GetNodeSize(treeNode)) + "]";
            }
            // Root nodes show their full Name. Other nodes show only the last path segment, which
            // DirectoryInfo.Name takes from the stored path.
            if (this.GetNodeIsRoot(treeNode))
                return string.Format("{0}{1}", treeNode.Name, status);
            else
                return string.Format("{0}{1}", new DirectoryInfo(treeNode.Name).Name, status);
        }
		
		/// <summary>
		/// Scales by powers of 1000 rather than 1024 and keeps at most two decimals with thousands
		/// grouping. For example, 1500000 gives "1.5 Mb" and 2500 gives "2.5 Kb". Anything under
		/// one million, including negative values, uses the Kb branch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatSize(long size)
        {
            string result = "";
            // Zero returns a bare "0" with no unit.
            if (size == 0) return "0";
            if (size >= 1000000000)
                result = (float.Parse(size.ToString()) / 1000000000).ToString("#,###,##0.##") + " Gb";
            else if(size >= 1000000)
                result = (float.Parse(size.ToString()) / 1000000).ToString("#,###,##0.##") + " Mb";
            else
                result = (float.Parse(size.ToString()) / 1000).ToString("#,###,##0.##") + " Kb";
            return result;
        }

        /// <summary>
        /// Applies a status to a node. Off the UI thread it posts itself with BeginInvoke and
        /// returns before the change is made, so callers must not rely on the node being updated on
        /// return.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetNodeStatusProperty(TreeNode treeNode, string processID, NodeProperty nodeProperty)
        {
            if (this.treeFolder.InvokeRequired)
            {
                SetNodeStatusPropertyCallback d = new SetNodeStatusPropertyCallback(this.SetNodeStatusProperty);
                this.BeginInvoke(d, treeNode, processID, nodeProperty);
            }
            else
            {
                treeNode.BackColor = nodeProperty.BackgroundColor;
                treeNode.ForeColor = nodeProperty.ForeColor;
                this.SetNodeStatus(ref treeNode, nodeProperty.NodeStatus);
                // A Failed status only changes colours and the stored status. The label is not
                // rebuilt here.
                if (nodeProperty.NodeStatus != NodeStatusType.Failed)
                {
                    treeNode.Text = this.BuildNodeText(treeNode);
                    // Clearing a node also releases its process IDs. IDs equal to processID are
                    // dropped from _processIDs, and the value "ALL" (any case) matches every ID on
                    // the node. After that the ID is detached from the node itself.
                    if (nodeProperty.NodeStatus == NodeStatusType.Clear)
                    {
                        string[] processIDs = this.GetNodeProcessID(treeNode);
                        foreach (string procID in processIDs)
                            if (procID == processID || string.Compare(processID, "ALL", true) == 0)
                                this.IsInProcessIDs(procID, true);
                        this.RemoveNodeProcessID(ref treeNode, processID);
                        this.SetTreeViewNodeProperties(this.treeFolder, treeNode, null, nodeProperty);
                    }
                }
            }
        }

		/// <summary>
		/// Sets the combo box text from a tree path after passing it through CleanTreeNodeFullPath.
		/// From another thread the call is posted and does not wait.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetDirectoryComboBoxText(ComboBox control, string text)
		{
			if (control.InvokeRequired)
			{
				SetDirectoryComboBoxTextCallback d = new SetDirectoryComboBoxTextCallback(this.SetDirectoryComboBoxText);
                this.BeginInvoke(d, new object[] { control, text});
			}
			else
			{
				control.Text = this.CleanTreeNodeFullPath(text);
			}
		}

        /// <summary>
        /// x and y are screen coordinates, which are turned into treeFolder client coordinates
        /// before the hit test. It always works on treeFolder; control is only forwarded when the
        /// call is marshalled. Calling EndInvoke right after BeginInvoke blocks until the UI thread
        /// has run the lookup, so the caller gets the node, or null when no node is under the
        /// point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeNode GetTreeNodeFromXY(TreeViewMS control, int x, int y)
        {
            if (this.treeFolder.InvokeRequired)
            {
                GetTreeViewControlFromXYCallback d = new GetTreeViewControlFromXYCallback(this.GetTreeNodeFromXY);
                IAsyncResult result = this.BeginInvoke(d, control, x, y);
                return (TreeNode)this.EndInvoke(result);
            }
            else
            {
                Point ClickPoint = treeFolder.PointToClient(new Point(x, y));
                return this.treeFolder.GetNodeAt(ClickPoint);
            }
        }

        /// <summary>
        /// Counts only the top-level nodes of treeFolder, not their descendants. Callers use a
        /// positive count as the guard before touching Nodes[0].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetTreeViewControlNodesCount(TreeViewMS control)
        {
            if (this.treeFolder.InvokeRequired)
            {
                GetTreeViewControlNodesCountCallback d = new GetTreeViewControlNodesCountCallback(this.GetTreeViewControlNodesCount);                
                IAsyncResult result = this.BeginInvoke(d, new object[] { control });                
                return (int)this.EndInvoke(result);
            }
            else
            {
                return this.treeFolder.Nodes.Count;
            }
        }

        /// <summary>
        /// Returns treeFolder's own SelectedNodes list, fetched on the UI thread when needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Collections.ArrayList GetTreeViewSelectedNodes()        
        {            
            if (this.treeFolder.InvokeRequired)            
            {                
                GetTreeViewControlSelecteNodesCallback d = new GetTreeViewControlSelecteNodesCallback(this.GetTreeViewSelectedNodes);                
                IAsyncResult result = this.BeginInvoke(d);                
                return (System.Collections.ArrayList)this.EndInvoke(result);            
            }            
            else            
            {                
                return this.treeFolder.SelectedNodes;
            }
        }

        /// <summary>
        /// Returns the single focused node, marshalled and awaited like the other getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeNode GetTreeViewSelectedNode(TreeViewMS control)
        {
            if (this.treeFolder.InvokeRequired)
            {
                GetTreeViewControlSelecteNodeCallback d = new GetTreeViewControlSelecteNodeCallback(this.GetTreeViewSelectedNode);
                IAsyncResult result = this.BeginInvoke(d, new object[] { control });
                return (TreeNode)this.EndInvoke(result);
            }
            else
            {
                return this.treeFolder.SelectedNode;
            }
        }

        /// <summary>
        /// Returns false at once for an ID this control never registered. For a registered ID, the
        /// result comes from the parent window's queue check instead. So a known ID that is no
        /// longer queued still returns false, and the response handlers then ignore that response.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsInProcessIDs(string processID, bool remove)
        {
            bool inList = this._processIDs.Contains(processID);
            if (inList)
            {
                // With remove set, the ID is dropped from the list and from the first node
                // carrying it. That node is reset to Clear once no IDs remain on it.
                if (remove)
                {
                    this._processIDs.Remove(processID);
                    if(this.GetTreeViewControlNodesCount(this.treeFolder) > 0)
                    {
                        // Only the subtree under the first root node is searched.
                        TreeNode treenode = this.FindNodeByProcessID(processID, this.treeFolder.Nodes[0]);
                        if (treenode != null)
                        {
                            this.RemoveNodeProcessID(ref treenode, processID);
                            if (this.GetNodeProcessID(treenode).Length == 0)
                                this.SetTreeViewNodeProperties(this.treeFolder, treenode, treenode.Name, new NodeProperty(NodeStatusType.Clear));
                        }
                    }
                }
                return this._parentWindow.IsProcessIDInQueueList(processID);
            }
            return inList;
        }

        /// <summary>
        /// A new GUID string serves as the process ID. Registering it in _processIDs is what lets
        /// IsInProcessIDs recognise the matching response later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetProcessGuid(bool addToDirectoryProcessIDs)
        {
            string processID = System.Guid.NewGuid().ToString();
            if (addToDirectoryProcessIDs)
                this._processIDs.Add(processID);
            return processID;
        }

		/// <summary>
		/// Shows or hides the loading image. From another thread the change is posted and not
		/// awaited.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLoadingImageVisible(bool visible)
		{
			if(this.InvokeRequired)
			{
				SetLoadImageVisibleEventHandler d = new SetLoadImageVisibleEventHandler(this.SetLoadingImageVisible);
                this.BeginInvoke(d, new object[] { visible });
			}
			else
			{
				this.loading.Visible = visible;
			}
		}

        /// <summary>
        /// Depth-first search for the first node whose process ID list contains processID. It
        /// checks the given node, then each child's IDs, then that child's subtree, and returns
        /// null if nothing matches. The marshalled call runs the whole recursion on the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode FindNodeByProcessID(string processID, TreeNode treeNode)
        {
            TreeNode node = null;
            if (this.treeFolder.InvokeRequired)
            {
                FindNodeByProcessIDCallback d = new FindNodeByProcessIDCallback(this.FindNodeByProcessID);
                IAsyncResult result = this.BeginInvoke(d, processID, treeNode);
                return (TreeNode)this.EndInvoke(result);
            }
            else
            {
                string[] processIDs = this.GetNodeProcessID(treeNode);
                foreach (string procID in processIDs)
                    if (procID == processID)
                        return treeNode;
                foreach (TreeNode tn in treeNode.Nodes)
                {
                    processIDs = this.GetNodeProcessID(tn);
                    foreach (string procID in processIDs)
                        if (procID == processID)
                            return tn;
                    node = this.FindNodeByProcessID(processID, tn);
                    if (node != null)
                    {
                        break;
                    }
                }
                return node;
            }
        }

		/// <summary>
		/// Exact string comparison on Name, starting with the node itself. Its children are checked
		/// next. Deeper levels are searched only when includeChildNodes is true. The first match
		/// wins.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TreeNode FindNodeByName(string name, TreeNode treeNode, bool includeChildNodes)
		{
			if(treeNode.Name == name)
				return treeNode;
			TreeNode node = null;
			foreach(TreeNode tn in treeNode.Nodes)
			{
				if(tn.Name == name)
					node = tn;
				else
				{
					if(includeChildNodes)
						node = this.FindNodeByName(name, tn, includeChildNodes);
				}
				if(node != null)
				{
					break;
				}
			}
			return node;
		}
		
		/// <summary>
		/// The given node itself is not tested. A child matches on its display Text, and otherwise
		/// the child's subtree is searched by Name with the same string. As a result, text can
		/// match either a label or a full path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TreeNode FindNodeByText(string text, TreeNode treeNode)
		{
			TreeNode node = null;
			foreach(TreeNode tn in treeNode.Nodes)
			{
				if(tn.Text == text)
					node = tn;
				else
					node = this.FindNodeByName(text, tn, true);
				if(node != null)
				{
					break;
				}
			}
			return node;
		}

        /// <summary>
        /// Asks for confirmation, then deletes. Local items are removed from disk synchronously.
        /// Remote items are only sent as requests, and their nodes are changed later by the
        /// response handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Delete(ArrayList treeNodes)
        {
            // The local branch never assigns processID, so failed local deletes pass an empty ID
            // when setting the Failed status.
            string processID = "";
            string filesMessage = "";
            string directoriesMessage = "";
            // Builds two lists of bare names separated by carriage returns, one for files and one
            // for directories, to put in the confirmation text.
            foreach (TreeNode treeNode in treeNodes)
            {
                if (this.GetNodeFileDirectoryType(treeNode) == FileDirectoryType.File)
                {
                    if (filesMessage.Length > 0)
                        filesMessage += "\r";
                    filesMessage += new FileInfo(treeNode.Name).Name;
                }
                else
                {
                    if (directoriesMessage.Length > 0)
                        directoriesMessage += "\r";
                    directoriesMessage += new FileInfo(treeNode.Name).Name;
                }
            }
            string location = this.DirectoryControl == FileTransferWindow.DirectoryControlType.Local ? "your machine" : "the server";
            string message = string.Format("Are you sure you want to delete the following from {0}?\r", location);
            if (filesMessage.Length > 0)
                message += @"Files:" + "\r" + filesMessage + "\r";
            if (directoriesMessage.Length > 0)
                message += @"Directories:" + "\r" + directoriesMessage + "\r";
            // Only an explicit No cancels; any other dialog result goes ahead with the delete.
            if (this._parentWindow.MessageBoxShow(message, "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            switch (this.DirectoryControl)
            {
                case FileTransferWindow.DirectoryControlType.Local:
                    try
                    {
                        // Each node is deleted in its own try, so one failure marks that node and
                        // the loop goes on with the rest.
                        foreach (TreeNode treeNode in treeNodes)
                        {
                            TreeNode tn = new TreeNode();
                            try
                            {
                                tn = treeNode;
                                if (this.GetNodeFileDirectoryType(tn) == FileDirectoryType.File)
                                    File.Delete(tn.Name);
                                else
                                    Directory.Delete(tn.Name, true);
                                // The node leaves the tree only after the disk delete has
                                // succeeded.
                                tn.Remove();
                            }
                            catch (Exception ex)
                            {
                                // A failed node stays in the tree with the Failed colours, and the
                                // error is logged through the parent window.
                                this.SetNodeStatusProperty(tn, processID, new NodeProperty(NodeStatusType.Failed));
                                if (this._parentWindow.ShowResponseMessageBox)
                                    this._parentWindow.MessageBoxShow(string.Format("Delete failed: {0}", ex.Message), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                this._parentWindow.WriteToLog(string.Format("Delete of {0} failed: {1}", tn.Name, ex.Message));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This outer handler catches errors raised outside the per-node blocks and
                        // writes the full exception to the enterprise logger.
                        if (this._parentWindow.ShowResponseMessageBox)
                            this._parentWindow.MessageBoxShow(string.Format("Delete failed: {0}", ex.Message), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
                    }
                    break;
                case FileTransferWindow.DirectoryControlType.Remote:
                    // Each remote node gets its own registered process ID. Its response can then
                    // be matched on its own.
                    for (int i = 0; i < treeNodes.Count; i++)
                    {
                        TreeNode tn = (TreeNode)treeNodes[i];
                        processID = this.GetProcessGuid(true);
                        // The ID is attached to the node before the request is sent, so
                        // IsInProcessIDs can find the node and release the ID when the response
                        // comes back.
                        this.SetNodeProcessID(ref tn, processID);
                        this.SetNodeStatusProperty(tn, processID, new NodeProperty(NodeStatusType.Pending));
                        if (this.GetNodeFileDirectoryType(tn) == FileDirectoryType.File)
                            this._parentWindow.SendDeleteRequest(tn.Name, processID);
                        else
                            this._parentWindow.SendRemoveDirectoryRequest(tn.Name, processID);
                    }
                    break;
            }
        }

	    #region Menu Events

        /// <summary>
        /// Handles make-directory responses whose IDs this control registered and that are still
        /// queued. The placeholder node is found by trimmed full path across the whole tree. Each
        /// queue item is updated whatever the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _parentWindow_MakeDirectoryResponse(object source, List<MakeDirectoryRequest> args)
        {
            foreach (MakeDirectoryRequest directory in args)
            {
                if (this.IsInProcessIDs(directory.ID, true))
                {
                    TreeNode[] tns = this.treeFolder.Nodes.Find(directory.Name.Trim(), true);
                    // Zero or several matches leave the tree unchanged, but the failure message
                    // and the queue update still happen.
                    if (tns.Length == 1)
                        this.RemoveNodeProcessID(ref tns[0], directory.ID);
                    if (directory.Result == ResultType.Success)
                    {
                        if (tns.Length == 1)
                            this.SetTreeViewNodeProperties(this.treeFolder, tns[0], directory.Name, new NodeProperty(NodeStatusType.Clear));
                    }
                    else
                    {
                        // On failure the Pending placeholder added by the create command is
                        // removed.
                        if (tns.Length == 1)
                            tns[0].Remove();
                        if (this._parentWindow.ShowResponseMessageBox)
                            this._parentWindow.MessageBoxShow(string.Format("Make directory failed: {0}", directory.Response), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    this._parentWindow.UpdateQueueItem(directory.ID, directory.Result, directory.Response, directory.LicenseState);
                }
            }
        }

        /// <summary>
        /// The target is the node under the last right-click, or the first root node when there is
        /// none. Its Name is the path that the new directory goes into.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStripMenuItemCreateDirectory_Click(object sender, EventArgs e)
        {
            TreeNode treeNode;
            if (this._treeNodeSelectedByMouseUpPosition != null)
                treeNode = this._treeNodeSelectedByMouseUpPosition;
            else
                treeNode = treeFolder.Nodes[0];
            string path = treeNode.Name;
            PromptUserText ptu = new PromptUserText();
            ptu.TextInput = TextInputType.Directory;
            ptu.DisplayMessage = "Please enter new directory name";
            ptu.Tag = path;
            DialogResult dialogResult = ptu.ShowDialog(this);
            if (dialogResult == DialogResult.OK)
            {
                switch (this.DirectoryControl)
                {
                    case FileTransferWindow.DirectoryControlType.Remote:
                        // On a file node the new directory goes into the file's folder, for the
                        // placeholder node and the request alike.
                        if (this.GetNodeFileDirectoryType(treeNode) == FileDirectoryType.File && treeNode.Parent != null)
                        {
                            treeNode = treeNode.Parent;
                            path = treeNode.Name;
                        }
                        // The placeholder carries the full new path as Name and the last segment
                        // as Text, which is what BuildNodeText and the response handler's Find
                        // rely on.
                        TreeNode tn = new TreeNode(path + @"\" + ptu.EnteredText);
                        string processID = this.GetProcessGuid(true);
                        tn.Name = path + @"\" + ptu.EnteredText;
                        this.SetNodeFileDirectoryType(ref tn, FileDirectoryType.Directory);
                        tn.Text = new DirectoryInfo(path + @"\" + ptu.EnteredText).Name;
                        // The placeholder is set to Pending before it is added, so it appears
                        // already marked.
                        this.SetNodeStatusProperty(tn, processID, new NodeProperty(NodeStatusType.Pending));
                        this.AddTreeViewNode(this.treeFolder, treeNode, tn);
                        this.ExpandTreeViewNode(this.treeFolder, treeNode, true);
                        // The process ID is stored on the target node rather than on the
                        // placeholder. IsInProcessIDs clears it from there, and the response
                        // handler finds the placeholder by its Name.
                        this.SetNodeProcessID(ref treeNode, processID);
                        // Still a file only when the file node had no parent. The request then
                        // uses the folder holding the file, so C:\a\f.txt with "new" sends
                        // C:\a\new.
                        if (this.GetNodeFileDirectoryType(treeNode) == FileDirectoryType.File)
                        {
                            path = Path.GetDirectoryName(path);
                            this._parentWindow.SendMakeDirectoryRequest(GetRootNodePath(), path + @"\" + ptu.EnteredText, path, processID);
                        }
                        else
                        {
                            this._parentWindow.SendMakeDirectoryRequest(GetRootNodePath(), path + @"\" + ptu.EnteredText, path, processID);
                        }
                        break;
                    case FileTransferWindow.DirectoryControlType.Local:
                        try
                        {
							// The local branch creates the directory at once and rebuilds the
							// target's children from disk. Only UnauthorizedAccessException is
							// caught here.
							Directory.CreateDirectory(path + @"\" + ptu.EnteredText);
							treeNode.Nodes.Clear();
							string itemPath = path;
							this.LoadTreeLocal(itemPath, false, null, false);
                        }
                        catch(UnauthorizedAccessException)
                        {
                            this._parentWindow.MessageBoxShow("Access Denied!", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Works like the make-directory response. On success the node whose Name equals the
        /// trimmed path is removed. On failure it is marked Failed and left in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _parentWindow_RemoveDirectoryResponse(object source, List<RemoveDirectoryRequest> args)
        {
            foreach (RemoveDirectoryRequest directory in args)
            {
                if (this.IsInProcessIDs(directory.ID, true))
                {
                    TreeNode[] tns = this.treeFolder.Nodes.Find(directory.Name.Trim(), true);
                    if (tns.Length == 1)
                        this.RemoveNodeProcessID(ref tns[0], directory.ID);
                    if (directory.Result == ResultType.Success)
                    {
                        if (tns.Length == 1)
                            this.RemoveTreeViewNode(tns[0]);
                    }
                    else
                    {
                        if (tns.Length == 1)
                            this.SetTreeViewNodeProperties(this.treeFolder, tns[0], directory.Name, new NodeProperty(NodeStatusType.Failed));
                        if (this._parentWindow.ShowResponseMessageBox)
                            this._parentWindow.MessageBoxShow(string.Format("Remove directory failed: {0}", directory.Response), @"Request Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    this._parentWindow.UpdateQueueItem(directory.ID, directory.Result, directory.Response, directory.LicenseState);
                }
            }
        }

        /// <summary>
        /// Handles file-delete responses in the same way as directory removal, matching the node by
        /// the trimmed file Name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void _parentWindow_FileDeleteResponse(Object source, List<FileDeleteRequest> args)
		{
            foreach (FileDeleteRequest file in args)
            {
                if (this.IsInProcessIDs(file.ID, true))
                {
                    TreeNode[] tns = this.treeFolder.Nodes.Find(file.Name.Trim(), true);
                    if (tns.Length == 1)
                        this.RemoveNodeProcessID(ref tns[0], file.ID);
                    if (file.Result == ResultType.Success)
                    {
                        if (tns.Length == 1)
                            this.RemoveTreeViewNode(tns[0]);
                    }
                    else
                    {
                        if (tns.Length == 1)
                            this.SetTreeViewNodeProperties(this.treeFolder, tns[0], file.Name, new NodeProperty(NodeStatusType.Failed));
                        if (this._parentWindow.ShowResponseMessageBox)
                            this._parentWindow.MessageBoxShow(string.Format("Delete failed: {0}", file.Response), @"Request Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    this._parentWindow.UpdateQueueItem(file.ID, file.Result, file.Response, file.LicenseState);
                }
            }
		}
		
		/// <summary>
		/// Prefers the selection of the tree that owns the right-clicked node. Otherwise it falls
		/// back to treeFolder's own selection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
		{
            ArrayList selectedNodes;
            if (this._treeNodeSelectedByMouseUpPosition != null)
                selectedNodes = ((TreeViewMS)this._treeNodeSelectedByMouseUpPosition.TreeView).SelectedNodes;
            else
                selectedNodes = this.treeFolder.SelectedNodes;
            try
            {
                this.Delete(selectedNodes);
            }
            catch (UnauthorizedAccessException)
            {
                this._parentWindow.MessageBoxShow("Access Denied!", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
		}

        #endregion

        #region Events
        
        /// <summary>
        /// Only the Delete key acts. It always uses treeFolder's selection and ignores any
        /// right-clicked node.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void treeFolder_KeyDown(object sender, KeyEventArgs e)
		{
			Keys keyCode = e.KeyCode;
			if(keyCode != Keys.Delete)
				return;
            try
            {
                this.Delete(this.treeFolder.SelectedNodes);
            }
            catch (UnauthorizedAccessException)
            {
                this._parentWindow.MessageBoxShow("Access Denied!", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
		}

        /// <summary>
        /// Rebuilds a directory listing. When exactly one node matches the trimmed path, that node
        /// is reset and its children reloaded. If the match is the first root, or there is no
        /// single match, the listing is loaded at top level and TreeFolderLoadedEvent is raised
        /// with the first root.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _parentWindow_DirectoryResponse(object source, List<DirectoryRequest> args)
        {
            foreach (DirectoryRequest directory in args)
            {
                if (this.IsInProcessIDs(directory.ID, true))
                {
                    TreeNode[] tns = this.treeFolder.Nodes.Find(directory.Path.Trim(), true);
                    if (tns.Length == 1)
                        this.RemoveNodeProcessID(ref tns[0], directory.ID);
                    if (directory.Result == ResultType.Success)
                    {
                        this.UpdateStatus("Building Tree Nodes...");
                        this.SetLoadingImageVisible(true);
                        DirectoryInfo dri = new DirectoryInfo(directory.Path);                        
                        if (tns.Length == 1)
                        {
                            this.SetTreeViewNodeProperties(this.treeFolder, tns[0], directory.Path, new NodeProperty(NodeStatusType.Clear));
                            this.ClearTreeViewNodes(tns[0]);
                            // Comparing with Nodes[0] is safe here because a single match means
                            // the tree is not empty.
                            if (tns[0] != this.treeFolder.Nodes[0])
                            {
                                this.LoadTreeLocal(new List<DirectoryRequest> { directory }, tns[0]);
                            }
                            else
                            {
                                this.LoadTreeLocal(new List<DirectoryRequest> { directory }, null);
                                System.Windows.Forms.TreeNodeCollection nodes = this.GetTreeViewNodes(this.treeFolder);
                                if (nodes != null && nodes.Count > 0 && this.TreeFolderLoadedEvent != null)
                                    this.TreeFolderLoadedEvent(nodes[0]);
                            }
                        }
                        else
                        {
                            // Without a single match the whole tree is cleared and the listing
                            // becomes the new top level.
                            this.ClearTreeViewNodes(null);
                            this.LoadTreeLocal(new List<DirectoryRequest> { directory }, null);
                            System.Windows.Forms.TreeNodeCollection nodes = this.GetTreeViewNodes(this.treeFolder);
                            if (nodes != null && nodes.Count > 0 && this.TreeFolderLoadedEvent != null)
                                this.TreeFolderLoadedEvent(nodes[0]);
                        }
                        // The loading image and status text are reset only on the success path,
                        // after the tree has been rebuilt.
                        this.SetLoadingImageVisible(false);
                        this.UpdateStatus(string.Empty);
                        if (this.GetTreeViewControlNodesCount(this.treeFolder) > 0)
                            this.ExpandTreeViewNode(this.treeFolder, null, true);
                    }
                    else
                    {
						if(tns.Length == 1)
							this.SetTreeViewNodeProperties(this.treeFolder, tns[0], directory.Path, new NodeProperty(NodeStatusType.Failed));
                    }
                    this._parentWindow.UpdateQueueItem(directory.ID, directory.Result, directory.Response, directory.LicenseState);
                }
            }
        }
        
        /// <summary>
        /// Part zero is not forwarded; only later parts update the queue item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void _parentWindow_MultipartReceived(object source, MultipartArgs args)
		{
            if (args.PartNumber > 0)
                this._parentWindow.UpdateQueueItem(args);
		}
		
		/// <summary>
		/// The first successful response with a registered ID replaces the whole tree with the
		/// returned drives. The return then skips that response's queue update and any later
		/// entries in args. Failed responses only update the queue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void _parentWindow_DriveResponse(Object source, List<DriveRequest> args)
		{
            foreach (DriveRequest drive in args)
            {
                if (this.IsInProcessIDs(drive.ID, true))
                {
                    if (drive.Result == ResultType.Success)
                    {
                        this.treeFolder.Nodes.Clear();
                        this.LoadTree(drive.Drives);
                        return;
                    }
                    this._parentWindow.UpdateQueueItem(drive.ID, drive.Result, drive.Response, drive.LicenseState);
                }
            }
        }
		
		#endregion
    }
}
