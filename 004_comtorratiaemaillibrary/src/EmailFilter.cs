/*
 * Holds one filter's name, enabled flag, match condition, and its lists of match rows and actions.
 */
namespace com.torratia.emaillibrary
{
    public class EmailFilter
    {
        public int ID;
        public string FilterName;
        public bool Enabled;
        public FilterMatchConditionType FilterMatchCondition;
        public UserSelectedFilterItemList UserSelectedFilterItems;
        public UserSelectedActionItemList UserSelectedActionItems;
        public bool IsEmpty
        {
            // An ID of 0 with a non-empty name still counts as not empty.
            get { return (ID == 0 && string.IsNullOrEmpty(FilterName)); }
        }
        public EmailFilter() { }
    }
}
