namespace com.torratia.emaillibrary
{
    /// <summary>
    /// How a filter's match rows combine; stored as an int in Filters.FilterMatchCondition.
    /// </summary>
    public enum FilterMatchConditionType
    {
        /// <summary>Every match row must match.</summary>
        MatchAll = 0,
        /// <summary>At least one match row must match.</summary>
        MatchAny = 1,
        /// <summary>Every message matches; the filter has no match rows.</summary>
        MatchAllMessages = 2
    }
}
