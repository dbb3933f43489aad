/*
 * Runs SystemShutDown.ShutDown and its single steps against settings placed directly in Storage
 * and the helper classes, then checks the requests made, the log and files under the test folder.
 * WMI actions end in a Win32Shutdown request whose flags the theory data spells out, while
 * suspend, hibernate, switch user and remote go through their own requests. Dialogs scopes answer
 * the warning, prevent restart and message boxes, and test mode replaces the action with a message
 * box naming it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core;
using Microsoft.Win32;
using SOLRADEX_XP;
using Xunit;

namespace SOLRADEX.Tests
{
	/// <summary>The shutdown sequence: warning, auto save, prevent restart, cleanup, the action, remote.</summary>
	public class ShutDownTests : ProgramTest
	{
		/// <summary>
		/// Tests append the Win32Shutdown flags: 0 log off, 1 shut down, 2 restart, 8 power off,
		/// plus 4 when forced.
		/// </summary>
		private const string Wmi = "WMI \\\\localhost\\root\\cimv2 Win32_OperatingSystem.Win32Shutdown ";

		[Fact]
		public void WarningCountsDownSnoozesPlaysTheAlarmAndThenShutsDown()
		{
			// 16000 one-byte samples at 8000 per second give two seconds of sound; the i * 7
			// pattern wraps through byte values so a copy can be compared.
			byte[] samples = Enumerable.Range(0, 16000).Select(i => (byte)(i * 7)).ToArray();
			string wav = Path.Combine(Dir, "alarm.wav");
			using(BinaryWriter writer = new BinaryWriter(File.Create(wav)))
			{
				// Standard RIFF WAVE header: the RIFF size counts the 36 header bytes after it
				// plus the data.
				writer.Write("RIFF".ToCharArray()); writer.Write(36 + samples.Length); writer.Write("WAVEfmt ".ToCharArray());
				// A 16-byte fmt chunk: PCM format 1, one channel, 8000 samples per second, 8000
				// bytes per second, block align 1, 8 bits per sample.
				writer.Write(16); writer.Write((short)1); writer.Write((short)1); writer.Write(8000); writer.Write(8000); writer.Write((short)1); writer.Write((short)8);
				writer.Write("data".ToCharArray()); writer.Write(samples.Length); writer.Write(samples);
			}
			Storage.DisplayWarningDlg = true;
			Storage.WarningMsg = "Closing time";
			// Times of day act as lengths: a two second warning and a one second snooze.
			Storage.WarningTimer = DateTime.Today.AddSeconds(2);
			Storage.SnoozeTimer = DateTime.Today.AddSeconds(1);
			Storage.SoundAlarm = true;
			Storage.WavPath = wav;
			string shown = "";
			using(Dialogs dialogs = new Dialogs(form =>
			{
				Warning warning = (Warning)form;
				shown += warning.WarningText.Text + " " + warning.TimeRemaining.Text + ";";
				// After the first dialog, shown holds one ';', so Split gives two parts and Snooze
				// is clicked only then; the second dialog counts down and the shutdown proceeds.
				if(shown.Split(';').Length == 2)
					Click(form, "Snooze");
			}))
			{
				SystemShutDown.ShutDown();
				Assert.Equal(2, dialogs.Shown.Count);
			}
			// The returning warning starts again at the full two seconds; the snooze length only
			// delays it.
			Assert.Equal("Closing time 00:00:02;Closing time 00:00:02;", shown);
			Assert.Equal(new[] { Wmi + "1" }, Recorded(2));
			// The alarm's sound data reaches Sound beginning with the generated samples.
			Assert.Equal(samples.Take(1000), File.ReadAllBytes(Sound).Take(1000));
		}

		[Fact]
		public void CancelOnTheWarningStopsTheShutdownWhateverTheSavedSetting()
		{
			Storage.DisplayWarningDlg = true;
			Storage.WarningTimer = DateTime.Today.AddSeconds(10);
			// Both values of PreventShutDown are written and read back so each comes from the
			// store, and Cancel must stop the shutdown in both cases.
			foreach(bool saved in new[] { false, true })
			{
				Storage.PreventShutDown = saved;
				Init.WriteData();
				Init.ReadData();
				using(new Dialogs(form => Click(form, "Cancel")))
					SystemShutDown.ShutDown();
			}
			Assert.Empty(Recorded(1));
		}

		[Theory]
		[InlineData(ASaveType.WhiteList, true, false)]
		[InlineData(ASaveType.BlackList, false, true)]
		[InlineData(ASaveType.All, true, true)]
		public void AutoSaveSendsCtrlSToTheWindowsTheModeChooses(ASaveType mode, bool logo, bool events)
		{
			// One XLogo entry goes in both lists, so the mode alone decides: white list saves only
			// xlogo, black list only the unlisted xev window, All both.
			SaveAppsForm.WinStruct listed = new SaveAppsForm.WinStruct();
			listed.ClassName = "XLogo";
			Storage.WhiteList.Add(listed);
			Storage.BlackList.Add(listed);
			Storage.AutoSaveMode = mode;
			Storage.AutoSave = true;
			Storage.KeepLog = true;
			using(XProgram xlogo = new XProgram("xlogo", "XLogo"))
			using(XProgram xev = new XProgram("xev", "Event Tester"))
			{
				SystemShutDown.ShutDown();
				string[] saved = File.ReadAllLines(Log);
				Assert.Equal(logo, saved.Any(line => line.EndsWith("Auto saved - xlogo (XLogo)")));
				// The xev window logs an empty class name, and its output shows the saved
				// keystroke arrived as keysym s.
				Assert.Equal(events, saved.Any(line => line.EndsWith("Auto saved - Event Tester ()")));
				Assert.Equal(events, xev.Output.Contains("(keysym 0x73, s)"));
			}
		}

		[Fact]
		public void PreventRestartHoldsTheScheduleBackUntilTheNextRestartTime()
		{
			string due = DueNow();
			datetime.SetShutDownDateTime(due);
			PreventReboot.SetPreventRestart(true);
			// With a two hour period, the next restart time is the due time plus two hours, as the
			// dialog must show.
			PreventReboot.SetShutDownPeriod("02:00");
			SystemShutDown.ShutDown();
			// The first shutdown runs normally; deleting Records clears the requests before the
			// schedule is checked again.
			Assert.Single(Recorded(2));
			File.Delete(Records);
			string shown = null;
			using(new Dialogs(form =>
			{
				PreventRestart dialog = (PreventRestart)form;
				shown = dialog.LastShutdownDate.Text + " " + dialog.NextRestartTime.Text;
				Click(form, "OK");
			}))
				Program.CheckSchedule();
			Assert.Equal(datetime.GetDate() + " " + DateTime.Parse(due).AddHours(2).ToShortTimeString(), shown);
			Assert.Empty(Recorded(1));

			RegistryKey note = Registry.LocalMachine.OpenSubKey("Software\\Fabrikam Software", true);
			// A note dated yesterday with a restart time already passed makes ShutDownAgain return
			// false.
			note.SetValue("DateOfShutDown", DateTime.Now.AddDays(-1).ToShortDateString());
			note.SetValue("NextRestartTime", DateTime.Now.AddMinutes(-1).ToShortTimeString());
			Assert.False(PreventReboot.ShutDownAgain());

			PreventReboot.SetPreventRestart(false);
			SystemShutDown.ShutDown();
			// Shutting down with prevent restart off removes the stored date.
			Assert.Null(note.GetValue("DateOfShutDown"));
		}

		[Fact]
		public void CleanupEmptiesTheTrashDeletesTheFoldersAndRunsTheProgram()
		{
			// The registry key maps each folder name to a path; cleanup must delete each listed
			// folder with its contents.
			RegistryKey folders = Registry.LocalMachine.OpenSubKey("Software\\Brightwave Labs", true);
			string[] names = { "Cookies", "History", "InternetCache", "Recent" };
			foreach(string name in names)
			{
				Directory.CreateDirectory(Path.Combine(Dir, name, "inside"));
				folders.SetValue(name, Path.Combine(Dir, name));
			}
			Directory.CreateDirectory(Path.Combine(Dir, "Trash", "files"));
			File.WriteAllText(Path.Combine(Dir, "Trash", "files", "old.txt"), "old");
			string program = Path.Combine(Dir, "after-cleanup.sh");
			// The script proves it ran by creating a .ran file, so any old marker is deleted
			// first.
			File.WriteAllText(program, "#!/bin/sh\ntouch " + program + ".ran\n");
			File.Delete(program + ".ran");
			System.Diagnostics.Process.Start("chmod", "+x " + program).WaitForExit();
			Storage.KeepLog = true;
			Cleanup.SetRecycleBin(true);
			Cleanup.SetDeleteCookies(true);
			Cleanup.SetDeleteInternetHistory(true);
			Cleanup.SetDeleteInternetCache(true);
			Cleanup.SetDeleteRecentHistory(true);
			Cleanup.SetRunApp(true);
			Cleanup.SetAppPath(program);
			string box = null;
			using(new Dialogs(form => { box = MessageText(form); form.Close(); }))
				SystemShutDown.ShutDown();
			Assert.Equal("bin emptied", box);
			Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(Dir, "Trash", "files")));
			Assert.All(names, name => Assert.False(Directory.Exists(Path.Combine(Dir, name))));
			// The program is started without waiting, so the test polls for up to five seconds, 50
			// times 100 ms.
			for(int tries = 0; tries < 50 && !File.Exists(program + ".ran"); tries++)
				System.Threading.Thread.Sleep(100);
			Assert.True(File.Exists(program + ".ran"));
			// Six log lines: the emptied bin, the four folders and the started program.
			Assert.Equal(6, File.ReadAllLines(Log).Length);
			// The recycle bin request carries the drive, flag 1 and the trash path.
			Assert.Contains("shell32 SHEmptyRecycleBin c:\\|1|" + Path.Combine(Dir, "Trash"), Recorded());

			Registry.LocalMachine.DeleteSubKeyTree("Software\\Brightwave Labs");
			Cleanup.Cookies = Cleanup.History = Cleanup.InternetCache = Cleanup.Recent = null;
			Cleanup.SetRecycleBin(false);
			Cleanup.SetRunApp(false);
			// With the key deleted, the folder paths null and bin and program off, DoCleanUp adds
			// no log line.
			Cleanup.DoCleanUp();
			Assert.Equal(6, File.ReadAllLines(Log).Length);
		}

		[Theory]
		[InlineData(ShutDownType.ShutDown, false, Wmi + "1")]
		[InlineData(ShutDownType.ShutDown, true, Wmi + "5")]
		[InlineData(ShutDownType.PowerOff, false, Wmi + "8")]
		[InlineData(ShutDownType.PowerOff, true, Wmi + "12")]
		[InlineData(ShutDownType.LogOff, false, Wmi + "0")]
		[InlineData(ShutDownType.LogOff, true, Wmi + "4")]
		[InlineData(ShutDownType.Restart, false, Wmi + "2")]
		[InlineData(ShutDownType.Restart, true, Wmi + "6")]
		[InlineData(ShutDownType.Suspend, false, "shutdown Suspend")]
		[InlineData(ShutDownType.Suspend, true, "shutdown FSuspend")]
		[InlineData(ShutDownType.Hibernate, false, "shutdown Hibernate")]
		[InlineData(ShutDownType.Hibernate, true, "shutdown FHibernate")]
		[InlineData(ShutDownType.SwitchUser, false, "shutdown SwitchUser")]
		[InlineData(ShutDownType.SwitchUser, true, "shutdown SwitchUser")]
		[InlineData(ShutDownType.Remote, false, "remote ShutDownRemoteSystem pc-daily|Bye|30|0|0")]
		[InlineData(ShutDownType.Remote, true, "remote ShutDownRemoteSystem pc-daily|Bye|30|1|0")]
		public void EachActionReachesItsStandIn(ShutDownType action, bool force, string request)
		{
			// A remote request lists system, warning, the default timeout 30, the force flag and a
			// final 0.
			Remote.SetRemoteSystem("pc-daily");
			Remote.SetRemoteWarning("Bye");
			SystemShutDown.SetShutDownType(action);
			SystemShutDown.SetForceShutDown(force);
			SystemShutDown.ShutDown();
			Assert.Equal(new[] { request }, Recorded(2));
		}

		[Fact]
		public void TestModeNamesTheActionInAMessageBoxAndRunsNone()
		{
			// Test mode shows a message box naming the action, prefixed with Force once forcing is
			// on, and requests nothing.
			Init.SetTestMode(true);
			Remote.SetRemoteSystem("pc-daily");
			string box = null;
			using(new Dialogs(form => { box = MessageText(form); form.Close(); }))
			{
				SystemShutDown.SetShutDownType(ShutDownType.Hibernate);
				SystemShutDown.ShutDown();
				Assert.Equal("Hibernate", box);
				SystemShutDown.SetForceShutDown(true);
				SystemShutDown.ShutDown();
				Assert.Equal("Force Hibernate", box);
				SystemShutDown.SetShutDownType(ShutDownType.Remote);
				SystemShutDown.ShutDown();
				Assert.Equal("Force Remote Shutdown", box);
			}
			Assert.Empty(Recorded(1));
		}

		[Fact]
		public void RemoteShutsDownTheDailyOrTheDaysSystemAndNothingForABlankName()
		{
			// With no system name this requests nothing; only the abort for pc-daily and the
			// weekly requests for today's slot appear, and the weekly call before today's name is
			// set requests nothing either.
			Remote.RemoteShutDown();
			Remote.SetRemoteSystem("pc-daily");
			Remote.AbortRemote();
			Init.SetScheduleType(ScheduleType.Weekly);
			Remote.RemoteShutDown();
			Remote.SetRemoteSystemWeekly(datetime.GetDay(), "pc-today");
			Remote.SetRemoteWarningWeekly(datetime.GetDay(), "Bye today");
			Remote.SetRemoteTimeOutWeekly(datetime.GetDay(), 60);
			SystemShutDown.SetForceShutDown(true);
			Remote.RemoteShutDown();
			Remote.AbortRemote();
			Assert.Equal(new[] { "remote AbortRemoteSystemShutDown pc-daily", "remote ShutDownRemoteSystem pc-today|Bye today|60|1|0", "remote AbortRemoteSystemShutDown pc-today" }, Recorded());
		}
	}
}
