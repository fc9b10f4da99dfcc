using System.Net.Mail;
using System.Xml.Serialization;
using static com.torratia.emaillistener.Licensing;

namespace com.torratia.filetransfer.requestobjects
{
	/// <summary>
	/// Base for request objects, carrying an identifier, a name, a result, a response text and an
	/// e-mail attachment size in bytes.
	/// </summary>
	public class RequestBase
	{
		private string _id;

		public string ID
		{
			get { return _id; }
			set { _id = value; }
		}
		
		public string Name;
		public ResultType Result;
		public string Response;
		/// <summary>
		/// Address the server replies to; the sender's address when empty.
		/// </summary>
		public string ReplyDestination;
		/// <summary>
		/// Licence state the server worked under, echoed back in the reply.
		/// </summary>
		public LicenseStateEnum LicenseState;
		public long _emailAttachmentSize;
		/// <summary>
		/// Reads and writes the public _emailAttachmentSize field, so both names refer to one
		/// value.
		/// </summary>
		public long EmailAttachmentSizeInBytes
		{
			get { return _emailAttachmentSize; }
			set { _emailAttachmentSize = value; }
		}

    	public RequestBase()
		{}

		public RequestBase(string name)
		{
			this.Name = name;
		}
    

	}
}
