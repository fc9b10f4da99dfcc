using System;
using System.Collections.Generic;
using System.IO;
using com.torratia.emaillistener;

namespace EmailListenerCore
{
    /// <summary>
    /// Handler registered with the listener; Name comes from a shared text constant so the listener
    /// can pick this handler out by key, while Description is only display text.
    /// </summary>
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
            // Keeps the ProcessEmail passed in by the listener in the inherited field.
            this.ene = e;
        }

        private void SubscribeToServices()
        {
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
