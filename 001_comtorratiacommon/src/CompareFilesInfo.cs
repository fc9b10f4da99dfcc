namespace com.torratia.common
{
    /// <summary>
    /// Chooses which file property a comparison uses: the creation time, the size in bytes, or the
    /// name.
    /// </summary>
    public enum CompareMetricTypes
    {
        CreationTime, Length, Name
    }

    /// <summary>
    /// Sets whether sorting by the chosen metric runs from smallest to largest or the reverse.
    /// </summary>
    public enum CompareDirectionTypes
    {
        Ascending, Descending, DescendingLessFileExt
    }
}
