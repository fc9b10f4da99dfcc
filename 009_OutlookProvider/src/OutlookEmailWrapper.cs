using Microsoft.Office.Interop.Outlook;
namespace OutlookProvider
{
	/// <summary>
	/// Wraps one Outlook MailItem together with the file path and server data path it came with.
	/// </summary>
	public class OutlookEmailWrapper
	{
		private MailItem outlookEmailItem;

		private string messagePath;
        private string serverDataPath;

		public string MessagePath;

		public string ServerDataPath;

		public string FromEmailAddress
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		public string ID
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		public MailItem OutlookEmailItem
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public OutlookEmailWrapper()
		{
		}

		public OutlookEmailWrapper(MailItem mailItem)
		{
		}
	}
}
