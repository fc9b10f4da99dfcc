namespace com.torratia.eftp.client.Properties
{
    /// <summary>
    /// Strongly-typed access to the client's string resources (Resources.resx), in the form of a
    /// generated Resources.Designer.cs.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("com.torratia.eftp.client.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string WarningFullFolderStructureLocalText
        {
            get { return ResourceManager.GetString("WarningFullFolderStructureLocalText", resourceCulture); }
        }

        internal static string WarningFullFolderStructureRemoteText
        {
            get { return ResourceManager.GetString("WarningFullFolderStructureRemoteText", resourceCulture); }
        }
    }
}
