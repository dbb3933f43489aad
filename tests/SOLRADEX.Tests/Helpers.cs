using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Core;
using Microsoft.Win32;
using SOLRADEX_XP;
using Xunit;

namespace SOLRADEX.Tests
{
	/// <summary>
	/// Every test starts from the defaults, with the registry, stand-in records, sound, trash,
	/// settings file and log in a temporary folder of this run.
	/// </summary>
	public abstract class ProgramTest
	{
		public static readonly string Dir = Path.Combine(Path.GetTempPath(), "solradex-tests-" + Process.GetCurrentProcess().Id);
		public static readonly string Records = Path.Combine(Dir, "stubs.log");
		public static readonly string Sound = Path.Combine(Dir, "sound.raw");
		public static readonly string Log = Path.Combine(Dir, "solradex.log");
		public static readonly string Script = Path.Combine(Dir, "settings", "myscript.solradex");

		static ProgramTest()
		{
			Directory.CreateDirectory(Dir);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
			Environment.SetEnvironmentVariable("SOLRADEX_STUB_LOG", Records);
			Environment.SetEnvironmentVariable("SOLRADEX_SOUND_FILE", Sound);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Dir);
			string stubs = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ProgramTest).Assembly.Location), "../../../../../stubs"));
			Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", Path.Combine(stubs, "asound.conf"));
		}

		protected ProgramTest()
		{
			foreach(FieldInfo field in typeof(Storage).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if(field.FieldType.IsArray)
					field.SetValue(null, Array.CreateInstance(field.FieldType.GetElementType(), 7));
				else if(field.FieldType == typeof(ArrayList))
					field.SetValue(null, new ArrayList());
				else
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			Counters.StopCounter();
			typeof(Program).GetField("LastDue", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, default(DateTime));
			Program.Register();
			Registry.LocalMachine.CreateSubKey("Software\\Northwind Utilities").DeleteValue("Script", false);
			PreventReboot.ClearRegistry();
			Init.ReadData();
			Init.SetScriptLocation(Script);
			datetime.DataRead();
			Storage.RemoteSystem = "";
			Storage.DisplayWarningDlg = false;
			Storage.LogFile = Log;
			foreach(string file in new[] { Records, Sound, Log, Script })
				File.Delete(file);
		}

		/// <summary>The stand-ins' records so far, waiting up to the time given for a first one.</summary>
		protected static string[] Recorded(double seconds = 0)
		{
			DateTime until = DateTime.Now.AddSeconds(seconds);
			while(!File.Exists(Records) && DateTime.Now < until)
				Thread.Sleep(50);
			Thread.Sleep(100);
			return File.Exists(Records) ? File.ReadAllLines(Records) : new string[0];
		}

		/// <summary>A time of day, as the schedule stores it, that stays due for a few seconds yet.</summary>
		protected static string DueNow()
		{
			while(DateTime.Now.Second > 54)
				Thread.Sleep(200);
			return DateTime.Now.ToShortTimeString();
		}

		protected static void Click(Form form, string button)
		{
			((Button)form.Controls.Find(button, true)[0]).PerformClick();
		}

		protected static string MessageText(Form box)
		{
			return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
		}
	}

	/// <summary>
	/// An X program beside the tests, started and waited for until its window shows among the
	/// desktop's windows; what it prints is kept.
	/// </summary>
	public class XProgram : IDisposable
	{
		private readonly Process process = new Process();
		private readonly StringBuilder output = new StringBuilder();

		public XProgram(string program, string window)
		{
			process.StartInfo = new ProcessStartInfo(program) { UseShellExecute = false, RedirectStandardOutput = true };
			process.OutputDataReceived += (sender, line) => { lock(output) output.AppendLine(line.Data); };
			process.Start();
			process.BeginOutputReadLine();
			SaveAppsForm windows = new SaveAppsForm();
			windows.UseOnlyVisibleWindows = true;
			for(int tries = 0; tries < 100 && !windows.GetWinDetails.Cast<SaveAppsForm.WinStruct>().Any(win => win.ClassName == window || win.WndName == window); tries++)
			{
				Thread.Sleep(100);
				windows.GetWindows();
			}
			windows.Dispose();
		}

		public string Output
		{
			get { lock(output) return output.ToString(); }
		}

		public void Dispose()
		{
			process.Kill();
			process.WaitForExit();
		}
	}

	/// <summary>
	/// Answers each dialog that shows, once, from a timer of the test's own thread, which modal
	/// loops keep running (posted, so that an answer may itself wait on a dialog); the dialogs
	/// are kept in the order they showed.
	/// </summary>
	public class Dialogs : IDisposable
	{
		public readonly List<Form> Shown = new List<Form>();
		private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

		public Dialogs(Action<Form> answer)
		{
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach(Form form in new ArrayList(Application.OpenForms))
				{
					if(form.Visible && !Shown.Contains(form))
					{
						Shown.Add(form);
						form.BeginInvoke(answer, form);
					}
				}
			};
			timer.Start();
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
