/*
 * A DataGridView button cell that can be drawn as disabled. While Enabled is true, painting goes
 * unchanged to the base button cell. While it is false, the cell draws its own background, border,
 * disabled push button and grey caption. Clone carries the flag across, because the grid creates
 * row cells by cloning the column's cell template.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace com.torratia.common.controls
{
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        #region Members
        /// <summary>
        /// Starts enabled, so the cell looks like a normal button until a caller sets Enabled to
        /// false.
        /// </summary>
        private bool enabled = true;
        #endregion

        #region Public Functions
        public DataGridViewDisableButtonCell()
        {
            enabled = true;
        }
        #endregion

        #region Properties
        public bool Enabled
        {
            get
            {
                return enabled;
            }

            set
            {
                enabled = value;
            }
        }
        #endregion

        #region Overrides
        public override object Clone()
        {
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
            // Sets the flag explicitly so that each cell cloned from the template gets the
            // template's Enabled value.
            cell.Enabled = enabled;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Enabled cells keep the stock rendering and skip all of the drawing below.
            if (enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            PushButtonState state = PushButtonState.Disabled;
            Color color = SystemColors.GrayText;

            // Fills the whole cell with the style's back colour before the border and button are
            // drawn on top.
            SolidBrush background = new SolidBrush(cellStyle.BackColor);
            graphics.FillRectangle(background, cellBounds);
            background.Dispose();

            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

            // BorderWidths gives the left and top widths in X and Y and the right and bottom
            // widths in Width and Height. For example, a 100x22 cell at (0,0) with 1-pixel borders
            // gives button bounds (1,1,98,20).
            Rectangle rect = BorderWidths(advancedBorderStyle);
            Rectangle buttonBounds = new Rectangle(cellBounds.X + rect.X, cellBounds.Y + rect.Y, (cellBounds.Width - rect.X) - rect.Width, (cellBounds.Height - rect.Y) - rect.Height);

            ButtonRenderer.DrawButton(graphics, buttonBounds, state);

            // Caption text is drawn only when the formatted value is a string; any other value
            // leaves a blank disabled button.
            if (formattedValue is String)
            {
                TextRenderer.DrawText(graphics, (String)formattedValue, cellStyle.Font, buttonBounds, color);
            }
        }
        #endregion
    }
}
