/*
 * Extends the Chilkat email with server-side processing data carried inside the body between
 * <TorraTiaMetaData> tags, as a comma-separated block whose pieces, in HeaderParts order, become
 * HeaderData, RequestTypes and ClientID. Outgoing messages are built from addresses, subject and
 * bodies. Received ones are copied from a Chilkat email by LoadFromEmail, which ensures the body
 * carries the block, parses it through ParseBody and BodyToProperties, then saves each mixed
 * part's attachment under the temp directory and records it in AttachmentFilePathList. The Message
 * property hands the sender and header fields over as a System.Net.Mail message.
 */
using Chilkat;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Data;

namespace com.torratia.emaillibrary
{
    [Serializable]
    public class TorraTiaMailMessage : Email
    {
        /// <summary>
        /// Null until LoadFromEmail meets a source with mixed parts; it then gets one entry per
        /// attachment saved without an exception, holding the saved path and the part's own
        /// attachment name.
        /// </summary>
        public List<AttachmentFilePathObject> AttachmentFilePathList;
        /// <summary>
        /// order matters, its how the worker knows what data is sent in
        /// </summary>
        public enum HeaderParts
        {
            /// <summary>
            /// Each value is the index of its piece in the comma-split metadata block, so the
            /// client ID is always the third piece.
            /// </summary>
            TorraTiaData = 0,
            TorraTiaRequestTypes = 1,
            TorraTiaClientID = 2
        }

        private bool _UnproccessableEmail = false;
        public bool EmailFullyRetrieved = false;
        /// <summary>
        /// Set only by the constructor that takes a message number and stays 0 otherwise.
        /// </summary>
        public int MessageNum = 0;
        private string _headerData;
        private string _requestTypes;
        private string _clientID;
        /// <summary>
        /// Holds the tag-stripped, HTML-decoded block from the last successful BodyToProperties
        /// call, before the pieces are unescaped; it keeps its earlier value when no block is
        /// found.
        /// </summary>
        private string _metaData;

        public string HeaderData
        {
            get { return _headerData; }
            set { _headerData = value; }
        }

        public string RequestTypes
        {
            get { return _requestTypes; }
            set { _requestTypes = value; }
        }

        public string ClientID
        {
            get { return _clientID; }
            set { _clientID = value; }
        }

        public string MessageId
        {
            get
            {
                // Returns the first present header among message-id, return-receipt-to and
                // Disposition-Notification-To, in that order, and "" when none of them is set.
                if (GetHeaderField("message-id") != null)
                {
                    return GetHeaderField("message-id");
                }                
                else if (GetHeaderField("return-receipt-to") != null)
                {
                    return GetHeaderField("return-receipt-to");
                }
                else if (GetHeaderField("Disposition-Notification-To") != null)
                {
                    return GetHeaderField("Disposition-Notification-To");
                }
                return "";
            }
            set { AddHeaderField("message-id", value); }
        }

        public string Body
        {
            get
            {
                return GetBody();
            }
            set
            {
                SetBody(value);
            }
        }

        public MailPriority Priority { get; set; }

        /// <summary>
        /// The sender and header fields as a System.Net.Mail message (a copy: changes to it are not
        /// taken back).
        /// </summary>
        public MailMessage Message
        {
            get
            {
                // A new MailMessage is built on every get, so edits to one instance never reach
                // this email or later gets; headers are copied by index in their stored order.
                MailMessage message = new MailMessage();
                if (!string.IsNullOrEmpty(FromAddress))
                {
                    message.From = new MailAddress(FromAddress, FromName);
                }
                for (int i = 0; i < NumHeaderFields; i++)
                {
                    message.Headers.Add(GetHeaderName(i), GetHeaderValue(i));
                }
                return message;
            }
        }

        public void SetHtmlBody(string html)
        {
            base.SetHtmlBody(html);
        }
        
        /// <summary>
        /// Reads the current text body and fills the metadata properties from it; LoadFromEmail
        /// calls this only after it has settled the body.
        /// </summary>
        private void ParseBody()
        {
            string body;
            body = GetBody();
            BodyToProperties(body);
        }

        /// <summary>
        /// cleans bodydata up from elements that are in an html body
        /// </summary>
        /// <param name="dataString">full header data containing all the serverside processing info</param>
        public void BodyToProperties(string dataString)
        {
            // The block holds the pieces in HeaderParts order, separated by commas; a comma inside
            // a piece travels as _x002C_.
            string metaData = ExtractMetaData(dataString);
            // Without a block, HeaderData, RequestTypes and ClientID keep whatever values they
            // already had.
            if (metaData.Length == 0)
            {
                return;
            }
            // Markup an html body puts around the text (line breaks, entities) is removed first.
            metaData = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(metaData, "<[^>]*>", ""));
            // Splitting happens before unescaping, so an encoded comma stays inside its piece. For
            // example, "abc, T1_x002C_T2, 42" gives HeaderData "abc", RequestTypes "T1,T2" and
            // ClientID "42". Pieces past the third match no case and are ignored, and a shorter
            // block leaves the later properties unchanged.
            string[] parts = metaData.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                string value = DecodeXmlEscapes(parts[i].Trim());
                switch ((HeaderParts)i)
                {
                    case HeaderParts.TorraTiaData:
                        _headerData = value;
                        break;
                    case HeaderParts.TorraTiaRequestTypes:
                        _requestTypes = value;
                        break;
                    case HeaderParts.TorraTiaClientID:
                        _clientID = value;
                        break;
                }
            }
            _metaData = metaData;
        }

        /// <summary>
        /// The text between &lt;TorraTiaMetaData&gt; and &lt;/TorraTiaMetaData&gt;, or "" when the
        /// text holds no such block.
        /// </summary>
        private string ExtractMetaData(string text)
        {
            const string startTag = "<TorraTiaMetaData>";
            const string endTag = "</TorraTiaMetaData>";
            if (text == null)
            {
                return "";
            }
            // Ordinal search finds the first start tag only, and the end tag is looked for after
            // it. For "x<TorraTiaMetaData>a,b</TorraTiaMetaData>y" the result is "a,b", and a
            // start tag with no end tag after it gives "".
            int start = text.IndexOf(startTag, StringComparison.Ordinal);
            if (start < 0)
            {
                return "";
            }
            start += startTag.Length;
            int end = text.IndexOf(endTag, start, StringComparison.Ordinal);
            if (end < 0)
            {
                return "";
            }
            return text.Substring(start, end - start);
        }

        /// <summary>
        /// Turns a name into a single path segment by replacing each character that is invalid in a
        /// file name with '_'. If what remains is only dots and whitespace, the dots become
        /// underscores, so ".." turns into "__" rather than naming a parent directory. Null and
        /// empty names are returned unchanged.
        /// </summary>
        private static string ToFileNameSegment(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            char[] invalid = Path.GetInvalidFileNameChars();
            string segment = new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
            if (segment.Trim().Trim('.').Length == 0)
            {
                segment = segment.Replace('.', '_');
            }
            return segment;
        }

        private string DecodeXmlEscapes(string value)
        {
            // The replacements are chained, each one working on the result of the one before, in
            // the order written.
            return value.Replace("_x002C_", ",").Replace("_x0020_", " ").Replace("_x002F_", "/")
                .Replace("_x0027_", "'")
                .Replace("_x005F_", "_")
                .Replace("_x0028_", "(")
                .Replace("_x0029_", ")")
                .Replace("_x003C_", "<")
                .Replace("_x003E_", ">")
                .Replace("_x0020_", " ")
                .Replace("_x003B_", ";");
        }

        public TorraTiaMailMessage()
        {
        }

        /// <summary>
        /// Only the empty string is rejected here, since the checks compare with "" and a null
        /// address passes them. The single recipient is added with the display name "none".
        /// </summary>
        public TorraTiaMailMessage(string from, string to)
        {
            if (from == "")
            {
                throw new Exception("No From address specified");
            }
            else
            {
                SetFromAddress(from);
            }
            
            if (to == "")
            {
                 throw new Exception("No To address specified");
            }
            else
            {
                AddTo("none", to);
            }

        }        

        /// <summary>
        /// Applies the same address checks as the two-argument constructor, then sets the subject,
        /// plain body and HTML body in that order.
        /// </summary>
        public TorraTiaMailMessage(string from, string to, string subject, string body, string htmlBody)
        {
            if (from == "")
            {
                throw new Exception("No From address specified");
            }
            else
            {
                SetFromAddress(from);
            }

            if (to == "")
            {
                throw new Exception("No To address specified");
            }
            else
            {
                AddTo("none", to);
            }

            this.Subject = subject;
            this.SetBody(body);
            this.SetHtmlBody(htmlBody);
        }

        public TorraTiaMailMessage(Chilkat.Email email)
        {
            LoadFromEmail(email);
        }

        public TorraTiaMailMessage(Chilkat.Email email,int messageNum)
        {
            // The number is stored before loading, so it is already set if loading fails.
            MessageNum = messageNum;
            LoadFromEmail(email);
        }

        private void LoadFromEmail(Chilkat.Email email)
        {
            // Copies the charset, HTML body, plain-text alternative and full EML from the source;
            // the text body is settled separately below.
            this.Charset = email.Charset;
            this.SetHtmlBody(email.GetHtmlBody());
            this.SetPlainTextAlt(email.GetPlainTextAlternative());
            this.SetEmlContent(email.GetEml());
            string body;

            body = email.GetTextBody();

            // A non-empty body without a block gets one prepended, filled from the plain-text
            // alternative's block, or left empty when the alternative has none. A body that
            // already has a block is set as it is, and a null or empty body leaves the body as it
            // was after the EML load.
            if (body != null && body != "" && !body.Contains("<TorraTiaMetaData>"))
            {
                string newbody;
                newbody = "<TorraTiaMetaData>"
                            + this.ExtractMetaData(this.GetPlainTextAlternative())
                            + "</TorraTiaMetaData>" + body;
                this.SetBody(newbody);
            }
            else if (body != null && body != "" && body.Contains("<TorraTiaMetaData>"))
            {
                this.SetBody(body);
            }            
            // Parsing runs after the body is settled, so the metadata properties reflect the
            // prepended or existing block.
            ParseBody();

            if (email.NumMixedParts != 0)
            {
                AttachmentFilePathList = new List<AttachmentFilePathObject>();
                int numMixedParts = email.NumMixedParts;
                for (int i = 0; i < numMixedParts; i++)
                {
                    try
                    {
                        int partIndex;
                        partIndex = i;
                        Email part = email.GetMixedPart(partIndex);
                        // All parts of one message that share a subject on the same day go into
                        // one directory: the temp path plus the short date and the subject, with
                        // slashes and spaces turned to underscores and then invalid characters
                        // replaced.
                        string attachmentDirectory = Path.GetTempPath() + ToFileNameSegment(DateTime.Now.ToShortDateString().Replace("/", "_") + "_" + part.SubjectDecoded.Replace(" ", "_"));
                        string attachmentFileName = ToFileNameSegment(part.AttachmentFilename);
                        string savedFileName = attachmentFileName;
                        // A fresh directory cannot already hold the file, so only an existing one
                        // needs the collision check. There, a clashing name becomes its stem plus
                        // "_", a new GUID and the part's extension; the CreateDirectory call on
                        // that branch does nothing to an existing directory.
                        if (Directory.Exists(attachmentDirectory))
                        {
                            string path = attachmentDirectory + "/" + attachmentFileName;
                            // A name without an extension (a part of a file sent in parts) gets the GUID at its end.
                            path = (File.Exists(path) ? ToFileNameSegment(Path.GetFileNameWithoutExtension(attachmentFileName) + "_" + Guid.NewGuid().ToString() + part.AttachmentExtension) : attachmentFileName);
                            Directory.CreateDirectory(attachmentDirectory);
                            part.SaveAttachedFile(attachmentDirectory + "/" + path);
                            savedFileName = path;
                        }
                        else
                        {
                            Directory.CreateDirectory(attachmentDirectory);
                            part.SaveAttachedFile(attachmentDirectory + "/" + attachmentFileName);
                        }
                        // The path uses the name actually saved, possibly the GUID variant, while
                        // FileName keeps the part's unsanitized attachment name.
                        AttachmentFilePathList.Add(new AttachmentFilePathObject(attachmentDirectory + "/" + savedFileName, part.AttachmentFilename));
                    }
                    catch (Exception ex)
                    {
                        // A failing part is logged and skipped, and the loop moves on, so the list
                        // may hold fewer entries than there are mixed parts.
                        LoggingHelper.LogError(ex);
                    }
                }
                return;
            }
            return;
        }
    }
}
