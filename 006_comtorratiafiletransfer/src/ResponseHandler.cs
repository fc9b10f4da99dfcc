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
            // convert the email message into a well defined object model
            LoadRequests(xmlString, message);
            // check to see if our deletion flag was set in the message(this handles the deletion of the response emails)
            if (message.Message.Headers["x-delete-request"] != null && message.Message.Headers["x-delete-request"] == bool.TrueString)
                _DeleteRequestResponseEmails = true;
        }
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
            nsmgr.AddNamespace("content", "http://www.torratia.com/requests");
            xmldoc.LoadXml(xmlString);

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
                // get the list of all requests submitted
                XmlNodeList requests = xmldoc.SelectSingleNode("content:emailrequests", nsmgr).ChildNodes;
                //declare the variables we'll use to create our request objects, each with the default values.
                bool overwrite = false;
                bool isfile = true;
                bool recursive = false;
                bool includeSize = false;

                // loop through each node, each node is a single request 
                foreach (XmlNode node in requests)
                {
                    // here we declare the varaibles found in all types of requests
                    string command = string.Empty;
                    string name = string.Empty;
                    string source = string.Empty;
                    string destination = string.Empty;
                    string password = string.Empty;
                    string replyData = string.Empty;

                    if (node["password"] != null)
                        password = node["password"].InnerText;
                    // if password isn't supplied, defaults to ""
                    if (node["replydata"] != null)
                        replyData = node["replydata"].InnerText;
                   
                    // acutal request processing time
                    // here we resolve the actual type of request and then create the appropriate request object
                    // to set the values.
                    switch (node.LocalName.ToLower())
                    {
                        #region Delete Request Emails
                        case "deleteemails":
                            _DeleteRequestResponseEmails = true;
                            break;
                        #endregion
                        #region Directory Requests
                        case "directorylist":

                            if (node["overwrite"] != null)
                                overwrite = bool.Parse(node["overwrite"].InnerText);
                            DirectoryList list = new DirectoryList();
                            try
                            {
                                XmlNode tempnode = node.SelectSingleNode("directoryinformation", nsmgr);
                                source = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                command = tempnode["command"] != null ? tempnode["command"].InnerText : string.Empty;
                                name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;
                                isfile = tempnode["isfile"] != null ? bool.Parse(tempnode["isfile"].InnerText) : false;
                                recursive = tempnode["recursive"] != null ? bool.Parse(tempnode["recursive"].InnerText) : false;
                                password = tempnode["password"] != null ? tempnode["password"].InnerText : string.Empty;
                                includeSize = tempnode["IncludeSize"] != null ? bool.Parse(tempnode["IncludeSize"].InnerText) : false;
                                _DirectoryRequests.Add(new DirectoryRequest(new FileSelection(source, name, isfile, recursive), command, message.Message.From.Address, overwrite, password, includeSize, replyData));
                            }
                            #region Exception Handling
                           catch (Exception)
                            {
                            }
                            #endregion
                            break;
                        #endregion
                        #region DriveRequests
                        case "drivelist":
                            DriveList drives = new DriveList();
                            _DriveRequests.Add(new DriveRequest(message.Message.From.Address, replyData, password));
                            break;
                        #endregion
                        #region RenameRequests
                        case "renamefile":
                            if (node["overwrite"] != null)
                                overwrite = bool.Parse(node["overwrite"].InnerText);
                            RenameFile ren = new RenameFile();
                            try
                            {
                                XmlNode tempnode = node.SelectSingleNode("fileinformation", nsmgr);
                                source = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                isfile = tempnode["isfile"] != null ? bool.Parse(tempnode["isfile"].InnerText) : true;
                                recursive = tempnode["recursive"] != null ? bool.Parse(tempnode["recursive"].InnerText) : false;
                                password = tempnode["password"] != null ? tempnode["password"].InnerText : string.Empty;

                                tempnode = node.SelectSingleNode("newfilename", nsmgr);
                                destination = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;

                                _RenameRequests.Add(new RenameRequest(new FileSelection(source, name, isfile, recursive), destination, message.Message.From.Address, overwrite, password, replyData));

                            }
                            catch (Exception)
                            {
                            }
                            break;
                        #endregion
                        #region FileRequests
                        case "filelisting":
                            FileList list2 = new FileList();
                            try
                            {
                                XmlNode tempnode = null;
                                if (node["fileinformation"] != null)
                                {
                                    tempnode = node.SelectSingleNode("fileinformation", nsmgr);
                                    source = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                    command = tempnode["command"] != null ? tempnode["command"].InnerText : string.Empty;
                                    name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;
                                    isfile = tempnode["isfile"] != null ? bool.Parse(tempnode["isfile"].InnerText) : true;
                                    recursive = tempnode["recursive"] != null ? bool.Parse(tempnode["recursive"].InnerText) : false;
                                    password = tempnode["password"] != null ? tempnode["password"].InnerText : string.Empty;
                                   
                                    replyData = tempnode["replydata"] != null ? tempnode["replydata"].InnerText : string.Empty;

                                    _FileRequests.Add(new FileRequest(new FileSelection(source, name, isfile, recursive), command, replyData, password, message.Message.From.Address, false));
                                    tempnode = null;
                                }
                                else if (node["directoryInformation"] != null)
                                {
                                    tempnode = node.SelectSingleNode("directoryInformation", nsmgr);
                                    source = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                    command = tempnode["command"] != null ? tempnode["command"].InnerText : string.Empty;
                                    name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;
                                    isfile = tempnode["isfile"] != null ? bool.Parse(tempnode["isfile"].InnerText) : false;
                                    recursive = tempnode["recursive"] != null ? bool.Parse(tempnode["recursive"].InnerText) : false;
                                    password = tempnode["password"] != null ? tempnode["password"].InnerText : string.Empty;
                                   
                                    replyData = tempnode["replydata"] != null ? tempnode["replydata"].InnerText : string.Empty;

                                    _FileRequests.Add(new FileRequest(new FileSelection(source, name, isfile, recursive), command, replyData, password, message.Message.From.Address, false));
                                    tempnode = null;
                                }
                                tempnode = null;
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        #endregion
                        #region FindRequests
                        case "findfile":
                            FindFileName find = new FindFileName("", node["source"].InnerText, message.Message.From.Address);
                            try
                            {
                                XmlNode tempnode = node.SelectSingleNode("fileinformation", nsmgr);
                                source = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                command = tempnode["command"] != null ? tempnode["command"].InnerText : string.Empty;
                                name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;
                                isfile = tempnode["isfile"] != null ? bool.Parse(tempnode["isfile"].InnerText) : true;
                                recursive = tempnode["recursive"] != null ? bool.Parse(tempnode["recursive"].InnerText) : false;
                                password = tempnode["password"] != null ? tempnode["password"].InnerText : string.Empty;

                                _FileFindRequests.Add(new FileFindRequest(new FileSelection(source, name, isfile, recursive), command, replyData, password, message.Message.From.Address, false));
                            }
                            catch (Exception)
                            {
                            }


                            break;

                        #endregion
                        #region FilePutRequests
                        case "filedistribution":
                            if (node["overwrite"] != null)
                                overwrite = bool.Parse(node["overwrite"].InnerText);
                            FilePut filePut = new FilePut();
                            try
                            {
                                // we need to determine the (singular) type of file attachment, because this will tell our processer
                                // if it needs to unzip the file or not, and in what manner
                                List<FileDirectoryType> Sources = new List<FileDirectoryType>();
                                foreach (XmlNode tempnode in node.SelectNodes("source", nsmgr))
                                {
                                    FileDirectoryType source1 = new FileDirectoryType(tempnode["filepath"] != null ? tempnode["filepath"].InnerText : string.Empty, SendFileTransfer.FileTransferType.ZipFile);
                                    Sources.Add(source1);
                                }
                                XmlNode tempnode2 = node.SelectSingleNode("directoryinformation", nsmgr);
                                destination = tempnode2["name"] != null ? tempnode2["name"].InnerText : string.Empty;
                                password = tempnode2["password"] != null ? tempnode2["password"].InnerText : string.Empty;

                            }
                            catch (Exception)
                            {

                            }
                            break;
                        #endregion
                        #region FileCopyRequests
                        case "filecopy":

                            if (node["overwrite"] != null)
                                overwrite = bool.Parse(node["overwrite"].InnerText);
                            FileCopy copy = new FileCopy();
                            try
                            {
                                XmlNode tempnode = node.SelectSingleNode("fileinformation", nsmgr);
                                source = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                command = tempnode["originalcommand"] != null ? tempnode["originalcommand"].InnerText : string.Empty;
                                name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;
                                isfile = tempnode["isfile"] != null ? bool.Parse(tempnode["isfile"].InnerText) : true;
                                recursive = tempnode["recursive"] != null ? bool.Parse(tempnode["recursive"].InnerText) : false;
                                password = tempnode["password"] != null ? tempnode["password"].InnerText : string.Empty;
                               
                                tempnode = node.SelectSingleNode("newlocation", nsmgr);
                                destination = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;

                                _FileCopyRequests.Add(new FileCopyRequest(new FileSelection(source, name, isfile, recursive), destination, message.Message.From.Address, overwrite, password, replyData));

                            }
                            catch (Exception)
                            {

                            }
                            break;
                        #endregion
                        #region EncryptionKeyRequests
                        case "encryptionkey":
                            XmlNode tempnode3 = node.SelectSingleNode("EncryptionKeyUpdate", nsmgr);
                            replyData = tempnode3["replydata"] != null ? tempnode3["replydata"].InnerText : string.Empty;
                            string keysource =  tempnode3["source"] != null ? tempnode3["source"].InnerText : string.Empty;
                            string originalpassword = tempnode3["originalpassword"] != null ? tempnode3["originalpassword"].InnerText : string.Empty;
                            string newpassword = tempnode3["newpassword"] != null ? tempnode3["newpassword"].InnerText : string.Empty;
                            _EncryptionKeyRequests.Add(new EncryptionKeyRequest(keysource, originalpassword, newpassword, replyData, message.Message.From.Address));
                            break;
                        #endregion
                        #region MakeDirectoryRequests
                        case "makedirectory":

                            if (node["overwrite"] != null)
                                overwrite = bool.Parse(node["overwrite"].InnerText);
                            MakeDirectory mkdir = new MakeDirectory();
                            try
                            {
                                XmlNode tempnode = node.SelectSingleNode("directoryinformation", nsmgr);
                                name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;
                                destination = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                password = tempnode["password"] != null ? tempnode["password"].InnerText : string.Empty;
                               
                                _MakeDirectoryRequests.Add(new MakeDirectoryRequest(name, destination, message.Message.From.Address, overwrite, password, replyData));
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        #endregion
                        #region RemoveDirectoryRequests
                        case "removedirectory":
                            if (node["overwrite"] != null)
                                overwrite = bool.Parse(node["overwrite"].InnerText);
                            RemoveDirectory rmdir = new RemoveDirectory();
                            try
                            {
                                XmlNode tempnode = node.SelectSingleNode("directoryinformation", nsmgr);
                                name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;
                                destination = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                password = tempnode["password"] != null ? tempnode["password"].InnerText : string.Empty;
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        #endregion
                        #region FileDeleteRequests
                        case "filedelete":
                            if (node["overwrite"] != null)
                                overwrite = bool.Parse(node["overwrite"].InnerText);
                            FileDelete fd = new FileDelete();
                            try
                            {
                                XmlNode tempnode = node.SelectSingleNode("fileinformation", nsmgr);
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        #endregion
                        #region FileMoveRequests
                        case "filemove":
                            if (node["overwrite"] != null)
                                overwrite = bool.Parse(node["overwrite"].InnerText);
                            FileMove move = new FileMove();
                            try
                            {
                                XmlNode tempnode = node.SelectSingleNode("fileinformation", nsmgr);
                                source = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;
                                isfile = tempnode["isfile"] != null ? bool.Parse(tempnode["isfile"].InnerText) : true;
                                recursive = tempnode["recursive"] != null ? bool.Parse(tempnode["recursive"].InnerText) : false;
                                password = tempnode["password"] != null ? tempnode["password"].InnerText : string.Empty;
                                
                                tempnode = node.SelectSingleNode("newlocation", nsmgr);
                                destination = tempnode["source"] != null ? tempnode["source"].InnerText : string.Empty;
                                name = tempnode["name"] != null ? tempnode["name"].InnerText : string.Empty;
                                _FileMoveRequests.Add(new FileMoveRequest(new FileSelection(source, name, isfile, recursive), destination, message.Message.From.Address, overwrite, password, replyData));

                            }
                            catch (Exception)
                            {
                            }
                            break;
                        #endregion
                        default:
                            // if we end up getting something in there we don't recognize, we don't want to delete the email
                            _DeleteRequestResponseEmails = false;
                            break;
                    }
                }
            };
        }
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
            // pass the string to the parser
            LoadRequests(xml, message);
            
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
