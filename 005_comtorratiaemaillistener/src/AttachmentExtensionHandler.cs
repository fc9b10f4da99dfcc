/*
 * Finds, among the ProcessEmail's pending plug-in types, those that are attachment extensions but
 * not action extensions, or that are security extensions, and creates each through its
 * parameterless constructor. Each instance is initialized with its type's short name and
 * subscribed to the ProcessEmail, and then the type and the extension's Name are recorded in
 * _types and Names. All of this runs inside the constructor, so Names is complete once
 * construction returns. A type that throws while being created, initialized or subscribed is
 * logged as an error and skipped, and loading goes on with the next type.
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
    public class AttachmentExtensionHandler : ExtensionHandlerBase
    {
        private ProcessEmail _processEmail;
        private System.Collections.Generic.List<Type> _types;
        public System.Collections.Generic.List<string> Names;

        public AttachmentExtensionHandler(ProcessEmail processEmail)
        {
            _processEmail = processEmail;
            // Copies the value once, so a later change to the ProcessEmail's InstallingAccount is
            // not seen here.
            this.InstallingAccount = this._processEmail.InstallingAccount;
            LoadHandler();
        }

        private void LoadHandler()
        {
            _types = new List<Type>();
            Names = new List<string>();
            foreach (Type type in _processEmail.PendingPlugInTypes)
            {
                // action plug-ins share this base; ProcessEmail loads those itself
                if ((typeof(AttachmentExtensionBase).IsAssignableFrom(type) && !typeof(ActionExtensionBase).IsAssignableFrom(type))
                    || typeof(com.torratia.emaillistener.extensions.SecurityExtensionBase).IsAssignableFrom(type))
                {
                    try
                    {
                        object extension = Activator.CreateInstance(type);
                        // A type that reaches the else branch passed the filter only as a security
                        // extension, so that cast cannot fail.
                        if (extension is AttachmentExtensionBase)
                        {
                            ((AttachmentExtensionBase)extension).Initialize(type.Name);
                            ((AttachmentExtensionBase)extension).Subscribe(_processEmail);
                            Names.Add(((AttachmentExtensionBase)extension).Name);
                        }
                        else
                        {
                            ((com.torratia.emaillistener.extensions.SecurityExtensionBase)extension).Initialize(type.Name);
                            ((com.torratia.emaillistener.extensions.SecurityExtensionBase)extension).Subscribe(_processEmail);
                            Names.Add(((com.torratia.emaillistener.extensions.SecurityExtensionBase)extension).Name);
                        }
                        // Reached only after Subscribe returned without throwing, so a failing
                        // type is kept out of _types.
                        _types.Add(type);
                    }
                    catch (Exception ex)
                    {
                        _processEmail.WriteToLog("Unable to load attachment extension " + type.FullName + ": " + ex, System.Diagnostics.EventLogEntryType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Reports a match for any argument; args is never read.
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
