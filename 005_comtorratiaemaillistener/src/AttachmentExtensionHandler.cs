using com.torratia.appupdaterclient;
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using com.torratia.emaillistener.Properties;
using System.IO;
using System.Configuration.Install;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

//Chilkat
using Chilkat;
using com.torratia.emaillistener.Email;
using Crypto = com.torratia.emaillistener.Utils.Encryption;
using EmailListenerComponentTracer = com.torratia.emaillistener.Email.Persist.EmailListenerComponentTracer;

namespace com.torratia.emaillistener
{
    public class AttachmentExtensionHandler : ExtensionHandlerBase
    {
        private ProcessEmail _processEmail;
        private System.Collections.Generic.List<Type> _types;
        public System.Collections.Generic.List<string> Names;

        /// <summary>
        /// The InstallingAccount copy from processEmail must come before LoadHandler, so that
        /// anything LoadHandler later reads sees the account; a null processEmail throws here.
        /// </summary>
        public AttachmentExtensionHandler(ProcessEmail processEmail)
        {
            _processEmail = processEmail;
            this.InstallingAccount = this._processEmail.InstallingAccount;
            LoadHandler();
        }

        private void LoadHandler()
        {
            
        }

        /// <summary>
        /// Every argument is accepted as a match, since the method returns true unconditionally.
        /// </summary>
        private bool RegexAttachmentMatchAction(string args)
        {
            return true;
        }
        private void _watchPath_RenamedHandler(object sender, RenamedEventArgs e)
        {
        }

        private void _watchPath_ChangedHandler(object sender, FileSystemEventArgs e)
        {
        }
    }

  
}
