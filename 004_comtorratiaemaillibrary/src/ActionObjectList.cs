using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
    /// <summary>
    /// The actions a filter can run, as listed by ActionValues.ActionObjects.
    /// </summary>
    public class ActionObjectList : List<ActionObject>
    {
        /// <summary>
        /// Returns the first action with the given ID, or null when none matches.
        /// </summary>
        public ActionObject Find(ActionValues.ActionListEnum id)
        {
            return this.Find(delegate (ActionObject actionObject) { return actionObject.ID == id; });
        }
    }
}
