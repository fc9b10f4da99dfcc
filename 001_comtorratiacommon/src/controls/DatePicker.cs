using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.torratia.common.controls
{
    /// <summary>
    /// Modal date dialog: choosing a date sets SelectedDate and dateSelected and closes with
    /// DialogResult.OK.
    /// </summary>
    public class DatePicker : Form
    {
        private IContainer components;
        private MonthCalendar MonthCalendar1;
        public DateTime SelectedDate;
		public Boolean dateSelected;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.MonthCalendar1 = new System.Windows.Forms.MonthCalendar();
			this.SuspendLayout();
			// 
			// MonthCalendar1
			// 
			this.MonthCalendar1.Location = new System.Drawing.Point(0, 0);
			this.MonthCalendar1.Name = "MonthCalendar1";
			this.MonthCalendar1.TabIndex = 1;
			this.MonthCalendar1.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.MonthCalendar1_DateChanged);
			// 
			// DatePicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(202, 156);
			this.Controls.Add(this.MonthCalendar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DatePicker";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PromoterEmailService - Date Picker";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DatePicker_FormClosing);
			this.Load += new System.EventHandler(this.DatePicker_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public DatePicker()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
	
		private void MonthCalendar1_Click(object sender, EventArgs e)
		{
			
		}

        /// <summary>
        /// Any date change, including moving with the keyboard, closes the dialog right away
        /// because setting DialogResult on a modal form ends it.
        /// </summary>
        private void MonthCalendar1_DateChanged(object sender, DateRangeEventArgs e)
        {
            // Only the start of the selection is kept; a multi-day range is reduced to its first
            // day.
            this.SelectedDate = this.MonthCalendar1.SelectionStart;
            this.dateSelected = true;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Opens the calendar on the date the caller put in SelectedDate. The handler is unhooked
        /// meanwhile, so presetting the date does not count as a choice and close the dialog.
        /// </summary>
        private void DatePicker_Load(object sender, EventArgs e)
        {
            if (this.SelectedDate != DateTime.MinValue)
            {
                this.MonthCalendar1.DateChanged -= new System.Windows.Forms.DateRangeEventHandler(this.MonthCalendar1_DateChanged);
                this.MonthCalendar1.SetDate(this.SelectedDate);
                this.MonthCalendar1.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.MonthCalendar1_DateChanged);
            }
        }

        private void DatePicker_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}
