/*
 * Event data holding one email account's settings: incoming and outgoing servers, ports, SSL
 * flags, credentials, server type, read status, days back to retrieve and a Found flag.
 */
#region

using System;
using com.torratia.emaillibrary;

#endregion

namespace com.torratia.emaillistener
{
    public class EmailSettingsEventArgs : EventArgs
    {
        public string Name;

        /// <summary>
        /// A bool field, so it stays false until a handler sets it.
        /// </summary>
        public bool Found;


        public string UserID;
        public string Password;

        public string ServerOutgoingAddress;
        public string ServerIncomingAddress;

        public int ServerIncomingPort;
        public int ServerOutgoingPort;

        public string EmailAddress;
        public bool UserNameIsFullEmailAddress;
        public bool OutgoingRequiresAuthentification;

        public int EmailRetrievalNumberOfDaysBack;

        public bool UseSSL;
        public bool OutgoingUseSSL;

        /// <summary>
        /// Kept apart from UserID and Password so the outgoing server can use other credentials.
        /// </summary>
        public string OutgoingUserID;
        public string OutgoingPassword;

        public EmailExtensionBase.EmailReadStatusType EmailReadStatus;

        /// <summary>
        /// POP, IMAP... (ServerID = a name of EmailServerType).
        /// </summary>
        public ServerType EmailServerType;

    }
}
