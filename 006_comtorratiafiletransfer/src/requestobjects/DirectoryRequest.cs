/*
 * A listing request that also serves as one node of a listing tree: ChildDirectories and Files
 * nest further entries, which RequestBuilder writes recursively.
 */
using System;
using System.Collections.Generic;
using com.torratia.logginghandler;

namespace com.torratia.filetransfer.requestobjects
{
    public class DirectoryRequest : RequestBase
    {
        public DirectoryRequest() 
        {
            LogHandler.Log("FileTransfer","Verbose","DirectoryRequest executing.");
            // Each constructor sets LastModifiedDate to midnight in 1900, so an unset date
            // serialises as 1900-01-01T00:00:00.
            this.LastModifiedDate = new DateTime(1900, 1, 1, 00, 00, 00);
        }

        public DirectoryRequest(string path)
        {
            LogHandler.Log("FileTransfer", "Verbose", "DirectoryRequest executing.");
            this.Path = path;
            this.LastModifiedDate = new DateTime(1900, 1, 1, 00, 00, 00);
        }

        public DirectoryRequest(string path, string id)
        {
            LogHandler.Log("FileTransfer", "Verbose", "DirectoryRequest executing.");
            this.Path = path;
            this.ID = id;
            this.LastModifiedDate = new DateTime(1900, 1, 1, 00, 00, 00);
        }

        public string ParentPath;
        public string Path;
        /// <summary>
        /// Both lists start null, and the builder leaves out their elements until they are
        /// assigned.
        /// </summary>
        public List<DirectoryRequest> ChildDirectories;
        public List<FileRequest> Files;
        public bool IncludeSize;
        public bool IncludeChildDirectories;
        public long Size;
        public DateTime LastModifiedDate;
    }
}
