namespace com.torratia.eftp.client.Properties
{
    /// <summary>
    /// The client's user settings (written by hand in the form of a generated Settings.Designer.cs).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Mono writes a setting that was not assigned in this run, and a list changed in place,
        /// as empty, which the next start then reads instead of its value: each is assigned back
        /// before it is saved.
        /// </summary>
        public Settings()
        {
            this.SettingsSaving += delegate
            {
                foreach (global::System.Configuration.SettingsProperty property in this.Properties)
                {
                    this[property.Name] = this[property.Name];
                }
            };
        }

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowFileOverwriting
        {
            get { return ((bool)(this["AllowFileOverwriting"])); }
            set { this["AllowFileOverwriting"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CheckForUpdates
        {
            get { return ((bool)(this["CheckForUpdates"])); }
            set { this["CheckForUpdates"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DeleteEmails
        {
            get { return ((bool)(this["DeleteEmails"])); }
            set { this["DeleteEmails"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DiagnoseMode
        {
            get { return ((bool)(this["DiagnoseMode"])); }
            set { this["DiagnoseMode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int EmailPollerIntervalSeconds
        {
            get { return ((int)(this["EmailPollerIntervalSeconds"])); }
            set { this["EmailPollerIntervalSeconds"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsSerializeAs(global::System.Configuration.SettingsSerializeAs.Xml)]
        public global::com.torratia.eftp.client.HostPropertyList HostProperties
        {
            get { return ((global::com.torratia.eftp.client.HostPropertyList)(this["HostProperties"])); }
            set { this["HostProperties"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IncludeFileSizes
        {
            get { return ((bool)(this["IncludeFileSizes"])); }
            set { this["IncludeFileSizes"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastRecipientEmailAddress
        {
            get { return ((string)(this["LastRecipientEmailAddress"])); }
            set { this["LastRecipientEmailAddress"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5242880")]
        public long LastSelectedEmailAttachmentSize
        {
            get { return ((long)(this["LastSelectedEmailAttachmentSize"])); }
            set { this["LastSelectedEmailAttachmentSize"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int LastUsedEmailAccount
        {
            get { return ((int)(this["LastUsedEmailAccount"])); }
            set { this["LastUsedEmailAccount"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LocalPathHistory
        {
            get { return ((string)(this["LocalPathHistory"])); }
            set { this["LocalPathHistory"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection RecipientEmailAddresses
        {
            get { return ((global::System.Collections.Specialized.StringCollection)(this["RecipientEmailAddresses"])); }
            set { this["RecipientEmailAddresses"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RemotePathHistory
        {
            get { return ((string)(this["RemotePathHistory"])); }
            set { this["RemotePathHistory"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RetrieveFullFolderStructureLocal
        {
            get { return ((bool)(this["RetrieveFullFolderStructureLocal"])); }
            set { this["RetrieveFullFolderStructureLocal"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RetrieveFullFolderStructureRemote
        {
            get { return ((bool)(this["RetrieveFullFolderStructureRemote"])); }
            set { this["RetrieveFullFolderStructureRemote"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WarningFullFolderStructureLocal
        {
            get { return ((bool)(this["WarningFullFolderStructureLocal"])); }
            set { this["WarningFullFolderStructureLocal"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WarningFullFolderStructureRemote
        {
            get { return ((bool)(this["WarningFullFolderStructureRemote"])); }
            set { this["WarningFullFolderStructureRemote"] = value; }
        }
    }
}
