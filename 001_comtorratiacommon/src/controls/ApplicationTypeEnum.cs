/*
 * Defines an enum with two application kinds: client and server.
 */
namespace com.torratia.common.controls
{
   public enum ApplicationTypeEnum
   {
      Client, Server
   }
}
