/*
 * Holds an Outlook mail item together with its EntryID and sender address, which the item-taking
 * constructor copies once, and the path of the message file saved for it.
 */
using Microsoft.Office.Interop.Outlook;
namespace OutlookProvider
{
	public class OutlookEmailWrapper
	{
		private MailItem outlookEmailItem;

		private string fromEmailAddress = "";
		private string id = "";

		public string MessagePath;

		public string ServerDataPath;

		public string FromEmailAddress
		{
			get
			{
				return fromEmailAddress;
			}
			set
			{
				fromEmailAddress = value;
			}
		}

		public string ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public MailItem OutlookEmailItem
		{
			get
			{
				return outlookEmailItem;
			}
			set
			{
				outlookEmailItem = value;
			}
		}

		public OutlookEmailWrapper()
		{
		}

		/// <summary>
		/// The ID and sender are read once here, so later changes to the item do not update them.
		/// </summary>
		public OutlookEmailWrapper(MailItem mailItem)
		{
			outlookEmailItem = mailItem;
			id = mailItem.EntryID;
			fromEmailAddress = mailItem.SenderEmailAddress;
		}
	}
}
