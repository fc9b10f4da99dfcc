using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
   public static class FilterValues
   {
      public static FilterObjectList FilterObjects;
      /// <summary>
      /// Private, so the operator list is only reachable inside this class.
      /// </summary>
      private static FilterObjectOperatorList filterObjectOperators;
      public static List<string> SupportedPrintAttachmentContentTypeList = new List<string>();
      public static List<string> SupportedAttachmentContentTypeList = new List<string>();
      public static List<string> LoadedReplyTemplateList = new List<string>();
      /// <summary>
      /// Maps a priority name to its number. Dictionary.Add throws on a duplicate name.
      /// </summary>
      public static Dictionary<string, int> PriorityTypes = new Dictionary<string, int>();
      public static Dictionary<string, int> StatusTypes = new Dictionary<string, int>();
      public static void Initialize()
      {
      }
   }
}
