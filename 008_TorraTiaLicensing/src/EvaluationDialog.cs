/*
 * A modal evaluation dialog that reports how many trial days are left and ends with one of three
 * choices: continue evaluating, install a license, or exit. An EvaluationMonitor supplies the
 * trial figures and expiry state, and OnLoad reads it to fill the days label and decide whether
 * Continue starts enabled. During an extended trial, a WinForms timer counts ticks until the
 * configured delay has passed and then enables Continue. Each button handler records its choice in
 * a private result field and closes the form, and the ShowDialog overloads return that field.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;

namespace TorraTia.Licensing
{
	public class EvaluationDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		protected System.Windows.Forms.Button continueButton;

		protected System.Windows.Forms.Button installLicenseButton;

		protected System.Windows.Forms.Button exitButton;

		protected System.Windows.Forms.Label evaluationDaysLabel;

		protected System.Windows.Forms.Label messageLabel;

		protected System.Windows.Forms.Timer evaluationTimer;

		private EvaluationMonitor evaluationMonitor;

		private string evaluationPassword;

		private int daysRemaining;

		private int timerTicks;

		private EvaluationDialogResult result;

		private System.TimeSpan extendedTrialDelay;
		/// <summary>
		/// The components container owns the evaluation timer because the timer is created with it,
		/// so disposing the container also stops and releases the timer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(EvaluationDialog));
			this.installLicenseButton = new System.Windows.Forms.Button();
			this.continueButton = new System.Windows.Forms.Button();
			this.exitButton = new System.Windows.Forms.Button();
			this.evaluationDaysLabel = new System.Windows.Forms.Label();
			this.messageLabel = new System.Windows.Forms.Label();
			this.evaluationTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// installLicenseButton
			// 
			componentResourceManager.ApplyResources(this.installLicenseButton, "installLicenseButton");
			this.installLicenseButton.Name = "installLicenseButton";
			this.installLicenseButton.UseVisualStyleBackColor = true;
			this.installLicenseButton.Click += new System.EventHandler(this.OnInstallLicense);
			// 
			// continueButton
			// 
			componentResourceManager.ApplyResources(this.continueButton, "continueButton");
			this.continueButton.Name = "continueButton";
			this.continueButton.UseVisualStyleBackColor = true;
			this.continueButton.Click += new System.EventHandler(this.OnContinueEvaluation);
			// 
			// exitButton
			// 
			componentResourceManager.ApplyResources(this.exitButton, "exitButton");
			this.exitButton.Name = "exitButton";
			this.exitButton.UseVisualStyleBackColor = true;
			this.exitButton.Click += new System.EventHandler(this.OnExit);
			// 
			// evaluationDaysLabel
			// 
			componentResourceManager.ApplyResources(this.evaluationDaysLabel, "evaluationDaysLabel");
			this.evaluationDaysLabel.ForeColor = System.Drawing.Color.DarkRed;
			this.evaluationDaysLabel.Name = "evaluationDaysLabel";
			// 
			// messageLabel
			// 
			componentResourceManager.ApplyResources(this.messageLabel, "messageLabel");
			this.messageLabel.Name = "messageLabel";
			// 
			// evaluationTimer
			// 
			this.evaluationTimer.Enabled = true;
			this.evaluationTimer.Interval = 1200;
			this.evaluationTimer.Tick += new System.EventHandler(this.OnEvaluationTimerTick);
			// 
			// EvaluationDialog
			// 
			componentResourceManager.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.installLicenseButton);
			this.Controls.Add(this.continueButton);
			this.Controls.Add(this.exitButton);
			this.Controls.Add(this.evaluationDaysLabel);
			this.Controls.Add(this.messageLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EvaluationDialog";
			this.ShowInTaskbar = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		/// <summary>
		/// This constructor leaves evaluationMonitor null, so the EvaluationMonitor property must
		/// be set before the dialog is shown or before the delegating properties are used;
		/// otherwise they and OnLoad will throw a NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EvaluationDialog()
		{
			this.extendedTrialDelay = EvaluationMonitor.DefaultExtendedTrialDelay;
			this.InitializeComponent();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EvaluationDialog(string evaluationPassword)
		{
			this.extendedTrialDelay = EvaluationMonitor.DefaultExtendedTrialDelay;
			this.InitializeComponent();
			this.evaluationMonitor = new EvaluationMonitor("EvaluationDialog", evaluationPassword);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EvaluationDialog(string productName, string evaluationPassword)
		{
			this.InitializeComponent();
			this.evaluationMonitor = new EvaluationMonitor(productName, evaluationPassword);
		}
		public EvaluationMonitor EvaluationMonitor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.evaluationMonitor;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.evaluationMonitor = value;
			}
		}
		public string ProductName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.evaluationMonitor.ProductName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.evaluationMonitor.ProductName = value;
			}
		}
		public int TrialDays
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.evaluationMonitor.TrialDays;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.evaluationMonitor.TrialDays = value;
			}
		}
		public int ExtendedTrialDays
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.evaluationMonitor.ExtendedTrialDays;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.evaluationMonitor.ExtendedTrialDays = value;
			}
		}
		public System.TimeSpan ExtendedTrialDelay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.extendedTrialDelay;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.extendedTrialDelay = value;
			}
		}
		public string EvaluationMessage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.messageLabel.Text;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.messageLabel.Text = value;
			}
		}
		/// <summary>
		/// This property hides Form.DialogResult and holds the custom choice; the button handlers
		/// set only this value and never the base property.
		/// </summary>
		public new EvaluationDialogResult DialogResult
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.result;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.result = value;
			}
		}
		/// <summary>
		/// Shows the dialog modally and returns the button the user left it with.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public new EvaluationDialogResult ShowDialog()
		{
			// base.ShowDialog blocks until a handler calls Close; the standard result it returns
			// is discarded in favour of the recorded choice.
			base.ShowDialog();
			return this.result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public new EvaluationDialogResult ShowDialog(IWin32Window owner)
		{
			base.ShowDialog(owner);
			return this.result;
		}
		/// <summary>
		/// Grows the window so the whole message shows above the buttons.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void ResizeForm()
		{
			// A height of 0 in the proposed size leaves the height free, so this asks how tall the
			// text is when wrapped at the label's current width.
			int needed = this.messageLabel.GetPreferredSize(new System.Drawing.Size(this.messageLabel.Width, 0)).Height;
			if (needed > this.messageLabel.Height)
			{
				// For example, if the label is 40 high and needs 70, grow is 30: the form gets 30
				// taller and the days label and buttons move down 30. The window never shrinks.
				int grow = needed - this.messageLabel.Height;
				this.messageLabel.Height = needed;
				this.Height += grow;
				foreach (Control control in new Control[] { this.evaluationDaysLabel, this.continueButton, this.installLicenseButton, this.exitButton })
				{
					control.Top += grow;
				}
			}
		}
		/// <summary>
		/// Shows the days left. An expired evaluation can't be continued; during an extended trial
		/// Continue is enabled only after the extended trial delay.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Exit is the default, so closing by any route other than Continue or Install License
			// reports Exit.
			this.result = EvaluationDialogResult.Exit;
			this.timerTicks = 0;
			// For example, 30 trial days plus 15 extended days minus 40 days in use leaves 5.
			this.daysRemaining = this.evaluationMonitor.TrialDays + this.evaluationMonitor.ExtendedTrialDays - this.evaluationMonitor.DaysInUse;
			if (this.evaluationMonitor.Expired)
			{
				this.daysRemaining = 0;
				this.evaluationDaysLabel.Text = Resources.EvaluationExpired;
				this.continueButton.Enabled = false;
				this.evaluationTimer.Enabled = false;
			}
			else
			{
				this.evaluationDaysLabel.Text = String.Format(Resources.EvaluationDaysRemaining, this.daysRemaining);
				// Continue starts enabled outside an extended trial, or when no positive delay is
				// set; the timer runs only while Continue is disabled.
				this.continueButton.Enabled = !this.evaluationMonitor.InExtendedTrial || this.extendedTrialDelay <= TimeSpan.Zero;
				this.evaluationTimer.Enabled = !this.continueButton.Enabled;
			}
			this.ResizeForm();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnInstallLicense(object sender, System.EventArgs e)
		{
			this.result = EvaluationDialogResult.InstallLicense;
			this.Close();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnContinueEvaluation(object sender, EventArgs e)
		{
			// Expiry is checked again at click time, so an expired evaluation can never close with
			// Continue.
			if (this.evaluationMonitor.Expired)
			{
				return;
			}
			this.result = EvaluationDialogResult.Continue;
			this.Close();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnExit(object sender, EventArgs e)
		{
			this.result = EvaluationDialogResult.Exit;
			this.Close();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnEvaluationTimerTick(object sender, EventArgs e)
		{
			this.timerTicks++;
			// Elapsed time is estimated as ticks times Interval rather than measured. With a 1200
			// ms interval and a 6 s delay, Continue is enabled on the fifth tick (6000 ms). The
			// count was reset in OnLoad.
			if (!this.evaluationMonitor.Expired && TimeSpan.FromMilliseconds((double)this.timerTicks * this.evaluationTimer.Interval) >= this.extendedTrialDelay)
			{
				this.continueButton.Enabled = true;
				this.evaluationTimer.Enabled = false;
			}
		}
	}
}
