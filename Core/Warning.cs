using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace Core
{
	/// <summary>
	/// Warns that the PC is about to be shut down and counts down the time that TimeRemaining
	/// shows. OK, or the end of the count, lets the shutdown go on; Cancel stops it; Snooze hides
	/// the dialog for the snooze time and then closes it with SnoozeRequested set, so that the
	/// caller shows it again.
	/// </summary>
	public class Warning : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label WarningText;
		public System.Windows.Forms.Label TimeRemaining;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Snooze;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Timer CountDown;
		private System.ComponentModel.IContainer components;
		private SoundPlayer Alarm;
		public bool SnoozeRequested = false;

		public Warning()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public static bool GetWarningStatus()
		{
			return Storage.DisplayWarningDlg;
		}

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.WarningText = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.TimeRemaining = new System.Windows.Forms.Label();
			this.OK = new System.Windows.Forms.Button();
			this.Snooze = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.CountDown = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// WarningText
			// 
			this.WarningText.Location = new System.Drawing.Point(16, 16);
			this.WarningText.Name = "WarningText";
			this.WarningText.Size = new System.Drawing.Size(288, 40);
			this.WarningText.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Time remaining:";
			// 
			// TimeRemaining
			// 
			this.TimeRemaining.Location = new System.Drawing.Point(120, 64);
			this.TimeRemaining.Name = "TimeRemaining";
			this.TimeRemaining.Size = new System.Drawing.Size(96, 23);
			this.TimeRemaining.TabIndex = 2;
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OK.Location = new System.Drawing.Point(40, 104);
			this.OK.Name = "OK";
			this.OK.TabIndex = 3;
			this.OK.Text = "OK";
			// 
			// Snooze
			// 
			this.Snooze.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Snooze.Location = new System.Drawing.Point(124, 104);
			this.Snooze.Name = "Snooze";
			this.Snooze.TabIndex = 4;
			this.Snooze.Text = "Snooze";
			this.Snooze.Click += new System.EventHandler(this.Snooze_Click);
			// 
			// Cancel
			// 
			this.Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Cancel.Location = new System.Drawing.Point(208, 104);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 5;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// CountDown
			// 
			this.CountDown.Interval = 1000;
			this.CountDown.Tick += new System.EventHandler(this.CountDown_Tick);
			// 
			// Warning
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 140);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.Snooze);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.TimeRemaining);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.WarningText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Warning";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Shutdown Warning";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Warning_Load);
			this.Closed += new System.EventHandler(this.Warning_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		private void Warning_Load(object sender, System.EventArgs e)
		{
			// Only the Cancel button opts out; a window closed any other way lets the shutdown go on.
			Storage.PreventShutDown = false;
			if(Storage.SoundAlarm)
			{
				Alarm = new SoundPlayer(Storage.WavPath);
				Alarm.Play();
			}
			CountDown.Start();
		}

		private void CountDown_Tick(object sender, System.EventArgs e)
		{
			TimeSpan left = DateTime.Parse(TimeRemaining.Text).TimeOfDay - TimeSpan.FromSeconds(1);
			TimeRemaining.Text = DateTime.Today.Add(left).ToLongTimeString();
			if(left <= TimeSpan.Zero)
			{
				CountDown.Stop();
				this.DialogResult = DialogResult.OK;
			}
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			Storage.PreventShutDown = true;
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Hiding a modal dialog ends it, so the snooze time passes here, with the dialog hidden
		/// and the program's messages still handled, before the dialog closes.
		/// </summary>
		private void Snooze_Click(object sender, System.EventArgs e)
		{
			CountDown.Stop();
			this.Hide();
			DateTime until = DateTime.Now.Add(Storage.SnoozeTimer.TimeOfDay);
			while(DateTime.Now < until)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			SnoozeRequested = true;
			this.DialogResult = DialogResult.OK;
		}

		private void Warning_Closed(object sender, System.EventArgs e)
		{
			if(Alarm != null)
				Alarm.Stop();
		}
	}
}
