using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.torratia.filetransfer;
using com.torratia.filetransfer.custom;
using Xunit;
using static com.torratia.emaillistener.Licensing;
using Right = com.torratia.filetransfer.Permissions.TransferPermissionType;

namespace com.torratia.tests.filetransfer
{
    /// <summary>
    /// The properties window: the server's user adds an address, gives it a home directory and
    /// rights, and OK saves them to the permissions file the plug-in reads.
    /// </summary>
    public class SettingsWindowTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void AnAddressGrantedInTheWindowGetsItsRights()
        {
            string savedSettings = File.Exists(Permissions.FileTransferSettings) ? File.ReadAllText(Permissions.FileTransferSettings) : null;
            string home = Path.Combine(Path.GetTempPath(), "h006window");
            try
            {
                using (FileTransferSettingsWindow window = new FileTransferSettingsWindow())
                {
                    window.SelectedEmailAccountID = 5;
                    window.Show();
                    Field<Button>(window, "btnAddAddress").PerformClick();
                    EmailAddressItem item = Field<FlowLayoutPanel>(window, "addressPanel").Controls.OfType<EmailAddressItem>().Last();
                    item.EmailAddress = "granted@localhost";
                    Field<TextBox>(window, "txtHomeDirectory").Text = home;
                    CheckedListBox rights = Field<CheckedListBox>(window, "lstPermissions");
                    rights.SetItemChecked(rights.Items.IndexOf(Right.File_Retrieve), true);
                    Application.DoEvents();
                    Field<Button>(window, "btnOK").PerformClick();
                    Assert.Equal(DialogResult.OK, window.DialogResult);
                }

                Permissions.LoadData();
                Assert.Equal(home, Permissions.GetHomeDirectory("granted@localhost"));
                Assert.True(Permissions.HavePermission("FILE", Right.File_Retrieve, "granted@localhost", Path.Combine(home, "a.txt"), LicenseStateEnum.FullAccess));
                Assert.False(Permissions.HavePermission("FILE", Right.File_Delete, "granted@localhost", Path.Combine(home, "a.txt"), LicenseStateEnum.FullAccess));
            }
            finally
            {
                if (savedSettings != null)
                    File.WriteAllText(Permissions.FileTransferSettings, savedSettings);
                else
                    File.Delete(Permissions.FileTransferSettings);
                Permissions.FileTransferData.Clear();
                Permissions.LoadData();
            }
        }
    }
}
