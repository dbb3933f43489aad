using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Core
{
	/// <summary>
	/// Summary description for Cleanup.
	/// </summary>
	public class Cleanup
	{
        [DllImport("shell32.dll", CharSet=CharSet.Auto)]
        static extern uint SHEmptyRecycleBin(
        IntPtr hwnd, 
        string pszRootPath, 
        SHERB dwFlags);

		public static string Cookies;
		public static string History;
		public static string InternetCache;
		public static string Recent;
		
		public static string SOLRADEXCoreHeader = "SOLRADEXCore ";
		
		public Cleanup()
		{
		}
		
		public static void SetRecycleBin(bool recycle)
		{
			Storage.EmptyRecycleBin = recycle;
		}

		public static bool GetRecycleBin()
		{
			return Storage.EmptyRecycleBin;
		}

		public static void SetDeleteCookies(bool cookies)
		{
			Storage.DeleteCookies = cookies;
		}

		public static bool GetDeleteCookies()
		{
			return Storage.DeleteCookies;
		}
		
		public static void SetDeleteInternetHistory(bool history)
		{
			Storage.DeleteInternetHistory = history;
		}

		public static bool GetDeleteInternetHistory()
		{
			return Storage.DeleteInternetHistory;
		}

		public static void SetDeleteInternetCache(bool Cache)
		{
			Storage.DeleteInternetCache = Cache;
		}

		public static bool GetDeleteInternetCache()
		{
			return Storage.DeleteInternetCache;
		}

		public static void SetDeleteRecentHistory(bool History)
		{
			Storage.DeleteRecentHistory = History;
		}

		public static bool GetDeleteRecentHistory()
		{
			return Storage.DeleteRecentHistory;
		}

		public static void SetRunApp(bool app)
		{
			Storage.RunApp = app;
		}
		
		public static bool GetRunApp()
		{
			return Storage.RunApp;
		}

		public static void SetAppPath(string app)
		{
			Storage.AppPath = app;
		}

		public static string GetAppPath()
		{
			return Storage.AppPath;
		}

	 
		/// <summary>
		/// Empties the recycle bin for drive C: only, without a confirmation dialog, then logs it
		/// and shows a message box, so it blocks until the user closes that box.
		/// </summary>
		public static void EmptyRecycleBin()
		{
            SHEmptyRecycleBin(IntPtr.Zero, @"c:\", SHERB.SHERB_NOCONFIRMATION);
            log.WriteLogEntry(SOLRADEXCoreHeader + "Recycle bin emptied");
            System.Windows.Forms.MessageBox.Show("bin emptied");
		}
		
		/// <summary>
		/// Order matters: registry paths are loaded first, and the chosen application is started
		/// last, after every deletion has been tried.
		/// </summary>
		public static void DoCleanUp()
		{
			// Read the registry entries
			ReadRegistry();

			// Find out if we want to run the recycle bin emptier
			if(Storage.EmptyRecycleBin)
			{
				EmptyRecycleBin();
			}
			// Find out if we want to delete the cookies on the system
			if(Storage.DeleteCookies)
			{
				try
				{
					// A path of 10 characters or fewer is skipped, so an empty value can never
					// delete a short root such as a drive or top folder.
					if(Cookies.Length > 10)
					{
						// Recursive delete removes the folder itself as well as its contents; any
						// failure, such as a file in use, is swallowed.
						System.IO.Directory.Delete(Cookies, true);
					}
				}
				catch
				{
					// Nothing to do here
				}

				// The log entry is written whenever the path is long enough, even if the delete
				// above failed.
				if(Cookies != null && Cookies.Length > 10)
				{
					log.WriteLogEntry(SOLRADEXCoreHeader + "Cookies deleted - " + Cookies);
				}
			}
			
			// Find out if we want to delete the Internet History
			if(Storage.DeleteInternetHistory)
			{
				try
				{
					if(History.Length > 10)
					{
						System.IO.Directory.Delete(History, true);
					}
				}
				catch
				{
					// Nothing to do here
				}

				if(History != null && History.Length > 10)
				{
					log.WriteLogEntry(SOLRADEXCoreHeader + "Internet history deleted - " + History);
				}
			}

			// Find out if we want to delete the Internet Cache
			if(Storage.DeleteInternetCache)
			{
				try
				{
					if(InternetCache.Length > 10)
					{
						System.IO.Directory.Delete(InternetCache, true);
					}
				}
				catch
				{
					// Nothing to do here
				}

				if(InternetCache != null && InternetCache.Length > 10)
				{
					log.WriteLogEntry(SOLRADEXCoreHeader + "Internet cache cleared - " + InternetCache);
				}
			}

			// Find out if we want to delete the Recently accessed Documents history
			if(Storage.DeleteRecentHistory)
			{
				try
				{
					if(Recent.Length > 10)
					{
						System.IO.Directory.Delete(Recent, true);
					}
				}
				catch
				{
					// Nothing to do here
				}

				if(Recent != null && Recent.Length > 10)
				{
					log.WriteLogEntry(SOLRADEXCoreHeader + "Recent document histroy cleared - " + Recent);
				}
			}

			// Finally run any application that is in the list of Apps
			if(Storage.RunApp)
			{
				// The launch is logged before the start is attempted, so a failed start still
				// leaves an "executed" entry.
				try
				{
					log.WriteLogEntry(SOLRADEXCoreHeader + "Application executed " + Storage.AppPath);
					Process.Start(Storage.AppPath);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Reads the four cleanup folders from the machine-wide key. A value, or the key, that is
		/// absent keeps whatever the field held before, which is null on first use.
		/// </summary>
		private static void ReadRegistry()
		{
			RegistryKey Reg = Registry.LocalMachine;
			Reg = Reg.OpenSubKey("Software\\Brightwave Labs");
			if(Reg == null)
				return;
			object Temp = Reg.GetValue("Cookies");
			object Temp1 = Reg.GetValue("History");
			object Temp2 = Reg.GetValue("InternetCache");
			object Temp3 = Reg.GetValue("Recent");

			if(Temp != null)
			{
				Cookies = Temp.ToString();
			}

			if(Temp1 != null)
			{
				History = Temp1.ToString();
			}

			if(Temp2 != null)
			{
				InternetCache = Temp2.ToString();
			}

			if(Temp3 != null)
			{
				Recent = Temp3.ToString();
			}
			Reg.Close();
		}
	}
}

/// <summary>
/// Bit flags for SHEmptyRecycleBin; they can be combined with bitwise OR.
/// </summary>
[Flags] 
internal enum SHERB : int
{
    SHERB_NOCONFIRMATION = 0x00000001,
    SHERB_NOPROGRESSUI = 0x00000002,
    SHERB_NOSOUND = 0x00000004
}
