/*
 * Remove-folder request adding no members; its name goes to the base constructor.
 */
using com.torratia.logginghandler;

namespace com.torratia.filetransfer.requestobjects
{
    public class RemoveDirectoryRequest : RequestBase
    {
        public RemoveDirectoryRequest(string name) : base(name)
        { }
    }
}
