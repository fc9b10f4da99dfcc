/*
 * Lets the email listener read and send mail through the local Outlook client instead of a mail
 * server. Subscribe wires the listener's request events to handlers here, and EmailAccountAssign
 * picks the profile account and starts a once-a-minute Inbox poll on a background worker that logs
 * unread mail. Reads go through GetEmails, which saves each matching Inbox item as a file in a
 * temp folder; ToMailMessage turns that file into the listener's message type with an EntryID
 * header, which deletes use to find the item again. Sends build a new Outlook mail item, copy
 * recipients, body and attachments into it, and let Outlook send it. A static cancel flag stops
 * the item loops.
 */
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
namespace OutlookProvider
{
	[PlugIn(Name = "Outlook Email Provider", Description = "Reads and sends email through the local Outlook client", Author = "TorraTia.com")]
	public class OutlookHandler : EmailExtensionBase
	{
		public delegate void LoggingHandlerEvent(string infoMessage);

		public delegate void ErrorHandlerEvent(System.Exception e);

		public delegate void SendEmailCompleteEvent();

		/// <summary>
		/// Subscribers of LoggingHandler; LogInfo calls them before raising the base class's
		/// incoming trace event.
		/// </summary>
		private OutlookHandler.LoggingHandlerEvent myLoggingHandlerEvent;

		/// <summary>
		/// Subscribers of ErrorHandler; LogError calls them before raising the base class's warning
		/// event.
		/// </summary>
		private OutlookHandler.ErrorHandlerEvent myErrorHandlerEvent;

		/// <summary>
		/// Called when an asynchronous send finishes and when SendSavedEmails has gone through its
		/// whole batch.
		/// </summary>
		private OutlookHandler.SendEmailCompleteEvent mySendEmailCompleteEvent;

		/// <summary>
		/// EntryIDs of unread items already reported by ProcessMailItem; ResetEmailsRead empties it
		/// so the same items are reported again.
		/// </summary>
		public List<string> EntryIDs;

		/// <summary>
		/// The Outlook application object, created in InitializeHandler and used by CreateEmail to
		/// make new mail items.
		/// </summary>
		private Microsoft.Office.Interop.Outlook.Application myApplication;

		/// <summary>
		/// The MAPI namespace; it supplies accounts, default folders and items by EntryID, and
		/// isConnected treats it being set as being connected.
		/// </summary>
		private NameSpace myNameSpace;

		/// <summary>
		/// Folder under the system temp path where items are saved as .eml files and outgoing
		/// attachments are written.
		/// </summary>
		private string outlookTempFolder;

		/// <summary>
		/// Fires every 60000 ms, one minute, while enabled; Connect turns it on and
		/// CloseCurrentConnection turns it off.
		/// </summary>
		private System.Timers.Timer inboxPollTimer;

		/// <summary>
		/// Runs the Inbox poll off the timer thread and reports percent progress to the log.
		/// </summary>
		private BackgroundWorker backgroundWorker;

		/// <summary>
		/// The same object as myApplication, held through the _Application interface, which
		/// InitializeHandler uses for GetNamespace.
		/// </summary>
		private _Application myApplicationTemp;

		/// <summary>
		/// Set by CancelProcessing; the loops over mail items stop when they see it.
		/// </summary>
		private static volatile bool cancelRequested;

		/// <summary>
		/// The profile account this provider works for (the account's user name or email address).
		/// </summary>
		private string accountEmailAddress = "";

		/// <summary>
		/// The listener this provider answers, once subscribed.
		/// </summary>
		private ProcessEmail host;

        /// <summary>
        /// Custom accessors add and remove handlers on the private delegate field that LogInfo
        /// invokes; the two events below work the same way.
        /// </summary>
        public event OutlookHandler.LoggingHandlerEvent LoggingHandler
        {
            add
            {
                myLoggingHandlerEvent += value;
            }
            remove
            {
                myLoggingHandlerEvent -= value;
            }
        }

        public event OutlookHandler.ErrorHandlerEvent ErrorHandler
        {
            add
            {
                myErrorHandlerEvent += value;
            }
            remove
            {
                myErrorHandlerEvent -= value;
            }
        }

        public event OutlookHandler.SendEmailCompleteEvent SendEmailComplete
        {
            add
            {
                mySendEmailCompleteEvent += value;
            }
            remove
            {
                mySendEmailCompleteEvent -= value;
            }
        }

		public string OutlookHandlerTempFolder
		{
			get
			{
				return outlookTempFolder;
			}
		}

		/// <summary>
		/// Counts every item in the default Inbox, read or not and for any account, looked up
		/// afresh on each call.
		/// </summary>
		public int IncomingEmailCount
		{
			get
			{
				return GetFolder("Inbox").Items.Count;
			}
		}

		/// <summary>
		/// Outlook's own unread count for the default Inbox; it is not narrowed to the assigned
		/// account.
		/// </summary>
		public int UnReadEmailCount
		{
			get
			{
				return GetFolder("Inbox").UnReadItemCount;
			}
		}

		public override string Name
		{
			get { return "Outlook"; }
		}

		public override string Description
		{
			get { return "Email through the local Outlook client"; }
		}

		/// <summary>
		/// Creates the Outlook session objects at once; the poll timer stays off until Connect
		/// enables it.
		/// </summary>
		public OutlookHandler()
		{
			EntryIDs = new List<string>();
			InitializeHandler();
		}

		/// <summary>
		/// Matching ignores case. A name no account matches comes back unchanged, so an address
		/// given directly still works; e.g. "work" matching the display name "Work" returns that
		/// account's SMTP address.
		/// </summary>
		public string GetEmailAddress(string emailAddressID)
		{
			// An account of the profile named by its display name or address gives its SMTP address.
			foreach (Account account in myNameSpace.Accounts)
			{
				if (string.Compare(account.DisplayName, emailAddressID, true) == 0 ||
					string.Compare(account.SmtpAddress, emailAddressID, true) == 0)
				{
					return account.SmtpAddress;
				}
			}
			return emailAddressID;
		}

		private void inboxPollTimer_Elapsed(object source, ElapsedEventArgs e)
		{
			// Polls the Inbox on the worker unless the previous poll is still running.
			if (!backgroundWorker.IsBusy)
			{
				// RunWorkerAsync throws while the worker is busy, which the IsBusy check prevents
				// when a poll runs longer than a minute.
				backgroundWorker.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Creates the Outlook session, temp folder, poll worker and timer; the constructor calls
		/// it, and Connect calls it again if the namespace is null.
		/// </summary>
		private void InitializeHandler()
		{
			myApplication = new Microsoft.Office.Interop.Outlook.Application();
			myApplicationTemp = myApplication;
			myNameSpace = myApplicationTemp.GetNamespace("MAPI");

			outlookTempFolder = Path.Combine(Path.GetTempPath(), "OutlookHandler");
			// CreateDirectory does nothing if the folder already exists, so repeated
			// initialisation reuses it.
			Directory.CreateDirectory(outlookTempFolder);

			backgroundWorker = new BackgroundWorker();
			// Required for the ReportProgress calls in BackgroundWorker_DoWork, which throw
			// without it.
			backgroundWorker.WorkerReportsProgress = true;
			backgroundWorker.WorkerSupportsCancellation = true;
			backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
			backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);
			backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);

			// A new System.Timers.Timer starts disabled, so no poll runs until Connect sets
			// Enabled.
			inboxPollTimer = new System.Timers.Timer(60000);
			inboxPollTimer.Elapsed += new ElapsedEventHandler(inboxPollTimer_Elapsed);
		}

		private void ProcessMailItem(MailItem mailItem)
		{
			// Remembers an unread item once, so each new mail is reported a single time.
			if (!EntryIDs.Contains(mailItem.EntryID))
			{
				EntryIDs.Add(mailItem.EntryID);
				// Goes to LoggingHandler subscribers and to the listener's incoming trace.
				LogInfo(string.Format("New email from {0}: {1}", mailItem.SenderEmailAddress, mailItem.Subject));
			}
		}

		private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Runs once per ReportProgress call of the poll, so the log gets one line per Inbox
			// item.
			LogInfo(string.Format("Checked {0}% of the Inbox", e.ProgressPercentage));
		}

		private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// An exception thrown in DoWork arrives here as e.Error rather than escaping on the
			// worker thread.
			if (e.Error != null)
			{
				LogError(e.Error);
			}
		}

		/// <summary>
		/// Walks the Inbox by 1-based index; the as-cast yields null for items that are not mail
		/// items, such as meeting requests, and those are skipped.
		/// </summary>
		private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			Items items = GetFolder("Inbox").Items;
			int count = items.Count;
			// The cancel flag is checked before each item, so a cancel stops the poll at the next
			// item.
			for (int i = 1; i <= count && !cancelRequested; i++)
			{
				MailItem mailItem = items[i] as MailItem;
				if (mailItem != null && mailItem.UnRead)
				{
					ProcessMailItem(mailItem);
				}
				// Percent of items checked, rounded down by integer division: with 8 items, item 2
				// reports 2 * 100 / 8 = 25 and item 8 reports 100. count is at least 1 inside the
				// loop, so there is no division by zero.
				backgroundWorker.ReportProgress(i * 100 / count);
			}
		}

		/// <summary>
		/// Display names of all accounts in the Outlook profile, in the namespace's order.
		/// </summary>
		public List<string> GetProfileAccountNames()
		{
			List<string> names = new List<string>();
			foreach (Account account in myNameSpace.Accounts)
			{
				names.Add(account.DisplayName);
			}
			return names;
		}

		public MailItem CreateEmail()
		{
			// A new unsent mail item; nothing is saved or sent until the caller does so.
			return (MailItem)myApplication.CreateItem(OlItemType.olMailItem);
		}

		public OutlookEmailWrapper GetEmail(int messageNum)
		{
			// Message numbers count from 1, as Outlook's collections do.
			Items items = GetFolder("Inbox").Items;
			// Out-of-range numbers, including 0 and any number on an empty Inbox, give null, which
			// GetEmailMessage turns into an error message.
			if (messageNum < 1 || messageNum > items.Count)
			{
				return null;
			}
			// Wrap saves the item to the temp folder before the wrapper is returned.
			return Wrap((MailItem)items[messageNum]);
		}

		/// <summary>
		/// Maps a name to the profile's default folder of that kind; matching is case-sensitive,
		/// and any other name, "Inbox" included, gives the Inbox.
		/// </summary>
		private MAPIFolder GetFolder(string folderName)
		{
			switch (folderName)
			{
				case "Outbox":
					return myNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);
				case "Sent Items":
					return myNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
				case "Deleted Items":
					return myNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
				default:
					return myNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
			}
		}

		/// <summary>
		/// Saves the item's whole message into the temp folder, so it can be read as a message file.
		/// </summary>
		private OutlookEmailWrapper Wrap(MailItem mailItem)
		{
			OutlookEmailWrapper wrapper = new OutlookEmailWrapper(mailItem);
			// The file is named by the item's EntryID, so saving the same item again overwrites
			// the same file; e.g. EntryID ABC gives ABC.eml in the OutlookHandler temp folder.
			wrapper.MessagePath = Path.Combine(outlookTempFolder, mailItem.EntryID + ".eml");
			mailItem.SaveAs(wrapper.MessagePath);
			return wrapper;
		}

		/// <summary>
		/// Returns whatever was collected before an error; the error goes to errorMessage and
		/// LogError instead of being thrown to the caller.
		/// </summary>
		public List<OutlookEmailWrapper> GetEmails(string accountEmailAddress, out string errorMessage)
		{
			errorMessage = "";
			List<OutlookEmailWrapper> emails = new List<OutlookEmailWrapper>();
			try
			{
				// With an account named, only the Inbox items addressed to it belong to this account.
				foreach (MailItem mailItem in GetFolder("Inbox").Items)
				{
					if (cancelRequested)
					{
						break;
					}
					// An empty address takes every Inbox item; otherwise the address must occur,
					// ignoring case, somewhere in the To and CC text joined with a comma, as a
					// substring match.
					if (string.IsNullOrEmpty(accountEmailAddress) ||
						(mailItem.To + "," + mailItem.CC).IndexOf(accountEmailAddress, StringComparison.OrdinalIgnoreCase) >= 0)
					{
						emails.Add(Wrap(mailItem));
					}
				}
			}
			catch (System.Exception ex)
			{
				LogError(ex);
				errorMessage = ex.Message;
			}
			return emails;
		}

		/// <summary>
		/// 1-based Inbox positions of unread items, in the numbering GetEmail takes; e.g. if items
		/// 2 and 5 are unread, this returns {2, 5}.
		/// </summary>
		public int[] GetNewEmails()
		{
			List<int> messageNumbers = new List<int>();
			Items items = GetFolder("Inbox").Items;
			for (int i = 1; i <= items.Count; i++)
			{
				if (((MailItem)items[i]).UnRead)
				{
					messageNumbers.Add(i);
				}
			}
			return messageNumbers.ToArray();
		}

		public void SendTestEmail(OutlookEmailWrapper wrapper, TestEmailEventArgs args)
		{
			// The test mail goes from the account to itself, to be found again by ReceiveTestEmail.
			string errorMessage;
			wrapper.OutlookEmailItem.To = args.Emailsettings.EmailAddress;
			// ReceiveTestEmail looks for the mail by this same subject.
			wrapper.OutlookEmailItem.Subject = TestEmailSubject;
			wrapper.OutlookEmailItem.Body = "This is a test email sent by EFTP Server through Outlook.";
			SendEmail(wrapper, args.Emailsettings.EmailAddress, out errorMessage);
			// Passed is set when SendEmail left errorMessage empty, which it does on success.
			args.Passed = errorMessage.Length == 0;
			args.EmailServerErrorMessage = errorMessage;
		}

        public void SendEmailAsync(OutlookEmailWrapper wrapper, string senderEmailAddress, out string errorMessage)
		{
			// The send runs on a worker; SendEmailComplete tells when it is done and LogError
			// reports a failure.
			errorMessage = "";
			// A new worker per call, so sends do not wait on each other or on the poll worker.
			BackgroundWorker sendWorker = new BackgroundWorker();
			sendWorker.DoWork += delegate (object sender, DoWorkEventArgs e)
			{
				string sendError;
				SendEmail(wrapper, senderEmailAddress, out sendError);
				if (sendError.Length > 0)
				{
					// Throwing turns SendEmail's error text into e.Error for the completed handler
					// below.
					throw new InvalidOperationException(sendError);
				}
			};
			sendWorker.RunWorkerCompleted += delegate (object sender, RunWorkerCompletedEventArgs e)
			{
				if (e.Error != null)
				{
					LogError(e.Error);
				}
				// Raised after both successful and failed sends.
				if (mySendEmailCompleteEvent != null)
				{
					mySendEmailCompleteEvent();
				}
			};
			sendWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Reports failure through errorMessage and LogError rather than throwing; an empty
		/// errorMessage means Send returned without error.
		/// </summary>
		public void SendEmail(OutlookEmailWrapper wrapper, string senderEmailAddress, out string errorMessage)
		{
			errorMessage = "";
			try
			{
				// With no sender given, Outlook sends from its default account; otherwise the mail
				// goes out on behalf of that name.
				if (!string.IsNullOrEmpty(senderEmailAddress))
				{
					wrapper.OutlookEmailItem.SentOnBehalfOfName = senderEmailAddress;
				}
				wrapper.OutlookEmailItem.Send();
				LogInfo(string.Format("Sent email to {0}: {1}", wrapper.OutlookEmailItem.To, wrapper.OutlookEmailItem.Subject));
			}
			catch (System.Exception ex)
			{
				LogError(ex);
				errorMessage = ex.Message;
			}
		}

		/// <summary>
		/// Fails unless an Inbox item addressed to the test account carries the test subject; the
		/// first such item is deleted, so a later test must find a newly sent one.
		/// </summary>
		public override void ReceiveTestEmail(TestEmailEventArgs testEmailEventArgs)
		{
			string errorMessage;
			testEmailEventArgs.Passed = false;
			foreach (OutlookEmailWrapper wrapper in GetEmails(testEmailEventArgs.Emailsettings.EmailAddress, out errorMessage))
			{
				if (wrapper.OutlookEmailItem.Subject == TestEmailSubject)
				{
					testEmailEventArgs.Passed = true;
					DeleteEmail(wrapper, testEmailEventArgs.Emailsettings.EmailAddress, out errorMessage);
					break;
				}
			}
			// When the mail is not found, any read error from GetEmails is appended to the
			// message.
			testEmailEventArgs.EmailServerErrorMessage = testEmailEventArgs.Passed ? "" : "The test email was not found in the Outlook Inbox. " + errorMessage;
		}

		/// <summary>
		/// Forwards info both to LoggingHandler subscribers and to the base class's incoming trace
		/// event, which Subscribe wires to the listener.
		/// </summary>
		private void LogInfo(string infoMessage)
		{
			if (myLoggingHandlerEvent != null)
			{
				myLoggingHandlerEvent(infoMessage);
			}
			OnEmailIncomingTrace(infoMessage);
		}

		/// <summary>
		/// Each failure goes to ErrorHandler subscribers and, as a warning carrying the exception
		/// message, to the base class's warning event.
		/// </summary>
		private void LogError(System.Exception e)
		{
			if (myErrorHandlerEvent != null)
			{
				myErrorHandlerEvent(e);
			}
			OnEmailWarning("Outlook error", e.Message);
		}

        /// <summary>
        /// Static, so the flag is shared by every handler in the process; EmailAccountAssign clears
        /// it.
        /// </summary>
        public static void CancelProcessing()
		{
			cancelRequested = true;
		}

		/// <summary>
		/// Finds the item anywhere in the session by its EntryID and deletes it; lookup and delete
		/// failures come back in errorMessage.
		/// </summary>
		public void DeleteEmail(string messageID, string accountEmailAddress, out string errorMessage)
		{
			errorMessage = "";
			try
			{
				((MailItem)myNameSpace.GetItemFromID(messageID)).Delete();
			}
			catch (System.Exception ex)
			{
				LogError(ex);
				errorMessage = ex.Message;
			}
		}

		/// <summary>
		/// Deletes the wrapped item directly, reporting errors the same way.
		/// </summary>
		public void DeleteEmail(OutlookEmailWrapper wrapper, string accountEmailAddress, out string errorMessage)
		{
			errorMessage = "";
			try
			{
				wrapper.OutlookEmailItem.Delete();
			}
			catch (System.Exception ex)
			{
				LogError(ex);
				errorMessage = ex.Message;
			}
		}

		#region EmailExtensionBase: the listener's provider contract

		/// <summary>
		/// Claims a server type whose ServerID equals the OUTLOOK enum name, ignoring case; a null
		/// type is not claimed.
		/// </summary>
		public override bool ThisServerType(ServerType requestedServerType)
		{
			return requestedServerType != null &&
				string.Compare(requestedServerType.ServerID, EmailServerType.OUTLOOK.ToString(), true) == 0;
		}

		/// <summary>
		/// The host must be a ProcessEmail or the cast throws. The first four lines forward this
		/// provider's events to the listener; the rest route the listener's requests here. GetEmail
		/// and GetTop share one handler, and SendEmail and SendEmailAsync are both handled by
		/// SendEmailMessage.
		/// </summary>
		public override void Subscribe(object host)
		{
			ProcessEmail processEmail = (ProcessEmail)host;
			this.host = processEmail;
			EmailWarning += new EmailWarningHandler(processEmail.emailExtension_EmailWarning);
			EmailRead += new EmailExtension_EmailReadHandler(processEmail.emailExtension_EmailRead);
			EmailIncomingTrace += new EmailTraceHandler(processEmail.emailExtension_EmailIncomingTrace);
			EmailOutgoingTrace += new EmailTraceHandler(processEmail.emailExtension_EmailOutgoingTrace);
			processEmail.EmailAccountAssign += new EventDelegates.EmailAccountAssignEvent(EmailAccountAssign);
			processEmail.DeleteEmailByMessageID += new EventDelegates.DeleteEmailByMessageIDEvent(DeleteEmail);
			processEmail.DeleteEmail += new EventDelegates.DeleteEmailEvent(DeleteEmailMessage);
			processEmail.GetEmails += new EventDelegates.GetEmailsEvent(GetEmailMessages);
			processEmail.GetEmail += new EventDelegates.GetEmailEvent(GetEmailMessage);
			processEmail.GetTop += new EventDelegates.GetTopEvent(GetEmailMessage);
			processEmail.GetEmailByMessage += new EventDelegates.GetEmailByMessageEvent(GetEmailMessageByID);
			processEmail.GetStats += new EventDelegates.GetStatsEvent(GetStats);
			processEmail.CloseCurrentConnection += new EventDelegates.CloseCurrentConnectionEvent(CloseCurrentConnection);
			processEmail.SendEmail += new EventDelegates.SendEmailEvent(SendEmailMessage);
			processEmail.SendEmailAsync += new EventDelegates.SendEmailEvent(SendEmailMessage);
			processEmail.SendSavedEmailsAsync += new EventDelegates.SendSavedEmailsEvent(SendSavedEmails);
			processEmail.SendTestEmail += new EventDelegates.SendTestEmailEvent(SendTestEmail);
			processEmail.ReceiveTestEmail += new EventDelegates.ReceiveTestEmailEvent(ReceiveTestEmail);
			processEmail.ResetEmailsReadEvent += new ResetEmailsReadHandler(ResetEmailsRead);
			processEmail.EmailProccessingCancel += new EmailProcessingCancelHandler(EmailProcessingCancelEvent);
		}

		/// <summary>
		/// Outlook holds the connection settings itself; the account's user name (or address)
		/// names the profile account whose mail is read.
		/// </summary>
		public override void EmailAccountAssign(string serverAddress, int serverPort, bool useSSL, string userName, string userPassword, int readTimeOutSeconds, int numDaysBack, out string errorMessage)
		{
			// A user name matching a profile account becomes that account's SMTP address,
			// otherwise it is kept as given; a null name becomes empty, which makes GetEmails take
			// the whole Inbox.
			accountEmailAddress = GetEmailAddress(userName ?? "");
			// Clears an earlier cancel so reads and polls for the new account run.
			cancelRequested = false;
			Connect(out errorMessage);
		}

		/// <summary>
		/// Opens no server connection: it makes sure the Outlook session exists and starts the poll
		/// timer, returning false with the message if either throws.
		/// </summary>
		public override bool Connect(out string errorMessage)
		{
			errorMessage = "";
			try
			{
				if (myNameSpace == null)
				{
					InitializeHandler();
				}
				inboxPollTimer.Enabled = true;
				return true;
			}
			catch (System.Exception ex)
			{
				LogError(ex);
				errorMessage = ex.Message;
				return false;
			}
		}

		public override bool isConnected
		{
			// True once the Outlook session objects exist; whether the poll timer runs plays no
			// part.
			get { return myNameSpace != null; }
		}

		public override void CloseCurrentConnection()
		{
			// Stops polling only; the Outlook session stays open and reads still work.
			inboxPollTimer.Enabled = false;
		}

		public override void CancelEmailProcessing()
		{
			// Both cancel paths set the shared static flag.
			CancelProcessing();
		}

		public override void EmailProcessingCancelEvent(object source, EmailCancelReasonType emailCancelReason)
		{
			CancelProcessing();
		}

		public override void DeleteEmail(string messageID, out string errorMessage)
		{
			// messageID is taken as an Outlook EntryID here.
			DeleteEmail(messageID, accountEmailAddress, out errorMessage);
		}

		private void DeleteEmailMessage(TorraTiaMailMessage message, out string errorMessage)
		{
			// Messages built by ToMailMessage carry the EntryID header; for any other message its
			// Message-ID is used as the EntryID.
			DeleteEmail(message.GetHeaderField(OutlookEntryIDHeader) ?? message.MessageId, accountEmailAddress, out errorMessage);
		}

		/// <summary>
		/// Marks every Inbox item unread again; returns how many were reset.
		/// </summary>
		public override int ResetEmailsRead()
		{
			int reset = 0;
			// Covers the whole default Inbox, not only the assigned account's mail.
			foreach (MailItem mailItem in GetFolder("Inbox").Items)
			{
				if (!mailItem.UnRead)
				{
					mailItem.UnRead = true;
					reset++;
				}
			}
			// Clearing EntryIDs lets the next poll log these items as new again.
			EntryIDs.Clear();
			return reset;
		}

		/// <summary>
		/// Counts and sizes the account's mail by saving each item and summing the file lengths;
		/// e.g. files of 2000 and 3500 bytes give 2 emails and 5500 bytes. StatsRead is set only
		/// when the listing had no error; a failure while sizing leaves it unset and its message in
		/// errorMessage.
		/// </summary>
		public override EmailExtensionBase.EmailStats GetStats(out string errorMessage)
		{
			errorMessage = "";
			EmailExtensionBase.EmailStats stats = new EmailExtensionBase.EmailStats();
			try
			{
				foreach (OutlookEmailWrapper wrapper in GetEmails(accountEmailAddress, out errorMessage))
				{
					stats.numberOfEmailsInMailBox++;
					stats.mailBoxSize += (int)new FileInfo(wrapper.MessagePath).Length;
				}
				stats.StatsRead = errorMessage.Length == 0;
			}
			catch (System.Exception ex)
			{
				errorMessage = ex.Message;
			}
			return stats;
		}

		/// <summary>Header carrying the Outlook EntryID on the messages handed to the listener.</summary>
		private const string OutlookEntryIDHeader = "X-Outlook-EntryID";

		/// <summary>
		/// Loads the saved file as the message content and adds the EntryID header so
		/// DeleteEmailMessage can find the item again; it is marked fully retrieved since the whole
		/// file was read.
		/// </summary>
		private TorraTiaMailMessage ToMailMessage(OutlookEmailWrapper wrapper, int messageNum)
		{
			Chilkat.Email email = new Chilkat.Email();
			email.SetEmlContent(File.ReadAllText(wrapper.MessagePath));
			email.AddHeaderField(OutlookEntryIDHeader, wrapper.ID);
			TorraTiaMailMessage message = new TorraTiaMailMessage(email, messageNum);
			message.EmailFullyRetrieved = true;
			return message;
		}

		/// <summary>
		/// New keeps only unread items, Read only read ones, and any other status keeps all.
		/// Message numbers are 1-based positions in the account's list, so skipped items leave
		/// gaps; e.g. with item 1 read, item 2 unread and status New, only message 2 is returned.
		/// </summary>
		private List<TorraTiaMailMessage> GetEmailMessages(bool retrieveAllMessageParts, EmailExtensionBase.EmailReadStatusType emailReadStatus, out string errorMessage)
		{
			List<TorraTiaMailMessage> messages = new List<TorraTiaMailMessage>();
			List<OutlookEmailWrapper> wrappers = GetEmails(accountEmailAddress, out errorMessage);
			for (int i = 0; i < wrappers.Count; i++)
			{
				MailItem mailItem = wrappers[i].OutlookEmailItem;
				if ((emailReadStatus == EmailReadStatusType.New && !mailItem.UnRead) ||
					(emailReadStatus == EmailReadStatusType.Read && mailItem.UnRead))
				{
					continue;
				}
				messages.Add(ToMailMessage(wrappers[i], i + 1));
				// Progress goes to the listener as position and total, with skipped items still
				// counted in the total.
				OnEmailRead(i + 1, wrappers.Count);
				// Handing a mail to the listener reads it, as opening it in Outlook would.
				ProcessMailItem(mailItem);
				// Once read, the mail is skipped by later New requests and by the poll.
				mailItem.UnRead = false;
			}
			return messages;
		}

		/// <summary>
		/// The number is a 1-based position in the whole Inbox; out-of-range numbers give null with
		/// an error message.
		/// </summary>
		private TorraTiaMailMessage GetEmailMessage(int messageNumber, out string errorMessage)
		{
			errorMessage = "";
			OutlookEmailWrapper wrapper = GetEmail(messageNumber);
			if (wrapper == null)
			{
				errorMessage = string.Format("There is no email number {0} in the Outlook Inbox", messageNumber);
				return null;
			}
			return ToMailMessage(wrapper, messageNumber);
		}

		/// <summary>
		/// Any lookup, cast or save failure returns null with the exception text; the message
		/// number is 0 since the item is found by ID, not position.
		/// </summary>
		private TorraTiaMailMessage GetEmailMessageByID(string messageID, out string errorMessage)
		{
			errorMessage = "";
			try
			{
				return ToMailMessage(Wrap((MailItem)myNameSpace.GetItemFromID(messageID)), 0);
			}
			catch (System.Exception ex)
			{
				errorMessage = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// Outlook sends through its own account; the server settings are not used.
		/// </summary>
		private void SendEmailMessage(string serverAddress, int serverPort, bool useSSL, string serverUserID, string serverPassword, TorraTiaMailMessage message, out string errorMessage)
		{
			OutlookEmailWrapper wrapper = new OutlookEmailWrapper(CreateEmail());
			MailItem mailItem = wrapper.OutlookEmailItem;
			// Recipients are joined with semicolons, the separator Outlook takes in To.
			mailItem.To = string.Join(";", message.Recipients.ToArray());
			mailItem.Subject = message.Subject;
			// The HTML body is used when present; otherwise the plain text body is.
			string html = message.GetHtmlBody();
			if (!string.IsNullOrEmpty(html))
			{
				mailItem.HTMLBody = html;
			}
			else
			{
				mailItem.Body = message.GetBody();
			}
			for (int i = 0; i < message.NumMixedParts; i++)
			{
				Chilkat.Email part = message.GetMixedPart(i);
				// Each attachment gets its own new GUID-named folder, so two attachments with the
				// same file name do not overwrite each other; Path.GetFileName drops any directory
				// part of the name.
				string attachmentPath = Path.Combine(outlookTempFolder, Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(attachmentPath);
				attachmentPath = Path.Combine(attachmentPath, Path.GetFileName(part.AttachmentFilename));
				part.SaveAttachedFile(attachmentPath);
				mailItem.Attachments.Add(attachmentPath);
			}
			// The message's From address, when set, becomes the on-behalf-of sender.
			SendEmail(wrapper, message.FromAddress, out errorMessage);
		}

		/// <summary>
		/// Sends each saved email in turn, records Success or Failed with a response line, reports
		/// each result to the listener, then reports the whole batch once at the end.
		/// </summary>
		private void SendSavedEmails(SavedEmail[] savedEmails)
		{
			foreach (SavedEmail savedEmail in savedEmails)
			{
				string errorMessage;
				try
				{
					SendEmailMessage(savedEmail.ServerAddress, savedEmail.ServerPort, savedEmail.UseSSL, savedEmail.UserID, savedEmail.Password, savedEmail.Message, out errorMessage);
				}
				catch (System.Exception ex)
				{
					// Only exceptions escaping SendEmailMessage are stored on the saved email;
					// errors SendEmail catches itself show only in errorMessage.
					errorMessage = ex.Message;
					savedEmail.MessageException = ex;
				}
				savedEmail.SendState = errorMessage.Length == 0 ? SavedEmail.SendStateType.Success : SavedEmail.SendStateType.Failed;
				// ResponseMessages can arrive null, so the list is created before the first line
				// is added.
				if (savedEmail.ResponseMessages == null)
				{
					savedEmail.ResponseMessages = new List<string>();
				}
				savedEmail.ResponseMessages.Add(errorMessage.Length == 0 ? "Sent through Outlook" : errorMessage);
				// Passing MessageException as the error makes smtpClient_SendCompleted log it and
				// hand it on to the host.
				smtpClient_SendCompleted(savedEmail, new AsyncCompletedEventArgs(savedEmail.MessageException, false, savedEmail));
			}
			smtpClient_AllEmailsSent(this, new AsyncCompletedEventArgs(null, false, savedEmails));
		}

		/// <summary>
		/// Hides the base SendTestEmail with the handler the listener's event calls; each test
		/// starts from a new empty mail item.
		/// </summary>
		private new void SendTestEmail(TestEmailEventArgs testEmailEventArgs)
		{
			SendTestEmail(new OutlookEmailWrapper(CreateEmail()), testEmailEventArgs);
		}

		/// <summary>
		/// Logs a failed send and passes the result on to the subscribed listener; before Subscribe
		/// there is no host, so only the logging runs.
		/// </summary>
		public override void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				LogError(e.Error);
			}
			if (host != null)
			{
				host.smtpClient_SendCompleted(sender, e);
			}
		}

		public override void smtpClient_AllEmailsSent(object sender, AsyncCompletedEventArgs e)
		{
			// Raises SendEmailComplete for this class's subscribers first, then tells the listener
			// the batch is done.
			if (mySendEmailCompleteEvent != null)
			{
				mySendEmailCompleteEvent();
			}
			if (host != null)
			{
				host.smtpClient_AllEmailsSent(sender, e);
			}
		}

		#endregion
	}
}
