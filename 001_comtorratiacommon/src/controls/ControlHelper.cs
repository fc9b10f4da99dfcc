using System.Windows.Forms;

namespace com.torratia.common.controls
{
    /// <summary>
    /// Helpers for the shared controls.
    /// </summary>
    public static class ControlHelper
    {
        /// <summary>
        /// Selects the first ComboBoxItem whose ItemValue equals the value; the selection is left
        /// as it is when no item matches.
        /// </summary>
        public static void SelectComboBoxItem<T>(ComboBox comboBox, T value)
        {
            foreach (object item in comboBox.Items)
            {
                ComboBoxItem comboBoxItem = item as ComboBoxItem;
                if (comboBoxItem != null && object.Equals(comboBoxItem.ItemValue, value))
                {
                    comboBox.SelectedItem = comboBoxItem;
                    return;
                }
            }
        }
    }
}
