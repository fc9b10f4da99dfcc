namespace com.torratia.filetransfer.requestobjects
{
    public class FileDeleteRequest : RequestBase
    {
        #region constructors
        public FileDeleteRequest(string name) : base(name)
        {
        }
        #endregion
    }
}
