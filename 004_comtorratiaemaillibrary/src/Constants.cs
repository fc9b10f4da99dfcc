/*
 * Process-wide static strings: three codes that stay null unless assigned, and two fixed subject
 * lines for file transfer requests and replies.
 */
namespace com.torratia.emaillibrary
{
   public class Constants
   {
      public static string ChilkatCodeIMAP;
      public static string ChilkatCodeMAIL;
      public static string ChilkatCodeZIP;
      public static string FileTransferSubject = "EFTP File Transfer Request";
      public static string FileTransferReplySubject = "EFTP File Transfer Reply";
      public Constants()
      {
      }
   }
}
