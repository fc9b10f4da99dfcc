using com.torratia.emaillibrary;
using static com.torratia.emaillibrary.Persist;

namespace com.torratia.emaillistener
{
    public class FileTransferActionArgs
    {
        public TorraTiaMailMessage Message;
        public EmailAccountsRow AccountsRow;
        /// <summary>
        /// The default cap is 100,000,000,000 bytes, about 100 GB, which needs the long literal
        /// suffix because it exceeds int range.
        /// </summary>
        public long MaximumAttachmentSize = 100000000000L;
        public bool CancelReplyEmail;
        /// <summary>
        /// This is false by default, which leaves the requesting e-mail in place.
        /// </summary>
        public bool DeleteRequestingEmail;
        public string SubjectGUID;

        /// <summary>
        /// Keeps the request message; the host sets AccountsRow. The other fields keep their
        /// defaults: the null GUID, the size cap above, and both flags false.
        /// </summary>
        public FileTransferActionArgs(TorraTiaMailMessage message)
        {
            Message = message;
        }

    }
}
