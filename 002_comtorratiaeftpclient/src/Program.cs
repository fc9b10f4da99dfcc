/*
 * Starts the desktop client as a single instance, checks the licence and offers an evaluation
 * path, loads saved settings, email accounts and a queue XML document, then runs the main file
 * transfer window. The static fields hold state shared with the rest of the program: the account
 * dataset, the queue document and the loaded licence. Account passwords are plain text in memory
 * and are encrypted only while being written to disk. LoadData must therefore run before code
 * reads EmailData, and SaveData writes changes back. Errors during load or save are logged and
 * swallowed, so they do not stop the program.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using com.torratia.eftp.client.windows;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.IO;
using System.Diagnostics;
using TorraTia.Licensing;
using System.Threading;

namespace com.torratia.eftp.client
{
    static class Program
    {
        /// <summary>
        /// This is a per-user folder under the roaming application data path; a product named X
        /// gives ...\TorraTia.com\X. Static fields initialise in textual order, so this value is
        /// set before the two file paths below combine with it.
        /// </summary>
        private static string _dataFolder = string.Concat(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            @"\TorraTia.com\", Application.ProductName);
        public static string DataFolder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _dataFolder; }
        }
        public static string ApplicationGUID = "02949E32-A7DF-4605-AED2-9FA41EC8938F";
        private static string EmailAccountsDataFile = Path.Combine(_dataFolder, "Accounts.dat");
        private static string QueueListStorageFile = Path.Combine(_dataFolder, "QueueListStorage.dat");
        /// <summary>
        /// The licence lives under the machine-wide common application data folder, not the
        /// per-user one, at ProductName\ProductName.lic; for a product named X that is ...\X\X.lic.
        /// </summary>
        private static string _licenseFile = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            String.Format(@"\{0}\{1}.lic", Application.ProductName, Application.ProductName));

        /// <summary>
        /// This XML block is passed to AuthenticatedLicenseProvider together with the licence file
        /// path, and that provider reads its contents.
        /// </summary>
        private const string LICENSE_PARAMETERS = @"<AuthenticatedLicenseParameters>
	  <EncryptedLicenseParameters>
	    <ProductName>File Transfer Utility</ProductName>
	    <RSAKeyValue>
	      <Modulus>o5TZfBf0L/6O2nxHGYAXB5+IPiD9oZMK/UMPT81srVsVk7K7GQu/78xc6oZjJ5hoFkUx8vyoWMj9jkD0WW4YnNGLTFq2k4ufwnKSYlBSm62wItbYPqTefy15I3Z6h/p6elvVqo26pPVJF/IcJ6HqABunmObhq5PMsXh0Oh8pUQs=</Modulus>
	      <Exponent>AQAB</Exponent>
	    </RSAKeyValue>
	    <DesignSignature>VjMPetI9TMPLgfqvZI2xM7A+XbfhA0aS3/Uee9UA5XDho7voSodojEVvT/wBKSfoS1fY/qy+CUnIyPZIbycjlJKNeYFAzrF4x3IxhwnmunlJLQSR6JKwdWBvfdPK3eL9McFdBsXlCn60H019HjX/VgPsvpO3dsHWfoFCBoQ9Vxc=</DesignSignature>
	    <RuntimeSignature>Tro24ACVkpUJBgv91FK+ohqgzzsUDvHuTAg8W5LIB1ErJM1dMtjuLzwdcz2vDuL6vens3aq1cKicNJG9d5vtObKo231RH+pSlc2swtTcLDx8Qku0DYMVddo7n0vgBMMTs7SrU6VWRTaGpRPYJN7A3/YLopxFbvLsgPac75TRc+8=</RuntimeSignature>
	    <KeyStrength>7</KeyStrength>
	  </EncryptedLicenseParameters>
	  <AuthenticationServerURL>http://licensing.example/authenticationService.asmx</AuthenticationServerURL>
	  <ServerRSAKeyValue>
	    <Modulus>2LIlS+Yt4ycJuilieeZtCTa8suAk5bu7RUs6Cuujqr+TMqdfzFBfOqRTZNjTwQStcCknKddXoaJIxVARYDzqKutzmmchUHekMGlyP2cBAY7S1Y9qZU8Go6RQlJH4AFTuph7Evx5aOWln7cuDyAuOXv1564NwEap5BMXnvGvVoo8=</Modulus>
	    <Exponent>AQAB</Exponent>
	  </ServerRSAKeyValue>
	</AuthenticatedLicenseParameters>";
        /// <summary>
        /// Account dataset shared across the program; it stays null until LoadData runs, and its
        /// password columns hold plain text while in memory.
        /// </summary>
        public static com.torratia.emaillibrary.Persist EmailData;
        /// <summary>
        /// The queue document starts empty, and SaveData skips writing it while it has no child
        /// nodes.
        /// </summary>
        public static XmlDocument QueueListStorageXMLDocument = new XmlDocument();
        /// <summary>
        /// Set in Main; null when no licence file could be loaded, which makes LicenseKey return an
        /// empty string.
        /// </summary>
        private static AuthenticatedLicense _license;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main()
        {
            try
            {   
                bool mutexInUse;
                // createdNew comes back true only in the process that creates the named mutex, so
                // a second copy of the program skips the whole body and ends silently. The using
                // block holds the mutex for the life of the message loop.
                using (Mutex mutex = new Mutex(true, Application.ProductName, out mutexInUse))
                {
                    if (mutexInUse)
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);

                        // The licence: without a valid one the program runs as the evaluation and
                        // stops when it has expired or the user exits.
                        AuthenticatedLicenseProvider licensing = new AuthenticatedLicenseProvider(LICENSE_PARAMETERS, _licenseFile);
                        _license = licensing.LoadLicenseFile(_licenseFile);
                        // Either a missing licence or one the provider does not report as
                        // authenticated sends the user to the evaluation dialog.
                        if (_license == null || licensing.AuthenticationStatus != AuthenticationStatus.Authenticated)
                        {
                            EvaluationDialog evaluation = new EvaluationDialog(Application.ProductName, Application.ProductName);
                            evaluation.TrialDays = 30;
                            EvaluationDialogResult choice = evaluation.ShowDialog();
                            // Installing a licence goes through the install form, and the program
                            // continues only if the provider reports authenticated afterwards. Any
                            // choice other than Continue or InstallLicense ends Main.
                            if (choice == EvaluationDialogResult.InstallLicense)
                            {
                                AuthenticatedLicenseInstallForm install = new AuthenticatedLicenseInstallForm();
                                install.LicenseProvider = licensing;
                                _license = install.ShowDialog(Application.ProductName, _licenseFile, _license);
                                if (licensing.AuthenticationStatus != AuthenticationStatus.Authenticated)
                                    return;
                            }
                            else if (choice != EvaluationDialogResult.Continue)
                                return;
                        }

                        // Settings and data are loaded before the window is created, so the form
                        // finds EmailData already filled.
                        LoadSettings();
                        LoadData();

                        FileTransferWindow frmFileTransferWindow = new FileTransferWindow();
                        frmFileTransferWindow.StartPosition = FormStartPosition.CenterScreen;
                        Application.Run(frmFileTransferWindow);
                    }
                }
            }
            catch (Exception ex)
            {
                // If showing the message or writing the log throws as well, the inner catch still
                // exits the application.
                try
                {
                    MessageBox.Show(String.Format("{0} has had a critical exception, the error has been logged.", Application.ProductName));
                    Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Critical);
                    Application.Exit();
                }
                catch (Exception)
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Returns an empty string instead of null when no licence is loaded.
        /// </summary>
        public static string LicenseKey
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _license != null ? _license.LicenseKey : ""; }
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void UpdateApplication()
        {
        }
        /// <summary>
        /// Replaces both password fields of each account row with their encrypted form, in place. A
        /// row that throws is skipped and the loop goes on with the next one. SaveData calls this
        /// just before a write and pairs it with DecryptAccountPasswords.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void EncryptAccountPasswords()
        {
            foreach (com.torratia.emaillibrary.Persist.EmailAccountsRow currentEmailAccount in EmailData.EmailAccounts)
            {
                try
                {
                    currentEmailAccount.BeginEdit();
                    currentEmailAccount.EmailPassword = emaillistener.Common.Encrypt(
                        currentEmailAccount.EmailPassword);
                    currentEmailAccount.EmailServerOutgoingPassword = emaillistener.Common.Encrypt(
                        currentEmailAccount.EmailServerOutgoingPassword);
                    currentEmailAccount.EndEdit();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// This is the inverse of EncryptAccountPasswords. It runs after reading the file and after
        /// each write, so the rows hold plain text again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void DecryptAccountPasswords()
        {
            foreach (com.torratia.emaillibrary.Persist.EmailAccountsRow currentEmailAccount in EmailData.EmailAccounts)
            {
                try
                {
                    currentEmailAccount.BeginEdit();
                    currentEmailAccount.EmailPassword = emaillistener.Common.Decrypt(
                        currentEmailAccount.EmailPassword);
                    currentEmailAccount.EmailServerOutgoingPassword = emaillistener.Common.Decrypt(
                        currentEmailAccount.EmailServerOutgoingPassword);
                    currentEmailAccount.EndEdit();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Reloads the persisted application settings; a failure is logged and startup continues.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void LoadSettings()
        {
            try
            {
                eftp.client.Properties.Settings.Default.Reload();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveSettings()
        {
            try
            {
                eftp.client.Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Writes the accounts table and the queue document to the data folder, creating the folder
        /// if needed. Accounts are written only when the dataset has changes or forced is true. The
        /// queue document is written only when it has child nodes, so an empty document never
        /// replaces an existing file. Each part has its own try, so a failure in one still lets the
        /// other be saved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveData(bool forced)
        {
            try
            {
                if (!Directory.Exists(_dataFolder))
                    Directory.CreateDirectory(_dataFolder);
                try
                {
                    // The in-memory rows hold plain passwords. They are encrypted only long enough
                    // to write the file and then decrypted again, even if WriteXml throws.
                    if (EmailData.HasChanges() || forced)
                    {
                        EncryptAccountPasswords();
                        try
                        {
                            // Only the EmailAccounts table is written; the filter tables are not
                            // part of this file.
                            EmailData.EmailAccounts.WriteXml(EmailAccountsDataFile);
                        }
                        finally
                        {
                            DecryptAccountPasswords();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                }
                try
                {
                    if (QueueListStorageXMLDocument.HasChildNodes)
                        QueueListStorageXMLDocument.Save(QueueListStorageFile);
                }
                catch (Exception ex)
                {
                    Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveData()
        {
            SaveData(false);
        }
        /// <summary>
        /// Rebuilds the filter tables from scratch. Each account gets one enabled filter named
        /// Default Filter that matches all conditions, with one condition that the subject contains
        /// the file transfer reply subject. With two accounts, the tables end with two filters and
        /// two conditions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void EnsureFilters()
        {
            // Conditions are cleared before the filters they point at.
            EmailData.FilterMatchChoices.Clear();
            EmailData.Filters.Clear();
            foreach (emaillibrary.Persist.EmailAccountsRow emailAccount in EmailData.EmailAccounts.Rows)
            {
                emaillibrary.Persist.FiltersRow row = EmailData.Filters.NewFiltersRow();
                row.BeginEdit();
                row.FilterName = "Default Filter";
                row.EmailAccountID = emailAccount.ID;
                row.FilterMatchCondition = (int)emaillibrary.FilterMatchConditionType.MatchAll;
                row.Enabled = true;
                row.EmailAccountsRow = emailAccount;
                row.EndEdit();
                EmailData.Filters.Rows.Add(row);

                // The ID is read after the row is added, so the condition uses the value the row
                // holds inside the table.
                int filterID = row.ID;
                emaillibrary.Persist.FilterMatchChoicesRow newChoice = EmailData.FilterMatchChoices.NewFilterMatchChoicesRow();
                newChoice.BeginEdit();
                newChoice.FilterID = filterID;
                newChoice.FilterObjectID = (int)emaillibrary.FilterListEnum.Subject;
                newChoice.FilterObjectOperatorID = (int)emaillibrary.ComparisonEnum.Contains;
                newChoice.Value = emaillibrary.Constants.FileTransferReplySubject;
                // Setting FiltersRow links the condition to its filter row, in addition to the
                // FilterID value set above.
                newChoice.FiltersRow = row;
                newChoice.EndEdit();
                EmailData.FilterMatchChoices.Rows.Add(newChoice);
                System.Data.DataRow[] childRows = emailAccount.GetChildRows("EmailAccounts_Filter");
                int countOfChildRows = childRows.Length;
            }
        }
        /// <summary>
        /// Fills EmailData from the accounts file, or creates an empty dataset when the file is
        /// absent, then loads the queue document if its file exists. Each part has its own try, so
        /// a bad accounts file does not stop the queue from loading.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void LoadData()
        {
            try
            {
                if (File.Exists(EmailAccountsDataFile))
                {
                    // An existing dataset is reused, so ReadXml adds the file's rows to those
                    // already present.
                    if (EmailData == null)
                        EmailData = new com.torratia.emaillibrary.Persist();
                    // Constraints are off while only the EmailAccounts table is read. Turning them
                    // back on checks the whole dataset; a violation there throws, is logged below,
                    // and the decryption step is skipped.
                    EmailData.EnforceConstraints = false;
                    EmailData.EmailAccounts.ReadXml(EmailAccountsDataFile);
                    EmailData.EnforceConstraints = true;
                    DecryptAccountPasswords();
                }
                else
                    EmailData = new com.torratia.emaillibrary.Persist();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
            try
            {
                if (File.Exists(QueueListStorageFile))
                    QueueListStorageXMLDocument.Load(QueueListStorageFile);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
            }
        }
    }

    /// <summary>
    /// Explicit values fix the integer each status maps to when cast.
    /// </summary>
    public enum NodeStatusType
    {
        Success = 0,
        Failed = 1,
        Pending = 2,
        Clear = 3,
        Canceled = 4
    }
}
