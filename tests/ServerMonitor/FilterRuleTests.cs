using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.torratia.common.controls;
using com.torratia.eftp.server.controls;
using com.torratia.eftp.server.windows;
using com.torratia.emaillibrary;
using EmailPrinterApp;
using Xunit;

namespace com.torratia.tests.servermonitor
{
    /// <summary>
    /// The rule editor (FilterRules with its match and action rows), driven through its
    /// controls and its OK button.
    /// </summary>
    public class FilterRuleTests
    {
        private static FilterRules OpenRule(int accountID, int filterID)
        {
            FilterRules rules = new FilterRules();
            rules.FilterID = filterID;
            rules.EmailAccountID = accountID;
            rules.Show();
            MonitorTestHelper.Pump();
            return rules;
        }

        private static MatchRowItem MatchRow(FilterRules rules)
        {
            return (MatchRowItem)MonitorTestHelper.Get<Panel>(rules, "panelMatch").Controls[0];
        }

        private static ActionRowItem ActionRow(FilterRules rules)
        {
            return (ActionRowItem)MonitorTestHelper.Get<Panel>(rules, "panelAction").Controls[0];
        }

        private static void ChooseAction(ActionRowItem row, ActionValues.ActionListEnum action)
        {
            ComboBox actions = MonitorTestHelper.Get<ComboBox>(row, "actionObject");
            for (int i = 0; i < actions.Items.Count; i++)
            {
                if ((ActionValues.ActionListEnum)((ComboBoxItem)actions.Items[i]).ItemValue == action)
                {
                    actions.SelectedIndex = i;
                }
            }
        }

        private static void FillRule(FilterRules rules, string name, string subjectWord, string saveFolder)
        {
            MonitorTestHelper.Get<TextBox>(rules, "txtFilterName").Text = name;
            MonitorTestHelper.Get<TextBox>(MatchRow(rules), "matchValue").Text = subjectWord;
            ChooseAction(ActionRow(rules), ActionValues.ActionListEnum.Save);
            MonitorTestHelper.Get<TextBox>(ActionRow(rules), "txtFilePath").Text = saveFolder;
        }

        [Fact]
        public void NewRuleIsSavedEnabledWithItsMatchAndAction()
        {
            string folder = MonitorTestHelper.UseNewDataFolder();
            try
            {
                int accountID = MonitorTestHelper.AddAccount("Monitor");
                FilterRules rules = OpenRule(accountID, -1);
                FillRule(rules, "Invoices", "invoice", folder);

                MonitorTestHelper.Call(rules, "cmdOK_Click", rules, EventArgs.Empty);

                Assert.Equal(DialogResult.OK, rules.DialogResult);
                Persist.FiltersRow filter = Program.EmailData.Filters.Single();
                Assert.Equal("Invoices", filter.FilterName);
                Assert.Equal(accountID, filter.EmailAccountID);
                Assert.True(filter.Enabled);
                Assert.False(filter.IsSortOrderNull());
                Persist.FilterMatchChoicesRow match = (Persist.FilterMatchChoicesRow)filter.GetChildRows("Filters_FilterMatchChoices").Single();
                Assert.Equal((int)FilterListEnum.Subject, match.FilterObjectID);
                Assert.Equal((int)ComparisonEnum.Contains, match.FilterObjectOperatorID);
                Assert.Equal("invoice", match.Value);
                Persist.ActionMatchChoicesRow action = (Persist.ActionMatchChoicesRow)filter.GetChildRows("Filters_ActionMatchChoices").Single();
                Assert.Equal((int)ActionValues.ActionListEnum.Save, action.FilterActionID);
                Assert.Equal(folder, action.FilterActionValue);
                // OK saved the rule with the accounts.
                Assert.Contains("Invoices", File.ReadAllText(Path.Combine(folder, "Accounts.dat")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RuleWithoutNameOrWithInvalidRowIsRefused()
        {
            string folder = MonitorTestHelper.UseNewDataFolder();
            using (Timer dismiss = MonitorTestHelper.DismissMessageBoxes())
            {
                try
                {
                    int accountID = MonitorTestHelper.AddAccount("Monitor");

                    // No name.
                    FilterRules rules = OpenRule(accountID, -1);
                    FillRule(rules, "", "invoice", folder);
                    MonitorTestHelper.Call(rules, "cmdOK_Click", rules, EventArgs.Empty);
                    Assert.NotEqual(DialogResult.OK, rules.DialogResult);
                    Assert.Empty(Program.EmailData.Filters);
                    rules.Close();

                    // A subject condition with no text.
                    rules = OpenRule(accountID, -1);
                    FillRule(rules, "Invoices", "", folder);
                    MonitorTestHelper.Call(rules, "cmdOK_Click", rules, EventArgs.Empty);
                    Assert.NotEqual(DialogResult.OK, rules.DialogResult);
                    Assert.Empty(Program.EmailData.Filters);
                    rules.Close();

                    // A save action into a folder that does not exist.
                    rules = OpenRule(accountID, -1);
                    FillRule(rules, "Invoices", "invoice", Path.Combine(folder, "missing"));
                    MonitorTestHelper.Call(rules, "cmdOK_Click", rules, EventArgs.Empty);
                    Assert.NotEqual(DialogResult.OK, rules.DialogResult);
                    Assert.Empty(Program.EmailData.Filters);
                    rules.Close();
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void CancellingTheFileTransferActionLeavesTheRowAsItWas()
        {
            string folder = MonitorTestHelper.UseNewDataFolder();
            // Closing the confirmation answers Cancel.
            using (Timer dismiss = MonitorTestHelper.DismissMessageBoxes())
            {
                try
                {
                    FilterRules rules = OpenRule(MonitorTestHelper.AddAccount("Monitor"), -1);
                    FillRule(rules, "Invoices", "invoice", folder);
                    ActionRowItem row = ActionRow(rules);

                    ChooseAction(row, ActionValues.ActionListEnum.FileTransfer);

                    ComboBoxItem shown = (ComboBoxItem)MonitorTestHelper.Get<ComboBox>(row, "actionObject").SelectedItem;
                    Assert.Equal(ActionValues.ActionListEnum.Save, (ActionValues.ActionListEnum)shown.ItemValue);
                    Assert.Equal((int)ActionValues.ActionListEnum.Save, Convert.ToInt32(row.SelectedActionObjectID));
                    Assert.Equal(folder, MonitorTestHelper.Get<TextBox>(row, "txtFilePath").Text);
                    rules.Close();
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void EditingARuleReplacesItsMatchAndAction()
        {
            string folder = MonitorTestHelper.UseNewDataFolder();
            try
            {
                int accountID = MonitorTestHelper.AddAccount("Monitor");
                FilterRules rules = OpenRule(accountID, -1);
                FillRule(rules, "Invoices", "invoice", folder);
                MonitorTestHelper.Call(rules, "cmdOK_Click", rules, EventArgs.Empty);
                int filterID = Program.EmailData.Filters.Single().ID;

                rules = OpenRule(accountID, filterID);
                // The stored rule is shown.
                Assert.Equal("Invoices", MonitorTestHelper.Get<TextBox>(rules, "txtFilterName").Text);
                Assert.Equal("invoice", MonitorTestHelper.Get<TextBox>(MatchRow(rules), "matchValue").Text);
                Assert.Equal(folder, MonitorTestHelper.Get<TextBox>(ActionRow(rules), "txtFilePath").Text);
                MonitorTestHelper.Get<TextBox>(MatchRow(rules), "matchValue").Text = "receipt";
                MonitorTestHelper.Call(rules, "cmdOK_Click", rules, EventArgs.Empty);

                Persist.FiltersRow filter = Program.EmailData.Filters.Single();
                Persist.FilterMatchChoicesRow match = (Persist.FilterMatchChoicesRow)filter.GetChildRows("Filters_FilterMatchChoices").Single();
                Assert.Equal("receipt", match.Value);
                Assert.Single(filter.GetChildRows("Filters_ActionMatchChoices"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
