using com.torratia.emaillibrary;
using System.Net.Mail;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Built from a mail message, but the constructor keeps nothing, so an instance carries no data
    /// from it.
    /// </summary>
    public class CustomActionArgs
    {
        /// <summary>
        /// The message argument is accepted and discarded.
        /// </summary>
        public CustomActionArgs(TorraTiaMailMessage message) { }
    }
}
