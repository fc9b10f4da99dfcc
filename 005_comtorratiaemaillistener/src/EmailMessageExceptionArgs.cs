using System;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Carries either an exception or a text message, chosen by the constructor used.
    /// </summary>
    public class EmailMessageExceptionArgs : EventArgs
    {
        /// <summary>
        /// The error
        /// </summary>
        public Exception Error;

        /// <summary>
        /// The message
        /// </summary>
        public string Message;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailMessageExceptionArgs"/> class.
        /// </summary>
        /// <param name="error"></param>
        public EmailMessageExceptionArgs(Exception error)
        {
            Error = error;
            Message = error.Message;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailMessageExceptionArgs"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public EmailMessageExceptionArgs(string message)
        {
            Message = message;
            Error = new Exception(message);
        }
    }
}
