using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace com.torratia.eftp.client.windows
{
    /// <summary>
    /// Asks the user for a name. TextInput says what the text is (a directory or file name), and
    /// OK is refused while the text is empty or holds a character a name may not contain.
    /// </summary>
    public class PromptUserText : Form
    {
        public TextInputType TextInput = TextInputType.Unknown;

        private Label lblMessage;
        private TextBox txtInput;
        private Button cmdOK;
        private Button cmdCancel;
        private ErrorProvider errorProvider1;

        public PromptUserText()
        {
            InitializeComponent();
        }

        public string DisplayMessage
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public string EnteredText
        {
            get { return txtInput.Text.Trim(); }
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.txtInput = new TextBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.errorProvider1 = new ErrorProvider();
            this.SuspendLayout();

            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(12, 12);
            this.txtInput.Location = new Point(15, 35);
            this.txtInput.Size = new Size(300, 20);
            this.txtInput.Name = "txtInput";
            this.txtInput.TabIndex = 0;

            DialogLayout.OkCancel(this, this.cmdOK, "OK", this.cmdCancel, 159, 66, 1);
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            DialogLayout.FixedDialog(this, new Size(340, 100), "PromptUserText", "Enter Name",
                this.lblMessage, this.txtInput, this.cmdOK, this.cmdCancel);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A directory or file name may not be empty nor hold a path separator or any character
        /// that Windows refuses in a name (the server may run on Windows).
        /// </summary>
        internal static bool IsValidName(string text, TextInputType textInput)
        {
            if (String.IsNullOrEmpty(text))
                return false;
            if (textInput == TextInputType.Unknown)
                return true;
            if (text.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                return false;
            if (text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return false;
            return text != "." && text != "..";
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (!IsValidName(EnteredText, TextInput))
            {
                errorProvider1.SetError(txtInput, TextInput == TextInputType.Directory ? "Not a valid directory name" : "Not a valid name");
                return;
            }
            errorProvider1.SetError(txtInput, "");
            this.DialogResult = DialogResult.OK;
        }
    }
}
