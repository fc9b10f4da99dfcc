using System;

namespace com.torratia.emaillistener
{
    /// <summary>
    ///     <para>Moved attachments are handled by a plugin. With moved attachments, the attachment will NOT be added to the reply email.</para>
    /// </summary>
    /// <example>
    ///     <code language="c#">
    /// bool SubscribedHandleAttachment(object pluginHost)
    /// {
    ///   if (pluginHost is EmailExtensionBase)
    ///   {
    ///     //Indicate what extensions to handle.
    ///     ((EmailExtensionBase)pluginHost).SubscribeHandleAttachment(".doc");
    ///     return true;
    ///   }
    ///   return false;    
    /// }
    /// 
    /// void processEmail_EmailAttachmentHandling(object sender, HandleAttachmentArgs args)
    /// {
    ///   //Null data, error occurred.
    ///   if (args.AttachmentData == null)
    ///       return;
    /// 
    ///   //ProcessEmail.Config.Name is the config saved to "com.torratia.emaillistener.exe.config". Must be spaces use "_". 
    ///   if (args.AttachmentName.EndsWith(".doc"))
    ///   {
    ///     //Save attachment to save for logging only.
    ///     //?configName=AutoSaveDoc&date={ReplacementString} where {ReplacementString} will allow for unique saving.
    ///     args.SaveFilePath = "?configName=" + ProcessEmail.Config.Name + "&date={ReplacementString}";
    /// 
    ///     //Base64 encode all attachments.
    ///     args.AttachmentData = Helpers.Base64Encode(args.AttachmentData);        
    /// 
    ///    //Schedule print only if it's a Word Document (.doc or .docx && IMPORTANT -k not to print documents twice).
    ///     if (args.AttachmentName.EndsWith(".doc") || args.AttachmentName.EndsWith(".docx"))    
    ///     {
    ///       //Print to defined print queue "PrinterName".
    ///       args.PrinterName = "Email_Spool_Printer";
    /// 
    ///       //Print PDF.
    ///       args.AttachmentData = ContentHelpers.HandlePrintDocAsPrintPdf(ProcessEmail, args.AttachmentData, args.AttachmentName);
    ///     }
    ///   }
    /// }
    /// </code>
    /// </example>
    public class HandleAttachmentArgs : EventArgs
    {
        /// <summary>
        ///     <para>Attachment data.</para>
        /// </summary>
        public byte[] AttachmentData;

        /// <summary>
        ///     <para>Attachment name.</para>
        /// </summary>
        public string AttachmentName;

        /// <summary>
        ///     <para>Attachment content type.</para>
        /// </summary>
        public string AttachmentContentType;

        /// <summary>
        ///     <para>
        ///         Optionally there is a SaveFilePath parameter to indicate where to save the file
        ///         for logging. The parameter must be in query format "?" and will be added by the FIleTransferHandler
        ///         and Folder must exist.
        ///         The "{ReplaceAll}" will be wild carded in FileTransfer Handler to arrive at a filename that does not
        ///         exist.
        ///     </para>
        /// </summary>
        public string SaveFilePath;

        /// <summary>
        ///     <para>Print to print queue if set.</para>
        /// </summary>
        public string PrinterName;

        /// <summary>
        ///     <para>Constructor for extension handler.</para>
        /// </summary>
        /// <param name="attachment">Attachment data.</param>
        /// <param name="attachmentName">Attachment name.</param>
        /// <param name="attachmentContentType">Attachment attachment.</param>
        /// <param name="saveFilePath">
        ///     <para>Can be empty or a path "{FullFileName}_{Date}.*" that should be used for logging or Saving a local copy of the file.</para>
        /// </param>
        /// <param name="printerName">
        ///     <para>If not empty this is a PrintQueue to print the moved attachement to.</para>
        /// </param>
        public HandleAttachmentArgs(byte[] attachment, string attachmentName, string attachmentContentType, string saveFilePath, string printerName)
        {
            // The array reference is stored without a copy, so the caller's buffer and
            // AttachmentData are the same bytes until a handler assigns a new array; changes to
            // the contents show on both sides.
            AttachmentData = attachment;
            // Handlers pick attachments by testing this name, for example with EndsWith, and
            // String.EndsWith is case-sensitive under the current culture, so "Report.DOC" does
            // not match ".doc". A null name would throw in such a test.
            AttachmentName = attachmentName;
            AttachmentContentType = attachmentContentType;
            // Stored exactly as passed, with no query-format check and no placeholder
            // substitution; the "?" form and the existing folder described above must already hold
            // at this point.
            SaveFilePath = saveFilePath;
            // Null and empty are both kept as given, so code reading this field has to treat
            // either value as meaning no printing.
            PrinterName = printerName;
        }
    }
}
