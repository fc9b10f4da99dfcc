/*
 * Pairs a server identifier with its description; with no Equals override, lookups match on
 * ServerID instead.
 */
namespace com.torratia.emaillibrary
{
   public class ServerType
   {
      public string ServerID;
      public string ServerDescription;
      public ServerType(string serverID, string serverDescription)
      {
         ServerID = serverID;
         ServerDescription = serverDescription;
      }
   }
}
