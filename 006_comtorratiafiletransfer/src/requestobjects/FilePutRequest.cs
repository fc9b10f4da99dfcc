using System;
using System.Xml;
using System.Collections.Generic;
using com.torratia.emaillibrary;

namespace com.torratia.filetransfer.requestobjects
{
    public class FilePutRequest : RequestBase
    {
        public bool OverWrite;
        public string Destination;
        public FileDirectoryType TransferType;
        public string SourcePath;
        public XmlNode DirectoryStructure;
        public bool IncludeSize;
        public DateTime LastModifiedDate;
        public long Size;
        /// <summary>
        /// The files sent with the request: FilePath is the file, FileName the attachment name.
        /// </summary>
        public List<AttachmentFilePathObject> AttachmentFilePathList = new List<AttachmentFilePathObject>();
        #region constructors
        public FilePutRequest(string name) : base(name)
        {
        }
        #endregion
    }
}
