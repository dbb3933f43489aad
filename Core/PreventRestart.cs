/*
 * Shows a fixed-size, centred notice with static explanatory text and four public labels whose
 * Text the caller sets before showing it; the form holds no logic beyond layout. The OK button
 * carries DialogResult.OK and is also the AcceptButton, so a click or Enter closes a modal showing
 * with that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Core
{
	/// <summary>
	/// Tells the user that the computer was shut down at the last shutdown time and will not be
	/// shut down again before the next restart time. PreventReboot.ShutDownAgain fills the labels.
	/// </summary>
	public class PreventRestart : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// These four labels start with empty Text and stay blank unless the caller assigns them
		/// before the form is displayed.
		/// </summary>
		public System.Windows.Forms.Label LastShutdownDate;
		public System.Windows.Forms.Label LastShutdownTime;
		public System.Windows.Forms.Label NextRestartDate;
		public System.Windows.Forms.Label NextRestartTime;
		private System.Windows.Forms.Button OK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PreventRestart()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.LastShutdownDate = new System.Windows.Forms.Label();
			this.LastShutdownTime = new System.Windows.Forms.Label();
			this.NextRestartDate = new System.Windows.Forms.Label();
			this.NextRestartTime = new System.Windows.Forms.Label();
			this.OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(288, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "This computer was shut down recently and will not be shut down again before the next restart time.";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Last shutdown:";
			// 
			// LastShutdownDate
			// 
			this.LastShutdownDate.Location = new System.Drawing.Point(120, 56);
			this.LastShutdownDate.Name = "LastShutdownDate";
			this.LastShutdownDate.Size = new System.Drawing.Size(88, 23);
			this.LastShutdownDate.TabIndex = 2;
			// 
			// LastShutdownTime
			// 
			this.LastShutdownTime.Location = new System.Drawing.Point(216, 56);
			this.LastShutdownTime.Name = "LastShutdownTime";
			this.LastShutdownTime.Size = new System.Drawing.Size(88, 23);
			this.LastShutdownTime.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Next restart:";
			// 
			// NextRestartDate
			// 
			this.NextRestartDate.Location = new System.Drawing.Point(120, 80);
			this.NextRestartDate.Name = "NextRestartDate";
			this.NextRestartDate.Size = new System.Drawing.Size(88, 23);
			this.NextRestartDate.TabIndex = 5;
			// 
			// NextRestartTime
			// 
			this.NextRestartTime.Location = new System.Drawing.Point(216, 80);
			this.NextRestartTime.Name = "NextRestartTime";
			this.NextRestartTime.Size = new System.Drawing.Size(88, 23);
			this.NextRestartTime.TabIndex = 6;
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OK.Location = new System.Drawing.Point(124, 112);
			this.OK.Name = "OK";
			this.OK.TabIndex = 7;
			this.OK.Text = "OK";
			// 
			// PreventRestart
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 144);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.NextRestartTime);
			this.Controls.Add(this.NextRestartDate);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.LastShutdownTime);
			this.Controls.Add(this.LastShutdownDate);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreventRestart";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Prevent Restart";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
