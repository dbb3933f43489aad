using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Core;

namespace SOLRADEX_XP
{
	/// <summary>
	/// Starts the program. "weekly" shows the Weekly Schedule Settings and "autosave" the Auto Save
	/// Manager; with no argument it watches the schedule once a second and runs the shutdown when
	/// it is due.
	/// </summary>
	public class Program
	{
		private static System.Windows.Forms.Timer Watch;
		// The minute a time schedule last fired, so that it fires once and not every second of it.
		private static DateTime LastDue;

		[STAThread]
		public static void Main(string[] args)
		{
			Init.ReadData();
			Register();
			string start = args.Length > 0 ? args[0].ToLower() : "";
			if(start == "weekly")
				ShowWeekly();
			else if(start == "autosave")
				ShowAutoSave();
			else
			{
				if(Init.GetScheduleType() == ScheduleType.PerformanceCounter && !Counters.StartCounter())
				{
					MessageBox.Show("There is no performance counter " + Counters.GetObject() + "\\" + Counters.GetCounter() + ".");
					return;
				}
				Watch = new System.Windows.Forms.Timer();
				Watch.Interval = 1000;
				Watch.Tick += new EventHandler(Watch_Tick);
				Watch.Start();
				Application.Run();
			}
		}

		/// <summary>
		/// Registers, where missing, what an installer leaves and the code reads but never writes:
		/// the cleanup folders and the prevent-restart key.
		/// </summary>
		public static void Register()
		{
			RegistryKey software = Registry.LocalMachine.CreateSubKey("Software");
			RegistryKey folders = software.CreateSubKey("Brightwave Labs");
			RegisterFolder(folders, "Cookies", Environment.SpecialFolder.Cookies);
			RegisterFolder(folders, "History", Environment.SpecialFolder.History);
			RegisterFolder(folders, "InternetCache", Environment.SpecialFolder.InternetCache);
			RegisterFolder(folders, "Recent", Environment.SpecialFolder.Recent);
			software.CreateSubKey("Fabrikam Software");
		}

		private static void RegisterFolder(RegistryKey key, string name, Environment.SpecialFolder folder)
		{
			if(key.GetValue(name) == null)
				key.SetValue(name, Environment.GetFolderPath(folder));
		}

		/// <summary>
		/// Shows each day's stored time and action; OK stores them and makes the schedule weekly.
		/// Saved either way, for the remote options the Options buttons wrote to Core.Remote.
		/// </summary>
		public static void ShowWeekly()
		{
			WeeklySettings dlg = new WeeklySettings();
			DateTimePicker[] times = { dlg.Monday, dlg.Tuesday, dlg.Wednesday, dlg.Thursday, dlg.Friday, dlg.Saturday, dlg.Sunday };
			ComboBox[] actions = { dlg.MondayAction, dlg.TuesdayAction, dlg.WednesdayAction, dlg.ThursdayAction, dlg.FridayAction, dlg.SaturdayAction, dlg.SundayAction };
			for(int day = 0; day < 7; day++)
			{
				if(Storage.WeeklyTimes[day] > DateTimePicker.MinimumDateTime)
					times[day].Value = Storage.WeeklyTimes[day];
				actions[day].SelectedIndex = (int)SystemShutDown.GetShutDownType(day);
			}
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				for(int day = 0; day < 7; day++)
				{
					datetime.SetWeeklyTimes(day, times[day].Value.ToLongTimeString());
					SystemShutDown.SetShutDownType(day, (ShutDownType)actions[day].SelectedIndex);
				}
				Init.SetScheduleType(ScheduleType.Weekly);
			}
			Init.WriteData();
		}

		public static void ShowAutoSave()
		{
			ASaveSettingsForm dlg = new ASaveSettingsForm();
			dlg.WhiteListArray = Storage.WhiteList;
			dlg.BlackListArray = Storage.BlackList;
			if(dlg.ShowDialog() == DialogResult.OK)
				Init.WriteData();
		}

		private static void Watch_Tick(object sender, EventArgs e)
		{
			Watch.Stop();
			CheckSchedule();
			Watch.Start();
		}

		/// <summary>
		/// One look at the schedule: when it is due, and PreventReboot does not hold it back, the
		/// shutdown runs. A counter schedule is rearmed after it fires.
		/// </summary>
		public static void CheckSchedule()
		{
			if(Init.GetScheduleType() == ScheduleType.PerformanceCounter)
			{
				if(!Counters.TimeToShutDown())
					return;
				Counters.StopCounter();
				Counters.StartCounter();
			}
			else
			{
				DateTime now = DateTime.Now;
				DateTime minute = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMinute));
				if(!datetime.TimeToShutDown() || minute == LastDue)
					return;
				LastDue = minute;
			}
			if(!PreventReboot.ShutDownAgain())
				SystemShutDown.ShutDown();
		}
	}
}
