using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using com.torratia.emaillibrary;
using com.torratia.filetransfer.requestobjects;

namespace com.torratia.filetransfer
{
    public class ResponseHandler
    {
        public static string SUCCESS = "Success";
        public static string FAILED = "Failed";

        #region private variables

        List<DirectoryRequest> _DirectoryRequests = new List<DirectoryRequest>();
        List<DriveRequest> _DriveRequests = new List<DriveRequest>();
        List<RenameRequest> _RenameRequests = new List<RenameRequest>();
        List<FileRequest> _FileRequests = new List<FileRequest>();
        List<FilePutRequest> _FilePutRequests = new List<FilePutRequest>();
        List<FileCopyRequest> _FileCopyRequests = new List<FileCopyRequest>();
        List<FileDeleteRequest> _FileDeleteRequests = new List<FileDeleteRequest>();
        List<MakeDirectoryRequest> _MakeDirectoryRequests = new List<MakeDirectoryRequest>();
        List<RemoveDirectoryRequest> _RemoveDirectoryRequests = new List<RemoveDirectoryRequest>();
        List<FileFindRequest> _FileFindRequests = new List<FileFindRequest>();
        List<FileMoveRequest> _FileMoveRequests = new List<FileMoveRequest>();
        List<EncryptionKeyRequest> _EncryptionKeyRequests = new List<EncryptionKeyRequest>();
        bool _DeleteRequestResponseEmails = false;

        #endregion

        public System.Collections.Generic.List<FileFindRequest> FileFindRequests
        {
            get
            {
                return _FileFindRequests;
            }
        }

        public System.Collections.Generic.List<RemoveDirectoryRequest> RemoveDirectoryRequests
        {
            get
            {
                return _RemoveDirectoryRequests;
            }
        }

        public System.Collections.Generic.List<MakeDirectoryRequest> MakeDirectoryRequests
        {
            get
            {
                return _MakeDirectoryRequests;
            }
        }
        public System.Collections.Generic.List<FileDeleteRequest> FileDeleteRequests
        {
            get
            {
                return _FileDeleteRequests;
            }
        }

        public System.Collections.Generic.List<FileCopyRequest> FileCopyRequests
        {
            get
            {
                return _FileCopyRequests;
            }
        }
        public System.Collections.Generic.List<FileMoveRequest> FileMoveRequests
        {
            get
            {
                return _FileMoveRequests;
            }
        }

        public System.Collections.Generic.List<FilePutRequest> FilePutRequests
        {
            get
            {
                return _FilePutRequests;
            }
        }

        public System.Collections.Generic.List<FileRequest> FileRequests
        {
            get
            {
                return _FileRequests;
            }
        }

        public System.Collections.Generic.List<RenameRequest> RenameRequests
        {
            get
            {
                return _RenameRequests;
            }
        }

        public System.Collections.Generic.List<DirectoryRequest> DirectoryRequests
        {
            get
            {
                return _DirectoryRequests;
            }
        }

        public System.Collections.Generic.List<DriveRequest> DriveRequests
        {
            get
            {
                return _DriveRequests;
            }
        }

        public System.Collections.Generic.List<EncryptionKeyRequest> EncryptionKeyRequests
        {
            get
            {
                return _EncryptionKeyRequests;
            }
        }

        public void Initialize(string xmlString, TorraTiaMailMessage message)
        {
            // a leading <TorraTiaMetaData> block (the client's metadata) is not part of the request xml
            int metaDataEnd = xmlString.IndexOf(MetaDataEndTag, StringComparison.Ordinal);
            if (metaDataEnd >= 0)
                xmlString = xmlString.Substring(metaDataEnd + MetaDataEndTag.Length);
            // convert the email message into a well defined object model
            LoadRequests(xmlString, message);
            // check to see if our deletion flag was set in the message(this handles the deletion of the response emails)
            if (message.GetHeaderField("x-delete-request") != null && message.GetHeaderField("x-delete-request") == bool.TrueString)
                _DeleteRequestResponseEmails = true;
        }

        public const string MetaDataStartTag = "<TorraTiaMetaData>";
        public const string MetaDataEndTag = "</TorraTiaMetaData>";

        /// <summary>
        /// // convert the email message into a well defined object model
        /// </summary>
        /// <param name="xmlString"></param>
        /// <param name="message"></param>
        void LoadRequests(string xmlString, TorraTiaMailMessage message)
        {
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            xmldoc.XmlResolver = null;
            // NamespaceManager to handle querrying the XML Document
            System.Xml.XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmldoc.NameTable);
            nsmgr.AddNamespace("content", RequestBuilder.RequestNamespace);
            xmldoc.LoadXml(xmlString.Trim());
            string from = message.FromAddress;

            //ok, we know that each request will come in as a unique XML element, and per our design, they all
            //need to be able TO BE PROCESSED individually, so we need to break each one out into it's own object 
            //and then loop through those objects to process each request.

            // we need to loop through each node in the document and determine what the request affects
            if (xmldoc != null)
            {
                // it's possible that the email was misformatted and didn't put the the xml in the right tag
                // if so, break out of the method.
                if (xmldoc.SelectSingleNode("content:emailrequests", nsmgr) == null)
                    return;
                // get the list of all requests submitted: the root holds one container per kind
                XmlNodeList requests = xmldoc.SelectSingleNode("content:emailrequests", nsmgr).SelectNodes("*/*");

                // loop through each node, each node is a single request 
                foreach (XmlNode node in requests)
                {
                    // a kind with no requests leaves an empty placeholder element without an ID
                    if (node.Attributes["ID"] == null && node.LocalName != "Deletion")
                        continue;

                    // acutal request processing time
                    // here we resolve the actual type of request and then create the appropriate request object
                    // to set the values.
                    try
                    {
                        switch (node.LocalName.ToLower())
                        {
                            #region Delete Request Emails
                            case "deletion":
                                _DeleteRequestResponseEmails = true;
                                break;
                            #endregion
                            #region Directory Requests
                            case "directoryrequest":
                                DirectoryRequest directoryRequest = new DirectoryRequest(Text(node, "Path"));
                                ReadBase(node, directoryRequest, from);
                                directoryRequest.ParentPath = Text(node, "ParentPath");
                                directoryRequest.IncludeSize = Flag(node, "IncludeSize");
                                directoryRequest.IncludeChildDirectories = Flag(node, "IncludeChildDirectories");
                                directoryRequest.Size = Number(node, "Size");
                                directoryRequest.LastModifiedDate = Date(node, "LastModifiedDate", directoryRequest.LastModifiedDate);
                                if (node["ChildDirectories"] != null)
                                {
                                    directoryRequest.ChildDirectories = new List<DirectoryRequest>();
                                    foreach (XmlElement child in node["ChildDirectories"].SelectNodes("Directory"))
                                        directoryRequest.ChildDirectories.Add(ReadDirectory(child));
                                }
                                if (node["Files"] != null)
                                {
                                    directoryRequest.Files = new List<FileRequest>();
                                    foreach (XmlElement child in node["Files"].SelectNodes("File"))
                                        directoryRequest.Files.Add(ReadFile(child));
                                }
                                _DirectoryRequests.Add(directoryRequest);
                                break;
                            #endregion
                            #region DriveRequests
                            case "driverequest":
                                DriveRequest driveRequest = new DriveRequest(node.Attributes["ID"].Value);
                                ReadBase(node, driveRequest, from);
                                if (node["Drives"] != null)
                                {
                                    driveRequest.Drives = new List<DriveRequest.DriveInfo>();
                                    foreach (XmlElement drive in node["Drives"].SelectNodes("Drive"))
                                    {
                                        DriveRequest.DriveInfo driveInfo = new DriveRequest.DriveInfo();
                                        driveInfo.Name = drive.GetAttribute("Name");
                                        driveInfo.RootDirectory = drive.GetAttribute("RootDirectory");
                                        driveInfo.DriveFormat = drive.GetAttribute("DriveFormat");
                                        driveInfo.VolumeLabel = drive.GetAttribute("VolumeLabel");
                                        System.IO.DriveType driveType;
                                        if (Enum.TryParse(drive.GetAttribute("DriveType"), out driveType))
                                            driveInfo.DriveType = driveType;
                                        driveInfo.TotalSize = NumberAttribute(drive, "TotalSize");
                                        driveInfo.TotalFreeSpace = NumberAttribute(drive, "TotalFreeSpace");
                                        driveInfo.AvailableFreeSpace = NumberAttribute(drive, "AvailableFreeSpace");
                                        driveRequest.Drives.Add(driveInfo);
                                    }
                                }
                                _DriveRequests.Add(driveRequest);
                                break;
                            #endregion
                            #region RenameRequests
                            case "rename":
                                RenameRequest renameRequest = new RenameRequest(Kind(Text(node, "RenameTargetType")), Text(node, "OldName"), Text(node, "NewName"));
                                ReadBase(node, renameRequest, from);
                                _RenameRequests.Add(renameRequest);
                                break;
                            #endregion
                            #region FileRequests
                            case "filerequest":
                                FileRequest fileRequest = new FileRequest(Text(node, "FileName"));
                                ReadBase(node, fileRequest, from);
                                fileRequest.TransferType = Kind(node["FileName"] != null ? node["FileName"].GetAttribute("FileFormat") : null);
                                fileRequest.Destination = Text(node, "Destination");
                                fileRequest.SourcePath = Text(node, "SourcePath");
                                fileRequest.IncludeSize = Flag(node, "IncludeSize");
                                fileRequest.Size = Number(node, "Size");
                                fileRequest.LastModifiedDate = Date(node, "LastModifiedDate", fileRequest.LastModifiedDate);
                                fileRequest.DirectoryStructure = node["DirectoryStructure"];
                                fileRequest.AttachmentFilePathList = Attachments(node, message);
                                if (node["MultiPart"] != null)
                                {
                                    fileRequest.MultiPartID = node["MultiPart"].GetAttribute("ID");
                                    fileRequest.PartNumber = (int)NumberAttribute(node["MultiPart"], "PartNumber");
                                    fileRequest.NumberOfParts = (int)NumberAttribute(node["MultiPart"], "NumberOfParts");
                                }
                                _FileRequests.Add(fileRequest);
                                break;
                            #endregion
                            #region FindRequests
                            case "filefindrequest":
                                FileFindRequest fileFindRequest = new FileFindRequest(Text(node, "Regex"));
                                ReadBase(node, fileFindRequest, from);
                                fileFindRequest.StartingDirectory = Text(node, "Path");
                                if (node["Found"] != null)
                                    foreach (XmlElement found in node["Found"].SelectNodes("SearchObject"))
                                        fileFindRequest.Directories.Add(new FileFindRequest.SearchObject(found.GetAttribute("Name"), found.GetAttribute("Path"), found.GetAttribute("Raw")));
                                _FileFindRequests.Add(fileFindRequest);
                                break;
                            #endregion
                            #region FilePutRequests
                            case "fileputrequest":
                                // the files come as attachments of the message, named in the request
                                FilePutRequest filePutRequest = new FilePutRequest(Text(node, "FileName"));
                                ReadBase(node, filePutRequest, from);
                                filePutRequest.TransferType = Kind(Text(node, "FileFormat"));
                                filePutRequest.Destination = Text(node, "Destination");
                                filePutRequest.SourcePath = Text(node, "SourcePath");
                                filePutRequest.OverWrite = Flag(node, "Overwrite");
                                filePutRequest.IncludeSize = Flag(node, "IncludeSize");
                                filePutRequest.Size = Number(node, "Size");
                                filePutRequest.LastModifiedDate = Date(node, "LastModifiedDate", filePutRequest.LastModifiedDate);
                                filePutRequest.DirectoryStructure = node["DirectoryStructure"];
                                filePutRequest.AttachmentFilePathList = Attachments(node, message);
                                _FilePutRequests.Add(filePutRequest);
                                break;
                            #endregion
                            #region FileCopyRequests
                            case "filecopyrequest":
                                FileCopyRequest fileCopyRequest = new FileCopyRequest(Text(node, "FileName"));
                                ReadBase(node, fileCopyRequest, from);
                                fileCopyRequest.CopyType = Kind(Text(node, "FileFormat"));
                                fileCopyRequest.Destination = Text(node, "Destination");
                                fileCopyRequest.OverWrite = Flag(node, "Overwrite");
                                _FileCopyRequests.Add(fileCopyRequest);
                                break;
                            #endregion
                            #region EncryptionKeyRequests
                            case "encryptionkeyrequest":
                                EncryptionKeyRequest encryptionKeyRequest = new EncryptionKeyRequest();
                                ReadBase(node, encryptionKeyRequest, from);
                                if (node["KeyData"] != null)
                                    encryptionKeyRequest.EncryptionKey = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node["KeyData"].InnerText));
                                encryptionKeyRequest.TargetEmailAddress = Text(node, "TargetEmailAddress");
                                encryptionKeyRequest.TargetName = Text(node, "TargetName");
                                _EncryptionKeyRequests.Add(encryptionKeyRequest);
                                break;
                            #endregion
                            #region MakeDirectoryRequests
                            case "makedirectoryrequest":
                                MakeDirectoryRequest makeDirectoryRequest = new MakeDirectoryRequest(Text(node, "Path"));
                                ReadBase(node, makeDirectoryRequest, from);
                                _MakeDirectoryRequests.Add(makeDirectoryRequest);
                                break;
                            #endregion
                            #region RemoveDirectoryRequests
                            case "removedirectoryrequest":
                                RemoveDirectoryRequest removeDirectoryRequest = new RemoveDirectoryRequest(Text(node, "Path"));
                                ReadBase(node, removeDirectoryRequest, from);
                                _RemoveDirectoryRequests.Add(removeDirectoryRequest);
                                break;
                            #endregion
                            #region FileDeleteRequests
                            case "delete":
                                FileDeleteRequest fileDeleteRequest = new FileDeleteRequest(Text(node, "FileName"));
                                ReadBase(node, fileDeleteRequest, from);
                                _FileDeleteRequests.Add(fileDeleteRequest);
                                break;
                            #endregion
                            #region FileMoveRequests
                            case "filemoverequest":
                                FileMoveRequest fileMoveRequest = new FileMoveRequest(Text(node, "Name"));
                                ReadBase(node, fileMoveRequest, from);
                                fileMoveRequest.Destination = Text(node, "Destination");
                                fileMoveRequest.MoveType = Kind(Text(node, "MoveType"));
                                fileMoveRequest.OverWrite = Flag(node, "Overwrite");
                                _FileMoveRequests.Add(fileMoveRequest);
                                break;
                            #endregion
                            default:
                                // if we end up getting something in there we don't recognize, we don't want to delete the email
                                _DeleteRequestResponseEmails = false;
                                break;
                        }
                    }
                    #region Exception Handling
                    catch (Exception ex)
                    {
                        // a malformed request is skipped, the others are still read
                        LogHandler.Log("FileTransfer", "Error", "Unable to read request " + node.LocalName + ": " + ex.Message);
                    }
                    #endregion
                }
            };
        }

        #region reading helpers

        static string Text(XmlNode node, string name)
        {
            return node[name] != null ? node[name].InnerText : null;
        }

        static bool Flag(XmlNode node, string name)
        {
            bool value;
            return node[name] != null && bool.TryParse(node[name].InnerText, out value) && value;
        }

        static long Number(XmlNode node, string name)
        {
            long value;
            return node[name] != null && long.TryParse(node[name].InnerText, out value) ? value : 0;
        }

        static DateTime Date(XmlNode node, string name, DateTime defaultValue)
        {
            return ParseDate(Text(node, name), defaultValue);
        }

        static DateTime ParseDate(string text, DateTime defaultValue)
        {
            DateTime value;
            return text != null && DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value) ? value : defaultValue;
        }

        /// <summary>
        /// The attribute's number, 0 when it is missing or not a number.
        /// </summary>
        static long NumberAttribute(XmlElement element, string name)
        {
            long value;
            long.TryParse(element.GetAttribute(name), out value);
            return value;
        }

        static FileDirectoryType Kind(string text)
        {
            FileDirectoryType value;
            return text != null && Enum.TryParse(text, out value) ? value : FileDirectoryType.File;
        }

        /// <summary>
        /// The fields every request carries: ID and reply address, and in a reply the result, the
        /// response text and the licence state.
        /// </summary>
        static void ReadBase(XmlNode node, RequestBase request, string from)
        {
            request.ID = node.Attributes["ID"].Value;
            request.ReplyDestination = node.Attributes["ReplyToEmail"] != null && node.Attributes["ReplyToEmail"].Value.Length > 0 ? node.Attributes["ReplyToEmail"].Value : from;
            ResultType result;
            if (node["Result"] != null && Enum.TryParse(node["Result"].InnerText, out result))
                request.Result = result;
            request.Response = Text(node, "Response");
            com.torratia.emaillistener.Licensing.LicenseStateEnum licenseState;
            if (node["LicenseState"] != null && Enum.TryParse(node["LicenseState"].InnerText, out licenseState))
                request.LicenseState = licenseState;
            request.EmailAttachmentSizeInBytes = Number(node, "EmailAttachmentSizeInBytes");
        }

        static DirectoryRequest ReadDirectory(XmlElement element)
        {
            DirectoryRequest directory = new DirectoryRequest(element.GetAttribute("Path"));
            directory.Size = NumberAttribute(element, "Size");
            directory.LastModifiedDate = ParseDate(element.GetAttribute("LastModified"), directory.LastModifiedDate);
            directory.ChildDirectories = new List<DirectoryRequest>();
            directory.Files = new List<FileRequest>();
            foreach (XmlElement child in element.SelectNodes("Directory"))
                directory.ChildDirectories.Add(ReadDirectory(child));
            foreach (XmlElement child in element.SelectNodes("File"))
                directory.Files.Add(ReadFile(child));
            return directory;
        }

        static FileRequest ReadFile(XmlElement element)
        {
            FileRequest file = new FileRequest(element.InnerText);
            file.TransferType = FileDirectoryType.File;
            file.Size = NumberAttribute(element, "Size");
            file.LastModifiedDate = ParseDate(element.GetAttribute("LastModified"), file.LastModifiedDate);
            return file;
        }

        /// <summary>
        /// The message's attachments the request names in its Attachments element.
        /// </summary>
        static List<AttachmentFilePathObject> Attachments(XmlNode node, TorraTiaMailMessage message)
        {
            List<AttachmentFilePathObject> attachments = new List<AttachmentFilePathObject>();
            if (node["Attachments"] == null || message.AttachmentFilePathList == null)
                return attachments;
            foreach (XmlNode attachmentName in node["Attachments"].SelectNodes("Attachment"))
            {
                AttachmentFilePathObject attachment = message.AttachmentFilePathList.FirstOrDefault(a => a.FileName == attachmentName.InnerText);
                if (attachment != null)
                    attachments.Add(attachment);
            }
            return attachments;
        }

        #endregion

        /// <summary>
        /// // takes the byte array input from the underlying transport, i.e. an attachment, and turns into the xml to parse via call back to above method
        /// </summary>
        /// <param name="xmlByte"></param>
        /// <param name="message"></param>
        public void Initialize(byte[] xmlByte, TorraTiaMailMessage message)
        {
            // we've been handed a byte array, i.e. from an attachment
            // convert it to a string for processing
            MemoryStream ms = new MemoryStream(xmlByte);
            // convert into a stream
            StreamReader sr = new StreamReader(ms);
            // turn the stream into a string
            string xml = sr.ReadToEnd();
            // pass the string to the parser, with the same header check as a body
            Initialize(xml, message);
            
        }
        public bool DeleteRequestResponseEmails
        {
            get
            {
                return _DeleteRequestResponseEmails;
            }
        }
    }
}
