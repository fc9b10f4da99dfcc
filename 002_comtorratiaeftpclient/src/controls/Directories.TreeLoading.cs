/*
 * Builds and maintains the folder tree of a file transfer pane, and pastes clipboard nodes into
 * it. Local drives and directories are read on BackgroundWorker threads and turned into TreeNodes
 * whose tag holds the type, size and flags. LoadTree and LoadTreeLocal cancel any busy worker and
 * start a fresh one. The DoWork handlers call LoadDrive or the worker overload of LoadTreeLocal,
 * which build nodes off the UI thread and pass them to treeFolder through the marshalling helpers
 * at the end of the file. Each helper checks InvokeRequired and, on a worker thread, posts itself
 * with BeginInvoke; only GetTreeViewNodes waits for a result. Loads wrap their tree changes in
 * BeginUpdate and EndUpdate, and they check CancellationPending at many steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using com.torratia.logginghandler;
using System.Threading;
using com.torratia.eftp.client.windows;
using com.torratia.filetransfer.requestobjects;
using com.torratia.filetransfer;
using System.ComponentModel;

namespace com.torratia.eftp.client.controls
{
    public partial class Directories : UserControl
    {
        #region Methods for Nodes (e.g. Send, Download, Delete)
        #region Node Properties Reads
        /// <summary>
        /// Reads the node's tag through GetTagNodeData and returns its file or directory kind.
        /// paste_DoWork uses this to refuse a file as a drop target and to split the source nodes
        /// into files and directories.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private FileDirectoryType GetNodeFileDirectoryType(TreeNode node)
        {
            Directories.NodeTagParts NodeTagParts = GetTagNodeData(node);
            return NodeTagParts.FileDirectory;
        }

        /// <summary>
        /// </summary>
        /// <param name="node">Treenode </param>
        /// <returns>Returns the size of the Treenode</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private long GetNodeSize(TreeNode node)      // return the size of the TreeNode
        {
            // The size is only as current as the last SetNodeSize call. When chkIncludeSize is
            // unchecked, the loaders never set it.
            Directories.NodeTagParts NodeTagParts = GetTagNodeData(node);
            return NodeTagParts.Size;
        }

        /// <summary>
        /// Set the Size of the Treenode object.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="size"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetNodeSize(ref TreeNode node, long size)      // set the size of the TreeNode
        {
            // The size is changed on the parts parsed from the tag, then stored on the node again
            // with SetTagNodeData. The rest of the tag is written back with it.
            Directories.NodeTagParts NodeTagParts = GetTagNodeData(node);
            NodeTagParts.Size = size;
            SetTagNodeData(ref node, NodeTagParts);
        }

        /// <summary>
        /// Return the last modified date of the treenode.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private DateTime GetNodeLastModifiedDate(TreeNode node)
        {
            Directories.NodeTagParts NodeTagParts = GetTagNodeData(node);
            return NodeTagParts.LastModifiedDate;
        }

        /// <summary>
        /// Return the Node Process IDs.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private string[] GetNodeProcessID(TreeNode node)
        {
            // The IDs are returned as an array built by ToArray from the ProcessIDs member of the
            // parsed tag.
            Directories.NodeTagParts NodeTagParts = GetTagNodeData(node);
            return NodeTagParts.ProcessIDs.ToArray();
        }
        #endregion
        #endregion

        #region Directory Read
        /// <summary>
        /// This routine is used when there is a request by the client to read local OR remote drives.
        /// </summary>
        /// <param name="driveType"></param>
        /// <param name="imageKey"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private FileDirectoryType TranslateDriveType(DriveType driveType, out string imageKey)
        {

            // Every System.IO.DriveType value maps to the FileDirectoryType of the same name, and
            // any other value maps to Unknown. Only CDRom gets the "CD" image key; all other kinds
            // share "Fixed". Example: DriveType.Network gives FileDirectoryType.Network with the
            // "Fixed" icon. Both LoadDrive and the server-side LoadTree use this, so local and
            // remote drive nodes are typed the same way.
            switch (driveType)
            {
                case DriveType.CDRom:
                    imageKey = "CD";
                    return FileDirectoryType.CDRom;

                case DriveType.Fixed:
                    imageKey = "Fixed";
                    return FileDirectoryType.Fixed;

                case DriveType.Network:
                    imageKey = "Fixed";
                    return FileDirectoryType.Network;

                case DriveType.NoRootDirectory:
                    imageKey = "Fixed";
                    return FileDirectoryType.NoRootDirectory;

                case DriveType.Ram:
                    imageKey = "Fixed";
                    return FileDirectoryType.Ram;

                case DriveType.Removable:
                    imageKey = "Fixed";
                    return FileDirectoryType.Removable;

                default:
                    imageKey = "Fixed";
                    return FileDirectoryType.Unknown;
            }
        }

        /// <summary>
        /// Load the tree, which is an initial call made for local file loads in the treeview control.
        /// </summary>
        /// <param name="drives"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void LoadTree(DriveInfo[] drives)
        {
            // The drive worker is created on first use. localDirectoryLoad is not checked for null
            // here, so it must already exist before the first call.
            if (this.localDriveLoad == null) localDriveLoad = CreateNewLoadDrivesBackgroundWorker();
            // If either worker is busy, the directory load is cancelled and a new drive worker
            // replaces the old reference, because RunWorkerAsync on a busy BackgroundWorker throws
            // InvalidOperationException. The replaced worker keeps running until it notices its
            // own cancellation.
            if (this.localDirectoryLoad.IsBusy || this.localDriveLoad.IsBusy)
            {
                this.localDirectoryLoad.CancelAsync();
                this.localDriveLoad = CreateNewLoadDrivesBackgroundWorker();
            }
            this.localDriveLoad.RunWorkerAsync(drives);
        }

        /// <summary>
        /// Runs on the drive worker thread and adds one top-level node per ready drive. No child
        /// nodes are read here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void LoadDrive(BackgroundWorker backgroundWorker, DriveInfo[] drives)
        {
            try
            {
                if (backgroundWorker.CancellationPending) return;
                SetTreeViewBeginEndUpdate(TreeViewUpdateType.BeginUpdate);

                string imageKey;
                string path;
                TreeNode node;

                // Cancellation is checked before each drive, so a cancel stops the loop. Drives
                // already added stay in the tree.
                foreach (DriveInfo drive in drives)
                {
                    if (backgroundWorker.CancellationPending)
                    {
                        break;
                    }

                    // A drive with no media, such as an empty optical drive, reports IsReady false
                    // and gets no node.
                    if (drive.IsReady)
                    {
                        // Doubled backslashes are collapsed to one. A normal root such as "C:\" is
                        // unchanged. The result becomes both the text and the Name, and Name is
                        // the key that the Find-based helpers below search on.
                        path = drive.RootDirectory.FullName.Replace("\\\\", "\\");
                        node = new TreeNode(path);
                        imageKey = "";
                        node.Name = path;
                        SetNodeFileDirectoryType(ref node, TranslateDriveType(drive.DriveType, out imageKey));
                        // The flag is set false because none of the drive's contents have been
                        // read at this point.
                        SetNodeFullPathReceived(ref node, false);
                        node.ImageKey = imageKey;

                        // A second check just before the add means a cancel raised while this node
                        // was being built keeps it out of the tree.
                        if (backgroundWorker.CancellationPending)
                        {
                            break;
                        }

                        // A null parent puts the node at the top level. The add is posted to the
                        // UI thread and not awaited.
                        AddTreeViewNode(treeFolder, null, node);
                    }
                }

                if (backgroundWorker.CancellationPending) return;
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so any drives added before the failure stay
                // in the tree. The finally block still ends the update.
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            finally
            {
                SetTreeViewBeginEndUpdate(TreeViewUpdateType.EndUpdate);
            }
        }

        /// <summary>
        /// Load a tree from the server. (used when reading a remote directory)
        /// </summary>
        /// <param name="drives"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void LoadTree(List<DriveRequest.DriveInfo> drives)
        {
            // Builds the drive roots from a drive list that comes from the server. Unlike
            // LoadDrive, there is no readiness or cancellation check, and RootDirectory is used
            // exactly as received, for both text and Name.
            try
            {
                SetTreeViewBeginEndUpdate(TreeViewUpdateType.BeginUpdate);
                string imageKey;
                TreeNode node;

                foreach (DriveRequest.DriveInfo drive in drives)
                {
                    node = new TreeNode(drive.RootDirectory);
                    node.Name = drive.RootDirectory;
                    imageKey = "";
                    // Each node is typed and given an icon the same way as local drives, so the
                    // rest of the control treats both alike.
                    SetNodeFileDirectoryType(ref node, TranslateDriveType(drive.DriveType, out imageKey));
                    SetNodeFullPathReceived(ref node, false);
                    node.ImageKey = imageKey;

                    AddTreeViewNode(treeFolder, null, node);
                }

            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            finally
            {
                SetTreeViewBeginEndUpdate(TreeViewUpdateType.EndUpdate);
            }

        }

        /// <summary>
        /// Load a tree recursively, meaning the entire folder structure of the requested path is loaded at one time. 
        /// </summary>
        /// <param name="backgroundWorker"></param>
        /// <param name="path"></param>
        /// <param name="treeNode"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void LoadTreeLocalNested(BackgroundWorker backgroundWorker, string path, ref TreeNode treeNode, bool isRoot)
        {
            // Builds the node for path, fills in its immediate subdirectories and files, and
            // attaches it under treeNode. If cbAlwaysRetrieveFullFolderStructure is checked, each
            // subdirectory's own subdirectories are loaded by recursion, so the whole structure
            // comes in at once. Example: for path C:\A that holds B, which holds C, the B node is
            // created here, and the recursive call on C:\A\B\C adds a C node under B. That call
            // then reads C's contents in the same way. UnauthorizedAccessException from this
            // level's own GetDirectories or GetFiles is not caught here.
            if (backgroundWorker.CancellationPending) return;

            // Only a root shows its full path. A nested "C:\Data\Logs" shows "Logs", although its
            // Name still holds the full path.
            TreeNode node = new TreeNode((isRoot ? path : new DirectoryInfo(path).Name));
            List<TreeNode> nodes = new List<TreeNode>();

            node.Name = path;
            SetNodeIsRoot(ref node, isRoot);
            SetNodeFileDirectoryType(ref node, FileDirectoryType.Directory);
            // The flag records whether the full-structure mode was on when this node was built.
            SetNodeFullPathReceived(ref node, this.cbAlwaysRetrieveFullFolderStructure.Checked);

            DirectoryInfo dir = new DirectoryInfo(path);
            // If the path does not exist, the node is still attached, but it has no children and
            // no size, and its text stays as set above.
            if (dir.Exists)
            {
                // DirectorySize is computed for every directory node while the checkbox is on,
                // including each level reached by recursion.
                if (this.chkIncludeSize.Checked) SetNodeSize(ref node, SystemIOHelper.DirectorySize(dir));
                node.Text = BuildNodeText(node);

                // Subdirectories are read before files, so under each node the folders are listed
                // ahead of the files.
                DirectoryInfo[] directories = dir.GetDirectories();

                if (directories.Length > 0)
                {
                    TreeNode directoryNode, fileInDirectoryNode;

                    foreach (DirectoryInfo subDir in directories)
                    {
                        if (backgroundWorker.CancellationPending)
                        {
                            break;
                        }

                        directoryNode = new TreeNode(subDir.Name);
                        directoryNode.Name = subDir.FullName;
                        SetNodeFileDirectoryType(ref directoryNode, FileDirectoryType.Directory);
                        SetNodeFullPathReceived(ref directoryNode, this.cbAlwaysRetrieveFullFolderStructure.Checked);
                        if (this.chkIncludeSize.Checked) SetNodeSize(ref directoryNode, SystemIOHelper.DirectorySize(subDir));
                        directoryNode.ImageKey = "folder.jpg";
                        directoryNode.Text = BuildNodeText(directoryNode);

                        // Children are gathered in a local list and not added to the node yet.
                        // Nothing is attached until the cancellation check at the end.
                        nodes.Add(directoryNode);

                        // The next level is loaded only in full-structure mode. Otherwise the
                        // subdirectory node stays empty until its own load fills it.
                        if (this.cbAlwaysRetrieveFullFolderStructure.Checked)
                        {
                            try
                            {
                                // The inner catch lets the other subdirectories load when one of
                                // them is denied. The outer catch covers a denial on
                                // subDir.GetDirectories itself.
                                foreach (DirectoryInfo subDirectory in subDir.GetDirectories())
                                    try { LoadTreeLocalNested(backgroundWorker, subDirectory.FullName, ref directoryNode, false); }
                                    catch (UnauthorizedAccessException) { /* its siblings still load */ }
                            }
                            catch (UnauthorizedAccessException) { /* sometimes get invalid handles with directories */}

                            try
                            {
                                // These are subDir's own files. They are listed after any
                                // subdirectory nodes that the recursion added under directoryNode.
                                foreach (FileInfo subDirectoryFile in subDir.GetFiles())
                                {
                                    if (backgroundWorker.CancellationPending)
                                    {
                                        break;
                                    }

                                    fileInDirectoryNode = new TreeNode(subDirectoryFile.Name);
                                    fileInDirectoryNode.ImageKey = "file.jpg";
                                    fileInDirectoryNode.Name = subDirectoryFile.FullName;
                                    SetNodeFileDirectoryType(ref fileInDirectoryNode, FileDirectoryType.File);
                                    SetNodeFullPathReceived(ref fileInDirectoryNode, this.cbAlwaysRetrieveFullFolderStructure.Checked);
                                    if (this.chkIncludeSize.Checked) SetNodeSize(ref fileInDirectoryNode, subDirectoryFile.Length);
                                    fileInDirectoryNode.Text = BuildNodeText(fileInDirectoryNode);

                                    // directoryNode is not in the tree yet, so it can be changed
                                    // here without marshalling to the UI thread.
                                    directoryNode.Nodes.Add(fileInDirectoryNode);
                                }
                            }
                            catch (UnauthorizedAccessException) { /* sometimes get invalid handles with directories */}
                        }
                    }
                }

                TreeNode fileNode;

                // These are the files directly in path. An access error from dir.GetFiles goes to
                // the caller.
                foreach (FileInfo file in dir.GetFiles())
                {
                    if (backgroundWorker.CancellationPending)
                    {
                        break;
                    }

                    fileNode = new TreeNode(file.Name);
                    fileNode.ImageKey = "file.jpg";
                    fileNode.Name = file.FullName;
                    SetNodeFileDirectoryType(ref fileNode, FileDirectoryType.File);
                    SetNodeFullPathReceived(ref fileNode, this.cbAlwaysRetrieveFullFolderStructure.Checked);
                    if (this.chkIncludeSize.Checked) SetNodeSize(ref fileNode, file.Length);
                    fileNode.Text = BuildNodeText(fileNode);

                    nodes.Add(fileNode);
                }
                
                // A cancel anywhere above leaves the new node without children. AddRange adds them
                // all in one batch.
                if (!backgroundWorker.CancellationPending) node.Nodes.AddRange(nodes.ToArray());
            }

            // Only treeNode.Nodes is used. In LoadTreeLocal this is a scratch holder, and in the
            // recursion it is the parent directory node.
            if (!backgroundWorker.CancellationPending) treeNode.Nodes.Add(node);
        }

        /// <summary>
        /// Load a tree when a user expands the node.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="rootNode"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void LoadTreeLocal(BackgroundWorker backgroundWorker, string path, bool includeRoot, TreeNode rootNode, bool includeChildDirectories)
        {
            // Builds the subtree for path into a scratch node, then attaches it to rootNode, to
            // the selected tree node when rootNode is null, or to the top level when neither
            // exists. It runs on the directory worker thread.
            try
            {
                if (backgroundWorker.CancellationPending) return;
                
                SetTreeViewBeginEndUpdate(TreeViewUpdateType.BeginUpdate);
                // Doubled backslashes are collapsed so the Name keys match those of nodes built
                // elsewhere.
                path = path.Replace("\\\\", "\\");
                // The nested builder adds the path's node as the only child of this holder. So
                // nodes below has one entry unless the build was cancelled, and a cancelled build
                // returns first.
                TreeNode node = new TreeNode();
                LoadTreeLocalNested(backgroundWorker, path, ref node, true);
                if (backgroundWorker.CancellationPending) return;

                TreeNode treeNode;
                // GetTreeViewSelectedNode is used when no target is passed, so the result depends
                // on the selection at the time the worker reaches this line.
                if (rootNode == null) treeNode = GetTreeViewSelectedNode(treeFolder); else treeNode = rootNode;
                TreeNode[] nodes = new TreeNode[node.Nodes.Count];
                node.Nodes.CopyTo(nodes, 0);

                if (treeNode != null)
                {
                    // With includeRoot, the path's node itself goes under the target. For example,
                    // loading "C:\" adds a "C:\" node with its children. AddTreeViewNode removes
                    // any child of the target with the same Name first, so reloading a path
                    // replaces its node and does not repeat it.
                    if (includeRoot)
                    { // i.e. load C:\ path so it's included in returned node array
                        if (nodes.Length == 1)
                            AddTreeViewNode(treeFolder, treeNode, nodes[0]);
                        else
                            AddTreeViewNodes(treeFolder, treeNode, nodes);

                        // ExpandTreeViewNode walks up through the parents, so the target and all
                        // of its ancestors end up expanded.
                        ExpandTreeViewNode(treeFolder, treeNode, true);
                    }
                    else
                    {
                        // Without includeRoot, only the path node's children are moved under the
                        // target. For example, expanding "C:\Data" adds its folders and files
                        // directly, with no extra "C:\Data" level. AddTreeViewNodes does not
                        // remove same-named children, so any existing children of the target are
                        // left as they are.
                        if (nodes.Length == 1)
                        {
                            TreeNode[] childNodes = new TreeNode[nodes[0].Nodes.Count];
                            nodes[0].Nodes.CopyTo(childNodes, 0);
                            AddTreeViewNodes(treeFolder, treeNode, childNodes);
                        }

                        ExpandTreeViewNode(treeFolder, treeNode, true);
                    }
                }
                else
                {
                    // With no target at all, the subtree is added at the top level, and the first
                    // top-level node is expanded.
                    AddTreeViewNodes(treeFolder, null, nodes);
                    if (GetTreeViewControlNodesCount(treeFolder) > 0) ExpandTreeViewNode(treeFolder, treeFolder.Nodes[0], true);
                }

                if (backgroundWorker.CancellationPending) return;
            }
            catch (UnauthorizedAccessException unauth)
            {
                throw unauth;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            finally
            {
                // The finally block pairs the BeginUpdate with an EndUpdate on every exit after
                // it, including cancellation returns and rethrown errors.
                SetTreeViewBeginEndUpdate(TreeViewUpdateType.EndUpdate);
            }
        }
        #endregion

        #region Drag / Drop / Paste Methods
        /// <summary>
        /// Cancellation is enabled because paste_DoWork calls CancelAsync on this worker when a
        /// transfer helper reports failure.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private BackgroundWorker CreateNewPasteBackgroundWorker()
        {
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += paste_DoWork;
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.RunWorkerCompleted += paste_RunWorkerCompleted;
            return backgroundWorker;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void paste_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The cursor is reset whether the paste succeeded, was cancelled or was refused.
            Cursor = Cursors.Default;
            // A copy that failed part way (the drop reports it the same way) is not passed over.
            if (e.Error != null) _parentWindow.MessageBoxShow(string.Format("Copy failed: {0}", e.Error.Message), "Failed Request", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Pastes the nodes on the shared node clipboard into this pane. The target is the node
        /// under the last mouse-up, or else the first top-level node. A missing target or a file
        /// target is refused. After the user confirms, one of four transfer helpers runs, chosen by
        /// whether this pane and the source pane are local or remote. The clipboard is cleared only
        /// when the chosen helper returns true. After a refusal, a No answer or a failure, the same
        /// nodes can be pasted again.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void paste_DoWork(object sender, DoWorkEventArgs e)
        {
            /*
             * So there are various scenarios we need to account for and take care of
             * S = Source 
             * T = Target
             * [S] Local -> [T] Local - Copy
             * [S] Local -> [T] Local - Cut     => Copy + Delete originals
             * [S] Local -> [T] Remote - Copy
             * [S] Local -> [T] Remote - Cut    => Copy + Delete originals
             * [S] Remote -> [T] Local -Copy
             * [S] Remote -> [T] Local -Cut     => Copy + Delete originals
             * [S] Remote -> [T] Remote - Copy  => Single COPY command, since remote this needs to be done separately, using commands in FTP
             * [S] Remote -> [T] Remote - Cut   => Single MOVE command, since remote this needs to be done separately, using commands in FTP
             */
            TreeNode targetNode = null;
            // The mouse-up node takes priority. When it is null, the paste falls back to the first
            // top-level node, which is normally the root of this pane.
            if (this._treeNodeSelectedByMouseUpPosition != null) targetNode = this._treeNodeSelectedByMouseUpPosition; else if (this.treeFolder.Nodes.Count > 0) targetNode = this.treeFolder.Nodes[0];

            if (targetNode == null)
            {
                this._parentWindow.MessageBoxShow("Please drop on a directory.", "Unidentified target directory", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (GetNodeFileDirectoryType(targetNode) == FileDirectoryType.File)
            {
                this._parentWindow.MessageBoxShow("Please drop on a directory.", "Unidentified target directory", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Each source node's Name holds its full path, as the loaders set it. That is how the
            // file and directory names below are obtained.
            List<TreeNode> sourceNodes = this._parentWindow.NodeClipboardObject.GetNodes();

            string files = "", folders = ""; 
            // Example: sources "C:\a.txt" (file) and "C:\Docs" (directory) give files "a.txt" and
            // folders "Docs". Further names are separated by "\r".
            foreach (TreeNode sourceNode in sourceNodes) {
                if (GetNodeFileDirectoryType(sourceNode) == FileDirectoryType.File)
                {
                    if (files.Length > 0)files += "\r";
                    files += (new FileInfo(sourceNode.Name)).Name;
                }
                else
                {
                    if (folders.Length > 0)folders += "\r";
                    folders += (new FileInfo(sourceNode.Name)).Name;
                }
            }

            // The wording depends on this pane, because this pane is the paste target.
            string directionType = (DirectoryControl == FileTransferWindow.DirectoryControlType.Local) ? "your machine" : "the server";

            // Any clipboard type other than Copy is worded as "Move". Example: a cut into a remote
            // folder "Docs" gives "Are you sure you want to Move the following to 'Docs' on the
            // server?" followed by the lists.
            string confirmMessage = string.Format("Are you sure you want to {0} the following to '{1}' on {2}?\r", (this._parentWindow.NodeClipboardObject.CopyCutType == NodeClipboard.CopyCutTypeEnum.Copy) ? "Copy" : "Move", (new FileInfo(targetNode.Name)).Name, directionType);
            if (files.Length > 0) confirmMessage += "Files:\r" + files + "\r";
            if (folders.Length > 0) confirmMessage += "Directories:\r" + folders + "\r";
            // A No answer returns before any transfer starts, and the clipboard is left as it was.
            if (this._parentWindow.MessageBoxShow(confirmMessage, string.Format("Confirm {0}", (this._parentWindow.NodeClipboardObject.CopyCutType == NodeClipboard.CopyCutTypeEnum.Copy) ? "Copy" : "Move"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)  return;
            
            // Copy or cut matters only for local-to-local and remote-to-remote, so only those two
            // helpers receive CopyCutType.
            if (DirectoryControl == FileTransferWindow.DirectoryControlType.Local)
            {
                if (this._parentWindow.NodeClipboardObject.SourceDirectoryType == FileTransferWindow.DirectoryControlType.Local)
                {
                    // On failure the worker is asked to cancel, and the method returns before
                    // ClearNodes, so the clipboard is kept.
                    if (!LocalToLocal(targetNode, sourceNodes, this._parentWindow.NodeClipboardObject.CopyCutType)) { pasteBackgroundWorker.CancelAsync(); return; }
                }
                else
                {
                    if (!RemoteToLocal(targetNode, sourceNodes)) { pasteBackgroundWorker.CancelAsync(); return; }
                }
            }
            else
            {
                if (this._parentWindow.NodeClipboardObject.SourceDirectoryType == FileTransferWindow.DirectoryControlType.Local)
                {
                    if (!this.LocalToRemote(targetNode, sourceNodes)) { pasteBackgroundWorker.CancelAsync(); return; }
                }
                else
                {
                    if (!RemoteToRemote(targetNode, sourceNodes, this._parentWindow.NodeClipboardObject.CopyCutType)) { pasteBackgroundWorker.CancelAsync(); return; }
                }
            }

            // Reached only when the chosen helper reported success.
            this._parentWindow.NodeClipboardObject.ClearNodes();
        }
        #endregion

        #region LoadTreeLocal Methods
        /// <summary>
        /// Builds a new drive-loading worker with its handlers attached. LoadTree calls this to
        /// replace a busy worker, because a BackgroundWorker cannot be restarted while it is
        /// running.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private BackgroundWorker CreateNewLoadDrivesBackgroundWorker()
        {
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += localDriveLoad_DoWork;
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.RunWorkerCompleted += localDriveLoad_RunWorkerCompleted;

            return backgroundWorker;
        }

        /// <summary>
        /// Builds a new directory-loading worker, used the same way as the drive worker factory
        /// above.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private BackgroundWorker CreateNewLoadDirectoryBackgroundWorker()
        {
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += localDirectoryLoad_DoWork;
            backgroundWorker.RunWorkerCompleted += localDirectoryLoad_RunWorkerCompleted;

            return backgroundWorker;
        }

        /// <summary>
        /// The arguments are packed in the fixed order path, includeRoot, rootNode,
        /// includeSubdirectories. localDirectoryLoad_DoWork reads them back by index, so the two
        /// must change together. A busy worker is cancelled and replaced, and the old one stops
        /// once it sees CancellationPending.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void LoadTreeLocal(string path, bool includeRoot, TreeNode rootNode, bool includeSubdirectories)
        {
            object[] parms = { path, includeRoot, rootNode, includeSubdirectories };

            if (this.localDirectoryLoad.IsBusy)
            {
                this.localDirectoryLoad.CancelAsync();
                this.localDirectoryLoad = CreateNewLoadDirectoryBackgroundWorker();
            }
            this.localDirectoryLoad.RunWorkerAsync(parms);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void LoadTreeLocal(string path)
        {
            // Same as the overload above with includeRoot true, no explicit target (so the
            // selected node is used), and false for the last flag.
            object[] parms = { path, true, null, false };

            if (this.localDirectoryLoad.IsBusy)
            {
                this.localDirectoryLoad.CancelAsync();
                this.localDirectoryLoad = CreateNewLoadDirectoryBackgroundWorker();
            }
            this.localDirectoryLoad.RunWorkerAsync(parms);
        }

        // Asynchronous event handler for loading drives
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void localDriveLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            // The argument is the DriveInfo array that LoadTree passed to RunWorkerAsync.
            DriveInfo[] arguments = (DriveInfo[])e.Argument;

            // UpdateStatus and SetLoadingImageVisible are called from the worker thread. The
            // completion handler clears both only when the load was not cancelled.
            UpdateStatus("Loading Drives...");
            SetLoadingImageVisible(true);
            LoadDrive(worker, arguments);

            // Setting e.Cancel makes the completion handler skip its UI reset, because a cancelled
            // load has been replaced by another load.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            SetTreeViewBeginEndUpdate(TreeViewUpdateType.EndUpdate);
        }

        // Asynchronous operation completed
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void localDriveLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On cancel, the status text and the loading image are left as they are. The
            // replacement worker sets them again itself.
            if (e.Cancelled) return;

            UpdateStatus("");
            SetLoadingImageVisible(false);
            // Expands the first top-level node and any ancestors it has.
            if (this.treeFolder.Nodes.Count > 0) ExpandTreeViewNode(this.treeFolder, this.treeFolder.Nodes[0], true);

            this.Cursor = Cursors.Default;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void localDirectoryLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            // The argument is the object array built by LoadTreeLocal(string, ...), read back in
            // the same order.
            object[] arguments = (object[])e.Argument;

            UpdateStatus(string.Format("Loading {0}...", arguments[0].ToString()));
            SetLoadingImageVisible(true);
            // The flags make a round trip through ToString and Convert.ToBoolean. For example,
            // true becomes "True" and then true again. A null target is passed as null, so the
            // worker overload falls back to the selected node.
            if (arguments[2] != null) LoadTreeLocal(worker, arguments[0].ToString(), Convert.ToBoolean(arguments[1].ToString()), (TreeNode)arguments[2], Convert.ToBoolean(arguments[3].ToString()));
            else LoadTreeLocal(worker, arguments[0].ToString(), Convert.ToBoolean(arguments[1].ToString()), null, Convert.ToBoolean(arguments[3].ToString()));

            // A cancel here means a newer load has taken over, so the completion handler leaves
            // the UI to that load.
            if (worker.CancellationPending) e.Cancel = true;
        }

        // Asynchronous operation completed
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void localDirectoryLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The status and loading image are reset only for loads that were not cancelled. The
            // EndUpdate here is posted after the one in LoadTreeLocal's finally block.
            if (e.Cancelled) return;

            UpdateStatus("");
            SetLoadingImageVisible(false);
            if (this.treeFolder.Nodes.Count > 0) ExpandTreeViewNode(this.treeFolder, this.treeFolder.Nodes[0], true);
            SetTreeViewBeginEndUpdate(TreeViewUpdateType.EndUpdate);
        }
        #endregion

        #region Thread Safe Functions to access Controls
        #region TreeView
        #region Treeview Delegates
        /// <summary>
        /// Each delegate matches the signature of its helper below, so a helper can post itself to
        /// the UI thread with BeginInvoke.
        /// </summary>
        private delegate void SetTreeViewNodePropertiesCallback(TreeViewMS control, TreeNode node, string fullPath, NodeProperty nodeProperty);
        private delegate void RemoveTreeViewNodeCallback(TreeNode node);
        private delegate void ClearTreeViewNodesCallback(TreeNode node);
        private delegate void ExpandTreeViewNodeCallback(TreeViewMS control, TreeNode node, bool expand);
        private delegate void SetTreeViewControlSelecteNodeCallback(TreeViewMS control, TreeNode selectedNode);
        private delegate void AddTreeViewControlNodesCallback(TreeViewMS control, TreeNode parentNode, TreeNode[] nodes);
        private delegate void AddTreeViewControlNodeCallback(TreeViewMS control, TreeNode parentNode, TreeNode node);
        private delegate TreeNodeCollection GetTreeViewControlNodesCallback(TreeViewMS control);
        private delegate void TreeViewBeginUpdateEndUpdateEventHandler(TreeViewUpdateType treeViewUpdateType);

        /// <summary>
        /// Chooses whether SetTreeViewBeginEndUpdate calls BeginUpdate or EndUpdate on treeFolder.
        /// </summary>
        private enum TreeViewUpdateType
        {
            BeginUpdate,
            EndUpdate
        }
        #endregion
        #region Treeview Events
        /// <summary>
        /// Updates a node's status, text and colours from any thread. The node is looked up by Name
        /// in treeFolder, whatever control is passed in. It is changed only when exactly one node
        /// matches; no match, or several nodes with the same Name, changes nothing.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetTreeViewNodeProperties(TreeViewMS control, TreeNode node, string fullPath, NodeProperty nodeProperty)
        {
            if (this.treeFolder.InvokeRequired)
            {
                SetTreeViewNodePropertiesCallback d = new SetTreeViewNodePropertiesCallback(SetTreeViewNodeProperties);
                this.BeginInvoke(d, new object[] { control, node, fullPath, nodeProperty });
            }
            else
            {
                // Find searches all levels of the tree, and the key is trimmed first, so the
                // caller's node only needs the same path in its Name and may be a copy.
                TreeNode[] nodes = this.treeFolder.Nodes.Find(node.Name.Trim(), true);
                if (nodes.Length == 1)
                {
                    SetNodeStatus(ref nodes[0], nodeProperty.NodeStatus);
                    // The StatusText is cleared on the caller's NodeProperty object, not on the
                    // node.
                    if (nodeProperty.NodeStatus == NodeStatusType.Failed) nodeProperty.StatusText = ""; 
                     
                    if (fullPath == null) nodes[0].Text = BuildNodeText(nodes[0]); else nodes[0].Text = BuildNodeText(nodes[0]);
                    
                    nodes[0].BackColor = nodeProperty.BackgroundColor;
                    nodes[0].ForeColor = nodeProperty.ForeColor;
                }
            }
        }

        /// <summary>
        /// Removes the node from whichever collection holds it. From a worker thread the removal is
        /// posted, and the caller does not wait for it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void RemoveTreeViewNode(TreeNode node)
        {
            if (this.treeFolder.InvokeRequired)
            {
                RemoveTreeViewNodeCallback d = new RemoveTreeViewNodeCallback(RemoveTreeViewNode);
                this.BeginInvoke(d, new object[] { node });
            }
            else
            {
                node.Remove();
            }
        }

        /// <summary>
        /// A null node clears the whole tree. Any other node loses only its children.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ClearTreeViewNodes(TreeNode node)
        {
            if (this.treeFolder.InvokeRequired)
            {
                ClearTreeViewNodesCallback d = new ClearTreeViewNodesCallback(ClearTreeViewNodes);
                this.BeginInvoke(d, new object[] { node });
            }
            else
            {
                if (node == null)
                {
                    this.treeFolder.Nodes.Clear();
                    // Mono keeps a removed node as SelectedNode, and a listing loaded next would go
                    // under it.
                    this.treeFolder.SelectedNode = null;
                }
                else
                {
                    node.Nodes.Clear();
                }
            }
        }

        /// <summary>
        /// A null node stands for the first top-level node, and an empty tree returns without doing
        /// anything. Expanding walks up the parents one level at a time. For example, for
        /// "C:\Data\Logs" it expands Logs, then Data, then C:\, so the node is visible. Each step
        /// finds the parent again by Name and needs a single match. Collapsing affects only the
        /// node itself.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ExpandTreeViewNode(TreeViewMS control, TreeNode node, bool expand)
        {
            if (this.treeFolder.InvokeRequired)
            {
                ExpandTreeViewNodeCallback d = new ExpandTreeViewNodeCallback(ExpandTreeViewNode);
                this.BeginInvoke(d, new object[] { control, node, expand });
            }
            else
            {
                if (node == null)
                {
                    if (control.Nodes.Count <= 0) return;
                    ExpandTreeViewNode(this.treeFolder, this.treeFolder.Nodes[0], expand);
                }
                else
                {
                    TreeNode[] nodes = this.treeFolder.Nodes.Find(node.Name.Trim(), true);

                    if (nodes.Length == 1)
                    {
                        if (expand)
                        {
                            nodes[0].Expand();
                            TreeNode parentNode = nodes[0].Parent;
                            if (parentNode == null) return;
                            ExpandTreeViewNode(control, parentNode, expand);
                        }
                        else
                        {
                            nodes[0].Collapse();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Because every helper here posts with BeginInvoke, the BeginUpdate and EndUpdate calls
        /// run on the UI thread in the order they were posted, along with the node changes posted
        /// between them.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetTreeViewBeginEndUpdate(TreeViewUpdateType treeViewUpdateType)
        {
            if (this.treeFolder.InvokeRequired)
            {
                TreeViewBeginUpdateEndUpdateEventHandler d = new TreeViewBeginUpdateEndUpdateEventHandler(SetTreeViewBeginEndUpdate);
                this.BeginInvoke(d, new object[] { treeViewUpdateType });
            }
            else
            {
                if (treeViewUpdateType == TreeViewUpdateType.BeginUpdate)
                    this.treeFolder.BeginUpdate();
                else
                    this.treeFolder.EndUpdate();
            }
        }

        /// <summary>
        /// Any exception raised while setting the selection is swallowed, so a failed selection
        /// leaves the old one in place.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetSelectTreeNode(TreeViewMS control, TreeNode selectedNode)
        {
            if (this.treeFolder.InvokeRequired)
            {
                SetTreeViewControlSelecteNodeCallback d = new SetTreeViewControlSelecteNodeCallback(SetSelectTreeNode);
                this.BeginInvoke(d, new object[] { control, selectedNode });
            }
            else
            {
                try
                {
                    control.SelectedNode = selectedNode;
                }
                catch { }
            }
        }

        /// <summary>
        /// Adds the nodes in one batch under parentNode, or at the top level when it is null.
        /// Unlike AddTreeViewNode, it does not check for nodes already present with the same Name.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void AddTreeViewNodes(TreeViewMS control, TreeNode parentNode, TreeNode[] nodes)
        {
            if (this.treeFolder.InvokeRequired)
            {
                AddTreeViewControlNodesCallback d = new AddTreeViewControlNodesCallback(AddTreeViewNodes);
                this.BeginInvoke(d, new object[] { control, parentNode, nodes });
            }
            else
            {
                if (parentNode == null)
                {
                    this.treeFolder.Nodes.AddRange(nodes);
                }
                else
                {
                    parentNode.Nodes.AddRange(nodes);
                }
            }
        }

        /// <summary>
        /// At the top level the node is simply added. Under a parent, a node with the same Name
        /// found by FindNodeByName is removed first, so reloading a path replaces its node. That
        /// removal runs directly because this branch is already on the UI thread.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void AddTreeViewNode(TreeViewMS control, TreeNode parentNode, TreeNode node)
        {
            if (this.treeFolder.InvokeRequired)
            {
                AddTreeViewControlNodeCallback d = new AddTreeViewControlNodeCallback(AddTreeViewNode);
                this.BeginInvoke(d, new object[] { control, parentNode, node });
            }
            else
            {
                if (parentNode == null)
                {
                    this.treeFolder.Nodes.Add(node);
                }
                else
                {
                    TreeNode tNode = FindNodeByName(node.Name, parentNode, false);
                    if (tNode != null) RemoveTreeViewNode(tNode);
                    parentNode.Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// From a worker thread this waits on EndInvoke until the UI thread returns the collection.
        /// The collection returned is the live Nodes collection of the tree.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private TreeNodeCollection GetTreeViewNodes(TreeViewMS control)
        {
            if (this.treeFolder.InvokeRequired)
            {
                GetTreeViewControlNodesCallback d = new GetTreeViewControlNodesCallback(GetTreeViewNodes);
                IAsyncResult result = this.BeginInvoke(d, new object[] { control });
                return (TreeNodeCollection)this.EndInvoke(result);
            }
            else
            {
                return this.treeFolder.Nodes;
            }
        }
        #endregion

        /// <summary>
        /// Returns the FullPath of the first top-level node, or "" when the tree is empty. For a
        /// top-level node, FullPath is its Text, for example "C:\" for a local drive root.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private string GetRootNodePath()
        {
            if (this.treeFolder.Nodes.Count > 0)
                return this.treeFolder.Nodes[0].FullPath;
            else
                return "";
        }
        #endregion
        #endregion
    }
}
