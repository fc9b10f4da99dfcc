using com.torratia.logginghandler;

namespace com.torratia.filetransfer.requestobjects
{
    /// <summary>
    /// Request to move a file. FileName, ID and ReplyDestination come from RequestBase.
    /// </summary>
    public class FileMoveRequest : RequestBase
    {
        /// <summary>
        /// The name argument is not stored, so FileName must be set separately.
        /// </summary>
        public FileMoveRequest(string name)
        { }

        public bool OverWrite;
        public string Destination;
        public FileDirectoryType MoveType;
    }
}
