using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace com.torratia.emaillibrary
{
    public class PrinterList : List<Printer>
    {
        /// <summary>
        /// Lists the printers installed on this machine, numbered from 0 in the system's order.
        /// </summary>
        public PrinterList()
        {
            int id = 0;
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                Add(new Printer(id++, printerName));
            }
        }

        /// <summary>
        /// Returns the first match, or null when none is found; duplicate IDs or names resolve to
        /// the earliest entry.
        /// </summary>
        public Printer Find(int printerID)
        {
            return this.FirstOrDefault(x => x.ID == printerID);
        }

        /// <summary>
        /// The name comparison is exact and case-sensitive.
        /// </summary>
        public Printer Find(string printerName)
        {
            return this.FirstOrDefault(x => x.Name == printerName);
        }       
    }
}
