 /*
  * Pairs a display string with any value for a list entry; ToString returns the display text, so a
  * combo box shows that text.
  */
 namespace com.torratia.common.controls
{
    public class ComboBoxItem
    {
        public string ItemDisplay;
        public object ItemValue;


        public ComboBoxItem()
            : base()
        {
        }

        public ComboBoxItem(string itemDisplay, object itemValue)
            : base()
        {
            this.ItemDisplay = itemDisplay;
            this.ItemValue = itemValue;
        }

        public override string ToString()
        {
            // Null if the parameterless constructor was used and nothing was assigned.
            return this.ItemDisplay;
        }
    }
}
