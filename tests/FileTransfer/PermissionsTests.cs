using System.IO;
using com.torratia.filetransfer;
using com.torratia.filetransfer.custom.data;
using Xunit;
using static com.torratia.emaillistener.Licensing;
using Right = com.torratia.filetransfer.Permissions.TransferPermissionType;

namespace com.torratia.tests.filetransfer
{
    /// <summary>
    /// Permissions.HavePermission: the address's own folders, the default "*" row for other
    /// addresses, and the licence-state rules on top.
    /// </summary>
    public class PermissionsTests
    {
        [Fact]
        public void RightsComeFromTheAddressOrTheDefaultRowAndTheLicenceState()
        {
            string root = Path.Combine(Path.GetTempPath(), "h006perm");
            PropertyData data = Permissions.FileTransferData;
            data.Clear();
            Permissions.LoadData();
            try
            {
                data.Clear();
                foreach (Right right in System.Enum.GetValues(typeof(Right)))
                    data.Permission.AddPermissionRow((int)right, right.ToString(), "File");
                PropertyData.EmailAddressRow client = data.EmailAddress.AddEmailAddressRow(1, "client@localhost");
                PropertyData.DirectoriesRow clientHome = data.Directories.AddDirectoriesRow(client, Path.Combine(root, "home"), true);
                foreach (Right right in System.Enum.GetValues(typeof(Right)))
                    data.EmailAddressPermissions.AddEmailAddressPermissionsRow(clientHome, data.Permission.FindByID((int)right));
                PropertyData.EmailAddressRow everyone = data.EmailAddress.AddEmailAddressRow(1, "*");
                PropertyData.DirectoriesRow defaultHome = data.Directories.AddDirectoriesRow(everyone, Path.Combine(root, "public"), true);
                data.EmailAddressPermissions.AddEmailAddressPermissionsRow(defaultHome, data.Permission.FindByID((int)Right.Dir_Retrieve));

                Assert.Equal(Path.Combine(root, "home"), Permissions.GetHomeDirectory("client@localhost"));
                Assert.Equal(Path.Combine(root, "public"), Permissions.GetHomeDirectory("stranger@localhost"));
                Assert.True(Permissions.HavePermission("FILE", Right.File_Delete, "client@localhost", Path.Combine(root, "home", "a", "b.txt"), LicenseStateEnum.FullAccess));
                // outside the home directory, also by a sibling sharing the prefix or by ".."
                Assert.False(Permissions.HavePermission("FILE", Right.File_Delete, "client@localhost", Path.Combine(root, "homework", "b.txt"), LicenseStateEnum.FullAccess));
                Assert.False(Permissions.HavePermission("FILE", Right.File_Retrieve, "client@localhost", Path.Combine(root, "home", "..", "public", "b.txt"), LicenseStateEnum.FullAccess));
                // the default row: listing only
                Assert.True(Permissions.HavePermission("DIR", Right.Dir_Retrieve, "stranger@localhost", Path.Combine(root, "public"), LicenseStateEnum.FullAccess));
                Assert.False(Permissions.HavePermission("FILE", Right.File_Delete, "stranger@localhost", Path.Combine(root, "public", "b.txt"), LicenseStateEnum.FullAccess));
                // licence: NoAccess refuses all; evaluation refuses directory create/rename/copy/delete only
                Assert.False(Permissions.HavePermission("FILE", Right.File_Retrieve, "client@localhost", Path.Combine(root, "home", "b.txt"), LicenseStateEnum.NoAccess));
                Assert.False(Permissions.HavePermission("DIR", Right.Dir_Create, "client@localhost", Path.Combine(root, "home", "new"), LicenseStateEnum.Evaluation));
                Assert.True(Permissions.HavePermission("DIR", Right.Dir_Post, "client@localhost", Path.Combine(root, "home", "new"), LicenseStateEnum.Evaluation));
                Assert.True(Permissions.HavePermission("FILE", Right.File_Copy, "client@localhost", Path.Combine(root, "home", "b.txt"), LicenseStateEnum.Evaluation));
            }
            finally
            {
                data.Clear();
                Permissions.LoadData();
            }
        }
    }
}
