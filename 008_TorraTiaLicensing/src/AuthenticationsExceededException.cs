/*
 * Exception whose message is built by Local.FormatString from
 * EncryptedLicense.ERR_MAX_AUTHENTICATIONS, with the protected constructor used for serialization.
 */
using System;
using System.Runtime.Serialization;

using com.ms;

namespace TorraTia.Licensing
{
	[Serializable()]
	public class AuthenticationsExceededException: ApplicationException
	{
		#region Constructors

		public AuthenticationsExceededException(): base(Local.FormatString(EncryptedLicense.ERR_MAX_AUTHENTICATIONS)){}
		protected AuthenticationsExceededException(SerializationInfo info, StreamingContext context): base(info, context){}
		
		#endregion
	}
}
