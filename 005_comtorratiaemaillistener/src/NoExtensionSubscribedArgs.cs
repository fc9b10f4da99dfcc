/*
 * Event data carrying one text message, which the constructor stores in a public field.
 */
using System;






namespace com.torratia.emaillistener

{
    public class NoExtensionSubscribedArgs : EventArgs

    {

        public string Message;



        public NoExtensionSubscribedArgs(string message)

        {

            Message = message;

        }

    }

}
