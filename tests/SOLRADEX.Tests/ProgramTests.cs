/*
 * Drives Program.Main and its other entry points inside the test process. With no arguments Main
 * watches the saved schedule until a WinForms timer ends its message loop; with "weekly" or
 * "autosave" it opens the matching dialog, which a Dialogs scope handles through a callback that
 * reads and sets controls and clicks buttons. Settings are written with Init.WriteData before each
 * run, then cleared and reloaded with ReadData afterwards, so the assertions prove what was stored
 * rather than what stayed in memory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Core;
using SOLRADEX_XP;
using Xunit;

namespace SOLRADEX.Tests
{
	/// <summary>The program's starts: watching the schedule, the weekly and auto save dialogs, help.</summary>
	public class ProgramTests : ProgramTest
	{
		/// <summary>
		/// Runs Main's watching loop for the given time: the timer is created on this thread, so
		/// its Tick fires inside Main's message loop and ExitThread ends that loop, returning here.
		/// </summary>
		private static void Watch(int milliseconds)
		{
			System.Windows.Forms.Timer stop = new System.Windows.Forms.Timer();
			stop.Interval = milliseconds;
			// Stopping the timer first keeps a late Tick from ending a later message loop on this
			// thread.
			stop.Tick += delegate { stop.Stop(); Application.ExitThread(); };
			stop.Start();
			Program.Main(new string[0]);
		}

		[Theory]
		[InlineData(ScheduleType.Daily)]
		[InlineData(ScheduleType.Weekly)]
		[InlineData(ScheduleType.Specific)]
		public void WatchingRunsTheShutDownOnceWhenTheSavedScheduleIsDue(ScheduleType schedule)
		{
			string due = DueNow();
			// Each schedule type keeps the due time in its own slot, so only the slot for the
			// tested type is set.
			if(schedule == ScheduleType.Daily)
				datetime.SetShutDownDateTime(due);
			if(schedule == ScheduleType.Weekly)
				datetime.SetWeeklyTimes(datetime.GetDay(), due);
			if(schedule == ScheduleType.Specific)
				datetime.SetShutDownDateTimeSpecific(datetime.GetDate(), due);
			Init.SetScheduleType(schedule);
			Init.WriteData();
			Watch(3500);
			// Several checks fall within 3.5 seconds, yet exactly one request is expected, so a
			// due schedule shuts down once rather than on every check; flag 1 is a plain WMI
			// shutdown.
			Assert.Equal(new[] { "WMI \\\\localhost\\root\\cimv2 Win32_OperatingSystem.Win32Shutdown 1" }, Recorded(2));
		}

		[Fact]
		public void WatchingACounterShutsDownWhenItHeldForItsDurationAndRearms()
		{
			Counters.SetCounter("Processor", "_Total", "% Processor Time", 1000, 1);
			Counters.SetDropsBelow(true);
			Init.SetScheduleType(ScheduleType.PerformanceCounter);
			Init.WriteData();
			Watch(8000);
			// Over 8 seconds with a one second duration the counter rearms after each shutdown, so
			// at least two requests appear.
			Assert.True(Recorded(2).Length >= 2);
		}

		[Fact]
		public void WeeklySettingsShowEachDayAndStoreThemAsTheWeeklySchedule()
		{
			// In Core's Monday-based numbering index 2 is Wednesday and index 4 is Friday,
			// matching the controls used below.
			SystemShutDown.SetShutDownType(2, ShutDownType.Hibernate);
			datetime.SetWeeklyTimes(2, "21:30:00");
			Init.WriteData();
			string shown = null;
			using(new Dialogs(form =>
			{
				WeeklySettings weekly = (WeeklySettings)form;
				shown = weekly.WednesdayAction.Text + " " + weekly.Wednesday.Value.ToShortTimeString();
				weekly.FridayAction.SelectedIndex = (int)ShutDownType.Restart;
				weekly.Friday.Value = DateTime.Today.AddHours(6);
				Click(form, "OK");
			}))
				Program.Main(new[] { "weekly" });
			Assert.Equal("Hibernate 21:30", shown);
			// Emptying the array before ReadData ensures the asserted actions come from the saved
			// data.
			Storage.WeeklyAction = new ShutDownType[7];
			Init.ReadData();
			Assert.Equal(ScheduleType.Weekly, Init.GetScheduleType());
			Assert.Equal(ShutDownType.Restart, SystemShutDown.GetShutDownType(4));
			Assert.Equal("06:00", datetime.GetWeeklyShutDownTime(4));
			Assert.Equal(ShutDownType.Hibernate, SystemShutDown.GetShutDownType(2));
		}

		[Fact]
		public void ADaysOptionsEditItsRemoteSettingsAndCancelLeavesThem()
		{
			// Index 0 is Monday and index 1 Tuesday.
			Remote.SetRemoteSystemWeekly(0, "pc-monday");
			Remote.SetRemoteWarningWeekly(0, "Bye");
			Remote.SetRemoteTimeOutWeekly(0, 30);
			Remote.SetRemoteSystemWeekly(1, "pc-tuesday");
			Init.WriteData();
			int options = 0;
			string shown = null;
			using(new Dialogs(form =>
			{
				if(form is WeeklySettings)
				{
					Click(form, "MondayOptions");
					Click(form, "TuesdayOptions");
					// Cancel on the weekly dialog keeps Monday's accepted options, which were
					// already stored, while the schedule type stays Daily.
					Click(form, "Cancel");
					return;
				}
				RemoteSettings remote = (RemoteSettings)form;
				// The first RemoteSettings dialog is Monday's, edited and accepted; the second,
				// Tuesday's, is changed and cancelled and must leave pc-tuesday in place.
				if(options++ == 0)
				{
					shown = remote.RemoteSystem.Text + "|" + remote.WarningMsg.Text + "|" + remote.TimeOut.Value;
					remote.RemoteSystem.Text = "pc-new";
					// 32767 is the largest 16-bit signed value, checking the top of the range is
					// stored intact.
					remote.TimeOut.Value = 32767;
					Click(form, "OK");
				}
				else
				{
					remote.RemoteSystem.Text = "changed";
					Click(form, "Cancel");
				}
			}))
				Program.Main(new[] { "weekly" });
			Assert.Equal("pc-monday|Bye|30", shown);
			Storage.RemoteSystemWeekly = new string[7];
			Init.ReadData();
			Assert.Equal("pc-new|Bye|32767", Remote.GetRemoteSystemWeekly(0) + "|" + Remote.GetRemoteWarningWeekly(0) + "|" + Remote.GetRemoteTimeOutWeekly(0));
			Assert.Equal("pc-tuesday", Remote.GetRemoteSystemWeekly(1));
			Assert.Equal(ScheduleType.Daily, Init.GetScheduleType());
		}

		private static void Raise(Control control, string method, EventArgs e)
		{
			// Calls a protected OnX method by name on the control's runtime type, firing its
			// handlers as real input would; an unknown name yields a null method and a
			// NullReferenceException.
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		[Fact]
		public void AutoSaveManagerListsTheWindowsAndSavesTheListsOnOkOnly()
		{
			// Keeps an XLogo window open while the manager lists the visible windows.
			using(new XProgram("xlogo", "XLogo"))
			{
				using(new Dialogs(form =>
				{
					ListView visible = (ListView)form.Controls.Find("lvVisibleApps", true)[0];
					// Subitem 1 holds the class name; selecting the row and raising OnClick lets
					// AddWhiteList act on it.
					visible.Items.Cast<ListViewItem>().First(item => item.SubItems[1].Text == "XLogo").Selected = true;
					Raise(visible, "OnClick", EventArgs.Empty);
					Click(form, "AddWhiteList");
					ToolBar toolBar = (ToolBar)form.Controls.Find("toolBar1", true)[0];
					Raise(toolBar, "OnButtonClick", new ToolBarButtonClickEventArgs(toolBar.Buttons[4]));
					Click(form, "OK");
				}))
					Program.Main(new[] { "autosave" });
				// This second session ends with Cancel; the lists read back afterwards show only
				// the first, accepted session was saved.
				using(new Dialogs(form =>
				{
					ToolBar toolBar = (ToolBar)form.Controls.Find("toolBar1", true)[0];
					Raise(toolBar, "OnButtonClick", new ToolBarButtonClickEventArgs(toolBar.Buttons[6]));
					Click(form, "Cancel");
				}))
					Program.Main(new[] { "autosave" });
			}
			// Both lists are nulled so ReadData must rebuild them from the store.
			Storage.WhiteList = null;
			Storage.BlackList = null;
			Init.ReadData();
			Assert.Equal("XLogo", ((SaveAppsForm.WinStruct)Storage.WhiteList[0]).ClassName);
			Assert.Equal(new[] { "WindowsForms10.Window.8.app3", "Shell_TrayWnd", "CabinetWClass", "IEFrame", "Progman" },
				Storage.BlackList.Cast<SaveAppsForm.WinStruct>().Select(win => win.ClassName));
		}

		[Fact]
		public void HelpButtonsAndF1AskForTheHelpFile()
		{
			int handled = 0;
			using(new Dialogs(form =>
			{
				Click(form, "Help");
				HelpEventArgs f1 = new HelpEventArgs(System.Drawing.Point.Empty);
				Raise(form, "OnHelpRequested", f1);
				// Only F1 is counted; each of the two dialogs must mark the request handled.
				handled += f1.Handled ? 1 : 0;
				form.Close();
			}))
			{
				// Each call opens one dialog, so the callback runs twice.
				Program.ShowWeekly();
				Program.ShowAutoSave();
			}
			Assert.Equal(2, handled);
		}
	}
}
