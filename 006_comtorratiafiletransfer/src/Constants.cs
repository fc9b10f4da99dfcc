namespace com.torratia.filetransfer
{
    /// <summary>
    /// Element and attribute names of the DirectoryStructure XML (a nested tree of Directory and
    /// File elements carrying Name, Type, LastModified and Size).
    /// </summary>
    internal static class Constants
    {
        public const string c_NODE_DIRECTORY = "Directory";
        public const string c_NODE_FILE = "File";
        public const string c_XML_NAME = "Name";
        public const string c_XML_TYPE = "Type";
        public const string c_XML_MODIFIED = "LastModified";
        public const string c_XML_SIZE = "Size";
    }

    /// <summary>
    /// Child-node lookups used by XMLHelper.
    /// </summary>
    internal static class XmlChildNodes
    {
        /// <summary>
        /// The child elements of node with the given name, or all descendants with it when
        /// recursive.
        /// </summary>
        public static object GetChildNodes(System.Xml.XmlNode node, bool recursive, string name)
        {
            return node.SelectNodes(recursive ? ".//" + name : name);
        }
    }
}
