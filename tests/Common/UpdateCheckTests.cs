using System;
using System.IO;
using System.Windows.Forms;
using com.torratia.applicationdownloader;
using com.torratia.appupdaterclient;
using com.torratia.appupdaterclient.com.torratia.updateservice;
using com.torratia.common.Properties;
using Xunit;

namespace com.torratia.tests.common
{
    /// <summary>
    /// The programs' update check against the update service stand-in and its local update list.
    /// </summary>
    public class UpdateCheckTests
    {
        private const string APPLICATION_GUID = "CDB016B3-9A63-460b-BBBC-CD52CAC0FDB6";

        private static NewVersionAvailableCompletedEventArgs Check(string updateList, string version)
        {
            Settings.Default.UpdateServiceUrl = updateList;
            NewVersionAvailableCompletedEventArgs answer = null;
            UpdateCheckerClient updateCheckerClient = new UpdateCheckerClient();
            updateCheckerClient.NewVersionAvailableEvent += delegate(object sender, NewVersionAvailableCompletedEventArgs e)
            {
                answer = e;
            };
            updateCheckerClient.NewVersionAvailableAsync(APPLICATION_GUID, version);
            // The answer comes back on the caller's context (a form's UI thread): keep it pumping.
            Assert.True(CommonTestHelper.PumpUntil(() => answer != null, TimeSpan.FromSeconds(30)));
            Assert.Null(answer.Error);
            return answer;
        }

        [Fact]
        public void NewerVersionInTheListIsFoundAndDownloadedOlderOnesAreNot()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string msi = Path.Combine(folder, "published.msi");
                File.WriteAllText(msi, "new version");
                string updateList = Path.Combine(folder, "UpdateList.xml");
                File.WriteAllText(updateList, "<Updates>" +
                    "<Application ID=\"{" + APPLICATION_GUID + "}\" Version=\"1.2.0.0\" UpdatePath=\"" + new Uri(msi).AbsoluteUri + "\" />" +
                    "<Application ID=\"{" + APPLICATION_GUID + "}\" Version=\"1.10.0.0\" UpdatePath=\"" + new Uri(msi).AbsoluteUri + "\" />" +
                    "<Application ID=\"{00000000-0000-0000-0000-000000000000}\" Version=\"9.0.0.0\" UpdatePath=\"file:///other.msi\" />" +
                    "</Updates>");

                NewVersionAvailableCompletedEventArgs newer = Check(updateList, "1.9.0.0");
                Assert.True(newer.Result);
                Assert.Equal("1.10.0.0", newer.newVersion);

                // OK in the updates window downloads the update path (as the monitor's GetUpdate does).
                string downloaded = Path.Combine(folder, "update.msi");
                Downloader downloader = new Downloader();
                downloader.ProductName = "EFTP Common Test";
                downloader.StartDownload(newer.updatePath, downloaded);
                Assert.Equal(DialogResult.OK, downloader.ShowDialog());
                Assert.Equal("new version", File.ReadAllText(downloaded));

                NewVersionAvailableCompletedEventArgs none = Check(updateList, "1.10.0.0");
                Assert.False(none.Result);
                Assert.Equal("", none.updatePath);
            }
            finally
            {
                Settings.Default.UpdateServiceUrl = "UpdateList.xml";
                Directory.Delete(folder, true);
            }
        }
    }
}
