/*
 * A button column whose new cells are DataGridViewDisableButtonCell, so the button in each row can
 * be greyed out through that cell's Enabled property.
 */
using System.Windows.Forms;

namespace com.torratia.common.controls
{
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        #region Public Functions
        public DataGridViewDisableButtonColumn()
        {
            CellTemplate = new DataGridViewDisableButtonCell();
        }
        #endregion
    }  
}
