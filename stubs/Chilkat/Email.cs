// Stand-in for the Chilkat mail component's Email class (Chilkat.Email), which is not available here.
// Only the members this product calls are present. MIME parsing and building is handed on to MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Chilkat
{
    /// <summary>
    /// One e-mail message: headers, a plain and/or HTML body and file attachments.
    /// An Email returned by GetMixedPart stands for a single attachment part of its parent.
    /// </summary>
    [Serializable]
    public class Email
    {
        [NonSerialized] private MimeMessage _message = new MimeMessage();
        private string _textBody;
        private string _htmlBody;
        private string _charset = "utf-8";
        [NonSerialized] private List<MimePart> _attachments = new List<MimePart>();
        // set only on an Email returned by GetMixedPart
        [NonSerialized] private MimePart _part;

        public Email()
        {
        }

        public string Subject
        {
            get { return _message.Subject ?? ""; }
            set { _message.Subject = value ?? ""; }
        }

        /// <summary>The subject with any encoded words decoded.</summary>
        public string SubjectDecoded
        {
            get { return Subject; }
        }

        /// <summary>The sender as "Name &lt;address&gt;", or only the address when there is no name.</summary>
        public string From
        {
            get
            {
                MailboxAddress sender = _message.From.Mailboxes.FirstOrDefault();
                if (sender == null)
                {
                    return "";
                }
                return string.IsNullOrEmpty(sender.Name) ? sender.Address : sender.Name + " <" + sender.Address + ">";
            }
        }

        public string FromAddress
        {
            get
            {
                MailboxAddress sender = _message.From.Mailboxes.FirstOrDefault();
                return sender == null ? "" : sender.Address;
            }
        }

        public string FromName
        {
            get
            {
                MailboxAddress sender = _message.From.Mailboxes.FirstOrDefault();
                return sender == null ? "" : sender.Name ?? "";
            }
        }

        /// <summary>The Date header in local time.</summary>
        public DateTime EmailDate
        {
            get { return _message.Date.LocalDateTime; }
        }

        /// <summary>The character set the text and HTML bodies are written in.</summary>
        public string Charset
        {
            get { return _charset; }
            set { _charset = string.IsNullOrEmpty(value) ? "utf-8" : value; }
        }

        public string Body
        {
            get { return GetBody(); }
            set { SetBody(value); }
        }

        public void SetFromAddress(string address)
        {
            _message.From.Clear();
            _message.From.Add(new MailboxAddress("", address));
        }

        public void AddTo(string name, string address)
        {
            _message.To.Add(new MailboxAddress(name, address));
        }

        public void AddCC(string name, string address)
        {
            _message.Cc.Add(new MailboxAddress(name, address));
        }

        /// <summary>All To, CC and BCC addresses.</summary>
        public IEnumerable<string> Recipients
        {
            get { return _message.GetRecipients().Select(r => r.Address); }
        }

        /// <summary>The plain-text body when there is one, otherwise the HTML body.</summary>
        public string GetBody()
        {
            return _textBody ?? _htmlBody;
        }

        /// <summary>Sets the plain-text body.</summary>
        public void SetBody(string text)
        {
            _textBody = text;
        }

        /// <summary>The plain-text body, or null when the message has none.</summary>
        public string GetTextBody()
        {
            return _textBody;
        }

        /// <summary>The plain-text alternative shown beside the HTML body (the plain-text body).</summary>
        public string GetPlainTextAlternative()
        {
            return _textBody;
        }

        public void SetPlainTextAlt(string text)
        {
            _textBody = text;
        }

        public string GetHtmlBody()
        {
            return _htmlBody;
        }

        public void SetHtmlBody(string html)
        {
            _htmlBody = html;
        }

        /// <summary>Adds an HTML alternative beside the plain-text body.</summary>
        public bool AddHtmlAlternativeBody(string html)
        {
            _htmlBody = html;
            return true;
        }

        /// <summary>Attaches a file; returns its content type.</summary>
        public string AddFileAttachment(string path)
        {
            MimePart attachment = new MimePart(MimeTypes.GetMimeType(path))
            {
                Content = new MimeContent(new MemoryStream(File.ReadAllBytes(path))),
                ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                ContentTransferEncoding = ContentEncoding.Base64,
                FileName = Path.GetFileName(path)
            };
            _attachments.Add(attachment);
            return attachment.ContentType.MimeType;
        }

        public int NumAttachments
        {
            get { return _attachments.Count; }
        }

        /// <summary>Renames the attachment at index (the name is kept as given).</summary>
        public bool SetAttachmentFilename(int index, string filename)
        {
            if (index < 0 || index >= _attachments.Count)
            {
                return false;
            }
            _attachments[index].FileName = filename;
            return true;
        }

        /// <summary>The value of the first header field with that name, or null when there is none.</summary>
        public string GetHeaderField(string name)
        {
            return _message.Headers[name];
        }

        /// <summary>Sets a header field, replacing one of the same name.</summary>
        public void AddHeaderField(string name, string value)
        {
            _message.Headers[name] = value;
        }

        public void AddCustomHeader(string name, string value)
        {
            AddHeaderField(name, value);
        }

        public int NumHeaderFields
        {
            get { return _message.Headers.Count; }
        }

        public string GetHeaderName(int index)
        {
            return _message.Headers[index].Field;
        }

        public string GetHeaderValue(int index)
        {
            return _message.Headers[index].Value;
        }

        /// <summary>Number of attachment parts (the message body itself is not counted).</summary>
        public int NumMixedParts
        {
            get { return _attachments.Count; }
        }

        /// <summary>The attachment part at index as an Email of its own, carrying this message's subject.</summary>
        public Email GetMixedPart(int index)
        {
            Email part = new Email();
            part._part = _attachments[index];
            part.Subject = Subject;
            return part;
        }

        private MimePart AttachmentPart
        {
            get { return _part ?? _attachments.FirstOrDefault(); }
        }

        /// <summary>File name of this attachment part (of the first attachment for a whole message).</summary>
        public string AttachmentFilename
        {
            get { return AttachmentPart == null ? null : AttachmentPart.FileName; }
        }

        /// <summary>Extension, with the dot, of AttachmentFilename.</summary>
        public string AttachmentExtension
        {
            get { return AttachmentFilename == null ? null : Path.GetExtension(AttachmentFilename); }
        }

        /// <summary>Writes the decoded attachment content to the given file.</summary>
        public bool SaveAttachedFile(string fullPath)
        {
            MimePart attachment = AttachmentPart;
            if (attachment == null)
            {
                return false;
            }
            using (FileStream stream = File.Create(fullPath))
            {
                attachment.Content.DecodeTo(stream);
            }
            return true;
        }

        /// <summary>The whole message as MIME text.</summary>
        public string GetEml()
        {
            MimeMessage message = ToMimeMessage();
            using (MemoryStream stream = new MemoryStream())
            {
                message.WriteTo(stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>Replaces this message with the one in the MIME text.</summary>
        public void SetEmlContent(string mimeText)
        {
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(mimeText)))
            {
                Load(MimeMessage.Load(stream));
            }
        }

        /// <summary>The message as a MimeKit message, bodies and attachments put together.</summary>
        public MimeMessage ToMimeMessage()
        {
            MimeEntity body = null;
            TextPart text = _textBody == null ? null : MakeTextPart("plain", _textBody);
            TextPart html = _htmlBody == null ? null : MakeTextPart("html", _htmlBody);
            if (text != null && html != null)
            {
                body = new MultipartAlternative { text, html };
            }
            else
            {
                body = (MimeEntity)text ?? html ?? MakeTextPart("plain", "");
            }
            if (_attachments.Count > 0)
            {
                Multipart mixed = new Multipart("mixed") { body };
                foreach (MimePart attachment in _attachments)
                {
                    mixed.Add(attachment);
                }
                body = mixed;
            }
            _message.Body = body;
            _message.Prepare(EncodingConstraint.SevenBit);
            return _message;
        }

        private TextPart MakeTextPart(string subtype, string text)
        {
            TextPart part = new TextPart(subtype);
            Encoding encoding;
            try
            {
                encoding = Encoding.GetEncoding(_charset);
            }
            catch (ArgumentException)
            {
                encoding = Encoding.UTF8;
            }
            part.SetText(encoding, text);
            return part;
        }

        /// <summary>Takes over a MimeKit message: headers, bodies and attachment parts.</summary>
        public void Load(MimeMessage message)
        {
            _message = message;
            _textBody = message.TextBody;
            _htmlBody = message.HtmlBody;
            TextPart textPart = message.BodyParts.OfType<TextPart>().FirstOrDefault(p => !p.IsAttachment);
            _charset = textPart == null || textPart.ContentType.Charset == null ? "utf-8" : textPart.ContentType.Charset;
            _attachments = message.BodyParts.OfType<MimePart>()
                .Where(p => p.IsAttachment || (!(p is TextPart) && p.FileName != null))
                .ToList();
        }
    }
}
