using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
    public class ActionOperatorList : List<ActionOperator>
    {
        /// <summary>
        /// Linear search returning the first operator with the given ID, or null when none
        /// matches.
        /// </summary>
        public ActionOperator GetItem(int choiceID)
        {
            foreach (ActionOperator actionOperator in this)
            {
                if (actionOperator.ID == choiceID)
                {
                    return actionOperator;
                }
            }

            return null;
        }

    }
}
