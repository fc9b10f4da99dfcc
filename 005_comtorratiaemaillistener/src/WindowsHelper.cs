/*
 * Maps a setting string to an Environment.SpecialFolder and reports whether the string named a
 * folder. Five common names are compared first, ignoring case. Any other value goes through
 * Enum.TryParse, which also ignores case. Strings that match nothing return false with
 * ApplicationData in the out parameter, so the caller always gets a folder to use.
 */
using System;
using System.Windows.Forms;
using com.torratia.emaillibrary;
using com.torratia.emaillistener.schema;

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
            if (string.Equals(specialFolderString, Environment.SpecialFolder.ApplicationData.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                specialFolder = Environment.SpecialFolder.ApplicationData;
            }
            else if (string.Equals(specialFolderString, Environment.SpecialFolder.CommonApplicationData.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                specialFolder = Environment.SpecialFolder.CommonApplicationData;
            }
            else if (string.Equals(specialFolderString, Environment.SpecialFolder.LocalApplicationData.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                specialFolder = Environment.SpecialFolder.LocalApplicationData;
            }
            else if (string.Equals(specialFolderString, Environment.SpecialFolder.MyDocuments.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                // MyDocuments and Personal share one numeric value, so either branch yields the
                // same folder.
                specialFolder = Environment.SpecialFolder.MyDocuments;
            }
            else if (string.Equals(specialFolderString, Environment.SpecialFolder.Personal.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                specialFolder = Environment.SpecialFolder.Personal;
            }
            else if (!string.IsNullOrEmpty(specialFolderString) && !char.IsDigit(specialFolderString.Trim()[0]) && Enum.TryParse(specialFolderString.Trim(), true, out specialFolder))
            {
                // any other SpecialFolder name (MyComputer, Desktop, MyPictures...)
            }
            else
            {
                // A name that is not in the enum, such as "Downloads", ends here.
                specialFolder = Environment.SpecialFolder.ApplicationData;
                return false;
            }
            return true;
        }
    }
}
