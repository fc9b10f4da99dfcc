/*
 * A ComboBox subclass that adds only a component container. The constructor creates it through
 * InitializeComponent, and Dispose releases it before disposing the combo box itself.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace com.torratia.common.controls.controls
{
    public class RichComboBox : ComboBox
    {
        #region Members
        private IContainer components = null;
        #endregion

        #region Public Functions
        public RichComboBox()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not on the finalizer path
            // where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Private Functions
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
