using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MimeKit;

namespace com.torratia.emailprovider
{
    /// <summary>
    /// Email provider for IMAP servers, working on the INBOX. The read status is the server's
    /// \Seen flag, which the provider sets on each message it reads.
    /// </summary>
    [PlugIn(Name = "IMAP Email Provider", Description = "Reads email from an IMAP server and sends it over SMTP", Author = "TorraTia.com")]
    public class ImapHandler : MailServerHandler
    {
        private ImapClient client;

        public override string Name { get { return "IMAP Email Provider"; } }
        public override string Description { get { return "Reads email from an IMAP server and sends it over SMTP"; } }

        protected override EmailServerType HandledServerType
        {
            get { return EmailServerType.IMAP; }
        }

        public override bool isConnected
        {
            get { return client != null && client.IsConnected && client.IsAuthenticated && client.Inbox.IsOpen; }
        }

        private IMailFolder Inbox
        {
            get { return client.Inbox; }
        }

        protected override void OpenConnection(CancellationToken cancellationToken)
        {
            client = new ImapClient();
            LogIn(client, cancellationToken);
            client.Inbox.Open(FolderAccess.ReadWrite, cancellationToken);
        }

        public override void CloseCurrentConnection()
        {
            ImapClient closing = client;
            client = null;
            LogOut(closing);
        }

        protected override void ReadEmails(EmailReadStatusType emailReadStatus, List<TorraTiaMailMessage> messages, CancellationToken token)
        {
            IList<IMessageSummary> summaries = Inbox.Count == 0 ? new List<IMessageSummary>()
                : Inbox.Fetch(0, -1, MessageSummaryItems.UniqueId | MessageSummaryItems.Flags | MessageSummaryItems.InternalDate, token);
            List<IMessageSummary> selected = summaries.Where(summary =>
            {
                bool read = summary.Flags.HasValue && summary.Flags.Value.HasFlag(MessageFlags.Seen);
                return IsWanted(emailReadStatus, read) && (!OldestDate.HasValue || !summary.InternalDate.HasValue || summary.InternalDate.Value.LocalDateTime >= OldestDate.Value);
            }).ToList();
            OnEmailIncomingTrace(string.Format("{0} of {1} messages to read", selected.Count, summaries.Count));
            for (int i = 0; i < selected.Count; i++)
            {
                token.ThrowIfCancellationRequested();
                MimeMessage mimeMessage = Inbox.GetMessage(selected[i].UniqueId, token);
                messages.Add(ToTorraTiaMailMessage(mimeMessage, selected[i].Index + 1, true));
                Inbox.AddFlags(selected[i].UniqueId, MessageFlags.Seen, true, token);
                OnEmailRead(i + 1, selected.Count);
            }
        }

        public override TorraTiaMailMessage GetEmail(int messageNumber, out string errorMessage)
        {
            return Read(() => ToTorraTiaMailMessage(Inbox.GetMessage(messageNumber - 1, cancelSource.Token), messageNumber, true), out errorMessage);
        }

        public override TorraTiaMailMessage GetTop(int messageNumber, out string errorMessage)
        {
            return Read(() =>
            {
                HeaderList headers = Inbox.GetHeaders(messageNumber - 1, cancelSource.Token);
                MimeMessage mimeMessage = new MimeMessage();
                mimeMessage.Headers.Clear();
                foreach (Header header in headers)
                {
                    mimeMessage.Headers.Add(header);
                }
                return ToTorraTiaMailMessage(mimeMessage, messageNumber, false);
            }, out errorMessage);
        }

        /// <summary>The messages with that Message-ID; throws when there is none.</summary>
        private IList<UniqueId> FindMessage(string messageID)
        {
            IList<UniqueId> uids = Inbox.Search(SearchQuery.HeaderContains("Message-ID", NormalizeMessageID(messageID)), cancelSource.Token);
            if (uids.Count == 0)
            {
                throw MessageNotFound(messageID);
            }
            return uids;
        }

        public override TorraTiaMailMessage GetEmailByMessage(string messageID, out string errorMessage)
        {
            return Read(() =>
            {
                IList<UniqueId> uids = FindMessage(messageID);
                IMessageSummary summary = Inbox.Fetch(new[] { uids[0] }, MessageSummaryItems.UniqueId, cancelSource.Token).First();
                return ToTorraTiaMailMessage(Inbox.GetMessage(uids[0], cancelSource.Token), summary.Index + 1, true);
            }, out errorMessage);
        }

        /// <summary>Deletes the message with that Message-ID (flags it deleted and expunges).</summary>
        public override void DeleteEmail(string messageID, out string errorMessage)
        {
            Run(() =>
            {
                Inbox.AddFlags(FindMessage(messageID), MessageFlags.Deleted, true, cancelSource.Token);
                Inbox.Expunge(cancelSource.Token);
            }, out errorMessage);
        }

        /// <summary>Takes the \Seen flag off the message with that Message-ID.</summary>
        public override void MarkEmailUnread(string messageID, out string errorMessage)
        {
            Run(() => Inbox.RemoveFlags(FindMessage(messageID), MessageFlags.Seen, true, cancelSource.Token), out errorMessage);
        }

        public override EmailStats GetStats(out string errorMessage)
        {
            EmailStats stats = new EmailStats();
            Run(() =>
            {
                client.NoOp(cancelSource.Token);
                stats.numberOfEmailsInMailBox = Inbox.Count;
                stats.mailBoxSize = Inbox.Count == 0 ? 0
                    : Inbox.Fetch(0, -1, MessageSummaryItems.Size, cancelSource.Token).Sum(summary => (int)(summary.Size ?? 0));
                stats.StatsRead = true;
            }, out errorMessage);
            return stats;
        }

        /// <summary>Marks every read message unread again; returns how many.</summary>
        public override int ResetEmailsRead()
        {
            string errorMessage;
            if (!Connect(out errorMessage))
            {
                return 0;
            }
            IList<UniqueId> uids = Inbox.Search(SearchQuery.Seen, cancelSource.Token);
            if (uids.Count > 0)
            {
                Inbox.RemoveFlags(uids, MessageFlags.Seen, true, cancelSource.Token);
            }
            return uids.Count;
        }
    }
}
