namespace com.torratia.common
{
    /// <summary>
    /// Chooses which file property a comparison uses: the name, the last write time, or the size in
    /// bytes.
    /// </summary>
    public enum CompareMetricTypes
    {
        FileName, LastWriteTime, Size
    }

    /// <summary>
    /// Sets whether sorting by the chosen metric runs from smallest to largest or the reverse.
    /// </summary>
    public enum CompareDirectionTypes
    {
        Ascending, Descending
    }
}
