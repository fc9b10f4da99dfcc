/*
 * Pairs a multipart identifier with a message ID as two public, mutable string fields set by the
 * constructor.
 */
namespace com.torratia.emaillibrary
{
    public class MultiPartEmailGuidAndMessageID
    {

        public string MultiPartID;
        public string MessageID;


        public MultiPartEmailGuidAndMessageID(string multiPartID, string messageID)
        {
            MultiPartID = multiPartID;
            MessageID = messageID;
        }
    }
}
