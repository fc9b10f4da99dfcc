/*
 * Holds one outgoing email with the server and credentials needed to send it later, plus its send
 * state and outcome. ToXML writes the server data as attributes of one SavedEmail element with the
 * password encrypted. The path constructor reads those attributes back, decrypts the password and
 * loads the message from the .eml file at MessagePath. The in-memory constructors leave
 * MessagePath null, so it must be set before ToXML for the round trip to load.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using com.torratia.emaillibrary;

#endregion

namespace com.torratia.emaillistener
{
    public class SavedEmail
    {
        /// <summary>
        /// Loading parses the member name that ToXML wrote, so renaming a member breaks files
        /// already saved.
        /// </summary>
        public enum SendStateType
        {
            UnSent,
            Success,
            Failed
        }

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
        /// The message to send (written to MessagePath as .eml, read back from it).
        /// </summary>
        public TorraTiaMailMessage Message;
        public List<string> ResponseMessages;
        public Exception MessageException;

        public SavedEmail(TorraTiaMailMessage message)
        {
            Message = message;
            SendState = SendStateType.UnSent;
            ResponseMessages = new List<string>();
        }

        /// <summary>
        /// Loads a saved email from its server data file (written by ToXML) and its .eml file.
        /// </summary>
        public SavedEmail(string xmlDocumentPath)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(xmlDocumentPath);
            XmlElement root = xmlDocument.DocumentElement;
            // Remembers which file the data came from; ToXML does not write this path.
            ServerDataPath = xmlDocumentPath;
            FromEmailAddress = root.GetAttribute("FromEmailAddress");
            ServerAddress = root.GetAttribute("ServerAddress");
            // GetAttribute returns an empty string for a missing attribute, and int.Parse and
            // bool.Parse then throw.
            ServerPort = int.Parse(root.GetAttribute("ServerPort"));
            UseSSL = bool.Parse(root.GetAttribute("UseSSL"));
            UserID = root.GetAttribute("UserID");
            string password = root.GetAttribute("Password");
            // ToXML writes an empty attribute for a null or empty password, so only a non-empty
            // value is decrypted.
            Password = password.Length > 0 ? Common.Decrypt(password) : "";
            MessagePath = root.GetAttribute("MessagePath");
            // Matches the name from SendState.ToString(), e.g. "Failed" becomes
            // SendStateType.Failed.
            SendState = (SendStateType)Enum.Parse(typeof(SendStateType), root.GetAttribute("SendState"));
            ResponseMessages = new List<string>();
            Message = new TorraTiaMailMessage();
            // The message body lives in the separate .eml file and is read in full.
            Message.SetEmlContent(File.ReadAllText(MessagePath));
        }

        /// <summary>
        /// Runs the message constructor first, so SendState is UnSent and ResponseMessages is empty
        /// before the server fields are set.
        /// </summary>
        public SavedEmail(string fromEmailAddress, string serverAddress, int serverPort, bool useSSL, string userID,
            string password, TorraTiaMailMessage message) : this(message)
        {
            FromEmailAddress = fromEmailAddress;
            ServerAddress = serverAddress;
            ServerPort = serverPort;
            UseSSL = useSSL;
            UserID = userID;
            Password = password;
        }

        /// <summary>
        /// The server data of the saved email; the password is kept encrypted.
        /// </summary>
        public XmlDocument ToXML()
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement root = xmlDocument.CreateElement("SavedEmail");
            xmlDocument.AppendChild(root);
            AddAttribute(xmlDocument, root, "FromEmailAddress", FromEmailAddress);
            AddAttribute(xmlDocument, root, "ServerAddress", ServerAddress);
            AddAttribute(xmlDocument, root, "ServerPort", ServerPort.ToString());
            AddAttribute(xmlDocument, root, "UseSSL", UseSSL.ToString());
            AddAttribute(xmlDocument, root, "UserID", UserID);
            AddAttribute(xmlDocument, root, "Password", string.IsNullOrEmpty(Password) ? "" : Common.Encrypt(Password));
            AddAttribute(xmlDocument, root, "MessagePath", MessagePath);
            AddAttribute(xmlDocument, root, "SendState", SendState.ToString());
            return xmlDocument;
        }
        
        public void AddAttribute(XmlDocument xmlDocument, XmlNode parentNode, string name, string data)
        {
            XmlAttribute attribute = xmlDocument.CreateAttribute(name);
            // Null values are written as empty strings, so a null UserID loads back as "" rather
            // than null.
            attribute.Value = data ?? "";
            parentNode.Attributes.Append(attribute);
        }

       
    }
}
