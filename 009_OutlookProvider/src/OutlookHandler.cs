using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
namespace OutlookProvider
{
	/// <summary>
	/// Connects to the local Outlook client to list profile accounts and to read, create, send,
	/// delete and test mail.
	/// </summary>
	public class OutlookHandler
	{
		/// <summary>
		/// Receives informational text meant for the program's log.
		/// </summary>
		public delegate void LoggingHandlerEvent(string infoMessage);

		/// <summary>
		/// Receives exceptions raised while talking to Outlook.
		/// </summary>
		public delegate void ErrorHandlerEvent(System.Exception e);

		public delegate void SendEmailCompleteEvent();

		private OutlookHandler.LoggingHandlerEvent myLoggingHandlerEvent;

		private OutlookHandler.ErrorHandlerEvent myErrorHandlerEvent;

		private OutlookHandler.SendEmailCompleteEvent mySendEmailCompleteEvent;

		public List<string> EntryIDs;

		private Microsoft.Office.Interop.Outlook.Application myApplication;

		private NameSpace myNameSpace;

		private string outlookTempFolder;

		private System.Timers.Timer aTimer;

		private BackgroundWorker backgroundWorker;

		/// <summary>
		/// Held as the _Application interface rather than the Application coclass that
		/// myApplication uses.
		/// </summary>
		private _Application myApplicationTemp;

        public event OutlookHandler.LoggingHandlerEvent LoggingHandler
        {
            add
            {
            }
            remove
            {
            }
        }

        public event OutlookHandler.ErrorHandlerEvent ErrorHandler
        {
            add
            {
            }
            remove
            {
            }
        }

        public event OutlookHandler.SendEmailCompleteEvent SendEmailComplete
        {
            add
            {
            }
            remove
            {
            }
        }

		public string OutlookHandlerTempFolder
		{
			get
			{
				return "";
			}
		}

		public int IncomingEmailCount
		{
			get
			{
				return 0;
			}
		}

		public int UnReadEmailCount
		{
			get
			{
				return 0;
			}
		}

		public OutlookHandler()
		{
		}

		public string GetEmailAddress(string emailAddressID)
		{
			return "";
		}

		private void OnTimedEvent(object source, ElapsedEventArgs e)
		{
		}

		private void InitializeHandler()
		{
		}

		private void ProcessMailItem(MailItem mailItem)
		{
		}

		private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
		}

		private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
		}

		private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
		}

		public List<string> GetProfileAccountNames()
		{
			return null;
		}

		public MailItem CreateEmail()
		{
			return null;
		}

		public OutlookEmailWrapper GetEmail(int messageNum)
		{
			return null;
		}

		private MAPIFolder GetFolder(string folderName)
		{
			return null;
		}

		public List<OutlookEmailWrapper> GetEmails(string accountEmailAddress, out string errorMessage)
		{
			// C# requires every out parameter to be assigned before the method returns, so callers
			// always receive null here.
			errorMessage = null;
			return null;
		}

		public int[] GetNewEmails()
		{
			return null;
		}

		public void SendTestEmail(OutlookEmailWrapper wrapper, TestEmailEventArgs args)
		{
		}

        public void SendEmailAsync(OutlookEmailWrapper wrapper, string senderEmailAddress, out string errorMessage)
		{
			// The out parameter must be assigned on every return path, even for the asynchronous
			// send.
			errorMessage = null;
		}

		public void SendEmail(OutlookEmailWrapper wrapper, string senderEmailAddress, out string errorMessage)
		{
			errorMessage = null;
		}

		public void ReceiveTestEmail(TestEmailEventArgs testEmailEventArgs)
		{
		}

		private void LogInfo(string infoMessage)
		{
		}

		private void LogError(System.Exception e)
		{
		}

        /// <summary>
        /// Static, so it can be called without an OutlookHandler instance.
        /// </summary>
        public static void CancelProcessing()
		{
		}

		/// <summary>
		/// This overload identifies the message by ID together with the account's email address.
		/// </summary>
		public void DeleteEmail(string messageID, string accountEmailAddress, out string errorMessage)
		{
			errorMessage = null;
		}

		/// <summary>
		/// This overload identifies the message by its wrapper, for callers that already hold one.
		/// </summary>
		public void DeleteEmail(OutlookEmailWrapper wrapper, string accountEmailAddress, out string errorMessage)
		{
			errorMessage = null;
		}
	}
}
