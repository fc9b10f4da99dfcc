using com.torratia.emaillistener;
using System.Net.Mail;
using com.torratia.filetransfer.requestobjects;
using com.torratia.licensing;

namespace com.torratia.filetransfer
{
    [PlugIn(Author="TorraTia.com", Name = "File Transfer Reply Templates", Description = "Handles Replys to the FileTransfer Extension", ID="4FC029A3-CF2C-4982-9B0C-606AE407287C")]
    public class FileTransferReply :com.torratia.emaillistener.ReplyExtensionBase
    {
        public static string ID = "4FC029A3-CF2C-4982-9B0C-606AE407287C";

        #region ExtensionSetup

        public override string Name
            
        {
            get
            {
                return "";
            }
        }
        public override string Description
        {
            get
            {
                return "";
            }
        }

        #endregion

        public FileTransferReply()
        { }


        public override bool Subscribe(object host)
        {
            return true;
        }

        void proccessRequest(object sender, ReplyArgs args)
        {
        }

    }
}
