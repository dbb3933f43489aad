namespace Core{
	using System;
	using Microsoft.Win32;
	
	/*  Beware of how this interacts with changing the computer clock.
        If the clock is reset to the time set for restart,
        any code checking registers on the system
        will believe the restart has already occurred.
        Advanced becarful for this problem
     * 
    */
	public class PreventReboot
	{
		public static DateTime DateTimeOfShutDown;
		public static DateTime NextRebootTime;
		public static DateTime ShutDownPeriod;
		public PreventReboot(){}
		public static void Init(){
			// The note is written only while prevention is on. Otherwise old values are removed so
			// that a stale restart time cannot block a later shutdown.
			if(PreventReboot.GetPreventRestart())
				PreventReboot.WriteRegistry();
			else
				PreventReboot.ClearRegistry();
		}
		public static void SetPreventRestart(bool prevent){
            Storage.PreventRestart = prevent;
		}
		public static bool GetPreventRestart(){
            return Storage.PreventRestart;		
		}
	
		public static void SetShutDownPeriod(string time){
			
			// The stored time string is joined to today's date so that DateTime.Parse accepts it.
			// Only the time part is read back later.
			String value = DateTime.Now.ToShortDateString() +" "+ time;
            Storage.ShutDownPeriod = DateTime.Parse(value);
		}

        public static void SetRestartTime(string time)
        {
            String value = DateTime.Now.ToShortDateString() + " " + time;
            Storage.NextRestartTime = DateTime.Parse(value);
        }
		
		public static string GetRestartTime(){
            return Storage.NextRestartTime.ToShortTimeString();

		}
		
		public static string GetShutDownPeriod(){
            return Storage.ShutDownPeriod.ToShortTimeString();

		}
		
		public static string GetNextRestartTime(){
			DateTime nextret;
			String value = DateTime.Now.ToShortDateString() + " "+ PreventReboot.GetShutDownPeriod();
			DateTime lastshutdown = DateTime.Parse(value);
			// Each part of the parsed period feeds the TimeSpan, including the day of the month,
			// which becomes a number of days.
			TimeSpan shutdownperiod = new TimeSpan(lastshutdown.Day,lastshutdown.Hour,lastshutdown.Minute,lastshutdown.Second,lastshutdown.Millisecond);
			// Performance-counter schedules have no fixed shutdown time, so the period is counted
			// from now. Other schedules count it from today's scheduled shutdown time.
			if(Core.Init.GetScheduleType() == ScheduleType.PerformanceCounter)
				nextret = DateTime.Now;
			else{
				value =  DateTime.Now.ToShortDateString() +" "+datetime.GetShutDownTime();
				nextret = DateTime.Parse(value);
			}
			nextret = nextret.Add(shutdownperiod);
			return nextret.ToShortTimeString();
		}
		
		/* A true return value means:  
		 *		The user will not be disturbed by having his system shutdown again
		 *
		 * A false return means: 
		 * 		The shutdown will occur, and the dialog to warn the user
		 * 		will be displayed.
		 */
		public static bool ShutDownAgain(){
			// Time Now
			DateTime testtime = DateTime.Now;
			
			// if PreventReboot is enabled, read registry
			if(PreventReboot.GetPreventRestart())
			{
				PreventReboot.ReadRegistry();
				
				using(PreventRestart playnice = new PreventRestart())
				{
					playnice.LastShutdownDate.Text = PreventReboot.DateTimeOfShutDown.ToShortDateString();
					playnice.LastShutdownTime.Text = PreventReboot.DateTimeOfShutDown.ToShortTimeString();
					playnice.NextRestartDate.Text = PreventReboot.NextRebootTime.ToShortDateString();
					playnice.NextRestartTime.Text = PreventReboot.NextRebootTime.ToShortTimeString();
					
					// if it is past the time next shutdown is allowed
					// shutdown again is FALSE
					if(testtime.CompareTo(PreventReboot.NextRebootTime) > 0)
						return false;
					else{
						playnice.ShowDialog();
						return true;
					}
				}
			}//end if PreventReboot is enabled
			return false;
		}//end shutdownagain
		
		
		/* After shutdownSchedule is finished with it's process,
		 * it writes the registry with this method
		 */
		public static void WriteRegistry(){
			// Writing under HKEY_LOCAL_MACHINE needs administrative rights. CreateSubKey opens the
			// key if it already exists.
			RegistryKey root =  Registry.LocalMachine.OpenSubKey("Software",true);
			RegistryKey mykey = root.CreateSubKey("Fabrikam Software");
			mykey.SetValue("DateOfShutDown",datetime.GetDate());
			mykey.SetValue("TimeOfShutDown",datetime.GetTime());
			mykey.SetValue("ShutDownPeriod",PreventReboot.GetShutDownPeriod());
			mykey.SetValue("NextRestartTime",GetNextRestartTime());
			mykey.Close();
			root.Close();
		}
		
		public static void ClearRegistry(){
			RegistryKey root =  Registry.LocalMachine.OpenSubKey("Software",true);
			RegistryKey mykey = root.CreateSubKey("Fabrikam Software");
			// Passing false makes a missing value a no-op rather than an exception, so clearing
			// works when nothing was written.
			mykey.DeleteValue("DateOfShutDown",false);
			mykey.DeleteValue("TimeOfShutDown",false);
			mykey.DeleteValue("ShutDownPeriod",false);
			mykey.DeleteValue("NextRestartTime",false);
			mykey.Close();
			root.Close();
		}
		
		// Reads the Regsitry, and loads the static variables of DateTimeOfShutDown, 
		//  NextRebootTime, and ShutDownPeriod With the appropriate data
		private static void ReadRegistry(){
			// Read Various Registry Strings
			string datetimevalue;
			TimeSpan oneday = new TimeSpan(1,0,0,0,0);
			RegistryKey root = Registry.LocalMachine;
			
			// Open SubKey with Dates and Times
			root = root.OpenSubKey("Software\\Fabrikam Software");	
			object rgstrydate  = root.GetValue("DateOfShutDown");
			object rgstrytime  = root.GetValue("TimeOfShutDown");
			
			// If both are present, load the last shutdown time
			if(rgstrydate != null && rgstrytime != null){
				datetimevalue = rgstrydate.ToString()+ " "+ rgstrytime.ToString();
				PreventReboot.DateTimeOfShutDown = DateTime.Parse(datetimevalue);
			}//end if date and time are present
			
			// Load next restart time if present
			object nrt   = root.GetValue("NextRestartTime");
			if(nrt != null){
				// NextRestartTime is stored as a clock time only, so it is pinned to the date of
				// the last shutdown. That date must be loaded first, or the default DateTime date
				// is used.
				datetimevalue = PreventReboot.DateTimeOfShutDown.ToShortDateString()+ " "+nrt.ToString();
				PreventReboot.NextRebootTime = DateTime.Parse(datetimevalue);
			}//end if next reboot time is present
			
			// past midnight logic
			if(PreventReboot.NextRebootTime.TimeOfDay.CompareTo(PreventReboot.DateTimeOfShutDown.TimeOfDay) < 0)
				PreventReboot.NextRebootTime = PreventReboot.NextRebootTime.Add(oneday);
			
			// load shutdownperiod if present
			object shp   = root.GetValue("ShutDownPeriod");
			if(shp != null){
				datetimevalue = DateTime.Now.ToShortDateString()+ " "+shp.ToString();
				PreventReboot.ShutDownPeriod = DateTime.Parse(datetimevalue);
			}//end if shutdown period is set
			root.Close();
			
		}//End readregistry method
	}//end preventreboot class
}
