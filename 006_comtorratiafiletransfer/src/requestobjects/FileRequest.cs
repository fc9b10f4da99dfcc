using System;
using com.torratia.emaillistener;
using System.Net.Mail;

namespace com.torratia.filetransfer.requestobjects
{
    /// <summary>
    /// Request for a file or folder transfer; the constructor ignores name, so callers must set
    /// SourcePath themselves.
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




        public FileRequest(string name)
            : base()
        {
            
        }
    }
}
