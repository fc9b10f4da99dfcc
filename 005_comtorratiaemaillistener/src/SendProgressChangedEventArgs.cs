using System.ComponentModel;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Percent done of a send.
    /// </summary>
    public class SendProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public SendProgressChangedEventArgs(int progressPercentage, object userState)
            : base(progressPercentage, userState)
        {
        }
    }
}
