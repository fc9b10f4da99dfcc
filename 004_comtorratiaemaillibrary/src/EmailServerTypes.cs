/*
 * One shared, mutable list of server types, empty until something adds to it.
 */
using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
   public static class EmailServerTypes
   {
      public static List<ServerType> SupportedServerTypes = new List<ServerType>();
   }
}
