using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bootstrap;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using MimeKit;
using Xunit;
using static com.torratia.tests.listener.ListenerTestHelper;

namespace com.torratia.tests.listener
{
    /// <summary>
    /// The listener (005) against the mail server: plug-ins loaded, filters to actions, replies
    /// through the outbox, the service's configuration and the service itself.
    /// </summary>
    public class ListenerTests
    {
        private const string PRODUCT = "EFTP Listener Tests";

        [Fact]
        public void AMatchingMessageIsHandedToTheActionAndOthersAreLeftAlone()
        {
            string plugIns = InstallPlugIns(PRODUCT, true);
            string saveFolder = Path.Combine(Path.GetTempPath(), "h005save_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(saveFolder);
            try
            {
                EmptyMailbox();
                string id = Guid.NewGuid().ToString("N");
                Send("match-" + id, "note.txt", "hello " + id);
                Send("other-" + id);
                Assert.True(WaitFor(s => s.Count(x => x.EndsWith(id)) == 2, 30));
                int accountID;
                Persist data = AccountWithFilter("match-" + id, ComparisonEnum.Contains, ActionValues.ActionListEnum.Save, "text/plain", saveFolder, out accountID);

                ProcessEmail processEmail = new ProcessEmail();
                List<ActionValues.ActionListEnum> counted = new List<ActionValues.ActionListEnum>();
                List<EmailHandlingArgs> handled = new List<EmailHandlingArgs>();
                List<KeyValuePair<string, ExtensionReplyArgs>> replies = new List<KeyValuePair<string, ExtensionReplyArgs>>();
                List<EmailCheckingStatusType> status = new List<EmailCheckingStatusType>();
                processEmail.FilterActionNotification += (source, args) => counted.Add(args.ActionItemType);
                processEmail.HandlingEmailNotification += (source, args) => handled.Add(args);
                processEmail.ActionExtensionReply += (source, args) => replies.Add(new KeyValuePair<string, ExtensionReplyArgs>(source.GetType().Name, args));
                processEmail.CheckingEmailStatus += (source, args) => status.Add(args.EmailStatus);
                processEmail.Initialize(PRODUCT);
                Assert.True(processEmail.EmailPlugInInstalled());
                Assert.Contains("text/plain", FilterValues.SupportedPrintAttachmentContentTypeList);

                string error;
                Assert.True(processEmail.CheckEmail(ref data, accountID, false, false, out error), error);
                Assert.Equal("", error);

                Assert.Equal("hello " + id, File.ReadAllText(Path.Combine(saveFolder, "note.txt")));
                Assert.True(replies.Single(r => r.Key == "ListenerTestSave").Value.Success);
                Assert.Equal(new[] { ActionValues.ActionListEnum.FilterMatch, ActionValues.ActionListEnum.Save }, counted.ToArray());
                Assert.True(handled.Single(h => h.Message.Subject == "match-" + id).MatchFound);
                Assert.Equal("Listener test", handled.Single(h => h.Message.Subject == "match-" + id).Filters.Single().FilterName);
                Assert.False(handled.Single(h => h.Message.Subject == "other-" + id).MatchFound);
                Assert.Equal(new[] { EmailCheckingStatusType.Starting, EmailCheckingStatusType.NumberOfEmails }, status.Take(2).ToArray());
                Assert.Equal(handled.Count, status.Count(s => s == EmailCheckingStatusType.Working));
                Assert.Equal(EmailCheckingStatusType.Done, status.Last());
                // nothing deletes them: both stay on the server
                Assert.Equal(2, Subjects().Count(s => s.EndsWith(id)));
            }
            finally
            {
                Directory.Delete(plugIns, true);
                Directory.Delete(saveFolder, true);
            }
        }

        [Fact]
        public void ASavedReplyIsSentFromTheOutboxAndArrives()
        {
            string plugIns = InstallPlugIns(PRODUCT, true);
            try
            {
                EmptyMailbox();
                string id = Guid.NewGuid().ToString("N");
                Send("reply-" + id);
                Assert.True(WaitFor(s => s.Contains("reply-" + id), 30));
                int accountID;
                Persist data = AccountWithFilter("reply-" + id, ComparisonEnum.Equals, ActionValues.ActionListEnum.Reply, TEST_REPLY, "", out accountID);

                ProcessEmail processEmail = new ProcessEmail();
                processEmail.Initialize(PRODUCT);
                Assert.Contains(TEST_REPLY, FilterValues.LoadedReplyTemplateList);
                string error;
                Assert.True(processEmail.CheckEmail(ref data, accountID, false, false, out error), error);

                // the reply waits in the outbox; its timer sends it to the sender
                Assert.True(WaitFor(s => s.Contains("Reply-reply-" + id), 60));
                Assert.Empty(processEmail.LoadEmailsFromDisk());
            }
            finally
            {
                Directory.Delete(plugIns, true);
            }
        }

        [Fact]
        public void ASaveOfTheEmailMessageWritesItIntoTheRulesFolderAndPrintsNothing()
        {
            string plugIns = InstallCorePackage(PRODUCT);
            string saveFolder = Path.Combine(Path.GetTempPath(), "h13save_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(saveFolder);
            try
            {
                EmptyMailbox();
                string id = Guid.NewGuid().ToString("N");
                Send("save-" + id);
                Assert.True(WaitFor(s => s.Contains("save-" + id), 30));
                int accountID;
                // Save › Email Message (target 0) into the folder
                Persist data = AccountWithFilter("save-" + id, ComparisonEnum.Equals, ActionValues.ActionListEnum.Save, "0", saveFolder, out accountID);
                ProcessEmail processEmail = new ProcessEmail();
                List<ExtensionReplyArgs> replies = new List<ExtensionReplyArgs>();
                processEmail.ActionExtensionReply += (source, args) => replies.Add(args);
                processEmail.Initialize(PRODUCT);
                string error;
                Assert.True(processEmail.CheckEmail(ref data, accountID, false, false, out error), error);

                MimeMessage saved = MimeMessage.Load(Directory.GetFiles(saveFolder, "*.eml").Single());
                Assert.Equal("save-" + id, saved.Subject);
                Assert.Contains("listener test", saved.TextBody);
                // the text action (013) leaves a message without a printer alone
                Assert.Empty(replies);
            }
            finally
            {
                Directory.Delete(plugIns, true);
                Directory.Delete(saveFolder, true);
            }
        }

        [Fact]
        public void AMessageMarkedUnreadIsReadAgainByTheNextCheck()
        {
            string plugIns = InstallPlugIns(PRODUCT, false);
            try
            {
                EmptyMailbox();
                string id = Guid.NewGuid().ToString("N");
                Send("unread-" + id);
                Send("other-" + id);
                Assert.True(WaitFor(s => s.Count(x => x.EndsWith(id)) == 2, 30));
                int accountID;
                Persist data = AccountWithFilter("unread-" + id, ComparisonEnum.Equals, ActionValues.ActionListEnum.MarkMessageAsUnRead, "", "", out accountID);
                ProcessEmail processEmail = new ProcessEmail();
                List<EmailHandlingArgs> handled = new List<EmailHandlingArgs>();
                processEmail.HandlingEmailNotification += (source, args) => handled.Add(args);
                processEmail.Initialize(PRODUCT);
                string error;
                Assert.True(processEmail.CheckEmail(ref data, accountID, false, false, out error), error);
                Assert.True(processEmail.CheckEmail(ref data, accountID, false, false, out error), error);

                // read by both checks, and left unread each time; the other only by the first
                Assert.Equal(2, handled.Count(h => h.Message.Subject == "unread-" + id && !h.MessageRead));
                Assert.Single(handled, h => h.Message.Subject == "other-" + id);
            }
            finally
            {
                Directory.Delete(plugIns, true);
            }
        }

        [Fact]
        public void ASavedEmailIsSentThroughTheProviderOfTheAccountItWasSavedFor()
        {
            string plugIns = InstallCorePackage(PRODUCT);
            string outlookFolder = Path.Combine(Path.GetTempPath(), "h13outlook_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(outlookFolder, "Inbox"));
            string outlookBefore = Environment.GetEnvironmentVariable("OUTLOOK_STANDIN_FOLDER");
            Environment.SetEnvironmentVariable("OUTLOOK_STANDIN_FOLDER", outlookFolder);
            try
            {
                EmptyMailbox();
                string id = Guid.NewGuid().ToString("N");
                // the POP account, and an Outlook account the host checked last
                int accountID;
                Persist data = AccountWithFilter("none", ComparisonEnum.Equals, ActionValues.ActionListEnum.Delete, "", "", out accountID);
                Persist.EmailAccountsRow outlook = data.EmailAccounts.AddEmailAccountsRow("Outlook", "", "outlook@localhost", "", "OUTLOOK", 0, false,
                    "outlook@localhost", "", 0, 0, false, "", "", "New", null, null);
                ProcessEmail processEmail = new ProcessEmail();
                processEmail.Initialize(PRODUCT);
                string error;
                Assert.True(processEmail.CheckEmail(ref data, outlook.ID, false, false, out error), error);

                // as the server monitor files a support request for the POP account
                processEmail.SaveEmailToDisk(ADDRESS, "127.0.0.1", 25, false, "", "", new TorraTiaMailMessage(ADDRESS, ADDRESS, "support-" + id, "help", "<p>help</p>"), out error);
                Assert.Equal("", error);
                Assert.True(WaitFor(s => s.Contains("support-" + id), 60));
                // nothing was filed by Outlook
                Assert.Empty(Directory.GetFiles(outlookFolder, "*.eml", SearchOption.AllDirectories));
            }
            finally
            {
                Environment.SetEnvironmentVariable("OUTLOOK_STANDIN_FOLDER", outlookBefore);
                Directory.Delete(plugIns, true);
                Directory.Delete(outlookFolder, true);
            }
        }

        [Fact]
        public void AListenerStartedAsTheAccountWizardStartsItLeavesTheOutboxAlone()
        {
            string product = PRODUCT + " Wizard";
            string plugIns = InstallCorePackage(product);
            string outlookFolder = Path.Combine(Path.GetTempPath(), "h19outlook_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(outlookFolder);
            string outlookBefore = Environment.GetEnvironmentVariable("OUTLOOK_STANDIN_FOLDER");
            Environment.SetEnvironmentVariable("OUTLOOK_STANDIN_FOLDER", outlookFolder);
            try
            {
                // a support request waits in the outbox for the POP account
                ProcessEmail saving = new ProcessEmail();
                saving.Initialize(product);
                string error;
                saving.SaveEmailToDisk(ADDRESS, "127.0.0.1", 25, false, "", "", new TorraTiaMailMessage(ADDRESS, ADDRESS, "support", "help", null), out error);
                Assert.Equal("", error);

                // the wizard's own listener knows no account: the email stays for one that does
                new ProcessEmail().Initialize(product);
                System.Threading.Thread.Sleep(10000);
                Assert.Single(saving.LoadEmailsFromDisk());
                Assert.Empty(Directory.GetFiles(outlookFolder, "*.eml", SearchOption.AllDirectories));
            }
            finally
            {
                Environment.SetEnvironmentVariable("OUTLOOK_STANDIN_FOLDER", outlookBefore);
                Directory.Delete(plugIns, true);
                Directory.Delete(outlookFolder, true);
                Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorraTia.com", product), true);
            }
        }

        [Fact]
        public void CheckEmailReportsWhatStopsIt()
        {
            string plugIns = InstallPlugIns(PRODUCT, false);
            try
            {
                ProcessEmail processEmail = new ProcessEmail();
                List<string> processErrors = new List<string>();
                List<EmailCheckingStatusType> status = new List<EmailCheckingStatusType>();
                processEmail.ProcessExceptionException += (source, args) => processErrors.Add(args.Message);
                processEmail.CheckingEmailStatus += (source, args) => status.Add(args.EmailStatus);
                processEmail.Initialize(PRODUCT);
                int accountID;
                Persist data = AccountWithFilter("x", ComparisonEnum.Contains, ActionValues.ActionListEnum.Delete, "", "", out accountID);
                string error;

                // the server refuses the password
                data.EmailAccounts.FindByID(accountID).EmailPassword = "wrong";
                Assert.False(processEmail.CheckEmail(ref data, accountID, false, false, out error));
                Assert.NotEqual("", error);
                Assert.Equal(error, processErrors.Last());
                Assert.Equal(EmailCheckingStatusType.Done, status.Last());

                // no provider serves the account's server type
                ServerType serverType;
                data.EmailAccounts.FindByID(accountID).EmailServerType = "OTHER";
                Assert.False(processEmail.EmailPlugInInstalled(data, accountID, out serverType));
                Assert.Equal("OTHER", serverType.ServerID);
                Assert.False(processEmail.CheckEmail(ref data, accountID, false, false, out error));
                Assert.Equal(ListenerResources.NoEmailPlugin, error);

                // an account that does not exist
                Assert.False(processEmail.CheckEmail(ref data, accountID + 1, false, false, out error));
                Assert.NotEqual("", error);
            }
            finally
            {
                Directory.Delete(plugIns, true);
            }
        }

        [Fact]
        public void AnAccountIsSetUpFromTheKnownProvidersAndTested()
        {
            string plugIns = InstallPlugIns(PRODUCT, false);
            try
            {
                EmptyMailbox();
                ProcessEmail processEmail = new ProcessEmail();
                processEmail.Initialize(PRODUCT);

                TestNetworkEventArgs network = new TestNetworkEventArgs();
                processEmail.TestNetworkAsync(network);
                Assert.True(network.Passed);

                EmailSettingsEventArgs settings = new EmailSettingsEventArgs { EmailAddress = ADDRESS, Password = MAILBOX + "1" };
                processEmail.SearchEmailSettingsAsync(settings);
                Assert.True(settings.Found);
                Assert.Equal(MAILBOX, settings.UserID);
                Assert.Equal("POP", settings.EmailServerType.ServerID);
                Assert.Equal(110, settings.ServerIncomingPort);

                TestEmailEventArgs send = new TestEmailEventArgs { Emailsettings = settings };
                processEmail.SendTestEmailAsync(send);
                Assert.True(send.Passed, send.EmailServerErrorMessage);
                Assert.True(WaitFor(s => s.Count > 0, 30));
                TestEmailEventArgs receive = new TestEmailEventArgs { Emailsettings = settings };
                processEmail.ReceiveTestEmailAsync(receive);
                Assert.True(receive.Passed, receive.EmailServerErrorMessage);

                // an address of an unknown provider
                EmailSettingsEventArgs unknown = new EmailSettingsEventArgs { EmailAddress = "someone@example.invalid" };
                processEmail.SearchEmailSettingsAsync(unknown);
                Assert.False(unknown.Found);
            }
            finally
            {
                Directory.Delete(plugIns, true);
            }
        }

        [Fact]
        public void TheServiceReadsTheAccountsAndPasswordsTheMonitorSaved()
        {
            string file = Path.Combine(Path.GetTempPath(), "h005accounts_" + Guid.NewGuid().ToString("N") + ".dat");
            try
            {
                int accountID;
                Persist data = AccountWithFilter("invoice", ComparisonEnum.Contains, ActionValues.ActionListEnum.Delete, "", "", out accountID);
                Persist.EmailAccountsRow account = data.EmailAccounts.FindByID(accountID);
                account.EmailServerOutgoingPassword = "out <pässword> & more";
                // as the programs' SaveData writes it
                account.EmailPassword = Common.Encrypt(account.EmailPassword);
                account.EmailServerOutgoingPassword = Common.Encrypt(account.EmailServerOutgoingPassword);
                data.WriteXml(file);
                Assert.DoesNotContain(MAILBOX + "1", File.ReadAllText(file));

                Persist loaded = Bootstrapper.Load(file);
                Persist.EmailAccountsRow loadedAccount = loaded.EmailAccounts.FindByID(accountID);
                Assert.Equal(MAILBOX + "1", loadedAccount.EmailPassword);
                Assert.Equal("out <pässword> & more", loadedAccount.EmailServerOutgoingPassword);
                Assert.Equal("invoice", loaded.FilterMatchChoices.Single().Value);

                // what was never encrypted is no password
                Assert.ThrowsAny<Exception>(() => Common.Decrypt(MAILBOX + "1"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TheServiceProcessesAMessageSentToItsAccount()
        {
            string root = Path.Combine(Path.GetTempPath(), "h005service_" + Guid.NewGuid().ToString("N"));
            string plugIns = InstallPlugIns("EFTP Server", false);
            try
            {
                EmptyMailbox();
                string id = Guid.NewGuid().ToString("N");
                // what the monitor saved: forward messages starting with the id back to the mailbox
                StartService(root, "svc-" + id, 0);

                Send("svc-" + id);
                Assert.True(WaitFor(s => s.Contains("FW: svc-" + id), 120));
            }
            finally
            {
                StopService(root);
                Directory.Delete(plugIns, true);
            }
        }

        [Fact]
        public void TheServiceProcessesNoMailOnceTheEvaluationHasExpired()
        {
            string root = Path.Combine(Path.GetTempPath(), "h005service_" + Guid.NewGuid().ToString("N"));
            string plugIns = InstallPlugIns("EFTP Server", false);
            try
            {
                EmptyMailbox();
                string id = Guid.NewGuid().ToString("N");
                StartService(root, "svc-" + id, 31);

                Send("svc-" + id);
                Assert.False(WaitFor(s => s.Contains("FW: svc-" + id), 40));
                Assert.Contains("svc-" + id, Subjects());
                Assert.Single(Directory.GetFiles(Path.Combine(root, "eventlog"), "*", SearchOption.AllDirectories), f => File.ReadAllText(f).Contains("no email is processed"));
            }
            finally
            {
                StopService(root);
                Directory.Delete(plugIns, true);
            }
        }
    }
}
