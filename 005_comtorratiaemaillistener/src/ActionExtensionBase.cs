using System.Collections.Generic;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Base of the action plug-ins (print, save attachments): the attachment extension contract
    /// plus the MIME types handled and the reply event back to the host.
    /// </summary>
    public abstract class ActionExtensionBase : AttachmentExtensionBase
    {
        public ActionExtensionBase()
        {
        }

        /// <summary>
        /// MIME types of the attachments this action handles; listed in the filter editor.
        /// </summary>
        public abstract List<string> SupportedMIMETypes();

        /// <summary>
        /// Raised by the plug-in when it has handled a request.
        /// </summary>
        public abstract event ActionExtensionReplyEvent ActionExtensionReply;
    }
}
