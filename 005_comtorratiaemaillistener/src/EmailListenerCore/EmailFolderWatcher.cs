/*
 * Saves each incoming email handed over by the ProcessEmail host as an .eml file. The constructor
 * sets the handler's name and description, keeps the host and subscribes to its
 * EmailExtensionHandling event, so every later raise of that event runs the save handler. The
 * handler writes the message's full EML text into the event's SaveFilePath folder and logs any
 * failure instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.torratia.emaillistener;

namespace EmailListenerCore
{
    class EmailFolderWatcher : com.torratia.emaillistener.ExtensionHandlerBase
    {
        //Class Variables
        private object handlerSettings;
        private List<Type> subscribedTypes;
        public List<string> FileNames = new List<string>();

        //Class Constructor
        public EmailFolderWatcher(ProcessEmail e)
        {
            //Add the unique key to help identify the handler
            this.Name = "EmailListenerProcessing";
            this.Description = "Saves and prints incoming emails";
            this.ene = e;
            SubscribeToServices();
        }

        private void SubscribeToServices()
        {
            ene.EmailExtensionHandling += new EventDelegates.EmailExtensionHandlingEvent(ene_EmailExtensionHandling);
        }

        /// <summary>
        /// A Save of the whole message: writes it (as .eml, named after its subject) into the action's folder.
        /// </summary>
        private void ene_EmailExtensionHandling(object source, HandleEmailArgs args)
        {
            // An empty or null folder means this message is not saved, so nothing is written.
            if (string.IsNullOrEmpty(args.SaveFilePath))
            {
                return;
            }
            try
            {
                // Invalid file-name characters become underscores, so subject "a/b" gives "a_b_"
                // plus a 17-digit local timestamp; a null subject leaves just "_" and the
                // timestamp.
                string name = string.Join("_", (args.Message.Subject ?? "").Split(Path.GetInvalidFileNameChars())) + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                File.WriteAllText(Path.Combine(args.SaveFilePath, name + ".eml"), args.Message.GetEml());
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the host's event call carries on.
                _logger.PublishError(ex.Message, "Unable to save the email to " + args.SaveFilePath);
            }
        }

        private bool PrintFile(string filePath)
        {
            return true;
        }

        private void OnFileRenamed(object sender, RenamedEventArgs e)
        {
        }

        private void OnFileDeleted(object sender, FileSystemEventArgs e)
        {
        }
    }
}
