/*
 * Lays out a fixed dialog with two text boxes and a numeric time-out, and holds no event handlers.
 * OK and Cancel carry DialogResult.OK and DialogResult.Cancel and are also the AcceptButton and
 * CancelButton, so Enter, Escape or a click ends ShowDialog with that result without any code
 * here.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SOLRADEX_XP
{
	/// <summary>
	/// Modal dialog holding one day's remote shutdown options: the system, the message shown on it
	/// and the time-out. The caller loads the public controls and reads them back after OK.
	/// </summary>
	public class RemoteSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		public System.Windows.Forms.TextBox RemoteSystem;
		public System.Windows.Forms.TextBox WarningMsg;
		/// <summary>
		/// The range is 0 to 32767 with no decimal places, which fits the positive Int16 range the
		/// caller converts to; assigning a Value outside it throws.
		/// </summary>
		public System.Windows.Forms.NumericUpDown TimeOut;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RemoteSettings()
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
			this.RemoteSystem = new System.Windows.Forms.TextBox();
			this.WarningMsg = new System.Windows.Forms.TextBox();
			this.TimeOut = new System.Windows.Forms.NumericUpDown();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.TimeOut)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Remote system";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RemoteSystem
			// 
			this.RemoteSystem.Location = new System.Drawing.Point(120, 16);
			this.RemoteSystem.Name = "RemoteSystem";
			this.RemoteSystem.Size = new System.Drawing.Size(200, 20);
			this.RemoteSystem.TabIndex = 1;
			this.RemoteSystem.Text = "";
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Message";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WarningMsg
			// 
			this.WarningMsg.Location = new System.Drawing.Point(120, 48);
			this.WarningMsg.Name = "WarningMsg";
			this.WarningMsg.Size = new System.Drawing.Size(200, 20);
			this.WarningMsg.TabIndex = 3;
			this.WarningMsg.Text = "";
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Time-out (s)";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TimeOut
			// 
			this.TimeOut.Location = new System.Drawing.Point(120, 80);
			this.TimeOut.Maximum = new System.Decimal(new int[] {
																	32767,
																	0,
																	0,
																	0});
			this.TimeOut.Name = "TimeOut";
			this.TimeOut.Size = new System.Drawing.Size(80, 20);
			this.TimeOut.TabIndex = 5;
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OK.Location = new System.Drawing.Point(164, 120);
			this.OK.Name = "OK";
			this.OK.TabIndex = 6;
			this.OK.Text = "OK";
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Cancel.Location = new System.Drawing.Point(244, 120);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 7;
			this.Cancel.Text = "Cancel";
			// 
			// RemoteSettings
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.Cancel;
			this.ClientSize = new System.Drawing.Size(336, 152);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.TimeOut);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.WarningMsg);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.RemoteSystem);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RemoteSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Remote Options";
			((System.ComponentModel.ISupportInitialize)(this.TimeOut)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
