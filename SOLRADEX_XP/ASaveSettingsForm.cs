namespace SOLRADEX_XP
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Dialog that edits the auto-save white and black lists. Callers set WhiteListArray and
	/// BlackListArray before showing it and read them back after OK; Cancel leaves both lists
	/// untouched because only OK_Click rewrites them.
	/// </summary>
	public class ASaveSettingsForm : System.Windows.Forms.Form
	{
		#region UnMgdMethods
		
		/// <summary>
		/// Win32 entry points used to find a window by class and title and bring it to the front.
		/// </summary>
		private class UnManagedMethods
		{			
			[System.Runtime.InteropServices.DllImport("user32", EntryPoint="SetForegroundWindow")]
			public static extern int SetForegroundWindow(IntPtr hWnd);

			[System.Runtime.InteropServices.DllImport("user32.dll")]
			public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

			[System.Runtime.InteropServices.DllImport ("User32.dll", EntryPoint="ShowWindow")]
			public static extern uint ShowWindow (IntPtr hWnd,
				int nCmd);
		}
		#endregion
		/// <summary>
		/// Replaced with a fresh result on every enumeration of the visible windows.
		/// </summary>
		private System.Collections.ArrayList WinDetails = new System.Collections.ArrayList ();
		private System.Collections.ArrayList WhiteList = new System.Collections.ArrayList ();
		private System.Collections.ArrayList BlackList = new System.Collections.ArrayList ();

		#region Vars
		private System.Windows.Forms.ColumnHeader AppHeader;
		private System.Windows.Forms.ColumnHeader SystemHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button Refresh;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button OK;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView lvVisibleApps;
		private System.Windows.Forms.Button AddWhiteList;
		private System.Windows.Forms.Button AddBlackList;
		private System.Windows.Forms.ListView lvWhite;
		private System.Windows.Forms.ListView lvBlack;
		private System.Windows.Forms.ContextMenu contextMenuVisibleApps;
		private System.Windows.Forms.MenuItem menuItemAddWhiteList;
		private System.Windows.Forms.MenuItem menuItemAddBlackList;
		private System.Windows.Forms.ContextMenu contextMenuWhiteList;
		private System.Windows.Forms.MenuItem menuItemWhiteListRemove;
		private System.Windows.Forms.ContextMenu contextMenuBlackList;
		private System.Windows.Forms.MenuItem menuItemBlackListRemove;
		private System.Windows.Forms.MenuItem menuItemRefresh;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemWhiteListRemoveAll;
		private System.Windows.Forms.MenuItem menuItemBlackListRemoveAll;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButtonAddWhiteList;
		private System.Windows.Forms.ToolBarButton toolBarButtonAddBlackList;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButtonRefresh;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButtonRemoveAll;
		private System.Windows.Forms.MenuItem menuItemForeground;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ToolBarButton toolBarButtonCreateDefaultBlackList;
		private System.Windows.Forms.Button Help;

		/// <summary>
		/// Stores and returns the caller's own ArrayList, not a copy, so OK_Click clears and
		/// refills the caller's list in place. DisplayWhiteList casts every element to WinStruct,
		/// so anything else in it fails when the form loads.
		/// </summary>
		public ArrayList WhiteListArray
		{
			get
			{
				return WhiteList;
			}
			set
			{
				WhiteList = value;
			}
		}

		/// <summary>
		/// Same reference rules as WhiteListArray: no copy is made, and every element must be a
		/// WinStruct.
		/// </summary>
		public ArrayList BlackListArray
		{
			get
			{
				return BlackList;
			}
			set
			{
				BlackList = value;
			}
		}
		#endregion

		public ASaveSettingsForm ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container ();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof(SOLRADEX_XP.ASaveSettingsForm));
			this.lvVisibleApps = new System.Windows.Forms.ListView ();
			this.AppHeader = new System.Windows.Forms.ColumnHeader ();
			this.SystemHeader1 = new System.Windows.Forms.ColumnHeader ();
			this.contextMenuVisibleApps = new System.Windows.Forms.ContextMenu ();
			this.menuItemAddWhiteList = new System.Windows.Forms.MenuItem ();
			this.menuItemAddBlackList = new System.Windows.Forms.MenuItem ();
			this.menuItem2 = new System.Windows.Forms.MenuItem ();
			this.menuItemForeground = new System.Windows.Forms.MenuItem ();
			this.menuItem1 = new System.Windows.Forms.MenuItem ();
			this.menuItemRefresh = new System.Windows.Forms.MenuItem ();
			this.lvWhite = new System.Windows.Forms.ListView ();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader ();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader ();
			this.contextMenuWhiteList = new System.Windows.Forms.ContextMenu ();
			this.menuItemWhiteListRemove = new System.Windows.Forms.MenuItem ();
			this.menuItemWhiteListRemoveAll = new System.Windows.Forms.MenuItem ();
			this.lvBlack = new System.Windows.Forms.ListView ();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader ();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader ();
			this.contextMenuBlackList = new System.Windows.Forms.ContextMenu ();
			this.menuItemBlackListRemove = new System.Windows.Forms.MenuItem ();
			this.menuItemBlackListRemoveAll = new System.Windows.Forms.MenuItem ();
			this.Refresh = new System.Windows.Forms.Button ();
			this.Cancel = new System.Windows.Forms.Button ();
			this.OK = new System.Windows.Forms.Button ();
			this.AddWhiteList = new System.Windows.Forms.Button ();
			this.AddBlackList = new System.Windows.Forms.Button ();
			this.toolBar1 = new System.Windows.Forms.ToolBar ();
			this.toolBarButtonAddWhiteList = new System.Windows.Forms.ToolBarButton ();
			this.toolBarButtonAddBlackList = new System.Windows.Forms.ToolBarButton ();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton ();
			this.toolBarButtonRefresh = new System.Windows.Forms.ToolBarButton ();
			this.toolBarButtonCreateDefaultBlackList = new System.Windows.Forms.ToolBarButton ();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton ();
			this.toolBarButtonRemoveAll = new System.Windows.Forms.ToolBarButton ();
			this.imageList1 = new System.Windows.Forms.ImageList (this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox ();
			this.label1 = new System.Windows.Forms.Label ();
			this.groupBox2 = new System.Windows.Forms.GroupBox ();
			this.label3 = new System.Windows.Forms.Label ();
			this.groupBox3 = new System.Windows.Forms.GroupBox ();
			this.label2 = new System.Windows.Forms.Label ();
			this.Help = new System.Windows.Forms.Button ();
			this.groupBox1.SuspendLayout ();
			this.groupBox2.SuspendLayout ();
			this.groupBox3.SuspendLayout ();
			this.SuspendLayout ();

			this.lvVisibleApps.Columns.AddRange (new System.Windows.Forms.ColumnHeader[] {
																							 this.AppHeader,
																							 this.SystemHeader1});
			this.lvVisibleApps.ContextMenu = this.contextMenuVisibleApps;
			this.lvVisibleApps.FullRowSelect = true;
			this.lvVisibleApps.GridLines = true;
			// Keeps the selected row visible while focus is on the Add buttons or the toolbar.
			this.lvVisibleApps.HideSelection = false;
			this.lvVisibleApps.Location = new System.Drawing.Point (8, 48);
			// Single selection only; every handler reads just SelectedItems[0].
			this.lvVisibleApps.MultiSelect = false;
			this.lvVisibleApps.Name = "lvVisibleApps";
			this.lvVisibleApps.Size = new System.Drawing.Size (456, 120);
			this.lvVisibleApps.TabIndex = 0;
			this.lvVisibleApps.View = System.Windows.Forms.View.Details;
			this.lvVisibleApps.Click += new System.EventHandler (this.lvVisibleApps_Click);
			this.lvVisibleApps.DoubleClick += new System.EventHandler (this.lvVisibleApps_DoubleClick);
			this.lvVisibleApps.SelectedIndexChanged += new System.EventHandler (this.lvVisibleApps_SelectedIndexChanged);

			this.AppHeader.Text = "Application";
			this.AppHeader.Width = 251;

			this.SystemHeader1.Text = "System Name";
			this.SystemHeader1.Width = 183;

			this.contextMenuVisibleApps.MenuItems.AddRange (new System.Windows.Forms.MenuItem[] {
																									 this.menuItemAddWhiteList,
																									 this.menuItemAddBlackList,
																									 this.menuItem2,
																									 this.menuItemForeground,
																									 this.menuItem1,
																									 this.menuItemRefresh});
			
			// The add and foreground items start disabled and are enabled only by a mouse click on
			// a row in lvVisibleApps.
			this.menuItemAddWhiteList.Enabled = false;
			this.menuItemAddWhiteList.Index = 0;
			this.menuItemAddWhiteList.Text = "Add to White List";
			this.menuItemAddWhiteList.Click += new System.EventHandler (this.menuItemAddWhiteList_Click);

			this.menuItemAddBlackList.Enabled = false;
			this.menuItemAddBlackList.Index = 1;
			this.menuItemAddBlackList.Text = "Add to Black List";
			this.menuItemAddBlackList.Click += new System.EventHandler (this.menuItemAddBlackList_Click);

			this.menuItem2.Index = 2;
			this.menuItem2.Text = "-";

			this.menuItemForeground.Enabled = false;
			this.menuItemForeground.Index = 3;
			this.menuItemForeground.Text = "Bring to foreground";
			this.menuItemForeground.Click += new System.EventHandler (this.menuItemForeground_Click);

			this.menuItem1.Index = 4;
			this.menuItem1.Text = "-";

			this.menuItemRefresh.Index = 5;
			this.menuItemRefresh.Text = "Refresh";
			this.menuItemRefresh.Click += new System.EventHandler (this.menuItemRefresh_Click);

			this.lvWhite.Columns.AddRange (new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader1,
																					   this.columnHeader2});
			this.lvWhite.ContextMenu = this.contextMenuWhiteList;
			this.lvWhite.FullRowSelect = true;
			this.lvWhite.GridLines = true;
			this.lvWhite.Location = new System.Drawing.Point (8, 48);
			this.lvWhite.MultiSelect = false;
			this.lvWhite.Name = "lvWhite";
			this.lvWhite.Size = new System.Drawing.Size (216, 136);
			this.lvWhite.TabIndex = 0;
			this.lvWhite.View = System.Windows.Forms.View.Details;
			this.lvWhite.Click += new System.EventHandler (this.lvWhite_Click);
			this.lvWhite.SelectedIndexChanged += new System.EventHandler (this.lvWhite_SelectedIndexChanged);

			this.columnHeader1.Text = "Application";
			this.columnHeader1.Width = 103;

			this.columnHeader2.Text = "System Name";
			this.columnHeader2.Width = 91;

			this.contextMenuWhiteList.MenuItems.AddRange (new System.Windows.Forms.MenuItem[] {
																								   this.menuItemWhiteListRemove,
																								   this.menuItemWhiteListRemoveAll});
			// Remove all is enabled or disabled each time the menu opens, based on whether the
			// list has rows.
			this.contextMenuWhiteList.Popup += new System.EventHandler (this.contextMenuWhiteList_Popup);
			
			this.menuItemWhiteListRemove.Enabled = false;
			this.menuItemWhiteListRemove.Index = 0;
			this.menuItemWhiteListRemove.Text = "Remove";
			this.menuItemWhiteListRemove.Click += new System.EventHandler (this.menuItemWhiteListRemove_Click);

			this.menuItemWhiteListRemoveAll.Enabled = false;
			this.menuItemWhiteListRemoveAll.Index = 1;
			this.menuItemWhiteListRemoveAll.Text = "Remove all";
			this.menuItemWhiteListRemoveAll.Click += new System.EventHandler (this.menuItemWhiteListRemoveAll_Click);

			this.lvBlack.Columns.AddRange (new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader3,
																					   this.columnHeader4});
			this.lvBlack.ContextMenu = this.contextMenuBlackList;
			this.lvBlack.FullRowSelect = true;
			this.lvBlack.GridLines = true;
			this.lvBlack.Location = new System.Drawing.Point (8, 48);
			this.lvBlack.MultiSelect = false;
			this.lvBlack.Name = "lvBlack";
			this.lvBlack.Size = new System.Drawing.Size (216, 136);
			this.lvBlack.TabIndex = 0;
			this.lvBlack.View = System.Windows.Forms.View.Details;
			this.lvBlack.Click += new System.EventHandler (this.lvBlack_Click);
			this.lvBlack.SelectedIndexChanged += new System.EventHandler (this.lvBlack_SelectedIndexChanged);

			this.columnHeader3.Text = "Application";
			this.columnHeader3.Width = 103;

			this.columnHeader4.Text = "System Name";
			this.columnHeader4.Width = 91;

			this.contextMenuBlackList.MenuItems.AddRange (new System.Windows.Forms.MenuItem[] {
																								   this.menuItemBlackListRemove,
																								   this.menuItemBlackListRemoveAll});
			this.contextMenuBlackList.Popup += new System.EventHandler (this.contextMenuBlackList_Popup);

			this.menuItemBlackListRemove.Enabled = false;
			this.menuItemBlackListRemove.Index = 0;
			this.menuItemBlackListRemove.Text = "Remove";
			this.menuItemBlackListRemove.Click += new System.EventHandler (this.menuItemBlackListRemove_Click);

			// This starts out enabled, unlike its white list twin, but the Popup handler sets it
			// before the menu is shown anyway.
			this.menuItemBlackListRemoveAll.Index = 1;
			this.menuItemBlackListRemoveAll.Text = "Remove all";
			this.menuItemBlackListRemoveAll.Click += new System.EventHandler (this.menuItemBlackListRemoveAll_Click);

			this.Refresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Refresh.Location = new System.Drawing.Point (192, 176);
			this.Refresh.Name = "Refresh";
			this.Refresh.TabIndex = 2;
			this.Refresh.Text = "Refresh";
			this.Refresh.Click += new System.EventHandler (this.Refresh_Click);

			// Cancel closes the dialog on its own without running any code, so the lists stay as
			// the caller passed them.
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Cancel.Location = new System.Drawing.Point (320, 456);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 1;
			this.Cancel.Text = "Cancel";

			// No DialogResult here: OK_Click sets it only after the lists are rebuilt, so the
			// dialog closes after the copy is made.
			this.OK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OK.Location = new System.Drawing.Point (240, 456);
			this.OK.Name = "OK";
			this.OK.TabIndex = 0;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler (this.OK_Click);

			this.AddWhiteList.Enabled = false;
			this.AddWhiteList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddWhiteList.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.AddWhiteList.Location = new System.Drawing.Point (72, 176);
			this.AddWhiteList.Name = "AddWhiteList";
			this.AddWhiteList.TabIndex = 1;
			this.AddWhiteList.Text = "Add";
			this.AddWhiteList.Click += new System.EventHandler (this.AddWhiteList_Click);

			this.AddBlackList.Enabled = false;
			this.AddBlackList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddBlackList.Location = new System.Drawing.Point (312, 176);
			this.AddBlackList.Name = "AddBlackList";
			this.AddBlackList.TabIndex = 3;
			this.AddBlackList.Text = "Add";
			this.AddBlackList.Click += new System.EventHandler (this.AddBlackList_Click);

			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange (new System.Windows.Forms.ToolBarButton[] {
																						 this.toolBarButtonAddWhiteList,
																						 this.toolBarButtonAddBlackList,
																						 this.toolBarButton1,
																						 this.toolBarButtonRefresh,
																						 this.toolBarButtonCreateDefaultBlackList,
																						 this.toolBarButton2,
																						 this.toolBarButtonRemoveAll});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point (0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size (486, 28);
			this.toolBar1.TabIndex = 11;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler (this.toolBar1_ButtonClick);

			this.toolBarButtonAddWhiteList.Enabled = false;
			this.toolBarButtonAddWhiteList.ImageIndex = 0;
			this.toolBarButtonAddWhiteList.ToolTipText = "Add to White List";

			this.toolBarButtonAddBlackList.Enabled = false;
			this.toolBarButtonAddBlackList.ImageIndex = 1;
			this.toolBarButtonAddBlackList.ToolTipText = "Add to Black List";

			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;

			this.toolBarButtonRefresh.ImageIndex = 2;
			this.toolBarButtonRefresh.ToolTipText = "Refresh";

			this.toolBarButtonCreateDefaultBlackList.ImageIndex = 4;
			this.toolBarButtonCreateDefaultBlackList.ToolTipText = "Create default Black list";

			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;

			this.toolBarButtonRemoveAll.ImageIndex = 3;
			this.toolBarButtonRemoveAll.ToolTipText = "Remove all";

			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size (16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject ("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;

			this.groupBox1.Controls.Add (this.label1);
			this.groupBox1.Controls.Add (this.AddWhiteList);
			this.groupBox1.Controls.Add (this.AddBlackList);
			this.groupBox1.Controls.Add (this.Refresh);
			this.groupBox1.Controls.Add (this.lvVisibleApps);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point (8, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size (472, 208);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Applications currently running...";

			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point (8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (448, 32);
			this.label1.TabIndex = 11;
			this.label1.Text = "These are the currently running applications; add these to the White or Black li" +
				"sts. If the application you want to add is not listed, execute it then press th" +
				"e refresh button.";

			this.groupBox2.Controls.Add (this.label3);
			this.groupBox2.Controls.Add (this.lvWhite);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point (8, 256);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size (232, 192);
			this.groupBox2.TabIndex = 13;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "White list";

			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point (8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size (208, 32);
			this.label3.TabIndex = 2;
			this.label3.Text = "Only these applications will be automatically saved if this mode has been selecte" +
				"d.";

			this.groupBox3.Controls.Add (this.label2);
			this.groupBox3.Controls.Add (this.lvBlack);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point (248, 256);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size (232, 192);
			this.groupBox3.TabIndex = 14;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Black list";

			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point (8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size (216, 32);
			this.label2.TabIndex = 3;
			this.label2.Text = "These applications will be ignored if this mode has been selected.";

			this.Help.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Help.Location = new System.Drawing.Point (400, 456);
			this.Help.Name = "Help";
			this.Help.TabIndex = 2;
			this.Help.Text = "Help";
			this.Help.Click += new System.EventHandler (this.Help_Click);

			// Enter runs OK_Click, so the lists are rebuilt the same way as when the button is
			// pressed.
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
			this.CancelButton = this.Cancel;
			this.ClientSize = new System.Drawing.Size (486, 484);
			this.Controls.Add (this.Help);
			this.Controls.Add (this.groupBox3);
			this.Controls.Add (this.groupBox2);
			this.Controls.Add (this.toolBar1);
			this.Controls.Add (this.OK);
			this.Controls.Add (this.Cancel);
			this.Controls.Add (this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ASaveSettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Auto Save Manager";
			this.Load += new System.EventHandler (this.ASaveSettingsForm_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler (this.ASaveSettingsForm_HelpRequested);
			this.groupBox1.ResumeLayout (false);
			this.groupBox2.ResumeLayout (false);
			this.groupBox3.ResumeLayout (false);
			this.ResumeLayout (false);

		}
		#endregion

		/// <summary>
		/// Rebuilds both lists from the list view rows: the title goes to WndName and the class to
		/// ClassName. Handles is always left empty because the rows hold no handle. Both lists are
		/// cleared first, so a row removed in the dialog is dropped from the caller's list.
		/// </summary>
		private void OK_Click (object sender, System.EventArgs e)
		{
			WhiteList.Clear ();
			BlackList.Clear ();

			Core.SaveAppsForm.WinStruct WhiteTemp;
			Core.SaveAppsForm.WinStruct BlackTemp;

			foreach (ListViewItem item in lvWhite.Items)
			{
				WhiteTemp = new Core.SaveAppsForm.WinStruct ();
				WhiteTemp.WndName = item.Text.ToString ();
				WhiteTemp.ClassName = item.SubItems[1].Text.ToString ();
				WhiteTemp.Handles = "";
				WhiteList.Add (WhiteTemp);
			}

			foreach (ListViewItem item in lvBlack.Items)
			{
				BlackTemp = new Core.SaveAppsForm.WinStruct ();
				BlackTemp.WndName = item.Text.ToString ();
				BlackTemp.ClassName = item.SubItems[1].Text.ToString ();
				BlackTemp.Handles = "";
				BlackList.Add (BlackTemp);
			}

			// Setting DialogResult closes the modal dialog; this is the only place that sets OK.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Adds rows and never clears lvVisibleApps, so any caller other than Load must clear it
		/// first, as RefreshAppsView does. The SaveAppsForm instance is used only to enumerate
		/// windows, and its options are set before GetWindows is called.
		/// </summary>
		private void DisplayVisibleWindowsDetails ()
		{
			Core.SaveAppsForm SaveForm = new Core.SaveAppsForm ();

			SaveForm.UseOnlyVisibleWindows = true;
			SaveForm.ASaveTimer = false;
			SaveForm.GetWindows ();
			WinDetails = SaveForm.GetWinDetails;

			foreach (Core.SaveAppsForm.WinStruct win in WinDetails)
			{
				ListViewItem item = new ListViewItem ();
				item.Text = win.WndName;
				item.SubItems.Add (win.ClassName);
				lvVisibleApps.Items.Add (item);
			}
		}

		/// <summary>
		/// Appends, so this runs once, on Load.
		/// </summary>
		private void DisplayWhiteList ()
		{
			foreach (Core.SaveAppsForm.WinStruct win in WhiteListArray)
			{
				ListViewItem item = new ListViewItem ();
				item.Text = win.WndName;
				item.SubItems.Add (win.ClassName);
				lvWhite.Items.Add (item);
			}
		}

		private void DisplayBlackList ()
		{
			foreach (Core.SaveAppsForm.WinStruct win in BlackListArray)
			{
				ListViewItem item = new ListViewItem ();
				item.Text = win.WndName;
				item.SubItems.Add (win.ClassName);
				lvBlack.Items.Add (item);
			}
		}

		/// <summary>
		/// The order matters: the lists are shown first, and then every visible window whose class
		/// is already in either list is removed. That way a class appears in only one view.
		/// </summary>
		private void ASaveSettingsForm_Load (object sender, System.EventArgs e)
		{
			DisplayVisibleWindowsDetails ();
			DisplayWhiteList ();
			DisplayBlackList ();
			RemoveWhiteListFromVisibleList ();
			RemoveBlackListFromVisibleList ();
		}

		private void AddWhiteList_Click (object sender, System.EventArgs e)
		{
			AddSelItemWhiteList ();
		}

		private void AddBlackList_Click (object sender, System.EventArgs e)
		{
			AddSelItemBlackList ();
		}

		private void Refresh_Click (object sender, System.EventArgs e)
		{
			RefreshAppsView ();
		}

		/// <summary>
		/// Runs after SelectedIndexChanged has disabled the controls, and turns them back on for
		/// the clicked row.
		/// </summary>
		private void lvVisibleApps_Click (object sender, System.EventArgs e)
		{
			int Index = lvVisibleApps.SelectedItems[0].Index;
			if (Index >= 0)
			{
				EnableControls ();
			}
		}

		/// <summary>
		/// Any change of selection turns the commands off. Only a mouse click turns them back on,
		/// so moving the selection with the keyboard leaves them disabled.
		/// </summary>
		private void lvVisibleApps_SelectedIndexChanged (object sender, System.EventArgs e)
		{
			DisableControls ();
		}

		private void lvVisibleApps_DoubleClick (object sender, System.EventArgs e)
		{
			BringToForeground ();
		}

		private void menuItemAddWhiteList_Click (object sender, System.EventArgs e)
		{
			AddSelItemWhiteList ();
		}

		private void menuItemAddBlackList_Click (object sender, System.EventArgs e)
		{
			AddSelItemBlackList ();
		}

		private void menuItemRefresh_Click (object sender, System.EventArgs e)
		{
			RefreshAppsView ();
		}

		private void menuItemForeground_Click (object sender, System.EventArgs e)
		{
			BringToForeground ();
		}

		/// <summary>
		/// Enables every command that acts on the selected visible window: the buttons, the context
		/// menu items and the toolbar buttons. DisableControls must turn off the same set.
		/// </summary>
		private void EnableControls ()
		{
			AddBlackList.Enabled = true;
			AddWhiteList.Enabled = true;
			menuItemAddWhiteList.Enabled = true;
			menuItemAddBlackList.Enabled = true;
			menuItemForeground.Enabled = true;
			toolBarButtonAddBlackList.Enabled = true;
			toolBarButtonAddWhiteList.Enabled = true;
		}

		private void DisableControls ()
		{
			AddBlackList.Enabled = false;
			AddWhiteList.Enabled = false;
			menuItemAddWhiteList.Enabled = false;
			menuItemAddBlackList.Enabled = false;
			menuItemForeground.Enabled = false;
			toolBarButtonAddBlackList.Enabled = false;
			toolBarButtonAddWhiteList.Enabled = false;
		}

		/// <summary>
		/// Clones the row because one ListViewItem cannot belong to two ListViews. RemoveClass then
		/// removes every visible row with that class, including the source row.
		/// </summary>
		private void AddSelItemWhiteList ()
		{
			ListViewItem sourceItem = lvVisibleApps.SelectedItems[0];
			ListViewItem newItem = (ListViewItem)sourceItem.Clone ();
			lvWhite.Items.Add (newItem);
			RemoveClass (newItem.SubItems[1].Text.ToString ());
		}

		/// <summary>
		/// Same as AddSelItemWhiteList, but the target is the black list.
		/// </summary>
		private void AddSelItemBlackList ()
		{
			ListViewItem sourceItem = lvVisibleApps.SelectedItems[0];
			ListViewItem newItem = (ListViewItem)sourceItem.Clone ();
			lvBlack.Items.Add (newItem);
			RemoveClass (newItem.SubItems[1].Text.ToString ());
		}

		/// <summary>
		/// Enumerates the windows again and hides those already listed. A class taken off a list
		/// shows up here again only if a window of that class is still running.
		/// </summary>
		private void RefreshAppsView ()
		{
			lvVisibleApps.Items.Clear ();
			DisplayVisibleWindowsDetails ();
			RemoveWhiteListFromVisibleList ();
			RemoveBlackListFromVisibleList ();
		}

		/// <summary>
		/// Matches on class name alone, with a case-sensitive culture comparison. Every visible row
		/// with that class is removed, whatever its title.
		/// </summary>
		private void RemoveClass (string className)
		{
			string name = "";
			foreach (ListViewItem item in lvVisibleApps.Items)
			{
				name = item.SubItems[1].Text.ToString ();
				if (name.CompareTo (className) == 0)
				{
					lvVisibleApps.Items.Remove (item);
				}
			}
		}

		private void RemoveWhiteListFromVisibleList ()
		{
			string className = "";
			foreach (ListViewItem item in lvWhite.Items)
			{
				className = item.SubItems[1].Text.ToString ();
				RemoveClass (className);
			}
		}

		private void RemoveBlackListFromVisibleList ()
		{
			string className = "";
			foreach (ListViewItem item in lvBlack.Items)
			{
				className = item.SubItems[1].Text.ToString ();
				RemoveClass (className);
			}
		}

		/// <summary>
		/// The rows store no handle, so the window is found again by its exact class and title. If
		/// the title has changed since the last refresh, no window matches.
		/// </summary>
		private void BringToForeground ()
		{
			IntPtr Handle;
			ListViewItem item = lvVisibleApps.SelectedItems[0];
			Handle = UnManagedMethods.FindWindow (item.SubItems[1].Text.ToString (), item.Text.ToString ());			
			UnManagedMethods.SetForegroundWindow (Handle);
		}

		/// <summary>
		/// Entries are appended as they stand. A class already in the black list is added again,
		/// and the white list is not checked, so a class can end up in both. Each entry also
		/// removes the visible rows of its class.
		/// </summary>
		private void CreateDefaultBlackList ()
		{
			ListViewItem item = new ListViewItem ();
			item.Text = "Auto Shutdown XP Professional";
			item.SubItems.Add ("WindowsForms10.Window.8.app3");
			lvBlack.Items.Add (item);
			RemoveClass (item.SubItems[1].Text.ToString ());

			item = new ListViewItem ();
			// The title is stored empty; only the class is used for matching here.
			item.Text = "";
			item.SubItems.Add ("Shell_TrayWnd");
			lvBlack.Items.Add (item);
			RemoveClass (item.SubItems[1].Text.ToString ());

			item = new ListViewItem ();
			item.Text = "My Documents";
			item.SubItems.Add ("CabinetWClass");
			lvBlack.Items.Add (item);
			RemoveClass (item.SubItems[1].Text.ToString ());

			item = new ListViewItem ();
			item.Text = "Web pages";
			item.SubItems.Add ("IEFrame");
			lvBlack.Items.Add (item);
			RemoveClass (item.SubItems[1].Text.ToString ());

			item = new ListViewItem ();
			item.Text = "Program Manager";
			item.SubItems.Add ("Progman");
			lvBlack.Items.Add (item);
			RemoveClass (item.SubItems[1].Text.ToString ());
		}

		private void menuItemWhiteListRemove_Click (object sender, System.EventArgs e)
		{
			RemoveSelectedWhiteListItem ();
		}

		/// <summary>
		/// Clears the list, then refreshes so the released classes return to the visible list.
		/// Remove is disabled because no row is left to select.
		/// </summary>
		private void menuItemWhiteListRemoveAll_Click (object sender, System.EventArgs e)
		{
			lvWhite.Items.Clear ();
			RefreshAppsView ();
			DisableWhiteListControls ();
		}

		private void contextMenuWhiteList_Popup (object sender, System.EventArgs e)
		{
			if (lvWhite.Items.Count > 0)
			{
				menuItemWhiteListRemoveAll.Enabled = true;						
			}
			else
			{
				menuItemWhiteListRemoveAll.Enabled = false;						
			}
		}

		/// <summary>
		/// After the row is removed, a refresh lets its class reappear among the running
		/// applications.
		/// </summary>
		private void RemoveSelectedWhiteListItem ()
		{
			int Index = lvWhite.SelectedItems[0].Index;
			if (Index >= 0)
			{
				lvWhite.Items.RemoveAt (Index);
			}
			RefreshAppsView ();
		}

		/// <summary>
		/// Click follows SelectedIndexChanged, so Remove is enabled only after a mouse click on a
		/// row.
		/// </summary>
		private void lvWhite_Click (object sender, System.EventArgs e)
		{
			int Index = lvWhite.SelectedItems[0].Index;
			if (Index >= 0)
			{
				EnableWhiteListControls ();
			}
		}

		private void lvWhite_SelectedIndexChanged (object sender, System.EventArgs e)
		{
			DisableWhiteListControls ();
		}

		private void EnableWhiteListControls ()
		{
			menuItemWhiteListRemove.Enabled = true;
		}

		private void DisableWhiteListControls ()
		{
			menuItemWhiteListRemove.Enabled = false;
		}

		private void menuItemBlackListRemove_Click (object sender, System.EventArgs e)
		{
			RemoveSelectedBlackListItem ();
		}

		/// <summary>
		/// Same steps as the white list Remove all: clear, refresh so the classes return, then
		/// disable Remove.
		/// </summary>
		private void menuItemBlackListRemoveAll_Click (object sender, System.EventArgs e)
		{
			lvBlack.Items.Clear ();
			RefreshAppsView ();
			DisableBlackListControls ();
		}

		private void contextMenuBlackList_Popup (object sender, System.EventArgs e)
		{
			if (lvBlack.Items.Count > 0)
			{
				menuItemBlackListRemoveAll.Enabled = true;						
			}
			else
			{
				menuItemBlackListRemoveAll.Enabled = false;						
			}
		}

		/// <summary>
		/// Mirrors RemoveSelectedWhiteListItem for the black list.
		/// </summary>
		private void RemoveSelectedBlackListItem ()
		{
			int Index = lvBlack.SelectedItems[0].Index;
			if (Index >= 0)
			{
				lvBlack.Items.RemoveAt (Index);
			}
			RefreshAppsView ();
		}

		/// <summary>
		/// Mirrors lvWhite_Click: only a mouse click enables Remove.
		/// </summary>
		private void lvBlack_Click (object sender, System.EventArgs e)
		{
			int Index = lvBlack.SelectedItems[0].Index;
			if (Index >= 0)
			{
				EnableBlackListControls ();
			}
		}

		private void lvBlack_SelectedIndexChanged (object sender, System.EventArgs e)
		{
			DisableBlackListControls ();
		}

		private void EnableBlackListControls ()
		{
			menuItemBlackListRemove.Enabled = true;
		}

		private void DisableBlackListControls ()
		{
			menuItemBlackListRemove.Enabled = false;
		}

		/// <summary>
		/// One handler serves every toolbar button. The tests are independent ifs, and each
		/// compares against a distinct button, so exactly one branch runs per click.
		/// </summary>
		private void toolBar1_ButtonClick (object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == toolBarButtonAddWhiteList)
			{
				AddSelItemWhiteList ();
			}
			if (e.Button == toolBarButtonAddBlackList)
			{
				AddSelItemBlackList ();
			}
			if (e.Button == toolBarButtonRefresh)
			{
				RefreshAppsView ();
			}
			// The toolbar Remove all empties both lists, then refreshes once so every class
			// returns to the visible list.
			if (e.Button == toolBarButtonRemoveAll)
			{
				lvWhite.Items.Clear ();
				lvBlack.Items.Clear ();
				RefreshAppsView ();
				DisableWhiteListControls ();
				DisableBlackListControls ();
			}
			if (e.Button == toolBarButtonCreateDefaultBlackList)
			{
				CreateDefaultBlackList ();
			}
		}

		/// <summary>
		/// The help file is looked up in the application's startup directory and opened at the Auto
		/// Save Manager topic.
		/// </summary>
		private void Help_Click (object sender, System.EventArgs e)
		{
			string AppPath = Application.StartupPath;
			System.Windows.Forms.Help.ShowHelp (this, AppPath + "\\ASDXPHelp.chm", HelpNavigator.Topic, "Auto Save\\Auto Save Manager.htm");
		}

		/// <summary>
		/// Shows the same topic as the Help button. Handled is set so F1 is not passed on to a
		/// parent control.
		/// </summary>
		private void ASaveSettingsForm_HelpRequested (object sender, HelpEventArgs hlpevent)
		{
			string AppPath = Application.StartupPath;
			System.Windows.Forms.Help.ShowHelp (this, AppPath + "\\ASDXPHelp.chm", HelpNavigator.Topic, "Auto Save\\Auto Save Manager.htm");
			hlpevent.Handled = true;
		}

	}
}
