namespace com.torratia.eftp.server.Properties
{
    /// <summary>
    /// The server monitor's user settings. Every one of them is written while the program runs,
    /// so all are user-scoped and saved by Program.SaveSettings.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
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
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int LastUsedEmailAccount
        {
            get
            {
                return ((int)(this["LastUsedEmailAccount"]));
            }
            set
            {
                this["LastUsedEmailAccount"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FilterLogPath
        {
            get
            {
                return ((string)(this["FilterLogPath"]));
            }
            set
            {
                this["FilterLogPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FilterLogRetentionDays
        {
            get
            {
                return ((int)(this["FilterLogRetentionDays"]));
            }
            set
            {
                this["FilterLogRetentionDays"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableFilterLogging
        {
            get
            {
                return ((bool)(this["EnableFilterLogging"]));
            }
            set
            {
                this["EnableFilterLogging"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableExceptionEmails
        {
            get
            {
                return ((bool)(this["EnableExceptionEmails"]));
            }
            set
            {
                this["EnableExceptionEmails"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExceptionEmailAddress
        {
            get
            {
                return ((string)(this["ExceptionEmailAddress"]));
            }
            set
            {
                this["ExceptionEmailAddress"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CheckForUpdates
        {
            get
            {
                return ((bool)(this["CheckForUpdates"]));
            }
            set
            {
                this["CheckForUpdates"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RunAsService
        {
            get
            {
                return ((bool)(this["RunAsService"]));
            }
            set
            {
                this["RunAsService"] = value;
            }
        }
    }
}
