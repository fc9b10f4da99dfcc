namespace com.torratia.emaillibrary
{
    /// <summary>
    /// Comparisons a filter operator applies; an operator's ID is (int) of its value, stored in
    /// FilterMatchChoices.FilterObjectOperatorID.
    /// </summary>
    public enum ComparisonEnum
    {
        Contains = 0,
        DoesNotContain,
        Equals,
        NotEquals,
        StartsWith,
        EndsWith,
        GreaterThan,
        LessThan
    }
}
