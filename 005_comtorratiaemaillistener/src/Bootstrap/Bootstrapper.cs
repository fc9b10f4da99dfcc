using System;
using System.IO;
using System.Reflection;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;

namespace Bootstrap
{
    /// <summary>
    /// The service's configuration: the accounts and filters the server monitor saved
    /// (ApplicationData\TorraTia.com\&lt;product&gt;\Accounts.dat), with the passwords decrypted.
    /// </summary>
    public static class Bootstrapper
    {
        private static Persist _defaultConfig;

        /// <summary>
        /// Product whose data and plug-ins the service works on (the server monitor's, "EFTP Server").
        /// </summary>
        public static string ProductName
        {
            get
            {
                AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(typeof(Bootstrapper).Assembly, typeof(AssemblyProductAttribute));
                return product != null ? product.Product : "EFTP Server";
            }
        }

        /// <summary>
        /// The file the server monitor saves its accounts and filters to.
        /// </summary>
        public static string ConfigFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorraTia.com", ProductName, "Accounts.dat");

        /// <summary>
        /// Loaded on first use; an empty Persist when nothing was saved yet.
        /// </summary>
        public static Persist DefaultConfig
        {
            get
            {
                if (_defaultConfig == null)
                {
                    _defaultConfig = Load(ConfigFile);
                }
                return _defaultConfig;
            }
        }

        /// <summary>
        /// Forgets the loaded configuration, so the next use reads the file again.
        /// </summary>
        public static void Reset()
        {
            _defaultConfig = null;
        }

        public static Persist Load(string configFile)
        {
            Persist persist = new Persist();
            if (File.Exists(configFile))
            {
                persist.EnforceConstraints = false;
                persist.ReadXml(configFile);
                persist.EnforceConstraints = true;
                foreach (Persist.EmailAccountsRow row in persist.EmailAccounts)
                {
                    // like the programs' LoadData: a value that does not decrypt is left as it is
                    try
                    {
                    if (!row.IsNull("EmailPassword") && row["EmailPassword"].ToString().Length > 0)
                    {
                        row["EmailPassword"] = Common.Decrypt(row["EmailPassword"].ToString());
                    }
                    if (!row.IsNull("EmailServerOutgoingPassword") && row["EmailServerOutgoingPassword"].ToString().Length > 0)
                    {
                        row["EmailServerOutgoingPassword"] = Common.Decrypt(row["EmailServerOutgoingPassword"].ToString());
                    }
                    }
                    catch (Exception)
                    {
                    }
                }
                persist.AcceptChanges();
            }
            return persist;
        }
    }
}
