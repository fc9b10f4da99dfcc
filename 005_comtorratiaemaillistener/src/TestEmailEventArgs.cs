/*
 * Event data for testing an email account: the settings to use, whether the test passed and the
 * server's error text.
 */
#region

using System;
using com.torratia.emaillibrary;

#endregion

namespace com.torratia.emaillistener
{
    public class TestEmailEventArgs : EventArgs
    {
        public EmailSettingsEventArgs Emailsettings;
        public bool Passed;
        public string EmailServerErrorMessage;

    }
}
