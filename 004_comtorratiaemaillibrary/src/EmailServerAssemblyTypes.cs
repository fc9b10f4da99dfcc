using System.Collections.Generic;
using System.Reflection;

namespace com.torratia.emaillibrary
{
   public static class EmailServerAssemblyTypes
   {
      /// <summary>
      /// Keyed by ServerType instances. ServerType does not override Equals, so GetAssembly
      /// compares ServerID.
      /// </summary>
      public static Dictionary<ServerType, Assembly> EmailServerAssemblies = new Dictionary<ServerType, Assembly>();

      public static Assembly GetAssembly(ServerType serverType)
      {
         foreach (KeyValuePair<ServerType, Assembly> pair in EmailServerAssemblies)
         {
            if (string.Equals(pair.Key.ServerID, serverType.ServerID, System.StringComparison.OrdinalIgnoreCase))
            {
               return pair.Value;
            }
         }

         return null;
      }
   }
}
