using System;
using System.Collections.Generic;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Creates the custom extensions (CustomExtensionBase) found by ProcessEmail and subscribes them.
    /// </summary>
    public class CustomExtensionHandler : ExtensionHandlerBase
    {
        private ProcessEmail _processEmail;
        public List<string> Names = new List<string>();

        public CustomExtensionHandler(ProcessEmail processEmail)
        {
            _processEmail = processEmail;
            this.InstallingAccount = _processEmail.InstallingAccount;
            _processEmail.CreatePendingPlugIns<CustomExtensionBase>("custom extension", (type, extension) =>
            {
                extension.Initialize(type.Name);
                if (extension.Subscribe(_processEmail))
                {
                    Names.Add(extension.Name);
                }
            });
        }
    }
}
