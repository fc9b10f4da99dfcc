//------------------------------------------------------------------------------
// Settings of the listener (written in the form of a generated Settings.Designer.cs).
//------------------------------------------------------------------------------

namespace com.torratia.emaillistener.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Folder (under the listener's base directory) that receives finished extension replies.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ExtensionReplies")]
        public string extensionReplyFolder
        {
            get { return ((string)(this["extensionReplyFolder"])); }
        }

        /// <summary>
        /// Folder (under the listener's base directory) holding requests under review.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Review")]
        public string reviewFolder
        {
            get { return ((string)(this["reviewFolder"])); }
        }

        /// <summary>
        /// Marks a request file as finished output.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("_completed")]
        public string completedSuffix
        {
            get { return ((string)(this["completedSuffix"])); }
        }
    }
}
