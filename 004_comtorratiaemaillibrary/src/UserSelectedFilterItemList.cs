/*
 * Names a list of a filter's condition rows; it adds no members.
 */
using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
    public class UserSelectedFilterItemList : List<UserSelectedFilterItem> { }
}
