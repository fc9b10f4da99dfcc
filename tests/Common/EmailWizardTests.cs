using System;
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
            // The wizard loads the e-mail plug-ins installed for the running program.
            string product = Application.ProductName;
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
                wizard.EmailSettings.EmailServerType = new ServerType("POP", "POP");
                wizard.EmailSettings.ServerIncomingAddress = "127.0.0.1";
                wizard.EmailSettings.ServerIncomingPort = 110;
                wizard.EmailSettings.ServerOutgoingAddress = "127.0.0.1";
                wizard.EmailSettings.ServerOutgoingPort = 25;
                wizard.Show();
                Button next = (Button)wizard.Controls.Find("btnSave", true)[0];
                Label error = (Label)wizard.Controls.Find("lblConfigError", true)[0];
                Assert.True(CommonTestHelper.PumpUntil(() => next.Enabled, TimeSpan.FromSeconds(60)), "plug-ins not loaded");

                // Manual set-up, then Next runs the tests: network, account, send and receive.
                ((Button)wizard.Controls.Find("btnTab2", true)[0]).PerformClick();
                next.PerformClick();
                Assert.True(CommonTestHelper.PumpUntil(() => next.Enabled && next.Text != "Next", TimeSpan.FromSeconds(120)), "still testing: " + next.Text + " " + next.Enabled + " " + error.Text);
                Assert.True(next.Text == "Finish", error.Text);
                next.PerformClick();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                wizard.Close();

                Assert.Equal(CommonTestHelper.ADDRESS, wizard.EmailSettings.EmailAddress);
                Assert.Equal(CommonTestHelper.ADDRESS, wizard.EmailSettings.Name);
                Assert.Equal("POP", wizard.EmailSettings.EmailServerType.ServerID);
                Assert.Equal("127.0.0.1", wizard.EmailSettings.ServerIncomingAddress);
                Assert.Equal(110, wizard.EmailSettings.ServerIncomingPort);
                Assert.Equal(25, wizard.EmailSettings.ServerOutgoingPort);
                Assert.False(wizard.EmailSettings.UseSSL);
                Assert.Equal("", wizard.EmailSettings.OutgoingUserID);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(testContext);
                PlugInHelper.UnInstallAllPlugins(product, out _, out _);
            }
        }
    }
}
