#region

using System;
using System.Collections.Generic;
using System.Xml;
using com.torratia.emaillibrary;

#endregion

namespace com.torratia.emaillistener
{
    public class SavedEmail
    {
        /// <summary>
        /// A new field of this type starts as UnSent, the first member.
        /// </summary>
        public enum SendStateType
        {
            UnSent,
            Success,
            Failed
        }

        /// <summary>
        /// The sender and SMTP connection settings travel with the message.
        /// </summary>
        public string FromEmailAddress;
        public string ServerAddress;
        public int ServerPort;
        public bool UseSSL;
        public string UserID;
        public string Password;

        public string MessagePath;
        public string ServerDataPath;
        public SendStateType SendState;
        /// <summary>
        /// Reference fields start null; create the list before adding responses.
        /// </summary>
        public List<string> ResponseMessages;
        /// <summary>
        /// Read together with SendState to tell why a send failed.
        /// </summary>
        public Exception MessageException;

        public SavedEmail(TorraTiaMailMessage message)
        {
            return;
        }

        public SavedEmail(string xmlDocumentPath)
        {
            return;
        }

        public SavedEmail(string fromEmailAddress, string serverAddress, int serverPort, bool useSSL, string userID,
            string password, TorraTiaMailMessage message)
        {
        }

        public XmlDocument ToXML()
        {
            return null;
        }
        
        /// <summary>
        /// The XmlDocument is needed to create nodes that parentNode can accept.
        /// </summary>
        public void AddAttribute(XmlDocument xmlDocument, XmlNode parentNode, string name, string data)
        {
        }

       
    }
}
