using com.torratia.logginghandler;
using System;
using System.Linq;
using System.Xml;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using static com.torratia.emaillistener.Licensing;
using com.torratia.filetransfer.custom.data;
using com.torratia.filetransfer.custom;

namespace com.torratia.filetransfer
{
    public class Permissions
    {
        private static string strPlatform = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        public static string PermissionOptions = Path.Combine(strPlatform, "com.torratia", "filetransfer", "options");
        public static string FileTransferPermissions = Path.Combine(PermissionOptions, "FileTransferPermissions.xml");
        public static string FileTransferSettings = Path.Combine(PermissionOptions, "FileTransferSettings.xml");
        private static PropertyData permissionData = new PropertyData();

        public enum TransferPermissionType
        {
            File_Retrieve = 0, File_Post = 1, File_Delete = 2, File_Rename = 3, File_Copy = 4, File_Find = 5,
            Dir_Retrieve = 10, Dir_Post = 11, Dir_Delete = 12, Dir_Rename = 13, Dir_Copy = 14, Dir_Create = 15
        };

        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The address's row, or the default "*" row when the address has none of its own.
        /// </summary>
        public static PropertyData.EmailAddressRow FindEmailAddress(string fromEmailAddress)
        {
            PropertyData.EmailAddressRow[] rows = (PropertyData.EmailAddressRow[])FileTransferData.EmailAddress.Select("EmailAddress='" + EscapeFilterValue(fromEmailAddress) + "'");
            if (rows.Length == 0)
                rows = (PropertyData.EmailAddressRow[])FileTransferData.EmailAddress.Select("EmailAddress='*'");
            return rows.Length > 0 ? rows[0] : null;
        }

        /// <summary>
        /// True when path is the folder itself or lies inside it.
        /// </summary>
        private static bool IsWithinDirectory(string directory, string path)
        {
            string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.Ordinal);
        }

        public static string GetHomeDirectory(string fromEmailAddress)
        {
            string homeDirectory = null;
            try
            {
                if (FileTransferData.EmailAddress != null)
                {
                    PropertyData.EmailAddressRow row = FindEmailAddress(fromEmailAddress);
                    if (row != null)
                    {
                        foreach (PropertyData.DirectoriesRow directoryRow in row.GetDirectoriesRows())
                        {
                            if (!directoryRow.IsIsHomeNull() && directoryRow.IsHome)
                                homeDirectory = directoryRow.Directory;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ex.Source = MethodInfo.GetCurrentMethod().ReflectedType.FullName + "." + MethodInfo.GetCurrentMethod().Name;
                LogHandler.Log("FileTransfer", "Error", "Unable to location roles for home directory: " + ex.Message);
            }

            return homeDirectory;
        }

        /// <summary>
        /// The address (or the default "*" row) must hold the right on a folder of its own that
        /// contains directory; then the licence state rules apply.
        /// </summary>
        public static bool HavePermission(string requestType, TransferPermissionType transferPermissionType, string fromEmailAddress, string directory, LicenseStateEnum licenseState)
        {
            bool isAllow = false;

            if (FileTransferData.EmailAddress != null && !string.IsNullOrEmpty(directory))
            {
                PropertyData.EmailAddressRow aRow = FindEmailAddress(fromEmailAddress);
                if (aRow != null)
                {
                    foreach (PropertyData.DirectoriesRow directoryRow in aRow.GetDirectoriesRows())
                    {
                        if (directoryRow.IsDirectoryNull() || !IsWithinDirectory(directoryRow.Directory, directory))
                            continue;
                        foreach (PropertyData.EmailAddressPermissionsRow permissionRow in directoryRow.GetEmailAddressPermissionsRows())
                        {
                            if (permissionRow.PermissionID == (int)transferPermissionType)
                                isAllow = true;
                        }
                    }
                }
            }
            if (requestType == "DIR")
            {
                if (licenseState == LicenseStateEnum.Evaluation)
                {
                    if (transferPermissionType == TransferPermissionType.Dir_Create || transferPermissionType == TransferPermissionType.Dir_Rename || transferPermissionType == TransferPermissionType.Dir_Copy || transferPermissionType == TransferPermissionType.Dir_Delete)
                        isAllow = false;
                }
                else if (licenseState == LicenseStateEnum.NoAccess)
                    isAllow = false;
            }
            else
            {
                if (licenseState == LicenseStateEnum.NoAccess)
                    isAllow = false;
            }
            return isAllow;
        }

        public static bool CreateDefaultPermissions(int emailAccountID, out object data, out string errorMessage)
        {
            bool flag;
            errorMessage = null;
            data = null;

            PropertyData lPropertyData = permissionData;
            if (lPropertyData.EmailAddress.Select("EmailAccountID=" + emailAccountID + " AND EmailAddress='*'").Length > 0)
            {
                data = lPropertyData;
                return true;
            }
            PropertyData.EmailAddressRow lDataRow = lPropertyData.EmailAddress.NewEmailAddressRow();


            lDataRow.EmailAccountID = emailAccountID;
            lDataRow.EmailAddress = "*";

            lPropertyData.EmailAddress.AddEmailAddressRow(lDataRow);
            lPropertyData.Directories.AddDirectoriesRow(lDataRow, "Defaults", true);
            data = lPropertyData;
            if (lPropertyData.HasChanges() && lPropertyData.Save(out errorMessage))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }
        private static void MigrateLegacySettingsFile(int emailAccountID)
        {
            string strPlatform = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string strDataFile = strPlatform + @"\com.torratia\emaillistener\email accounts\" + emailAccountID + @"\Plugins\filetransfer\options\FileTransferSettings.xml";
            string strData = File.ReadAllText(strDataFile);

            strData = strData.Replace(@"<FileTransferSettings xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns=""http://tempuri.org/FileTransferSettings.xsd"">", @"<FileTransferSettings>");
            strData = strData.Replace(@"<xsd:schema id=""FileTransferSettings"" targetNamespace=""http://tempuri.org/FileTransferSettings.xsd"" xmlns:mstns=""http://tempuri.org/FileTransferSettings.xsd"" xmlns=""http://tempuri.org/FileTransferSettings.xsd"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:msdata=""urn:schemas-microsoft-com:xml-msdata"" attributeFormDefault=""qualified"" elementFormDefault=""qualified"">", @"<FileTransferSettings>");
            strData = strData.Replace(@"</FileTransferSettings>", @"</xsd:schema>");
            
            if (!Directory.Exists(PermissionOptions))
                Directory.CreateDirectory(PermissionOptions);
            File.WriteAllText(FileTransferSettings, strData);
        }
        public static bool AllowEncryptionKeyRetrieval { get { return permissionData.Settings.Count > 0 && !permissionData.Settings[0].IsAllowEncryptionKeyRetrievalNull() && permissionData.Settings[0].AllowEncryptionKeyRetrieval; } }
        public static string EncryptionKey
        {
            get
            {
                if (permissionData.Settings.Count > 0)
                    return permissionData.Settings[0].EncryptionKey;
                else
                    return "";
            }
        }
        public static void LoadData()
        {
            if (File.Exists(FileTransferSettings))
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                xdoc.Load(FileTransferSettings);
                if (xdoc.OuterXml.Contains("xsi"))
                {
                    MigrateLegacySettingsFile(2);
                    MigrateLegacySettingsFile(3);
                }
                permissionData.Clear();
                permissionData.ReadXml(FileTransferSettings, XmlReadMode.ReadSchema);
            }
            // One Permission row per right, so rights can be granted on a folder.
            foreach (TransferPermissionType permissionType in Enum.GetValues(typeof(TransferPermissionType)))
            {
                if (permissionData.Permission.FindByID((int)permissionType) == null)
                    permissionData.Permission.AddPermissionRow((int)permissionType, permissionType.ToString(), permissionType < TransferPermissionType.Dir_Retrieve ? FileDirectoryType.File.ToString() : FileDirectoryType.Directory.ToString());
            }
            // The loaded rows are the saved state (Mono's ReadXml leaves them Added), so a cancelled
            // settings window (RejectChanges) keeps them.
            permissionData.AcceptChanges();
        }

        public static PropertyData FileTransferData
        { get { return permissionData; } }
    }
}
