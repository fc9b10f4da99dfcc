/*
 * Holds a request's current and selected directory strings and a DirectoryRequest response field;
 * the constructor only passes the name to RequestBase.
 */
using System;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace com.torratia.filetransfer.requestobjects
{
    public class MakeDirectoryRequest : RequestBase
    {
        public string CurrentDirectory;
        public string SelectedDirectory;
        public DirectoryRequest DirectoryResponse;

        public MakeDirectoryRequest(String name) : base(name)
        {
        }
    }
}
