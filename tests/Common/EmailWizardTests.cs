using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.torratia.common.controls;
using com.torratia.emaillibrary;
using Xunit;

namespace com.torratia.tests.common
{
    /// <summary>
    /// The account wizard, driven through its buttons against the local mail server.
    /// </summary>
    public class EmailWizardTests
    {
        [Fact]
        public void WizardTestsTheAccountAndReturnsItsSettings()
        {
            // The wizard loads the e-mail plug-ins installed for the running program. The test
            // host has no entry assembly, so Application.ProductName names the calling assembly:
            // inside the wizard that is 001.
            string product = typeof(EmailWizard).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
            CommonTestHelper.EmptyMailbox();
            CommonTestHelper.InstallCorePackage(product);
            // The wizard's workers report back on the UI thread, as in the programs.
            SynchronizationContext testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                EmailWizard wizard = new EmailWizard(ApplicationTypeEnum.Server);
                wizard.EmailSettings.EmailAddress = CommonTestHelper.ADDRESS;
                wizard.EmailSettings.UserID = CommonTestHelper.MAILBOX;
                wizard.EmailSettings.Password = CommonTestHelper.MAILBOX + "1";
                wizard.Show();
                Button next = (Button)wizard.Controls.Find("btnSave", true)[0];
                Button useSettings = (Button)wizard.Controls.Find("btnUseSettings", true)[0];
                Label error = (Label)wizard.Controls.Find("lblConfigError", true)[0];
                Assert.True(CommonTestHelper.PumpUntil(() => next.Enabled, TimeSpan.FromSeconds(60)), "plug-ins not loaded");

                // Basic page, Next: the provider's settings are looked up (localhost is a known one).
                next.PerformClick();
                Assert.True(CommonTestHelper.PumpUntil(() => useSettings.Visible, TimeSpan.FromSeconds(60)), "not found: " + error.Text);
                useSettings.PerformClick();

                // Manual page with the settings found, Next runs the tests: network, account, send and receive.
                next.PerformClick();
                Assert.True(CommonTestHelper.PumpUntil(() => next.Enabled && next.Text != "Next", TimeSpan.FromSeconds(120)), "still testing: " + error.Text);
                Assert.True(next.Text == "Finish", error.Text);
                next.PerformClick();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                wizard.Close();

                Assert.Equal(CommonTestHelper.ADDRESS, wizard.EmailSettings.EmailAddress);
                Assert.Equal(CommonTestHelper.ADDRESS, wizard.EmailSettings.Name);
                Assert.Equal("POP", wizard.EmailSettings.EmailServerType.ServerID);
                Assert.Equal("localhost", wizard.EmailSettings.ServerIncomingAddress);
                Assert.Equal(110, wizard.EmailSettings.ServerIncomingPort);
                Assert.Equal(25, wizard.EmailSettings.ServerOutgoingPort);
                Assert.False(wizard.EmailSettings.UseSSL);
                Assert.Equal("", wizard.EmailSettings.OutgoingUserID);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(testContext);
                CommonTestHelper.UninstallPackages(product);
            }
        }

        [Fact]
        public void EditedAccountWithWrongPasswordIsOfferedRetryAndCanBeDeleted()
        {
            string product = typeof(EmailWizard).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
            CommonTestHelper.InstallCorePackage(product);
            SynchronizationContext testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                // An account being edited opens on the Manual page.
                EmailWizard wizard = new EmailWizard(ApplicationTypeEnum.Client);
                wizard.EmailAccountID = 7;
                wizard.AllowAdvancedSettings = true;
                wizard.EmailSettings.Name = "Office";
                wizard.EmailSettings.EmailAddress = CommonTestHelper.ADDRESS;
                wizard.EmailSettings.UserID = CommonTestHelper.MAILBOX;
                wizard.EmailSettings.Password = "wrong";
                wizard.EmailSettings.EmailServerType = new ServerType("POP", "POP3");
                wizard.EmailSettings.ServerIncomingAddress = "127.0.0.1";
                wizard.EmailSettings.ServerIncomingPort = 110;
                wizard.EmailSettings.ServerOutgoingAddress = "127.0.0.1";
                wizard.EmailSettings.ServerOutgoingPort = 25;
                wizard.Show();
                Button next = (Button)wizard.Controls.Find("btnSave", true)[0];
                Label error = (Label)wizard.Controls.Find("lblConfigError", true)[0];
                Assert.True(CommonTestHelper.PumpUntil(() => next.Enabled, TimeSpan.FromSeconds(60)), "plug-ins not loaded");
                Assert.Equal("Manual", ((TabControl)wizard.Controls.Find("tbcWizard", true)[0]).SelectedTab.Text);

                next.PerformClick();
                Assert.True(CommonTestHelper.PumpUntil(() => next.Enabled && next.Text != "Next", TimeSpan.FromSeconds(120)), "still testing");
                Assert.Equal("Retry", next.Text);
                Assert.NotEqual("", error.Text);

                // Delete is what the programs read from DialogResult.No.
                ((Button)wizard.Controls.Find("btnDelete", true)[0]).PerformClick();
                Assert.Equal(DialogResult.No, wizard.DialogResult);
                wizard.Close();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(testContext);
                CommonTestHelper.UninstallPackages(product);
            }
        }
    }
}
