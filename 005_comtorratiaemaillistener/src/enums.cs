namespace com.torratia.emaillistener
{
    /// <summary>
    /// An unassigned field of this type defaults to UserCancel, its zero value.
    /// </summary>
    public enum EmailCancelReasonType
    {
        UserCancel,
        Exception,
        Connection
    }

    public enum EmailCheckingStatusType
    {
        Starting,
        NumberOfEmails,
        Working,
        Done,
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
