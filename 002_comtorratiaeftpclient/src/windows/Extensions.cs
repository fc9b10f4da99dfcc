/*
 * Lists plug-in attributes in a form. Callers fill ExtensionsLoaded before the form loads, and the
 * load handler writes one line per entry into the rich text box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.torratia.emaillistener;

namespace com.torratia.eftp.client.windows
{
	public partial class Extensions : Form
	{
		#region Fields
		public List<PlugInAttribute> ExtensionsLoaded = new List<PlugInAttribute>();
		#endregion Fields
		#region Methods
		#region Constructors
		public Extensions()
		{
			InitializeComponent();
		}
		#endregion
		#region Event Handling
        #region Form
		private void Extensions_Load(Object sender, EventArgs e)
		{
			foreach(PlugInAttribute extension in ExtensionsLoaded)
			{
				// Appends to the existing text, so lines keep list order and an empty list leaves
				// the box blank.
				this.richExtensions.Text = String.Concat(this.richExtensions.Text, "Name:", extension.Name, " Desc: ", extension.Description, " ID: ", extension.ID, Environment.NewLine);
			}
		}
		#endregion Form
        #endregion Event Handling
        #endregion Methods
	}
}
