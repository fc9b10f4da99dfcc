/*
 * Holds one action's identifier, display text and allowed operators; the parameterless constructor
 * leaves ID at its enum default and the other two null.
 */
namespace com.torratia.emaillibrary
{
   public class ActionObject
   {
      public ActionValues.ActionListEnum ID;
      public string Description;
      public ActionOperatorList ActionOperators;

      public ActionObject()
      {
      }

      public ActionObject(ActionValues.ActionListEnum actionObjectID, string actionObjectDescription, ActionOperatorList actionOperators)
      {
         ID = actionObjectID;
         Description = actionObjectDescription;
         ActionOperators = actionOperators;
      }
   }
}
