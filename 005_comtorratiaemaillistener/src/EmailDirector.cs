using System;
using System.Collections.Generic;
using com.torratia.emaillibrary;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Knows the loaded email provider plug-ins (EmailExtensionBase) and hands a ProcessEmail to
    /// the one serving a server type.
    /// </summary>
    public static class EmailDirector
    {
        private static readonly List<EmailExtensionBase> _providers = new List<EmailExtensionBase>();

        /// <summary>
        /// Registers a loaded provider and the server types it serves.
        /// </summary>
        internal static void Add(EmailExtensionBase provider)
        {
            lock (_providers)
            {
                // one per provider type, whichever host loaded it first
                if (_providers.Exists(p => p.GetType().FullName == provider.GetType().FullName))
                {
                    return;
                }
                _providers.Add(provider);
            }
            foreach (EmailServerType emailServerType in Enum.GetValues(typeof(EmailServerType)))
            {
                ServerType serverType = new ServerType(emailServerType.ToString(), EmailDirector.Description(emailServerType));
                if (provider.ThisServerType(serverType) && !EmailServerTypes.SupportedServerTypes.Exists(s => s.ServerID == serverType.ServerID))
                {
                    EmailServerTypes.SupportedServerTypes.Add(serverType);
                    EmailServerAssemblyTypes.EmailServerAssemblies[serverType] = provider.GetType().Assembly;
                }
            }
        }

        internal static string Description(EmailServerType emailServerType)
        {
            switch (emailServerType)
            {
                case EmailServerType.POP:
                    return "POP3";
                case EmailServerType.IMAP:
                    return "IMAP";
                case EmailServerType.OUTLOOK:
                    return "Outlook";
                default:
                    return "Other";
            }
        }

        /// <summary>
        /// True when at least one email provider plug-in is loaded.
        /// </summary>
        public static bool PlugInInstalled()
        {
            lock (_providers)
            {
                return _providers.Count > 0;
            }
        }

        /// <summary>
        /// The loaded provider serving the server type, or null.
        /// </summary>
        public static EmailExtensionBase Find(ServerType serverType)
        {
            if (serverType == null || string.IsNullOrEmpty(serverType.ServerID))
            {
                return null;
            }
            lock (_providers)
            {
                return _providers.Find(p => p.ThisServerType(serverType));
            }
        }

        /// <summary>
        /// Subscribes a provider for serverType (its own instance per host) to processEmail; with
        /// unSubscribeFirst the provider events of processEmail are cleared before. False when no
        /// provider serves it.
        /// </summary>
        public static bool Subscribe(ServerType serverType, ProcessEmail processEmail, bool unSubscribeFirst)
        {
            EmailExtensionBase loaded = Find(serverType);
            if (loaded == null)
            {
                return false;
            }
            EmailExtensionBase provider = (EmailExtensionBase)Activator.CreateInstance(loaded.GetType());
            provider.Initialize(loaded.GetType().Name);
            if (unSubscribeFirst)
            {
                processEmail.UnSubscribeEmailEvents();
            }
            provider.Subscribe(processEmail);
            processEmail.CurrentEmailAssembly = provider.GetType();
            return true;
        }
    }
}
