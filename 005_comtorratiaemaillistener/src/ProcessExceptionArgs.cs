/*
 * Event arguments that carry an error message and a flag telling subscribers whether to show it in
 * a message box; the flag stays false unless set.
 */
using System;

namespace com.torratia.emaillistener
{
    public class ProcessExceptionArgs : EventArgs
    {
        public string Message;
        public bool ShowMessageBox;

        public ProcessExceptionArgs(string message)
        {
            Message = message;
        }

        public ProcessExceptionArgs(string message, bool showMessageBox)
        {
            Message = message;
            ShowMessageBox = showMessageBox;
        }
    }
}
