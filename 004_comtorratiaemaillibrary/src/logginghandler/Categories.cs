namespace com.torratia.logginghandler
{
    /// <summary>
    /// Log categories handed to Logger.Write.
    /// </summary>
    public static class Categories
    {
        public const string EXCEPTION_CATEGORY = "Exception";
        public const string EXTENSION_CATEGORY = "Extension";
    }
}
