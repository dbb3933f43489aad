/*
 * Keeps the application's settings in static fields and moves them to and from a serialization
 * stream through ISerializable. A formatter calls GetObjectData on any instance to write every
 * setting as a named entry. It calls the special constructor to read them back, and that
 * constructor assigns the static fields directly, so loading changes the settings for the whole
 * program rather than for one object. The password goes through Encode on both paths; Encode flips
 * every bit of each character, so the same call turns the stored form back into the in-memory one.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;

namespace Core{
	/// <summary>
	/// Storage Class: 
	/// implements a seriazalizable class for saving application settings object to disk
	/// </summary>
	[Serializable] 
	public class Storage: ISerializable  {
		public static DateTime dt;
		public static DateTime ShutDownDT;
		public static ShutDownType ShutDownAction;
		public static Boolean ForceShutDown;
		public static ScheduleType Schudule;
		public static string RemoteSystem;
		public static string RemoteWarning;
		public static int RemoteTimeOut;
		/// <summary>
		/// These arrays start with seven slots, but deserialization replaces them with whatever
		/// arrays the stream held, so after a load their length follows the saved data rather than
		/// this initializer.
		/// </summary>
		public static DateTime[] WeeklyTimes = new DateTime[7];
		public static ShutDownType[] WeeklyAction = new ShutDownType[7];
		public static string[] RemoteSystemWeekly = new string[7];
		public static string[] RemoteWarningWeekly = new string[7];
		public static int[] RemoteTimeOutWeekly = new int[7];
		public static DateTime SpecificDateTime;
		public static bool DisplayWarningDlg;
		public static string WarningMsg;
		public static DateTime WarningTimer;
		public static DateTime SnoozeTimer;
		public static bool SoundAlarm;
		public static string WavPath;
		public static bool PreventShutDown;
		public static bool PreventRestart;
		public static DateTime ShutDownPeriod;
		public static DateTime NextRestartTime;
		public static string objectName;
		public static string counterName;
		public static string instanceName;
		public static long threshold;
		public static int duration; 
		public static bool CounterDropsBelow;
		public static string LogFile;
		public static bool KeepLog;
		public static bool EmptyRecycleBin;
		public static bool DeleteCookies;
		public static bool DeleteInternetHistory;
		public static bool DeleteInternetCache;
		public static bool DeleteRecentHistory;
		public static bool RunApp;
		public static string AppPath;
		public static bool AdminMode;
		public static string Password;
		public static bool AutoSave;
		public static bool AutoSaveEnhanced;
		public static string AutoSavePath;
		/// <summary>
		/// TestMode is neither written nor read by the serialization methods, so a load leaves its
		/// current value untouched.
		/// </summary>
		public static bool TestMode = false;
		/// <summary>
		/// Like the arrays, both lists are swapped for the deserialized ArrayList instances on
		/// load, so any reference taken before loading keeps pointing at the old list.
		/// </summary>
		public static ArrayList WhiteList = new ArrayList();
		public static ArrayList BlackList = new ArrayList();
		public static ASaveType AutoSaveMode;

		/// <summary>
		/// The parameterless constructor sets nothing, because all data lives in static fields; an
		/// instance made here is only a handle a formatter can serialize, and it will write
		/// whatever the statics hold at that moment.
		/// </summary>
		public Storage(){		
		}
		/// <summary>
		/// Every entry except PreventShutDown is fetched with GetValue, which throws
		/// SerializationException when the name is absent. Because fields are assigned one by one,
		/// a failure partway through leaves the earlier statics already replaced and the later ones
		/// still holding their old values. When the PreventShutDown entry is absent, the loop below
		/// never assigns it, so it keeps whatever value it had before the load.
		/// </summary>
		public Storage(SerializationInfo info, StreamingContext context){
			ShutDownDT = (DateTime)info.GetValue("ShutDownDT",typeof(DateTime));
			ShutDownAction = (ShutDownType)info.GetValue("ShutDownAction",typeof(ShutDownType)); 
			ForceShutDown = (bool)info.GetValue("ForceShutDown",typeof(bool)); 
			Schudule = (ScheduleType)info.GetValue("Schudule",typeof(ScheduleType)); 
			RemoteSystem = (String)info.GetValue("RemoteSystem",typeof(String));
			RemoteWarning = (String)info.GetValue("RemoteWarning",typeof(String));
			RemoteTimeOut = (int)info.GetValue("RemoteTimeOut",typeof(int));
			WeeklyTimes = (DateTime[])info.GetValue("WeeklyTimes",typeof(DateTime[]));
			WeeklyAction = (ShutDownType[])info.GetValue("WeeklyAction",typeof(ShutDownType[]));
			RemoteSystemWeekly = (string[])info.GetValue("RemoteSystemWeekly",typeof(string[]));
			RemoteWarningWeekly = (string[])info.GetValue("RemoteWarningWeekly",typeof(string[]));
			RemoteTimeOutWeekly = (int[])info.GetValue("RemoteTimeOutWeekly",typeof(int[]));
			SpecificDateTime = (DateTime)info.GetValue("SpecificDateTime",typeof(DateTime)); 
			DisplayWarningDlg = (bool)info.GetValue("DisplayWarningDlg",typeof(bool)); 
			WarningMsg = (String)info.GetValue("WarningMsg",typeof(String));
			WarningTimer = (DateTime)info.GetValue("WarningTimer",typeof(DateTime));
			SnoozeTimer = (DateTime)info.GetValue("SnoozeTimer",typeof(DateTime));
			SoundAlarm = (bool)info.GetValue("SoundAlarm",typeof(bool));
			WavPath = (String)info.GetValue("WavPath",typeof(String));
			// Files saved before PreventShutDown was kept have no such entry, and still open.
			foreach(SerializationEntry entry in info)
				if(entry.Name == "PreventShutDown")
					PreventShutDown = (bool)entry.Value;
			PreventRestart = (bool)info.GetValue("PreventRestart",typeof(bool));
			ShutDownPeriod = (DateTime)info.GetValue("ShutDownPeriod",typeof(DateTime));
			NextRestartTime = (DateTime)info.GetValue("NextRestartTime",typeof(DateTime));
			objectName = (String)info.GetValue("objectName",typeof(String));
			counterName = (String)info.GetValue("counterName",typeof(String));
			instanceName = (String)info.GetValue("instanceName",typeof(String));	
			threshold= (long)info.GetValue("threshold",typeof(long));
			duration = (int)info.GetValue("duration",typeof(int));
			CounterDropsBelow = (bool)info.GetValue("CounterDropsBelow",typeof(bool));
			LogFile = (String)info.GetValue("LogFile",typeof(String));
			KeepLog = (bool)info.GetValue("KeepLog",typeof(bool));
			EmptyRecycleBin = (bool)info.GetValue("EmptyRecycleBin",typeof(bool));
			DeleteCookies = (bool)info.GetValue("DeleteCookies",typeof(bool));
			DeleteInternetHistory = (bool)info.GetValue("DeleteInternetHistory",typeof(bool));
			DeleteInternetCache = (bool)info.GetValue("DeleteInternetCache",typeof(bool));
			DeleteRecentHistory = (bool)info.GetValue("DeleteRecentHistory",typeof(bool));
			RunApp = (bool)info.GetValue("RunApp",typeof(bool));
			AppPath = (String)info.GetValue("AppPath",typeof(String));
			AdminMode = (bool)info.GetValue("AdminMode",typeof(bool));
			Password = (String)info.GetValue("Password",typeof(String));
			// The stream holds the bit-flipped form written by GetObjectData; flipping again
			// restores the original text, because complementing a character twice gives the
			// character back.
			Password = Encode(Password);
			AutoSave = (bool)info.GetValue("AutoSave",typeof(bool));
			AutoSaveEnhanced = (bool)info.GetValue("AutoSaveEnhanced",typeof(bool));
			AutoSavePath = (String)info.GetValue("AutoSavePath",typeof(String));
			WhiteList = (ArrayList)info.GetValue("WhiteList",typeof(ArrayList));
			BlackList = (ArrayList)info.GetValue("BlackList",typeof(ArrayList));
			AutoSaveMode = (ASaveType)info.GetValue("AutoSaveMode",typeof(ASaveType));
		}
		/// <summary>
		/// Entry names and types here must match the GetValue calls in the deserialization
		/// constructor exactly. Lookup is by name, so the order of entries does not matter, but a
		/// setting added to one method and not the other will either be lost on save or make
		/// loading throw.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context){
			info.AddValue("ShutDownDT",ShutDownDT);			
			info.AddValue("ShutDownAction",ShutDownAction); 
			info.AddValue("ForceShutDown",ForceShutDown); 
			info.AddValue("Schudule",Schudule); 
			info.AddValue("RemoteSystem",RemoteSystem); 
			info.AddValue("RemoteWarning",RemoteWarning);
			info.AddValue("RemoteTimeOut",RemoteTimeOut);
			info.AddValue("WeeklyTimes",WeeklyTimes);
			info.AddValue("WeeklyAction",WeeklyAction);
			info.AddValue("RemoteSystemWeekly",RemoteSystemWeekly);
			info.AddValue("RemoteWarningWeekly",RemoteWarningWeekly);
			info.AddValue("RemoteTimeOutWeekly",RemoteTimeOutWeekly);
			info.AddValue("SpecificDateTime",SpecificDateTime); 
			info.AddValue("DisplayWarningDlg",DisplayWarningDlg); 
			info.AddValue("WarningMsg",WarningMsg);
			info.AddValue("WarningTimer",WarningTimer);
			info.AddValue("SnoozeTimer",SnoozeTimer);
			info.AddValue("SoundAlarm",SoundAlarm);
			info.AddValue("WavPath",WavPath);
			info.AddValue("PreventShutDown",PreventShutDown);
			info.AddValue("PreventRestart",PreventRestart);
			info.AddValue("ShutDownPeriod",ShutDownPeriod);
			info.AddValue("NextRestartTime",NextRestartTime);
			info.AddValue("objectName",objectName);
			info.AddValue("counterName",counterName);
			info.AddValue("instanceName",instanceName);
			info.AddValue("threshold",threshold);
			info.AddValue("duration",duration);
			info.AddValue("CounterDropsBelow",CounterDropsBelow);
			info.AddValue("LogFile",LogFile);
			info.AddValue("KeepLog",KeepLog);
			info.AddValue("EmptyRecycleBin",EmptyRecycleBin);
			info.AddValue("DeleteCookies",DeleteCookies);
			info.AddValue("DeleteInternetHistory",DeleteInternetHistory);
			info.AddValue("DeleteInternetCache",DeleteInternetCache);
			info.AddValue("DeleteRecentHistory",DeleteRecentHistory);
			info.AddValue("RunApp",RunApp);
			info.AddValue("AppPath",AppPath);
			info.AddValue("AdminMode",AdminMode);
			// Only the written value is encoded; the static Password field itself is left in plain
			// form.
			info.AddValue("Password",Encode(Password));
			info.AddValue("AutoSave",AutoSave);
			info.AddValue("AutoSaveEnhanced",AutoSaveEnhanced);
			info.AddValue("AutoSavePath",AutoSavePath);
			info.AddValue("WhiteList",WhiteList);
			info.AddValue("BlackList",BlackList);
			info.AddValue("AutoSaveMode",AutoSaveMode);			
		}		
		/// <summary>
		/// Encode is its own inverse, so the same method serves for both saving and loading; a null
		/// input returns null, so an unset password survives a round trip as null.
		/// </summary>
		private string Encode(string str){
			string s = "";
			char c;
			if(str == null)
				return null;
			for(int i=0;i<str.Length;i++){
				// The ~ operator promotes the char to int and complements all 32 bits, and the
				// cast keeps the low 16. For example, 'A' (0x0041) becomes 0xFFFFFFBE and then
				// char 0xFFBE, and applying the step again gives 0x0041.
				c = (char)~ str[i];
				s+= c.ToString();
			}
			return s;
		}		
	}
}
