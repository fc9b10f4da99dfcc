namespace com.torratia.emaillistener
{
    /// <summary>
    /// An unassigned field of this type defaults to User, its zero value.
    /// </summary>
    public enum EmailCancelReasonType
    {
        User,
        Exception,
        Connection
    }

    public enum EmailCheckingStatusType
    {
        Started,
        Completed,
        Canceled,
        Stopped
    }

    /// <summary>
    /// An unassigned value defaults to POP.
    /// </summary>
    public enum EmailServerType
    {
        POP,
        IMAP,
        OUTLOOK,
        OTHER
    }
}
