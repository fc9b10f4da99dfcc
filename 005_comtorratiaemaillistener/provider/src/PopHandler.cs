using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using MailKit.Net.Pop3;
using MimeKit;

namespace com.torratia.emailprovider
{
    /// <summary>
    /// Email provider for POP3 servers. POP3 keeps no read flag, so the provider remembers the
    /// unique IDs (UIDL) of the messages it has read, per account, in a file under the
    /// application data folder.
    /// </summary>
    [PlugIn(Name = "POP3 Email Provider", Description = "Reads email from a POP3 server and sends it over SMTP", Author = "TorraTia.com")]
    public class PopHandler : MailServerHandler
    {
        private Pop3Client client;

        public override string Name { get { return "POP3 Email Provider"; } }
        public override string Description { get { return "Reads email from a POP3 server and sends it over SMTP"; } }

        protected override EmailServerType HandledServerType
        {
            get { return EmailServerType.POP; }
        }

        public override bool isConnected
        {
            get { return client != null && client.IsConnected && client.IsAuthenticated; }
        }

        protected override void OpenConnection(CancellationToken cancellationToken)
        {
            client = new Pop3Client();
            LogIn(client, cancellationToken);
        }

        /// <summary>Logs out, which also carries out the deletions made.</summary>
        public override void CloseCurrentConnection()
        {
            Pop3Client closing = client;
            client = null;
            LogOut(closing);
        }

        #region Read list

        /// <summary>The file with the unique IDs of the messages read from this account.</summary>
        private string ReadListPath
        {
            get
            {
                string name = string.Join("_", (userName + "@" + serverAddress + "_" + serverPort).Split(Path.GetInvalidFileNameChars()));
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorraTia.com", "EmailsRead", name + ".dat");
            }
        }

        private HashSet<string> LoadReadList()
        {
            string path = ReadListPath;
            return File.Exists(path) ? new HashSet<string>(File.ReadAllLines(path)) : new HashSet<string>();
        }

        private void SaveReadList(HashSet<string> readList)
        {
            string path = ReadListPath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, readList.ToArray());
        }

        #endregion

        protected override void ReadEmails(EmailReadStatusType emailReadStatus, List<TorraTiaMailMessage> messages, CancellationToken token)
        {
            HashSet<string> readList = LoadReadList();
            IList<string> uids = client.GetMessageUids(token);
            List<int> selected = new List<int>();
            for (int index = 0; index < uids.Count; index++)
            {
                if (IsWanted(emailReadStatus, readList.Contains(uids[index])))
                {
                    selected.Add(index);
                }
            }
            OnEmailIncomingTrace(string.Format("{0} of {1} messages to read", selected.Count, uids.Count));
            for (int i = 0; i < selected.Count; i++)
            {
                token.ThrowIfCancellationRequested();
                int index = selected[i];
                MimeMessage mimeMessage = client.GetMessage(index, token);
                if (OldestDate.HasValue && mimeMessage.Date.LocalDateTime < OldestDate.Value)
                {
                    continue;
                }
                messages.Add(ToTorraTiaMailMessage(mimeMessage, index + 1, true));
                readList.Add(uids[index]);
                SaveReadList(readList);
                OnEmailRead(i + 1, selected.Count);
            }
        }

        public override TorraTiaMailMessage GetEmail(int messageNumber, out string errorMessage)
        {
            return Read(() => ToTorraTiaMailMessage(client.GetMessage(messageNumber - 1, cancelSource.Token), messageNumber, true), out errorMessage);
        }

        public override TorraTiaMailMessage GetTop(int messageNumber, out string errorMessage)
        {
            return Read(() =>
            {
                using (Stream stream = client.GetStream(messageNumber - 1, true, cancelSource.Token))
                {
                    return ToTorraTiaMailMessage(MimeMessage.Load(stream), messageNumber, false);
                }
            }, out errorMessage);
        }

        /// <summary>Position (0-based) of the message with that Message-ID; throws when there is none.</summary>
        private int FindMessage(string messageID)
        {
            string wanted = NormalizeMessageID(messageID);
            for (int index = 0; index < client.Count; index++)
            {
                HeaderList headers = client.GetMessageHeaders(index, cancelSource.Token);
                if (NormalizeMessageID(headers[HeaderId.MessageId]) == wanted)
                {
                    return index;
                }
            }
            throw MessageNotFound(messageID);
        }

        public override TorraTiaMailMessage GetEmailByMessage(string messageID, out string errorMessage)
        {
            return Read(() =>
            {
                int index = FindMessage(messageID);
                return ToTorraTiaMailMessage(client.GetMessage(index, cancelSource.Token), index + 1, true);
            }, out errorMessage);
        }

        /// <summary>
        /// Deletes the message with that Message-ID. The connection is closed right after, as POP3
        /// carries out deletions only at logout; the next call connects again.
        /// </summary>
        public override void DeleteEmail(string messageID, out string errorMessage)
        {
            Run(() =>
            {
                client.DeleteMessage(FindMessage(messageID), cancelSource.Token);
                CloseCurrentConnection();
            }, out errorMessage);
        }

        /// <summary>Takes the message with that Message-ID off the read list.</summary>
        public override void MarkEmailUnread(string messageID, out string errorMessage)
        {
            Run(() =>
            {
                HashSet<string> readList = LoadReadList();
                readList.Remove(client.GetMessageUid(FindMessage(messageID), cancelSource.Token));
                SaveReadList(readList);
            }, out errorMessage);
        }

        public override EmailStats GetStats(out string errorMessage)
        {
            EmailStats stats = new EmailStats();
            Run(() =>
            {
                stats.numberOfEmailsInMailBox = client.Count;
                stats.mailBoxSize = client.GetMessageSizes(cancelSource.Token).Sum();
                stats.StatsRead = true;
            }, out errorMessage);
            return stats;
        }

        /// <summary>Forgets which messages were read; returns how many were marked read.</summary>
        public override int ResetEmailsRead()
        {
            HashSet<string> readList = LoadReadList();
            int count = readList.Count;
            SaveReadList(new HashSet<string>());
            return count;
        }
    }
}
