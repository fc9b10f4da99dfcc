/*
 * Event data for attachment handlers, carrying whether the attachments are to be encrypted or
 * decrypted, the key to use and the attachment items.
 */
#region

using System;
using com.torratia.emaillibrary;

#endregion

namespace com.torratia.emaillistener
{
    public class AttachmentEventArgs : EventArgs
    {
        public enum AttachmentAction
        {
            Encrypt,
            Decrypt
        }

        public string EncryptionKey;

        public AttachmentItemList AttachmentItems;
        public AttachmentAction AttachmentDirection;

        public AttachmentEventArgs(AttachmentAction attachmentDirection)
        {
            AttachmentDirection = attachmentDirection;
            // Starts as an empty list, so handlers can add items straight away.
            AttachmentItems = new AttachmentItemList();
        }
        
    }
}
