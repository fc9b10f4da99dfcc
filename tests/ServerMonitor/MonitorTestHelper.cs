using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using com.torratia.emaillibrary;
using EmailPrinterApp;

namespace com.torratia.tests.servermonitor
{
    /// <summary>
    /// What the server monitor tests share: the program's data file moved to a temporary
    /// folder, the filter and action values, and reflection on the windows' private members.
    /// </summary>
    internal static class MonitorTestHelper
    {
        public const string MAILBOX = "eftpmonitor";

        /// <summary>
        /// Points Program's data file at a new temporary folder and starts with empty data, as
        /// Program.Main does before the Monitor opens.
        /// </summary>
        public static string UseNewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "eftpmonitor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            SetStatic("_dataFolder", folder);
            SetStatic("EmailAccountsDataFile", Path.Combine(folder, "Accounts.dat"));
            Program.EmailData = null;
            Program.LoadData();
            FilterValues.Initialize();
            ActionValues.Initialize();
            return folder;
        }

        public static int AddAccount(string name)
        {
            Persist.EmailAccountsRow row = Program.EmailData.EmailAccounts.NewEmailAccountsRow();
            row.EmailAccountName = name;
            row.EmailAddress = MAILBOX + "@localhost";
            row.EmailServerType = "POP";
            row.EmailUserName = MAILBOX;
            row.EmailPassword = MAILBOX + "1";
            row.EmailIncomingServerAddress = "127.0.0.1";
            row.EmailIncomingServerPort = 110;
            row.EmailOutgoingServerAddress = "127.0.0.1";
            row.EmailOutgoingServerPort = 25;
            row.EmailServerUseSSL = false;
            row.EmailServerOutgoingUserName = "";
            row.EmailServerOutgoingPassword = "";
            row.EmailServerOutgoingUserSSL = false;
            row.EmailRetrievalNumberOfDaysBack = 0;
            row.EmailReadStatus = "New";
            Program.EmailData.EmailAccounts.Rows.Add(row);
            return row.ID;
        }

        private static void SetStatic(string name, object value)
        {
            typeof(Program).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Closes the message boxes the code under test opens, so a modal box does not stop the
        /// test. Returns the timer; dispose it when done.
        /// </summary>
        public static Timer DismissMessageBoxes()
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name.Contains("MessageBox"))
                    {
                        form.Close();
                        break;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
            }
        }
    }
}
