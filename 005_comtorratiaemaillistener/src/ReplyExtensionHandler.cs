/*
 * Has ProcessEmail create each pending reply-extension plug-in and hands every created extension
 * to a callback, which keeps only those whose Subscribe returns true. For each kept one, the type
 * and name are recorded, and the name is added to the static FilterValues.LoadedReplyTemplateList
 * unless it is already there.
 */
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

namespace com.torratia.emaillistener
{
    public class ReplyExtensionHandler : ExtensionHandlerBase
    {
        private ProcessEmail _processEmail;
        private System.Collections.Generic.List<Type> _types;
        public System.Collections.Generic.List<string> Names;

        public ReplyExtensionHandler(ProcessEmail processEmail)
        {
            _processEmail = processEmail;
            this.InstallingAccount = _processEmail.InstallingAccount;
            LoadHandler();
        }

        private void LoadHandler()
        {
            _types = new List<Type>();
            Names = new List<string>();
            _processEmail.CreatePendingPlugIns<ReplyExtensionBase>("reply extension", (type, extension) =>
            {
                // A false result drops the extension, so its type and name are not recorded and it
                // offers no template.
                if (extension.Subscribe(_processEmail))
                {
                    _types.Add(type);
                    Names.Add(extension.Name);
                    // the reply templates offered by the filter editor
                    if (!com.torratia.emaillibrary.FilterValues.LoadedReplyTemplateList.Contains(extension.Name))
                    {
                        com.torratia.emaillibrary.FilterValues.LoadedReplyTemplateList.Add(extension.Name);
                    }
                }
            });
        }

        private bool RegexReplyMatchAction(string args)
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
