/*
 * Starts a single-instance Windows Forms program that checks a licence, handles pending and
 * missing plug-ins, loads settings and the saved account data, and then runs the Monitor form
 * until it closes. Account data lives in one Persist data set held in the static EmailData, which
 * LoadData fills from an XML file in the per-user application data folder and SaveData writes
 * back. Passwords are decrypted in memory after loading and encrypted only around each write.
 * Startup order matters: licence, plug-in restart actions, plug-in count check and optional
 * install, settings, data, filter and action values, attachment types, and only then the Monitor.
 * A second class hooks into the installer so that, when asked, the program is launched once
 * installation commits.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Diagnostics;
using System.Threading;
using com.torratia.emaillistener;
using com.torratia.logginghandler;
using System.Data;
using com.torratia.eftp.server.windows;
using com.torratia.common.controls;

public class DoNotObfuscate : System.Attribute
{
}

namespace EmailPrinterApp
{
    static class Program
    {
        /// <summary>
        /// Built from the roaming application data folder, then TorraTia.com, then the product
        /// name. Static initialisers run in textual order, so this value is set before the data
        /// file paths below are combined from it.
        /// </summary>
        private static string _dataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TorraTia.com\\" + Application.ProductName;

        private static string __enc = "ENCRYPTION_KEY_PLACEHOLDER";

        public static string DataFolder
        {
            get
            {
                return _dataFolder;
            }
        }

        public static string ApplicationGUID = "CDB016B3-9A63-460b-BBBC-CD52CAC0FDB6";

        /// <summary>
        /// What the licence check at start found: FullAccess with a valid licence, Evaluation
        /// while the evaluation runs. The Monitor hands it to the listener for the plug-ins.
        /// </summary>
        internal static com.torratia.emaillistener.Licensing.LicenseStateEnum LicenseState = com.torratia.emaillistener.Licensing.LicenseStateEnum.NoAccess;

        /// <summary>
        /// The installed licence's key for the About box; empty while the program runs as the
        /// evaluation.
        /// </summary>
        public static string LicenseKey
        {
            get
            {
                return _license != null ? _license.AuthenticationKey : "";
            }
        }

        private static string EmailsReadDataFile = Path.Combine(_dataFolder, "EmailsRead.dat");

        /// <summary>
        /// Holds the whole Persist data set as XML. SaveData writes it and LoadData reads it back,
        /// with account passwords stored encrypted.
        /// </summary>
        private static string EmailAccountsDataFile = Path.Combine(_dataFolder, "Accounts.dat");

    

    
        /// <summary>
        /// The same path is handed to the licence provider and then loaded in Main, so both refer
        /// to one file per product name.
        /// </summary>
        private static string _licenseFile = Licensing.LicenseFile(Application.ProductName);
        /// <summary>
        /// Shared in-memory accounts, filters, match choices and actions. It stays null until
        /// LoadData runs, so DeleteFilterAction and SaveData must only be called after startup has
        /// loaded the data.
        /// </summary>
        public static com.torratia.emaillibrary.Persist EmailData;

        /// <summary>
        /// Null until Main loads a licence. It is replaced by whatever the install form returns,
        /// which is what LicenseKey later reads.
        /// </summary>
        private static TorraTia.Licensing.AuthenticatedLicense _license;


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // The mutex is created owned and named after the product. createdNew is false when
                // another instance already holds the name; Main then skips everything and returns
                // without showing a window. The using block keeps the mutex alive for the whole
                // run.
                bool createdNew = true;
                using (Mutex mutex = new Mutex(true, Application.ProductName, out createdNew))
                {
                    if (createdNew)
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);

                        // The licence is loaded with the program's own parameters. Without a valid
                        // one the program runs as the evaluation, and stops when the user exits or
                        // the evaluation has expired.
                        TorraTia.Licensing.AuthenticatedLicenseProvider licensing = new TorraTia.Licensing.AuthenticatedLicenseProvider(Licensing.LICENSE_PARAMETERS, _licenseFile);
                        _license = licensing.LoadLicenseFile(_licenseFile);
                        // FullAccess is assumed first and only lowered to Evaluation when the user
                        // chooses to continue without a licence. Every other path without an
                        // authenticated licence returns from Main before the Monitor starts.
                        LicenseState = com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess;
                        if (_license == null || licensing.AuthenticationStatus != TorraTia.Licensing.AuthenticationStatus.Authenticated)
                        {
                            TorraTia.Licensing.EvaluationDialog evaluation = new TorraTia.Licensing.EvaluationDialog(Application.ProductName, Application.ProductName);
                            evaluation.TrialDays = Licensing.TrialDays;
                            TorraTia.Licensing.EvaluationDialogResult choice = evaluation.ShowDialog();
                            // An install counts only if the provider reports Authenticated
                            // afterwards. Any other outcome returns, so the program never runs
                            // with a failed install.
                            if (choice == TorraTia.Licensing.EvaluationDialogResult.InstallLicense)
                            {
                                TorraTia.Licensing.AuthenticatedLicenseInstallForm install = new TorraTia.Licensing.AuthenticatedLicenseInstallForm();
                                install.LicenseProvider = licensing;
                                // The licence returned by the form replaces the one that failed to
                                // load, so LicenseKey shows the newly installed key.
                                _license = install.ShowDialog(Application.ProductName, _licenseFile, _license);
                                if (licensing.AuthenticationStatus != TorraTia.Licensing.AuthenticationStatus.Authenticated)
                                {
                                    return;
                                }
                            }
                            else if (choice != TorraTia.Licensing.EvaluationDialogResult.Continue)
                            {
                                return;
                            }
                            else
                            {
                                LicenseState = com.torratia.emaillistener.Licensing.LicenseStateEnum.Evaluation;
                            }
                        }

                        string errorMessage = "";
                        // Pending plug-in work must run before anything below counts or loads
                        // plug-ins. A true return with an empty errorMessage means the uninstall
                        // finished. Non-empty text lists the files that could not be copied.
                        bool plugInsRemoved = PlugInHelper.PerformRestartActions(Application.ProductName, out errorMessage);
  
                        // Messages appear only on a true return. A false return shows nothing,
                        // whatever errorMessage holds.
                        if (plugInsRemoved) 
                        {
                          if (errorMessage.Length > 0)
                          {
                            MessageBox.Show("Unable to copy pending plug-in files:" + "\r" + errorMessage, "Plug-in copy failed", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                          }
                          else
                          {
                            MessageBox.Show("Plug-in(s) successfully uninstalled.", "Uninstall Plug-in", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                          }
                        }

                        string corePlugInPackage = Path.Combine(com.torratia.emaillistener.ExtensionHandlerBase.PlugInFolderPath, "EFTP_Server_CoreExtensions.eftp");

                        bool restartForPlugInsNeeded;

                        // Only a count of exactly 0 leads to a prompt, and a count of -1 skips the
                        // whole block. With no plug-ins and the core package present, the user is
                        // offered the install; with the package missing, only a notice is shown.
                        if (PlugInHelper.NumberOfPlugs > -1)
                        {
                          if (PlugInHelper.NumberOfPlugs == 0 && File.Exists(corePlugInPackage))
                          {
                            if (MessageBox.Show("There are no plug-ins installed.\r\rWould you like to install the core plug-ins?", "No Plug-ins installed", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                              // Holds the core install's restart answer. The optional File
                              // Transfer install can only switch it to true, so a single restart
                              // message covers both packages.
                              restartForPlugInsNeeded = false;
                              errorMessage = "";
                              if (!PlugInHelper.InstallPlugin(corePlugInPackage, Application.ProductName, out restartForPlugInsNeeded, out errorMessage))
                              {
                                Logger.Write(errorMessage, com.torratia.logginghandler.Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
                                MessageBox.Show("Unable to intall all the plug-ins, please see exception log");
                              }
                              else
                              {
                                // The File Transfer package is offered only after the core install
                                // succeeded, and only if its file exists in the plug-in folder.
                                string fileTransferPlugInPackage = Path.Combine(com.torratia.emaillistener.ExtensionHandlerBase.PlugInFolderPath, "EFTP_Server_FileTransferExtensions.eftp");
                                if (File.Exists(fileTransferPlugInPackage))
                                {
                                  if (MessageBox.Show("Would you like to install the File Transfer plug-ins?", "File Transfer Plug-in", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                  {
                                    bool restartNeeded = false;
                                    if (!PlugInHelper.InstallPlugin(fileTransferPlugInPackage, Application.ProductName, out restartNeeded, out errorMessage))
                                    {
                                      Logger.Write(errorMessage, com.torratia.logginghandler.Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
                                      MessageBox.Show("Unable to intall the File Transfer plugin, please see exception log");
                                    }
                                    else
                                    {
                                      if (restartNeeded)
                                      {
                                        restartForPlugInsNeeded = true;
                                      }
                                    }
                                  }
                                }

                                // After successful installs, either a restart request or a success
                                // message is shown. The program still goes on to start the Monitor
                                // in both cases.
                                if (restartForPlugInsNeeded)
                                {
                                  MessageBox.Show("Please re-start the application to complete installation.", "Application restart required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                  MessageBox.Show("Plug-ins has been installed successfully", "Plug-in Installation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                              }


                            }
                          }
                          else if (PlugInHelper.NumberOfPlugs == 0)
                          {
                            MessageBox.Show("There are no plug-ins installed.\rPlease install the core plug-ins.", "No Plug-ins Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                          }
                        }

                        // Settings come first, then the accounts file, then the filter and action
                        // value lists, then the attachment types. All of it is ready before the
                        // Monitor form is created.
                        LoadSettings();
                        LoadData();
                        com.torratia.emaillibrary.FilterValues.Initialize();
                        com.torratia.emaillibrary.ActionValues.Initialize();
                        LoadSupportedAttachmentContentTypes();
                        com.torratia.eftp.server.windows.Monitor monitor = new com.torratia.eftp.server.windows.Monitor();
                        monitor.StartPosition = FormStartPosition.CenterScreen;
                        // Blocks on the message loop until the Monitor form closes.
                        Application.Run(monitor);
                        // Ends the process whatever threads the listener left running.
                        Environment.Exit(0);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The inner try keeps a failure while showing or logging the error from escaping
                // Main. Application.Exit is called on both paths.
                try
                {
                    MessageBox.Show(String.Format("{0} has had a critical exception, the error has been logged.", Application.ProductName));
                    Logger.Write(ex.ToString(), com.torratia.logginghandler.Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Critical);
                    Application.Exit();
                }
                catch (System.Exception)
                {
                    Application.Exit();
                }

            }
          
        }//end main

        /// <summary>
        /// Passes the changed property's name to LoadSettings. There, only LastUsedEmailAccount
        /// gets special handling.
        /// </summary>
        private static void Default_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            LoadSettings(e.PropertyName);
        }

  

        private static void UpdateApplication()
        {
        }

       


        /// <summary>
        /// Reloads every setting. Errors are logged rather than thrown, so startup continues with
        /// whatever values are in memory.
        /// </summary>
        private static void LoadSettings()
        {
            try
            {
                LoadSettings("");
            }
            catch(Exception ex)
            {
              Logger.Write(ex.ToString(), com.torratia.logginghandler.Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        private static void LoadSettings(string propertyName)
        {
            try
            {
                if (com.torratia.eftp.server.Properties.Settings.Default != null)
                {
                    // An empty name reloads all settings from storage. A non-empty name re-reads
                    // just that one setting.
                    if (propertyName.Length == 0)
                    {
                        com.torratia.eftp.server.Properties.Settings.Default.Reload();
                    }
                    else
                    {
                      // An unknown name makes the settings indexer throw, and that is logged
                      // below. The switch compares lowercased names, so any casing of
                      // LastUsedEmailAccount matches. For a stored value of 3, ToString gives "3"
                      // and int.Parse gives 3 back; a non-integer value throws FormatException,
                      // which is logged the same way.
                      object value = com.torratia.eftp.server.Properties.Settings.Default[propertyName];
                      switch (propertyName.ToLower())
                      {
                        case "lastusedemailaccount":
                        com.torratia.eftp.server.Properties.Settings.Default.LastUsedEmailAccount = int.Parse(value.ToString());
                        break;
                      }// end switch
                    } //end if else
                }
                
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), com.torratia.logginghandler.Categories.EXCEPTION_CATEGORY,0,0, System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Persists the user settings. A failure is logged and is not reported to the caller.
        /// </summary>
        public static void SaveSettings()
        {
            try
            {
                com.torratia.eftp.server.Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), com.torratia.logginghandler.Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Deletes every match-choice row that belongs to the given filter. The rows are first
        /// copied into an ArrayList, because Delete removes a newly added row from the live
        /// collection outright, which would break a foreach over that collection.
        /// </summary>
        internal static void DeleteFilterAction(int filterID)
        {
            System.Data.DataRowCollection rows = EmailData.ActionMatchChoices.Rows;
          
            foreach (com.torratia.emaillibrary.Persist.ActionMatchChoicesRow row in new System.Collections.ArrayList(rows))
            {
              if (row.FilterID == filterID)
              {
                row.Delete();
              }
            }
        }

        /// <summary>
        /// Save the settings files. Used many times to avoid possible data loss upon an improper exit of the application
        /// </summary>
        public static void SaveData(bool forced)
        {
            try
            {
              // Creating the folder first lets the very first save succeed on a machine where the
              // folder does not yet exist.
              if (!Directory.Exists(_dataFolder))
              {
                Directory.CreateDirectory(_dataFolder);
              }

              // Without forced, an unchanged data set skips the whole write, including the encrypt
              // and decrypt round.
              if (EmailData.HasChanges() || forced)
              {
                // Passwords are encrypted only for the write and then decrypted again, even if the
                // write throws. The file holds ciphertext and memory keeps plain text. Any code
                // that reads the rows between these two calls sees ciphertext.
                EncryptAccountPasswords();
                
                // The whole data set is written: accounts with their filters, match choices and
                // actions. Read-email data is not stored by this method.
                try
                {
                  EmailData.WriteXml(Program.EmailAccountsDataFile);
                }
                finally
                {
                  DecryptAccountPasswords();
                }
              }
            }
            catch (Exception ex)
            {
              throw ex;
            }
        }

        /// <summary>
        /// Save the settings files. Used many times to avoid possible data loss upon an improper exit of the application
        /// </summary>
        public static void SaveData()
        {
          // Writes only when the data set reports changes.
          SaveData(false);
        }

        /// <summary>
        /// Appends sixteen MIME types to the shared FilterValues list. Main calls it once, after
        /// FilterValues.Initialize.
        /// </summary>
        private static void LoadSupportedAttachmentContentTypes()
        {
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("application/octet-stream");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("application/pdf");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("application/rtf");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("application/zip");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("image/gif");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("image/jpeg");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("image/tiff");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("image/pjpeg");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("image/bmp");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("video/mpeg");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("video/quicktime");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("video/x-msvideo");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("audio/x-wav");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("audio/mpeg");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("application/vnd.ms-powerpoint");
            com.torratia.emaillibrary.FilterValues.SupportedAttachmentContentTypeList.Add("video/x-ms-wmv");
        }

        /// <summary>
        /// Encrypts each account's incoming password in place, and its outgoing password only when
        /// it is non-empty, so an empty outgoing password stays empty in the file. An exception on
        /// one row is swallowed and the loop goes on to the next row.
        /// </summary>
        private static void EncryptAccountPasswords()
        {
            foreach (com.torratia.emaillibrary.Persist.EmailAccountsRow row in EmailData.EmailAccounts)
            {
                try
                {
                    row.BeginEdit();
                    row.EmailPassword = com.torratia.emaillistener.Common.Encrypt(row.EmailPassword);

                    if (row.EmailServerOutgoingPassword.Length > 0)
                    {
                      row.EmailServerOutgoingPassword = com.torratia.emaillistener.Common.Encrypt(row.EmailServerOutgoingPassword);
                    }

                    row.EndEdit();

                }
                catch { }
            }
        }

        /// <summary>
        /// Reverses EncryptAccountPasswords field for field, using the same rule that an empty
        /// outgoing password is left alone. It runs after every write and once after loading the
        /// file.
        /// </summary>
        private static void DecryptAccountPasswords()
        {
            foreach (com.torratia.emaillibrary.Persist.EmailAccountsRow row in EmailData.EmailAccounts)
            {
                try
                {
                    row.BeginEdit();
                    row.EmailPassword = com.torratia.emaillistener.Common.Decrypt(row.EmailPassword);

                    if (row.EmailServerOutgoingPassword.Length > 0)
                    {
                      row.EmailServerOutgoingPassword = com.torratia.emaillistener.Common.Decrypt(row.EmailServerOutgoingPassword);
                    }

                    row.EndEdit();
                }
                catch { }
            }
        }


        /// <summary>
        /// With no accounts file, EmailData is replaced by an empty data set. Otherwise the file is
        /// read into the existing data set, or into a new one when none exists yet.
        /// </summary>
        public static void LoadData()
        {
            try
            {

                //only load accounts if the file exists
                if (File.Exists(EmailAccountsDataFile))
                {
                    if (EmailData == null)
                    {
                        EmailData = new com.torratia.emaillibrary.Persist();
                    }

                    // Constraints are off while reading, so rows can arrive from the XML in any
                    // order, for example a filter before its account. Turning them back on checks
                    // the whole set at once and throws if a key or relation is broken.
                    EmailData.EnforceConstraints = false;
                    if (File.Exists(EmailAccountsDataFile))
                    {
                        EmailData.ReadXml(EmailAccountsDataFile);
                    }
                    
                    EmailData.EnforceConstraints = true;

                    // The file holds ciphertext, so passwords are decrypted once here and stay
                    // plain in memory until the next save encrypts them briefly.
                    DecryptAccountPasswords();
                }
                else
                {
                  EmailData = new com.torratia.emaillibrary.Persist();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

         
        


    }//end class
}

namespace com.torratia.eftp.server
{
  /// <summary>
  /// Installer class to add application to Add/Remove programs uninstaller
  /// </summary>
  [System.ComponentModel.RunInstaller(true)]
  public class InstallerClass : System.Configuration.Install.Installer
  {
    #region Windows code
    //** Required designer variable. */
    private System.ComponentModel.IContainer components = null;

    ///<summary>
    ///Clean up any resources being used.
    ///</summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container only on an explicit Dispose, not from finalisation, and
      // then lets the base installer clean up.
      if (disposing && (components != null))
      {
        components.Dispose();

      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code *** Required Method ***

    ///<summary>
    ///Required method for Designer support - do not modify
    ///the contents of this method with the code editor.
    ///</summary>
    private void InitializeComponent()
    {
      this.Committed += new System.Configuration.Install.InstallEventHandler(this.InstallerClass_Committed);
      this.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.InstallerClass_AfterInstall);
      }
    #endregion

#endregion Windows Code

    #region Required Constructors

    public InstallerClass()
    {
      // Wires the Committed and AfterInstall handlers. Without this call, the post-install launch
      // never runs.
      InitializeComponent();
    }
    #endregion

#region Events
  /// <summary>
  /// Event to start the application post install
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param> 
    private void InstallerClass_Committed(object sender, System.Configuration.Install.InstallEventArgs e)
    {
      // Runs only when the install context carries a "start" parameter that reads as true. It
      // launches the assembly path supplied by the same context, and any failure to start becomes
      // an InstallException reported to the installer.
      if (Context.IsParameterTrue("start"))
      {
        try
        {
          System.Diagnostics.Process.Start(Context.Parameters["assemblypath"]);
        }
        catch (Exception)
        {
          throw new System.Configuration.Install.InstallException("Unable to Start Application");
        }
      }
    }

    private void InstallerClass_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
    {

    }
#endregion Events
  }//end class
}
