using System.ServiceProcess;
using com.torratia.emaillistener.Properties;
using System.Configuration.Install;

using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;

//Chilkat
using Chilkat;
using com.torratia.emaillibrary.Persist;
using Email = com.torratia.emaillibrary.Persist.EmailListenerConfigurationTableAdapters.EmailTableAdapter;
using EmailAccounts = com.torratia.emaillistener.Email.Persist.EmailListenerConfigurationTableAdapters.EmailAccountsTableAdapter;
using Attachments = com.torratia.emaillibrary.Persist.EmailListenerConfigurationTableAdapters.EmailAttachmentTableAdapter;
using Reply = com.torratia.emaillistener.Email.Persist.EmailListenerConfigurationTableAdapters.EmailReplyTableAdapter;
using SslData = com.torratia.emaillistener.Email.Persist.EmailListenerConfigurationTableAdapters.SslDataTableAdapter;
using EmailListenerComponentTracer = com.torratia.emaillistener.Email.Persist.EmailListenerComponentTracer;

using com.torratia.emaillibrary;

namespace com.torratia.emaillistener
{
    public class FileTransferActionArgs
    {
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
        /// The message argument is not read, so every field keeps its default: the null row and
        /// GUID, the size cap above, and both flags false.
        /// </summary>
        public FileTransferActionArgs(TorraTiaMailMessage message)
        {
            
        }

    }
}
