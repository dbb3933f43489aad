namespace Core
{
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.Management;

	// custom made dll for computer shutdown functions.
	public class SystemShutDown
	{
		//import dll's and make functions available
		[System.Runtime.InteropServices.DllImport("shutdown.dll")]
			public static extern void Suspend();
		[System.Runtime.InteropServices.DllImport("shutdown.dll")]
			public static extern void Hibernate();
		[System.Runtime.InteropServices.DllImport("shutdown.dll")]
			public static extern void FSuspend();
		[System.Runtime.InteropServices.DllImport("shutdown.dll")]
			public static extern void FHibernate();
		[System.Runtime.InteropServices.DllImport("shutdown.dll", CharSet = CharSet.Auto)]
			public static extern void SwitchUser();

        public static void PowerOff()
        {
            WMIPowerMangementAPI api = new WMIPowerMangementAPI();
            // Empty user and password strings with the local address target this machine. The last
            // argument selects the forced form.
            api.PowerOffComputer("", "", api.GetIPAdress(), false);
        }
        public static void LogOff()
        {
            WMIPowerMangementAPI api = new WMIPowerMangementAPI();
            api.LogOffComputer("", "", api.GetIPAdress(), false);
        }
        public static void Reboot()
        {
            WMIPowerMangementAPI api = new WMIPowerMangementAPI();
            api.RebootComputer("", "", api.GetIPAdress(), false);
        }
        public static void Shutdown()
        {
            WMIPowerMangementAPI api = new WMIPowerMangementAPI();
            api.ShutdownComputer("", "", api.GetIPAdress(), false);
        }
        public static void FPowerOff()
        {
            WMIPowerMangementAPI api = new WMIPowerMangementAPI();
            api.PowerOffComputer("", "", api.GetIPAdress(), true);
        }
        public static void FLogOff()
        {
            WMIPowerMangementAPI api = new WMIPowerMangementAPI();
            api.LogOffComputer("", "", api.GetIPAdress(), true);
        }
        public static void FReboot()
        {
            WMIPowerMangementAPI api = new WMIPowerMangementAPI();
            api.RebootComputer("", "", api.GetIPAdress(), true);
        }
        public static void FShutdown()
        {
            WMIPowerMangementAPI api = new WMIPowerMangementAPI();
            api.ShutdownComputer("", "", api.GetIPAdress(), true);
        }
		//constructor
		public SystemShutDown(){
			// Building an instance resets the stored action to ShutDown and turns force off. It
			// overwrites settings made through the static setters.
			Storage.ShutDownAction = ShutDownType.ShutDown;
			SetForceShutDown(false);
		}
		public static void SetShutDownType(ShutDownType TypeOfShutDown){
			Storage.ShutDownAction = TypeOfShutDown;
		}
		public static void SetShutDownType(int day,ShutDownType TypeOfShutDown){
			// The day must be a valid index into WeeklyAction, or an index exception is thrown.
			Storage.WeeklyAction[day] = TypeOfShutDown;
		}
		public static ShutDownType GetShutDownType(){
			if(Init.GetScheduleType() == ScheduleType.Daily)
				return Storage.ShutDownAction;
			if(Init.GetScheduleType() == ScheduleType.Specific)
				return Storage.ShutDownAction;
			if(Init.GetScheduleType() == ScheduleType.PerformanceCounter)
				return Storage.ShutDownAction;
			// Weekly schedules index the per-day table by the current day. The other three
			// schedule types share the single action.
			return Storage.WeeklyAction[datetime.GetDay()];
		}
		public static ShutDownType GetShutDownType(int day){
			return Storage.WeeklyAction[day];
		}
        //shutdown 
		public static void ShutDown()
		{
			// With warnings off, KeepGoing stays true and the shutdown proceeds without asking.
			bool KeepGoing=true;
			/* begin code for shutdown warning counter */
			if(Warning.GetWarningStatus())
			{
			KeepGoing = DisplayWarningDlg();
			// if the user opted to cancel the shutdown:
			//	a. PreventShutDown==true
			//  b. Didn't hit OK Button
			}
			// Returning here skips saving, cleanup and the power action entirely.
			if(KeepGoing==false)		
				return;
			
			if(SaveAppsForm.GetAutoSaveData()){
				SaveAppsForm theDlg = new SaveAppsForm();
				// Only visible windows are offered for saving.
				theDlg.UseOnlyVisibleWindows = true;
				theDlg.ShowDialog();
				theDlg.Hide();
				theDlg.Close();
			/* 	cleanup calls happen after save app form call,  because
			 *  SaveAppForm may modify a field of objects like ie
			 *  and I don't want to restore or mess that field.
			 *  I don't like calling everything twice, but I don't see
			 *  an easy fix for this problem
			 */ 
				SaveAppsForm dlg = new SaveAppsForm();

				dlg.UseOnlyVisibleWindows = true;
				dlg.ShowDialog();
				dlg.Hide();
				dlg.Close();	
			}// end dlg2 saveappform fails to close well sometimes
            //Cleanup Section Begins
			// prevent windows update from restarting computer 
            PreventReboot.Init();
			Cleanup.DoCleanUp();
			// The save form runs again after cleanup, so work touched by cleanup is offered for
			// saving too.
			if(SaveAppsForm.GetAutoSaveData()){
				SaveAppsForm theDlg = new SaveAppsForm();
				theDlg.UseOnlyVisibleWindows = true;
				theDlg.ShowDialog();
				theDlg.Hide();
				theDlg.Close();
			}
			//Cleanup folders before shutting down
            //Cleanup section END

            //<*** throttle opening brace for shutdown
			if(GetForceShutDown()==true){
				switch(GetShutDownType())
				{
					case ShutDownType.ShutDown:		//shutdown
												// In test mode a message box replaces the real
												// action, so the schedule can be tried without
												// powering down.
												if(Init.GetTestMode())
												{
													System.Windows.Forms.MessageBox.Show("Force ShutDown");
													break;
												}
												else
													SystemShutDown.FShutdown();
												break;
					case ShutDownType.PowerOff:		//poweroff
												if(Init.GetTestMode())
												{
													System.Windows.Forms.MessageBox.Show("Force PowerOff");
													break;
												}
												else	
													SystemShutDown.FPowerOff();
												break;
					case ShutDownType.LogOff:		//logoff
												if(Init.GetTestMode())
												{
													System.Windows.Forms.MessageBox.Show("Force LogOff");
													break;
												}
												else	
													SystemShutDown.FLogOff();
												break;
					case ShutDownType.Restart:	//restart
												if(Init.GetTestMode())
												{
													System.Windows.Forms.MessageBox.Show("Force Restart");
													break;
												}
												else	
													SystemShutDown.FReboot();
												break;
					case ShutDownType.Suspend:	//suspend
												if(Init.GetTestMode())
												{
													System.Windows.Forms.MessageBox.Show("Force Suspend");
													break;
												}
												else	
													SystemShutDown.FSuspend();
												break;
					case ShutDownType.Hibernate:	//hibernate
												if(Init.GetTestMode())
												{
													System.Windows.Forms.MessageBox.Show("Force Hibernate");
													break;
												}
												else	
													SystemShutDown.FHibernate();
												break;
					case ShutDownType.Remote:	//remote shutdown
												if(Init.GetTestMode())
												{
													System.Windows.Forms.MessageBox.Show("Force Remote Shutdown");
													break;
												}
												else
													Remote.RemoteShutDown();
												break;
					case ShutDownType.SwitchUser:  //Fast User Switch
												if(Init.GetTestMode())
												{
													System.Windows.Forms.MessageBox.Show("F Switch User");
													break;
												}
												else
													SystemShutDown.SwitchUser();
												break;
				}
                 return;// throttle closing brace for forceshutdown
			}
			switch(GetShutDownType())
			{
				case ShutDownType.ShutDown:		//shutdown
					if(Init.GetTestMode())
					{
						System.Windows.Forms.MessageBox.Show("ShutDown");
						break;
					}
					else
                        SystemShutDown.Shutdown();
					break;
				case ShutDownType.PowerOff:		//poweroff
					if(Init.GetTestMode())
					{
						System.Windows.Forms.MessageBox.Show("PowerOff");
						break;
					}
					else	
                        SystemShutDown.PowerOff();
					break;
				case ShutDownType.LogOff:		//logoff
					if(Init.GetTestMode())
					{
						System.Windows.Forms.MessageBox.Show("LogOff");
						break;
					}
					else	
                        SystemShutDown.LogOff();
					break;
                case ShutDownType.Restart: //restart
					if(Init.GetTestMode())
					{
						System.Windows.Forms.MessageBox.Show("Restart");
						break;
					}
					else	
                        SystemShutDown.Reboot();
					break;
				case ShutDownType.Suspend:	//suspend
					if(Init.GetTestMode())
					{
						System.Windows.Forms.MessageBox.Show("Suspend");
						break;
					}
					else	
                        SystemShutDown.Suspend();
					break;
				case ShutDownType.Hibernate:	//hibernate
					if(Init.GetTestMode())
					{
						System.Windows.Forms.MessageBox.Show("Hibernate");
						break;
					}
					else	
                        SystemShutDown.Hibernate();
					break;
				case ShutDownType.Remote:	//remote shutdown
					if(Init.GetTestMode())
					{
						System.Windows.Forms.MessageBox.Show("Remote Shutdown");
						break;
					}
					else	
                        Remote.RemoteShutDown();
					break;
				case ShutDownType.SwitchUser: //fast switch user
					if(Init.GetTestMode())
					{
						System.Windows.Forms.MessageBox.Show("Switch User");
						break;
					}
					else
                        SystemShutDown.SwitchUser();
					break;
			}//end switch on possible shutdown operations
		}//end shutdown method (normal)
		private static bool DisplayWarningDlg()
		{
			Warning dlg  = new Warning();
			//set dlg values:
			//1. string
			dlg.WarningText.Text = Storage.WarningMsg;
			//2. timespan
			dlg.TimeRemaining.Text = Storage.WarningTimer.ToLongTimeString();
			// Show and wait for return;
			DialogResult result = dlg.ShowDialog();
			// if snoozing, run the dialog again
			if(dlg.SnoozeRequested)
				return DisplayWarningDlg();
			//do cancel behavior
			if(result==DialogResult.Cancel && Storage.PreventShutDown==true)
			{
				return false;
			}
			else
            { 
				return true;
			}
		}//end displaywarningdlg

		// SetForceShutDown - stores whether or not to "wack" the system.
		public static void SetForceShutDown(bool force){
            Storage.ForceShutDown = force;
		}
		public static bool GetForceShutDown(){
            return Storage.ForceShutDown;
		}
	}// end class
}//end namespace
