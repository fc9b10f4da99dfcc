// Stand-in for Microsoft.Office.Interop.Outlook (the COM interop of the Outlook mail client, a host
// program that can't be had here). Only the types and members the Outlook provider (009) uses.
// The "profile" is a local folder: OUTLOOK_STANDIN_FOLDER, or <LocalApplicationData>/Outlook Stand-in.
// Each mail folder (Inbox, Outbox, Sent Items, Deleted Items) is a sub-folder holding one .eml file per
// item; the EntryID is the file name without ".eml". Accounts.txt in the root lists the profile's
// accounts, one "DisplayName|SmtpAddress" per line. Sending files the message into Sent Items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6
    }

    public enum OlItemType
    {
        olMailItem = 0
    }

    public interface _Application
    {
        NameSpace GetNamespace(string type);
        object CreateItem(OlItemType itemType);
    }

    public class Application : _Application
    {
        private readonly NameSpace session;

        public Application()
        {
            string root = Environment.GetEnvironmentVariable("OUTLOOK_STANDIN_FOLDER");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Outlook Stand-in");
            }
            session = new NameSpace(root);
        }

        public NameSpace GetNamespace(string type)
        {
            return session;
        }

        public object CreateItem(OlItemType itemType)
        {
            return new MailItem(session, null);
        }
    }

    public class NameSpace
    {
        internal readonly string Root;

        internal NameSpace(string root)
        {
            Root = root;
            Directory.CreateDirectory(root);
        }

        public Accounts Accounts
        {
            get
            {
                Accounts accounts = new Accounts();
                string file = Path.Combine(Root, "Accounts.txt");
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] parts = line.Split('|');
                        if (parts[0].Trim().Length == 0) continue;
                        accounts.Add(new Account(parts[0].Trim(), parts.Length > 1 ? parts[1].Trim() : parts[0].Trim()));
                    }
                }
                return accounts;
            }
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            switch (folderType)
            {
                case OlDefaultFolders.olFolderDeletedItems: return new MAPIFolder(this, "Deleted Items");
                case OlDefaultFolders.olFolderOutbox: return new MAPIFolder(this, "Outbox");
                case OlDefaultFolders.olFolderSentMail: return new MAPIFolder(this, "Sent Items");
                default: return new MAPIFolder(this, "Inbox");
            }
        }

        /// <summary>
        /// Finds an item by its EntryID in any folder of the profile.
        /// </summary>
        public object GetItemFromID(string entryID, object entryIDStore = null)
        {
            foreach (string folder in Directory.GetDirectories(Root))
            {
                string file = Path.Combine(folder, entryID + ".eml");
                if (File.Exists(file))
                {
                    return new MailItem(this, file);
                }
            }
            throw new ArgumentException("The item could not be found: " + entryID);
        }
    }

    public class Account
    {
        public Account(string displayName, string smtpAddress)
        {
            DisplayName = displayName;
            SmtpAddress = smtpAddress;
        }

        public string DisplayName { get; private set; }
        public string SmtpAddress { get; private set; }
    }

    public class Accounts : IEnumerable
    {
        private readonly List<Account> items = new List<Account>();

        internal void Add(Account account) { items.Add(account); }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class MAPIFolder
    {
        private readonly NameSpace session;

        internal MAPIFolder(NameSpace session, string name)
        {
            this.session = session;
            FolderPath = Path.Combine(session.Root, name);
            Directory.CreateDirectory(FolderPath);
        }

        public string FolderPath { get; private set; }

        /// <summary>The folder's items, oldest first.</summary>
        public Items Items
        {
            get
            {
                Items items = new Items();
                foreach (FileInfo file in new DirectoryInfo(FolderPath).GetFiles("*.eml")
                    .OrderBy(f => f.LastWriteTimeUtc).ThenBy(f => f.Name, StringComparer.Ordinal))
                {
                    items.Add(new MailItem(session, file.FullName));
                }
                return items;
            }
        }

        public int UnReadItemCount
        {
            get { return Items.Cast<MailItem>().Count(m => m.UnRead); }
        }
    }

    public class Items : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        internal void Add(object item) { items.Add(item); }

        public int Count { get { return items.Count; } }

        /// <summary>One-based, like the Outlook collections.</summary>
        public object this[object index] { get { return items[Convert.ToInt32(index) - 1]; } }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Attachment
    {
        internal Attachment() { }
    }

    public class Attachments
    {
        private readonly MailItem owner;

        internal Attachments(MailItem owner) { this.owner = owner; }

        /// <summary>Attaches a file (source is its path).</summary>
        public Attachment Add(object source)
        {
            owner.SetBody(owner.Message.TextBody, owner.Message.HtmlBody, source.ToString());
            return new Attachment();
        }
    }

    public class MailItem
    {
        private const string UnReadHeader = "X-Outlook-UnRead";
        private readonly NameSpace session;
        private string filePath;
        internal MimeMessage Message;

        internal MailItem(NameSpace session, string filePath)
        {
            this.session = session;
            this.filePath = filePath;
            if (filePath != null)
            {
                Message = MimeMessage.Load(filePath);
            }
            else
            {
                Message = new MimeMessage();
                Message.Headers.Add(UnReadHeader, "false");
            }
        }

        /// <summary>The file name (without .eml) in the profile folder; empty until saved.</summary>
        public string EntryID
        {
            get { return filePath == null ? "" : Path.GetFileNameWithoutExtension(filePath); }
        }

        public string Subject
        {
            get { return Message.Subject ?? ""; }
            set { Message.Subject = value; }
        }

        public string Body
        {
            get { return Message.TextBody ?? ""; }
            set { SetBody(value, Message.HtmlBody, null); }
        }

        public string HTMLBody
        {
            get { return Message.HtmlBody ?? ""; }
            set { SetBody(Message.TextBody, value, null); }
        }

        /// <summary>Rebuilds the body, keeping the attachments and adding the file newAttachment (when given).</summary>
        internal void SetBody(string text, string html, string newAttachment)
        {
            BodyBuilder builder = new BodyBuilder();
            builder.TextBody = text;
            builder.HtmlBody = html;
            foreach (MimeEntity existing in Message.Attachments) builder.Attachments.Add(existing);
            if (newAttachment != null) builder.Attachments.Add(newAttachment);
            Message.Body = builder.ToMessageBody();
        }

        public string To
        {
            get { return Message.To.ToString(); }
            set { Message.To.Clear(); if (!string.IsNullOrEmpty(value)) Message.To.AddRange(InternetAddressList.Parse(value.Replace(';', ','))); }
        }

        public string CC
        {
            get { return Message.Cc.ToString(); }
            set { Message.Cc.Clear(); if (!string.IsNullOrEmpty(value)) Message.Cc.AddRange(InternetAddressList.Parse(value.Replace(';', ','))); }
        }

        public string SenderEmailAddress
        {
            get { MailboxAddress from = Message.From.Mailboxes.FirstOrDefault(); return from == null ? "" : from.Address; }
        }

        /// <summary>The address the item is sent from (Outlook's SentOnBehalfOfName).</summary>
        public string SentOnBehalfOfName
        {
            get { return Message.From.ToString(); }
            set { Message.From.Clear(); if (!string.IsNullOrEmpty(value)) Message.From.Add(MailboxAddress.Parse(value)); }
        }

        public bool UnRead
        {
            get { return !string.Equals(Message.Headers[UnReadHeader], "false", StringComparison.OrdinalIgnoreCase); }
            set
            {
                Message.Headers[UnReadHeader] = value ? "true" : "false";
                if (filePath != null) Message.WriteTo(filePath);
            }
        }

        public Attachments Attachments
        {
            get { return new Attachments(this); }
        }

        /// <summary>The whole message as MIME text (Outlook would give it through SaveAs).</summary>
        public void SaveAs(string path, object type = null)
        {
            Message.WriteTo(path);
        }

        /// <summary>Sends the item: it is dated and filed in Sent Items.</summary>
        public void Send()
        {
            if (Message.To.Count + Message.Cc.Count + Message.Bcc.Count == 0)
            {
                throw new InvalidOperationException("Outlook does not recognize one or more names.");
            }
            Message.Date = DateTimeOffset.Now;
            string target = Path.Combine(session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).FolderPath, Guid.NewGuid().ToString("N") + ".eml");
            Message.WriteTo(target);
            if (filePath != null && File.Exists(filePath)) File.Delete(filePath);
            filePath = target;
        }

        /// <summary>Moves the item to Deleted Items (or removes it for good when it is there already).</summary>
        public void Delete()
        {
            if (filePath == null) return;
            string deleted = session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems).FolderPath;
            if (string.Equals(Path.GetDirectoryName(filePath), deleted, StringComparison.Ordinal))
            {
                File.Delete(filePath);
            }
            else
            {
                File.Move(filePath, Path.Combine(deleted, Path.GetFileName(filePath)));
            }
            filePath = null;
        }
    }
}
