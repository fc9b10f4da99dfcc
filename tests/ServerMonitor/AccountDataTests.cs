using System;
using System.IO;
using System.Linq;
using com.torratia.emaillibrary;
using EmailPrinterApp;
using Xunit;

namespace com.torratia.tests.servermonitor
{
    /// <summary>
    /// Program.SaveData / LoadData: what the monitor keeps across a restart.
    /// </summary>
    public class AccountDataTests
    {
        [Fact]
        public void AccountsRulesMatchesAndActionsSurviveARestart()
        {
            string folder = MonitorTestHelper.UseNewDataFolder();
            try
            {
                int accountID = MonitorTestHelper.AddAccount("Monitor");
                Persist.FiltersRow filter = Program.EmailData.Filters.NewFiltersRow();
                filter.FilterName = "Invoices";
                filter.EmailAccountID = accountID;
                filter.FilterMatchCondition = (int)FilterMatchConditionType.MatchAll;
                filter.Enabled = true;
                filter.SortOrder = 0;
                Program.EmailData.Filters.Rows.Add(filter);
                Persist.FilterMatchChoicesRow match = Program.EmailData.FilterMatchChoices.NewFilterMatchChoicesRow();
                match.FilterID = filter.ID;
                match.FilterObjectID = (int)FilterListEnum.Subject;
                match.FilterObjectOperatorID = (int)ComparisonEnum.Contains;
                match.Value = "invoice";
                Program.EmailData.FilterMatchChoices.Rows.Add(match);
                Persist.ActionMatchChoicesRow action = Program.EmailData.ActionMatchChoices.NewActionMatchChoicesRow();
                action.FilterID = filter.ID;
                action.FilterActionID = (int)ActionValues.ActionListEnum.Save;
                action.FilterActionTarget = "0";
                action.FilterActionValue = folder;
                Program.EmailData.ActionMatchChoices.Rows.Add(action);

                Program.SaveData(true);
                // Memory keeps the plain password; the file does not hold it.
                Assert.Equal(MonitorTestHelper.MAILBOX + "1", Program.EmailData.EmailAccounts.FindByID(accountID).EmailPassword);
                Assert.DoesNotContain(">" + MonitorTestHelper.MAILBOX + "1<", File.ReadAllText(Path.Combine(folder, "Accounts.dat")));

                Program.EmailData = null;
                Program.LoadData();

                Persist.EmailAccountsRow account = Program.EmailData.EmailAccounts.FindByID(accountID);
                Assert.Equal("Monitor", account.EmailAccountName);
                Assert.Equal(MonitorTestHelper.MAILBOX + "1", account.EmailPassword);
                Persist.FiltersRow loaded = Program.EmailData.Filters.Single();
                Assert.Equal("Invoices", loaded.FilterName);
                Assert.True(loaded.Enabled);
                Persist.FilterMatchChoicesRow loadedMatch = (Persist.FilterMatchChoicesRow)loaded.GetChildRows("Filters_FilterMatchChoices").Single();
                Assert.Equal("invoice", loadedMatch.Value);
                Persist.ActionMatchChoicesRow loadedAction = (Persist.ActionMatchChoicesRow)loaded.GetChildRows("Filters_ActionMatchChoices").Single();
                Assert.Equal((int)ActionValues.ActionListEnum.Save, loadedAction.FilterActionID);

                // A new account gets an ID after the loaded ones.
                Assert.True(MonitorTestHelper.AddAccount("Second") > accountID);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AFailedSaveLeavesThePasswordPlainInMemory()
        {
            string folder = MonitorTestHelper.UseNewDataFolder();
            try
            {
                int accountID = MonitorTestHelper.AddAccount("Monitor");
                // a folder stands where the accounts file goes, so writing it fails
                Directory.CreateDirectory(Path.Combine(folder, "Accounts.dat"));

                Assert.ThrowsAny<Exception>(() => Program.SaveData(true));
                Assert.Equal(MonitorTestHelper.MAILBOX + "1", Program.EmailData.EmailAccounts.FindByID(accountID).EmailPassword);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
