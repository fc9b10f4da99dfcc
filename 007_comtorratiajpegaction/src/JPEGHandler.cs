using System;
using System.Collections.Generic;
using System.IO;
using com.torratia.emaillistener;
using System.Drawing.Printing;
using System.Drawing;

namespace com.torratia.jpeg.action
{
    [PlugIn(Name = "JPEG Print Handler", Description = "Handles Printing of JPEG Images", Author = "TorraTia.com")]
    public class JPEGHandler : ActionExtensionBase 
    {
        private Stream printStream;

        public JPEGHandler()
        {
            base.Initialize(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
        }


        //Subscribe to the host's attachment handling event
       public override void Subscribe(object host)
       {
           ProcessEmail processEmail=(ProcessEmail)host;
            // The host must be a ProcessEmail, or the cast throws InvalidCastException.
            processEmail.EmailAttachmentHandling +=new EventDelegates.EmailAttachmentHandlingEvent(processEmail_EmailAttachmentHandling);
       }

       public override List<string> SupportedMIMETypes()
       {
           //This extension will support Graphics JPEG and Non Standard PJPEG
           List<string> mimeTypes = new List<string>();
           // These strings must match the ones checked in processEmail_EmailAttachmentHandling.
           mimeTypes.Add("image/jpeg");
           mimeTypes.Add("image/pjpeg");
           return mimeTypes;
       }

       public override event ActionExtensionReplyEvent ActionExtensionReply;
       // Our Delegate responding to the Host
       // Note we invoke our host "reply" event to inform 
       // the host that we have handled this event and 
       // provide the host with the exception
       // so that the host can notify
       // the user as an error event in case we failed.
       private void processEmail_EmailAttachmentHandling(object source, HandleAttachmentArgs args)
       {
           ExtensionReplyArgs replyArgs = new ExtensionReplyArgs();
            try
            {
                //in this extension, we are concerned with these types
                if (String.Compare(args.AttachmentContentType, "image/jpeg", true) == 0)
                {
                    HandleJPEG(args.AttachmentData, args.AttachmentName, args.SaveFilePath, args.PrinterName);
                }
                else if (String.Compare(args.AttachmentContentType, "image/pjpeg", true) == 0)
                {
                    //same logic applies for pjpeg, so we can go by the jpeg handler
                    HandleJPEG(args.AttachmentData, args.AttachmentName, args.SaveFilePath, args.PrinterName);
                }

                // Success is also reported when the content type matches neither JPEG type and
                // nothing was done.
                replyArgs.Success = true;
            }
            catch (Exception ex)
            {
                replyArgs.Success = false;
                replyArgs.ExtensionException = ex;
            }
            // we are done handling the JPEG, so respond back to our host
           if (ActionExtensionReply != null) ActionExtensionReply(this, replyArgs);
       }

       // Handles the QUERY PAGE SETTINGS event
       // for our doc
       // See documentation for .NET PrintDocument object for more details
       // http://msdn.microsoft.com/en-us/library/x4yd7889%28v=vs.80%29.aspx
       private void doc_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
       {
           PageSettings settings = e.PageSettings;
       }

       // Handles the BEGIN PRINT event
       // for our doc
       // See documentation for .NET PrintDocument object for more details
       // http://msdn.microsoft.com/en-us/library/x4yd7889%28v=vs.80%29.aspx
       private void doc_BeginPrint(object sender, PrintEventArgs e)
       {
       }


       // Handles the PRINT PAGE event
       // for our doc
       // See documentation for .NET PrintDocument object for more details
       // http://msdn.microsoft.com/en-us/library/x4yd7889%28v=vs.80%29.aspx
       private void doc_PrintPage(object sender, PrintPageEventArgs e)
       {
           // Reads the shared printStream field, so only one print job at a time can use this
           // handler.
           Image jpegImage=Image.FromStream(printStream);
           // The image is drawn at its pixel size from the top-left margin, without scaling. A
           // large image runs past the page edge.
           RectangleF imageBounds = new RectangleF(e.MarginBounds.Left,e.MarginBounds.Top,jpegImage.Width,jpegImage.Height);
           e.Graphics.DrawImage(jpegImage, imageBounds);
       }

        /// <summary>
        /// Writes the attachment to disk, then prints it. An empty save path means a temporary file
        /// is used. A non-empty path must be a folder, and the file takes the attachment's name
        /// inside it. The file is printed only when a printer name is given.
        /// </summary>
        private void HandleJPEG(byte[] attachmentData, string attachmentName, string filePath,string printerName)
        {

            //NOTE:  If SAVE FILE PATH IS EMPTY, create a temp file in temp directory
            //Otherwise, attachmentName is the file name and is in the save file path given.
            if (filePath.Length == 0)
            {
                // GetTempFileName creates an empty file, and FileMode.Create below overwrites it.
                filePath=System.IO.Path.GetTempFileName();
            }
            else
            {
                // Both paths are made full so that "..", relative names or a rooted attachment
                // name resolve before the containment check.
                string baseFolder = Path.GetFullPath(filePath);
                // A trailing separator stops a sibling folder such as "out2" from passing the
                // prefix test for "out".
                if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseFolder += Path.DirectorySeparatorChar;
                }
                string targetPath = Path.GetFullPath(Path.Combine(filePath, attachmentName));
                // Windows paths ignore case, so the prefix test does too.
                if (!targetPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception("Attachment name must refer to a file inside the save folder");
                }
                filePath=targetPath;
            }

            //write out the file. For JPEGs
            //we simply write out the file the way it was attached.
      
            FileStream outputStream = new FileStream(filePath, FileMode.Create);
            // The bytes are saved exactly as received; they are not decoded or re-encoded.
            outputStream.Write(attachmentData, 0, attachmentData.Length);
            outputStream.Flush();
            outputStream.Close();

            //print only when a printer name is given
        
            if (printerName.Length>0)
            {
                //First up, we need to create a stream of our attachmentData
                printStream=new MemoryStream();
                printStream.Write(attachmentData, 0, attachmentData.Length);
                // Rewinds the stream so that Image.FromStream in the print-page handler reads from
                // the first byte.
                printStream.Position = 0;

                PrintDocument doc = new PrintDocument();
               
                //set this guy up to handle events so that
                // we can print our JPEG

                doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
                doc.PrinterSettings.PrinterName = printerName;
                doc.QueryPageSettings += new QueryPageSettingsEventHandler(doc_QueryPageSettings);
                doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
                // Print raises BeginPrint, then QueryPageSettings and PrintPage once, because
                // HasMorePages is never set. A single page is printed.
                doc.Print();
            }
        }
    }
}
