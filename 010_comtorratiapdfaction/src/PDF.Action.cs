using System;
using System.IO;
using System.Collections.Generic;


using com.torratia.emaillistener;

using PdfSharp.Pdf;


namespace com.torratia.pdf.action
{
    [PlugIn(Name="PDF Print Handler",
        Description="Handles Printing of PDF Attachments",
        Author="TorraTia.com")]
    public class PDFHandler : ActionExtensionBase
    {
        private ActionExtensionReplyEvent m_replyEvent;

        public PDFHandler():base()
        {
            this.Initialize("PDFHandler");
        }

        override public event ActionExtensionReplyEvent ActionExtensionReply
        {
            add { this.m_replyEvent += value; }
            remove { this.m_replyEvent -= value; }
        }

        private void processEmail_EmailAttachmentHandling(object source, HandleAttachmentArgs args)
        {
            ExtensionReplyArgs replyArgs =
                    new ExtensionReplyArgs();

            try
            {
                if (string.Compare(args.AttachmentContentType,
                    "application/pdf", true) == 0)
                {
                    HandlePDF(args.AttachmentData, args.AttachmentName,
                            args.SaveFilePath, args.PrinterName);
                }
                // Attachments of any other content type are skipped yet still reported as a
                // success.
                replyArgs.Success = true;
            }
            catch (Exception ex)
            {
                replyArgs.Success = false;
                replyArgs.ExtensionException = ex;
            }
            finally
            {
                //if tring notfiy the host application that we have completed.
                // if applicable, if no one has registered for the event we could get a null
                // so we need to check before trying to send in case the host has decided
                // not to notify us about our completion

                if (m_replyEvent != null)
                {
                    // The reply is sent from the finally block, so the host hears once per
                    // attachment whether the save and print succeeded or threw.
                    this.m_replyEvent(this, replyArgs);
                }

            }
        }

        override public void Subscribe(object host)
        {
            // The host must be a ProcessEmail; any other object throws InvalidCastException here.
            ProcessEmail emailHost = (ProcessEmail)host;

            emailHost.EmailAttachmentHandling += new torratia.emaillistener.EventDelegates.EmailAttachmentHandlingEvent(processEmail_EmailAttachmentHandling);
        }

        override public List<string> SupportedMIMETypes()
        {
            //modiy this to be whatever MIME type that your
            //plug-in supports

            List<string> mimeTypes = new List<string>();
            mimeTypes.Add("application/pdf");

            return mimeTypes;
        }

        //we leverage PDFsharp
        //to provide the printing functionality
        //we can do other functions on file such as
        //displaying the file contents on a user form
        //this is a simple example of providing a simple function
        //by simply responding to the attachment printing event
        private void HandlePDF(byte[] attachmentData,
            string attachmentName, string filePath, string printerName)
        {
            // An empty path saves to a fresh temporary file; a null path or printer name throws
            // here and is reported as a failure.
            if (filePath.Length == 0)
            {
                //if nothing is passed in, then lets assume we
                //want to save it to the temp file path and
                //pass out the file info in the string parameter to be sure
                //the caller knows where we saved it.
                filePath = System.IO.Path.GetTempFileName();
            }
            else
            {
                //add the file name that is passed in
                string folderPath = filePath;
                filePath = Path.Combine(filePath, attachmentName);
                // The check runs before the save, so a rejected name throws into the caller's
                // catch and no file is created.
                EnsureInsideFolder(folderPath, filePath);

            }

            System.IO.MemoryStream pdfStream = new System.IO.MemoryStream(attachmentData);
            // Opening through PdfSharp makes the data parse as a PDF before anything is saved, so
            // a broken attachment fails without writing a file.
            PdfDocument document = PdfSharp.Pdf.IO.PdfReader.Open(pdfStream);

            document.Save(filePath);

            // An empty printer name means save only, with no printing.
            if (printerName.Length > 0)
            {
                PrintPDF(filePath, printerName);
            }

        }

        private static void EnsureInsideFolder(string folderPath, string candidatePath)
        {
            string folderFull = Path.GetFullPath(folderPath);
            // Without the trailing separator a folder named "C:\pdf" would prefix-match
            // "C:\pdfx\a.pdf".
            if (!folderFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                folderFull += Path.DirectorySeparatorChar;
            }

            string candidateFull = Path.GetFullPath(candidatePath);
            // Ordinal, case-insensitive prefix test against the folder with its trailing
            // separator, so a sibling folder such as "out2" does not pass as inside "out". A name
            // holding ".." or a rooted path resolves elsewhere and is refused here, before
            // anything is written.
            if (!candidateFull.StartsWith(folderFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The attachment name resolves to a location outside the save folder.");
            }
        }

        private void PrintPDF(string pdfFile, string printerName)
        {
            // The Reader path is set on a static member of PdfFilePrinter, so it applies to every
            // printer instance in the process.
            PdfSharp.Pdf.Printing.PdfFilePrinter.AdobeReaderPath = Settings.Default.AdobePath;

            PdfSharp.Pdf.Printing.PdfFilePrinter printer =
                new PdfSharp.Pdf.Printing.PdfFilePrinter(pdfFile, printerName);

            printer.Print();
        }
    }

}
