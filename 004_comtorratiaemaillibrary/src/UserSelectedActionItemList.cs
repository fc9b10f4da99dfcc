/*
 * A list of UserSelectedActionItem values that adds nothing to List.
 */
using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
    public class UserSelectedActionItemList : List<UserSelectedActionItem>
    {




    }
}
