using System;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Security.Cryptography.X509Certificates;

namespace com.torratia.filetransfer
{
	public class FileDirectoryInfo
	{
        public String Name;
        public long Size;
        public DateTime LastModifiedDate;

        public FileDirectoryInfo(String name, long size, DateTime lastModifiedDate)
        {
            this.Name = name;
            this.Size = size;
            this.LastModifiedDate = lastModifiedDate;
        }		
	}
}
