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
            _processEmail.CreatePendingPlugIns<EmailExtensionBase>("email provider", (type, provider) =>
            {
                provider.Initialize(type.Name);
                EmailDirector.Add(provider);
                Providers.Add(provider);
                _processEmail.LoadedEmailAssemblies.Add(type);
            });
        }
    }
}
