namespace com.torratia.common.Properties
{
    /// <summary>
    /// The plug-in registry kept by PlugInHelper: the install folders (one per package) and the
    /// timed-process files. Both start as empty lists, because the programs read them (through
    /// PlugInHelper.NumberOfPlugs) before anything was installed. UpdateServiceUrl is where the
    /// update client asks for new versions (here: the local update list the update service
    /// stand-in reads; a relative path is taken from the program's folder).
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
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection ListOfPromoterEmailPlugins
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["ListOfPromoterEmailPlugins"]));
            }
            set
            {
                this["ListOfPromoterEmailPlugins"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection InstalledPlugInsByMicroTimeStamp
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["InstalledPlugInsByMicroTimeStamp"]));
            }
            set
            {
                this["InstalledPlugInsByMicroTimeStamp"] = value;
            }
        }
    
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("UpdateList.xml")]
        public string UpdateServiceUrl
        {
            get
            {
                return ((string)(this["UpdateServiceUrl"]));
            }
            set
            {
                this["UpdateServiceUrl"] = value;
            }
        }
    }
}
