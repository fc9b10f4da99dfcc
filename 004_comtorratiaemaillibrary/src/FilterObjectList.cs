/*
 * A filter object list that adds lookup by numeric ID.
 */
using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
   public class FilterObjectList : List<FilterObject>
   {
      public FilterObject Find(int id)
      {
         // Returns the first element whose ID matches, or the default value when none does.
         return this.Find(delegate (FilterObject filterObject) { return filterObject.ID == id; });
      }
   }
}
