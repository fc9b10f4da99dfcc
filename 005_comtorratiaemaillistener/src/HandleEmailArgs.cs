using System;
using com.torratia.emaillibrary;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Event data for saving and printing a received mail: the message, the path and the printer name.
    /// </summary>
    public class HandleEmailArgs : EventArgs
    {
        public TorraTiaMailMessage Message;
        public string SaveFilePath;
        public string PrinterName;

        public HandleEmailArgs(TorraTiaMailMessage message, string saveFilePath, string printerName)
        {
            this.Message = message;
            this.PrinterName = printerName;
            this.SaveFilePath = saveFilePath;
        }
    }
}
