using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using com.torratia.common.controls;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using Xunit;

namespace com.torratia.tests.common
{
    /// <summary>
    /// Plug-in packages (.eftp) installed and uninstalled as the server monitor does it.
    /// </summary>
    public class PlugInHelperTests
    {
        private const string PRODUCT = "EFTP Common Test";

        private static string InstallRoot
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), PRODUCT); }
        }

        [Fact]
        public void PackageIsInstalledWhereTheListenerLoadsItAndUninstalledAgain()
        {
            string package = CommonTestHelper.CorePackage;
            int before = PlugInHelper.NumberOfPlugs;
            List<string> installerFiles = new List<string>();
            try
            {
                Assert.True(PlugInHelper.InstallPlugin(package, PRODUCT, out bool pendingRestart, out string errorMessage), errorMessage);
                Assert.False(pendingRestart);
                Assert.Equal(before + 1, PlugInHelper.NumberOfPlugs);

                // One install folder under CommonApplicationData\<product>, and a manifest for each
                // plug-in assembly in it.
                foreach (string installerFile in Directory.GetFiles(ExtensionHandlerBase.PlugInFolderPath, "*.installer.xml"))
                {
                    XmlDocument installer = new XmlDocument();
                    installer.Load(installerFile);
                    if (installer.DocumentElement["InstallFolder"].InnerText.StartsWith(InstallRoot))
                    {
                        installerFiles.Add(installerFile);
                        Assert.True(File.Exists(installer.DocumentElement["File"].InnerText));
                    }
                }
                Assert.NotEmpty(installerFiles);

                // The listener of the product finds the package's plug-ins (the mail provider too).
                ProcessEmail processEmail = new ProcessEmail();
                processEmail.Initialize(PRODUCT);
                List<string> installed = installerFiles.ConvertAll(file => Path.GetFileName(file).Replace(".installer.xml", ""));
                Assert.Contains("com.torratia.emailprovider", installed);
                Assert.All(installed, assembly => Assert.Contains(processEmail.ExtensionsLoaded, plugIn => plugIn.Assembly == assembly));

                // The Extensions window uninstalls one assembly at a time through its manifest.
                foreach (string installerFile in installerFiles)
                {
                    Assert.True(PlugInHelper.UnInstallPlugin(installerFile, PRODUCT, out pendingRestart, out errorMessage), errorMessage);
                    Assert.False(File.Exists(installerFile));
                }
                Assert.Empty(Directory.GetDirectories(InstallRoot));
                Assert.Equal(before, PlugInHelper.NumberOfPlugs);
                Assert.False(PlugInHelper.UnInstallPlugin(installerFiles[0], PRODUCT, out pendingRestart, out errorMessage));
            }
            finally
            {
                CommonTestHelper.UninstallPackages(PRODUCT);
            }
        }

        [Fact]
        public void RestartFinishesPendingRemovalsAndReportsNothingWhenNoneWait()
        {
            Assert.False(PlugInHelper.PerformRestartActions(PRODUCT, out string errorMessage));
            Assert.Equal("", errorMessage);

            // A removal that could not be done while the plug-in was loaded waits in an .instruct file.
            string leftOver = Path.Combine(InstallRoot, "0");
            Directory.CreateDirectory(leftOver);
            File.WriteAllText(Path.Combine(leftOver, "locked.dll"), "");
            string instruct = Path.Combine(ZipHelper.GetTempPath(PRODUCT), "locked.instruct");
            File.WriteAllText(instruct, leftOver + Environment.NewLine);

            Assert.True(PlugInHelper.PerformRestartActions(PRODUCT, out errorMessage));
            Assert.Equal("", errorMessage);
            Assert.False(Directory.Exists(leftOver));
            Assert.False(File.Exists(instruct));
        }
    }
}
