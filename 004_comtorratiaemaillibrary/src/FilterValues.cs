/*
 * Builds a static catalogue of filter fields, each with a data type and its allowed comparison
 * operators, plus name-to-number tables for priority and status. Initialize must run before
 * FilterObjects is read, because that field starts null. Calling Initialize again rebuilds the
 * catalogue and refills both dictionaries rather than adding to them. AddFilterObject turns a
 * comparison array into operator objects, using the enum's integer value as the ID and
 * ComparisonDescription for the display text.
 */
using System;
using System.Collections.Generic;

namespace com.torratia.emaillibrary
{
   public static class FilterValues
   {
      public static FilterObjectList FilterObjects;
      private static FilterObjectOperatorList filterObjectOperators;
      public static List<string> SupportedPrintAttachmentContentTypeList = new List<string>();
      public static List<string> SupportedAttachmentContentTypeList = new List<string>();
      public static List<string> LoadedReplyTemplateList = new List<string>();
      public static Dictionary<string, int> PriorityTypes = new Dictionary<string, int>();
      public static Dictionary<string, int> StatusTypes = new Dictionary<string, int>();
      public static void Initialize()
      {
         // A fresh list on each call keeps repeated Initialize calls from duplicating the ten
         // entries.
         FilterObjects = new FilterObjectList();

         AddFilterObject(FilterListEnum.Subject, "Subject", TypeCode.String, TextComparisons);
         AddFilterObject(FilterListEnum.Sender, "Sender", TypeCode.String, TextComparisons);
         AddFilterObject(FilterListEnum.Recipient, "Recipient", TypeCode.String, TextComparisons);
         AddFilterObject(FilterListEnum.Header, "Header", TypeCode.String, TextComparisons);
         AddFilterObject(FilterListEnum.Body, "Body", TypeCode.String, TextComparisons);
         AddFilterObject(FilterListEnum.ReceiveDate, "Receive Date", TypeCode.DateTime, RangeComparisons);
         AddFilterObject(FilterListEnum.AgeInDays, "Age In Days", TypeCode.Int32, RangeComparisons);
         AddFilterObject(FilterListEnum.Priority, "Priority", TypeCode.Int32, ChoiceComparisons);
         AddFilterObject(FilterListEnum.Status, "Status", TypeCode.Int32, ChoiceComparisons);
         AddFilterObject(FilterListEnum.PrintAttachmentContentType, "Print Attachment Content Type", TypeCode.String, ChoiceComparisons);

         // Clearing first stops Add from throwing on a duplicate key when Initialize runs more
         // than once.
         PriorityTypes.Clear();
         PriorityTypes.Add("Low", 1);
         PriorityTypes.Add("Normal", 2);
         PriorityTypes.Add("High", 3);

         StatusTypes.Clear();
         StatusTypes.Add("Unread", 0);
         StatusTypes.Add("Read", 1);
      }

      /// <summary>
      /// Static field initializers run before Initialize can read these arrays, even though they
      /// appear after it in the file.
      /// </summary>
      private static readonly ComparisonEnum[] TextComparisons = { ComparisonEnum.Contains, ComparisonEnum.DoesNotContain, ComparisonEnum.Equals, ComparisonEnum.NotEquals, ComparisonEnum.StartsWith, ComparisonEnum.EndsWith };
      private static readonly ComparisonEnum[] RangeComparisons = { ComparisonEnum.Equals, ComparisonEnum.GreaterThan, ComparisonEnum.LessThan };
      private static readonly ComparisonEnum[] ChoiceComparisons = { ComparisonEnum.Equals, ComparisonEnum.NotEquals };

      private static void AddFilterObject(FilterListEnum id, string description, TypeCode dataType, ComparisonEnum[] comparisons)
      {
         // The shared field is replaced on every call, so each filter object gets its own operator
         // list; afterwards it points at the last list built.
         filterObjectOperators = new FilterObjectOperatorList();
         foreach (ComparisonEnum comparison in comparisons)
         {
            // For Priority this yields two operators, Equals and Not Equals, each keyed by its
            // comparison's integer value.
            filterObjectOperators.Add(new FilterObjectOperator((int)comparison, ComparisonDescription(comparison), comparison));
         }

         FilterObject filterObject = new FilterObject((int)id, description, dataType);
         filterObject.FilterObjectOperators = filterObjectOperators;
         FilterObjects.Add(filterObject);
      }

      private static string ComparisonDescription(ComparisonEnum comparison)
      {
         switch (comparison)
         {
            case ComparisonEnum.DoesNotContain: return "Does Not Contain";
            case ComparisonEnum.NotEquals: return "Not Equals";
            case ComparisonEnum.StartsWith: return "Starts With";
            case ComparisonEnum.EndsWith: return "Ends With";
            case ComparisonEnum.GreaterThan: return "Greater Than";
            case ComparisonEnum.LessThan: return "Less Than";
            // One-word comparisons such as Contains and Equals fall through to their enum name.
            default: return comparison.ToString();
         }
      }
   }
}
