using System;
using System.Windows.Forms;
using TorraTia;
using com.torratia.emaillibrary;
using com.torratia.emaillistener.schema.EmailListenerTableAdapters;
using com.torratia.emaillistener.schema;
using com.torratia.appupdaterclient;
using System.ServiceProcess;

namespace com.torratia.emaillistener
{
    public class WindowsHelper
    {
        /// <summary>
        /// Convert the string to a SpecialFolder
        /// </summary>
        /// <param name="specialFolderString"></param>
        /// <param name="specialFolder"></param>
        /// <returns></returns>
        public static bool ConvertToSpecialFolder(string specialFolderString, out Environment.SpecialFolder specialFolder)
        {
            // Matching ignores case, and the first enum name that matches wins, so the order of
            // these checks decides which folder a name maps to.
            if (ExtendedStringHandler.AreEqual(specialFolderString, Environment.SpecialFolder.ApplicationData.ToString(), true))
            {
                specialFolder = Environment.SpecialFolder.ApplicationData;
            }
            else if (ExtendedStringHandler.AreEqual(specialFolderString, Environment.SpecialFolder.CommonApplicationData.ToString(), true))
            {
                specialFolder = Environment.SpecialFolder.CommonApplicationData;
            }
            else if (ExtendedStringHandler.AreEqual(specialFolderString, Environment.SpecialFolder.LocalApplicationData.ToString(), true))
            {
                specialFolder = Environment.SpecialFolder.LocalApplicationData;
            }
            else if (ExtendedStringHandler.AreEqual(specialFolderString, Environment.SpecialFolder.MyDocuments.ToString(), true))
            {
                specialFolder = Environment.SpecialFolder.MyDocuments;
            }
            else if (ExtendedStringHandler.AreEqual(specialFolderString, Environment.SpecialFolder.Personal.ToString(), true))
            {
                // Personal shares its value with MyDocuments, so either spelling gives the same
                // folder.
                specialFolder = Environment.SpecialFolder.Personal;
            }
            else
            {
                // Unknown, empty or null names still leave a usable folder, ApplicationData, in
                // the out value, but the false return tells the caller the text did not match.
                specialFolder = Environment.SpecialFolder.ApplicationData;
                return false;
            }
            return true;
        }
    }
}
