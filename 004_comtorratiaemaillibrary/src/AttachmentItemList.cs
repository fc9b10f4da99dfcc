/*
 * A list of AttachmentItem values that adds nothing to List.
 */
using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
    public class AttachmentItemList : List<AttachmentItem>
    {

    }
}
