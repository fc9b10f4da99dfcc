using System;
using System.Xml;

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
        #region constructors
        public FilePutRequest(string name)
        {
        }
        #endregion
    }
}
