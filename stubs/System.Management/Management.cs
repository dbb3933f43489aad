// Stand-in for System.Management (WMI), a Windows service that is not rebuilt here.
// Only the members that Core's WMIPowerMangementAPI calls. A query for Win32_OperatingSystem
// finds the one operating system of the scope's machine; InvokeMethod on it is recorded, one line
// a call, to the file named by SOLRADEX_STUB_LOG (else standard error), and not carried out.
using System;
using System.Collections;
using System.IO;

namespace System.Management
{
	public class ConnectionOptions
	{
		public string Username;
		public string Password;
		public bool EnablePrivileges;
	}

	public class ManagementScope
	{
		public string Path;
		public ConnectionOptions Options;

		public ManagementScope(string path) : this(path, new ConnectionOptions())
		{
		}

		public ManagementScope(string path, ConnectionOptions options)
		{
			Path = path;
			Options = options;
		}
	}

	public class ObjectQuery
	{
		public string QueryString;

		public ObjectQuery(string query)
		{
			QueryString = query;
		}
	}

	public class ManagementObject
	{
		public ManagementScope Scope;
		public string ClassName;

		public object InvokeMethod(string methodName, object[] args)
		{
			string line = "WMI " + Scope.Path + " " + ClassName + "." + methodName + " " + string.Join(" ", Array.ConvertAll(args, Convert.ToString));
			string file = Environment.GetEnvironmentVariable("SOLRADEX_STUB_LOG");
			if(string.IsNullOrEmpty(file))
				Console.Error.WriteLine(line);
			else
				File.AppendAllText(file, line + "\n");
			return 0;
		}
	}

	public class ManagementObjectCollection : ArrayList, IDisposable
	{
		public void Dispose()
		{
		}
	}

	public class ManagementObjectSearcher : IDisposable
	{
		private ManagementScope scope;
		private ObjectQuery query;

		public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
		{
			this.scope = scope;
			this.query = query;
		}

		public ManagementObjectCollection Get()
		{
			ManagementObjectCollection result = new ManagementObjectCollection();
			string[] words = query.QueryString.Split(' ');
			string className = words[Array.FindIndex(words, w => w.ToUpperInvariant() == "FROM") + 1];
			if(className == "Win32_OperatingSystem")
			{
				ManagementObject os = new ManagementObject();
				os.Scope = scope;
				os.ClassName = className;
				result.Add(os);
			}
			return result;
		}

		public void Dispose()
		{
		}
	}
}
