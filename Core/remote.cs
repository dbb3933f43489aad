/*
 * Wraps functions of the native remote.dll that shut down a named machine or abort its shutdown,
 * and keeps the remote target, warning text and timeout in Storage. A daily schedule uses one set
 * of values; any other schedule uses per-day arrays indexed by datetime.GetDay, 0 for Monday
 * through 6 for Sunday.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Core;


namespace Core
{
	public class Remote
	{
		public Remote()
		{
		}
		/// <summary>
		/// CharSet.Auto marshals the strings as Unicode on Windows NT based systems.
		/// </summary>
		[DllImport("remote.dll", CharSet=CharSet.Auto)]
		public static extern string FindRemoteSystem();

		[DllImport("remote.dll", CharSet=CharSet.Auto)]
		public static extern void ShutDownRemoteSystem(string RemoteSystemName,string Message,int TimeOut,bool force,bool reboot);
		
		[DllImport("remote.dll", CharSet=CharSet.Auto)]
		public static extern void ShutDownLocalSystem(string LocalSystemName,string Message,int TimeOut,bool force,bool reboot);
		
		[DllImport("remote.dll", CharSet=CharSet.Auto)]
		public static extern void AbortLocalSystemShutDown(string LocalSystemName);

		[DllImport("remote.dll", CharSet=CharSet.Auto)]
		public static extern void AbortRemoteSystemShutDown(string RemoteSystemName);
		
		#region "Daily"
		public static void SetRemoteSystem(string SystemName)
		{
			Storage.RemoteSystem=SystemName;
		}
		public static string GetRemoteSystem()
		{
			return Storage.RemoteSystem;
		}
		
		public static void SetRemoteWarning(string warning)
		{
			Storage.RemoteWarning=warning;
		}
		public static string GetRemoteWarning()
		{
			return Storage.RemoteWarning;
		}

		public static void SetRemoteTimeOut(int TimeOut)
		{
			Storage.RemoteTimeOut=TimeOut;
		}
		public static int GetRemoteTimeOut()
		{
			return Storage.RemoteTimeOut;
		}
		public static void RemoteShutDown()
		{
			if(Init.GetScheduleType()==ScheduleType.Daily)
			{
				//IF COMPUTER NAME IS BLANK OR NOT SET THEN RETURN
				if(string.IsNullOrEmpty(Storage.RemoteSystem))return;

				// The final false is the reboot argument, so this always shuts down rather than
				// restarts, while ForceShutDown comes from the stored settings.
				ShutDownRemoteSystem(Storage.RemoteSystem,
					Storage.RemoteWarning,
					Storage.RemoteTimeOut,
					Storage.ForceShutDown,
					false);
			}
			else
			{
				// Every schedule other than Daily, Specific included, takes the per-day values.
				RemoteShutDownWeekly();
			}
		}


		public static void AbortRemote()
		{
			if(Init.GetScheduleType()==ScheduleType.Daily)
			{
				AbortRemoteSystemShutDown(Storage.RemoteSystem);
			}
			else
			{
				AbortRemoteWeekly();
			}
		}
		#endregion

		#region "Weekly"
		public static void SetRemoteSystemWeekly(int day,string SystemName)
		{
			Storage.RemoteSystemWeekly[day]=SystemName;
		}
		public static string GetRemoteSystemWeekly(int day)
		{
			return Storage.RemoteSystemWeekly[day];
		}
		
		public static void SetRemoteWarningWeekly(int day,string warning)
		{
			Storage.RemoteWarningWeekly[day]=warning;
		}
		public static string GetRemoteWarningWeekly(int day)
		{
			return Storage.RemoteWarningWeekly[day];
		}

		public static void SetRemoteTimeOutWeekly(int day,int TimeOut)
		{
			Storage.RemoteTimeOutWeekly[day]=TimeOut;
		}
		public static int GetRemoteTimeOutWeekly(int day)
		{
			return Storage.RemoteTimeOutWeekly[day];
		}
		private static void RemoteShutDownWeekly()
		{
			//IF COMPUTER NAME IS BLANK OR NOT SET THEN RETURN
			if(string.IsNullOrEmpty(Storage.RemoteSystemWeekly[datetime.GetDay()]))return;

			// GetDay reads the clock on each of these calls and picks today's entry from each
			// per-day array.
			ShutDownRemoteSystem(Storage.RemoteSystemWeekly[datetime.GetDay()],
				Storage.RemoteWarningWeekly[datetime.GetDay()],
				Storage.RemoteTimeOutWeekly[datetime.GetDay()],
				Storage.ForceShutDown,
				false);
		}

		private static void AbortRemoteWeekly()
		{
			// Sends the abort to the machine named in today's entry of the weekly table.
			AbortRemoteSystemShutDown(Storage.RemoteSystemWeekly[datetime.GetDay()]);
		}
		#endregion

	}//END OF CLASS
}//END OF NAMESPACE
