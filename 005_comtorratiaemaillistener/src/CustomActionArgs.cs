using com.torratia.emaillibrary;
using System.Net.Mail;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Built from a mail message, which it carries to the custom extensions.
    /// </summary>
    public class CustomActionArgs
    {
        public TorraTiaMailMessage Message;

        public CustomActionArgs(TorraTiaMailMessage message) { Message = message; }
    }
}
