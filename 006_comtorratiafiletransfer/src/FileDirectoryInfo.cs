/*
 * Represents a file or folder as a node in a tree, where a folder holds its subfolders and files
 * in two separate lists of the same type.
 */
using System;
using com.torratia.logginghandler;
using System.Security.Cryptography.X509Certificates;

namespace com.torratia.filetransfer
{
	public class FileDirectoryInfo
	{
        public String Name;
        public long Size;
        public DateTime LastModifiedDate;
        /// <summary>
        /// Both child lists start empty rather than null, whichever constructor runs, so children
        /// can be added at once.
        /// </summary>
        public System.Collections.Generic.List<FileDirectoryInfo> ChildDirectories = new System.Collections.Generic.List<FileDirectoryInfo>();
        public System.Collections.Generic.List<FileDirectoryInfo> ChildFiles = new System.Collections.Generic.List<FileDirectoryInfo>();

        public FileDirectoryInfo(String name)
        {
            this.Name = name;
        }

        public FileDirectoryInfo(String name, long size, DateTime lastModifiedDate)
        {
            this.Name = name;
            this.Size = size;
            this.LastModifiedDate = lastModifiedDate;
        }		
	}
}
