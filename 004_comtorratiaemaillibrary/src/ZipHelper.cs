using System;
using System.IO;

namespace com.torratia.emaillibrary
{
    /// <summary>
    /// Temporary folders and files for downloads and plug-in packages.
    /// </summary>
    public static class ZipHelper
    {
        /// <summary>
        /// The user's temporary folder.
        /// </summary>
        public static string GetTempPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// A folder of the product's own under the temporary folder; created when missing.
        /// </summary>
        public static string GetTempPath(string productName)
        {
            string path = Path.Combine(GetTempPath(), productName);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// A new, unused file name in the temporary folder with the given extension (".eftp").
        /// </summary>
        public static string GetTempFileName(string extension)
        {
            return Path.Combine(GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }
    }
}
