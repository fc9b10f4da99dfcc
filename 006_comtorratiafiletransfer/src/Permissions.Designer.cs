using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Linq;
using System.Xml;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using com.torratia.emaillistener.Licensing;
using com.torratia.filetransfer.custom.data;
using com.torratia.filetransfer.custom;

namespace com.torratia.filetransfer
{
    public class Permissions
    {
        private static string strPlatform = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        public static string PermissionOptions = strPlatform + @"\com.torratia\filetransfer\options";
        public static string FileTransferPermissions = PermissionOptions + @"\FileTransferPermissions.xml";
        public static string FileTransferSettings = PermissionOptions + @"\FileTransferSettings.xml";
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

        public static string GetHomeDirectory(string fromEmailAddress)
        {
            string homeDirectory = null;
            try
            {
                if (FileTransferData.EmailAddress != null)
                {
                    PropertyData.EmailAddressRow[] rows = (PropertyData.EmailAddressRow[])FileTransferData.EmailAddress.Select("Address='" + EscapeFilterValue(fromEmailAddress) + "'");
                    if (rows.Length > 0 && rows[0] != null)
                    {
                        homeDirectory = rows[0].HomeDirectory;
                    }
                    else if (FileTransferData.EmailDomain != null)
                    {
                        string fromEmailDomain = fromEmailAddress.Substring(fromEmailAddress.IndexOf("@") + 1);
                        PropertyData.EmailDomainRow[] domainrows = (PropertyData.EmailDomainRow[])FileTransferData.EmailDomain.Select("Domain='" + EscapeFilterValue(fromEmailDomain) + "'");
                        if (domainrows.Length > 0)
                        {
                            PropertyData.UserRow[] aRows = (PropertyData.UserRow[])FileTransferData.User.Select("UserID = " + domainrows[0].UserID);
                            if (aRows.Length > 0)
                                homeDirectory = aRows[0].HomeDirectory;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ex.Source = MethodInfo.GetCurrentMethod().ReflectedType.FullName + "." + MethodInfo.GetCurrentMethod().Name;
                FileTransferLogging.WriteLogEntry("Unable to location roles for home directory", TraceEventType.Error, ex);
            }

            return homeDirectory;
        }

        public static bool HavePermission(string requestType, FileDirectoryType fileDirectoryType, string fromEmailAddress, string directory, LicenseStateEnum licenseState)
        {
            bool isAllow = true;

            if (FileTransferData.User != null)
            {
                PropertyData.EmailAddressRow[] aRows = (PropertyData.EmailAddressRow[])FileTransferData.EmailAddress.Select("Address='" + EscapeFilterValue(fromEmailAddress) + "'");
                if (aRows.Length > 0)
                {
                    int intUserID = aRows[0].UserID;
                    PropertyData.UserRow[] uRows = (PropertyData.UserRow[])FileTransferData.User.Select("UserID=" + intUserID);
                    if (uRows.Length > 0)
                    {
                        PropertyData.RoleRow[] rRows = (PropertyData.RoleRow[])FileTransferData.Role.Select("RoleName='" + EscapeFilterValue(uRows[0].RoleName) + "'");
                        if (rRows.Length > 0)
                        {
                            switch (requestType)
                            {
                                case "DIR":
                                    if (fileDirectoryType == FileDirectoryType.Retrieve)
                                        isAllow = rRows[0].Dir_Retrieve;
                                    else if (fileDirectoryType == FileDirectoryType.Post)
                                        isAllow = rRows[0].Dir_Post;
                                    else if (fileDirectoryType == FileDirectoryType.Delete)
                                        isAllow = rRows[0].Dir_Delete;
                                    else if (fileDirectoryType == FileDirectoryType.Rename)
                                        isAllow = rRows[0].Dir_Rename;
                                    else if (fileDirectoryType == FileDirectoryType.Copy)
                                        isAllow = rRows[0].Dir_Copy;
                                    else if (fileDirectoryType == FileDirectoryType.Create)
                                        isAllow = rRows[0].Dir_Create;
                                    break;
                                default:
                                    if (fileDirectoryType == FileDirectoryType.Retrieve)
                                        isAllow = rRows[0].File_Retrieve;
                                    else if (fileDirectoryType == FileDirectoryType.Post)
                                        isAllow = rRows[0].File_Post;
                                    else if (fileDirectoryType == FileDirectoryType.Delete)
                                        isAllow = rRows[0].File_Delete;
                                    else if (fileDirectoryType == FileDirectoryType.Rename)
                                        isAllow = rRows[0].File_Rename;
                                    else if (fileDirectoryType == FileDirectoryType.Copy)
                                        isAllow = rRows[0].File_Copy;
                                    else if (fileDirectoryType == FileDirectoryType.Find)
                                        isAllow = rRows[0].File_Find;
                                    break;
                            }
                        }
                    }
                }
                else
                    isAllow = false;
            }
            if (requestType == "DIR")
            {
                if (licenseState == LicenseStateEnum.Demo)
                {
                    if (fileDirectoryType == FileDirectoryType.Create || fileDirectoryType == FileDirectoryType.Rename || fileDirectoryType == FileDirectoryType.Copy || fileDirectoryType == FileDirectoryType.Delete)
                        isAllow = false;
                }
                else if (licenseState == LicenseStateEnum.Expired || licenseState == LicenseStateEnum.Unlicensed)
                    isAllow = false;
            }
            else
            {
                if (licenseState == LicenseStateEnum.Expired || licenseState == LicenseStateEnum.Unlicensed)
                    isAllow = false;
            }
            return isAllow;
        }

        public static bool CreateDefaultPermissions(int emailAccountID, out object data, out string errorMessage)
        {
            bool flag;
            errorMessage = null;
            data = null;

            PropertyData lPropertyData = new PropertyData();
            PropertyData.EmailAddressRow lDataRow = lPropertyData.EmailAddress.NewEmailAddressRow();


            lDataRow.EmailAccountID = emailAccountID;
            lDataRow.Address = "*";
            lDataRow.UserID = 1;
            lDataRow.HomeDirectory = "Defaults";
            lDataRow.AllowFileImport = false;
            lDataRow.EffectiveDate = DateTime.Now.Date;

            lPropertyData.EmailAddress.AddEmailAddressRow(lDataRow);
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
        private static void copyDataFolder(int emailAccountID)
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
        public static bool AllowEncryptionKeyRetrieval { get { return !permissionData.Settings[0].PreventCertificateRetrieval; } }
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
            if (File.Exists(FileTransferPermissions))
                permissionData.Role.ReadXml(FileTransferPermissions, XmlReadMode.ReadSchema);

            if (File.Exists(FileTransferSettings))
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                xdoc.Load(FileTransferSettings);
                if (xdoc.OuterXml.Contains("xsi"))
                {
                    copyDataFolder(2);
                    copyDataFolder(3);
                }
                permissionData.ReadXml(FileTransferSettings, XmlReadMode.ReadSchema);
            }
        }

        public static PropertyData FileTransferData
        { get { return permissionData; } }
    }
}
