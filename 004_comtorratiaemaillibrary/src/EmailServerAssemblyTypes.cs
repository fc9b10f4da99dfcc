using System.Collections.Generic;
using System.Reflection;

namespace com.torratia.emaillibrary
{
   public static class EmailServerAssemblyTypes
   {
      /// <summary>
      /// Keyed by ServerType instances. ServerType does not override Equals, so a lookup needs the
      /// same instance that was added.
      /// </summary>
      public static Dictionary<ServerType, Assembly> EmailServerAssemblies = new Dictionary<ServerType, Assembly>();

      public static Assembly GetAssembly(ServerType serverType)
      {
         return default(Assembly);
      }
   }
}
