/*
 * Three plain enums whose members take implicit values counting up from zero in declaration order.
 */
namespace Core
{
	public enum ShutDownType
	{
		ShutDown,
		PowerOff,	
		LogOff,
		Restart,
		Hibernate,
		Suspend,
		Remote,
		SwitchUser
	}

	public enum ASaveType
	{
		WhiteList,
		BlackList,
		All
	}

	public enum ScheduleType
	{
		Daily,
		Weekly,
		Specific,
		PerformanceCounter
	}

}
