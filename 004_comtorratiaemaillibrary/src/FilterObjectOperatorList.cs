using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
    public class FilterObjectOperatorList : List<FilterObjectOperator>
    {
        /// <summary>
        /// Returns the first operator with a matching ID, or null when none matches.
        /// </summary>
        public FilterObjectOperator GetItem(int choiceID)
        {
            var item = this.Find(delegate (FilterObjectOperator fm)
            { return fm.ID == choiceID; });

            return item;
        }
    }
}
