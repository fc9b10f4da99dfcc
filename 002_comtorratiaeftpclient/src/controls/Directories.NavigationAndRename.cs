/*
 * Handles navigation and renaming in a tree view that shows either local or remote directories
 * inside a file transfer window. Double-clicking opens a local file, copies a remote file into the
 * one selected local folder, or expands a folder, either by loading local folders directly or by
 * sending a directory request tagged with a process ID. Entering a path in the path box, or
 * pressing refresh, validates the path and then calls PerformDirectoryChange, which a
 * DirectoryChangeInPlay flag keeps from running twice at once. Renames start from the context
 * menu; a local item is moved at once, while a remote rename marks the node pending and sends a
 * request whose response is matched back by process ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using com.torratia.emaillistener;
using com.torratia.filetransfer;
using com.torratia.logginghandler;

using Categories = com.torratia.logginghandler.Categories;
using Logger = Microsoft.Practices.EnterpriseLibrary.Logging.Logger;
using com.torratia.eftp.client.windows;

namespace com.torratia.eftp.client.controls
{
    public partial class Directories : UserControl
    {
        /// <summary>
        /// A node's Name holds its full path and its Text holds the displayed name, so paths are
        /// always read from Name.
        /// </summary>
        private void treeFolder_DoubleClick(object sender, EventArgs e)
        {
            TreeNode tn = treeFolder.SelectedNode;
            if (tn == null) return;
            if (GetNodeFileDirectoryType(tn) == FileDirectoryType.File)
            {
                try
                {
                    if (DirectoryControl == FileTransferWindow.DirectoryControlType.Local)
                    {
                        // On the local side, the file is handed to the shell, which opens it with
                        // its associated program.
                        Process.Start(tn.Name);
                    }
                    else
                    {
                        // A remote file is copied into the local tree's selection, which must be
                        // exactly one node; zero or several selected nodes give the "Local path
                        // unknown" message instead.
                        ArrayList nodes = _parentWindow.GetTreeViewSelectedNodes(FileTransferWindow.DirectoryControlType.Local);
                        if (nodes.Count == 1)
                        {
                            TreeNode localNode = (TreeNode)nodes[0];
                            // FileInfo is used here only to take the last path segment of each
                            // path for the confirmation text.
                            string strmsg = string.Format("Are you sure you want to copy '{0}' to '{1}' on your machine?\r", new FileInfo(tn.Name).Name, new FileInfo(localNode.Name).Name);
                            DialogResult result = _parentWindow.MessageBoxShow(strmsg, "Confirm Copy", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.No) return;

                            // The ID is registered with the parent under the Local control type,
                            // because the local node receives the file and must later be matched
                            // to the response.
                            string strProcessID = GetProcessGuid(false);
                            _parentWindow.AddProcessID(FileTransferWindow.DirectoryControlType.Local, strProcessID);

                            // The local node is marked pending with the same ID that goes into the
                            // get request, so the response can find this node again.
                            SetNodeProcessID(ref localNode, strProcessID);
                            SetNodeStatusProperty(localNode, strProcessID, new NodeProperty(NodeStatusType.Pending));
                            _parentWindow.SendFileGetRequest(tn.Name, localNode.Name, FileDirectoryType.File, _parentWindow.SelectedMaximumAttachmentSize, strProcessID, _parentWindow.IncludeSizesEnabled);
                        }
                        else _parentWindow.MessageBoxShow("Unable to determine the local folder for placing remote file.", "Local path unknown", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
                catch (Exception ex)
                {
                    // Any exception from opening the file or sending the request is shown to the
                    // user rather than rethrown.
                    _parentWindow.MessageBoxShow(String.Format("{0}", ex.Message), "Error Opening File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                // With full folder structure retrieval on, remote double-clicks do nothing here;
                // only local folders are expanded.
                if (cbAlwaysRetrieveFullFolderStructure.Checked)
                {
                    if (DirectoryControl != FileTransferWindow.DirectoryControlType.Local)
                    {
                        return;
                    }

                    // Only directory and drive node types go on to loading; any other type returns
                    // without a change.
                    switch (GetNodeFileDirectoryType(tn))
                    {
                        case FileDirectoryType.Directory:
                        case FileDirectoryType.Fixed:
                        case FileDirectoryType.Removable:
                        case FileDirectoryType.Network:
                        case FileDirectoryType.CDRom:
                            break;
                        default:
                            return;
                    }

                    string path = tn.Name;
                    try
                    {

                        // A null Parent means a root such as "C:\", so the whole tree is replaced
                        // with that root and the path box updated; any other folder only has its
                        // own children reloaded under it.
                        if (new DirectoryInfo(path).Parent == null)
                        {
                            treeFolder.Nodes.Clear();
                            cboPath.Text = path;
                            LoadTreeLocal(path, true, null, false);
                        }
                        else
                        {
                            tn.Nodes.Clear();
                            LoadTreeLocal(path, false, null, false);
                        }
                    }
                    catch (UnauthorizedAccessException ex) { _parentWindow.MessageBoxShow("Access Denied!", "Location is not available", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
                }
                else
                {
                    switch (DirectoryControl)
                    {
                        case FileTransferWindow.DirectoryControlType.Remote:
                            String dirName = tn.Name.ToString();
                            // For a root path or the first top-level node, the tree is cleared and
                            // the path box set before the request is sent, so the response
                            // rebuilds the tree from this folder.
                            if (new DirectoryInfo(dirName).Parent == null || tn == treeFolder.Nodes[0])
                            {
                                treeFolder.Nodes.Clear();
                                this.cboPath.Text = dirName;
                            }
                            // The node is marked pending before the request goes out; the
                            // directory response matches it by this process ID.
                            string processID = GetProcessGuid(true);
                            SetNodeProcessID(ref tn, processID);
                            SetNodeStatusProperty(tn, processID, new NodeProperty(NodeStatusType.Pending));
                            _parentWindow.SendDirectoryRequest(dirName, processID, _parentWindow.IncludeSizesEnabled, cbAlwaysRetrieveFullFolderStructure.Checked);
                            break;
                        case FileTransferWindow.DirectoryControlType.Local:
                            String path = tn.Name;
                            try
                            {
                                //Check to see if root node
                                if (new DirectoryInfo(path).Parent == null)
                                {
                                    treeFolder.Nodes.Clear();
                                    cboPath.Text = path;
                                    LoadTreeLocal(path, true, null, false);
                                }
                                else
                                {
                                    tn.Nodes.Clear();
                                    LoadTreeLocal(path, false, null, false);
                                }
                            }
                            catch (UnauthorizedAccessException ex) { _parentWindow.MessageBoxShow("Access Denied!", "Location is not available", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
                            break;
                    }
                }

            }
        }

        private void ReloadPathBox()
        {
            // ReloadPathBox re-validates the text in the path box and reloads it. An empty box does
            // nothing.
            String errorMessage = "";
            if (this.cboPath.Text.Length == 0) return;
            String relPath = this.cboPath.Text;
            // IsDirectoryValid supplies the message shown when the text is not a usable path, and
            // the change is skipped.
            if (!SystemIOHelper.IsDirectoryValid(relPath, out errorMessage))
            {
                _parentWindow.MessageBoxShow(errorMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            PerformDirectoryChange(relPath);
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            ReloadPathBox();
        }

        /// <summary>
        /// Loads the tree for a path: remote paths become a drive or directory request, and local
        /// paths are loaded straight from the file system.
        /// </summary>
        public void PerformDirectoryChange(String directoryPath)
        {
            // A call made while another change is running is ignored rather than queued.
            if (DirectoryChangeInPlay) return;
            DirectoryChangeInPlay = true;
            try
            {
                switch (DirectoryControl)
                {
                    case FileTransferWindow.DirectoryControlType.Remote:
                        ClearTreeViewNodes(null);
                        // Pending file get, file put and directory requests are canceled in the
                        // queue and dropped from _processIDs, so their late responses no longer
                        // match this control.
                        List<QueueListItem> remoteQItems = this._parentWindow.GetQueueListItems(new filetransfer.custom.requestobjects.RequestObjectTypeEnum[] { filetransfer.custom.requestobjects.RequestObjectTypeEnum.FileRequest, filetransfer.custom.requestobjects.RequestObjectTypeEnum.FilePutRequest, filetransfer.custom.requestobjects.RequestObjectTypeEnum.DirectoryRequest });
                        foreach (QueueListItem item in remoteQItems)
                        {
                            this._parentWindow.UpdateQueueItem(item.ProcessID, ResultType.Canceled, "Canceled due to another request", Licensing.LicenseStateEnum.FullAccess);
                            this._processIDs.Remove(item.ProcessID);
                        }
                        string processID = GetProcessGuid(true);
                        Environment.SpecialFolder specialPath = Environment.SpecialFolder.Personal;
                        // A path that converts to the My Computer special folder asks the remote
                        // side for its drive list instead of a directory listing.
                        if (WindowsHelper.ConvertToSpecialFolder(directoryPath, out specialPath) && specialPath == Environment.SpecialFolder.MyComputer) _parentWindow.SendDriveRequest(processID);
                        else
                            this._parentWindow.SendDirectoryRequest(directoryPath, processID, _parentWindow.IncludeSizesEnabled, cbAlwaysRetrieveFullFolderStructure.Checked);
                        break;
                    case FileTransferWindow.DirectoryControlType.Local:
                        // An empty local path shows the machine's drives as the top level.
                        if (directoryPath.Length == 0)
                        {
                            DriveInfo[] rootFolders = DriveInfo.GetDrives();
                            ClearTreeViewNodes(null);
                            LoadTree(rootFolders);
                        }
                        else
                        {
                            Environment.SpecialFolder specialFolder = Environment.SpecialFolder.Personal; ;
                            // A special folder name is turned into its real path. GetFolderPath
                            // returns an empty string for folders with no file system path, such
                            // as My Computer, which leads to the drive list below.
                            if (WindowsHelper.ConvertToSpecialFolder(directoryPath, out specialFolder)) directoryPath = Environment.GetFolderPath(specialFolder);
                            if (directoryPath.Length == 0)
                            {
                                DriveInfo[] rootFolders = DriveInfo.GetDrives();
                                errorProvider1.SetError(cboPath, @"");
                                ClearTreeViewNodes(null);
                                LoadTree(rootFolders);
                            }
                            else
                            {
                                // A folder that does not exist marks the path box with an error
                                // and leaves the tree unchanged.
                                if (!(new DirectoryInfo(directoryPath).Exists))
                                {
                                    errorProvider1.SetError(cboPath, "Invalid Directory");
                                    DirectoryChangeInPlay = false;
                                    return;
                                }
                                else errorProvider1.SetError(cboPath, @"");
                                ClearTreeViewNodes(null);
                                this.LoadTreeLocal(directoryPath);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees no message from this method.
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            finally
            {
                // The flag is reset here on every exit, including after an exception.
                DirectoryChangeInPlay = false;  
            }
        }

        private void cboPath_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only the Enter key triggers a change, after the same validation that refresh uses.
        /// </summary>
        private void cboPath_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                String errorMessage = "";
                if (!SystemIOHelper.IsDirectoryValid(cboPath.Text, out errorMessage))
                {
                    _parentWindow.MessageBoxShow(errorMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                PerformDirectoryChange(cboPath.Text);
            }
        }

        /// <summary>
        /// Applies the results of rename requests; each response is matched to a node by the new
        /// full path that was set when the edit was made.
        /// </summary>
        private void _parentWindow_RenameRequestResponse(object source, List<filetransfer.requestobjects.RenameRequest> args)
        {
            foreach (filetransfer.requestobjects.RenameRequest request in args)
            {

                // Only responses whose ID this control recognizes are handled; others are skipped.
                if (IsInProcessIDs(request.ID, true))
                {
                    // The node is searched through the whole tree by the new path, and it is
                    // updated only when exactly one node matches.
                    TreeNode[] nodes = treeFolder.Nodes.Find(request.NewFullPath.Trim(), true);
                    if (nodes.Length == 1) RemoveNodeProcessID(ref nodes[0], request.ID);
                    if (request.Result == ResultType.Success)
                    {
                        if (nodes.Length == 1)
                        {
                            SetTreeViewNodeProperties(treeFolder, nodes[0], request.NewFullPath, new NodeProperty(NodeStatusType.Success));
                        }
                    }
                    else
                    {
                        if (nodes.Length == 1)
                        {
                            // On failure the node's Name and Text go back to the original path and
                            // name, and the node is marked failed.
                            nodes[0].Name = request.OriginalFullPath;
                            SetTreeViewNodeProperties(treeFolder, nodes[0], request.OriginalName, new NodeProperty(NodeStatusType.Failed));
                        }
                        if (_parentWindow.ShowResponseMessageBox) _parentWindow.MessageBoxShow(String.Format(@"Rename failed: {0}", request.Response), "Rename Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    // The queue item is updated whether the rename succeeded or not, and even when
                    // no matching node was found.
                    _parentWindow.UpdateQueueItem(request.ID, request.Result, request.Response, request.LicenseState);
                }
            }
        }

        /// <summary>
        /// Before editing starts, the native edit box text is replaced with the cleaned full name
        /// from CleanTreeNodeFullPath, using TVM_GETEDITCONTROL to get the box and WM_SETTEXT to
        /// set it.
        /// </summary>
        private void treeFolder_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                string partialName = e.Node.Text.ToString();
                string fullName = CleanTreeNodeFullPath(partialName);
                HandleRef treeHandle = new HandleRef(this.treeFolder, this.treeFolder.Handle);
                int hwnd = SendMessage(treeHandle, TVM_GETEDITCONTROL, 0, IntPtr.Zero);
                SendMessage(hwnd, WM_SETTEXT, 0, fullName);
            }
            catch { }
        }

        private void treeFolder_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null label means the user canceled the edit; label editing is turned off again.
            if (e.Label == null)
            {
                treeFolder.LabelEdit = false;
                return;
            }
            string processID = "";
            string oldName = e.Node.Name;
            FileInfo info = new FileInfo(e.Node.Name);
            // A label equal to the current file name is not a rename, so the edit is canceled.
            if (info.Name == e.Label)
            {
                e.CancelEdit = true;
                treeFolder.LabelEdit = false;
                return;
            }
            // The new path is built by replacing the last segment (the old name) of the full path.
            // For example, "C:\a\b.txt" renamed to "c.txt" becomes "C:\a\c.txt".
            string newName = e.Node.Name.EndsWith(info.Name) ? e.Node.Name.Substring(0, e.Node.Name.Length - info.Name.Length) + e.Label : e.Node.Name.Replace(info.Name, e.Label);
            string errorMessage = "";
            // The rebuilt path is checked before any move or request; an invalid path cancels the
            // edit and shows the reason.
            if (!SystemIOHelper.IsDirectoryValid(newName, out errorMessage))
            {
                e.CancelEdit = true;
                _parentWindow.MessageBoxShow(errorMessage, "Invalid Path", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                treeFolder.LabelEdit = false;
                return;
            }
            else
            {
                switch (DirectoryControl)
                {
                    case FileTransferWindow.DirectoryControlType.Remote:
                        // The remote node is renamed at once, before the response arrives; the
                        // response handler reverts it if the rename fails.
                        TreeNode tn = e.Node;
                        tn.Text = e.Label;
                        tn.Name = newName;
                        processID = GetProcessGuid(true);
                        SetNodeProcessID(ref tn, processID);
                        SetNodeStatusProperty(tn, processID, new NodeProperty(NodeStatusType.Pending));
                        // Files and directories use separate rename requests, chosen by the node's
                        // type.
                        if (GetNodeFileDirectoryType(tn) == FileDirectoryType.File) _parentWindow.SendFileRenameRequest(oldName, newName, processID);
                        else _parentWindow.SendDirectoryRenameRequest(oldName, newName, processID);
                        break;
                    case FileTransferWindow.DirectoryControlType.Local:
                        try
                        {
                            // Local items are moved at once, and the node's Name changes only
                            // after the move succeeds; the TreeView applies the new label unless
                            // CancelEdit is set.
                            if (GetNodeFileDirectoryType(e.Node) == FileDirectoryType.File) File.Move(oldName, newName);
                            else Directory.Move(oldName, newName);
                            e.Node.Name = newName;
                        }
                        catch (UnauthorizedAccessException ex) { _parentWindow.MessageBoxShow("Access Denied!", "", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
                        catch (Exception ex)
                        {
                            // processID is still empty on the local path, since local renames send
                            // no request.
                            SetNodeStatusProperty(e.Node, processID, new NodeProperty(NodeStatusType.Failed));
                            _parentWindow.MessageBoxShow(String.Format(@"Rename failed: {0}", ex.Message), "Rename Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            e.CancelEdit = true;
                        }
                        break;
                }
            }
            // Label editing is switched off after each edit, so only the rename menu item can
            // start one.
            treeFolder.LabelEdit = false;
        }

        /// <summary>
        /// Reset drops every process ID stored on the right-clicked node from this control and from
        /// the parent window, then clears the node's status for all IDs.
        /// </summary>
        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_treeNodeSelectedByMouseUpPosition != null)
            {
                TreeNode tn = _treeNodeSelectedByMouseUpPosition;

                string[] processIDs = GetNodeProcessID(tn);
                foreach (string processID in processIDs)
                {
                    IsInProcessIDs(processID, true);
                    _parentWindow.RemoveProcessByProcessID(processID);
                }
                SetNodeStatusProperty(tn, "ALL", new NodeProperty(NodeStatusType.Clear));

            }
        }

        /// <summary>
        /// Renames the right-clicked node, or the first top-level node when none was clicked; label
        /// editing is enabled just for this edit and disabled again in AfterLabelEdit.
        /// </summary>
        private void toolStripMenuItemRename_Click(object sender, EventArgs e)
        {
            TreeNode editNode = null;
            if (_treeNodeSelectedByMouseUpPosition != null) editNode = _treeNodeSelectedByMouseUpPosition;
            else editNode = treeFolder.Nodes[0];
            try
            {
                treeFolder.LabelEdit = true;
                editNode.BeginEdit();
            }
            catch (UnauthorizedAccessException ex) { _parentWindow.MessageBoxShow("Access Denied!", "", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
        }

    }
}
