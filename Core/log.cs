namespace Core{
	using System;
	using System.IO;

	// working Templat for log.cs object using the new log facilities
	public class log {
		public log()
		{

		}
        
		public static void SetLogLocation(string location)
		{
            Storage.LogFile = location;
		}
		public static string GetLogLocation()
		{
            return Storage.LogFile;
		}
		public static void SetKeepLog(bool KeepLop)
		{
            Storage.KeepLog = KeepLop;
		}
		public static bool GetKeepLog()
		{
            return Storage.KeepLog;
		}
		public static void OpenLog()
		{
			if(File.Exists(GetLogLocation()))
			{
			}
			else
			{
			}
		}
		public static void CloseLog()
		{
		}
		// WriteLogEntry writes to the output location only if the option is set to keep a log at all
		public static void WriteLogEntry(string str){
			// Nothing is opened or created when logging is off.
			if(GetKeepLog()==false)
				return;
			string thisentry;
			//in Core Namespace
			FileStream fs = new FileStream(GetLogLocation(),FileMode.OpenOrCreate,FileAccess.ReadWrite,FileShare.ReadWrite);
			StreamWriter theLog = new StreamWriter(fs);
			// OpenOrCreate starts at offset 0, so seeking to the end makes each entry append
			// rather than overwrite.
			fs.Seek(fs.Length,SeekOrigin.Begin);
			thisentry = DateTime.Now.ToShortDateString()+" "+DateTime.Now.ToLongTimeString() + " ";
			thisentry+= str;
			theLog.WriteLine(thisentry);
			theLog.Close();
			fs.Close();
		}
	}//end class log
}//end namespace core
