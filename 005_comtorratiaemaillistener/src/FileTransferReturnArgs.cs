using System.Net.Mail;
using System.Xml;

namespace com.torratia.emaillistener
{
    /// <summary>
    ///     <para>When a plugin is subscribed by the ProcessEmail a new set of FileTransferReturnArgs are created for each
    ///         FileTransfer.  The ProcessEmail will subscribe to the FileTransferReturnComplete event when the plugin to receive
    ///         the FileTransferReturnArgs.  In most cases the first responder will cancel further propagation of the event. When
    ///         FileTransferReturnArgs.FileTransferBeingHandledElsewhere is set to true by the first responder the second will still
    ///         receive the event but the ReceiveString parameter will be empty.  This way a plugin, like a logging plugin can still
    ///         do it's logging, but FileTransferReturnArgs.FileTransferBeingHandledElsewhere will be checked before execution to avoid
    ///         javascript errors and processes that are halfway completed and being processed by the first responder.</para>
    /// </summary>
    public class FileTransferReturnArgs
    {
        /// <summary>
        ///     <para>Return the XMLDocument object.</para>
        /// </summary>
        public XmlDocument ReturnData;

        /// <summary>
        ///     <para>Allows a handler to override the reply template.</para>
        /// </summary>
        public string ReplyTemplate;

        /// <summary>
        ///     <para>Allows a handler to add attachments to the email.</para>
        /// </summary>
        public AttachmentCollection Attachments;

        /// <summary>
        ///     <para>This will return the maximum size of all the attachments.</para>
        /// </summary>
        public long MaximumAttachmentSize;

        /// <summary>
        ///     <para>Plugins can request not to reply to senders by setting this boolean.</para>
        /// </summary>
        public bool CancelReplyEmail;

        /// <summary>
        ///     <para>This is set by the SDK before the OnSendTemplate for EnableEmailReport so the plugin can use it since the
        ///         SDK needs to track it for reporting.</para>
        /// </summary>
        public string SubjectGUID;

        /// <summary>
        ///     <para>
        ///         Set this boolean to false if the email should not be deleted. This requires the
        ///         "email source" to specify what is allowed (in "Listen.exe.att")
        ///     </para>
        /// </summary>
        public bool DeleteRequestingEmail;
    }
}
