/*
 * Lays out a seven-row grid, one row per weekday, each with a time picker, an action combo box and
 * an Options button, and tabbing runs through each row left to right. Every Options handler opens
 * a RemoteSettings dialog and fills it from the Core.Remote getters for its day index. On OK it
 * writes the three values back through the matching setters, then disposes the dialog. OK_Click
 * and the Cancel button set the form's DialogResult. The Help button and F1 both open the same
 * topic of the compiled help file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SOLRADEX_XP
{
	/// <summary>
	/// Modal dialog holding one time and one action per weekday. The caller reads the public
	/// pickers and combo boxes after ShowDialog returns OK. Remote options are written straight to
	/// Core.Remote from the Options buttons, not on OK.
	/// </summary>
	public class WeeklySettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Each picker shows and edits only the time of day through an up-down spinner; the date
		/// part of Value is kept but never shown.
		/// </summary>
		public System.Windows.Forms.DateTimePicker Monday;
		public System.Windows.Forms.DateTimePicker Tuesday;
		public System.Windows.Forms.DateTimePicker Wednesday;
		public System.Windows.Forms.DateTimePicker Thursday;
		public System.Windows.Forms.DateTimePicker Friday;
		public System.Windows.Forms.DateTimePicker Saturday;
		public System.Windows.Forms.DateTimePicker Sunday;
		private System.Windows.Forms.Button OK;
		/// <summary>
		/// All seven action lists hold the same entries in the same order. "Remote" is the one
		/// whose details come from that day's Options form.
		/// </summary>
		public System.Windows.Forms.ComboBox MondayAction;
		/// <summary>
		/// Like MondayAction, these use the default DropDown style, so a typed entry outside the
		/// list is accepted, and each starts with the Text "comboBox1" until the caller sets it.
		/// </summary>
		public System.Windows.Forms.ComboBox TuesdayAction;
		public System.Windows.Forms.ComboBox WednesdayAction;
		public System.Windows.Forms.ComboBox ThursdayAction;
		public System.Windows.Forms.ComboBox FridayAction;
		public System.Windows.Forms.ComboBox SaturdayAction;
		public System.Windows.Forms.ComboBox SundayAction;
		/// <summary>
		/// Each Options button reaches its day index only through its own Click handler, not
		/// through any property of the button.
		/// </summary>
		private System.Windows.Forms.Button MondayOptions;
		private System.Windows.Forms.Button TuesdayOptions;
		private System.Windows.Forms.Button WednesdayOptions;
		private System.Windows.Forms.Button ThursdayOptions;
		private System.Windows.Forms.Button FridayOptions;
		private System.Windows.Forms.Button SaturdayOptions;
		private System.Windows.Forms.Button SundayOptions;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		/// <summary>
		/// Help and F1 open the same help topic; see Help_Click and WeeklySettings_HelpRequested.
		/// </summary>
		private System.Windows.Forms.Button Help;
		private System.Windows.Forms.Button Cancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;



		/// <summary>
		/// Only builds the controls; the pickers and action boxes hold their defaults until the
		/// caller loads them after construction and before ShowDialog.
		/// </summary>
		public WeeklySettings()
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
			// The components container is never assigned in this class, so this branch does
			// nothing but pass the call on to the base form.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WeeklySettings));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.Monday = new System.Windows.Forms.DateTimePicker();
			this.Tuesday = new System.Windows.Forms.DateTimePicker();
			this.Wednesday = new System.Windows.Forms.DateTimePicker();
			this.Thursday = new System.Windows.Forms.DateTimePicker();
			this.Friday = new System.Windows.Forms.DateTimePicker();
			this.Saturday = new System.Windows.Forms.DateTimePicker();
			this.Sunday = new System.Windows.Forms.DateTimePicker();
			this.OK = new System.Windows.Forms.Button();
			this.MondayAction = new System.Windows.Forms.ComboBox();
			this.TuesdayAction = new System.Windows.Forms.ComboBox();
			this.WednesdayAction = new System.Windows.Forms.ComboBox();
			this.ThursdayAction = new System.Windows.Forms.ComboBox();
			this.FridayAction = new System.Windows.Forms.ComboBox();
			this.SaturdayAction = new System.Windows.Forms.ComboBox();
			this.SundayAction = new System.Windows.Forms.ComboBox();
			this.MondayOptions = new System.Windows.Forms.Button();
			this.TuesdayOptions = new System.Windows.Forms.Button();
			this.WednesdayOptions = new System.Windows.Forms.Button();
			this.ThursdayOptions = new System.Windows.Forms.Button();
			this.FridayOptions = new System.Windows.Forms.Button();
			this.SaturdayOptions = new System.Windows.Forms.Button();
			this.SundayOptions = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.Help = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label1.Location = new System.Drawing.Point(16, 88);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Monday";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label2.Location = new System.Drawing.Point(16, 120);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Tuesday";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label3.Location = new System.Drawing.Point(16, 152);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Wednesday";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label4.Location = new System.Drawing.Point(16, 184);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "Thursday";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label5.Location = new System.Drawing.Point(16, 216);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 23);
			this.label5.TabIndex = 4;
			this.label5.Text = "Friday";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label6.Location = new System.Drawing.Point(16, 248);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 23);
			this.label6.TabIndex = 5;
			this.label6.Text = "Saturday";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label7.Location = new System.Drawing.Point(16, 280);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 23);
			this.label7.TabIndex = 6;
			this.label7.Text = "Sunday";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Monday
			// 
			this.Monday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.Monday.Location = new System.Drawing.Point(96, 88);
			this.Monday.Name = "Monday";
			this.Monday.ShowUpDown = true;
			this.Monday.Size = new System.Drawing.Size(80, 20);
			this.Monday.TabIndex = 0;
			// 
			// Tuesday
			// 
			this.Tuesday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.Tuesday.Location = new System.Drawing.Point(96, 120);
			this.Tuesday.Name = "Tuesday";
			this.Tuesday.ShowUpDown = true;
			this.Tuesday.Size = new System.Drawing.Size(80, 20);
			this.Tuesday.TabIndex = 3;
			// 
			// Wednesday
			// 
			this.Wednesday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.Wednesday.Location = new System.Drawing.Point(96, 152);
			this.Wednesday.Name = "Wednesday";
			this.Wednesday.ShowUpDown = true;
			this.Wednesday.Size = new System.Drawing.Size(80, 20);
			this.Wednesday.TabIndex = 6;
			// 
			// Thursday
			// 
			this.Thursday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.Thursday.Location = new System.Drawing.Point(96, 184);
			this.Thursday.Name = "Thursday";
			this.Thursday.ShowUpDown = true;
			this.Thursday.Size = new System.Drawing.Size(80, 20);
			this.Thursday.TabIndex = 9;
			// 
			// Friday
			// 
			this.Friday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.Friday.Location = new System.Drawing.Point(96, 216);
			this.Friday.Name = "Friday";
			this.Friday.ShowUpDown = true;
			this.Friday.Size = new System.Drawing.Size(80, 20);
			this.Friday.TabIndex = 12;
			// 
			// Saturday
			// 
			this.Saturday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.Saturday.Location = new System.Drawing.Point(96, 248);
			this.Saturday.Name = "Saturday";
			this.Saturday.ShowUpDown = true;
			this.Saturday.Size = new System.Drawing.Size(80, 20);
			this.Saturday.TabIndex = 15;
			// 
			// Sunday
			// 
			this.Sunday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.Sunday.Location = new System.Drawing.Point(96, 280);
			this.Sunday.Name = "Sunday";
			this.Sunday.ShowUpDown = true;
			this.Sunday.Size = new System.Drawing.Size(80, 20);
			this.Sunday.TabIndex = 18;
			// 
			// OK
			// 
			this.OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OK.Location = new System.Drawing.Point(168, 320);
			this.OK.Name = "OK";
			this.OK.TabIndex = 21;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// MondayAction
			// 
			this.MondayAction.Items.AddRange(new object[] {
															  "ShutDown",
															  "Power Down",
															  "Log Off",
															  "Restart",
															  "Hibernate",
															  "Suspend",
															  "Remote",
															  "Switch User"});
			this.MondayAction.Location = new System.Drawing.Point(192, 88);
			this.MondayAction.Name = "MondayAction";
			this.MondayAction.Size = new System.Drawing.Size(121, 21);
			this.MondayAction.TabIndex = 1;
			this.MondayAction.Text = "comboBox1";
			// 
			// TuesdayAction
			// 
			this.TuesdayAction.Items.AddRange(new object[] {
															   "ShutDown",
															   "Power Down",
															   "Log Off",
															   "Restart",
															   "Hibernate",
															   "Suspend",
															   "Remote",
															   "Switch User"});
			this.TuesdayAction.Location = new System.Drawing.Point(192, 120);
			this.TuesdayAction.Name = "TuesdayAction";
			this.TuesdayAction.Size = new System.Drawing.Size(121, 21);
			this.TuesdayAction.TabIndex = 4;
			this.TuesdayAction.Text = "comboBox1";
			// 
			// WednesdayAction
			// 
			this.WednesdayAction.Items.AddRange(new object[] {
																 "ShutDown",
																 "Power Down",
																 "Log Off",
																 "Restart",
																 "Hibernate",
																 "Suspend",
																 "Remote",
																 "Switch User"});
			this.WednesdayAction.Location = new System.Drawing.Point(192, 152);
			this.WednesdayAction.Name = "WednesdayAction";
			this.WednesdayAction.Size = new System.Drawing.Size(121, 21);
			this.WednesdayAction.TabIndex = 7;
			this.WednesdayAction.Text = "comboBox1";
			// 
			// ThursdayAction
			// 
			this.ThursdayAction.Items.AddRange(new object[] {
																"ShutDown",
																"Power Down",
																"Log Off",
																"Restart",
																"Hibernate",
																"Suspend",
																"Remote",
																"Switch User"});
			this.ThursdayAction.Location = new System.Drawing.Point(192, 184);
			this.ThursdayAction.Name = "ThursdayAction";
			this.ThursdayAction.Size = new System.Drawing.Size(121, 21);
			this.ThursdayAction.TabIndex = 10;
			this.ThursdayAction.Text = "comboBox1";
			// 
			// FridayAction
			// 
			this.FridayAction.Items.AddRange(new object[] {
															  "ShutDown",
															  "Power Down",
															  "Log Off",
															  "Restart",
															  "Hibernate",
															  "Suspend",
															  "Remote",
															  "Switch User"});
			this.FridayAction.Location = new System.Drawing.Point(192, 216);
			this.FridayAction.Name = "FridayAction";
			this.FridayAction.Size = new System.Drawing.Size(121, 21);
			this.FridayAction.TabIndex = 13;
			this.FridayAction.Text = "comboBox1";
			// 
			// SaturdayAction
			// 
			this.SaturdayAction.Items.AddRange(new object[] {
																"ShutDown",
																"Power Down",
																"Log Off",
																"Restart",
																"Hibernate",
																"Suspend",
																"Remote",
																"Switch User"});
			this.SaturdayAction.Location = new System.Drawing.Point(192, 248);
			this.SaturdayAction.Name = "SaturdayAction";
			this.SaturdayAction.Size = new System.Drawing.Size(121, 21);
			this.SaturdayAction.TabIndex = 16;
			this.SaturdayAction.Text = "comboBox1";
			// 
			// SundayAction
			// 
			this.SundayAction.Items.AddRange(new object[] {
															  "ShutDown",
															  "Power Down",
															  "Log Off",
															  "Restart",
															  "Hibernate",
															  "Suspend",
															  "Remote",
															  "Switch User"});
			this.SundayAction.Location = new System.Drawing.Point(192, 280);
			this.SundayAction.Name = "SundayAction";
			this.SundayAction.Size = new System.Drawing.Size(121, 21);
			this.SundayAction.TabIndex = 19;
			this.SundayAction.Text = "comboBox1";
			// 
			// MondayOptions
			// 
			this.MondayOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MondayOptions.Location = new System.Drawing.Point(328, 88);
			this.MondayOptions.Name = "MondayOptions";
			this.MondayOptions.TabIndex = 2;
			this.MondayOptions.Text = "Options";
			this.MondayOptions.Click += new System.EventHandler(this.MondayOptions_Click);
			// 
			// TuesdayOptions
			// 
			this.TuesdayOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.TuesdayOptions.Location = new System.Drawing.Point(328, 120);
			this.TuesdayOptions.Name = "TuesdayOptions";
			this.TuesdayOptions.TabIndex = 5;
			this.TuesdayOptions.Text = "Options";
			this.TuesdayOptions.Click += new System.EventHandler(this.TuesdayOptions_Click);
			// 
			// WednesdayOptions
			// 
			this.WednesdayOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.WednesdayOptions.Location = new System.Drawing.Point(328, 152);
			this.WednesdayOptions.Name = "WednesdayOptions";
			this.WednesdayOptions.TabIndex = 8;
			this.WednesdayOptions.Text = "Options";
			this.WednesdayOptions.Click += new System.EventHandler(this.WednesdayOptions_Click);
			// 
			// ThursdayOptions
			// 
			this.ThursdayOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ThursdayOptions.Location = new System.Drawing.Point(328, 184);
			this.ThursdayOptions.Name = "ThursdayOptions";
			this.ThursdayOptions.TabIndex = 11;
			this.ThursdayOptions.Text = "Options";
			this.ThursdayOptions.Click += new System.EventHandler(this.ThursdayOptions_Click);
			// 
			// FridayOptions
			// 
			this.FridayOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.FridayOptions.Location = new System.Drawing.Point(328, 216);
			this.FridayOptions.Name = "FridayOptions";
			this.FridayOptions.TabIndex = 14;
			this.FridayOptions.Text = "Options";
			this.FridayOptions.Click += new System.EventHandler(this.FridayOptions_Click);
			// 
			// SaturdayOptions
			// 
			this.SaturdayOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SaturdayOptions.Location = new System.Drawing.Point(328, 248);
			this.SaturdayOptions.Name = "SaturdayOptions";
			this.SaturdayOptions.TabIndex = 17;
			this.SaturdayOptions.Text = "Options";
			this.SaturdayOptions.Click += new System.EventHandler(this.SaturdayOptions_Click);
			// 
			// SundayOptions
			// 
			this.SundayOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SundayOptions.Location = new System.Drawing.Point(328, 280);
			this.SundayOptions.Name = "SundayOptions";
			this.SundayOptions.TabIndex = 20;
			this.SundayOptions.Text = "Options";
			this.SundayOptions.Click += new System.EventHandler(this.SundayOptions_Click);
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label8.Location = new System.Drawing.Point(96, 72);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 16);
			this.label8.TabIndex = 30;
			this.label8.Text = "Time";
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label9.Location = new System.Drawing.Point(192, 72);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 16);
			this.label9.TabIndex = 31;
			this.label9.Text = "Action";
			// 
			// label10
			// 
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label10.Location = new System.Drawing.Point(16, 8);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(384, 16);
			this.label10.TabIndex = 32;
			this.label10.Text = "Use this form to set the time and shutdown action for each day of the week.";
			// 
			// label11
			// 
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label11.Location = new System.Drawing.Point(16, 32);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(392, 32);
			this.label11.TabIndex = 33;
			this.label11.Text = "If a remote PC is to be shutdown then \'remote\' must be selected in Actions and the" +
				" corresponding details entered into the options form.";
			// 
			// Help
			// 
			this.Help.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Help.Location = new System.Drawing.Point(328, 320);
			this.Help.Name = "Help";
			this.Help.TabIndex = 23;
			this.Help.Text = "Help";
			this.Help.Click += new System.EventHandler(this.Help_Click);
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Cancel.Location = new System.Drawing.Point(248, 320);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 22;
			this.Cancel.Text = "Cancel";
			// 
			// WeeklySettings
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.Cancel;
			this.ClientSize = new System.Drawing.Size(422, 348);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.Help);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.SundayOptions);
			this.Controls.Add(this.SaturdayOptions);
			this.Controls.Add(this.FridayOptions);
			this.Controls.Add(this.ThursdayOptions);
			this.Controls.Add(this.WednesdayOptions);
			this.Controls.Add(this.TuesdayOptions);
			this.Controls.Add(this.MondayOptions);
			this.Controls.Add(this.SundayAction);
			this.Controls.Add(this.SaturdayAction);
			this.Controls.Add(this.FridayAction);
			this.Controls.Add(this.ThursdayAction);
			this.Controls.Add(this.WednesdayAction);
			this.Controls.Add(this.TuesdayAction);
			this.Controls.Add(this.MondayAction);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Sunday);
			this.Controls.Add(this.Saturday);
			this.Controls.Add(this.Friday);
			this.Controls.Add(this.Thursday);
			this.Controls.Add(this.Wednesday);
			this.Controls.Add(this.Tuesday);
			this.Controls.Add(this.Monday);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WeeklySettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Weekly Schedule Settings";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.WeeklySettings_HelpRequested);
			this.ResumeLayout(false);

		}
		#endregion

		private void OK_Click(object sender, System.EventArgs e)
		{
			// The caller's ShowDialog returns this value, which is how it tells OK apart from
			// Cancel. Cancel gets DialogResult.Cancel from its button property.
			this.DialogResult=DialogResult.OK; 

			// Close ends the dialog loop; the result set above is what the caller receives.
			this.Close();
		}

		/// <summary>
		/// Day index 0 is Monday. Each Options handler repeats this pattern with its own index, so
		/// a changed index here changes which day's remote settings are read and written.
		/// </summary>
		private void MondayOptions_Click(object sender, System.EventArgs e)
		{
			// A new dialog is created on every click, so nothing typed into an earlier Options
			// dialog survives except what was saved to Core.Remote on OK.
			RemoteSettings Options = new RemoteSettings();
			
			// Load the stored values first so the dialog opens showing the day's current settings,
			// not blanks.
			Options.RemoteSystem.Text=Core.Remote.GetRemoteSystemWeekly(0);
			Options.WarningMsg.Text=Core.Remote.GetRemoteWarningWeekly(0);
			// The stored time-out must lie within 0 to 32767, or this assignment throws before the
			// dialog is shown.
			Options.TimeOut.Value=Core.Remote.GetRemoteTimeOutWeekly(0);

			// Save only on OK. Cancel or closing the dialog leaves the stored remote settings as
			// they were.
			if(Options.ShowDialog()==DialogResult.OK)
			{
				Core.Remote.SetRemoteSystemWeekly(0,Options.RemoteSystem.Text.ToString());
				Core.Remote.SetRemoteWarningWeekly(0,Options.WarningMsg.Text.ToString());
				// Decimal.ToInt16 truncates any fraction and throws OverflowException for values
				// outside -32768 to 32767.
				Core.Remote.SetRemoteTimeOutWeekly(0,Decimal.ToInt16(Options.TimeOut.Value));
			}
			// A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
			// released here explicitly.
			Options.Dispose();
		}

		private void TuesdayOptions_Click(object sender, System.EventArgs e)
		{
			// Same pattern as Monday with index 1 for Tuesday; the other handlers use 2 to 5 for
			// Wednesday to Saturday.
			RemoteSettings Options = new RemoteSettings();
			
			Options.RemoteSystem.Text=Core.Remote.GetRemoteSystemWeekly(1);
			Options.WarningMsg.Text=Core.Remote.GetRemoteWarningWeekly(1);
			Options.TimeOut.Value=Core.Remote.GetRemoteTimeOutWeekly(1);

			if(Options.ShowDialog()==DialogResult.OK)
			{
				Core.Remote.SetRemoteSystemWeekly(1,Options.RemoteSystem.Text.ToString());
				Core.Remote.SetRemoteWarningWeekly(1,Options.WarningMsg.Text.ToString());
				// The spinner's 0 to 32767 range keeps this conversion inside Int16, so a spinner
				// value of 30 is stored as the short 30.
				Core.Remote.SetRemoteTimeOutWeekly(1,Decimal.ToInt16(Options.TimeOut.Value));
			}
			Options.Dispose();
		}

		private void WednesdayOptions_Click(object sender, System.EventArgs e)
		{
			RemoteSettings Options = new RemoteSettings();
			
			Options.RemoteSystem.Text=Core.Remote.GetRemoteSystemWeekly(2);
			Options.WarningMsg.Text=Core.Remote.GetRemoteWarningWeekly(2);
			Options.TimeOut.Value=Core.Remote.GetRemoteTimeOutWeekly(2);

			if(Options.ShowDialog()==DialogResult.OK)
			{
				Core.Remote.SetRemoteSystemWeekly(2,Options.RemoteSystem.Text.ToString());
				Core.Remote.SetRemoteWarningWeekly(2,Options.WarningMsg.Text.ToString());
				Core.Remote.SetRemoteTimeOutWeekly(2,Decimal.ToInt16(Options.TimeOut.Value));
			}
			Options.Dispose();
		}

		private void ThursdayOptions_Click(object sender, System.EventArgs e)
		{
			RemoteSettings Options = new RemoteSettings();
			
			Options.RemoteSystem.Text=Core.Remote.GetRemoteSystemWeekly(3);
			Options.WarningMsg.Text=Core.Remote.GetRemoteWarningWeekly(3);
			Options.TimeOut.Value=Core.Remote.GetRemoteTimeOutWeekly(3);

			if(Options.ShowDialog()==DialogResult.OK)
			{
				Core.Remote.SetRemoteSystemWeekly(3,Options.RemoteSystem.Text.ToString());
				Core.Remote.SetRemoteWarningWeekly(3,Options.WarningMsg.Text.ToString());
				Core.Remote.SetRemoteTimeOutWeekly(3,Decimal.ToInt16(Options.TimeOut.Value));
			}
			Options.Dispose();
		}

		private void FridayOptions_Click(object sender, System.EventArgs e)
		{
			// Index 4 is Friday; a wrong index here would edit another day's remote settings
			// without any error.
			RemoteSettings Options = new RemoteSettings();
			
			Options.RemoteSystem.Text=Core.Remote.GetRemoteSystemWeekly(4);
			Options.WarningMsg.Text=Core.Remote.GetRemoteWarningWeekly(4);
			Options.TimeOut.Value=Core.Remote.GetRemoteTimeOutWeekly(4);

			if(Options.ShowDialog()==DialogResult.OK)
			{
				Core.Remote.SetRemoteSystemWeekly(4,Options.RemoteSystem.Text.ToString());
				Core.Remote.SetRemoteWarningWeekly(4,Options.WarningMsg.Text.ToString());
				Core.Remote.SetRemoteTimeOutWeekly(4,Decimal.ToInt16(Options.TimeOut.Value));
			}
			Options.Dispose();
		}

		private void SaturdayOptions_Click(object sender, System.EventArgs e)
		{
			// Index 5 is Saturday, the last index before Sunday's 6.
			RemoteSettings Options = new RemoteSettings();
			
			Options.RemoteSystem.Text=Core.Remote.GetRemoteSystemWeekly(5);
			Options.WarningMsg.Text=Core.Remote.GetRemoteWarningWeekly(5);
			Options.TimeOut.Value=Core.Remote.GetRemoteTimeOutWeekly(5);

			if(Options.ShowDialog()==DialogResult.OK)
			{
				Core.Remote.SetRemoteSystemWeekly(5,Options.RemoteSystem.Text.ToString());
				Core.Remote.SetRemoteWarningWeekly(5,Options.WarningMsg.Text.ToString());
				Core.Remote.SetRemoteTimeOutWeekly(5,Decimal.ToInt16(Options.TimeOut.Value));
			}
			Options.Dispose();
		}

		/// <summary>
		/// Sunday is index 6, so the week runs Monday 0 through Sunday 6.
		/// </summary>
		private void SundayOptions_Click(object sender, System.EventArgs e)
		{
			RemoteSettings Options = new RemoteSettings();
			
			Options.RemoteSystem.Text=Core.Remote.GetRemoteSystemWeekly(6);
			Options.WarningMsg.Text=Core.Remote.GetRemoteWarningWeekly(6);
			Options.TimeOut.Value=Core.Remote.GetRemoteTimeOutWeekly(6);

			if(Options.ShowDialog()==DialogResult.OK)
			{
				// Writes go through the setters in the same order as the reads: system, then
				// message, then time-out.
				Core.Remote.SetRemoteSystemWeekly(6, Options.RemoteSystem.Text.ToString());
				Core.Remote.SetRemoteWarningWeekly(6, Options.WarningMsg.Text.ToString());
				Core.Remote.SetRemoteTimeOutWeekly(6,Decimal.ToInt16(Options.TimeOut.Value));
			}
			Options.Dispose();
		}

		private void Help_Click(object sender, System.EventArgs e)
		{
			// The help file is looked up next to the executable, so it must be installed in the
			// same folder.
			string myHelpFile = Application.StartupPath  + "\\ASDXPHelp.chm"; 

			// HelpNavigator.Topic opens the named page inside the compiled help file rather than
			// its contents or index.
			System.Windows.Forms.Help.ShowHelp(this, myHelpFile ,HelpNavigator.Topic , @"Schedules\Weekly.htm");

		}

		private void WeeklySettings_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// F1 on the form raises HelpRequested and is routed to the same file and topic as the
			// Help button.
			string myHelpFile = Application.StartupPath  + "\\ASDXPHelp.chm"; 

			System.Windows.Forms.Help.ShowHelp(this, myHelpFile ,HelpNavigator.Topic , @"Schedules\Weekly.htm");
			// Marking the event handled stops it from also being passed to the parent control
			// after the topic is shown.
			hlpevent.Handled=true;
		}
	}
}
