/*
 * Handles the toolbar buttons, path combo box and context-menu commands of a directory tree that
 * shows either the local disk or the remote side, picked by DirectoryControl. Local commands read
 * the disk at once through LoadTreeLocal, while remote commands send a directory or find request
 * through _parentWindow with a fresh process ID from GetProcessGuid, and the tree is filled later
 * when the reply comes back. Most menu handlers act on _treeNodeSelectedByMouseUpPosition, the
 * node under the last mouse-up, and several fall back to the first root node when it is null. Each
 * node's Name holds its path and is the key for lookups, while its Text and FullPath can carry
 * size and status tags that CleanTreeNodeFullPath strips before a path is shown or sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using com.torratia.common.controls;
using com.torratia.emaillibrary;
using com.torratia.filetransfer;
using com.torratia.filetransfer.custom.requestobjects;
using com.torratia.eftp.client.windows;
using com.torratia.filetransfer.requestobjects;
using com.torratia.logginghandler;

namespace com.torratia.eftp.client.controls
{
    public partial class Directories : UserControl
    {
        #region Events

        /// <summary>
        /// Makes the right-clicked node the new root of the tree. Its Name, the node's path, is
        /// written to cboPath, and the tree is rebuilt from there: local paths are loaded at once,
        /// and remote paths are requested from the server. Nothing happens when no node was under
        /// the mouse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void startRootFromHereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_treeNodeSelectedByMouseUpPosition != null)
            {
                TreeNode treeNodeSelectedByMouse = _treeNodeSelectedByMouseUpPosition;
                // The path box is updated even when the node turns out to be a file and the
                // warning below is shown instead.
                cboPath.Text = treeNodeSelectedByMouse.Name;

                if (GetNodeFileDirectoryType(treeNodeSelectedByMouse) == FileDirectoryType.Directory)
                {
                    if (DirectoryControl == FileTransferWindow.DirectoryControlType.Local)
                    {
                        try
                        {
                            // The tree is cleared first so that LoadTreeLocal builds a new root
                            // rather than adding to the old tree; if access is denied, the tree
                            // stays empty.
                            treeFolder.Nodes.Clear();
                            LoadTreeLocal(cboPath.Text);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            _parentWindow.MessageBoxShow("Access Denied!", "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }

                    }
                    else
                    {
                        // For the remote side the tree stays empty until the reply to this request
                        // arrives; the checkbox decides whether the full folder structure is asked
                        // for.
                        treeFolder.Nodes.Clear();

                        string ProcessID = GetProcessGuid(true);
                        _parentWindow.SendDirectoryRequest(cboPath.Text, ProcessID, _parentWindow.IncludeSizesEnabled, cbAlwaysRetrieveFullFolderStructure.Checked);
                    }
                }
                else
                {
                    _parentWindow.MessageBoxShow("Please select a directory", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Jumps the remote view to the "HOME" directory. A host and an email account must both be
        /// chosen in the saved settings, or a warning is shown and nothing is sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmdHome_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.LastRecipientEmailAddress.Length == 0)
            {
                _parentWindow.MessageBoxShow("Please select a Host.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (Properties.Settings.Default.LastUsedEmailAccount == -1)
            {
                _parentWindow.MessageBoxShow("Please select an email account to use.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            treeFolder.Nodes.Clear();

            ControlHelper.SelectComboBoxItem(cboPath, "HOME");

            // Every queued file get or put is marked Failed and its process ID is dropped from
            // _processIDs, so replies to those requests are no longer matched to this control
            // before the new listing is asked for.
            List<QueueListItem> queueListItems = _parentWindow.GetQueueListItems(com.torratia.filetransfer.custom.requestobjects.RequestObjectTypeEnum.FileRequest, com.torratia.filetransfer.custom.requestobjects.RequestObjectTypeEnum.FilePutRequest);
            foreach (QueueListItem queueListItem in queueListItems)
            {
                _parentWindow.UpdateQueueItem(queueListItem.ProcessID, ResultType.Failed, "Canceled due to another request", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                _processIDs.Remove(queueListItem.ProcessID);
            }
            
            string processID = GetProcessGuid(true);
            _parentWindow.SendDirectoryRequest("HOME", processID, _parentWindow.IncludeSizesEnabled, cbAlwaysRetrieveFullFolderStructure.Checked);
        }


        /// <summary>
        /// Handle the name change the combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cboPath_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (cboPath.Text.Trim().Length == 0)
                return;

            if (cboPath.SelectedItem != null)
            {
                // An item picked from the list carries its own value, which can differ from the
                // text shown in the box.
                ComboBoxItem comboBoxItem = (ComboBoxItem)cboPath.SelectedItem;
                // The value is the special folder's name (or "HOME"), which PerformDirectoryChange resolves.
                PerformDirectoryChange(comboBoxItem.ItemValue.ToString());
            }
            else
            {
                // Text typed by hand is only acted on when SystemIOHelper.IsDirectoryValid accepts
                // it; the error message it returns is not used here.
                if (cboPath.Text.Trim().Length == 0)
                    return;

                string errorMessage = "";
                if (SystemIOHelper.IsDirectoryValid(cboPath.Text, out errorMessage))
                    PerformDirectoryChange(cboPath.Text);
            }
        }

        /// <summary>
        /// Lets the user pick a local folder. The dialog is rooted at My Computer and opens on the
        /// current path, or on the Personal folder when the box is empty. Cancelling changes
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmdLocalBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            folderBrowser.ShowNewFolderButton = true;
            folderBrowser.Description = "Select Directory";
            folderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;

            if (cboPath.Text.Length > 0)
                folderBrowser.SelectedPath = cboPath.Text;
            else
                folderBrowser.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (folderBrowser.ShowDialog(this) == DialogResult.OK)
            {
                cboPath.Text = folderBrowser.SelectedPath;
                PerformDirectoryChange(cboPath.Text);
            }            
        }

        /// <summary>
        /// Passes a status text to whoever has subscribed to StatusMessageEvent; with no
        /// subscribers the message is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void UpdateStatus(string message)
        {
            if (StatusMessageEvent != null)
                StatusMessageEvent(this, message);
        }

        #endregion

        #region Menu Events

        /// <summary>
        /// ExpandAll only opens nodes that are already in the tree. It requests nothing new, which
        /// is why the menu shows this item only once the root's full structure has been received.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void expandAllSubdirectoriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_treeNodeSelectedByMouseUpPosition != null)
            {                
                TreeNode treeNodeSelectedByMouse = _treeNodeSelectedByMouseUpPosition;                             
                treeNodeSelectedByMouse.ExpandAll();
            }
        }

        /// <summary>
        /// Expands or refreshes one directory, depending on the mode label set by
        /// UpdateExpandOrRefreshMode. File nodes are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void expandDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode treeNodeSelectedByMouse;
            // With no node under the mouse, the first root node is used. An empty tree
            // leaves nothing to expand, so the click does nothing.
            if (_treeNodeSelectedByMouseUpPosition != null)
                treeNodeSelectedByMouse = _treeNodeSelectedByMouseUpPosition;
            else if (treeFolder.Nodes.Count > 0)
                treeNodeSelectedByMouse = treeFolder.Nodes[0];
            else
                return;

            string Folder = treeNodeSelectedByMouse.Name;

            if (GetNodeFileDirectoryType(treeNodeSelectedByMouse) == FileDirectoryType.File) return;

            switch (DirectoryControl)
            {
                // A drive-level path (DirectoryInfo.Parent is null, e.g. "C:\") or the first root
                // node makes the reply build a new tree, so the old tree is cleared and the path
                // box shows the folder being loaded.
                case FileTransferWindow.DirectoryControlType.Remote:
                    //If this is the rootnode we need to send a request to create a new rootnode
                    if (new DirectoryInfo(Folder).Parent == null || treeNodeSelectedByMouse == treeFolder.Nodes[0])
                    {
                        treeFolder.Nodes.Clear();
                        cboPath.Text = Folder;                        
                    }

                    // The node records the request's process ID and a Pending status, so the reply
                    // can find the node and update its tag; the request always asks for the full
                    // structure.
                    string ProcessID = GetProcessGuid(true);
                    SetNodeProcessID(ref treeNodeSelectedByMouse, ProcessID);
                    SetNodeStatusProperty(treeNodeSelectedByMouse, ProcessID, new NodeProperty(NodeStatusType.Pending));
                    _parentWindow.SendDirectoryRequest(Folder, ProcessID, _parentWindow.IncludeSizesEnabled, true);
                    break;
                case FileTransferWindow.DirectoryControlType.Local:

                    string directoryPath = treeNodeSelectedByMouse.Name;
                    try
                    {
                        // A drive-level folder is reloaded as a new root, and any other folder
                        // only has its children cleared and loaded again under the same node.
                        if (new DirectoryInfo(directoryPath).Parent == null)
                        {
                            treeFolder.Nodes.Clear();
                            cboPath.Text = directoryPath;
                            LoadTreeLocal(directoryPath, true, null, true);
                        }
                        else
                        {
                            treeNodeSelectedByMouse.Nodes.Clear();
                            LoadTreeLocal(directoryPath, false, null, true);
                        }
                    }
                    catch (UnauthorizedAccessException)
                    {
                        _parentWindow.MessageBoxShow("Access Denied!", "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    break;
            }
        }

        /// <summary>
        /// Stores the "always retrieve full folder structure" choice in the Local or Remote setting
        /// of this control. The warning for that side is shown once, only when the box is checked
        /// by the user and not during initialLoad, and its setting is then switched off so it is
        /// not shown again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbAlwaysRetrieveFullFolderStructure_CheckedChanged(object sender, EventArgs e)
        {
            if (DirectoryControl == FileTransferWindow.DirectoryControlType.Local)
            {
                if (!initialLoad && Properties.Settings.Default.WarningFullFolderStructureLocal && cbAlwaysRetrieveFullFolderStructure.Checked)
                {
                    _parentWindow.MessageBoxShow(Properties.Resources.WarningFullFolderStructureLocalText, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Properties.Settings.Default.WarningFullFolderStructureLocal = false;
                }
                Properties.Settings.Default.RetrieveFullFolderStructureLocal = cbAlwaysRetrieveFullFolderStructure.Checked;
            }
            else
            {
                if (!initialLoad && Properties.Settings.Default.WarningFullFolderStructureRemote && cbAlwaysRetrieveFullFolderStructure.Checked)
                {
                    _parentWindow.MessageBoxShow(Properties.Resources.WarningFullFolderStructureRemoteText, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Properties.Settings.Default.WarningFullFolderStructureRemote = false;
                }
                Properties.Settings.Default.RetrieveFullFolderStructureRemote = cbAlwaysRetrieveFullFolderStructure.Checked;
            }

            // The menu label depends on this setting through ExpandOrRefreshMode, so it is
            // refreshed after every change.
            UpdateExpandOrRefreshMode();

            // A refresh is only offered when the box was just checked, a path is present and the
            // initial load is over; answering No leaves the current tree as it is.
            if (!initialLoad && cbAlwaysRetrieveFullFolderStructure.Checked && cboPath.Text.Length > 0 && _parentWindow.MessageBoxShow("Do you want to refresh now?", "Refresh to show full structure", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                ReloadPathBox();
        }

        /// <summary>
        /// Relabels the expand menu item to match ExpandOrRefreshMode; the click handler itself
        /// does the same work in both modes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateExpandOrRefreshMode()
        {
            if (ExpandOrRefreshMode == ExpandOrRefreshModeType.Expand)
            {
                expandDirectoryToolStripMenuItem.Text = "Expand Directories";
            }
            else
            {
                expandDirectoryToolStripMenuItem.Text = "Refresh Directory";
            }
        }

        /// <summary>
        /// Opens the search dialog from the node under the mouse, or from the first root when there
        /// is none. An empty tree starts with an empty path and with the full structure marked as
        /// not received.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string startingDirectory = "";
            bool fullPathReceived = false;
            if (treeFolder.Nodes.Count > 0)
            {
                TreeNode treeNodeSelectedByMouse = treeFolder.Nodes[0];
                if (_treeNodeSelectedByMouseUpPosition != null)
                    treeNodeSelectedByMouse = _treeNodeSelectedByMouseUpPosition;
                else
                    treeNodeSelectedByMouse = treeFolder.Nodes[0];

                startingDirectory = treeNodeSelectedByMouse.Name;
                fullPathReceived = GetNodeFullPathReceived(treeNodeSelectedByMouse);
            }

            StartSearch(startingDirectory, fullPathReceived);
        }

        /// <summary>
        /// Walks the subtree depth first and adds each node whose last path segment contains
        /// searchKey, ignoring case, with a parent added before its children. For example, the key
        /// "rep" matches a node whose FullPath ends in "Report.txt". The count returned is the size
        /// of the whole list, including nodes added before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int FindNodes(ref List<TreeNode> treeNodes, string searchKey, TreeNode startingNode, bool includeSubNodes)
        {            
            string nodeText = new FileInfo(startingNode.FullPath).Name.ToLower();

            if (nodeText.Contains(searchKey.ToLower()))
                treeNodes.Add(startingNode);

            foreach (TreeNode tn in startingNode.Nodes)            
                FindNodes(ref treeNodes, searchKey, tn, includeSubNodes);            

            return treeNodes.Count;
        }

        /// <summary>
        /// Asks the user for a name and a folder, then finds matches either in the loaded tree or
        /// through the server. When the user picks a result, the tree is moved to show it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartSearch(string startingDirectory, bool fullPathReceived)
        {
            Search searchDialog = new Search();
            searchDialog.LookInPath = CleanTreeNodeFullPath(startingDirectory);

            if (searchDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The name is wrapped in wildcards, so "abc" becomes "*abc*" for the server, while
                // the local search strips the stars again and does a plain substring match.
                string searchFile = string.Format("*{0}*", searchDialog.SearchFileName);
                startingDirectory = searchDialog.LookInPath;

                FileFindRequest findRequest = new FileFindRequest(searchFile);

                List<TreeNode> nodesToSearchIn = new List<TreeNode>();

                // The lookup is by node Name (the path key) and searches all levels, so only a
                // single exact match counts as a folder that is already loaded.
                TreeNode[] nodesFound = treeFolder.Nodes.Find(startingDirectory, true);

                // On the server's side a folder whose full structure is not loaded is searched by
                // the server; the reply comes back through _parentWindow_FileFindRequestResponse.
                if (DirectoryControl == FileTransferWindow.DirectoryControlType.Remote && (nodesFound.Length != 1 || !GetNodeFullPathReceived(nodesFound[0])))
                {
                    _parentWindow.SendFileFindRequest(searchFile, startingDirectory, GetProcessGuid(true));
                    return;
                }

                if (nodesFound.Length == 1)
                {
                    FindNodes(ref nodesToSearchIn, searchFile.Replace("*", ""), nodesFound[0], true);
                    
                    if (nodesToSearchIn.Count == 0)
                    {
                        // The wording of the "not found" message depends on fullPathReceived,
                        // because an incomplete structure can hide files that do exist.
                        if (fullPathReceived)
                            _parentWindow.MessageBoxShow(string.Format("'{0}' was not found in '{1}' or subdirectories", findRequest.Name.Replace("*", ""), startingDirectory), "File not found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else
                            _parentWindow.MessageBoxShow(string.Format("'{0}' was not found in '{1}' or subdirectories.\r\n\r\nThe full folder structure for '{1}' is not currently loaded.", findRequest.Name.Replace("*", ""), startingDirectory), "File not found", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return;
                    }


                    foreach (TreeNode tn in nodesToSearchIn)
                    {
                        FileDirectoryType type = GetNodeFileDirectoryType(tn);

                        // For a file, the result points at its parent folder so that folder can be
                        // opened; for a directory, the result points at the directory itself.
                        if (type == FileDirectoryType.File)
                        {
                            FileFindRequest.SearchObject searchObject = new FileFindRequest.SearchObject(CleanTreeNodeFullPath(new FileInfo(tn.Name).Name), CleanTreeNodeFullPath(tn.Parent.Name), tn.Parent.FullPath);
                            findRequest.Directories.Add(searchObject);
                        }
                        else
                        {
                            FileFindRequest.SearchObject searchObject = new FileFindRequest.SearchObject(CleanTreeNodeFullPath(new DirectoryInfo(tn.Name).Name), CleanTreeNodeFullPath(tn.Name), tn.FullPath);
                            findRequest.Directories.Add(searchObject);
                        }
                    }

                    SearchResults resultsDialog = new SearchResults();
                    resultsDialog.LoadData(findRequest.Directories);
                    if (resultsDialog.ShowDialog() == DialogResult.OK)
                    {
                        string path = resultsDialog.SelectedDirectory;

                        if (treeFolder.Nodes.Count > 0)
                        {
                            // The chosen folder is opened in the tree when it is already loaded,
                            // and the found file is selected if it is there. A folder that is not
                            // in the tree is loaded through PerformDirectoryChange.
                            TreeNode startingNode = FindNodeByName(path, treeFolder.Nodes[0], true);
                            if (startingNode != null)
                            {
                                ExpandTreeViewNode(treeFolder, startingNode, true);

                                TreeNode findNode = FindNodeByText(resultsDialog.SelectedFile, startingNode);
                                if (findNode != null)
                                    SetSelectTreeNode(treeFolder, findNode);
                                else
                                {
                                    SetSelectTreeNode(treeFolder, startingNode);                                   
                                }
                            }
                            else
                                PerformDirectoryChange(path);
                            
                        }
                        else
                        {
                            PerformDirectoryChange(path);
                        }
                    }
                }
                else
                {
                    // A local folder that is not in the tree is not searched; the view simply
                    // moves to it.
                    PerformDirectoryChange(startingDirectory);
                }
            }
        }

        /// <summary>
        /// Sets which context-menu items are available just before the menu opens. With an empty
        /// tree, only expanding stays enabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void remoteContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (treeFolder.Nodes.Count == 0)
            {
                toolStripMenuItemCreateDirectory.Enabled = false;
                expandDirectoryToolStripMenuItem.Enabled = true;
                toolStripMenuItemDelete.Enabled = false;
                toolStripMenuItemRename.Enabled = false;
                startRootFromHereToolStripMenuItem.Enabled = false;
                resetToolStripMenuItem.Enabled = false;
                openContainingFolderToolStripMenuItem.Enabled = false;
                expandAllSubdirectoriesToolStripMenuItem.Visible = false;
                toolStripSeparator3.Visible = false;
            }
            else
            {
                toolStripMenuItemCreateDirectory.Enabled = true;
                expandDirectoryToolStripMenuItem.Enabled = true;
                toolStripMenuItemDelete.Enabled = true;
                toolStripMenuItemRename.Enabled = true;
                startRootFromHereToolStripMenuItem.Enabled = true;
                resetToolStripMenuItem.Enabled = true;

                // Opening a containing folder only makes sense for local paths, so it is only
                // turned on here when DirectoryControl is Local.
                if (DirectoryControl == FileTransferWindow.DirectoryControlType.Local)
                    openContainingFolderToolStripMenuItem.Enabled = true;

                //If the full structure of the root has not been received, don't allow expanding all subdirectories.
                if (!GetNodeFullPathReceived(treeFolder.Nodes[0]))
                {
                    expandAllSubdirectoriesToolStripMenuItem.Visible = false;
                    toolStripSeparator3.Visible = false;
                }
                else
                {
                    expandAllSubdirectoriesToolStripMenuItem.Visible = true;                    
                    toolStripSeparator3.Visible = true;
                }

            }
        }

        /// <summary>
        /// Opens the chosen node's folder in the Windows shell. The path goes through
        /// GetShortPathName into a 255-character buffer before Process.Start, and any exception is
        /// reported as a warning that names the path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void openContainingFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string directory = "";

            if (treeFolder.Nodes.Count > 0)
            {
                TreeNode treeNodeSelectedByMouse = treeFolder.Nodes[0];
                if (_treeNodeSelectedByMouseUpPosition != null)
                    treeNodeSelectedByMouse = _treeNodeSelectedByMouseUpPosition;
                else
                    treeNodeSelectedByMouse = treeFolder.Nodes[0];

                directory = treeNodeSelectedByMouse.Name;

                try
                {
                    StringBuilder shortPath = new StringBuilder(255);
                    Win32Helper.GetShortPathName(directory, shortPath, shortPath.Capacity);
                    Process.Start(shortPath.ToString());
                }
                catch (Exception)
                {
                    _parentWindow.MessageBoxShow(string.Format("Error trying to open containing folder for '{0}'", directory), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Removes the size and status tags that node text can carry. With sizes shown, a bracket
        /// that holds "Mb", "Kb" or "Gb" is cut out and the call repeats for further brackets:
        /// "Docs [1.2 Mb]" has "[" at 5 and "]" at 12, so 8 characters go and the trimmed result is
        /// "Docs". Then the "(Failed)", "(Canceled)" and "(Pending)" tags are removed, and only the
        /// Failed one takes its leading space with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CleanTreeNodeFullPath(string fullPath)
        {
            string cleanedText = fullPath;
            try
            {
                if (chkIncludeSize.Checked)
                {
                    int startPosition = fullPath.IndexOf("[");
                    if (startPosition > -1)
                    {
                        // Only the first "]" is looked for. If it comes before the "[", the length
                        // is negative, Substring throws, and the empty catch returns the text as
                        // it was before that step.
                        int endPosition = fullPath.IndexOf("]");
                        int length = endPosition - startPosition + 1;
                        string sizeInfo = fullPath.Substring(startPosition, length);

                        if (sizeInfo.IndexOf("Mb") > -1 || sizeInfo.IndexOf("Kb") > -1 || sizeInfo.IndexOf("Gb") > -1)
                        {
                            cleanedText = fullPath.Remove(startPosition, length).Trim();
                            cleanedText = CleanTreeNodeFullPath(cleanedText);
                        }
                    }
                }

                cleanedText = cleanedText.Replace(" (" + NodeStatusType.Failed.ToString() + ")", "");
                cleanedText = cleanedText.Replace("(" + NodeStatusType.Canceled.ToString() + ")", "");
                cleanedText = cleanedText.Replace("(" + NodeStatusType.Pending.ToString() + ")", "");
            }
            catch { }

            return cleanedText;
        }

        /// <summary>
        /// Starts a search from the toolbar. The folder is the first root's FullPath when the tree
        /// has nodes, otherwise the typed path if it is a valid directory, otherwise "HOME".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmdSearch_Click(object sender, EventArgs e)
        {
            string errorMessage = "";
            string startingDirectory = "HOME";
            bool fullPathReceived = false ;

            if (treeFolder.Nodes.Count > 0)
            {
                TreeNode tn = treeFolder.Nodes[0];
                fullPathReceived = GetNodeFullPathReceived(tn);
                startingDirectory = tn.FullPath;
            }
            else if (SystemIOHelper.IsDirectoryValid(cboPath.Text, out errorMessage))
            {
                startingDirectory = cboPath.Text;
            }

            StartSearch(startingDirectory, fullPathReceived);
        }

        /// <summary>
        /// Copy and cut store the selected nodes, the mode and this control's side on the parent
        /// window's shared clipboard object, so a later paste can tell which side the nodes came
        /// from.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _parentWindow.NodeClipboardObject.SetNodes(treeFolder.SelectedNodes);
            _parentWindow.NodeClipboardObject.CopyCutType = NodeClipboard.CopyCutTypeEnum.Copy;
            _parentWindow.NodeClipboardObject.SourceDirectoryType = this.DirectoryControl;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _parentWindow.NodeClipboardObject.SetNodes(treeFolder.SelectedNodes);
            _parentWindow.NodeClipboardObject.CopyCutType = NodeClipboard.CopyCutTypeEnum.Cut;
            _parentWindow.NodeClipboardObject.SourceDirectoryType = this.DirectoryControl;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // One paste worker is created lazily and reused. While a paste is still running, a
            // new worker takes the new paste, so RunWorkerAsync is never called on a busy worker.
            if (pasteBackgroundWorker == null || pasteBackgroundWorker.IsBusy)
                pasteBackgroundWorker = CreateNewPasteBackgroundWorker();
            
            pasteBackgroundWorker.RunWorkerAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Directories_MouseDown(object sender, MouseEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeFolder_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Releases the designer-created components only on an explicit Dispose, never from the
        /// finalizer path, before the base control cleans up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion
    }
}
