using System;
using com.torratia.emaillibrary;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Event data for one incoming message; handlers may set Cancel to ask the sender to stop
    /// processing it.
    /// </summary>
    public class EmailHandlingArgs : EventArgs
    {
        /// <summary>
        /// The message
        /// </summary>
        public TorraTiaMailMessage Message;

        /// <summary>
        /// The filters
        /// </summary>
        public EmailFilters Filters;

        /// <summary>
        /// The cancel
        /// </summary>
        public bool Cancel;

        /// <summary>
        /// The match found
        /// </summary>
        public bool MatchFound;

        /// <summary>
        /// The message read
        /// </summary>
        public bool MessageRead;

        /// <summary>
        /// The email account identifier
        /// </summary>
        public int EmailAccountID;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailHandlingArgs" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageRead">if set to <c>true</c> [message read].</param>
        public EmailHandlingArgs(TorraTiaMailMessage message, bool messageRead)
        {
            Message = message;
            MessageRead = messageRead;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailHandlingArgs" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="filters">The filters.</param>
        /// <param name="matchFound">if set to <c>true</c> [match found].</param>
        public EmailHandlingArgs(TorraTiaMailMessage message, EmailFilters filters, bool matchFound)
        {
            Message = message;
            Filters = filters;
            MatchFound = matchFound;
        }
    }
}
