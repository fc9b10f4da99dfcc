using System;
using System.Windows.Forms;

namespace com.torratia.eftp.client.windows
{
	partial class Extensions
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.richExtensions = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// richExtensions
			// 
			this.richExtensions.AcceptsTab = true;
			this.richExtensions.DetectUrls = false;
			this.richExtensions.Location = new System.Drawing.Point(12, 12);
			this.richExtensions.Name = "richExtensions";
			this.richExtensions.Size = new System.Drawing.Size(750, 242);
			this.richExtensions.TabIndex = 0;
			this.richExtensions.Text = "";
			// 
			// Extensions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(774, 266);
			this.Controls.Add(this.richExtensions);
			this.Name = "Extensions";
			this.Text = "Extensions";
			this.Load += new System.EventHandler(this.Extensions_Load);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.RichTextBox richExtensions;
	}
}
