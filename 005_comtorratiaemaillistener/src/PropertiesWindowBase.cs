/*
 * Base form holding the persisted email data and the selected email account's ID.
 */
using System.Windows.Forms;
using com.torratia.emaillibrary;

namespace com.torratia.emaillistener
{
    public class PropertiesWindowBase : Form
    {
        public Persist EmailData;
        public int SelectedEmailAccountID;
    }
}
