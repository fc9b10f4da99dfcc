using System;
using System.Collections.Generic;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Creates the email provider plug-ins (EmailExtensionBase) found by ProcessEmail and registers
    /// them with EmailDirector; a provider is subscribed per account when mail is checked.
    /// </summary>
    public class EmailExtensionHandler : ExtensionHandlerBase
    {
        private ProcessEmail _processEmail;
        public List<EmailExtensionBase> Providers = new List<EmailExtensionBase>();

        public EmailExtensionHandler(ProcessEmail processEmail)
        {
            _processEmail = processEmail;
            this.InstallingAccount = _processEmail.InstallingAccount;
            foreach (Type type in _processEmail.PendingPlugInTypes)
            {
                if (typeof(EmailExtensionBase).IsAssignableFrom(type))
                {
                    try
                    {
                        EmailExtensionBase provider = (EmailExtensionBase)Activator.CreateInstance(type);
                        provider.Initialize(type.Name);
                        EmailDirector.Add(provider);
                        Providers.Add(provider);
                        _processEmail.LoadedEmailAssemblies.Add(type);
                    }
                    catch (Exception ex)
                    {
                        _processEmail.WriteToLog("Unable to load email provider " + type.FullName + ": " + ex, System.Diagnostics.EventLogEntryType.Error);
                    }
                }
            }
        }
    }
}
