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
            foreach (Type type in _processEmail.PendingPlugInTypes)
            {
                if (typeof(CustomExtensionBase).IsAssignableFrom(type))
                {
                    try
                    {
                        CustomExtensionBase extension = (CustomExtensionBase)Activator.CreateInstance(type);
                        extension.Initialize(type.Name);
                        if (extension.Subscribe(_processEmail))
                        {
                            Names.Add(extension.Name);
                        }
                    }
                    catch (Exception ex)
                    {
                        _processEmail.WriteToLog("Unable to load custom extension " + type.FullName + ": " + ex, System.Diagnostics.EventLogEntryType.Error);
                    }
                }
            }
        }
    }
}
