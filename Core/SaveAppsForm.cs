using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Core
{
	/// <summary>
	/// Lists the desktop's top-level windows. Shown with ASaveTimer on, it brings each window that
	/// Storage.AutoSaveMode chooses to the front, sends it Ctrl+S, and closes.
	/// </summary>
	public class SaveAppsForm : System.Windows.Forms.Form
	{
		[Serializable]
		public struct WinStruct
		{
			public string WndName;
			public string ClassName;
			public string Handles;
		}

		private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

		[DllImport("user32.dll")]
		private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);
		[DllImport("user32.dll")]
		private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
		[DllImport("user32.dll")]
		private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);
		[DllImport("user32.dll")]
		private static extern bool IsWindowVisible(IntPtr hWnd);
		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);
		[DllImport("user32.dll")]
		private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

		private const byte VK_CONTROL = 0x11;
		private const uint KEYEVENTF_KEYUP = 0x0002;

		public bool UseOnlyVisibleWindows = false;
		public bool ASaveTimer = true;
		public ArrayList GetWinDetails = new ArrayList();
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;

		public SaveAppsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public static bool GetAutoSaveData()
		{
			return Storage.AutoSave;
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
			this.label1 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(256, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Saving the open applications...";
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// SaveAppsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 56);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveAppsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Auto Save";
			this.Load += new System.EventHandler(this.SaveAppsForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lists the top-level windows (only the visible ones with UseOnlyVisibleWindows) into
		/// GetWinDetails: title, class, and the handle as a string.
		/// </summary>
		public void GetWindows()
		{
			GetWinDetails.Clear();
			EnumWindows(new EnumWindowsProc(AddWindow), IntPtr.Zero);
		}

		private bool AddWindow(IntPtr hWnd, IntPtr lParam)
		{
			if(UseOnlyVisibleWindows && !IsWindowVisible(hWnd))
				return true;
			StringBuilder text = new StringBuilder(256);
			StringBuilder name = new StringBuilder(256);
			GetWindowText(hWnd, text, text.Capacity);
			GetClassName(hWnd, name, name.Capacity);
			WinStruct win = new WinStruct();
			win.WndName = text.ToString();
			win.ClassName = name.ToString();
			win.Handles = hWnd.ToString();
			GetWinDetails.Add(win);
			return true;
		}

		/// <summary>
		/// Classes are matched by name alone, as the Auto Save Manager lists them.
		/// </summary>
		private static bool Listed(ArrayList list, string className)
		{
			foreach(WinStruct win in list)
			{
				if(win.ClassName == className)
					return true;
			}
			return false;
		}

		private static bool Chosen(WinStruct win)
		{
			if(Storage.AutoSaveMode == ASaveType.WhiteList)
				return Listed(Storage.WhiteList, win.ClassName);
			if(Storage.AutoSaveMode == ASaveType.BlackList)
				return !Listed(Storage.BlackList, win.ClassName);
			return true;
		}

		private void SaveAppsForm_Load(object sender, System.EventArgs e)
		{
			if(ASaveTimer)
				timer1.Start();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			timer1.Stop();
			GetWindows();
			foreach(WinStruct win in GetWinDetails)
			{
				if(!Chosen(win))
					continue;
				SetForegroundWindow(new IntPtr(long.Parse(win.Handles)));
				keybd_event(VK_CONTROL, 0, 0, UIntPtr.Zero);
				keybd_event((byte)'S', 0, 0, UIntPtr.Zero);
				keybd_event((byte)'S', 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
				keybd_event(VK_CONTROL, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
				log.WriteLogEntry(Cleanup.SOLRADEXCoreHeader + "Auto saved - " + win.WndName + " (" + win.ClassName + ")");
			}
			this.Close();
		}
	}
}
