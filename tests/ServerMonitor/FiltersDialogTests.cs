using System;
using System.Linq;
using System.Windows.Forms;
using com.torratia.eftp.server.windows;
using com.torratia.emaillibrary;
using EmailPrinterApp;
using Xunit;

namespace com.torratia.tests.servermonitor
{
    /// <summary>
    /// The Filters dialog (MainForm): the account's rules listed in their order, delete, Edit, and
    /// Close handing OK back to the Monitor.
    /// </summary>
    public class FiltersDialogTests
    {
        private static int AddRule(int accountID, string name, int sortOrder)
        {
            Persist.FiltersRow filter = Program.EmailData.Filters.NewFiltersRow();
            filter.FilterName = name;
            filter.EmailAccountID = accountID;
            filter.FilterMatchCondition = (int)FilterMatchConditionType.MatchAllMessages;
            filter.Enabled = true;
            filter.SortOrder = sortOrder;
            Program.EmailData.Filters.Rows.Add(filter);
            Persist.ActionMatchChoicesRow action = Program.EmailData.ActionMatchChoices.NewActionMatchChoicesRow();
            action.FilterID = filter.ID;
            action.FilterActionID = (int)ActionValues.ActionListEnum.Delete;
            action.FilterActionTarget = "-1";
            action.FilterActionValue = "";
            Program.EmailData.ActionMatchChoices.Rows.Add(action);
            return filter.ID;
        }

        [Fact]
        public void ListsTheAccountsRulesDeletesTickedOnesAndClosesWithOK()
        {
            string folder = MonitorTestHelper.UseNewDataFolder();
            Timer dismiss = MonitorTestHelper.DismissMessageBoxes();
            try
            {
                int accountID = MonitorTestHelper.AddAccount("Monitor");
                int otherID = MonitorTestHelper.AddAccount("Other");
                AddRule(accountID, "Second", 1);
                int firstID = AddRule(accountID, "First", 0);
                AddRule(otherID, "Not listed", 0);

                MainForm filters = new MainForm(null);
                filters.EmailAccountID = accountID;
                filters.Show();
                MonitorTestHelper.Pump();

                DataGridView grid = MonitorTestHelper.Get<DataGridView>(filters, "filtersGrid");
                string[] names = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["filterNameDataGridViewTextBoxColumn"].Value).ToArray();
                Assert.Equal(new[] { "First", "Second" }, names);

                // Tick "First" and delete it: its action goes with it.
                DataGridViewCell tick = grid.Rows[0].Cells[0];
                tick.Value = true;
                ((IDataGridViewEditingCell)tick).EditingCellFormattedValue = true;
                MonitorTestHelper.Call(filters, "cmdDeleteFilter_Click", filters, EventArgs.Empty);
                Assert.Null(Program.EmailData.Filters.FindByID(firstID));
                Assert.DoesNotContain(Program.EmailData.ActionMatchChoices.Cast<Persist.ActionMatchChoicesRow>(), a => a.RowState != System.Data.DataRowState.Deleted && a.FilterID == firstID);
                Assert.Single(grid.Rows.Cast<DataGridViewRow>());

                MonitorTestHelper.Call(filters, "cmdClose_Click", filters, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, filters.DialogResult);
                Assert.Equal(accountID, filters.EmailAccountID);
            }
            finally
            {
                dismiss.Dispose();
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void NewFilterWithNoAccountChosenAddsNoRule()
        {
            string folder = MonitorTestHelper.UseNewDataFolder();
            Timer dismiss = MonitorTestHelper.DismissMessageBoxes();
            try
            {
                MonitorTestHelper.AddAccount("Monitor");
                // No last used account: the dialog opens with none chosen.
                MainForm filters = new MainForm(null);
                filters.Show();
                MonitorTestHelper.Pump();

                MonitorTestHelper.Call(filters, "cmdNewFilter_Click", filters, EventArgs.Empty);

                Assert.Empty(Program.EmailData.Filters);
                filters.Close();
            }
            finally
            {
                dismiss.Dispose();
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheFileTransferRuleOpenedAndSavedKeepsItsCondition()
        {
            string folder = MonitorTestHelper.UseNewDataFolder();
            // Presses OK in the rule dialog that Edit opens.
            Timer pressOK = new Timer();
            pressOK.Interval = 300;
            pressOK.Tick += delegate
            {
                FilterRules rules = Application.OpenForms.OfType<FilterRules>().FirstOrDefault(f => f.Visible && f.Modal);
                if (rules != null)
                {
                    MonitorTestHelper.Call(rules, "cmdOK_Click", rules, EventArgs.Empty);
                }
            };
            try
            {
                int accountID = MonitorTestHelper.AddAccount("Monitor");
                FirstTimeWizard.AddFileTransferFilter(Program.EmailData, accountID);
                MainForm filters = new MainForm(null);
                filters.EmailAccountID = accountID;
                filters.Show();
                MonitorTestHelper.Pump();
                MonitorTestHelper.Get<DataGridView>(filters, "filtersGrid").Rows[0].Selected = true;

                pressOK.Start();
                MonitorTestHelper.Call(filters, "cmdEditFilter_Click", filters, EventArgs.Empty);

                Persist.FiltersRow filter = Program.EmailData.Filters.Single();
                Assert.Equal((int)FilterMatchConditionType.MatchAll, filter.FilterMatchCondition);
                Persist.FilterMatchChoicesRow match = (Persist.FilterMatchChoicesRow)filter.GetChildRows("Filters_FilterMatchChoices").Single();
                Assert.Equal((int)FilterListEnum.Subject, match.FilterObjectID);
                Assert.Equal((int)ComparisonEnum.Equals, match.FilterObjectOperatorID);
                Assert.Equal(Constants.FileTransferSubject, match.Value);
                filters.Close();
            }
            finally
            {
                pressOK.Dispose();
                System.IO.Directory.Delete(folder, true);
            }
        }
    }
}
