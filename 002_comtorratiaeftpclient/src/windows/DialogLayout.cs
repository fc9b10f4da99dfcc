using System.Drawing;
using System.Windows.Forms;

namespace com.torratia.eftp.client.windows
{
    /// <summary>
    /// The layout the small input dialogs (Search, TargetSettingsWindow, PromptUserText) share: a
    /// labelled text box row, an OK/Cancel pair and a fixed dialog centred on its parent.
    /// </summary>
    internal static class DialogLayout
    {
        internal static void LabelledTextBox(Label label, string labelText, TextBox textBox, string name, int left, int top, int width, int tabIndex)
        {
            label.AutoSize = true;
            label.Location = new Point(12, top + 3);
            label.Text = labelText;
            textBox.Location = new Point(left, top);
            textBox.Size = new Size(width, 20);
            textBox.Name = name;
            textBox.TabIndex = tabIndex;
        }

        /// <summary>
        /// OK at (left, top) with Cancel beside it; Cancel closes the dialog with DialogResult.Cancel
        /// and Enter/Escape press OK/Cancel.
        /// </summary>
        internal static void OkCancel(Form form, Button ok, string okText, Button cancel, int left, int top, int tabIndex)
        {
            ok.Location = new Point(left, top);
            ok.Size = new Size(75, 23);
            ok.Name = "cmdOK";
            ok.Text = okText;
            ok.TabIndex = tabIndex;

            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(left + 81, top);
            cancel.Size = new Size(75, 23);
            cancel.Name = "cmdCancel";
            cancel.Text = "Cancel";
            cancel.TabIndex = tabIndex + 1;

            form.AcceptButton = ok;
            form.CancelButton = cancel;
        }

        internal static void FixedDialog(Form form, Size clientSize, string name, string text, params Control[] controls)
        {
            form.ClientSize = clientSize;
            form.Controls.AddRange(controls);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowIcon = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Name = name;
            form.Text = text;
        }
    }
}
