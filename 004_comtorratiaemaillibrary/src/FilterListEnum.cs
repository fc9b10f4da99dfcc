namespace com.torratia.emaillibrary
{
    /// <summary>
    /// IDs of the message parts a filter can match on (FilterValues.FilterObjects, stored in
    /// FilterMatchChoices.FilterObjectID).
    /// </summary>
    public enum FilterListEnum
    {
        Subject = 0,
        Sender,
        Recipient,
        Header,
        Body,
        ReceiveDate,
        AgeInDays,
        Priority,
        Status,
        PrintAttachmentContentType
    }
}
