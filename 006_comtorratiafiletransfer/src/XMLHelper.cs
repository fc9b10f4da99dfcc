using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace com.torratia.filetransfer
{
    /// <summary>
    /// Provides a general interface to interrogate, and query XML content
    /// </summary>
    public class XMLHelper
    {
        ///<summary>
        ///Uses Linq to return a child node with a specified name
        ///</summary>
        ///<param name="xmlNode">XmlNode containing the child node</param>
        ///<param name="childNodeName">string of the child node name to return</param>
        ///<remarks>No logging</remarks>
        public static XmlNode FindChildNode(XmlNode xmlNode, string childNodeName)
        {
            // Returns the first child whose Name matches exactly (case-sensitive), or null when
            // none matches.
            return (from node in xmlNode.ChildNodes.OfType<XmlNode>()
                    where node.Name == childNodeName
                    select node).FirstOrDefault();
        }


        /// <summary>
        /// returns a list from a node
        /// </summary>
        public static void ExtractDirectoryFilesfromXML(XmlNode node, ref List<FileDirectoryInfo> directories, ref List<FileDirectoryInfo> files)
        {


            //if a directory node is able to be found
            try
            {

                // A missing name attribute or an unparsable date throws here, and the outer catch
                // then skips the rest of this level, including its files.
                var foundDirs = (XmlNodeList)XmlChildNodes.GetChildNodes(node, false, Constants.c_NODE_DIRECTORY);
                //for each node found
                if (foundDirs != null)
                    foreach (XmlNode directoryNode in foundDirs)
                    {
                        //populate for next level of recursion
                        FileDirectoryInfo directory = new FileDirectoryInfo(directoryNode.Attributes[Constants.c_XML_NAME].Value);
                        // The modified date is optional; without it the date stays at its default.
                        if (directoryNode.Attributes[Constants.c_XML_MODIFIED] != null)
                            directory.LastModifiedDate = DateTime.Parse(directoryNode.Attributes[Constants.c_XML_MODIFIED].Value);
                        // Added before recursing, so a failure deeper down still leaves this
                        // directory in the list.
                        directories.Add(directory);

                        //recurse next level of XML

                        ExtractDirectoryFilesfromXML(directoryNode, ref directory.ChildDirectories, ref directory.ChildFiles);

                    }// foreach directory
                // A bad file entry ends the file loop only; directories already added stay.
                try
                {
                    var foundFiles = (XmlNodeList)XmlChildNodes.GetChildNodes(node, false, Constants.c_NODE_FILE);

                    ///second recursion complete, now add files
                    if (foundFiles != null)
                        foreach (XmlNode fileNode in foundFiles)
                        {
                            FileDirectoryInfo file = new FileDirectoryInfo(fileNode.Attributes[Constants.c_XML_NAME].Value);
                            if (fileNode.Attributes[Constants.c_XML_MODIFIED] != null)
                                file.LastModifiedDate = DateTime.Parse(fileNode.Attributes[Constants.c_XML_MODIFIED].Value);
                            // Size is required on files: a missing size attribute throws and drops
                            // this and all later files at this level.
                            file.Size = Int64.Parse(fileNode.Attributes[Constants.c_XML_SIZE].Value);
                            files.Add(file);
                        }
                }
                catch
                {
                    //no files
                }
            }
            catch
            {
                //no directories
            }
        }
    }
}
