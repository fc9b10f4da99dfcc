#region

using System;
using com.torratia.emaillibrary;

#endregion

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Request to reply to a message using the named reply template.
    /// </summary>
    public class ReplyArgs : EventArgs
    {
        /// <summary>
        /// The reply to send, addressed to the sender of the received message. A field, so
        /// handlers can pass it by ref.
        /// </summary>
        public TorraTiaMailMessage Message;
        public string ReplyTemplateName;
        public string MultiPartID;
        /// <summary>
        /// A long, so size limits above 2 GB can be expressed.
        /// </summary>
        public long MaximumAttachmentSize;
        public EmailSettingsEventArgs Emailsettings;
        public string ErrorMessage;

        public ReplyArgs(TorraTiaMailMessage message, string replyTemplateName)
        {
            Message = message;
            ReplyTemplateName = replyTemplateName;
        }

    }
}
