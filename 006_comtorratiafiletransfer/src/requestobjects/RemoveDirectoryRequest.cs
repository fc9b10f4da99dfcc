using com.torratia.logginghandler;

namespace com.torratia.filetransfer.requestobjects
{
    /// <summary>
    /// Request type for removing a directory; it adds no fields of its own.
    /// </summary>
    public class RemoveDirectoryRequest : RequestBase
    {
        /// <summary>
        /// The name argument is not stored, so no state is set here.
        /// </summary>
        public RemoveDirectoryRequest(string name)
        { }
    }
}
