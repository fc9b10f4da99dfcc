/*
 * Declares types nested in the file transfer window: an enum that tells local from remote
 * directory controls, public delegates for clipboard node counts and removal of queued items by
 * process ID, and private callback signatures for reading form values and showing messages.
 */
using System;
using System.Windows.Forms;
namespace com.torratia.eftp.client.windows
{
	public partial class FileTransferWindow : Form
	{
		public enum DirectoryControlType
		{

			/// <summary>Local Directory Control</summary>
			Local,

			/// <summary>Remote directory control</summary>
			Remote,
		}
		#region public delegates
		/// <summary/>
		public delegate void NodeClipboardChangeEventHandler(int numberOfNodes);
		/// <summary/>
		public delegate void RemoveQueuedItemEventHandler(String processID);
		#endregion

		#region Private Delegates
		private delegate string EmailAccountSelectedFromAddressCallback();
		private delegate com.torratia.eftp.client.controls.QueueListItem FindQueueListItemByProcessIDCallback(string processID);
		private delegate long GetSelectedMaximumAttachmentSizeCallback();
		/// <summary>
		/// The parameters and return type match MessageBox.Show with text, caption, buttons and
		/// icon.
		/// </summary>
		private delegate DialogResult MessageBoxShowCallback(string text, string caption, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon);
		private delegate void SetTextboxControlCallback(TextBox textBox, string value);
		#endregion
	}
}
