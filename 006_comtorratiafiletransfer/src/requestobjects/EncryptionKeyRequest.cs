/*
 * Holds an encryption key with the target's name and email address, as a request built on
 * RequestBase.
 */
using com.torratia.emaillistener;
using System.Net.Mail;

namespace com.torratia.filetransfer.requestobjects
{
    public class EncryptionKeyRequest : RequestBase
    {
        public string TargetEmailAddress;
        public string EncryptionKey;
        public string TargetName;



        /// <summary>
        /// All three fields start null until callers assign them after construction.
        /// </summary>
        public EncryptionKeyRequest()
            : base()
        {

        }
    }
}
