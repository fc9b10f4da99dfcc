/*
 * Handles the parent window's response lists for get, move, copy, put and find requests on the
 * folder tree, and also covers right-click selection and creating drag-drop workers. Each response
 * handler walks its list and acts only on requests whose ID IsInProcessIDs accepts. It finds the
 * tree node keyed by the request's target folder, removes the request ID from that node, then sets
 * the node's status to Clear or Failed and adds child nodes. Outcomes go back to the queue through
 * _parentWindow.UpdateQueueItem. Get responses carry attachment files: the AttachmentReceiving
 * event decrypts them, IsWithinFolder checks their names against the destination, and
 * SystemIOHelper saves them, asking before it overwrites anything.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

using com.torratia.eftp.client.Properties;
using com.torratia.emaillibrary;
using com.torratia.applicationdownloader;
using com.torratia.filetransfer;
using com.torratia.filetransfer.requestobjects;
using com.torratia.logginghandler;
using com.torratia.common.controls;

namespace com.torratia.eftp.client.controls
{
	public partial class Directories
	{
		#region "delegates"
        
        /// <summary>
        /// Processes get responses. Tree nodes are keyed by full path, so a lookup matches only
        /// when the trimmed Destination equals a node key. With zero or several matches, the tree
        /// updates guarded by a one-match check are skipped, but the queue is still updated. On
        /// success, a file get decrypts, checks and saves its attachments, while a directory get
        /// recreates the folder structure before it places files. A non-success result updates the
        /// queue and then marks the node Failed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _parentWindow_FileRequestResponse(object source, System.Collections.Generic.List<com.torratia.filetransfer.requestobjects.FileRequest> args)
        {
            System.Windows.Forms.TreeNode[] nodes;
            System.Windows.Forms.TreeNode newNode;
        
            foreach (FileRequest workerRequest in args)
            {
                // see if the process id is in our list
                if (IsInProcessIDs(workerRequest.ID, true))
                {
                    // Find with searchAllChildren true scans the whole tree, not just the root
                    // level, for nodes whose Name key equals the trimmed Destination folder path.
                    nodes = treeFolder.Nodes.Find(workerRequest.Destination.Trim(), true);
                    // The request ID is taken off the node only when exactly one node matched; the
                    // same one-match guard appears before most of the later tree updates.
                    if (nodes.Length == 1)
                        RemoveNodeProcessID(ref nodes[0], workerRequest.ID);

                    if (workerRequest.Result == ResultType.Success)
                    {
                        if (nodes.Length == 1)
                            SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Clear));
                        // A File transfer adds one leaf node under the destination folder; any
                        // other TransferType takes the directory branch further down.
                        if (workerRequest.TransferType == FileDirectoryType.File)
                        {
                            string fileName = workerRequest.Name;
                            newNode = new System.Windows.Forms.TreeNode(fileName);
                            // load the node type into the tag
                            SetNodeFileDirectoryType(ref newNode, FileDirectoryType.File);
                            // The key is the destination folder joined with the file name, which
                            // matches the full-path keys Find searches on, so later responses such
                            // as a move can locate this node.
                            newNode.Name = System.IO.Path.Combine(workerRequest.Destination, fileName);
                            // AttachmentReceiving is raised so received attachment data can be written
                            // out. With no handler attached, no file is saved for a single-file get.
                            if (AttachmentReceiving != null)
                            {
                                // One AttachmentItem is built per received file, along with the
                                // parent window's EncryptionKey; after the event, each item's
                                // HasException, AttachmentException, AttachmentFileLocation and
                                // RawName are read back.
                                var attachment = new com.torratia.emaillistener.AttachmentEventArgs(com.torratia.emaillistener.AttachmentEventArgs.AttachmentAction.Decrypt);
                                attachment.EncryptionKey = _parentWindow.EncryptionKey;

                                foreach (AttachmentFilePathObject file in workerRequest.AttachmentFilePathList)
                                {
                                    // Each item is built from the received file's name and the
                                    // path of its temporary copy.
                                    AttachmentItem item = new AttachmentItem(file.FileName, file.FilePath);
                                    attachment.AttachmentItems.Add(item);
                                }

                                // send data from email over to client
                                AttachmentReceiving(this, attachment);
                                // receivedFiles snapshots the list before decryption, so the loop
                                // below can remove exactly those entries while it appends the
                                // decrypted outputs to the same list.
                                bool exceptionCaught = false;
                                List<AttachmentFilePathObject> receivedFiles = new List<AttachmentFilePathObject>(workerRequest.AttachmentFilePathList);
                                foreach (AttachmentItem ai in attachment.AttachmentItems)
                                {
                                    // The first item with an exception fails the node and the
                                    // queue item, then returns from the whole handler, so any
                                    // later requests in args are not processed in this call.
                                    if (ai.HasException)
                                    {
                                        exceptionCaught = true;
                                        if (nodes.Length == 1)
                                            SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                                        _parentWindow.UpdateQueueItem(workerRequest.ID, ResultType.Failed, ai.AttachmentException.Message, com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                                        if (_parentWindow.ShowResponseMessageBox)
                                            _parentWindow.MessageBoxShow(string.Format("Get File failed: {0}", ai.AttachmentException.Message), "Failed Request",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Warning);
                                        return;
                                    }
                                    // delete the temp files received (only those, not the outputs already added)
                                    foreach (AttachmentFilePathObject att in receivedFiles)
                                    {
                                        try
                                        {
                                            // Errors while deleting a temporary file are ignored
                                            // so that cleanup cannot stop the remaining items from
                                            // being handled.
                                            System.IO.File.Delete(att.FilePath);
                                        }
                                        catch { }
                                    }
                                    // Once the snapshot entries are removed, the list holds only
                                    // decrypted outputs, each built from an item's
                                    // AttachmentFileLocation and RawName, e.g. two received files
                                    // end as two output entries.
                                    workerRequest.AttachmentFilePathList.RemoveAll(att => receivedFiles.Contains(att));

                                    workerRequest.AttachmentFilePathList.Add(new AttachmentFilePathObject(ai.AttachmentFileLocation, ai.RawName));
                                }
                                if (!exceptionCaught)
                                {
                                    // Every output name must resolve inside Destination; a single
                                    // name that escapes, such as "..\x.txt" under "D:\local"
                                    // resolving to "D:\x.txt", fails the whole request.
                                    bool namesInside = true;
                                    foreach (AttachmentFilePathObject att in workerRequest.AttachmentFilePathList)
                                    {
                                        if (!IsWithinFolder(workerRequest.Destination, att.FileName))
                                        {
                                            namesInside = false;
                                            break;
                                        }
                                    }
                                    if (!namesInside)
                                    {
                                        // The decrypted outputs are handed to DeleteAttachments
                                        // before the request is failed, and continue skips the
                                        // closing queue update so the Failed status stays.
                                        SystemIOHelper.DeleteAttachments(workerRequest.AttachmentFilePathList);
                                        if (nodes.Length == 1)
                                            SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                                        _parentWindow.UpdateQueueItem(workerRequest.ID, ResultType.Failed, "Received file name is outside the destination folder", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                                        if (_parentWindow.ShowResponseMessageBox)
                                            _parentWindow.MessageBoxShow("Get File failed: received file name is outside the destination folder", "Failed Request",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Warning);
                                        continue;
                                    }
                                }
                                try
                                {
                                    if (!exceptionCaught)
                                    {
                                        // SaveAttachments writes the listed files into Destination
                                        // and overwrites only when the AllowFileOverwriting
                                        // setting permits; on false, failedWrite holds the names
                                        // it could not write.
                                        string[] failedWrite = null;
                                        if (!SystemIOHelper.SaveAttachments(workerRequest.AttachmentFilePathList, workerRequest.Destination, Settings.Default.AllowFileOverwriting, out failedWrite))
                                        {
                                            // The failed names are joined with carriage returns
                                            // for the prompt, e.g. {"a.txt","b.txt"} gives
                                            // "a.txt\rb.txt".
                                            string failedFileList = "";
                                            foreach (string filePathName in failedWrite)
                                            {
                                                if (failedFileList.Length > 0)
                                                    failedFileList += "\r";
                                                failedFileList += filePathName;
                                            }
                                            // A Yes answer retries the save with overwriting
                                            // forced on. This prompt appears even when
                                            // ShowResponseMessageBox is off, because the user's
                                            // choice is needed.
                                            if (_parentWindow.MessageBoxShow("Could not write:\r" + failedFileList + "\r\rDo you want to overwrite existing file?", "Unable to Write File", MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Question) == DialogResult.Yes)
                                            {
                                                if (!SystemIOHelper.SaveAttachments(workerRequest.AttachmentFilePathList, workerRequest.Destination, true, out failedWrite))
                                                {
                                                    _parentWindow.MessageBoxShow("Still unable to write file", "Unable to Write File", MessageBoxButtons.OK,
                                                   MessageBoxIcon.Error);
                                                    // If the save still fails after the forced
                                                    // overwrite, the node is marked Failed, the queue is
                                                    // told the file was not written, and continue skips
                                                    // the closing update.
                                                    SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                                                    _parentWindow.UpdateQueueItem(workerRequest.ID, ResultType.Failed, "Unable to write file to disk", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                // Declining to overwrite leaves the node cleared
                                                // (not Failed); the queue item says the file was not written.
                                                SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Clear));

                                                _parentWindow.UpdateQueueItem(workerRequest.ID, ResultType.Failed, "Unable to write file to disk", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                                                continue;
                                            }
                                        }

                                        // The file node is added under its folder only after a
                                        // successful save, and the folder is then selected and
                                        // expanded to show it.
                                        if (nodes.Length == 1)
                                        {
                                            newNode.ImageKey = "file.jpg";
                                            AddTreeViewNode(treeFolder, nodes[0], newNode);
                                            SetSelectTreeNode(treeFolder, nodes[0]);
                                            ExpandTreeViewNode(treeFolder, nodes[0], true);
                                        }
                                        // The listed attachment files are passed to
                                        // DeleteAttachments once they have been saved.
                                        SystemIOHelper.DeleteAttachments(workerRequest.AttachmentFilePathList);
                                        
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception while saving or updating the tree marks the
                                    // node Failed and reports the exception message to the queue.
                                    SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                                    _parentWindow.UpdateQueueItem(workerRequest.ID, ResultType.Failed, ex.Message, com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                                    if (_parentWindow.ShowResponseMessageBox)
                                        _parentWindow.MessageBoxShow(string.Format("Get File failed: {0}", ex.Message), "Failed Request",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                                }
                            }
                        }
                        else
                        {
                            // The directory branch first recreates the remote folder layout under
                            // Destination and then places the received files into it.
                            List<com.torratia.filetransfer.FileDirectoryInfo> directories = new List<com.torratia.filetransfer.FileDirectoryInfo>();
                            List<com.torratia.filetransfer.FileDirectoryInfo> files = new List<com.torratia.filetransfer.FileDirectoryInfo>();
                            // Splits the XML description into directory and file entries. Only
                            // directory names are remapped here; file paths are remapped below (newlocalName).
                            XMLHelper.ExtractDirectoryFilesfromXML(workerRequest.DirectoryStructure, ref directories, ref files);
                            // Example: with SourcePath "C:\remote\docs" and Destination
                            // "D:\local", the directory "C:\remote\docs\sub" becomes
                            // "D:\local\sub"; Replace changes every occurrence of SourcePath in
                            // the name.
                            for (int idx = 0; idx < directories.Count; idx++)
                                directories[idx].Name = directories[idx].Name.Replace(workerRequest.SourcePath, workerRequest.Destination);
                            string failedDirectories = "";
                            bool dirSuccess = true;
                            // The first remapped directory that resolves outside Destination stops
                            // the check. dirSuccess being false then short-circuits the condition
                            // below, so CreateDirectories is never called.
                            foreach (com.torratia.filetransfer.FileDirectoryInfo dirInfo in directories)
                            {
                                if (!IsWithinFolder(workerRequest.Destination, dirInfo.Name))
                                {
                                    dirSuccess = false;
                                    break;
                                }
                            }
                            // create the new directories
                            if (!dirSuccess || !SystemIOHelper.CreateDirectories(directories, out failedDirectories))
                            {
                                // A failed check or a failed creation marks the node Failed and
                                // shows the request's Response text; no files are decrypted or
                                // saved after that.
                                dirSuccess = false;
                                SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                                if (_parentWindow.ShowResponseMessageBox)
                                    _parentWindow.MessageBoxShow(string.Format("Request failed: {0}", workerRequest.Response), "Failed Request",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                            }
                            if (dirSuccess)
                            {
                                // The received list is copied aside and cleared so that it can be
                                // rebuilt in place with local names.
                                AttachmentFilePathObject[] receivedAttachments = new AttachmentFilePathObject[workerRequest.AttachmentFilePathList.Count];
                                workerRequest.AttachmentFilePathList.CopyTo(receivedAttachments);
                                workerRequest.AttachmentFilePathList.Clear();

                                // When SourcePath ends in a backslash, Destination gets one too,
                                // so the newlocalName replace keeps a separator between the folder and
                                // the rest of the name.
                                if (workerRequest.SourcePath.EndsWith("\\"))
                                    workerRequest.Destination += "\\";
                                // Destination stays changed on the request object, so every later
                                // use in this branch, including IsWithinFolder, the folder node
                                // key and LoadTree, sees the trailing separator.
                                foreach (AttachmentFilePathObject attachment in receivedAttachments)
                                {
                                    // Example: SourcePath "C:\remote\docs\" makes Destination
                                    // "D:\local\", so "C:\remote\docs\a.txt" maps to
                                    // "D:\local\a.txt" while keeping the temporary FilePath.
                                    string newlocalName = attachment.FileName.Replace(workerRequest.SourcePath, workerRequest.Destination);
                                    workerRequest.AttachmentFilePathList.Add(new AttachmentFilePathObject(attachment.FilePath, newlocalName));
                                }

                                if (AttachmentReceiving != null)
                                {
                                    // Unlike the file branch, the received temporary files here
                                    // are handed to DeleteAttachments right after the event,
                                    // before the items' results are examined.
                                    var attachment = new com.torratia.emaillistener.AttachmentEventArgs(com.torratia.emaillistener.AttachmentEventArgs.AttachmentAction.Decrypt);
                                    attachment.EncryptionKey = _parentWindow.EncryptionKey;

                                    foreach (AttachmentFilePathObject file in workerRequest.AttachmentFilePathList)
                                    {
                                        AttachmentItem item = new AttachmentItem(file.FileName, file.FilePath);
                                        attachment.AttachmentItems.Add(item);
                                    }

                                    // send data from email over to client
                                    AttachmentReceiving(this, attachment);

                                    // delete the temp file
                                    SystemIOHelper.DeleteAttachments(workerRequest.AttachmentFilePathList);
                                    // The cleared list is refilled with one entry per decrypted
                                    // item.
                                    workerRequest.AttachmentFilePathList.Clear();
                                    foreach (AttachmentItem ai in attachment.AttachmentItems)
                                    {
                                        // The first item with an exception fails the request and
                                        // returns from the whole handler, which leaves later
                                        // requests in args unprocessed.
                                        if (ai.HasException)
                                        {
                                            if (nodes.Length == 1)
                                                SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                                            if (_parentWindow.ShowResponseMessageBox)
                                                _parentWindow.MessageBoxShow(string.Format("Request failed: {0}", ai.AttachmentException.Message), "Failed Request",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                                            _parentWindow.UpdateQueueItem(workerRequest.ID, ResultType.Failed, ai.AttachmentException.Message, com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                                            return;
                                        }
                                        // Each output entry pairs the item's
                                        // AttachmentFileLocation with its RawName, and these names
                                        // are what the containment check below tests.
                                        workerRequest.AttachmentFilePathList.Add(new AttachmentFilePathObject(ai.AttachmentFileLocation, ai.RawName));
                                    }
                                }
                                bool filesInside = true;
                                // The same containment rule is applied to the rebuilt file names
                                // of a directory transfer. This check runs whether or not the
                                // AttachmentReceiving handler exists, so the remapped names are checked too.
                                foreach (AttachmentFilePathObject att in workerRequest.AttachmentFilePathList)
                                {
                                    if (!IsWithinFolder(workerRequest.Destination, att.FileName))
                                    {
                                        filesInside = false;
                                        break;
                                    }
                                }
                                if (!filesInside)
                                {
                                    // The outputs are handed to DeleteAttachments, and continue
                                    // skips the closing queue update so the Failed status stays.
                                    SystemIOHelper.DeleteAttachments(workerRequest.AttachmentFilePathList);
                                    if (nodes.Length == 1)
                                        SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                                    _parentWindow.UpdateQueueItem(workerRequest.ID, ResultType.Failed, "Received file name is outside the destination folder", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                                    if (_parentWindow.ShowResponseMessageBox)
                                        _parentWindow.MessageBoxShow("Get Directory failed: received file name is outside the destination folder", "Failed Request",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                                    continue;
                                }
                                // move files to destination
                                try
                                {
                                    // failedWrite receives the names that could not be written,
                                    // and they are joined for the prompt the same way as for a
                                    // single file.
                                    string[] failedWrite = null;
                                    // The first save passes an empty destination because the names
                                    // are already full local paths after the remapping. The
                                    // overwrite retry below passes Destination instead.
                                    if (!SystemIOHelper.SaveAttachments(workerRequest.AttachmentFilePathList, "", Settings.Default.AllowFileOverwriting, out failedWrite))
                                    {
                                        string failedFileList = "";
                                        foreach (string filePathName in failedWrite)
                                        {
                                            if (failedFileList.Length > 0)
                                                failedFileList += "\r";
                                            failedFileList += filePathName;
                                        }
                                        // Yes retries with overwriting forced on and Destination
                                        // as the base folder. No clears the node rather than
                                        // failing it and reports the request as not written.
                                        if (_parentWindow.MessageBoxShow("Could not write:\r" + failedFileList + "\r\rDo you want to overwrite existing files?", "Unable to Write Files", MessageBoxButtons.YesNo,
                                               MessageBoxIcon.Question) == DialogResult.Yes)
                                        {
                                            if (!SystemIOHelper.SaveAttachments(workerRequest.AttachmentFilePathList, workerRequest.Destination, true, out failedWrite))
                                            {
                                                _parentWindow.MessageBoxShow("Still unable to write files", "Unable to Write File", MessageBoxButtons.OK,
                                                       MessageBoxIcon.Error);
                                                SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                                                _parentWindow.UpdateQueueItem(workerRequest.ID, ResultType.Failed, "Unable to write file(s) to disk", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (nodes.Length == 1)
                                                SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Clear));
                                            _parentWindow.UpdateQueueItem(workerRequest.ID, ResultType.Failed, "Unable to write file(s) to disk", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                                            continue;
                                        }
                                    }
                                    // After a successful save, the listed attachments go to
                                    // DeleteAttachments and the tree gains a node for the received
                                    // folder.
                                    SystemIOHelper.DeleteAttachments(workerRequest.AttachmentFilePathList);
                                    // refresh the directory
                                    if (nodes.Length == 1)
                                    {
                                        SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Clear));
                                        // The folder node's key is Destination joined with Name,
                                        // e.g. "D:\local\" plus "docs" gives "D:\local\docs".
                                        // LoadTree then fills its children from
                                        // DirectoryStructure, mapping SourcePath to Destination.
                                        TreeNode currentDirectory = new TreeNode(workerRequest.Name);
                                        SetNodeFileDirectoryType(ref currentDirectory, FileDirectoryType.Directory);
                                        currentDirectory.Name = System.IO.Path.Combine(workerRequest.Destination, workerRequest.Name);
                                        currentDirectory.ImageKey = "folder.jpg";
                                        AddTreeViewNode(treeFolder, nodes[0], currentDirectory);
                                        ExpandTreeViewNode(treeFolder, nodes[0], true);
                                        LoadTree(currentDirectory, workerRequest.DirectoryStructure, workerRequest.SourcePath, workerRequest.Destination);
                                        ExpandTreeViewNode(treeFolder, currentDirectory, true);
                                    }
                                }
                                catch (Exception fdex)
                                {
                                    // Any exception while saving or rebuilding the tree fails the
                                    // request with the exception message.
                                    if (nodes.Length == 1)
                                        SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                                    _parentWindow.UpdateQueueItem(workerRequest.ID, ResultType.Failed, fdex.Message, com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                                    if (_parentWindow.ShowResponseMessageBox)
                                        _parentWindow.MessageBoxShow(string.Format("Get Directory failed: {0}", fdex.Message), "Failed Request",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                                }
                            }
                        }
                        // update the queue
                        _parentWindow.UpdateQueueItem(workerRequest.ID, workerRequest.Result, workerRequest.Response, workerRequest.LicenseState);
                    }
                    else
                    {
                        // A non-success result updates the queue first and then marks the node
                        // Failed when exactly one node matched.
                        _parentWindow.UpdateQueueItem(workerRequest.ID, workerRequest.Result, workerRequest.Response, workerRequest.LicenseState);
                        if (nodes.Length == 1)
                            SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                        if (_parentWindow.ShowResponseMessageBox)
                            _parentWindow.MessageBoxShow(string.Format("Request failed: {0}", workerRequest.Response), "Failed Request",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }

            }
        
        }
        /// <summary>
        /// Processes move responses. The destination folder node is found by its full-path key. On
        /// success, the old node of the moved item, found by the full source path in Name, is
        /// removed, and a node named from the last segment of Name is added under the destination.
        /// The queue is updated for every tracked request whatever the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _parentWindow_FileMoveRequestResponse(object source, System.Collections.Generic.List<com.torratia.filetransfer.requestobjects.FileMoveRequest> args
            )
        {
            System.Windows.Forms.TreeNode[] nodes;
            System.Windows.Forms.TreeNode newNode;

            foreach (FileMoveRequest workerRequest in args)
            {
                // see if the process id is in our list
                if (IsInProcessIDs(workerRequest.ID, true))
                {
                    nodes = treeFolder.Nodes.Find(workerRequest.Destination.Trim(), true);
                    if (nodes.Length == 1)
                        RemoveNodeProcessID(ref nodes[0], workerRequest.ID);

                    if (workerRequest.Result == ResultType.Success)
                    {
                        if (nodes.Length == 1)
                        {
                            SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Clear));
                            // DirectoryInfo(...).Name returns the last path segment for files and
                            // folders alike, e.g. "C:\data\report.txt" gives "report.txt", and it
                            // does not need the path to exist.
                            string fileName = new DirectoryInfo(workerRequest.Name).Name;
                            newNode = new System.Windows.Forms.TreeNode(fileName);
                            // delete the old node
                            TreeNode[] deleteNodes;
                            // The old node is removed only when exactly one node carries the
                            // source path as its key.
                            deleteNodes = treeFolder.Nodes.Find(workerRequest.Name.Trim(), true);
                            if (deleteNodes.Length == 1)
                                RemoveTreeViewNode(deleteNodes[0]);
                            // MoveType chooses both the node's stored type and its image; anything
                            // other than File is treated as a directory.
                            if (workerRequest.MoveType == FileDirectoryType.File)
                            {
                                SetNodeFileDirectoryType(ref newNode, FileDirectoryType.File);
                                newNode.ImageKey = "file.jpg";
                            }
                            else
                            {
                                SetNodeFileDirectoryType(ref newNode, FileDirectoryType.Directory);
                                newNode.ImageKey = "folder.jpg";
                            }
                            // The new key joins Destination with the item name, so later lookups
                            // by full path find the moved item.
                            newNode.Name = System.IO.Path.Combine(workerRequest.Destination, fileName);
                            AddTreeViewNode(treeFolder, nodes[0], newNode);
                            SetSelectTreeNode(treeFolder, nodes[0]);
                            ExpandTreeViewNode(treeFolder, nodes[0], true);
                        }
                    }
                    else
                    {
                        // A failed move marks the destination node Failed and shows the response
                        // text when ShowResponseMessageBox is set.
                        SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                        if (_parentWindow.ShowResponseMessageBox)
                            _parentWindow.MessageBoxShow(string.Format("Move failed: {0}", workerRequest.Response), "Failed Request",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    }
                    // update the queue
                    _parentWindow.UpdateQueueItem(workerRequest.ID, workerRequest.Result, workerRequest.Response, workerRequest.LicenseState);
                }

            }
        }
        /// <summary>
        /// Processes copy responses. Here Destination is the full path of the new copy, so the
        /// parent node is found from its directory part and the new node keeps Destination as its
        /// key. The source node is left in place, so nothing is removed from the tree.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _parentWindow_FileCopyRequestResponse(object source, System.Collections.Generic.List<com.torratia.filetransfer.requestobjects.FileCopyRequest> args
            )
        {
            System.Windows.Forms.TreeNode[] nodes;
            System.Windows.Forms.TreeNode newNode;

            foreach (FileCopyRequest workerRequest in args)
            {
                // see if the process id is in our list
                if (IsInProcessIDs(workerRequest.ID, true))
                {
                    // Example: the Destination "D:\out\copy.txt" gives the parent key "D:\out".
                    nodes = treeFolder.Nodes.Find(System.IO.Path.GetDirectoryName(workerRequest.Destination).Trim(), true);
                    if (nodes.Length == 1)
                        RemoveNodeProcessID(ref nodes[0], workerRequest.ID);

                    if (workerRequest.Result == ResultType.Success)
                    {
                        if (nodes.Length == 1)
                        {
                            SetTreeViewNodeProperties(treeFolder, nodes[0], null, new NodeProperty(NodeStatusType.Clear));
                            // The node's display text comes from the last segment of Name, while
                            // its key comes from Destination.
                            string fileName = new DirectoryInfo(workerRequest.Name).Name;
                            newNode = new System.Windows.Forms.TreeNode(fileName);
                            if (workerRequest.CopyType == FileDirectoryType.File)
                            {
                                SetNodeFileDirectoryType(ref newNode, FileDirectoryType.File);
                                newNode.ImageKey = "file.jpg";
                            }
                            else
                            {
                                SetNodeFileDirectoryType(ref newNode, FileDirectoryType.Directory);
                                newNode.ImageKey = "folder.jpg";
                            }
                            // A copy's Destination is already the full path of the new item.
                            newNode.Name = workerRequest.Destination;
                            AddTreeViewNode(treeFolder, nodes[0], newNode);
                            SetSelectTreeNode(treeFolder, nodes[0]);
                        }
                    }
                    else
                    {
                        // A failed copy marks the looked-up parent node Failed and shows the
                        // response text when ShowResponseMessageBox is set.
                        SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                        if (_parentWindow.ShowResponseMessageBox)
                            _parentWindow.MessageBoxShow(string.Format("Copy failed: {0}", workerRequest.Response), "Failed Request",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    }
                    // update the queue
                    _parentWindow.UpdateQueueItem(workerRequest.ID, workerRequest.Result, workerRequest.Response, workerRequest.LicenseState);
                }

            }
        
        }
        /// <summary>
        /// Processes put responses. The uploaded items already exist at Destination, so only tree
        /// nodes are added. A file gets a single leaf, and a directory gets a folder node whose
        /// children LoadTree builds from DirectoryStructure. No attachment handling takes place
        /// here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _parentWindow_FilePutRequestResponse(object source, System.Collections.Generic.List<com.torratia.filetransfer.requestobjects.FilePutRequest> args
            )
        {
            System.Windows.Forms.TreeNode[] nodes;
            System.Windows.Forms.TreeNode newNode;
            System.Windows.Forms.TreeNode topDirNode;

            foreach (FilePutRequest workerRequest in args)
            {
                // see if the process id is in our list
                if (IsInProcessIDs(workerRequest.ID, true))
                {
                    nodes = treeFolder.Nodes.Find(workerRequest.Destination.Trim(), true);
                    if (nodes.Length == 1)
                        RemoveNodeProcessID(ref nodes[0], workerRequest.ID);

                    if (workerRequest.Result == ResultType.Success)
                    {
                        if (nodes.Length == 1)
                            SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Clear));
                        if (workerRequest.TransferType == FileDirectoryType.File)
                        {
                            if (nodes.Length == 1)
                            {
                                newNode = new System.Windows.Forms.TreeNode(workerRequest.Name);
                                SetNodeFileDirectoryType(ref newNode, FileDirectoryType.File);
                                // The leaf is keyed by Destination joined with the uploaded name,
                                // so it follows the same full-path scheme as every other node.
                                newNode.Name = System.IO.Path.Combine(workerRequest.Destination, workerRequest.Name);
                                newNode.ImageKey = "file.jpg";
                                AddTreeViewNode(treeFolder, nodes[0], newNode);
                                SetSelectTreeNode(treeFolder, nodes[0]);
                            }
                        }
                        else
                        {
                            if (nodes.Length == 1)
                            {
                                topDirNode = new System.Windows.Forms.TreeNode(workerRequest.Name);
                                SetNodeFileDirectoryType(ref topDirNode, FileDirectoryType.Directory);
                                // The folder node's key is Destination joined with Name, e.g.
                                // "D:\remote" plus "docs" gives "D:\remote\docs".
                                topDirNode.Name = System.IO.Path.Combine(workerRequest.Destination, workerRequest.Name);
                                topDirNode.ImageKey = "folder.jpg";
                                AddTreeViewNode(treeFolder, nodes[0], topDirNode);
                                ExpandTreeViewNode(treeFolder, nodes[0], true);
                                XmlNode xmlnl = workerRequest.DirectoryStructure;
                                // LoadTree fills topDirNode from the XML structure, mapping names
                                // from SourcePath to Destination, and the folders are expanded
                                // again once it has run.
                                LoadTree(topDirNode, xmlnl, workerRequest.SourcePath, workerRequest.Destination);
                                ExpandTreeViewNode(treeFolder, nodes[0], true);
                                ExpandTreeViewNode(treeFolder, topDirNode, true);
                            }
                        }
                    }
                    else
                    {
                        // A failed put marks the node Failed only when exactly one node matched;
                        // the queue is updated either way.
                        if (nodes.Length == 1)
                            SetTreeViewNodeProperties(treeFolder, nodes[0], workerRequest.Destination, new NodeProperty(NodeStatusType.Failed));
                        if (_parentWindow.ShowResponseMessageBox)
                            _parentWindow.MessageBoxShow(string.Format("Put failed: {0}", workerRequest.Response), "Failed Request",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    }
                    // update the queue manager
                    _parentWindow.UpdateQueueItem(workerRequest.ID, workerRequest.Result, workerRequest.Response, workerRequest.LicenseState);
                }

            }
        }
        /// <summary>
        /// Processes find responses. A successful search with results opens the SearchResults
        /// dialog. The chosen folder is selected in the tree when its node is already loaded;
        /// otherwise PerformDirectoryChange navigates there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _parentWindow_FileFindRequestResponse(object source, System.Collections.Generic.List<com.torratia.filetransfer.requestobjects.FileFindRequest> args
            )
        {
                foreach (FileFindRequest workerRequest in args)
                {
                    // see if the process id is in our list
                    if (IsInProcessIDs(workerRequest.ID, true))
                    {
                        if (workerRequest.Result == ResultType.Success)
                        {
                            // When nothing is found, a message appears even if
                            // ShowResponseMessageBox is off. The handler then returns, so this
                            // request's queue item is not updated and later requests in args are
                            // not processed. Asterisks are removed for display, e.g. "*.txt"
                            // becomes ".txt".
                            if (workerRequest.Directories.Count == 0)
                            {
                                _parentWindow.MessageBoxShow(string.Format("'{0}' was not found in '{1}' or subdirectories", workerRequest.Name.Replace("*", ""), workerRequest.StartingDirectory), "File not found",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                                return;
                            }
                            // ShowDialog blocks until the user closes the dialog; only OK leads to
                            // navigation, but the queue is updated whatever the user chooses.
                            windows.SearchResults searchResults = new windows.SearchResults();
                            searchResults.LoadData(workerRequest.Directories);
                            if (searchResults.ShowDialog() == DialogResult.OK)
                            {
                                var locateDirectory = searchResults.SelectedDirectory;
                                // Searching the loaded tree needs a root node for which
                                // GetNodeFullPathReceived returns true; every other case falls
                                // back to PerformDirectoryChange with the selected directory.
                                if (treeFolder.Nodes.Count > 0)
                                    if (GetNodeFullPathReceived(treeFolder.Nodes[0]))
                                    {
                                        // FindNodeByName searches from the root by full-path key.
                                        // When the folder is found, it is expanded and
                                        // FindNodeByText looks beneath it for the selected file by
                                        // display text, selecting the file if present and
                                        // otherwise the folder.
                                        System.Windows.Forms.TreeNode directoryNode = FindNodeByName(locateDirectory, treeFolder.Nodes[0], true);
                                        if (directoryNode != null)
                                        {
                                            ExpandTreeViewNode(treeFolder, directoryNode, true);
                                            System.Windows.Forms.TreeNode fileNode = FindNodeByText(searchResults.SelectedFile, directoryNode);
                                            if (fileNode != null)
                                                SetSelectTreeNode(treeFolder, fileNode);
                                            else
                                                SetSelectTreeNode(treeFolder, directoryNode);
                                        }
                                        else
                                            PerformDirectoryChange(locateDirectory);
                                    }
                                    else
                                        PerformDirectoryChange(locateDirectory);
                                else
                                    PerformDirectoryChange(locateDirectory);
                            }

                        }
                        // update the queue
                        _parentWindow.UpdateQueueItem(workerRequest.ID, workerRequest.Result, workerRequest.Response, workerRequest.LicenseState);
                    }

                }
        }
		#endregion
        #region " TreeView Events"
        /// <summary>
        /// On a right-click, the node under the pointer becomes the context target. That node is
        /// stored in _treeNodeSelectedByMouseUpPosition, and it replaces the selection only when at
        /// most one node was selected, so an existing multi-selection survives the click. A click
        /// on empty space changes nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void treeFolder_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TreeViewMS treeView = (TreeViewMS)sender;
            if (e.Button == MouseButtons.Right)
            {
                Point mousePosition = new Point(e.X, e.Y);
                // GetNodeAt takes client coordinates, which is what the mouse event's X and Y hold
                // for this control.
                TreeNode ownerNode = treeFolder.GetNodeAt(mousePosition);
                if (ownerNode != null)
                {
                    _treeNodeSelectedByMouseUpPosition = ownerNode;
                    if (treeFolder.SelectedNodes.Count <= 1)
                    {
                        // Clearing before adding leaves SelectedNodes holding exactly the clicked
                        // node, and SelectedNode is set to match.
                        treeFolder.SelectedNodes.Clear();
                        treeFolder.SelectedNodes.Add(ownerNode);
                        treeFolder.SelectedNode = ownerNode;
                    }
                }
            }
        }
		#endregion

		#region "background workers"
		/// <summary>
		/// Creates the drag and drop background worker
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.ComponentModel.BackgroundWorker CreateNewDragDropBackgroundWorker()
        {
            // Each call returns a new, unstarted worker with its DoWork and completion handlers
            // attached. The caller starts it with RunWorkerAsync, and a cancel request only takes
            // effect if the DoWork handler checks CancellationPending.
            var thisWorker = new BackgroundWorker();
            thisWorker.WorkerSupportsCancellation = true;
            thisWorker.DoWork += new DoWorkEventHandler(treeNodeDragDrop_DoWork);
            thisWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(treeNodeDragDrop_RunWorkerCompleted);
            return thisWorker;
        }

        /// <summary>
        /// Reports whether path, taken relative to folder, resolves to folder itself or somewhere
        /// beneath it. Both values are turned into absolute paths before comparison, so ".."
        /// segments and absolute names cannot slip past a plain prefix test.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            try
            {
                string baseFolder = folder ?? "";
                char[] separators = new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
                // GetFullPath rejects an empty string, so an empty or null folder resolves to the
                // current directory through "."; trimming separators makes "D:\local\" and
                // "D:\local" compare equal.
                string basePath = System.IO.Path.GetFullPath(baseFolder.Length == 0 ? "." : baseFolder).TrimEnd(separators);
                // Path.Combine returns path unchanged when it is rooted, so "C:\Windows\x.dll" is
                // resolved as itself and fails the test. GetFullPath collapses "..", e.g.
                // "D:\local" with "..\x.txt" gives "D:\x.txt".
                string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFolder, path ?? "")).TrimEnd(separators);
                // Appending a separator keeps a sibling such as "D:\localx\a.txt" from matching
                // the base "D:\local". The comparison ignores case, and a null or empty path
                // resolves to the folder itself and is accepted.
                return fullPath.Equals(basePath, StringComparison.OrdinalIgnoreCase)
                    || fullPath.StartsWith(basePath + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any exception from resolving the paths, such as from invalid path characters,
                // counts as outside the folder.
                return false;
            }
        }

		#endregion

	}
}
