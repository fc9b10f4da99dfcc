using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using com.torratia.applicationdownloader;
using com.torratia.common.controls;
using com.torratia.common.controls.windows;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using Xunit;

namespace com.torratia.tests.common
{
    /// <summary>
    /// The shared windows as the programs open them (under Xvfb).
    /// </summary>
    public class SharedWindowsTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void WindowsOpenAndShowWhatTheyAreGiven()
        {
            AboutBox aboutBox = new AboutBox(typeof(EmailWizard).Assembly);
            aboutBox.LicenseKey = "ABCD-1234";
            aboutBox.Show();
            Assert.Equal("Version " + typeof(EmailWizard).Assembly.GetName().Version, Find<Label>(aboutBox, "lblVersion").Text);
            Assert.Equal("ABCD-1234", Find<TextBox>(aboutBox, "txtLicenseKey").Text);
            aboutBox.Close();

            DatePicker datePicker = new DatePicker();
            datePicker.SelectedDate = new DateTime(2021, 3, 4);
            datePicker.Show();
            Application.DoEvents();
            Assert.True(datePicker.Visible);
            Assert.Equal(new DateTime(2021, 3, 4), Find<MonthCalendar>(datePicker, "MonthCalendar1").SelectionStart);
            datePicker.Close();

            UpdatesAvailable updatesAvailable = new UpdatesAvailable();
            updatesAvailable.newPlugins = new List<PlugInAttribute> { new PlugInAttribute("JPEG Print Handler", "Prints JPEG attachments") { Version = "1.0.0.0", UpdatePath = "file:///jpeg.eftp" } };
            updatesAvailable.ApplicationUpdateAvailable = false;
            updatesAvailable.VersionDisplay = "There is no Application update available at this time.";
            updatesAvailable.Show();
            DataGridView grid = Find<DataGridView>(updatesAvailable, "dgvUpdatesAvailable");
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("JPEG Print Handler", grid.Rows[0].Cells["Target"].Value);
            Assert.False(updatesAvailable.ApplicationUpdateAvailable);
            Find<Button>(updatesAvailable, "btnOK").PerformClick();
            Assert.Equal(DialogResult.OK, updatesAvailable.DialogResult);
            updatesAvailable.Close();

            foreach (Form form in new Form[] { new EmailWizard(ApplicationTypeEnum.Client), new SupportRequest(), new ExitSurvey { ApplicationName = "EFTP Server" }, new Downloader() })
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
                form.Close();
            }

            // Combo boxes show the item text and are selected by value.
            ComboBox comboBox = new ComboBox();
            comboBox.Items.Add(new ComboBoxItem("Documents", Environment.SpecialFolder.Personal));
            comboBox.Items.Add(new ComboBoxItem("Home", "HOME"));
            ControlHelper.SelectComboBoxItem(comboBox, "HOME");
            Assert.Equal("Home", comboBox.SelectedItem.ToString());
            ControlHelper.SelectComboBoxItem<Environment.SpecialFolder>(comboBox, Environment.SpecialFolder.Personal);
            Assert.Equal(0, comboBox.SelectedIndex);
        }

        [Fact]
        public void SupportRequestArrivesInTheMailbox()
        {
            const string product = "EFTP Common Test";
            string subject = Guid.NewGuid().ToString("N");
            string logFile = Path.Combine(Path.GetTempPath(), subject + "Trace.log");
            File.WriteAllText(logFile, "trace");
            CommonTestHelper.InstallCorePackage(product);
            try
            {
                SupportRequest supportRequest = new SupportRequest();
                supportRequest.Show();
                supportRequest.Problem = "Printing stops after the first page.";
                supportRequest.FilesList = new string[] { logFile };
                Find<Button>(supportRequest, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, supportRequest.DialogResult);

                // As the programs send it: through the listener's outbox.
                TorraTiaMailMessage mail = new TorraTiaMailMessage(CommonTestHelper.ADDRESS, CommonTestHelper.ADDRESS);
                mail.Subject = product + " Support Request - " + subject;
                mail.SetHtmlBody("<HTML>" + supportRequest.Problem + "</HTML>");
                foreach (string file in supportRequest.FilesList)
                {
                    mail.AddFileAttachment(file);
                }
                supportRequest.Close();
                // a listener that knows the account (POP, this machine's server), as the programs start theirs
                ProcessEmail processEmail = new ProcessEmail();
                processEmail.PersistData = new Persist();
                processEmail.PersistData.EmailAccounts.AddEmailAccountsRow("Common", "127.0.0.1", CommonTestHelper.MAILBOX, CommonTestHelper.MAILBOX + "1",
                    "POP", 110, false, CommonTestHelper.ADDRESS, "127.0.0.1", 25, 0, false, "", "", "New", null, null);
                processEmail.Initialize(product);
                processEmail.SaveEmailToDisk(CommonTestHelper.ADDRESS, "127.0.0.1", 25, false, "", "", mail, out string response);
                Assert.Equal("", response);
                processEmail.SendSavedMessagesAsync(processEmail.LoadEmailsFromDisk());

                MimeKit.MimeMessage received = CommonTestHelper.WaitForMessage(subject);
                Assert.NotNull(received);
                Assert.Contains("Printing stops", received.HtmlBody);
                Assert.Contains(received.Attachments, attachment => ((MimeKit.MimePart)attachment).FileName == Path.GetFileName(logFile));
            }
            finally
            {
                CommonTestHelper.UninstallPackages(product);
                File.Delete(logFile);
            }
        }
    }
}
