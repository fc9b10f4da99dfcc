/*
 * Subclass of ComboBoxItem that adds no behaviour: its constructors forward to the base (one
 * limits the value to a string), and InitializeComponent is empty.
 */
using System.Windows.Forms;


namespace com.torratia.common.controls.controls
{
    public class ComboBoxClearHistoryItemBak : ComboBoxItem
    {

        public ComboBoxClearHistoryItemBak(string itemDisplay, string itemValue)
            : base(itemDisplay, itemValue)
        {
        }
        public ComboBoxClearHistoryItemBak()
            : base()
        {
        }

        private void InitializeComponent()
        {
        }

    }
}
