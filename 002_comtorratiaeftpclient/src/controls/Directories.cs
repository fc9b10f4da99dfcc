/*
 * Shows a local or remote directory tree in a Windows Forms user control and keeps each node's
 * state inside its TreeNode Tag. Initialize ties the control to a FileTransferWindow and routes
 * that window's response, diagnose, size and clipboard events to handlers here, so it has to run
 * before those events arrive. Local listings come in as DirectoryRequest objects and are turned
 * into nodes by LoadTreeLocal and its nested builder. XML listings are walked recursively by
 * LoadTree. The node's type, process IDs, date, size, root flag, full-path flag and status share
 * one pipe-delimited Tag string, which the Get/Set helpers parse and rewrite as a whole.
 */
using com.torratia.eftp.client.windows;
using com.torratia.filetransfer;
using com.torratia.filetransfer.requestobjects;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace com.torratia.eftp.client.controls
{
    /// <summary>
    /// Version 1.0.1.3.
    /// </summary>
    public partial class Directories : UserControl
    {
        internal event AttachmentHandlingEvent AttachmentReceiving;
        public event StatusMessageEventHandler StatusMessageEvent;

        public event TreeFolderLoadedEventHandler TreeFolderLoadedEvent;

        #region NodeTagParts

        /// <summary>
        /// Parsed form of a node's Tag string. A fresh instance holds the values reported for a
        /// node with no Tag: Clear status, no process IDs, the current time, size 0 and both flags
        /// false.
        /// </summary>
        public class NodeTagParts
        {
            private com.torratia.filetransfer.FileDirectoryType _fileDirectoryType;
            public com.torratia.filetransfer.FileDirectoryType FileDirectory
            {
                get { return _fileDirectoryType; }
                set { _fileDirectoryType = value; }
            }

            /// <summary>
            /// Starts as the time the instance is created. When read from a Tag whose date field
            /// will not parse, TryParse leaves DateTime.MinValue here instead.
            /// </summary>
            public DateTime LastModifiedDate = DateTime.Now;

            public long Size;

            public bool IsRoot;

            public bool FullPathReceived;

            private NodeStatusType _nodeStatus = NodeStatusType.Clear;
            public NodeStatusType NodeStatus
            {
                get { return _nodeStatus; }
                set { _nodeStatus = value; }
            }

            /// <summary>
            /// SetNodeProcessID keeps this list free of duplicates. In the Tag the IDs are joined
            /// by ':' inside a '|'-separated record, so no ID may contain either character.
            /// </summary>
            private List<string> _processIDs = new List<string>();
            public List<string> ProcessIDs
            {
                get { return _processIDs; }
                set { _processIDs = value; }
            }

            public NodeTagParts() { }
        }

        #endregion

        private const int MAX_PATH_HISTORY = 8;

        private const string LOCAL = "Local";
        private const string REMOTE = "Remote";

        private const int MAX_NUMBER_OF_EMAILS = 20;

        //From API Signature.NET - http://www.pinvoke.net/default.aspx/user32.sendmessage
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SendMessage(System.Runtime.InteropServices.HandleRef hWnd, int msg, int wParam, System.IntPtr lParam);//Added this original function because I need it to return an int without having to call UpdateWindow() after the function returns

        //From API Signature.NET - http://www.pinvoke.net/default.aspx/user32.sendmessage
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SendMessage(int hWnd, int msg, int wParam, string text);

        /// <summary>
        /// Returns the control's own list object, so a caller that adds to or clears the result
        /// changes the control's state directly.
        /// </summary>
        public List<string> ProcessIDs
        {
            get
            {
                return _processIDs;
            }

            set
            {
                _processIDs = value;
            }
        }

        /// <summary>
        /// TV_FIRST + 15 gives 0x110F, the Win32 tree-view message that returns the handle of the
        /// edit box used while a label is being edited. WM_SETTEXT is the standard message that
        /// replaces a window's text.
        /// </summary>
        private const int TV_FIRST = 0x1100;
        private const int WM_SETTEXT = 0x000C;
        private const int TVM_GETEDITCONTROL = (TV_FIRST + 15);

        private List<string> _processIDs = new List<string>();

        private FileTransferWindow _parentWindow;
        /// <summary>
        /// Public alongside the DirectoryControl property. Assigning this field directly skips the
        /// header label update that the property setter performs.
        /// </summary>
        public FileTransferWindow.DirectoryControlType _directoryControl;
        private TreeNode _treeNodeSelectedByMouseUpPosition;
        private TreeNode OldNode;
        private TreeNode OriginalNode = new TreeNode();
        private TreeNode DragSourceNode = new TreeNode();
        private bool DirectoryChangeInPlay;
        private bool initialLoad;
        private BackgroundWorker localDriveLoad;
        private BackgroundWorker pasteBackgroundWorker;
        private BackgroundWorker dragDropBackgroundWorker;

        private IContainer components;
        private Panel panelHeader;
        private ComboBox cboPath;
        private Label lblDesc;
        private Panel panelMain;
        private TreeViewMS treeFolder;
        private ImageList treeFolderImageList;
        private ContextMenuStrip remoteContextMenuStrip;
        private ToolStripMenuItem toolStripMenuItemDownload;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemCreateDirectory;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private ToolStripMenuItem toolStripMenuItemRename;
        private ToolStripMenuItem resetToolStripMenuItem;
        private Button cmdUpFolder;
        private ImageList formImages;
        private CheckBox chkIncludeSize;
        private ErrorProvider errorProvider1;
        private ToolStripMenuItem startRootFromHereToolStripMenuItem;
        private Button cmdHome;
        private Button cmdRefresh;
        private Button cmdLocalBrowse;
        private ToolStripMenuItem expandDirectoryToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private CheckBox cbAlwaysRetrieveFullFolderStructure;
        private BackgroundWorker localDirectoryLoad;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ToolStripSeparator toolStripSeparatorSearch;
        private ToolStripMenuItem openContainingFolderToolStripMenuItem;
        private ToolStripSeparator toolStripSeparatorOpenContainingFolder;
        private Button cmdSearch;
        private ToolStripMenuItem expandAllSubdirectoriesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private PictureBox loading;

        public string SelectedDirectory
        {
            get
            {
                // A folder chosen from the box is kept by its value (a special folder's name, or
                // "HOME"), so that it can be opened again; a typed path is kept by its text.
                foreach (com.torratia.common.controls.ComboBoxItem item in cboPath.Items)
                    if (item.ItemDisplay == cboPath.Text) return item.ItemValue.ToString();
                return cboPath.Text;
            }
        }

        /// <summary>
        /// Used to indicate if the directories control loads fully or expands on an individual directory
        /// </summary>
        public enum ExpandOrRefreshModeType
        {
            Expand,
            Refresh
        }

        /// <summary>
        /// Computed from the checkbox on every read, so there is no stored mode to keep in sync:
        /// checked gives Refresh and unchecked gives Expand.
        /// </summary>
        public ExpandOrRefreshModeType ExpandOrRefreshMode
        {
            get
            {
                if (cbAlwaysRetrieveFullFolderStructure.Checked)
                    return ExpandOrRefreshModeType.Refresh;
                else
                    return ExpandOrRefreshModeType.Expand;
            }
        }

        public com.torratia.eftp.client.windows.FileTransferWindow.DirectoryControlType DirectoryControl
        {
            get { return _directoryControl; }
            // Any value other than Local, Remote included, makes the header show "Remote".
            set
            {
                _directoryControl = value;

                //begin set description label
                if(_directoryControl == com.torratia.eftp.client.windows.FileTransferWindow.DirectoryControlType.Local)
                    lblDesc.Text = Directories.LOCAL;
                else
                    lblDesc.Text = Directories.REMOTE;
                //end set description label
            }
        }

        public Directories()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Routes every response event the parent window raises to a handler here, so this has to
        /// run before requests are sent. Nothing here removes the subscriptions. Each extra call
        /// adds another set, so a second call would make every handler run twice per event.
        /// </summary>
        internal void Initialize(FileTransferWindow parentWindow)
        {
            _parentWindow = parentWindow;

            //assign events
            _parentWindow.DirectoryResponse += new DirectoryResponseEvent(_parentWindow_DirectoryResponse);
            _parentWindow.DriveResponse += new DriveResponseEvent(_parentWindow_DriveResponse);
            _parentWindow.RenameRequestResponse += new RenameRequestResponseEvent(_parentWindow_RenameRequestResponse);
            _parentWindow.FileDeleteResponse += new FileDeleteResponseEvent(_parentWindow_FileDeleteResponse);
            _parentWindow.RemoveDirectoryResponse += new RemoveDirectoryResponseEvent(_parentWindow_RemoveDirectoryResponse);
            _parentWindow.MakeDirectoryResponse += new MakeDirectoryResponseEvent(_parentWindow_MakeDirectoryResponse);
            _parentWindow.FileFindRequestResponse += new FileFindRequestResponseEvent(_parentWindow_FileFindRequestResponse);
            _parentWindow.FilePutRequestResponse += new FilePutRequestResponseEvent(_parentWindow_FilePutRequestResponse);
            _parentWindow.FileCopyRequestResponse += new FileCopyRequestResponseEvent(_parentWindow_FileCopyRequestResponse);
            _parentWindow.FileRequestResponse += new FileRequestResponseEvent(_parentWindow_FileRequestResponse);
            _parentWindow.FileMoveRequestResponse += new FileMoveRequestResponseEvent(_parentWindow_FileMoveRequestResponse);
            _parentWindow.DiagnoseChange += new DiagnoseChangeEvent(_parentWindow_DiagnoseChange);
            _parentWindow.IncludeSizesChange += new IncludeSizesChangeEvent(_parentWindow_IncludeSizesChange);
            _parentWindow.MultipartReceived += new MultipartReceivedEvent(_parentWindow_MultipartReceived);
            _parentWindow.RemoveQueuedItemEvent += new FileTransferWindow.RemoveQueuedItemEventHandler(_parentWindow_RemoveQueuedItemEvent);
            _parentWindow.NodeClipboardChangeEvent += new FileTransferWindow.NodeClipboardChangeEventHandler(_parentWindow_NodeClipboardChangeEvent);
        }

        #region SetPasteToolStripMenuItemVisible

        private delegate void SetPasteToolStripMenuItemVisibleCallback(bool visible);

        /// <summary>
        /// Can be called from worker threads. Off the UI thread it queues itself through
        /// BeginInvoke and returns at once, so the item may change only after the caller has moved
        /// on. On the UI thread it sets Visible directly.
        /// </summary>
        private void SetPasteToolStripMenuItemVisible(bool visible)
        {
            if (this.InvokeRequired == true)
            {
                SetPasteToolStripMenuItemVisibleCallback d = new SetPasteToolStripMenuItemVisibleCallback(SetPasteToolStripMenuItemVisible);
                this.BeginInvoke(d, new object[] { visible });
            }
            else
            {
                this.pasteToolStripMenuItem.Visible = visible;
            }
        }

        #endregion

        private void _parentWindow_NodeClipboardChangeEvent(int numberOfNodes)
        {
            // Paste is shown only while the parent's node clipboard holds something. A count of 0
            // hides it, and any other count, negative included, shows it.
            if (numberOfNodes == 0)
                SetPasteToolStripMenuItemVisible(false);
            else
                SetPasteToolStripMenuItemVisible(true);
        }

        void _parentWindow_RemoveQueuedItemEvent(string processID)
        {
            IsInProcessIDs(processID, true);
        }

        private void ExpandAllNodes()
        {
           treeFolder.ExpandAll();
        }

        private void _parentWindow_IncludeSizesChange(object source, EventArgs args)
        {
            // Only the remote tree shows sizes, so the local control ignores the toggle.
            if (this.DirectoryControl == FileTransferWindow.DirectoryControlType.Remote)
            {
                // The cast requires the sender to be the toggled ToolStripMenuItem. Any other
                // sender throws InvalidCastException here.
                ToolStripMenuItem menuItem = (ToolStripMenuItem)source;

                //turn on
                if (menuItem.Checked)
                    chkIncludeSize.Visible = true;
                else
                {
                    // Sizes were being displayed, so the box is unchecked and node texts are
                    // rebuilt starting from the first root node. An empty tree has nothing to
                    // reset.
                    if (chkIncludeSize.Checked)
                    {
                        chkIncludeSize.Checked = false;
                        if (this.treeFolder.Nodes.Count > 0)
                            this.ResetAllNodesText(treeFolder.Nodes[0]);//start with the root directory node
                    }
                    chkIncludeSize.Visible = false;
                }

            }
        }

        /// <summary>
        /// Adds or removes the diagnostic "Get TreeNode Data" context-menu item. The item is found
        /// by its Name, compared case-insensitively, so repeated activations never add a second
        /// copy, and deactivating with no item present does nothing.
        /// </summary>
        private void _parentWindow_DiagnoseChange(object source, DiagnoseEventArgs args)
        {
            ToolStripMenuItem menuItem = null;
            foreach (ToolStripItem item in remoteContextMenuStrip.Items)
            {
                if (String.Compare(item.Name, "GetTreeNodeData", true) == 0)
                {
                    menuItem = (ToolStripMenuItem)item;
                    break;
                }
            }

            if (args.DiagnoseEventMode == DiagnoseEventArgs.DiagnoseEventModeType.Deactivated)
            {
                if (menuItem == null)
                    return;

                remoteContextMenuStrip.Items.Remove(menuItem);
            }
            else
            {
                if (menuItem == null)
                {
                    menuItem = new ToolStripMenuItem("Get TreeNode Data");
                    menuItem.Name = "GetTreeNodeData";
                    menuItem.Click += new EventHandler(treeNodeDataMenuItem_Click);
                    remoteContextMenuStrip.Items.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Loads every request whose Result is Success and skips the others silently. includeRoot
        /// is decided once, before any loading. If the tree starts empty, each request in the batch
        /// is added with its own top node, even though the first load makes the tree non-empty.
        /// EndUpdate runs in finally, so redrawing resumes even when a load throws.
        /// </summary>
        internal void LoadTreeLocal(List<DirectoryRequest> list, TreeNode rootNode)
        {
            try
            {
                SetTreeViewBeginEndUpdate(TreeViewUpdateType.BeginUpdate);

                bool includeRoot = (this.treeFolder.Nodes.Count == 0) ? true : false;

                foreach (DirectoryRequest request in list)
                {
                    if (request.Result == ResultType.Success)
                        LoadTreeLocal(request, ref rootNode, includeRoot);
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
        /// Builds one directory node for directoryRequest, holding its child directories, their
        /// files and its own files, and appends it to rootNode as the very last step. Because of
        /// that order, an exception anywhere in the build is only logged and leaves rootNode
        /// unchanged. A root node shows the full request path, for example C:\Data. Any other node
        /// shows only the last segment, Data.
        /// </summary>
        private void LoadTreeLocalNested(DirectoryRequest directoryRequest, ref TreeNode rootNode, bool isRoot)
        {
            try
            {
                TreeNode directoryNode = new TreeNode((isRoot) ? directoryRequest.Path : new DirectoryInfo(directoryRequest.Path).Name);
                List<TreeNode> formattedNodes = new List<TreeNode>();

                directoryNode.Name = directoryRequest.Path;
                if (isRoot)
                    SetNodeIsRoot(ref directoryNode, true);
                SetNodeFileDirectoryType(ref directoryNode, com.torratia.filetransfer.FileDirectoryType.Directory);
                // The full-path flag copies this request's IncludeChildDirectories. The same flag
                // goes to every node built at this level: the directory, its child directories,
                // their files and its own files.
                SetNodeFullPathReceived(ref directoryNode, directoryRequest.IncludeChildDirectories);
                directoryNode.ImageKey = "folder.jpg";

                // Sizes go into the tag and the display text only when the request asked for them.
                // Otherwise the tag size stays 0 and the text is the bare name.
                if (directoryRequest.IncludeSize)
                {
                    SetNodeSize(ref directoryNode, directoryRequest.Size);
                    directoryNode.Text = BuildNodeText(directoryNode);
                }

                TreeNode childDirectoryNode;
                TreeNode fileNode;
                foreach (DirectoryRequest d in directoryRequest.ChildDirectories)
                {
                    childDirectoryNode = new TreeNode(new DirectoryInfo(d.Path).Name);
                    childDirectoryNode.ImageKey = "folder.jpg";
                    // Path.Combine returns d.Path unchanged when it is rooted. A relative d.Path
                    // is joined onto the trimmed parent path instead, for example C:\Data plus
                    // Logs gives C:\Data\Logs.
                    childDirectoryNode.Name = Path.Combine(directoryRequest.Path.Trim(), d.Path);
                    if (directoryRequest.IncludeSize)
                    {
                        SetNodeSize(ref childDirectoryNode, d.Size);
                        childDirectoryNode.Text = BuildNodeText(childDirectoryNode);
                    }
                    SetNodeFileDirectoryType(ref childDirectoryNode, com.torratia.filetransfer.FileDirectoryType.Directory);
                    SetNodeFullPathReceived(ref childDirectoryNode, directoryRequest.IncludeChildDirectories);


                    // Grandchild directories are built by recursion onto childDirectoryNode, which the
                    // recursive call treats as its rootNode.
                    foreach (DirectoryRequest dr in d.ChildDirectories)
                        LoadTreeLocalNested(dr, ref childDirectoryNode, false);

                    foreach (FileRequest fr in d.Files)
                    {
                        fileNode = new TreeNode(new DirectoryInfo(fr.Name).Name);
                        fileNode.ImageKey = "file.jpg";
                        fileNode.Name = Path.Combine(directoryRequest.Path.Trim(), fr.Name);
                        if (directoryRequest.IncludeSize)
                        {
                            SetNodeSize(ref fileNode, fr.Size);
                            fileNode.Text = BuildNodeText(fileNode);
                        }
                        SetNodeFileDirectoryType(ref fileNode, com.torratia.filetransfer.FileDirectoryType.File);
                        SetNodeFullPathReceived(ref fileNode, directoryRequest.IncludeChildDirectories);
                        childDirectoryNode.Nodes.Add(fileNode);
                    }

                    formattedNodes.Add(childDirectoryNode);
                }

                foreach (FileRequest fr in directoryRequest.Files)
                {
                    fileNode = new TreeNode(new DirectoryInfo(fr.Name).Name);
                    fileNode.ImageKey = "file.jpg";
                    fileNode.Name = Path.Combine(directoryRequest.Path.Trim(), fr.Name);
                    if (directoryRequest.IncludeSize)
                    {
                        SetNodeSize(ref fileNode, fr.Size);
                        fileNode.Text = BuildNodeText(fileNode);
                    }
                    SetNodeFileDirectoryType(ref fileNode, com.torratia.filetransfer.FileDirectoryType.File);
                    SetNodeFullPathReceived(ref fileNode, directoryRequest.IncludeChildDirectories);
                    formattedNodes.Add(fileNode);
                }

                // formattedNodes holds the child directories first and then the files, and
                // AddRange keeps that order under the node.
                directoryNode.Nodes.AddRange(formattedNodes.ToArray());
                formattedNodes.Clear();

                rootNode.Nodes.Add(directoryNode);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Builds the nodes for one request and attaches them to rootNode, or to the selected node
        /// when rootNode is null. includeRoot decides whether the directory node itself is inserted
        /// or only its contents.
        /// </summary>
        private void LoadTreeLocal(DirectoryRequest directoryRequest, ref TreeNode rootNode, bool includeRoot)
        {
            try
            {
                SetTreeViewBeginEndUpdate(TreeViewUpdateType.BeginUpdate);

                // Built under a detached container, so a failed build adds nothing. Afterwards the
                // container holds the one built node, or none if the build threw.
                TreeNode container = new TreeNode();
                LoadTreeLocalNested(directoryRequest, ref container, true);

                TreeNode selectedNode;
                // With no explicit target, the nodes go under the tree's currently selected node.
                // If that is also null, they become top-level nodes further down.
                if (rootNode == null)
                {
                    selectedNode = this.GetTreeViewSelectedNode(treeFolder);
                }
                else
                    selectedNode = rootNode;


                TreeNode[] nodeArr = new TreeNode[container.Nodes.Count];
                container.Nodes.CopyTo(nodeArr, 0);

                if (selectedNode != null)
                {
                    if (includeRoot == true)
                    {
                        // The built directory node itself is inserted, so the directory appears as
                        // a new entry beneath the target. An empty array, left by a failed build,
                        // goes through AddTreeViewNodes.
                        if (nodeArr.Length == 1)
                            this.AddTreeViewNode(treeFolder, selectedNode, nodeArr[0]);
                        else
                            this.AddTreeViewNodes(treeFolder, selectedNode, nodeArr);

                        ExpandTreeViewNode(this.treeFolder, selectedNode, true);
                    }
                    else
                    {
                        // The target already stands for this directory, so the built node is
                        // discarded and only its children are moved under the target. With no
                        // built node, nothing is added but the target is still expanded.
                        if (nodeArr.Length == 1)
                        {
                            TreeNode[] childNodes = new TreeNode[nodeArr[0].Nodes.Count];
                            nodeArr[0].Nodes.CopyTo(childNodes, 0);
                            this.AddTreeViewNodes(this.treeFolder, selectedNode, childNodes);
                        }

                        ExpandTreeViewNode(this.treeFolder, selectedNode, true);
                    }
                }
                else
                {
                    AddTreeViewNodes(this.treeFolder, null, nodeArr);

                    // The first top-level node is expanded only on the UI thread. From a worker
                    // thread the nodes are added but left collapsed.
                    if (treeFolder.InvokeRequired == false)
                        if (treeFolder.Nodes.Count > 0)
                            ExpandTreeViewNode(this.treeFolder, treeFolder.Nodes[0], true);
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
        /// Adds one tree node under treeNode for each child element of rootXmlNode, recursing into
        /// directory elements depth-first. The Begin/End update pair wraps every level, including
        /// the nested calls.
        /// </summary>
        internal void LoadTree(TreeNode treeNode, XmlNode rootXmlNode, string replaceOldValue, string replaceNewValue)
        {
            try
            {
                XmlNodeList nodes = rootXmlNode.ChildNodes;
                string name;
                long size;
                DateTime lastModified;

                SetTreeViewBeginEndUpdate(TreeViewUpdateType.BeginUpdate);

                foreach (XmlNode node in nodes)
                {
                    // The name is trimmed before replaceOldValue is swapped for replaceNewValue.
                    // string.Replace throws when replaceOldValue is null or empty, and the catch
                    // then ends this level's loop after logging.
                    name = node.Attributes.GetNamedItem("Name").Value.Trim().Replace(replaceOldValue, replaceNewValue);

                    // Size is optional and falls back to 0. Name, LastModified and Type are
                    // required. A missing one, or an unparsable LastModified, throws and stops the
                    // rest of this level.
                    size = 0;
                    if (node.Attributes.GetNamedItem("Size") != null)
                        size = long.Parse(node.Attributes.GetNamedItem("Size").Value);
                    lastModified = DateTime.Parse(node.Attributes.GetNamedItem("LastModified").Value);

                    // Type is compared with the enum names exactly and case-sensitively. Any other
                    // value, such as "directory", skips the element without adding a node.
                    if (node.Attributes.GetNamedItem("Type").Value == com.torratia.filetransfer.FileDirectoryType.Directory.ToString())
                    {
                        // The text shows only the last path segment, for example Logs for
                        // /var/Logs, while Name keeps the whole replaced path.
                        TreeNode child = new TreeNode(new DirectoryInfo(name).Name);
                        child.Name = name;
                        SetNodeFileDirectoryType(ref child, com.torratia.filetransfer.FileDirectoryType.Directory);
                        SetNodeSize(ref child, size);
                        child.ImageKey = "folder.jpg";
                        AddTreeViewNode(this.treeFolder, treeNode, child);

                        // Each recursive call has its own try, so a bad element deep down stops
                        // only its own level and its later siblings. This loop then carries on
                        // with the next element.
                        LoadTree(child, node, replaceOldValue, replaceNewValue);
                    }
                    else if (node.Attributes.GetNamedItem("Type").Value == com.torratia.filetransfer.FileDirectoryType.File.ToString())
                    {
                        TreeNode child = new TreeNode(new FileInfo(name).Name);
                        child.ImageKey = "file.jpg";
                        child.Name = name;
                        SetNodeSize(ref child, size);
                        SetNodeFileDirectoryType(ref child, com.torratia.filetransfer.FileDirectoryType.File);
                        AddTreeViewNode(this.treeFolder, treeNode, child);
                    }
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
        /// Parses the Tag format "type|id1:id2|date|size|isRoot|fullPath|status". For example,
        /// "File|p1:p2|&lt;date&gt;|1024|False|True|Clear" gives File, IDs p1 and p2, size 1024,
        /// IsRoot false and FullPathReceived true. A node with no Tag yields the defaults, and any
        /// exception is logged rather than thrown.
        /// </summary>
        private NodeTagParts GetTagNodeData(TreeNode node)
        {
            NodeTagParts tagParts = new NodeTagParts();

            try
            {
                if (node.Tag != null)
                {
                    string data = node.Tag.ToString();
                    string[] formattedData = data.Split('|');

                    // Fields are read in order. A failure partway, such as a Tag with fewer than
                    // seven fields or an unknown type or status name, keeps the fields already
                    // parsed and leaves the rest at their defaults.
                    tagParts.FileDirectory = (FileDirectoryType)Enum.Parse(typeof(FileDirectoryType), formattedData[0]);

                    // An empty ID field, as written for a node with no IDs, splits into one empty
                    // string, which is skipped. "a:b" gives a and b.
                    string[] processIDs = formattedData[1].Split(':');
                    foreach (string processID in processIDs)
                        if (processID.Length > 0)//don't add empty items
                            tagParts.ProcessIDs.Add(processID);

                    // On failure TryParse overwrites the default without throwing: a bad date
                    // becomes DateTime.MinValue, a bad size 0 and a bad flag false.
                    DateTime.TryParse(formattedData[2], out tagParts.LastModifiedDate);
                    long.TryParse(formattedData[3], out tagParts.Size);
                    bool.TryParse(formattedData[4], out tagParts.IsRoot);
                    bool.TryParse(formattedData[5], out tagParts.FullPathReceived);
                    tagParts.NodeStatus = (NodeStatusType)Enum.Parse(typeof(NodeStatusType), formattedData[6].ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }

            return tagParts;
        }

        /// <summary>
        /// Writes the seven fields in the order that GetTagNodeData reads them. Each field is
        /// joined by '|' and the status name comes last with no trailing separator.
        /// </summary>
        private void SetTagNodeData(ref TreeNode treeNode, NodeTagParts nodeTagParts)
        {
            try
            {
                string tagData = "";
                tagData = tagData + nodeTagParts.FileDirectory.ToString() + "|";

                string processIDsTmp = "";
                foreach (string processID in nodeTagParts.ProcessIDs)
                    processIDsTmp = processIDsTmp + processID + ":";

                // Removes the trailing ':' left by the loop, so "a:b:" becomes "a:b". With no IDs
                // the field stays empty.
                if (processIDsTmp.Length > 0)
                    processIDsTmp = processIDsTmp.Remove(processIDsTmp.Length - 1, 1);

                tagData = tagData + processIDsTmp + "|";
                // The date uses the current culture's default format, which keeps whole seconds
                // only. GetTagNodeData reads it back with the current culture, so a Tag should be
                // read under the culture that wrote it.
                tagData = tagData + nodeTagParts.LastModifiedDate.ToString() + "|";
                tagData = tagData + nodeTagParts.Size.ToString() + "|";
                tagData = tagData + nodeTagParts.IsRoot.ToString() + "|";
                tagData = tagData + nodeTagParts.FullPathReceived.ToString() + "|";
                tagData = tagData + nodeTagParts.NodeStatus;

                treeNode.Tag = tagData;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Like every Set helper here, this re-reads the whole Tag, changes one field and writes
        /// the full string back. On a node with no Tag it creates a complete Tag from the defaults,
        /// which stamps LastModifiedDate with the current time.
        /// </summary>
        private void SetNodeFullPathReceived(ref TreeNode node, bool fullPathReceived)
        {
            NodeTagParts tagData = this.GetTagNodeData(node);
            tagData.FullPathReceived = fullPathReceived;
            this.SetTagNodeData(ref node, tagData);
        }

        private void SetNodeFileDirectoryType(ref TreeNode node, FileDirectoryType fileDirectoryType)
        {
            NodeTagParts tagData = this.GetTagNodeData(node);
            tagData.FileDirectory = fileDirectoryType;
            this.SetTagNodeData(ref node, tagData);
        }

        /// <summary>
        /// "ALL", in any letter case, clears every ID. Any other value removes only its first
        /// matching entry. An ID that is not present leaves the list as it was, but the Tag is
        /// still rewritten.
        /// </summary>
        private void RemoveNodeProcessID(ref TreeNode node, string processID)
        {
            NodeTagParts tagData = this.GetTagNodeData(node);

            if (String.Compare(processID, "ALL", true) == 0)
            {
                tagData.ProcessIDs.Clear();
            }
            else
            {
                tagData.ProcessIDs.Remove(processID);
            }

            this.SetTagNodeData(ref node, tagData);
        }

        private void SetNodeIsRoot(ref TreeNode node, bool isRoot)
        {
            NodeTagParts tagData = this.GetTagNodeData(node);
            tagData.IsRoot = isRoot;
            this.SetTagNodeData(ref node, tagData);
        }

        /// <summary>
        /// A node with no Tag, or with a Tag that fails before the root field, reports false
        /// instead of failing.
        /// </summary>
        private bool GetNodeIsRoot(TreeNode node)
        {
            NodeTagParts tagData = this.GetTagNodeData(node);
            return tagData.IsRoot;
        }

        private void SetNodeStatus(ref TreeNode node, NodeStatusType nodeStatus)
        {
            NodeTagParts tagData = this.GetTagNodeData(node);
            tagData.NodeStatus = nodeStatus;
            this.SetTagNodeData(ref node, tagData);
        }

        /// <summary>
        /// A node with no Tag, or with an unparsable status field, reports Clear.
        /// </summary>
        private NodeStatusType GetNodeStatus(TreeNode node)
        {
            NodeTagParts tagData = this.GetTagNodeData(node);
            return tagData.NodeStatus;
        }

        /// <summary>
        /// IndexOf uses ordinal, case-sensitive equality. Adding "p1" twice keeps one entry, while
        /// "P1" and "p1" are stored as two.
        /// </summary>
        private void SetNodeProcessID(ref TreeNode node, string processID)
        {
            NodeTagParts tagData = this.GetTagNodeData(node);
            if (tagData.ProcessIDs.IndexOf(processID) == -1)
                tagData.ProcessIDs.Add(processID);

            this.SetTagNodeData(ref node, tagData);
        }

        private bool GetNodeFullPathReceived(TreeNode node)
        {
            NodeTagParts tagData = this.GetTagNodeData(node);
            return tagData.FullPathReceived;
        }
    }
}
