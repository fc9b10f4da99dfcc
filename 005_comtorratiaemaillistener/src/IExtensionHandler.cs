namespace com.torratia.emaillistener
{
    /// <summary>
    /// A handler for file-based extension requests; created with (requestFile, emailBaseDirectory,
    /// baseDirectory, replyFolder, reviewFolder) and reporting through ActionExtensionReply.
    /// </summary>
    public interface IExtensionHandler
    {
        event ActionExtensionReplyEvent ActionExtensionReply;
    }
}
