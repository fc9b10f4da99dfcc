// Stand-in for the maker's update web service ("com.torratia.updateservice"), which cannot be had.
// It answers the one call the product's update client makes, NewVersionAvailable(appGuid, version),
// from a local update list instead of the maker's server. The list is an XML file whose location
// the client passes in (001 setting UpdateServiceUrl):
//   <Updates>
//     <Application ID="{application GUID}" Version="1.2.0.0" UpdatePath="file:///path/to/update.msi" />
//   </Updates>
// The newest entry for the application is compared with the version the client runs.
using System;
using System.IO;
using System.Xml;

namespace com.torratia.updateservice
{
    public class UpdateService
    {
        private readonly string updateListPath;

        public UpdateService(string updateListPath)
        {
            this.updateListPath = updateListPath;
        }

        /// <summary>
        /// True when the list holds a version of the application newer than <paramref name="version"/>;
        /// newVersion and updatePath then describe the newest one. Otherwise newVersion is the
        /// version asked about and updatePath is empty.
        /// </summary>
        public bool NewVersionAvailable(string appGuid, string version, out string newVersion, out string updatePath)
        {
            Version current = new Version(version);
            Version newest = current;
            newVersion = version;
            updatePath = "";

            XmlDocument updateList = new XmlDocument();
            updateList.Load(updateListPath);
            foreach (XmlElement application in updateList.GetElementsByTagName("Application"))
            {
                if (string.Compare(application.GetAttribute("ID").Trim('{', '}'), appGuid.Trim('{', '}'), StringComparison.OrdinalIgnoreCase) != 0)
                {
                    continue;
                }
                Version listed = new Version(application.GetAttribute("Version"));
                if (listed > newest)
                {
                    newest = listed;
                    newVersion = application.GetAttribute("Version");
                    updatePath = application.GetAttribute("UpdatePath");
                }
            }
            return newest > current;
        }
    }
}
