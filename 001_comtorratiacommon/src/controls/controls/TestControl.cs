/*
 * A status panel that reports three checks, in order: network connection, email settings, and send
 * and receive. Each check has a label and icon row. For each check, a Setup method sets the
 * image-list icon at index 0 and makes the label bold. The matching result method shows the row,
 * restores the regular font, and sets icon 1 for success or icon 2 otherwise. Reset hides every
 * row and the message label, restores regular fonts and clears the icons, ready for another run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.torratia.common.controls.controls
{
    public partial class TestControl : UserControl
    {
        #region Members
        /// <summary>
        /// Result methods compare only against Success, so any other value shows the failure icon.
        /// </summary>
        public enum TestResultState { Success, Failed };

        private Font normalTextFont;
        private Font boldTextFont;
        #endregion

        #region Public Functions
        public TestControl()
        {
            InitializeComponent();

            // Both fonts copy the designer's label font and change only the style. This keeps
            // size, unit and character set when labels switch between bold and regular. The two
            // fonts are created once and shared by all three labels.
            Font labelFont = labelNetworkConnection.Font;
            normalTextFont = new Font(labelFont.FontFamily, labelFont.Size, FontStyle.Regular, labelFont.Unit, labelFont.GdiCharSet, labelFont.GdiVerticalFont);
            boldTextFont = new Font(labelFont.FontFamily, labelFont.Size, FontStyle.Bold, labelFont.Unit, labelFont.GdiCharSet, labelFont.GdiVerticalFont);
        }

        public void Reset()
        { 
            labelNetworkConnection.Visible = false;
            labelEmailSettings.Visible = false;
            labelSendEmail.Visible = false;
            imageNetworkConnection.Visible = false;
            imageEmailSettings.Visible = false;
            imageSendEmail.Visible = false;
            displayMessageLabel.Visible = false;

            labelNetworkConnection.Font = normalTextFont;
            labelEmailSettings.Font = normalTextFont;
            labelSendEmail.Font = normalTextFont;

            imageNetworkConnection.Image = null;
            imageEmailSettings.Image = null;
            imageSendEmail.Image = null;
        }

        /// <summary>
        /// Setup methods change the icon and font but not Visible. After Reset, the bold label and
        /// index-0 icon show only once the result method makes the row visible.
        /// </summary>
        public void SetupNetworkTest()
        {
            imageNetworkConnection.Image = imageList.Images[0];
            labelNetworkConnection.Font = boldTextFont;
        }

        public void SetNetworkTestResult(TestResultState testResult)
        {
            labelNetworkConnection.Visible = true;
            imageNetworkConnection.Visible = true;
            labelNetworkConnection.Font = normalTextFont;

            if (testResult == TestResultState.Success)
            {
                imageNetworkConnection.Image = imageList.Images[1];
            }
            else
            {
                imageNetworkConnection.Image = imageList.Images[2];
            }
        }

        /// <summary>
        /// The message label is shown only during the email settings check;
        /// SetEmailSettingsTestResult hides it again.
        /// </summary>
        public void SetupEmailSettingsTest(string displayMessage)
        {
            imageEmailSettings.Image = imageList.Images[0];
            labelEmailSettings.Font = boldTextFont;

            displayMessageLabel.Visible = true;
            displayMessageLabel.Text = displayMessage;
        }

        public void SetEmailSettingsTestResult(TestResultState testResult)
        {
            labelEmailSettings.Visible = true;
            imageEmailSettings.Visible = true;
            labelEmailSettings.Font = normalTextFont;
            displayMessageLabel.Visible = false;

            if (testResult == TestResultState.Success)
            {
                imageEmailSettings.Image = imageList.Images[1];
            }
            else
            {
                imageEmailSettings.Image = imageList.Images[2];
            }
        }

        public void SetupSendReceiveEmailTest()
        {
            imageSendEmail.Image = imageList.Images[0];
            labelSendEmail.Font = boldTextFont;
        }

        public void SetupSendReceiveEmailTestResult(TestResultState testResult)
        {
            labelSendEmail.Visible    = true;
            imageSendEmail.Visible    = true;
            labelSendEmail.Font       = normalTextFont;

            if (testResult == TestResultState.Success)
            {
                imageSendEmail.Image = imageList.Images[1];
            }
            else
            {
                imageSendEmail.Image = imageList.Images[2];
            }
        }
        #endregion

        #region Private Functions
        private void OkButtonClick(object sender, EventArgs e)
        {
            // Closes the whole form that hosts this control, not just the control.
            this.FindForm().Close();
        }        
        #endregion
    }
}
