using System;

[Flags]
public enum ServiceControlAccessRights 
{
  Connect = 0x0001, /* Required to connect to the service control manager. */
  CreateService = 0x0002, /* Required to call the CreateService function to create a service object and add it to the database. */
  EnumerateService = 0x0004, /* Required to call the EnumServicesStatusEx function to list the services that are in the database. */
  Lock = 0x0008, /* Required to call the LockServiceDatabase function to acquire a lock on the database. */
  QueryLockStatus = 0x0010, /* Required to call the QueryServiceLockStatus function to retrieve the lock status information for the database. */
  ModifyBootConfig = 0x0020, /* Required to call the NotifyBootConfigStatus function. */
  /// <summary>
  /// AllAccess is 0x3F from the six rights plus StandardRightsRequired (0xF0000), giving
  /// 0xF003F.
  /// </summary>
  AllAccess = ServiceControlAccessRights.Connect |
              ServiceControlAccessRights.CreateService |
              ServiceControlAccessRights.EnumerateService |
              ServiceControlAccessRights.Lock |
              ServiceControlAccessRights.QueryLockStatus |
              ServiceControlAccessRights.ModifyBootConfig |
              ServiceControlAccessRights.StandardRightsRequired,
  StandardRightsRequired = 0xF0000
}

/// <summary>
/// Each value is a distinct bit, so types combine by OR, e.g. OwnProcess | InteractiveProcess =
/// 0x110.
/// </summary>
[Flags]
public enum ServiceControlType 
{
  KernelDriver = 0x00000001,
  FileSystemDriver = 0x00000002,
  OwnProcess = 0x00000010,
  ShareProcess = 0x00000020,
  InteractiveProcess = 0x00000100
}
