/*
 * Collects file-transfer requests of twelve kinds in separate lists and serialises them into one
 * XmlDocument. Callers add requests through the Add methods, which create each list on first use,
 * may test the Has properties, then call ToXML; Clear empties the lists for reuse but does not set
 * them back to null. ToXML writes a fixed sequence of container elements under a namespaced root.
 * It picks each container with an Insert helper that rebinds a shared ref variable, then fills it
 * with one element per request, built with AppendResult, AppendTransferFields and the directory
 * and file element helpers. An optional Deletions section then repeats each request's ID and Type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using com.torratia.logginghandler;
using System.IO;
using com.torratia.filetransfer.requestobjects;

namespace com.torratia.filetransfer
{
    /// <summary>
    /// Its only state is the twelve lists below. Requests are kept per kind in insertion order and
    /// are never merged, sorted or deduplicated, so the order of Add calls of one kind is the order
    /// in which their elements appear in ToXML's output.
    /// </summary>
    public class RequestBuilder
    {
        /// <summary>
        /// Every list starts null and is created by its Add method. ToXML treats null and empty
        /// differently: a null list gets one bare placeholder element, while an empty list gets
        /// nothing inside its container.
        /// </summary>
        private List<requestobjects.DirectoryRequest> directoryRequests;
        private List<requestobjects.DriveRequest> driveRequests;
        private List<requestobjects.RenameRequest> renameRequests;
        private List<requestobjects.FileDeleteRequest> fileDeleteRequests;
        private List<requestobjects.RemoveDirectoryRequest> removeDirectoryRequests;
        private List<requestobjects.MakeDirectoryRequest> makeDirectoryRequests;
        private List<requestobjects.FileFindRequest> fileFindRequests;
        private List<requestobjects.FilePutRequest> filePutRequests;
        private List<requestobjects.FileCopyRequest> fileCopyRequests;
        /// <summary>
        /// The get list stores plain FileRequest objects, the same type used for file entries
        /// inside directory listings, but only entries in this list are written with transfer
        /// fields and MultiPart data.
        /// </summary>
        private List<requestobjects.FileRequest> fileGetRequests;
        private List<requestobjects.FileMoveRequest> fileMoveRequests;
        private List<requestobjects.EncryptionKeyRequest> encryptionKeyRequests;

        /// <summary>
        /// Namespace of the emailrequests root element.
        /// </summary>
        public const string RequestNamespace = "http://www.torratia.com/requests";

        /// <summary>
        /// Only logs. No list is created here, so a fresh builder reports false from every Has
        /// property and returns null from every list property.
        /// </summary>
        public RequestBuilder()
        {
            LogHandler.Log("CustomCode", "Verbose", "RequestBuilder constructor executing.");
        }

        /// <summary>
        /// True only for a created list with at least one entry, so a never-used list and a list
        /// emptied by Clear both give false. The other Has properties below compute the same result
        /// with a single return.
        /// </summary>
        public bool HasDirectoryRequests
        {
            get
            {
                if (this.directoryRequests != null)
                    if (this.directoryRequests.Count > 0)
                        return true;

                return false;
            }
        }

        public bool HasDriveRequests
        {
            get
            {
                if (this.driveRequests != null)
                    return this.driveRequests.Count > 0;

                return false;
            }
        }

        public bool HasRenameRequests
        {
            get
            {
                if (this.renameRequests != null)
                    return this.renameRequests.Count > 0;

                return false;
            }
        }

        public bool HasFileDeleteRequests
        {
            get
            {
                if (this.fileDeleteRequests != null)
                    return this.fileDeleteRequests.Count > 0;

                return false;
            }
        }

        public bool HasRemoveDirectoryRequests
        {
            get
            {
                if (this.removeDirectoryRequests != null)
                    return this.removeDirectoryRequests.Count > 0;

                return false;
            }
        }

        public bool HasMakeDirectoryRequests
        {
            get
            {
                if (this.makeDirectoryRequests != null)
                    return this.makeDirectoryRequests.Count > 0;

                return false;
            }
        }

        public bool HasFileFindRequests
        {
            get
            {
                if (this.fileFindRequests != null)
                    return this.fileFindRequests.Count > 0;

                return false;
            }
        }

        public bool HasFilePutRequests
        {
            get
            {
                if (this.filePutRequests != null)
                    return this.filePutRequests.Count > 0;

                return false;
            }
        }

        public bool HasFileCopyRequests
        {
            get
            {
                if (this.fileCopyRequests != null)
                    return this.fileCopyRequests.Count > 0;

                return false;
            }
        }

        public bool HasFileGetRequests
        {
            get
            {
                if (this.fileGetRequests != null)
                    return this.fileGetRequests.Count > 0;

                return false;
            }
        }

        public bool HasFileMoveRequests
        {
            get
            {
                if (this.fileMoveRequests != null)
                    return this.fileMoveRequests.Count > 0;

                return false;
            }
        }

        public bool HasEncryptionKeyRequests
        {
            get
            {
                if (this.encryptionKeyRequests != null)
                    return this.encryptionKeyRequests.Count > 0;

                return false;
            }
        }

        /// <summary>
        /// These return the live list, not a copy. The value is null before the first Add of that
        /// kind, and any change a caller makes to the returned list is what ToXML later serialises.
        /// </summary>
        public List<requestobjects.DirectoryRequest> DirectoryRequests { get { return this.directoryRequests; } }
        public List<requestobjects.DriveRequest> DriveRequests { get { return this.driveRequests; } }
        public List<requestobjects.RenameRequest> RenameRequests { get { return this.renameRequests; } }
        public List<requestobjects.FileDeleteRequest> FileDeleteRequests { get { return this.fileDeleteRequests; } }
        public List<requestobjects.RemoveDirectoryRequest> RemoveDirectoryRequests { get { return this.removeDirectoryRequests; } }
        public List<requestobjects.MakeDirectoryRequest> MakeDirectoryRequests { get { return this.makeDirectoryRequests; } }
        public List<requestobjects.FileFindRequest> FileFindRequests { get { return this.fileFindRequests; } }
        public List<requestobjects.FilePutRequest> FilePutRequests { get { return this.filePutRequests; } }
        public List<requestobjects.FileCopyRequest> FileCopyRequests { get { return this.fileCopyRequests; } }
        public List<requestobjects.FileRequest> FileGetRequests { get { return this.fileGetRequests; } }
        public List<requestobjects.FileMoveRequest> FileMoveRequests { get { return this.fileMoveRequests; } }
        public List<requestobjects.EncryptionKeyRequest> EncryptionKeyRequests { get { return this.encryptionKeyRequests; } }

        /// <summary>
        /// Appends in call order. Adding the same object twice gives two identical request elements
        /// and, when deletions are requested, two identical Deletion entries. A null argument is
        /// stored as it is.
        /// </summary>
        public void AddDirectoryRequest(requestobjects.DirectoryRequest directoryRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding DirectoryRequest.");
            // Lazy creation keeps the list null until something is added, and that is what makes
            // ToXML write the placeholder element for kinds that were never used.
            if (this.directoryRequests == null)
                this.directoryRequests = new List<requestobjects.DirectoryRequest>();

            this.directoryRequests.Add(directoryRequest);
            LogHandler.Log("CustomCode", "Verbose", "DirectoryRequest added.");
        }

        public void AddDriveRequest(requestobjects.DriveRequest driveRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding DriveRequest.");
            if (this.driveRequests == null)
                this.driveRequests = new List<requestobjects.DriveRequest>();

            this.driveRequests.Add(driveRequest);
            LogHandler.Log("CustomCode", "Verbose", "DriveRequest added.");
        }

        public void AddRenameRequest(requestobjects.RenameRequest renameRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding RenameRequest.");
            if (this.renameRequests == null)
                this.renameRequests = new List<requestobjects.RenameRequest>();

            this.renameRequests.Add(renameRequest);
            LogHandler.Log("CustomCode", "Verbose", "RenameRequest added.");
        }

        /// <summary>
        /// The method name drops the File prefix, but the entry goes into fileDeleteRequests and is
        /// written under DeleteRequests with the tag Delete.
        /// </summary>
        public void AddDeleteRequest(requestobjects.FileDeleteRequest deleteRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding FileDeleteRequest.");
            if (this.fileDeleteRequests == null)
                this.fileDeleteRequests = new List<requestobjects.FileDeleteRequest>();

            this.fileDeleteRequests.Add(deleteRequest);
            LogHandler.Log("CustomCode", "Verbose", "FileDeleteRequest added.");
        }

        public void AddRemoveDirectoryRequest(requestobjects.RemoveDirectoryRequest removeDirectoryRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding RemoveDirectoryRequest.");
            if (this.removeDirectoryRequests == null)
                this.removeDirectoryRequests = new List<requestobjects.RemoveDirectoryRequest>();

            this.removeDirectoryRequests.Add(removeDirectoryRequest);
            LogHandler.Log("CustomCode", "Verbose", "RemoveDirectoryRequest added.");
        }

        public void AddMakeDirectoryRequest(requestobjects.MakeDirectoryRequest makeDirectoryRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding MakeDirectoryRequest.");
            if (this.makeDirectoryRequests == null)
                this.makeDirectoryRequests = new List<requestobjects.MakeDirectoryRequest>();

            this.makeDirectoryRequests.Add(makeDirectoryRequest);
            LogHandler.Log("CustomCode", "Verbose", "MakeDirectoryRequest added.");
        }

        public void AddFileFindRequest(requestobjects.FileFindRequest fileFindRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding FileFindRequest.");
            if (this.fileFindRequests == null)
                this.fileFindRequests = new List<requestobjects.FileFindRequest>();

            this.fileFindRequests.Add(fileFindRequest);
            LogHandler.Log("CustomCode", "Verbose", "FileFindRequest added.");
        }

        public void AddFilePutRequest(requestobjects.FilePutRequest filePutRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding FilePutRequest.");
            if (this.filePutRequests == null)
                this.filePutRequests = new List<requestobjects.FilePutRequest>();

            this.filePutRequests.Add(filePutRequest);
            LogHandler.Log("CustomCode", "Verbose", "FilePutRequest added.");
        }

        public void AddFileCopyRequest(requestobjects.FileCopyRequest fileCopyRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding FileCopyRequest.");
            if (this.fileCopyRequests == null)
                this.fileCopyRequests = new List<requestobjects.FileCopyRequest>();

            this.fileCopyRequests.Add(fileCopyRequest);
            LogHandler.Log("CustomCode", "Verbose", "FileCopyRequest added.");
        }

        public void AddFileMoveRequest(requestobjects.FileMoveRequest fileMoveRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding FileMoveRequest.");
            if (this.fileMoveRequests == null)
                this.fileMoveRequests = new List<requestobjects.FileMoveRequest>();

            this.fileMoveRequests.Add(fileMoveRequest);
            LogHandler.Log("CustomCode", "Verbose", "FileMoveRequest added.");
        }

        /// <summary>
        /// Get requests are FileRequest objects. They are serialised in the FileGetRequests
        /// container, after the put and copy containers.
        /// </summary>
        public void AddFileGetRequest(requestobjects.FileRequest fileRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding FileRequest.");
            if (this.fileGetRequests == null)
                this.fileGetRequests = new List<requestobjects.FileRequest>();

            this.fileGetRequests.Add(fileRequest);
            LogHandler.Log("CustomCode", "Verbose", "FileRequest added.");
        }

        /// <summary>
        /// The key text is stored as given. ToXML Base64-encodes it only while writing, so the
        /// stored request object keeps the plain value.
        /// </summary>
        public void AddEncryptionKeyRequest(requestobjects.EncryptionKeyRequest encryptionKeyRequest)
        {
            LogHandler.Log("CustomCode", "Verbose", "Adding EncryptionKeyRequest.");
            if (this.encryptionKeyRequests == null)
                this.encryptionKeyRequests = new List<requestobjects.EncryptionKeyRequest>();

            this.encryptionKeyRequests.Add(encryptionKeyRequest);
            LogHandler.Log("CustomCode", "Verbose", "EncryptionKeyRequest added.");
        }

        /// <summary>
        /// Empties each existing list but keeps the list objects. After Clear every Has property
        /// returns false, yet ToXML writes each previously used container with no children and no
        /// placeholder, while never-used kinds still get a placeholder. For example, after adding
        /// one drive request and clearing, DriveRequests is empty, whereas RenameRequests still
        /// holds a bare Rename element.
        /// </summary>
        public void Clear()
        {
            LogHandler.Log("CustomCode", "Verbose", "Clearing requests.");
            // Each list is checked for null because Clear may run before the matching Add ever
            // created it.
            if (this.directoryRequests != null)
                this.directoryRequests.Clear();
            if (this.driveRequests != null)
                this.driveRequests.Clear();
            if (this.renameRequests != null)
                this.renameRequests.Clear();
            if (this.fileDeleteRequests != null)
                this.fileDeleteRequests.Clear();
            if (this.removeDirectoryRequests != null)
                this.removeDirectoryRequests.Clear();
            if (this.makeDirectoryRequests != null)
                this.makeDirectoryRequests.Clear();
            if (this.fileFindRequests != null)
                this.fileFindRequests.Clear();
            if (this.filePutRequests != null)
                this.filePutRequests.Clear();
            if (this.fileCopyRequests != null)
                this.fileCopyRequests.Clear();
            if (this.fileGetRequests != null)
                this.fileGetRequests.Clear();
            if (this.fileMoveRequests != null)
                this.fileMoveRequests.Clear();
            if (this.encryptionKeyRequests != null)
                this.encryptionKeyRequests.Clear();
            LogHandler.Log("CustomCode", "Verbose", "Requests cleared.");
        }

        /// <summary>
        /// Builds one document holding every request kind: under the content:emailrequests root,
        /// one container element per kind holding its requests, then the Deletions container. The
        /// same document carries a reply, each request with its result and payload.
        /// </summary>
        public XmlDocument ToXML(bool deleteRequestResponseEmails)
        {
            // The root the ResponseHandler reads: content:emailrequests in the requests namespace.
            XmlDocument output = new XmlDocument();
            // Only this root is in RequestNamespace, under the content prefix. Every element below
            // it is made with a plain CreateElement and so has no namespace, which means a reader
            // must find the containers and request elements by local name with an empty namespace
            // URI.
            output.AppendChild(output.CreateElement("content", "emailrequests", RequestNamespace));
            // Passed by ref to the Insert helpers, which overwrite it each time. After a call it
            // refers to the section (container) element the following requests are appended to.
            XmlNode root_element = null;

            // One try covers every section. An exception anywhere is logged, the remaining
            // sections are skipped, and the exception is passed on to the caller.
            try
            {
                // Creates the DirectoryRequests container under the root; the request elements
                // below are appended to it in list order.
                this.InsertTypedRequestRoot(output, ref root_element, "DirectoryRequests", "DirectoryRequest");
                // This pattern repeats for every kind below. A null list gets the bare placeholder
                // in the else branch, a non-null list gets one element per entry, and a non-null
                // empty list leaves the container with no children.
                if (this.directoryRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for directory requests.");
                    // Each request element carries the Type, ID and ReplyToEmail attributes in
                    // that order. ID and ReplyDestination come from RequestBase, the shared base
                    // of all request objects.
                    foreach (com.torratia.filetransfer.requestobjects.DirectoryRequest current_request in this.directoryRequests)
                    {
                        XmlNode request_element = output.CreateElement("DirectoryRequest");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "DirectoryRequest";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = current_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = current_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        // The element is attached to its container before its children are built,
                        // which makes no difference to the output. AppendResult runs first, so
                        // Result, Response, LicenseState and EmailAttachmentSizeInBytes always
                        // come before the directory-specific fields.
                        root_element.AppendChild(request_element);
                        this.AppendResult(output, request_element, current_request);
                        LogHandler.Log("CustomCode", "Verbose", "Directory request build generated.");

                        // ParentPath and Path are optional. Each is written only when non-null, so
                        // a listing whose paths were never set carries neither element.
                        if (current_request.ParentPath != null)
                        {
                            LogHandler.Log("CustomCode", "Verbose", "Generating build for parent path.");
                            XmlNode parent_path_element = output.CreateElement("ParentPath");
                            parent_path_element.InnerText = current_request.ParentPath;
                            request_element.AppendChild(parent_path_element);
                            LogHandler.Log("CustomCode", "Verbose", "Parent path build generated.");
                        }

                        if (current_request.Path != null)
                        {
                            LogHandler.Log("CustomCode", "Verbose", "Generating build for path.");
                            XmlNode path_element = output.CreateElement("Path");
                            path_element.InnerText = current_request.Path;
                            request_element.AppendChild(path_element);
                            LogHandler.Log("CustomCode", "Verbose", "Path build generated.");
                        }
                        
                        // Unlike Found in file find requests, a non-null but empty child list
                        // still writes an empty ChildDirectories element. An empty listing and an
                        // absent one therefore look different in the output.
                        if (current_request.ChildDirectories != null)
                        {
                            LogHandler.Log("CustomCode", "Verbose", "Generating build for child directories.");
                            XmlNode child_directories_element = output.CreateElement("ChildDirectories");
                            // Each child directory is written with its Path, Size and date, and its
                            // own children when the listing went deeper.
                            foreach (com.torratia.filetransfer.requestobjects.DirectoryRequest child_directory in current_request.ChildDirectories)
                            {
                                // CreateDirectoryElement recurses through each child's own
                                // ChildDirectories and Files, so the whole tree under this request
                                // ends up inside this one element.
                                child_directories_element.AppendChild(this.CreateDirectoryElement(output, child_directory));
                            }
                            request_element.AppendChild(child_directories_element);
                            LogHandler.Log("CustomCode", "Verbose", "Child directories build generated.");
                        }

                        // Top-level files are wrapped in a Files element. Files of nested
                        // directories sit directly inside their Directory element, with no
                        // wrapper.
                        if (current_request.Files != null)
                        {
                            LogHandler.Log("CustomCode", "Verbose", "Generating build for files.");
                            XmlNode files_element = output.CreateElement("Files");
                            // Each file is written with its Name, Size and date.
                            foreach (com.torratia.filetransfer.requestobjects.FileRequest file in current_request.Files)
                            {
                                files_element.AppendChild(this.CreateFileElement(output, file));
                            }
                            request_element.AppendChild(files_element);
                            LogHandler.Log("CustomCode", "Verbose", "Files build generated.");
                        }

                        // IncludeSize, IncludeChildDirectories, Size and LastModifiedDate are
                        // always written. Booleans come out as True or False and Size as plain
                        // integer text, so a request whose size was never filled shows 0.
                        XmlNode include_size_element = output.CreateElement("IncludeSize");
                        include_size_element.InnerText = current_request.IncludeSize.ToString();
                        request_element.AppendChild(include_size_element);

                        XmlNode include_children_element = output.CreateElement("IncludeChildDirectories");
                        include_children_element.InnerText = current_request.IncludeChildDirectories.ToString();
                        request_element.AppendChild(include_children_element);

                        XmlNode size_element = output.CreateElement("Size");
                        size_element.InnerText = current_request.Size.ToString();
                        request_element.AppendChild(size_element);

                        XmlNode last_modified_element = output.CreateElement("LastModifiedDate");
                        // The s format gives a sortable yyyy-MM-ddTHH:mm:ss timestamp with no
                        // zone. The 1900 default set by DirectoryRequest's constructors comes out
                        // as 1900-01-01T00:00:00.
                        last_modified_element.InnerText = current_request.LastModifiedDate.ToString("s");
                        request_element.AppendChild(last_modified_element);
                    }
                    LogHandler.Log("CustomCode", "Verbose", "Directory request build generated.");
                }
                else
                {
                    // The placeholder carries only Type, with no ID, ReplyToEmail or result
                    // fields. Because it comes from no stored request, the Deletions section never
                    // lists it.
                    XmlNode request_element = output.CreateElement("DirectoryRequest");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "DirectoryRequest";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                // Typed containers get a Type attribute naming their request tag: this one becomes
                // DriveRequests with Type DriveRequest, and the request elements inside use the
                // same tag.
                this.InsertTypedRequestRoot(output, ref root_element, "DriveRequests", "DriveRequest");
                if (this.driveRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for drive requests.");
                    // Drive requests output their identifying attributes and, in a reply, the drives
                    // found.
                    foreach (com.torratia.filetransfer.requestobjects.DriveRequest drive_request in this.DriveRequests)
                    {
                        XmlNode request_element = output.CreateElement("DriveRequest");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "DriveRequest";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = drive_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = drive_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        root_element.AppendChild(request_element);
                        // Drive requests have no fields of their own besides Drives, so a request
                        // without a reply holds only the result block.
                        this.AppendResult(output, request_element, drive_request);
                        // Drives is written only when the list exists, and an empty list gives an
                        // empty Drives element. Each DriveInfo becomes a Drive element whose eight
                        // values are all attributes, with sizes as plain integer text.
                        if (drive_request.Drives != null)
                        {
                            XmlNode drives_element = output.CreateElement("Drives");
                            foreach (com.torratia.filetransfer.requestobjects.DriveRequest.DriveInfo drive in drive_request.Drives)
                            {
                                XmlElement drive_element = output.CreateElement("Drive");
                                drive_element.SetAttribute("Name", drive.Name);
                                drive_element.SetAttribute("RootDirectory", drive.RootDirectory);
                                // DriveType is written as the System.IO.DriveType member name,
                                // such as Fixed, Removable or Network.
                                drive_element.SetAttribute("DriveType", drive.DriveType.ToString());
                                drive_element.SetAttribute("DriveFormat", drive.DriveFormat);
                                drive_element.SetAttribute("VolumeLabel", drive.VolumeLabel);
                                drive_element.SetAttribute("TotalSize", drive.TotalSize.ToString());
                                drive_element.SetAttribute("TotalFreeSpace", drive.TotalFreeSpace.ToString());
                                drive_element.SetAttribute("AvailableFreeSpace", drive.AvailableFreeSpace.ToString());
                                drives_element.AppendChild(drive_element);
                            }
                            request_element.AppendChild(drives_element);
                        }
                    }
                    LogHandler.Log("CustomCode", "Verbose", "Drive request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("DriveRequest");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "DriveRequest";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                // Here the container is RenameRequests, but its Type and the request tag are
                // Rename, the same string that the Deletions entries use for renames.
                this.InsertTypedRequestRoot(output, ref root_element, "RenameRequests", "Rename");
                if (this.renameRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for rename requests.");
                    foreach (com.torratia.filetransfer.requestobjects.RenameRequest current_request in this.renameRequests)
                    {
                        XmlNode request_element = output.CreateElement("Rename");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "Rename";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = current_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = current_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        root_element.AppendChild(request_element);
                        // A rename element holds, in order, the result block, RenameTargetType,
                        // then OldName and NewName when they are present.
                        this.AppendResult(output, request_element, current_request);
                        LogHandler.Log("CustomCode", "Verbose", "Rename request build generated.");

                        // Full paths are written, the server needs both locations.
                        XmlNode rename_type_element = output.CreateElement("RenameTargetType");
                        // RenameTargetType is always written, as its enum member name, before the
                        // optional old and new names.
                        rename_type_element.InnerText = current_request.RenameTargetType.ToString();
                        request_element.AppendChild(rename_type_element);

                        // OldName and NewName take the full paths. Each is omitted when null, so a
                        // request may carry only one of them.
                        if (current_request.OriginalFullPath != null)
                        {
                            LogHandler.Log("CustomCode", "Verbose", "Generating build for old name.");
                            XmlNode old_name_element = output.CreateElement("OldName");
                            old_name_element.InnerText = current_request.OriginalFullPath;
                            request_element.AppendChild(old_name_element);
                            LogHandler.Log("CustomCode", "Verbose", "Old name build generated.");
                        }

                        if (current_request.NewFullPath != null)
                        {
                            LogHandler.Log("CustomCode", "Verbose", "Generating build for new name.");
                            XmlNode new_name_element = output.CreateElement("NewName");
                            new_name_element.InnerText = current_request.NewFullPath;
                            request_element.AppendChild(new_name_element);
                            LogHandler.Log("CustomCode", "Verbose", "New name build generated.");
                        }
                    }
                    LogHandler.Log("CustomCode", "Verbose", "Rename request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("Rename");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "Rename";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                // DeleteRequests holds elements tagged Delete, which matches the Type Delete that
                // the Deletions section uses for these requests.
                this.InsertTypedRequestRoot(output, ref root_element, "DeleteRequests", "Delete");
                if (this.fileDeleteRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for file delete requests.");
                    foreach (com.torratia.filetransfer.requestobjects.FileDeleteRequest file_delete_request in this.FileDeleteRequests)
                    {
                        XmlNode request_element = output.CreateElement("Delete");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "Delete";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = file_delete_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = file_delete_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        root_element.AppendChild(request_element);
                        // The delete element holds the result block and then, when present,
                        // FileName.
                        this.AppendResult(output, request_element, file_delete_request);
                        // The name is written as FileName only when set. Put, copy, get and move
                        // write their name element unconditionally; a delete without a name has
                        // none.
                        if (file_delete_request.Name != null)
                        {
                            XmlNode file_name_element = output.CreateElement("FileName");
                            file_name_element.InnerText = file_delete_request.Name;
                            request_element.AppendChild(file_name_element);
                        }
                    }
                    LogHandler.Log("CustomCode", "Verbose", "File delete request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("Delete");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "Delete";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                // The folder to remove is the request's Name, written as Path.
                this.InsertTypedRequestRoot(output, ref root_element, "RemoveDirectoryRequests", "RemoveDirectoryRequest");
                if (this.removeDirectoryRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for remove directory requests.");
                    foreach (com.torratia.filetransfer.requestobjects.RemoveDirectoryRequest remove_directory_request in this.RemoveDirectoryRequests)
                    {
                        XmlNode request_element = output.CreateElement("RemoveDirectoryRequest");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "RemoveDirectoryRequest";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = remove_directory_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = remove_directory_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        root_element.AppendChild(request_element);
                        this.AppendResult(output, request_element, remove_directory_request);
                        // A null Name leaves out the Path element entirely, so the request then
                        // holds only its attributes and result fields.
                        if (remove_directory_request.Name != null)
                        {
                            XmlNode path_element = output.CreateElement("Path");
                            path_element.InnerText = remove_directory_request.Name;
                            request_element.AppendChild(path_element);
                        }
                    }
                    LogHandler.Log("CustomCode", "Verbose", "Remove directory request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("RemoveDirectoryRequest");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "RemoveDirectoryRequest";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                // From here the containers are untyped: MakeDirectoryRequests, FileFindRequests,
                // the three transfer containers and FileMoveRequests have no Type attribute. Only
                // EncryptionKeyRequests is typed again.
                this.InsertSecondSectionRoot(output, ref root_element, "MakeDirectoryRequests");
                if (this.makeDirectoryRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for make directory requests.");
                    foreach (com.torratia.filetransfer.requestobjects.MakeDirectoryRequest make_directory_request in this.MakeDirectoryRequests)
                    {
                        XmlNode request_element = output.CreateElement("MakeDirectoryRequest");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "MakeDirectoryRequest";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = make_directory_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = make_directory_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        root_element.AppendChild(request_element);
                        this.AppendResult(output, request_element, make_directory_request);
                        // Make directory writes its Name as Path, the same shape as remove
                        // directory, so the two differ only by their container and tag.
                        if (make_directory_request.Name != null)
                        {
                            XmlNode path_element = output.CreateElement("Path");
                            path_element.InnerText = make_directory_request.Name;
                            request_element.AppendChild(path_element);
                        }
                    }
                    LogHandler.Log("CustomCode", "Verbose", "Make directory request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("MakeDirectoryRequest");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "MakeDirectoryRequest";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                this.InsertSecondSectionRoot(output, ref root_element, "FileFindRequests");
                if (this.fileFindRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for file find requests.");
                    foreach (com.torratia.filetransfer.requestobjects.FileFindRequest file_find_request in this.FileFindRequests)
                    {
                        XmlNode request_element = output.CreateElement("FileFindRequest");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "FileFindRequest";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = file_find_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = file_find_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        root_element.AppendChild(request_element);
                        // A find element holds, in order, the result block, Regex, Path and Found,
                        // each of the last three only when its value is present.
                        this.AppendResult(output, request_element, file_find_request);
                        // The search pattern is the request's Name.
                        if (file_find_request.Name != null)
                        {
                            XmlNode regex_element = output.CreateElement("Regex");
                            regex_element.InnerText = file_find_request.Name;
                            request_element.AppendChild(regex_element);
                        }

                        // StartingDirectory is written as Path. Both this element and Regex are
                        // optional.
                        if (file_find_request.StartingDirectory != null)
                        {
                            XmlNode path_element = output.CreateElement("Path");
                            path_element.InnerText = file_find_request.StartingDirectory;
                            request_element.AppendChild(path_element);
                        }

                        // Found is written only for a non-empty result list, so zero matches and a
                        // list that was never set look the same in the output.
                        if (file_find_request.Directories != null && file_find_request.Directories.Count > 0)
                        {
                            XmlNode found_element = output.CreateElement("Found");
                            foreach (com.torratia.filetransfer.requestobjects.FileFindRequest.SearchObject found in file_find_request.Directories)
                            {
                                XmlElement search_object_element = output.CreateElement("SearchObject");
                                search_object_element.SetAttribute("Name", found.FileDirectoryName);
                                search_object_element.SetAttribute("Path", found.FileDirectoryPath);
                                // Each match keeps its name, path and raw path as attributes, in
                                // the order they appear in Directories.
                                search_object_element.SetAttribute("Raw", found.FileDirectoryPathRaw);
                                found_element.AppendChild(search_object_element);
                            }
                            request_element.AppendChild(found_element);
                        }
                    }
                    LogHandler.Log("CustomCode", "Verbose", "File find request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("FileFindRequest");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "FileFindRequest";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                // The three transfer containers follow in the order put, copy, get, each created
                // the same way as the untyped sections.
                this.InsertThirdSectionRoot(output, ref root_element, "FilePutRequests");
                if (this.filePutRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for file put requests.");
                    foreach (com.torratia.filetransfer.requestobjects.FilePutRequest file_put_request in this.FilePutRequests)
                    {
                        XmlNode request_element = output.CreateElement("FilePutRequest");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "FilePutRequest";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = file_put_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = file_put_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        root_element.AppendChild(request_element);
                        // A put element holds, in order, the result block, FileName, FileFormat,
                        // the shared transfer fields and then Destination.
                        this.AppendResult(output, request_element, file_put_request);

                        // FileName is always written here, even when Name is null, unlike the
                        // delete request.
                        XmlNode file_name_element = output.CreateElement("FileName");
                        file_name_element.InnerText = file_put_request.Name;
                        request_element.AppendChild(file_name_element);

                        XmlNode file_format_element = output.CreateElement("FileFormat");
                        // For put, the format is its own FileFormat element holding the
                        // TransferType member name.
                        file_format_element.InnerText = file_put_request.TransferType.ToString();
                        request_element.AppendChild(file_format_element);

                        // The file data travels as attachments; their names are listed here.
                        this.AppendTransferFields(output, request_element, file_put_request.SourcePath, file_put_request.OverWrite, file_put_request.IncludeSize, file_put_request.Size, file_put_request.LastModifiedDate, file_put_request.DirectoryStructure, file_put_request.AttachmentFilePathList);

                        // Destination comes after the transfer fields for put but before them for
                        // get, so code that reads elements by position must handle both orders.
                        if (file_put_request.Destination != null)
                        {
                            XmlNode destination_element = output.CreateElement("Destination");
                            destination_element.InnerText = file_put_request.Destination;
                            request_element.AppendChild(destination_element);
                        }
                    }
                    LogHandler.Log("CustomCode", "Verbose", "File put request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("FilePutRequest");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "FilePutRequest";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                // Copy requests are serialised with the same field layout as put requests:
                // FileName, FileFormat, Overwrite and Destination.
                this.InsertThirdSectionRoot(output, ref root_element, "FileCopyRequests");
                if (this.fileCopyRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for file copy requests.");
                    foreach (com.torratia.filetransfer.requestobjects.FileCopyRequest file_copy_request in this.FileCopyRequests)
                    {
                        XmlNode request_element = output.CreateElement("FileCopyRequest");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "FileCopyRequest";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = file_copy_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = file_copy_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        root_element.AppendChild(request_element);
                        // A copy element holds, in order, the result block, FileName, FileFormat,
                        // Overwrite and then Destination when present.
                        this.AppendResult(output, request_element, file_copy_request);

                        XmlNode file_name_element = output.CreateElement("FileName");
                        file_name_element.InnerText = file_copy_request.Name;
                        request_element.AppendChild(file_name_element);

                        XmlNode file_format_element = output.CreateElement("FileFormat");
                        // CopyType fills FileFormat. Copy writes Overwrite itself and does not
                        // call AppendTransferFields, so it carries no SourcePath, IncludeSize,
                        // Size, LastModifiedDate, DirectoryStructure or Attachments.
                        file_format_element.InnerText = file_copy_request.CopyType.ToString();
                        request_element.AppendChild(file_format_element);

                        XmlNode overwrite_element = output.CreateElement("Overwrite");
                        overwrite_element.InnerText = file_copy_request.OverWrite.ToString();
                        request_element.AppendChild(overwrite_element);

                        if (file_copy_request.Destination != null)
                        {
                            XmlNode destination_element = output.CreateElement("Destination");
                            destination_element.InnerText = file_copy_request.Destination;
                            request_element.AppendChild(destination_element);
                        }
                    }
                    LogHandler.Log("CustomCode", "Verbose", "File copy request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("FileCopyRequest");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "FileCopyRequest";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                this.InsertThirdSectionRoot(output, ref root_element, "FileGetRequests");
                if (this.fileGetRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for file get requests.");
                    foreach (com.torratia.filetransfer.requestobjects.FileRequest file_get_request in this.FileGetRequests)
                    {
                        // File get requests use the tag and Type value "FileRequest". The format
                        // is an attribute on FileName here, not a separate element as for put and
                        // copy; the transfer fields follow as for put.
                        XmlNode request_element = output.CreateElement("FileRequest");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "FileRequest";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = file_get_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = file_get_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        root_element.AppendChild(request_element);
                        // A get element holds, in order, the result block, FileName with its
                        // FileFormat attribute, Destination when present, the transfer fields, and
                        // MultiPart when the file is split.
                        this.AppendResult(output, request_element, file_get_request);

                        XmlNode file_name_element = output.CreateElement("FileName");
                        file_name_element.InnerText = file_get_request.Name;
                        XmlAttribute file_format_attribute = output.CreateAttribute("FileFormat");
                        file_format_attribute.Value = file_get_request.TransferType.ToString();
                        file_name_element.Attributes.Append(file_format_attribute);
                        request_element.AppendChild(file_name_element);

                        // Destination comes before the transfer fields here, the reverse of put.
                        if (file_get_request.Destination != null)
                        {
                            XmlNode destination_element = output.CreateElement("Destination");
                            destination_element.InnerText = file_get_request.Destination;
                            request_element.AppendChild(destination_element);
                        }
                        // Get always passes false for overwrite, so its Overwrite element always
                        // reads False.
                        this.AppendTransferFields(output, request_element, file_get_request.SourcePath, false, file_get_request.IncludeSize, file_get_request.Size, file_get_request.LastModifiedDate, file_get_request.DirectoryStructure, file_get_request.AttachmentFilePathList);
                        // MultiPart is added only when NumberOfParts is above zero. A file split
                        // into 3 parts and sent as part 2 gives PartNumber 2 and NumberOfParts 3
                        // next to the ID from MultiPartID. With NumberOfParts 0 the element is
                        // absent.
                        if (file_get_request.NumberOfParts > 0)
                        {
                            XmlElement multipart_element = output.CreateElement("MultiPart");
                            multipart_element.SetAttribute("ID", file_get_request.MultiPartID);
                            multipart_element.SetAttribute("PartNumber", file_get_request.PartNumber.ToString());
                            multipart_element.SetAttribute("NumberOfParts", file_get_request.NumberOfParts.ToString());
                            request_element.AppendChild(multipart_element);
                        }
                    }
                    LogHandler.Log("CustomCode", "Verbose", "File get request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("FileRequest");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "FileRequest";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                // File moves carry Destination, MoveType and Overwrite as child elements.
                this.InsertSecondSectionRoot(output, ref root_element, "FileMoveRequests");
                if (this.fileMoveRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for file move requests.");
                    foreach (com.torratia.filetransfer.requestobjects.FileMoveRequest file_move_request in this.FileMoveRequests)
                    {
                        XmlNode request_element = output.CreateElement("FileMoveRequest");
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "FileMoveRequest";
                        request_element.Attributes.Append(type_attribute);
                        XmlAttribute id_attribute = output.CreateAttribute("ID");
                        id_attribute.Value = file_move_request.ID;
                        request_element.Attributes.Append(id_attribute);
                        XmlAttribute reply_to_email_attribute = output.CreateAttribute("ReplyToEmail");
                        reply_to_email_attribute.Value = file_move_request.ReplyDestination;
                        request_element.Attributes.Append(reply_to_email_attribute);
                        root_element.AppendChild(request_element);
                        // A move element holds, in order, the result block, Name, Destination,
                        // MoveType and Overwrite. All four are written unconditionally.
                        this.AppendResult(output, request_element, file_move_request);

                        // Move names its file element Name, not FileName as put, copy and get do.
                        XmlNode file_name_element = output.CreateElement("Name");
                        file_name_element.InnerText = file_move_request.Name;
                        request_element.AppendChild(file_name_element);

                        XmlNode destination_element = output.CreateElement("Destination");
                        // Destination is always written here, even when null.
                        destination_element.InnerText = file_move_request.Destination;
                        request_element.AppendChild(destination_element);

                        XmlNode move_type_element = output.CreateElement("MoveType");
                        // MoveType is written as its enum member name and Overwrite as True or
                        // False.
                        move_type_element.InnerText = file_move_request.MoveType.ToString();
                        request_element.AppendChild(move_type_element);

                        XmlNode overwrite_element = output.CreateElement("Overwrite");
                        overwrite_element.InnerText = file_move_request.OverWrite.ToString();
                        request_element.AppendChild(overwrite_element);
                    }
                    LogHandler.Log("CustomCode", "Verbose", "File move request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("FileMoveRequest");
                    XmlAttribute type_attribute = output.CreateAttribute("Type");
                    type_attribute.Value = "FileMoveRequest";
                    request_element.Attributes.Append(type_attribute);
                    root_element.AppendChild(request_element);
                }

                // Encryption keys go back to a typed container. The loop below uses camelCase
                // local names but builds the same attribute layout as the other kinds.
                this.InsertTypedRequestRoot(output, ref root_element, "EncryptionKeyRequests", "EncryptionKeyRequest");
                if (this.encryptionKeyRequests != null)
                {
                    LogHandler.Log("CustomCode", "Verbose", "Generating build for encryption key requests.");
                    foreach (com.torratia.filetransfer.requestobjects.EncryptionKeyRequest encryptionKeyRequest in this.EncryptionKeyRequests)
                    {
                        XmlNode requestElement = output.CreateElement("EncryptionKeyRequest");
                        XmlAttribute typeAttribute = output.CreateAttribute("Type");
                        typeAttribute.Value = "EncryptionKeyRequest";
                        requestElement.Attributes.Append(typeAttribute);
                        XmlAttribute idAttribute = output.CreateAttribute("ID");
                        idAttribute.Value = encryptionKeyRequest.ID;
                        requestElement.Attributes.Append(idAttribute);
                        XmlAttribute replyToEmailAttribute = output.CreateAttribute("ReplyToEmail");
                        replyToEmailAttribute.Value = encryptionKeyRequest.ReplyDestination;
                        requestElement.Attributes.Append(replyToEmailAttribute);
                        root_element.AppendChild(requestElement);
                        // A key element holds, in order, the result block, KeyData,
                        // TargetEmailAddress and TargetName, the last three only when non-null.
                        this.AppendResult(output, requestElement, encryptionKeyRequest);

                        if (encryptionKeyRequest.EncryptionKey != null)
                        {
                            // The key is turned into UTF-8 bytes before Base64, so the key abc
                            // becomes bytes 61 62 63 and the text YWJj. Every 3 bytes become 4
                            // characters with padding at the end, so a 10-byte key gives 16
                            // characters.
                            XmlNode keyElement = output.CreateElement("KeyData");
                            // The key text is Base64 encoded on one line. A null key leaves the
                            // element out.
                            keyElement.InnerText = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(encryptionKeyRequest.EncryptionKey), Base64FormattingOptions.None);
                            requestElement.AppendChild(keyElement);
                        }
                        // TargetEmailAddress and TargetName are each written only when non-null.
                        if (encryptionKeyRequest.TargetEmailAddress != null)
                        {
                            XmlNode targetElement = output.CreateElement("TargetEmailAddress");
                            targetElement.InnerText = encryptionKeyRequest.TargetEmailAddress;
                            requestElement.AppendChild(targetElement);
                        }
                        if (encryptionKeyRequest.TargetName != null)
                        {
                            XmlNode targetNameElement = output.CreateElement("TargetName");
                            targetNameElement.InnerText = encryptionKeyRequest.TargetName;
                            requestElement.AppendChild(targetNameElement);
                        }
                    }
                    LogHandler.Log("CustomCode", "Verbose", "Encryption key request build generated.");
                }
                else
                {
                    XmlNode request_element = output.CreateElement("EncryptionKeyRequest");
                    XmlAttribute typeAttribute = output.CreateAttribute("Type");
                    typeAttribute.Value = "EncryptionKeyRequest";
                    request_element.Attributes.Append(typeAttribute);
                    root_element.AppendChild(request_element);
                }
            }
            catch (Exception ex)
            {
                // Only the message text is logged. A bare throw rethrows the same exception with
                // its stack trace, and the partly built document is dropped because nothing
                // returns it.
                LogHandler.Log("CustomCode", "Error", ex.Message);
                throw;
            }

            // Deletion entries go into their own Deletions container. Each entry repeats a
            // request's ID and the same Type string its request element used.
            if (deleteRequestResponseEmails)
            {
                // Deletions becomes the last child of the root and takes over root_element. It
                // sits outside the try, so an exception here reaches the caller without the Error
                // log entry that the catch writes.
                this.InsertSecondSectionRoot(output, ref root_element, "Deletions");
                LogHandler.Log("CustomCode", "Verbose", "Generating request response email deletion information.");
                // Entries follow a different order from the containers: directory, drive, move,
                // rename, delete, remove directory, make directory, find, put, copy, get,
                // encryption key. Null lists are skipped and get no placeholder here.
                if (this.directoryRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.DirectoryRequest current_request in this.directoryRequests)
                    {
                        // Deletion puts ID before Type, the reverse of the request elements. Both
                        // values come from the same request object and the same Type string, so
                        // each Deletion matches exactly one request element by ID and Type.
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = current_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "DirectoryRequest";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                if (this.driveRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.DriveRequest current_request in this.driveRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = current_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "DriveRequest";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                // Move requests come third in Deletions, although their container comes eleventh
                // in the document.
                if (this.fileMoveRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.FileMoveRequest current_request in this.fileMoveRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = current_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "FileMoveRequest";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                if (this.renameRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.RenameRequest current_request in this.renameRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = current_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "Rename";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                // Delete entries use the Type Delete, the same string as the Delete request
                // elements, not the class name FileDeleteRequest.
                if (this.fileDeleteRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.FileDeleteRequest file_delete_request in this.fileDeleteRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = file_delete_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "Delete";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                if (this.removeDirectoryRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.RemoveDirectoryRequest remove_directory_request in this.removeDirectoryRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = remove_directory_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "RemoveDirectoryRequest";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                if (this.makeDirectoryRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.MakeDirectoryRequest make_directory_request in this.makeDirectoryRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = make_directory_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "MakeDirectoryRequest";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                if (this.fileFindRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.FileFindRequest file_find_request in this.fileFindRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = file_find_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "FileFindRequest";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                if (this.filePutRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.FilePutRequest file_put_request in this.filePutRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = file_put_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "FilePutRequest";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                if (this.fileCopyRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.FileCopyRequest file_copy_request in this.fileCopyRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = file_copy_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "FileCopyRequest";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                // Get requests use the Type FileRequest here as well, matching their request
                // elements.
                if (this.fileGetRequests != null)
                {
                    foreach (com.torratia.filetransfer.requestobjects.FileRequest file_get_request in this.fileGetRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = file_get_request.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "FileRequest";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                if (this.encryptionKeyRequests != null)
                {
                    foreach (EncryptionKeyRequest encryptionKeyRequest in this.encryptionKeyRequests)
                    {
                        XmlNode deletion_element = output.CreateElement("Deletion");
                        XmlAttribute id_atribute = output.CreateAttribute("ID");
                        id_atribute.Value = encryptionKeyRequest.ID;
                        deletion_element.Attributes.Append(id_atribute);
                        XmlAttribute type_attribute = output.CreateAttribute("Type");
                        type_attribute.Value = "EncryptionKeyRequest";
                        deletion_element.Attributes.Append(type_attribute);
                        root_element.AppendChild(deletion_element);
                    }
                }

                LogHandler.Log("CustomCode", "Verbose", "Request response email deletion information generated.");
            }
            // When deleteRequestResponseEmails is false, the document ends after
            // EncryptionKeyRequests and has no Deletions element.
            return output;
        }

        /// <summary>
        /// Creates a named container with a Type attribute and appends it under the root.
        /// Appending keeps containers, and the requests in them, in call order.
        /// </summary>
        private void InsertTypedRequestRoot(XmlDocument document, ref XmlNode root, string element_name, string element_type)
        {
            LogHandler.Log("CustomCode", "Verbose", "Inserting new request element into small document.");
            // This ref assignment is what redirects ToXML's later AppendChild calls into the new
            // container.
            root = document.CreateElement(element_name);
            XmlAttribute type_attribute = document.CreateAttribute("Type");
            type_attribute.Value = element_type;
            root.Attributes.Append(type_attribute);
            // This requires the document root to exist already, so every container becomes a
            // direct child of content:emailrequests. ToXML creates that root before the first
            // call.
            document.DocumentElement.AppendChild(root);
            LogHandler.Log("CustomCode", "Verbose", "New request element inserted into small document.");
        }

        /// <summary>
        /// Appends an untyped container under the root. The ref parameter is reassigned but
        /// nothing reads its earlier value.
        /// </summary>
        private void InsertSecondSectionRoot(XmlDocument document, ref XmlNode root, string element_name)
        {
            LogHandler.Log("CustomCode", "Verbose", "Inserting new request element into big document.");
            // No Type attribute is set, and that is the only difference from
            // InsertTypedRequestRoot.
            root = document.CreateElement(element_name);
            document.DocumentElement.AppendChild(root);
            LogHandler.Log("CustomCode", "Verbose", "New request element inserted into big document.");
        }

        /// <summary>
        /// Same as the second section helper.
        /// </summary>
        private void InsertThirdSectionRoot(XmlDocument document, ref XmlNode root, string element_name)
        {
            LogHandler.Log("CustomCode", "Verbose", "Inserting new request element into big document.");
            // ToXML uses this helper for the put, copy and get containers.
            root = document.CreateElement(element_name);
            document.DocumentElement.AppendChild(root);
            LogHandler.Log("CustomCode", "Verbose", "New request element inserted into big document.");
        }

        /// <summary>
        /// Writes what every request carries back in a reply: its result, the response text, the
        /// licence state it ran under, and the attachment size limit the client chose.
        /// </summary>
        private void AppendResult(XmlDocument document, XmlNode request_element, RequestBase request)
        {
            // Result, LicenseState and EmailAttachmentSizeInBytes are always written as their
            // ToString text. Only Response depends on a value being present.
            XmlNode result_element = document.CreateElement("Result");
            result_element.InnerText = request.Result.ToString();
            request_element.AppendChild(result_element);
            // A null Response leaves the element out instead of writing it empty.
            if (request.Response != null)
            {
                XmlNode response_element = document.CreateElement("Response");
                response_element.InnerText = request.Response;
                request_element.AppendChild(response_element);
            }
            XmlNode license_element = document.CreateElement("LicenseState");
            license_element.InnerText = request.LicenseState.ToString();
            request_element.AppendChild(license_element);
            // The limit goes out as plain text, so a limit of 10485760 bytes is written as
            // 10485760.
            XmlNode size_element = document.CreateElement("EmailAttachmentSizeInBytes");
            size_element.InnerText = request.EmailAttachmentSizeInBytes.ToString();
            request_element.AppendChild(size_element);
        }

        /// <summary>
        /// One directory of a listing: Path, Size and LastModified as attributes, its own child
        /// directories and files nested inside.
        /// </summary>
        private XmlElement CreateDirectoryElement(XmlDocument document, requestobjects.DirectoryRequest directory)
        {
            // Nested directories carry only Path, Size and LastModified. ParentPath, the Include
            // flags, the ID and the result fields are not written at this level.
            XmlElement directory_element = document.CreateElement("Directory");
            directory_element.SetAttribute("Path", directory.Path);
            directory_element.SetAttribute("Size", directory.Size.ToString());
            directory_element.SetAttribute("LastModified", directory.LastModifiedDate.ToString("s"));
            // Child directories are appended before files, and each child recurses with no depth
            // limit. For a folder holding subfolder a, which holds x.txt of 10 bytes, the result
            // is a Directory containing a Directory for a, which contains a File with Size 10 and
            // the text x.txt.
            if (directory.ChildDirectories != null)
                foreach (requestobjects.DirectoryRequest child_directory in directory.ChildDirectories)
                    directory_element.AppendChild(this.CreateDirectoryElement(document, child_directory));
            if (directory.Files != null)
                foreach (requestobjects.FileRequest file in directory.Files)
                    directory_element.AppendChild(this.CreateFileElement(document, file));
            return directory_element;
        }

        /// <summary>
        /// A file is one File element whose text is the name and whose Size and LastModified are
        /// attributes. No other FileRequest field is written.
        /// </summary>
        private XmlElement CreateFileElement(XmlDocument document, requestobjects.FileRequest file)
        {
            XmlElement file_element = document.CreateElement("File");
            file_element.InnerText = file.Name;
            file_element.SetAttribute("Size", file.Size.ToString());
            file_element.SetAttribute("LastModified", file.LastModifiedDate.ToString("s"));
            return file_element;
        }

        /// <summary>
        /// The fields get and put share: the source path, overwrite, size, the folder tree
        /// (DirectoryStructure) and the names of the attachments carrying the files.
        /// </summary>
        private void AppendTransferFields(XmlDocument document, XmlNode request_element, string sourcePath, bool overWrite, bool includeSize, long size, DateTime lastModifiedDate, XmlNode directoryStructure, List<com.torratia.emaillibrary.AttachmentFilePathObject> attachments)
        {
            // SourcePath is optional. The Overwrite, IncludeSize, Size and LastModifiedDate
            // elements that follow are always written, in that order.
            if (sourcePath != null)
            {
                XmlNode source_element = document.CreateElement("SourcePath");
                source_element.InnerText = sourcePath;
                request_element.AppendChild(source_element);
            }
            XmlNode overwrite_element = document.CreateElement("Overwrite");
            overwrite_element.InnerText = overWrite.ToString();
            request_element.AppendChild(overwrite_element);
            XmlNode include_size_element = document.CreateElement("IncludeSize");
            include_size_element.InnerText = includeSize.ToString();
            request_element.AppendChild(include_size_element);
            XmlNode size_element = document.CreateElement("Size");
            size_element.InnerText = size.ToString();
            request_element.AppendChild(size_element);
            XmlNode last_modified_element = document.CreateElement("LastModifiedDate");
            last_modified_element.InnerText = lastModifiedDate.ToString("s");
            request_element.AppendChild(last_modified_element);
            // DirectoryStructure may belong to another XmlDocument, and AppendChild rejects nodes
            // from a different document. ImportNode with deep set to true copies each child, with
            // its whole subtree, into this document.
            if (directoryStructure != null)
            {
                XmlNode structure_element = document.CreateElement("DirectoryStructure");
                // Only the children are copied. The passed node itself and its attributes are
                // replaced by the new DirectoryStructure element, and a node without children
                // gives an empty element.
                foreach (XmlNode child in directoryStructure.ChildNodes)
                    structure_element.AppendChild(document.ImportNode(child, true));
                request_element.AppendChild(structure_element);
            }
            // Attachments appears only for a non-empty list. Only the FileName of each attachment
            // object is written, in list order.
            if (attachments != null && attachments.Count > 0)
            {
                XmlNode attachments_element = document.CreateElement("Attachments");
                foreach (com.torratia.emaillibrary.AttachmentFilePathObject attachment in attachments)
                {
                    XmlNode attachment_element = document.CreateElement("Attachment");
                    attachment_element.InnerText = attachment.FileName;
                    attachments_element.AppendChild(attachment_element);
                }
                request_element.AppendChild(attachments_element);
            }
        }
    }
}
