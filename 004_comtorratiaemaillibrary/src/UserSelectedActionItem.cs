/*
 * Records one chosen action: its numeric action ID, a target of any type held as object, and a
 * string value.
 */
namespace com.torratia.emaillibrary
{
   public class UserSelectedActionItem
   {
      public int actionObjectID;
      public object actionTargetID;
      public string Value;

      public UserSelectedActionItem(int actionObjectID, object actionTargetID, string value)
      {
         this.actionObjectID = actionObjectID;
         this.actionTargetID = actionTargetID;
         Value = value;
      }
   }
}
