/*
 * Describes one attachment that is known either by a file location or by a content stream,
 * depending on which constructor built it. It also carries an encryption flag and an optional
 * exception recorded against the attachment, which HasException reports. RawName returns the name
 * given at construction, while Name derives a shorter name from the file location.
 */
using System;
using System.IO;

namespace com.torratia.emaillibrary
{
    public class AttachmentItem
    {
        public Stream _contentStream;
        public string _attachmentFileLocation;
        public string _name;
        public bool _isEncrypted = false;
        public Exception AttachmentException;

        public string RawName
        {
            get
            {
                return _name;
            }
        }

        public bool HasException
        {
            get
            {
                return (AttachmentException != null);
            }
        }

        public Stream ContentStream
        {
            get { return _contentStream; }
            set { _contentStream = value; }
        }

        public string AttachmentFileLocation
        {
            get { return _attachmentFileLocation; }
            set { _attachmentFileLocation = value; }
        }

        public string Name
        {
            get
            {
                string name = new FileInfo(_attachmentFileLocation).Name;
                try
                {
                    // Keeps the text before the first dot of the file name, so a location ending
                    // in report.v2.pdf gives report. With no dot, IndexOf returns -1, Substring
                    // throws, and the whole file name is returned.
                    return name.Substring(0, name.IndexOf('.'));
                }
                catch
                {
                    return name;
                }
            }
        }

        public bool IsEncrypted
        {
            get { return _isEncrypted; }
            set { _isEncrypted = value; }
        }

        public AttachmentItem(string name, string attachmentFileLocation)
        {
            _name = name;
            _attachmentFileLocation = attachmentFileLocation;
        }

        public AttachmentItem(string name, Stream contentStream)
        {
            _name = name;
            _contentStream = contentStream;
        }
    }
}
