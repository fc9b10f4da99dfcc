using System;

namespace com.torratia.emaillibrary
{
    /// <summary>
    /// Copies data between accounts of a Persist data set.
    /// </summary>
    public class DataTransfer
    {
        /// <summary>
        /// Adds a copy of the filter, with its match and action choices, to the destination
        /// account, after that account's other filters.
        /// </summary>
        public void AccountFilterCopy(ref Persist persistData, EmailFilter filter, int emailAccountDestinationID)
        {
            Persist.EmailAccountsRow account = persistData.EmailAccounts.FindByID(emailAccountDestinationID);

            int sortOrder = 0;
            foreach (Persist.FiltersRow existing in account.GetFiltersRows())
            {
                if (!existing.IsSortOrderNull() && existing.SortOrder >= sortOrder)
                {
                    sortOrder = existing.SortOrder + 1;
                }
            }

            Persist.FiltersRow filterRow = persistData.Filters.AddFiltersRow(filter.FilterName, account, filter.Enabled, (int)filter.FilterMatchCondition, sortOrder);

            if (filter.UserSelectedFilterItems != null)
            {
                foreach (UserSelectedFilterItem item in filter.UserSelectedFilterItems)
                {
                    persistData.FilterMatchChoices.AddFilterMatchChoicesRow(filterRow, item.FilterObjectID, item.FilterObjectOperatorID, item.Value);
                }
            }

            if (filter.UserSelectedActionItems != null)
            {
                foreach (UserSelectedActionItem item in filter.UserSelectedActionItems)
                {
                    Persist.ActionMatchChoicesRow actionRow = persistData.ActionMatchChoices.NewActionMatchChoicesRow();
                    actionRow.FiltersRow = filterRow;
                    actionRow.FilterActionID = item.actionObjectID;
                    actionRow.FilterActionTarget = Convert.ToString(item.actionTargetID);
                    actionRow.FilterActionValue = item.Value;
                    persistData.ActionMatchChoices.AddActionMatchChoicesRow(actionRow);
                }
            }
        }
    }
}
