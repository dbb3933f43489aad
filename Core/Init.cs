/*
 * Keeps the program's settings in a Storage object, loading it from a binary script file whose
 * path is remembered in the registry, or filling in defaults when no usable path or file exists.
 * ReadData first asks ReadRegistry, which also sets the shared script path as a side effect, then
 * deserializes through ScriptBinder. WriteData serializes to that same path and then records the
 * path in the registry. The static script path is the state every method shares, so
 * SetScriptLocation must run before WriteData or OpenFile for them to use a new file.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Microsoft.Win32;







namespace Core
{
	public class Init
	{
		/// <summary>
		/// Replaced by a new instance whenever ReadData loads a file; WriteData serializes whatever
		/// instance is here at that moment.
		/// </summary>
		public static Storage MyStorage=new Storage();
		private static string script;
        
		/// <summary>
		/// Creating an instance empties the shared script path, so WriteData saves nothing until
		/// SetScriptLocation is called again.
		/// </summary>
		public Init()
		{
			
			script="";
		}
		public static void WriteData()
		{
			// An empty path means there is nowhere to save, so neither the file nor the registry
			// is touched.
			if(GetScriptLocation().Length>0)
			{
				string tmp_script_location = GetScriptLocation();
				
				tmp_script_location = Path.GetDirectoryName(Path.GetFullPath(tmp_script_location)); 
				// Keep the folder that the file goes in

				if(!Directory.Exists(tmp_script_location))
				{
					//If The Folder Does Not Exist, Create It
					Directory.CreateDirectory(tmp_script_location);
				}
				
				IFormatter formatter = new BinaryFormatter();
				// FileMode.Create truncates an existing script, and FileShare.None keeps other
				// openers out while it is written.
				Stream SaveFile = new FileStream(GetScriptLocation(),
                
					FileMode.Create,FileAccess.Write,FileShare.None);
			    
			    
				try
				{
					formatter.Serialize(SaveFile,MyStorage);
				}
				finally
				{
					// Closing in finally frees the file even when serialization throws; such an
					// exception also skips WriteRegistry, so the registry records a path only
					// after a successful save.
					SaveFile.Close();
				}
				
				WriteRegistry();
                
			}
		}
		public static void ReadData()
		{
			//CHECK THE REGISTRY FOR SCRIPT_LOCATION
			//IF IT EXISTS READ SCRIPT_LOCATION AND SET IT IN CLASS
			if(ReadRegistry()==true && File.Exists(GetScriptLocation()))
			{
				// The path used here is the one ReadRegistry just stored in the shared script
				// field.
				IFormatter formatter = new BinaryFormatter();
				formatter.Binder = new ScriptBinder();
				Stream ReadFile = new FileStream(GetScriptLocation(),
					
					FileMode.Open,FileAccess.Read,FileShare.Read);
					
				try
				{
					MyStorage = (Storage)formatter.Deserialize(ReadFile);
				}
				finally
				{
					ReadFile.Close();
				}
				// Copies the loaded shutdown time into datetime's own field, which the daily check
				// in TimeToShutDown reads.
				datetime.DataRead();
			}
			else
			{
				//READ DEFAULT SCRIPT
				
				
				Storage.Schudule=ScheduleType.Daily;
				// Reached when the registry gives no usable path or the file is missing; these
				// defaults are set on the Storage type, not on MyStorage.
				Storage.RemoteWarning="This PC will be Shutdown...";
				Storage.RemoteTimeOut=30;
				
				//SPECIFIC
				Storage.SpecificDateTime=DateTime.Now;

				//STANDARD WARNING SETUP
				Storage.WarningMsg="This PC will automatically shut down...";
				Storage.DisplayWarningDlg=true;
				Storage.SoundAlarm=false;
				Storage.WavPath="";

				//"Counter Settings" Dialog
				DateTime dt=DateTime.Now;
				// Today's date is joined to the time so the text parses as a full DateTime in the
				// current culture: WarningTimer gets 00:00:10 and SnoozeTimer 00:00:05.
				Storage.WarningTimer=DateTime.Parse(dt.ToShortDateString()+" 00:00:10");
				Storage.SnoozeTimer=DateTime.Parse((DateTime.Now).ToShortDateString()+" 00:00:05");
				// Names the standard total processor usage performance counter.
				Storage.objectName="Processor";
				Storage.instanceName="_Total";
				Storage.counterName="% Processor Time";
				Storage.threshold=3;
				Storage.duration=120;
				Storage.CounterDropsBelow=true;


				//LOG FILE
				Storage.LogFile="c:\\SOLRADEX Data\\mylog.log";
				Storage.KeepLog=false;

				//SCRIPT LOCATION
				SetScriptLocation("c:\\SOLRADEX Data\\myscript.solradex");

				//INTERNET CLEANUP
				Storage.EmptyRecycleBin=false;
				Storage.DeleteCookies=false;
				Storage.DeleteInternetHistory=false;
				Storage.DeleteInternetCache=false;
				Storage.DeleteRecentHistory=false;
				

				//EXECUTE
				Storage.RunApp=false;
				Storage.AppPath="";

				//SETUP
				Storage.AdminMode=false;
				Storage.Password="";

				
			}
		}
		public static void SetScriptLocation(string location)
		{
			script=location;
		}
		public static string GetScriptLocation()
		{
			return script;
		}

		private static void WriteRegistry()
		{
			// Opens Software under LocalMachine for writing, which needs administrative rights;
			// CreateSubKey opens the application's key or creates it when missing.
			RegistryKey RegistryLM = Registry.LocalMachine.OpenSubKey("Software",true);
			RegistryKey RegistryKeyAppName =RegistryLM.CreateSubKey("Northwind Utilities");
			
			//NOW CREATE A STRING VALUE IN RegistryKeyAppName and
			//SET THE VALUE TO script_location
			
			
			RegistryKeyAppName.SetValue("Script",GetScriptLocation());
			RegistryKeyAppName.Close();
			RegistryLM.Close();
			
			
		}
		
		/// <summary>
		/// Returns true only when the key and its Script value exist and the value is longer than
		/// three characters; a value of exactly three characters, such as a bare drive root, is
		/// still stored as the script path but yields false.
		/// </summary>
		private static bool ReadRegistry()
		{
			// Opening the registry key software LM => it is shortcut of LocalMachine
			RegistryKey RegistryLM = Registry.LocalMachine;
			
			// Open a subKey as read-only
			RegistryLM = RegistryLM.OpenSubKey("Software\\Northwind Utilities");
			
			// If the RegistrySubKey doesn't exist -> (null)
			if (RegistryLM != null)
			{
				//GET VALUE OF STRING 'script_location'
				//IF string exists then
				//OPEN THAT SCRIPT FILE
				//RETURN TRUE IF EVERYTHING WORKED OUT
				object o = RegistryLM.GetValue("Script");
				RegistryLM.Close();
				
				if(o!=null)
				{
					Init.SetScriptLocation(o.ToString());
					
					if(Init.GetScriptLocation().Length>3)
					{
						return true;
					}
				}
			}
			
			return false;
			
		}

		public static void SetScheduleType(ScheduleType Schedule)
		{
			Storage.Schudule=Schedule;
		}
		public static ScheduleType GetScheduleType()
		{
			return Storage.Schudule;
		}

		/// <summary>
		/// Records the current script path first so that ReadData, which takes its path from the
		/// registry, loads the file just chosen.
		/// </summary>
		public static void OpenFile()
		{
			WriteRegistry();
			ReadData();
		}

		public static void SetTestMode(bool mode)
		{
			Storage.TestMode=mode;
		}
		public static bool GetTestMode()
		{
			return Storage.TestMode;
		}

		

		/// <summary>
		/// A script file brings back the settings' own types alone; any other type in it is refused,
		/// so that its content can make no other object.
		/// </summary>
		private class ScriptBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Matching is by full type name alone; the assembly name passed in is ignored.
				Type[] allowed = { typeof(Storage), typeof(ScheduleType), typeof(ShutDownType), typeof(ASaveType), typeof(SaveAppsForm.WinStruct), typeof(ArrayList) };
				foreach(Type type in allowed)
				{
					if(type.FullName == typeName)
						return type;
				}
				// Throwing stops Deserialize, so ReadData's cast never runs and MyStorage keeps
				// its previous instance, while the finally there still closes the file.
				throw new SerializationException("The script file holds a type that is not a setting: " + typeName);
			}
		}
	}
}
