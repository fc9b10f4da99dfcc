using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using TorraTia.LicenseServer;
using TorraTia.Licensing;
using Xunit;

namespace com.torratia.tests.licensing
{
    public class LicensingTests
    {
        static string Parameters(RSACryptoServiceProvider product, RSACryptoServiceProvider server, bool withPrivate = false)
        {
            return "<AuthenticatedLicenseParameters><EncryptedLicenseParameters><ProductName>Licensing Test</ProductName>"
                + product.ToXmlString(withPrivate) + "<KeyStrength>7</KeyStrength></EncryptedLicenseParameters>"
                + "<AuthenticationServerURL>http://licensing.example/authenticationService.asmx</AuthenticationServerURL>"
                + server.ToXmlString(false).Replace("RSAKeyValue", "ServerRSAKeyValue") + "</AuthenticatedLicenseParameters>";
        }

        static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "licensing-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void KeyFromOtherParametersOrGarbageIsRefused()
        {
            RSACryptoServiceProvider product = new RSACryptoServiceProvider(1024), other = new RSACryptoServiceProvider(1024), server = new RSACryptoServiceProvider(1024);
            EncryptedLicenseParameters otherParameters = new EncryptedLicenseParameters();
            otherParameters.ReadFromString(Parameters(other, server, true));
            string foreignKey = new EncryptedLicenseProvider().GenerateKey(otherParameters, "pro", 42);

            EncryptedLicenseProvider.SetParameters(Parameters(product, server));
            Assert.Equal("Licensing Test", EncryptedLicenseProvider.Parameters.ProductName);
            Assert.Null(new EncryptedLicenseProvider("Licensing Test").ValidateLicenseKey(foreignKey));
            Assert.Null(new EncryptedLicenseProvider("Licensing Test").ValidateLicenseKey("ABCDE-FGHJK-LMNPQ"));
            Assert.Throws<ArgumentException>(() => new AuthenticatedLicenseProvider(Parameters(product, server), TempFile("a.lic"))
                .InstallAuthenticatedLicense("Licensing Test", foreignKey, true, typeof(LicensingTests)));
            Assert.Throws<LicenseException>(() => new EncryptedLicenseProvider("Licensing Test", TempFile("b.lic")).AddLicenseKey(foreignKey));
        }

        [Fact]
        public void TamperedLicenceFileAndServerRefusalLeaveItUnauthenticated()
        {
            RSACryptoServiceProvider product = new RSACryptoServiceProvider(1024), server = new RSACryptoServiceProvider(1024);
            string file = TempFile("tampered.lic");
            AuthenticatedLicenseProvider provider = new AuthenticatedLicenseProvider(Parameters(product, server), file);
            File.WriteAllText(file, "<AuthenticatedLicense><ProductName>Licensing Test</ProductName><AuthenticationKey>23456-789AB-CDEFG</AuthenticationKey>"
                + "<ComputerID>" + provider.InstallationId + "</ComputerID><Signature>" + Convert.ToBase64String(new byte[128]) + "</Signature></AuthenticatedLicense>");
            AuthenticatedLicense license = provider.LoadLicenseFile(file);
            Assert.Equal(AuthenticatedLicenseStatus.Corrupt, license.Status);
            Assert.Equal(AuthenticationStatus.NotAuthenticated, provider.AuthenticationStatus);
            Assert.Null(provider.GetLicense(null, typeof(LicensingTests), null, false));

            File.WriteAllText(file, "not a licence");
            Assert.Null(provider.LoadLicenseFile(file));

            using (AuthenticationService service = new AuthenticationService("http://127.0.0.1:8731/authenticationService.asmx"))
            {
                service.Start();
                provider.SaveLicenseFile(file, license);
                provider.LoadLicenseFile(file);
                provider.ValidateLicense(false);
                Assert.Equal(1, service.Requests);
                Assert.Equal(AuthenticationStatus.NotAuthenticated, provider.AuthenticationStatus);
                Assert.NotEqual(StatusCode.Valid, provider.LicenseStates.RevocationStatus.Status);
            }
        }

        [Fact]
        public void EvaluationCountsItsDaysAndExpires()
        {
            string product = "Evaluation Test " + Guid.NewGuid().ToString("N");
            EvaluationMonitor monitor = new EvaluationMonitor(product, "secret") { TrialDays = 30 };
            Assert.False(monitor.Expired);
            Assert.Equal(0, monitor.DaysInUse);
            Assert.Equal(2, new EvaluationMonitor(product, "secret").UsageCount);
            Assert.True(new EvaluationMonitor(product, "secret") { TrialDays = 0 }.Expired);

            File.WriteAllText(monitor.RecordFile, File.ReadAllText(monitor.RecordFile).Replace("|3|", "|1|"));
            EvaluationMonitor tampered = new EvaluationMonitor(product, "secret") { TrialDays = 30 };
            Assert.True(tampered.Invalid);
            Assert.True(tampered.Expired);
        }

        static EvaluationDialogResult ShowAndClick(EvaluationDialog dialog, string first, string second)
        {
            dialog.Shown += (s, e) =>
            {
                foreach (string name in new[] { first, second })
                {
                    Button button = (Button)typeof(EvaluationDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    if (!dialog.IsDisposed && dialog.Visible)
                        button.PerformClick();
                }
            };
            return dialog.ShowDialog();
        }

        [Fact]
        public void EvaluationDialogContinuesOnlyWhileTheTrialLasts()
        {
            string product = "Dialog Test " + Guid.NewGuid().ToString("N");
            EvaluationDialog running = new EvaluationDialog(product, "secret") { TrialDays = 30 };
            Assert.Equal(EvaluationDialogResult.Continue, ShowAndClick(running, "continueButton", "exitButton"));

            EvaluationDialog expired = new EvaluationDialog(product, "secret") { TrialDays = 0 };
            Assert.Equal(EvaluationDialogResult.Exit, ShowAndClick(expired, "continueButton", "exitButton"));
        }
    }
}
