using com.torratia.logginghandler;

namespace com.torratia.filetransfer.requestobjects
{
    /// <summary>
    /// Request to move a file. Name, ID and ReplyDestination come from RequestBase.
    /// </summary>
    public class FileMoveRequest : RequestBase
    {
        public FileMoveRequest(string name) : base(name)
        { }

        public bool OverWrite;
        public string Destination;
        public FileDirectoryType MoveType;
    }
}
