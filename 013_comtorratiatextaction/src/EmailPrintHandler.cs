/*
 * Prints the body of an email when the email-processing host raises its extension-handling event
 * with a printer name, then reports success or failure to reply subscribers. Subscribe attaches
 * this handler to the host and creates the PrintDocument whose PrintPage callback does the
 * drawing. The event handler stores the message and a reader over its body in fields, resets the
 * page counter and calls Print. The PrintPage callback then reads those fields page by page,
 * drawing subject, sender and date only on the first page, before the body lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.CompilerServices;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;

namespace com.torratia.text.action
{
    [PlugInAttribute(Name = "Email Print Handler", Description = "Handles Printing of Emails", Author = "TorraTia.com")]
    public class EmailPrintHandler : ActionExtensionBase
    {
        /// <summary>
        /// Shared between the event handler and the page callback; its read position carries over
        /// between pages, so each page resumes where the previous one stopped.
        /// </summary>
        private StringReader stringReader = null;
        private ActionExtensionReplyEvent actionExtensionReply;
        private PrintDocument printDocument = new PrintDocument();
        private TorraTiaMailMessage message = new TorraTiaMailMessage();

        public EmailPrintHandler()
        {
            base.Initialize("EmailPrintHandler");
        }

        public override void Subscribe(object host)
        {
            ProcessEmail processEmail = (ProcessEmail)host;
            processEmail.EmailExtensionHandling += new com.torratia.emaillistener.EventDelegates.EmailExtensionHandlingEvent(processEmail_EmailExtensionHandling);

            // The PrintPage drawing is attached only to this instance, which replaces the one
            // created by the field initializer.
            printDocument = new PrintDocument();
            printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
        }

        /// <summary>
        /// A value of 1 means the header still has to be drawn; it is reset before each Print and
        /// advanced after every page.
        /// </summary>
        private int currentPageNumber = 1;
        Font printFont = new Font("Arial", 10);

        private void PrintEmailHeader(ref float yPos, ref int count, float leftMargin, float topMargin, PrintPageEventArgs e)
        {
            // Each row's position is the top margin plus count line heights: with a top of 100 and
            // a line height of 16, row 2 lands at 132. The three header rows advance count, so the
            // body starts on row 3.
            yPos = topMargin + (count * printFont.GetHeight(e.Graphics));
            e.Graphics.DrawString(string.Format("Subject: {0}", message.Subject), printFont,
                                    Brushes.Black, leftMargin, yPos, new StringFormat());
            count++;

            yPos = topMargin + (count * printFont.GetHeight(e.Graphics));
            e.Graphics.DrawString(string.Format("From: {0}", message.From), printFont,
                                    Brushes.Black, leftMargin, yPos, new StringFormat());
            count++;

            yPos = topMargin + (count * printFont.GetHeight(e.Graphics));
            e.Graphics.DrawString(string.Format("{0}", message.EmailDate.ToLongDateString()), printFont,
                                    Brushes.Black, leftMargin, yPos, new StringFormat());
            count++;
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            float linesPerPage = 0;
            float yPos = 0;
            int count = 0;
            float leftMargin = e.MarginBounds.Left; 
            float topMargin = e.MarginBounds.Top;
            string line = null;

           // This can be fractional: a height of 900 with 16-unit lines gives 56.25, so the count
           // < 56.25 test lets rows 0 through 56 be drawn.
           linesPerPage = e.MarginBounds.Height / printFont.GetHeight(e.Graphics);
           if (currentPageNumber == 1)
           {
               PrintEmailHeader(ref yPos, ref count, leftMargin, topMargin, e);
           }
           // The count test comes first, so no line is read from the body, and then lost, once the
           // page is full.
           while (count < linesPerPage &&
               ((line = stringReader.ReadLine()) != null))
           {
               yPos = topMargin + (count *
                  printFont.GetHeight(e.Graphics));
               e.Graphics.DrawString(line, printFont, Brushes.Black, leftMargin, yPos, new StringFormat());
               count++;
           }

           // If more lines exist, print another page. 
           if (line != null)
               e.HasMorePages = true;
           else
               e.HasMorePages = false;
           // Later pages see a number above 1 and skip the header.
           currentPageNumber++;
        }

        public override event ActionExtensionReplyEvent ActionExtensionReply
        {
            // The Synchronized attribute locks on the instance, so concurrent add and remove calls
            // cannot lose a subscriber.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                actionExtensionReply += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                actionExtensionReply -= value;
            }
        }

        private void processEmail_EmailExtensionHandling(object source, HandleEmailArgs args)
        {
            // a message without a printer name is not for printing (a Save of the message)
            if (string.IsNullOrEmpty(args.PrinterName))
            {
                return;
            }
            ExtensionReplyArgs extensionReplyArgs = new ExtensionReplyArgs();
            try
            {
                message = args.Message;
                stringReader = new StringReader(message.Body);
                printDocument.PrinterSettings.PrinterName = args.PrinterName;
                // An unknown printer name is reported as a failed reply rather than thrown.
                if (!printDocument.PrinterSettings.IsValid)
                {
                    extensionReplyArgs.Success = false;
                    extensionReplyArgs.ExtensionException = new Exception(string.Format("Printer:{0} is not valid", args.PrinterName));
                }
                else
                {
                    printDocument.DocumentName = args.Message.Subject;
                    currentPageNumber = 1;
                    printDocument.Print();
                    extensionReplyArgs.Success = true;
                }
            }
            catch (Exception ex)
            {
                extensionReplyArgs.Success = false;
                extensionReplyArgs.ExtensionException = ex;
            }

            // A reply is sent after every attempt to print, whether it succeeded, named an invalid
            // printer or threw. Messages skipped for having no printer name get no reply.
            if(actionExtensionReply != null)
                actionExtensionReply(this, extensionReplyArgs);
        }
      
        public override List<string> SupportedMIMETypes()
        {
            // The list is returned empty.
            List<string> mimeTypes = new List<string>();

            return mimeTypes;
        }
    }
}
