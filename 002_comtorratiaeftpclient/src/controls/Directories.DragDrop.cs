/*
 * Handles dragging and dropping in the folder tree, plus initial setup, the up-folder button,
 * resizing and size-display toggling. treeFolder_ItemDrag starts a drag with the selected nodes as
 * an ArrayList, and treeFolder_DragOver picks the cursor effect. treeFolder_DragDrop hands the
 * DragEventArgs to a background worker, whose DoWork finds the target directory, asks for
 * confirmation and dispatches by source and target side. LocalToLocal works on the disk and
 * updates the tree itself. The three remote cases send put, get, copy or move requests through the
 * parent window, each under a fresh process GUID that marks the drop node Pending.
 * Directories_Load configures the control differently for the local and the remote tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using com.torratia.common.controls;
using com.torratia.logginghandler;
using com.torratia.eftp.client.windows;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using com.torratia.eftp.client.controls;
using com.torratia.filetransfer;
using com.torratia.filetransfer.custom;

namespace com.torratia.eftp.client.controls
{
    public partial class Directories : UserControl
    {
        #region Drag/Drop
        /// <summary>
        /// Copies or moves each source into the drop directory on the local disk after a Yes/No
        /// prompt, then mirrors the change in the tree. It returns false when the user answers No
        /// or when access is denied partway; items handled before the failure stay copied or moved.
        /// Other exceptions leave this method and reach the catch in treeNodeDragDrop_DoWork.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LocalToLocal(TreeNode dropNode, List<TreeNode> sourceNodes, NodeClipboard.CopyCutTypeEnum copyCutType)
        {
            // A node's Name holds its full path, so the drop directory path comes straight from
            // it.
            string dropFullPath = dropNode.Name;
            string filesSelectedToCopy = "";
            string directoriesSelectedToCopy = "";
            // Builds two carriage-return-separated name lists for the prompt, one for files and
            // one for directories; FileInfo.Name gives the last path segment for directories too,
            // e.g. "C:\data\logs" gives "logs".
            foreach (TreeNode sourceNode in sourceNodes)
                if (GetNodeFileDirectoryType(sourceNode) == FileDirectoryType.File)
                {
                    // The separator is added only before the second and later names, so a single
                    // file gives "a.txt" with no trailing "\r".
                    if (filesSelectedToCopy.Length > 0) filesSelectedToCopy += "\r";
                    filesSelectedToCopy += new FileInfo(sourceNode.Name).Name;
                }
                else
                {
                    if (directoriesSelectedToCopy.Length > 0) directoriesSelectedToCopy += "\r";
                    directoriesSelectedToCopy += new FileInfo(sourceNode.Name).Name;
                }
            // The prompt lists files, then directories, each section only if non-empty; Copy shows
            // "Copy" and every other value shows "Move".
            string message = string.Format("Are you sure you want to {0} the following to '{1}'?\r", copyCutType == NodeClipboard.CopyCutTypeEnum.Copy ? "Copy" : "Move", new FileInfo(dropNode.Name).Name);
            if (filesSelectedToCopy.Length > 0) message += "Files:\r" + filesSelectedToCopy + "\r";
            if (directoriesSelectedToCopy.Length > 0) message += "Directories:\r" + directoriesSelectedToCopy + "\r";
            // Answering No returns before anything touches the disk.
            if (_parentWindow.MessageBoxShow(message, string.Format("Confirm {0}", copyCutType == NodeClipboard.CopyCutTypeEnum.Copy ? "Copy" : "Move"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return false;

            for (int nodeIndex = 0; nodeIndex < sourceNodes.Count; nodeIndex++)
            {
                TreeNode sourceNode = sourceNodes[nodeIndex];
                string sourceFullPath = sourceNode.Name;
                try
                {
                    // Copy mode: the source stays where it is and a new node is added under the
                    // drop node.
                    if (copyCutType == NodeClipboard.CopyCutTypeEnum.Copy)
                    {
                        if (GetNodeFileDirectoryType(sourceNode) == FileDirectoryType.File)
                        {
                            // File.Copy without overwrite throws IOException when the target
                            // exists, and that exception is not caught here. Example: source
                            // "C:\a\b.txt" dropped on "D:\x" is copied to "D:\x\b.txt".
                            File.Copy(sourceFullPath, Path.Combine(dropFullPath, new DirectoryInfo(sourceFullPath).Name));
                            TreeNode newFileTreeNode = new TreeNode(new DirectoryInfo(sourceFullPath).Name);
                            SetNodeFileDirectoryType(ref newFileTreeNode, FileDirectoryType.File);
                            // The new node's Name is the target's full path, matching how every
                            // other node stores its path.
                            newFileTreeNode.Name = Path.Combine(dropFullPath, new DirectoryInfo(sourceFullPath).Name);
                            newFileTreeNode.ImageKey = "file.jpg";
                            AddTreeViewNode(treeFolder, dropNode, newFileTreeNode);
                        }
                        else
                        {
                            // A copied directory needs its whole subtree shown, so the drop
                            // directory is reloaded from disk instead of being built node by node.
                            SystemIOHelper.DirectoryCopy(sourceFullPath, Path.Combine(dropFullPath, new DirectoryInfo(sourceFullPath).Name));
                            TreeNode newDirectoryTreeNode = new TreeNode(new DirectoryInfo(sourceFullPath).Name);

                            LoadTreeLocal(dropNode.Name);
                        }
                    }
                    else
                    {
                        // Move mode: the source node is removed and a node for the new location is
                        // added under the drop node.
                        if (GetNodeFileDirectoryType(sourceNode) == FileDirectoryType.File)
                        {
                            File.Move(sourceFullPath, Path.Combine(dropFullPath, new DirectoryInfo(sourceFullPath).Name));
                            // The old node is removed only after the move call returned, so a move
                            // that throws leaves the tree unchanged.
                            RemoveTreeViewNode(sourceNode);
                            TreeNode newFileTreeNode = new TreeNode(new DirectoryInfo(sourceFullPath).Name);
                            SetNodeFileDirectoryType(ref newFileTreeNode, FileDirectoryType.File);
                            newFileTreeNode.Name = Path.Combine(dropFullPath, new DirectoryInfo(sourceFullPath).Name);
                            newFileTreeNode.ImageKey = "file.jpg";
                            AddTreeViewNode(treeFolder, dropNode, newFileTreeNode);
                        }
                        else
                        {
                            // Directory.Move carries the whole subtree; only the top directory
                            // node is added, marked as a directory with the folder image.
                            Directory.Move(sourceFullPath, Path.Combine(dropFullPath, new DirectoryInfo(sourceFullPath).Name));
                            RemoveTreeViewNode(sourceNode);
                            TreeNode newDirectoryTreeNode = new TreeNode(new DirectoryInfo(sourceFullPath).Name);
                            SetNodeFileDirectoryType(ref newDirectoryTreeNode, FileDirectoryType.Directory);
                            newDirectoryTreeNode.Name = Path.Combine(dropFullPath, new DirectoryInfo(sourceFullPath).Name);
                            newDirectoryTreeNode.ImageKey = "folder.jpg";
                            AddTreeViewNode(treeFolder, dropNode, newDirectoryTreeNode);
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // Access denied stops the loop at this item and reports false, which makes the
                    // caller cancel the worker.
                    _parentWindow.MessageBoxShow("Access Denied!", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Uploads each local source into the remote drop directory. The total size of all sources
        /// is checked once by ConfirmSize before any request goes out. Each source then gets its
        /// own process GUID, recorded on the drop node with a Pending status, and a put request is
        /// sent through the parent window. It returns false only when the size warning is
        /// cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LocalToRemote(TreeNode dropNode, List<TreeNode> sourceNodes)
        {
            string requestGuid = "";

            long transferSize = 0;
            // Sizes are summed over all nodes so the email-count warning covers the whole drop
            // rather than each item.
            foreach (TreeNode sourceNode in sourceNodes) transferSize += GetNodeSize(sourceNode);
            if (!ConfirmSize(transferSize)) return false;

            foreach (TreeNode sourceNode in sourceNodes)
            {
                // A fresh GUID per item keeps each request's status separate on the drop node.
                requestGuid = GetProcessGuid(true);

                string dropFullPath = dropNode.Name;
                string sourceFullPath = sourceNode.Name;

                SetNodeProcessID(ref dropNode, requestGuid);
                SetNodeStatusProperty(dropNode, requestGuid, new NodeProperty(NodeStatusType.Pending));

                FileDirectoryType fileDirectoryType = GetNodeFileDirectoryType(sourceNode);               
                // The source's file or directory type and the parent window's include-sizes
                // setting travel with the request.
                _parentWindow.SendFilePutRequest(sourceFullPath, dropFullPath, fileDirectoryType, requestGuid, _parentWindow.IncludeSizesEnabled);
            }
            return true;
        }
        /// <summary>
        /// Works like LocalToRemote in the other direction. One size check covers all sources, then
        /// each source gets a new GUID, a Pending status on the local drop node and a get request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoteToLocal(TreeNode dropNode, List<TreeNode> sourceNodes)
        {
            string requestGuid = "";

            long transferSize = 0;
            foreach (TreeNode sourceNode in sourceNodes) transferSize += GetNodeSize(sourceNode);
            if (!ConfirmSize(transferSize)) return false;

            foreach (TreeNode sourceNode in sourceNodes)
            {
                requestGuid = "";
                requestGuid = GetProcessGuid(true);

                string dropFullPath = dropNode.Name;
                string sourceFullPath = sourceNode.Name;

                SetNodeProcessID(ref dropNode, requestGuid);
                SetNodeStatusProperty(dropNode, requestGuid, new NodeProperty(NodeStatusType.Pending));

                FileDirectoryType fileDirectoryType = GetNodeFileDirectoryType(sourceNode);
                // Unlike the put request, the get request also carries the parent window's
                // selected maximum attachment size.
                _parentWindow.SendFileGetRequest(sourceFullPath, dropFullPath, fileDirectoryType, _parentWindow.SelectedMaximumAttachmentSize, requestGuid, _parentWindow.IncludeSizesEnabled);
            }
            return true;
        }
        /// <summary>
        /// Copies or moves items within the server. It first asks a Yes/No question listing files
        /// and directories, then sends one copy or move request per source, each under a new GUID
        /// marked Pending on the drop node. No size check is made, and it returns false only when
        /// the user answers No.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoteToRemote(TreeNode dropNode, List<TreeNode> sourceNodes, NodeClipboard.CopyCutTypeEnum copyCutType)
        {
            string requestGuid = "";
            string sourceFilesSelectedToCopy = "";
            string sourceDirectoriesSelectedToCopy = "";

            foreach (TreeNode sourceNode in sourceNodes)
                if (GetNodeFileDirectoryType(sourceNode) == FileDirectoryType.File)
                {
                    if (sourceFilesSelectedToCopy.Length > 0) sourceFilesSelectedToCopy += "\r";
                    sourceFilesSelectedToCopy += new FileInfo(sourceNode.Name).Name;
                }
                else
                {
                    if (sourceDirectoriesSelectedToCopy.Length > 0) sourceDirectoriesSelectedToCopy += "\r";
                    sourceDirectoriesSelectedToCopy += new FileInfo(sourceNode.Name).Name;
                }
            // Same prompt layout as in LocalToLocal: files first, then directories, with Copy or
            // Move taken from copyCutType.
            string message = string.Format("Are you sure you want to {0} the following to '{1}'?\r", copyCutType == NodeClipboard.CopyCutTypeEnum.Copy ? "Copy" : "Move", new FileInfo(dropNode.Name).Name);
            if (sourceFilesSelectedToCopy.Length > 0) message += "Files:\r" + sourceFilesSelectedToCopy + "\r";
            if (sourceDirectoriesSelectedToCopy.Length > 0) message += "Directories:\r" + sourceDirectoriesSelectedToCopy + "\r";
            if (_parentWindow.MessageBoxShow(message, string.Format("Confirm {0}", copyCutType == NodeClipboard.CopyCutTypeEnum.Copy ? "Copy" : "Move"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return false;

            for (int nodeIndex = 0; nodeIndex < sourceNodes.Count; nodeIndex++)
            {
                TreeNode sourceNode = sourceNodes[nodeIndex];
                requestGuid = GetProcessGuid(true);
                string dropFullPath = dropNode.Name;
                string sourceFullPath = sourceNode.Name;

                SetNodeProcessID(ref dropNode, requestGuid);
                SetNodeStatusProperty(dropNode, requestGuid, new NodeProperty(NodeStatusType.Pending));

                FileDirectoryType fileDirectoryType = GetNodeFileDirectoryType(sourceNode);

                // A copy sends the drop directory joined with the source's last segment, e.g.
                // "D:\in\a.txt" onto "D:\out" gives "D:\out\a.txt"; a move sends the drop
                // directory itself.
                if (copyCutType == NodeClipboard.CopyCutTypeEnum.Copy)
                    _parentWindow.SendFileCopyRequest(sourceFullPath, Path.Combine(dropFullPath, new DirectoryInfo(sourceFullPath).Name), fileDirectoryType, requestGuid);
                else
                    _parentWindow.SendFileMoveRequest(sourceFullPath, dropFullPath, fileDirectoryType, requestGuid);
            }
            return true;
        }
        /// <summary>
        /// Runs when the drag-drop worker finishes, whether or not it was cancelled, and sets the
        /// default cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeNodeDragDrop_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Handles a drop on the worker's thread; the DragEventArgs passed to RunWorkerAsync
        /// arrives as the argument. It finds the directory under the drop point. Tree nodes dragged
        /// from a Directories control are confirmed and dispatched by source and target side. Paths
        /// dragged from outside are uploaded to a remote tree or copied straight into a local one.
        /// A failure inside the try marks the drop node Failed and, on a local tree, shows the
        /// message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeNodeDragDrop_DoWork(object sender, DoWorkEventArgs args)
        {
            BackgroundWorker backgroundWorker = (BackgroundWorker)sender;
            DragEventArgs dragParameters = (DragEventArgs)args.Argument;

            List<TreeNode> sourceNodes = null;
            // Nodes dragged inside the application travel as the ArrayList given to DoDragDrop in
            // treeFolder_ItemDrag. A drop from outside has none, so sourceNodes stays null and the
            // file-drop branch runs.
            ArrayList sourceArrayList = (ArrayList)dragParameters.Data.GetData(typeof(ArrayList));
            if (sourceArrayList != null)
            {
                sourceNodes = new List<TreeNode>();
                foreach (TreeNode treeNode in sourceArrayList) sourceNodes.Add(treeNode);
            }

            treeFolder.SelectedNodes.Clear();
            TreeNode dropTreeNode = GetTreeNodeFromXY(treeFolder, dragParameters.X, dragParameters.Y);
            // Dropping on empty space or on a file node gets the same message. CancelAsync only
            // records a cancellation request, and returning right after ends the work.
            if (dropTreeNode == null)
            {
                _parentWindow.MessageBoxShow("Please drop on a directory.", "Unidentified target directory", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                backgroundWorker.CancelAsync();
                return;
            }
            else
                if (GetNodeFileDirectoryType(dropTreeNode) == FileDirectoryType.File)
                {
                    _parentWindow.MessageBoxShow("Please drop on a directory.", "Unidentified target directory", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    backgroundWorker.CancelAsync();
                    return;
                }

            // Only the remote file-drop loop assigns this, so a failure anywhere else marks Failed
            // with an empty GUID.
            String requestGuid = "";
            try
            {
                if (sourceNodes != null)
                {
                    // An empty dragged list ends the work with no prompt.
                    if (sourceNodes.Count == 0) return;

                    string filesSelectedToCopy = "";
                    string directoriesSelectedToCopy = "";
                    foreach (TreeNode sourceNode in sourceNodes)
                        if (GetNodeFileDirectoryType(sourceNode) == FileDirectoryType.File)
                        {
                            if (filesSelectedToCopy.Length > 0) filesSelectedToCopy += "\r";
                            filesSelectedToCopy += new FileInfo(sourceNode.Name).Name;
                        }
                        else
                        {
                            if (directoriesSelectedToCopy.Length > 0) directoriesSelectedToCopy += "\r";
                            directoriesSelectedToCopy += new FileInfo(sourceNode.Name).Name;
                        }
                    // The prompt names the target side: "your machine" for a local tree, "the
                    // server" for a remote one. Its Copy or Move wording follows the clipboard
                    // object's type, while the copy or cut choice for same-side drops below
                    // follows the Ctrl key.
                    string whereToCopy = DirectoryControl == FileTransferWindow.DirectoryControlType.Local ? "your machine" : "the server";
                    string message = string.Format("Are you sure you want to {0} the following to '{1}' on {2}?\r", _parentWindow.NodeClipboardObject.CopyCutType == NodeClipboard.CopyCutTypeEnum.Copy ? "Copy" : "Move", new FileInfo(dropTreeNode.Name).Name, whereToCopy);
                    if (filesSelectedToCopy.Length > 0) message += "Files:\r" + filesSelectedToCopy + "\r";
                    if (directoriesSelectedToCopy.Length > 0) message += "Directories:\r" + directoriesSelectedToCopy + "\r";
                    // No returns from inside the try without cancelling the worker, so it
                    // completes normally.
                    if (_parentWindow.MessageBoxShow(message, string.Format("Confirm {0}", _parentWindow.NodeClipboardObject.CopyCutType == NodeClipboard.CopyCutTypeEnum.Copy ? "Copy" : "Move"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                    // The tree's grandparent control is cast to Directories, and its
                    // DirectoryControl tells which side the drag came from. Only the first node is
                    // checked, so all dragged nodes are treated as coming from one tree.
                    if (((com.torratia.eftp.client.controls.Directories)sourceNodes[0].TreeView.Parent.Parent).DirectoryControl == FileTransferWindow.DirectoryControlType.Remote)
                    {
                        if (DirectoryControl == FileTransferWindow.DirectoryControlType.Remote)
                        {
                            // Bit 8 of KeyState is the Ctrl key: Ctrl held gives Copy, otherwise
                            // Cut, which moves. Example: KeyState 9 (left button plus Ctrl) gives
                            // Copy; 1 gives Cut.
                            NodeClipboard.CopyCutTypeEnum copyCutType = (((dragParameters.KeyState & 8) == 8)) ? NodeClipboard.CopyCutTypeEnum.Copy : NodeClipboard.CopyCutTypeEnum.Cut;
                            // Each helper returns false when the user declines, the size warning
                            // is cancelled or local access is denied, and the worker is then
                            // cancelled. LocalToLocal and RemoteToRemote show a second prompt of
                            // their own after the one above.
                            if (!RemoteToRemote(dropTreeNode, sourceNodes, copyCutType)) { backgroundWorker.CancelAsync(); return; }
                        }
                        else
                        {
                            if (!RemoteToLocal(dropTreeNode, sourceNodes)) { backgroundWorker.CancelAsync(); return; }
                        }
                    }
                    else
                    {
                        if (DirectoryControl == FileTransferWindow.DirectoryControlType.Remote)
                        {
                            if (!LocalToRemote(dropTreeNode, sourceNodes)) { backgroundWorker.CancelAsync(); return; }
                        }
                        else
                        {
                            NodeClipboard.CopyCutTypeEnum copyCutType = (((dragParameters.KeyState & 8) == 8)) ? NodeClipboard.CopyCutTypeEnum.Copy : NodeClipboard.CopyCutTypeEnum.Cut;
                            if (!LocalToLocal(dropTreeNode, sourceNodes, copyCutType)) { backgroundWorker.CancelAsync(); return; }
                            // After a local copy or move, the drop directory is selected and
                            // expanded so the result shows.
                            SetSelectTreeNode(treeFolder, dropTreeNode);
                            ExpandTreeViewNode(treeFolder, dropTreeNode, true);
                        }
                    }
                }
                else
                {
                    // External drops deliver their paths in the Windows file-drop format as a
                    // string array.
                    string dropFullPath = dropTreeNode.Name;
                    string[] dragFiles = (string[])dragParameters.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
                    if (DirectoryControl == FileTransferWindow.DirectoryControlType.Remote)
                    {
                        // Drive roots such as "C:\" have no parent and are skipped. Every other
                        // path gets its own GUID and a Pending status on the drop node before its
                        // put request.
                        foreach (string dragSource in dragFiles)
                            if (new DirectoryInfo(dragSource).Parent != null)
                            {
                                requestGuid = GetProcessGuid(true);
                                SetNodeProcessID(ref dropTreeNode, requestGuid);
                                SetNodeStatusProperty(dropTreeNode, requestGuid, new NodeProperty(NodeStatusType.Pending));

                                // A dropped path that is a directory on disk is sent as a directory,
                                // anything else as a file.
                                FileDirectoryType fileDirectoryType = Directory.Exists(dragSource) ? FileDirectoryType.Directory : FileDirectoryType.File;
                                _parentWindow.SendFilePutRequest(dragSource, dropFullPath, fileDirectoryType, requestGuid, _parentWindow.IncludeSizesEnabled);
                            }
                    }
                    else
                    {
                        // On a local tree, dropped paths are copied straight into the drop
                        // directory on this thread; drive roots are skipped the same way.
                        foreach (string dragSource in dragFiles)
                        {
                            if (new DirectoryInfo(dragSource).Parent != null)
                                if (!Directory.Exists(dragSource))
                                {
                                    // File.Copy without overwrite throws when the target exists;
                                    // that lands in the catch below, which reports "Copy failed".
                                    File.Copy(dragSource, Path.Combine(dropFullPath, new DirectoryInfo(dragSource).Name));
                                    TreeNode newFileTreeNode = new TreeNode(new DirectoryInfo(dragSource).Name);
                                    SetNodeFileDirectoryType(ref newFileTreeNode, FileDirectoryType.File);
                                    newFileTreeNode.Name = Path.Combine(dropFullPath, new DirectoryInfo(dragSource).Name);
                                    newFileTreeNode.ImageKey = "file.jpg";
                                    AddTreeViewNode(treeFolder, dropTreeNode, newFileTreeNode);
                                }
                                else
                                {
                                    // Directories are copied whole and the drop directory's branch
                                    // is reloaded from disk instead of adding nodes by hand.
                                    SystemIOHelper.DirectoryCopy(dragSource, Path.Combine(dropFullPath, new DirectoryInfo(dragSource).Name));
                                    TreeNode newDirectoryTreeNode = new TreeNode(new DirectoryInfo(dragSource).Name);

                                    LoadTreeLocal(dropTreeNode.Name, false, null, false);
                                }
                            // Selection and expansion run once per dropped path, skipped roots
                            // included.
                            SetSelectTreeNode(treeFolder, dropTreeNode);
                            ExpandTreeViewNode(treeFolder, dropTreeNode, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Marks Failed under requestGuid as it stands: the GUID of the last remote item
                // sent, or empty. The message box is shown only for a local tree.
                SetNodeStatusProperty(dropTreeNode, requestGuid, new NodeProperty(NodeStatusType.Failed));
                if (DirectoryControl == FileTransferWindow.DirectoryControlType.Local)
                    _parentWindow.MessageBoxShow(string.Format("Copy failed: {0}", ex.Message), "Failed Request", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Runs the drop on a background worker instead of in the event itself. The worker is
        /// created on first use. If an earlier drop is still running, that worker is asked to
        /// cancel and a new worker takes this drop while the old one runs on. The DragEventArgs
        /// becomes the worker's argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeFolder_DragDrop(object sender, DragEventArgs e)
        {
            if (dragDropBackgroundWorker == null)
                dragDropBackgroundWorker = CreateNewDragDropBackgroundWorker();
            else
                if (dragDropBackgroundWorker.IsBusy)
                {
                    dragDropBackgroundWorker.CancelAsync();
                    dragDropBackgroundWorker = CreateNewDragDropBackgroundWorker();
                }
            dragDropBackgroundWorker.RunWorkerAsync(e);
        }
        /// <summary>
        /// Estimates how many emails a transfer needs by dividing its size by the selected maximum
        /// attachment size, both turned into float through their string forms. Example: 50000000
        /// bytes over a 10000000 maximum gives 5. At or below MAX_NUMBER_OF_EMAILS it returns true
        /// at once; above it the user sees the estimate and chooses OK (true) or Cancel (false). A
        /// zero maximum gives infinity for a nonzero size, which is above the limit, and NaN for a
        /// zero size, which compares false and proceeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ConfirmSize(long transferSize)
        {
            long maxAttachmentSize = _parentWindow.GetSelectedMaximumAttachmentSize();
            float numberOfEmailsRequired = float.Parse(transferSize.ToString()) / float.Parse(maxAttachmentSize.ToString());
            if (numberOfEmailsRequired > MAX_NUMBER_OF_EMAILS)
            {
                // "##0" rounds to a whole number, e.g. 12.6 shows as "13".
                string msg = string.Format("The number of emails required for this transfer is approximately '{0}'", numberOfEmailsRequired.ToString("##0")) + Environment.NewLine;
                msg += string.Format("You may increase the 'Maximum Attachment Size' of {0}", FormatSize(maxAttachmentSize)) + Environment.NewLine + Environment.NewLine;
                msg += "Are you sure you want to proceed?";
                if (_parentWindow.MessageBoxShow(msg, "Number of Emails Required Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Accepts every effect on entry; DragOver narrows it while the pointer moves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeFolder_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeFolder_DragLeave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Picks the cursor effect during a drag. For nodes from this application, local onto
        /// remote always shows Copy; otherwise Ctrl shows Copy and no Ctrl shows Move, the same key
        /// bit DoWork uses for same-side drops. External file drops show Copy. An empty node list
        /// or unknown data keeps All, and any exception is swallowed with whatever effect was last
        /// set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeFolder_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                e.Effect = DragDropEffects.All;
                ArrayList draggedNodes = (ArrayList)e.Data.GetData(typeof(ArrayList));
                if (draggedNodes != null)
                {
                    if (draggedNodes.Count > 0)
                        if (DirectoryControl == FileTransferWindow.DirectoryControlType.Remote && ((com.torratia.eftp.client.controls.Directories)((TreeNode)draggedNodes[0]).TreeView.Parent.Parent).DirectoryControl == FileTransferWindow.DirectoryControlType.Local)
                            e.Effect = DragDropEffects.Copy | DragDropEffects.Scroll;
                        else if ((e.KeyState & 8) == 8)
                            e.Effect = DragDropEffects.Copy | DragDropEffects.Scroll;
                        else
                            e.Effect = DragDropEffects.Move | DragDropEffects.Scroll;
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    e.Effect = DragDropEffects.Copy;

                Point destinationInTreeView = treeFolder.PointToClient(new Point(e.X, e.Y));
                TreeNode selectedNode = treeFolder.GetNodeAt(destinationInTreeView);
            }
            catch { }
        }
        /// <summary>
        /// Starts a drag with the tree's current multi-selection. A single selected node is
        /// replaced by the node being dragged, and an empty selection gets it added. So dragging B
        /// with {A} selected drags {B}, while with {A, C} selected those two are dragged as they
        /// are. The ArrayList passed to DoDragDrop is what DragOver and DoWork read back by type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeFolder_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode treeNode = (TreeNode)e.Item;
            ArrayList selectedNodes = ((TreeViewMS)treeNode.TreeView).SelectedNodes;
            //always drag current node
            if ((treeNode != null) && (selectedNodes.Count == 1)) selectedNodes.Clear();
            if (selectedNodes.Count == 0) selectedNodes.Add(treeNode);

            this.DoDragDrop(selectedNodes, DragDropEffects.All);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeFolder_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }
        /// <summary>
        /// Gives the selected state the image that matches a directory or a file; a node of any
        /// other type keeps its current image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeFolder_AfterSelect(object sender, TreeViewEventArgs e)
        {
            switch (GetNodeFileDirectoryType(e.Node))
            {
                case FileDirectoryType.Directory:
                    e.Node.SelectedImageKey = "folder.jpg";
                    break;
                case FileDirectoryType.File:
                    e.Node.SelectedImageKey = "file.jpg";
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region Initialize Window
        /// <summary>
        /// Fills the path combo box with the special folder choices; Home is listed only for a
        /// remote tree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadPathComboBox()
        {
            foreach (KeyValuePair<string, Environment.SpecialFolder> knownFolders in ControlData.SpecialFolderChoices())
                if ((string.Compare(knownFolders.Key, "Home", true) != 0) || (DirectoryControl == FileTransferWindow.DirectoryControlType.Remote))
                    // The remote Home item stands for the server's "HOME" (the address's home directory).
                    cboPath.Items.Add(new ComboBoxItem(knownFolders.Key, string.Compare(knownFolders.Key, "Home", true) == 0 ? (object)"HOME" : knownFolders.Value));
        }
        /// <summary>
        /// Sets up the control at run time only, so nothing runs in the designer. initialLoad is
        /// true for the duration and reset in finally even after an error; exceptions are logged,
        /// not shown. A local tree shows the browse and containing-folder items and restores the
        /// saved local path. A remote tree shows Home, restores the remote path and subscribes to
        /// TreeFolderLoadedEvent to keep the path box in step with the loaded root.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Directories_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                initialLoad = true;
                try
                {
                    LoadPathComboBox();
                    // Diagnose mode adds a context menu item that shows a node's internal data.
                    if (_parentWindow.DiagnoseMode)
                    {
                        ToolStripMenuItem getTreeNodeDataMenuItem = new ToolStripMenuItem("Get TreeNode Data");
                        getTreeNodeDataMenuItem.Name = "GetTreeNodeData";
                        getTreeNodeDataMenuItem.Click += new System.EventHandler(treeNodeDataMenuItem_Click);
                        remoteContextMenuStrip.Items.Add(getTreeNodeDataMenuItem);
                    }
                    // On a remote tree the include-size checkbox is unchecked and hidden when the
                    // parent window has sizes disabled; a local tree leaves it as it is.
                    if (DirectoryControl == FileTransferWindow.DirectoryControlType.Remote)
                        if (_parentWindow.IncludeSizesEnabled)
                            chkIncludeSize.Visible = true;
                        else
                        {
                            chkIncludeSize.Checked = false;
                            chkIncludeSize.Visible = false;
                        }

                    if (DirectoryControl == FileTransferWindow.DirectoryControlType.Local)
                    {
                        cmdHome.Visible = false;
                        cmdLocalBrowse.Visible = true;
                        searchToolStripMenuItem.Visible = true;
                        toolStripSeparatorSearch.Visible = false;
                        openContainingFolderToolStripMenuItem.Visible = true;
                        toolStripSeparatorOpenContainingFolder.Visible = true;
                        cbAlwaysRetrieveFullFolderStructure.Visible = true;
                        cbAlwaysRetrieveFullFolderStructure.Checked = com.torratia.eftp.client.Properties.Settings.Default.RetrieveFullFolderStructureLocal;
                        cmdSearch.Visible = true;
                        // A saved special folder selects its item. An empty saved local path falls back to
                        // the Personal special folder.
                        Environment.SpecialFolder savedFolder;
                        if (com.torratia.emaillistener.WindowsHelper.ConvertToSpecialFolder(com.torratia.eftp.client.Properties.Settings.Default.LocalPathHistory, out savedFolder))
                            ControlHelper.SelectComboBoxItem<Environment.SpecialFolder>(cboPath, savedFolder);
                        else if (com.torratia.eftp.client.Properties.Settings.Default.LocalPathHistory.Length > 0)
                            cboPath.Text = com.torratia.eftp.client.Properties.Settings.Default.LocalPathHistory;
                        else
                            ControlHelper.SelectComboBoxItem<Environment.SpecialFolder>(cboPath, Environment.SpecialFolder.Personal);
                    }
                    else
                    {
                        cmdHome.Visible = true;
                        cmdLocalBrowse.Visible = false;
                        cbAlwaysRetrieveFullFolderStructure.Visible = true;
                        searchToolStripMenuItem.Visible = true;
                        toolStripSeparatorSearch.Visible = true;
                        openContainingFolderToolStripMenuItem.Visible = false;
                        toolStripSeparatorOpenContainingFolder.Visible = false;
                        cbAlwaysRetrieveFullFolderStructure.Checked = com.torratia.eftp.client.Properties.Settings.Default.RetrieveFullFolderStructureRemote;
                        cmdSearch.Visible = true;
                        cboPath.Text = com.torratia.eftp.client.Properties.Settings.Default.RemotePathHistory;
                        TreeFolderLoadedEvent += new TreeFolderLoadedEventHandler(directories_TreeFolderLoadedEvent);
                    }

                    // If nodes are already present, the tree is expanded from the top, with null
                    // standing for no particular node.
                    if (GetTreeViewControlNodesCount(treeFolder) > 0)
                        ExpandTreeViewNode(treeFolder, null, true);

                    UpdateExpandOrRefreshMode();
                }
                catch (Exception ex)
                {
                    Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                }
                finally
                {
                    initialLoad = false;
                }
            }
        }
        /// <summary>
        /// Puts the full path of a newly loaded remote root into the path box; errors are only
        /// logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void directories_TreeFolderLoadedEvent(TreeNode rootNode)
        {
            try
            {
                SetDirectoryComboBoxText(cboPath, rootNode.FullPath);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Shows the diagnosis text for the node recorded at the last mouse-up; nothing happens
        /// when no node is recorded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeNodeDataMenuItem_Click(object sender, EventArgs e)
        {
            if (_treeNodeSelectedByMouseUpPosition != null)
            {
                TreeNode selectedNode = _treeNodeSelectedByMouseUpPosition;
                _parentWindow.MessageBoxShow(GenerateNodeDiagnosisString(selectedNode), "Debug Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Builds multi-line text with the node's path, Name, Tag, Text and file or directory type.
        /// The non-empty process IDs follow one per line, then the tooltip after a blank line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GenerateNodeDiagnosisString(TreeNode treeNode)
        {
            string[] processArray = GetNodeProcessID(treeNode);
            string fullPath = treeNode.FullPath;
            string dataName = treeNode.Name;
            string fileDirectoryType = GetNodeFileDirectoryType(treeNode).ToString();
            StringBuilder sb = new StringBuilder();
            sb.Append("FullPath:" + fullPath);
            sb.Append(Environment.NewLine);
            sb.Append("Name:" + dataName);
            sb.Append(Environment.NewLine);
            sb.Append("Tag:" + treeNode.Tag.ToString());
            sb.Append(Environment.NewLine);
            sb.Append("FullPath:" + treeNode.FullPath);
            sb.Append(Environment.NewLine);
            sb.Append("Text:" + treeNode.Text);
            sb.Append(Environment.NewLine);
            sb.Append(fileDirectoryType);
            sb.Append(Environment.NewLine);
            foreach (string processID in processArray)
                if (processID.Length > 0)
                {
                    sb.Append(processID);
                    sb.Append(Environment.NewLine);
                }
            sb.Append(Environment.NewLine);
            sb.Append("Tooltip:" + treeNode.ToolTipText);

            return sb.ToString();
        }

        /// <summary>
        /// Moves the view to the parent of the directory held in the root node's Name; an empty
        /// tree does nothing. Locally, "C:\Users\x" reloads "C:\Users", while a root such as "C:\"
        /// lists the drives. Remotely, the tree and path box are cleared and the parent, worked out
        /// from the path string, is requested under a new GUID; at a root a drive list is requested
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmdUpFolder_Click(object sender, EventArgs e)
        {
            if (treeFolder.Nodes.Count == 0) return;
            string initialDirectory = treeFolder.Nodes[0].Name;
            DirectoryInfo di = new DirectoryInfo(initialDirectory);
            switch (DirectoryControl)
            {
                case FileTransferWindow.DirectoryControlType.Local:
                    if (di.Parent != null)
                    {
                        treeFolder.Nodes.Clear();
                        cboPath.Text = di.Parent.FullName;
                        LoadTreeLocal(di.Parent.FullName);
                    }
                    else
                    {
                        DriveInfo[] drives = DriveInfo.GetDrives();
                        treeFolder.Nodes.Clear();
                        cboPath.Text = "";
                        LoadTree(drives);
                    }
                    break;
                case FileTransferWindow.DirectoryControlType.Remote:
                    string requestGuid = GetProcessGuid(true);
                    treeFolder.Nodes.Clear();
                    SetDirectoryComboBoxText(cboPath, "");
                    if (di.Parent != null)
                        _parentWindow.SendDirectoryRequest(di.Parent.FullName, requestGuid, _parentWindow.IncludeSizesEnabled, cbAlwaysRetrieveFullFolderStructure.Checked ? true : false);
                    else
                        _parentWindow.SendDriveRequest(requestGuid);
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Fits the main panel to the control minus margins and header. The loading indicator is
        /// centred across the control and vertically over the tree; for example, a width of 400 and
        /// an indicator width of 100 give Left 150.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Directories_Resize(object sender, EventArgs e)
        {
            panelMain.Width = this.Width - (this.Margin.Size.Width * 2);
            panelMain.Height = this.Height - (panelHeader.Height + (panelHeader.Margin.Size.Height * 2));
            loading.Left = (this.Width - loading.Width) / 2;
            loading.Top = ((treeFolder.Height - loading.Height) / 2) + treeFolder.Top;
        }

        /// <summary>
        /// Does nothing on an empty tree. On a remote tree, toggling only rebuilds node text from
        /// the root. Locally, checking reloads through ReloadPathBox and unchecking rebuilds the
        /// text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkIncludeSize_Click(object sender, EventArgs e)
        {
            if (treeFolder.Nodes.Count > 0)
            {
                if (DirectoryControl == FileTransferWindow.DirectoryControlType.Remote)
                    ResetAllNodesText(treeFolder.Nodes[0]);
                else if (chkIncludeSize.Checked)
                    ReloadPathBox();
                else
                    ResetAllNodesText(treeFolder.Nodes[0]);
            }
        }
        /// <summary>
        /// Recomputes Text for a node and all its descendants by recursion. Each call pairs its own
        /// BeginUpdate with an EndUpdate in finally, so nested calls stay balanced. An exception
        /// inside a nested call is logged there, and the caller moves on to its next child.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetAllNodesText(TreeNode treeNode)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                treeFolder.BeginUpdate();
                treeNode.Text = BuildNodeText(treeNode);
                foreach (TreeNode child in treeNode.Nodes)
                {
                    child.Text = BuildNodeText(child);
                    ResetAllNodesText(child);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            finally
            {
                treeFolder.EndUpdate();
                this.Cursor = Cursors.Default;
            }
        }
    }
}
