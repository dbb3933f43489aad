/*
 * Turns a request to log off, shut down, reboot or power off a machine into a Win32Shutdown call
 * through WMI. Each public method only picks the flag value and hands it to RemoteShutdownHelper,
 * which starts RemoteShutdownHelperSync on a thread pool thread and returns at once. That worker
 * decides whether the address belongs to this machine, connects to the root\cimv2 namespace with
 * or without the given credentials, and invokes Win32Shutdown on every operating system object the
 * query returns.
 */
using System;
using System.Management;
using System.Net;

namespace Core
{
    public class WMIPowerMangementAPI
    {
        /// <summary>
        /// Has the same signature as RemoteShutdownHelperSync so that method can be started
        /// asynchronously with BeginInvoke.
        /// </summary>
        private delegate void RemoteShutdownHelperDelegate(string userName, string password, string ipAddress, object[] inParams);

        /// <summary>
        /// Log off the remote machine
        /// </summary>
        /// <param name="userName">the user name for the host account, must have rights to perform power management tasks</param>
        /// <param name="password">the password for the host account</param>
        /// <param name="ipAddress">the machine to connect to</param>
        public void LogOffComputer(string userName, string password, string ipAddress)
        {
            RemoteShutdownHelper(userName, password, ipAddress, new object[] { 0 });
        }

        public void LogOffComputer(string userName, string password, string ipAddress, bool force)
        {
            if (force == true)
            {
                // The forced variants add 4 to the plain flag: 0 becomes 4 here, 1 becomes 5 for
                // shutdown, 2 becomes 6 for reboot and 8 becomes 12 for power off.
                RemoteShutdownHelper(userName, password, ipAddress, new object[] { 4 });
            }
            else
            {
                RemoteShutdownHelper(userName, password, ipAddress, new object[] { 0 });
            }
        }

        public void ShutdownComputer(string userName, string password, string ipAddress)
        {
            RemoteShutdownHelper(userName, password, ipAddress, new object[] { 1 });
        }

        public void ShutdownComputer(string userName, string password, string ipAddress, bool force)
        {
            if (force == true)
            {
                RemoteShutdownHelper(userName, password, ipAddress, new object[] { 5 });
            }
            else
            {
                RemoteShutdownHelper(userName, password, ipAddress, new object[] { 1 });
            }
        }

        /// <summary>
        /// Reboot the remote machine
        /// </summary>
        /// <param name="userName">the user name for the host account, must have rights to perform power management tasks</param>
        /// <param name="password">the password for the host account</param>
        /// <param name="ipAddress">the machine to connect to</param>
        
        public void RebootComputer(string userName, string password, string ipAddress)
        {
            RemoteShutdownHelper(userName, password, ipAddress, new object[] { 2 });
        }

        public void RebootComputer(string userName, string password, string ipAddress, bool force)
        {
            if (force == true)
            {
                RemoteShutdownHelper(userName, password, ipAddress, new object[] { 6 });
            }
            else
            {
                RemoteShutdownHelper(userName, password, ipAddress, new object[] { 2 });
            }
        }

        /// <summary>
        /// Switch off the remote machine
        /// </summary>
        /// <param name="userName">the user name for the host account, must have rights to perform power management tasks</param>
        /// <param name="password">the password for the host account</param>
        /// <param name="ipAddress">the machine to connect to</param>
       

        public void PowerOffComputer(string userName, string password, string ipAddress)
        {
            RemoteShutdownHelper(userName, password, ipAddress, new object[] { 8 });
        }

        public void PowerOffComputer(string userName, string password, string ipAddress, bool force)
        {
            if (force == true)
            {
                RemoteShutdownHelper(userName, password, ipAddress, new object[] { 12 });
            }
            else
            {
                RemoteShutdownHelper(userName, password, ipAddress, new object[] { 8 });
            }
        }

        public string GetIPAdress()
        {
            IPHostEntry IPHost = Dns.GetHostEntry(Environment.MachineName);
            IPAddress[] addr = IPHost.AddressList;
            // Takes the first entry of the resolved address list, whichever address family it
            // belongs to; an empty list throws IndexOutOfRangeException.
            return addr[0].ToString();
        }

        private void RemoteShutdownHelper(string userName, string password, string ipAddress, object[] inParams)
        {
            //Using a new thread so that main app is not hung
            RemoteShutdownHelperDelegate tempDelegate = new RemoteShutdownHelperDelegate(RemoteShutdownHelperSync);
            // No callback is given and EndInvoke is never called, so the caller gets no result and
            // is not told when the call fails on the worker thread.
            tempDelegate.BeginInvoke(userName, password, ipAddress, inParams, null, null);
        }

        private void RemoteShutdownHelperSync(string userName, string password, string ipAddress, object[] inParams)
        {
            bool remote = true;
            string WMIPath = string.Empty;
            ManagementScope scope = null;

            IPAddress[] myIPs = Dns.GetHostEntry(Environment.MachineName).AddressList;

            // The match is a case-insensitive string comparison against this machine's resolved
            // addresses, so a host name or loopback address missing from that list is treated as
            // remote.
            if (Array.Exists(myIPs, myIP => string.Compare(myIP.ToString(), ipAddress, true) == 0))
                remote = false;

            ConnectionOptions options = new ConnectionOptions();
            options.Username = userName;
            options.Password = password;
            // Shutdown needs the shutdown privilege enabled on the connection, not just held by
            // the account.
            options.EnablePrivileges = true;

            if (remote)
            {
                WMIPath = string.Format("\\\\{0}\\root\\cimv2", ipAddress);
                scope = new ManagementScope(WMIPath, options);
            }
            else
            {
                WMIPath = @"\\localhost\root\cimv2";
                // The local scope is built without the options, so the user name and password go
                // unused; WMI refuses explicit credentials on a local connection.
                scope = new ManagementScope(WMIPath);
            }

            ObjectQuery objQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, objQuery))
            using (ManagementObjectCollection result = searcher.Get())
            {
                foreach (ManagementObject obj in result)
                {
                    obj.Scope.Options.EnablePrivileges = true;
                    // inParams carries the single flag argument of Win32Shutdown, and every
                    // returned operating system instance receives it.
                    obj.InvokeMethod("Win32Shutdown", inParams);
                }
            }
        }

    }
}
