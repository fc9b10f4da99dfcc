using System;
using System.Collections.Generic;
using System.IO;
using com.torratia.emaillibrary;
using Xunit;

namespace com.torratia.tests.emaillibrary
{
    /// <summary>
    /// The filter model: accounts with filters in the Persist data set, saved and read back,
    /// built into EmailFilters, validated and copied.
    /// </summary>
    public class FilterDataTests
    {
        private static Persist.EmailAccountsRow AddAccount(Persist data, string name)
        {
            return data.EmailAccounts.AddEmailAccountsRow(name, "127.0.0.1", "eftpmail", "eftpmail1", "POP", 110, false,
                "eftpmail@localhost", "127.0.0.1", 25, 0, false, "eftpmail", "eftpmail1", "New", null, null);
        }

        /// <summary>
        /// One filter "Invoices": subject contains "Invoice" or sender equals a given address, and
        /// print the PDF attachments on printer PDF, then stop filtering.
        /// </summary>
        private static Persist.FiltersRow AddInvoiceFilter(Persist data, Persist.EmailAccountsRow account, int sortOrder)
        {
            Persist.FiltersRow filter = data.Filters.AddFiltersRow("Invoices", account, true, (int)FilterMatchConditionType.MatchAny, sortOrder);
            data.FilterMatchChoices.AddFilterMatchChoicesRow(filter, (int)FilterListEnum.Subject, (int)ComparisonEnum.Contains, "Invoice");
            data.FilterMatchChoices.AddFilterMatchChoicesRow(filter, (int)FilterListEnum.Sender, (int)ComparisonEnum.Equals, "billing@localhost");
            data.ActionMatchChoices.AddActionMatchChoicesRow(filter, (int)ActionValues.ActionListEnum.Print, "PDF", "application/pdf", 1);
            data.ActionMatchChoices.AddActionMatchChoicesRow(filter, (int)ActionValues.ActionListEnum.StopFilterExecution, "", "", 0);
            return filter;
        }

        [Fact]
        public void AccountWithFiltersIsSavedAndReadBackWhole()
        {
            Persist data = new Persist();
            Persist.EmailAccountsRow account = AddAccount(data, "Office");
            Persist.FiltersRow all = data.Filters.AddFiltersRow("Everything", account, false, (int)FilterMatchConditionType.MatchAllMessages, 2);
            data.ActionMatchChoices.AddActionMatchChoicesRow(all, (int)ActionValues.ActionListEnum.Save, "/tmp/saved", "0", 0);
            AddInvoiceFilter(data, account, 1);

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                data.WriteXml(file);
                Persist read = new Persist();
                read.ReadXml(file);

                Persist.EmailAccountsRow readAccount = read.EmailAccounts.FindByID(account.ID);
                Assert.Equal("Office", readAccount.EmailAccountName);
                Assert.Equal(110, readAccount.EmailIncomingServerPort);
                Assert.Equal("POP", readAccount.EmailServerType);
                Assert.Equal(2, readAccount.GetFiltersRows().Length);

                // Built in SortOrder, with the match and action rows under each filter.
                EmailFilters filters = new EmailDataHandler(ref read).Filters(account.ID);
                Assert.Equal(new[] { "Invoices", "Everything" }, filters.ConvertAll(f => f.FilterName).ToArray());

                EmailFilter invoices = filters[0];
                Assert.True(invoices.Enabled);
                Assert.Equal(FilterMatchConditionType.MatchAny, invoices.FilterMatchCondition);
                Assert.Equal(2, invoices.UserSelectedFilterItems.Count);
                UserSelectedFilterItem sender = invoices.UserSelectedFilterItems.Find(i => i.FilterObjectID == (int)FilterListEnum.Sender);
                Assert.Equal((int)ComparisonEnum.Equals, sender.FilterObjectOperatorID);
                Assert.Equal("billing@localhost", sender.Value);
                UserSelectedActionItem print = invoices.UserSelectedActionItems.Find(i => i.actionObjectID == (int)ActionValues.ActionListEnum.Print);
                Assert.Equal("application/pdf", print.actionTargetID);
                Assert.Equal("PDF", print.Value);

                EmailFilter everything = filters[1];
                Assert.False(everything.Enabled);
                Assert.Equal(FilterMatchConditionType.MatchAllMessages, everything.FilterMatchCondition);
                Assert.Empty(everything.UserSelectedFilterItems);
                Assert.Equal("/tmp/saved", everything.UserSelectedActionItems[0].Value);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DeletingAFilterRemovesItsMatchAndActionRows()
        {
            Persist data = new Persist();
            Persist.FiltersRow filter = AddInvoiceFilter(data, AddAccount(data, "Office"), 0);

            filter.Delete();

            Assert.Equal(0, data.FilterMatchChoices.Rows.Count);
            Assert.Equal(0, data.ActionMatchChoices.Rows.Count);
        }

        [Fact]
        public void FiltersAreValidated()
        {
            Persist data = new Persist();
            Persist.EmailAccountsRow account = AddAccount(data, "Office");
            Persist.FiltersRow all = data.Filters.AddFiltersRow("Everything", account, true, (int)FilterMatchConditionType.MatchAllMessages, 0);
            data.ActionMatchChoices.AddActionMatchChoicesRow(all, (int)ActionValues.ActionListEnum.Print, "PDF", "0", 0);
            Persist.FiltersRow noMatch = data.Filters.AddFiltersRow("No match rows", account, true, (int)FilterMatchConditionType.MatchAll, 1);
            data.ActionMatchChoices.AddActionMatchChoicesRow(noMatch, (int)ActionValues.ActionListEnum.Delete, "", "", 0);
            Persist.FiltersRow empty = data.Filters.AddFiltersRow("", account, true, (int)FilterMatchConditionType.MatchAny, 2);

            EmailDataHandler handler = new EmailDataHandler(ref data);
            EmailFilters filters = handler.Filters(account.ID);
            List<string> problems;

            // A "match all messages" filter needs no match rows.
            Assert.True(handler.ValidateFilter(filters.Find(all.ID), out problems));
            Assert.Null(problems);

            Assert.False(handler.ValidateFilter(filters.Find(noMatch.ID), out problems));
            Assert.Equal(new[] { "* Add Filter Selections" }, problems.ToArray());

            Assert.False(handler.ValidateFilter(filters.Find(empty.ID), out problems));
            Assert.Equal(new[] { "* Select Filter Name", "* Add Filter Selections", "* Add Action Selections" }, problems.ToArray());
        }

        [Fact]
        public void FiltersAreCopiedToAnotherAccount()
        {
            Persist data = new Persist();
            Persist.EmailAccountsRow source = AddAccount(data, "Office");
            Persist.EmailAccountsRow destination = AddAccount(data, "Home");
            Persist.FiltersRow invoices = AddInvoiceFilter(data, source, 0);
            data.Filters.AddFiltersRow("Not copied", source, true, (int)FilterMatchConditionType.MatchAllMessages, 1);
            data.Filters.AddFiltersRow("Existing", destination, true, (int)FilterMatchConditionType.MatchAllMessages, 4);

            // As the server's copy window does: a handler made without data, the data passed in.
            new EmailDataHandler().CopyFilters(ref data, new List<int> { invoices.ID, 9999 }, destination.ID);

            Assert.Equal(4, data.Filters.Rows.Count);
            EmailDataHandler handler = new EmailDataHandler(ref data);
            Assert.Equal(2, handler.Filters(source.ID).Count);

            // The same handler builds the other account's filters, not the cached first set.
            EmailFilters copied = handler.Filters(destination.ID);
            Assert.Equal(new[] { "Existing", "Invoices" }, copied.ConvertAll(f => f.FilterName).ToArray());
            EmailFilter copy = copied[1];
            Assert.NotEqual(invoices.ID, copy.ID);
            Assert.Equal(FilterMatchConditionType.MatchAny, copy.FilterMatchCondition);
            Assert.Equal(2, copy.UserSelectedFilterItems.Count);
            Assert.Equal(2, copy.UserSelectedActionItems.Count);
            Assert.Contains(copy.UserSelectedFilterItems, i => i.FilterObjectID == (int)FilterListEnum.Subject && i.Value == "Invoice");
            Assert.Contains(copy.UserSelectedActionItems, i => i.actionObjectID == (int)ActionValues.ActionListEnum.Print && (string)i.actionTargetID == "application/pdf" && i.Value == "PDF");
            Assert.Equal(5, data.Filters.FindByID(copy.ID).SortOrder);
        }
    }
}
