using System;
using com.torratia.emaillistener;
using System.Net.Mail;

namespace com.torratia.filetransfer.requestobjects
{
    /// <summary>
    /// Request for a file or folder transfer; callers set SourcePath themselves.
    /// </summary>
    public class FileRequest : RequestBase
    {
        public string Destination;

        public string SourcePath;

        public FileDirectoryType TransferType;

        public System.Xml.XmlNode DirectoryStructure;

        public bool IncludeSize;
        public DateTime LastModifiedDate;
        public long Size;
        /// <summary>
        /// The files received with the reply: FilePath is the saved file, FileName the attachment name.
        /// </summary>
        public System.Collections.Generic.List<com.torratia.emaillibrary.AttachmentFilePathObject> AttachmentFilePathList = new System.Collections.Generic.List<com.torratia.emaillibrary.AttachmentFilePathObject>();
        /// <summary>
        /// A file larger than the attachment size goes back in NumberOfParts replies, each with one
        /// part (PartNumber, from 1) under the same MultiPartID; NumberOfParts is 0 for a whole file.
        /// </summary>
        public string MultiPartID;
        public int PartNumber;
        public int NumberOfParts;




        public FileRequest(string name)
            : base(name)
        {
            
        }
    }
}
