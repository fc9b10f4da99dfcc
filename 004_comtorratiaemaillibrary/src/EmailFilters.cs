using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
    /// <summary>
    /// The filters of one account, read from a Persist data set with their match and action
    /// choices.
    /// </summary>
    public class EmailFilters : List<EmailFilter>
    {
        private Persist _persistData;

        public EmailFilters(ref Persist persistData)
        {
            _persistData = persistData;
        }

        /// <summary>
        /// Fills the list with the account's filters in SortOrder.
        /// </summary>
        public void Build(int emailAccountID)
        {
            Clear();

            List<Persist.FiltersRow> rows = new List<Persist.FiltersRow>();
            foreach (Persist.FiltersRow row in _persistData.Filters.Rows)
            {
                if (row.RowState != System.Data.DataRowState.Deleted && row.EmailAccountID == emailAccountID)
                {
                    rows.Add(row);
                }
            }

            rows.Sort(delegate (Persist.FiltersRow a, Persist.FiltersRow b)
            {
                return (a.IsSortOrderNull() ? 0 : a.SortOrder).CompareTo(b.IsSortOrderNull() ? 0 : b.SortOrder);
            });

            foreach (Persist.FiltersRow row in rows)
            {
                Add(CreateFilter(row));
            }
        }

        /// <summary>
        /// Returns the filter with the given ID, or null when the data set has none.
        /// </summary>
        public EmailFilter Find(int filterID)
        {
            Persist.FiltersRow row = _persistData.Filters.FindByID(filterID);

            return (row == null) ? null : CreateFilter(row);
        }

        private static EmailFilter CreateFilter(Persist.FiltersRow row)
        {
            EmailFilter filter = new EmailFilter();
            filter.ID = row.ID;
            filter.FilterName = row.IsFilterNameNull() ? null : row.FilterName;
            filter.Enabled = !row.IsNull(row.Table.Columns["Enabled"]) && row.Enabled;
            filter.FilterMatchCondition = row.IsFilterMatchConditionNull() ? FilterMatchConditionType.MatchAll : (FilterMatchConditionType)row.FilterMatchCondition;

            filter.UserSelectedFilterItems = new UserSelectedFilterItemList();
            foreach (Persist.FilterMatchChoicesRow matchRow in row.GetFilterMatchChoicesRows())
            {
                filter.UserSelectedFilterItems.Add(new UserSelectedFilterItem(matchRow.FilterObjectID, matchRow.FilterObjectOperatorID, matchRow.Value));
            }

            filter.UserSelectedActionItems = new UserSelectedActionItemList();
            foreach (Persist.ActionMatchChoicesRow actionRow in row.GetActionMatchChoicesRows())
            {
                filter.UserSelectedActionItems.Add(new UserSelectedActionItem(actionRow.FilterActionID, actionRow.FilterActionTarget, actionRow.FilterActionValue));
            }

            return filter;
        }
    }
}
