/*
 * Supplies the current date and time as strings and decides whether the scheduled shutdown minute
 * has come. The static dt holds the moment of the last clock read, refreshed by GetCurrentDateTime
 * and therefore by GetDate, GetTime, GetDay and TimeToShutDown. ShutDownDT is a private copy of
 * the stored shutdown time that DataRead refreshes from Storage, so code that changes
 * Storage.ShutDownDT by another route must call DataRead before the daily check sees the new time.
 */
using System;





namespace Core
{
	public class datetime
	{
		private static DateTime dt;
		private static DateTime ShutDownDT;

		public datetime()
		{
			
		}

		public static void GetCurrentDateTime()
		{
			dt=DateTime.Now;
		}

		public static string GetDate()
		{
			GetCurrentDateTime();
			return dt.ToShortDateString();
		}
		public static string GetTime()
		{
			GetCurrentDateTime();
			return dt.ToLongTimeString();
		}

		public static void SetShutDownDateTime(string time)
		{
			string ShutDownDate;

			ShutDownDate=(DateTime.Now).ToShortDateString() + " " + time;

			// Today's date is joined to the time text and parsed in the current culture; text that
			// does not parse throws FormatException and leaves the stored value unchanged.
			Storage.ShutDownDT= DateTime.Parse(ShutDownDate);
			DataRead();
		}
		public static void SetShutDownDateTimeSpecific(string date,string time)
		{
			string tmp=date +" "+ time;
			Storage.SpecificDateTime=DateTime.Parse(tmp);
			
		}
		public static string GetShutDownDate()
		{
			if(Init.GetScheduleType()==ScheduleType.Specific)
			{
				return Storage.SpecificDateTime.ToShortDateString();
			}
			if(Init.GetScheduleType()==ScheduleType.Weekly)
			{
				// dt is the time of the last clock read, so this returns that day's date rather
				// than one taken from the weekly table.
				return dt.ToShortDateString();
			}
			else
			{
				return ShutDownDT.ToShortDateString();
			}
		}
		public static string GetShutDownTime()
		{
			if(Init.GetScheduleType()==ScheduleType.Daily)
			{
				return Storage.ShutDownDT.ToShortTimeString();
			}
			if(Init.GetScheduleType()==ScheduleType.Weekly)
			{
				return GetWeeklyShutDownTime(GetDay());
			}
			if(Init.GetScheduleType()==ScheduleType.Specific)
			{
				return Storage.SpecificDateTime.ToShortTimeString();
			}
			else
			{
				return Storage.ShutDownDT.ToShortTimeString();
			}
		}

		//RETURNS TRUE IF TIME IS OUT
		public static bool TimeToShutDown()
		{
			string current_date,shutdown_date,current_time,shutdown_time;

			GetCurrentDateTime();
			
			//If daily then convert
			if(Init.GetScheduleType()==ScheduleType.Daily)
			{
				//convert shut down date to today and create
				//a datetime and assign to ShutDownDT
				string a1=dt.ToShortDateString();
				// Only the clock time of the daily setting counts: a stored 22:30 from any earlier
				// day is moved onto today as 22:30.
				string b1=ShutDownDT.ToShortTimeString();

				string c1=a1+" "+b1;

				ShutDownDT=DateTime.Parse(c1);
				
			}
			if(Init.GetScheduleType()==ScheduleType.Weekly)
			{
				//convert shut down date to today and create
				//a datetime and assign to ShutDownDT
				string a1=dt.ToShortDateString();
				string b1=GetWeeklyShutDownTime(GetDay());

				string c1=a1+" "+b1;
				
				ShutDownDT=DateTime.Parse(c1);
			}
			if(Init.GetScheduleType()==ScheduleType.Specific)
			{
				//GET CURRENT DATE
				//GET SPECIFIC DATE
				//GET CURRENT TIME
				//GET SPECIFIC TIME
				//COMPARE
				//IF MATCH RETURN TRUE
				current_date=dt.ToShortDateString();
				shutdown_date=Storage.SpecificDateTime.ToShortDateString();
				current_time=dt.ToShortTimeString();
				shutdown_time=Storage.SpecificDateTime.ToShortTimeString();
				if(current_date.CompareTo(shutdown_date)==0 && 
					current_time.CompareTo(shutdown_time)==0)
				{
					return true;
				}
				return false;
			}
			//GET CURRENT DATE
			//GET SHUTDOWN DATE
			//GET CURRENT TIME
			//GET SHUTDOWN TIME
			//COMPARE
			//IF MATCH RETURN TRUE
			current_date=dt.ToShortDateString();
			shutdown_date=ShutDownDT.ToShortDateString();
			current_time=dt.ToShortTimeString();
			shutdown_time=ShutDownDT.ToShortTimeString();
			// Comparing short strings matches to the minute: with a shutdown at 22:30, checks at
			// 22:30:00 and 22:30:59 both return true and one at 22:31:00 returns false, so callers
			// must check at least once a minute.
			if(current_date.CompareTo(shutdown_date)==0 && 
				current_time.CompareTo(shutdown_time)==0)
			{
				return true;
			}
			

			return false;
		}
		public static void DataRead()
		{
			ShutDownDT=Storage.ShutDownDT;
		}

		public static void SetWeeklyTimes(int day,string time)
		{
			string ShutDownDate;

			ShutDownDate=(DateTime.Now).ToShortDateString() + " " + time;

			// day follows the GetDay numbering, 0 for Monday through 6 for Sunday.
			Storage.WeeklyTimes[day]= DateTime.Parse(ShutDownDate);
		}
		public static string GetWeeklyShutDownTime(int day)
		{
			return Storage.WeeklyTimes[day].ToShortTimeString();
		}

		// 6=SUNDAY, 0=MONDAY, 1=TUESDAY,...
		public static int GetDay()
		{
			int i;

			GetCurrentDateTime();
			switch(dt.DayOfWeek)
			{
				case DayOfWeek.Sunday:
					i=6;
					break;
				case DayOfWeek.Monday:
					i=0;
					break;
				case DayOfWeek.Tuesday:
					i=1;
					break;
				case DayOfWeek.Wednesday:
					i=2;
					break;
				case DayOfWeek.Thursday:
					i=3;
					break;
				case DayOfWeek.Friday:
					i=4;
					break;
				// Only Saturday reaches the default, which gives 5.
				default:
					i=5;
					break;
			}
			return i;
		}
	}//END OF CLASS
}//END OF NAMESPACE
