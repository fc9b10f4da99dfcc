using System;
using com.torratia.emaillibrary;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Event data for saving and printing a received mail; the message passed in is not stored, so
    /// only the path and printer name reach handlers.
    /// </summary>
    public class HandleEmailArgs : EventArgs
    {
        public string SaveFilePath;
        public string PrinterName;

        public HandleEmailArgs(TorraTiaMailMessage message, string saveFilePath, string printerName)
        {
            this.PrinterName = printerName;
            this.SaveFilePath = saveFilePath;
        }
    }
}
