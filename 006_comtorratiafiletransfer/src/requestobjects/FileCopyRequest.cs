/*
 * Carries the options of one copy request (whether to overwrite, a destination and a
 * FileDirectoryType), named through RequestBase.
 */
using System.Security.AccessControl;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace com.torratia.filetransfer.requestobjects
{
    public class FileCopyRequest : RequestBase
    {
        public bool OverWrite;
        public string Destination;
        public FileDirectoryType CopyType;

        /// <summary>
        /// Only the name is set here; OverWrite starts false and Destination null until a caller
        /// assigns them.
        /// </summary>
        public FileCopyRequest(string name) : base(name) { }
    }
}
