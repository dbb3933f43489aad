/*
 * Checks Core's static schedule, performance counter, settings store and log against the real
 * clock, the machine's processor counter and files under the test folder. The schedule test
 * switches Init's schedule type to show which stored time GetShutDownTime and TimeToShutDown
 * consult. The settings test writes, alters and reads back data to prove the round trip, including
 * reading from another script location.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using Core;
using Xunit;

namespace SOLRADEX.Tests
{
	/// <summary>Core's schedule times, performance counter, settings and log.</summary>
	public class CoreTests : ProgramTest
	{
		[Fact]
		public void ScheduleTimesAreDueOnlyAtTheirMinuteAndDaysRunFromMonday()
		{
			// Core numbers days from Monday: DayOfWeek counts Sunday as 0, so adding 6 modulo 7
			// maps Wednesday (3) to 2 and Sunday (0) to 6.
			Assert.Equal(((int)DateTime.Now.DayOfWeek + 6) % 7, datetime.GetDay());
			string due = DueNow();
			// One minute past due, so a time set to later no longer matches the current minute and
			// TimeToShutDown must answer false.
			string later = DateTime.Parse(due).AddMinutes(1).ToShortTimeString();
			datetime.SetShutDownDateTime(due);
			Assert.Equal(due, datetime.GetShutDownTime());
			Assert.True(datetime.TimeToShutDown());
			datetime.SetShutDownDateTime(later);
			Assert.False(datetime.TimeToShutDown());

			Init.SetScheduleType(ScheduleType.Weekly);
			datetime.SetWeeklyTimes(datetime.GetDay(), later);
			// Tomorrow's slot holds the due time, yet the result stays false, showing only today's
			// slot from GetDay is checked.
			datetime.SetWeeklyTimes((datetime.GetDay() + 1) % 7, due);
			Assert.Equal(later, datetime.GetShutDownTime());
			Assert.False(datetime.TimeToShutDown());
			datetime.SetWeeklyTimes(datetime.GetDay(), due);
			Assert.True(datetime.TimeToShutDown());

			Init.SetScheduleType(ScheduleType.Specific);
			// The right time on tomorrow's date must not fire; the date has to match as well.
			datetime.SetShutDownDateTimeSpecific(DateTime.Now.AddDays(1).ToShortDateString(), due);
			Assert.Equal(DateTime.Now.AddDays(1).ToShortDateString(), datetime.GetShutDownDate());
			Assert.False(datetime.TimeToShutDown());
			datetime.SetShutDownDateTimeSpecific(datetime.GetDate(), due);
			Assert.True(datetime.TimeToShutDown());
		}

		[Fact]
		public void CounterIsDueOnlyWhileItsConditionHoldsForTheDuration()
		{
			// An unknown counter category makes StartCounter report failure instead of throwing.
			Counters.SetCounter("No such object", "_Total", "% Processor Time", 1000, 1);
			Assert.False(Counters.StartCounter());
			Counters.SetCounter("Processor", "_Total", "% Processor Time", 1000, 1);
			Counters.SetDropsBelow(false);
			Assert.True(Counters.StartCounter());
			// Each 3.5 second sleep spans several 1000 ms samples, so the condition can hold for
			// the whole duration before TimeToShutDown is read.
			Thread.Sleep(3500);
			Assert.False(Counters.TimeToShutDown());
			Counters.SetDropsBelow(true);
			Thread.Sleep(3500);
			Assert.True(Counters.TimeToShutDown());
			Assert.InRange(float.Parse(Counters.GetUsage()), 0, 100);
			Counters.StopCounter();
			// Once stopped, the counter no longer reports itself due.
			Assert.False(Counters.TimeToShutDown());
		}

		[Fact]
		public void SettingsStartFromTheDefaultsAndComeBackThroughTheRegistry()
		{
			Assert.Equal(ScheduleType.Daily, Init.GetScheduleType());
			Assert.Equal("This PC will automatically shut down...", Storage.WarningMsg);
			// The countdown length is kept as a DateTime whose time of day is the length, ten
			// seconds by default.
			Assert.Equal("00:00:10", Storage.WarningTimer.ToLongTimeString());
			Assert.Equal(3, Counters.GetThreshold());
			Storage.Password = "secret";
			Init.SetScheduleType(ScheduleType.Specific);
			Init.SetTestMode(true);
			Init.WriteData();
			// The password must not appear as plain text in the written script file.
			Assert.NotEqual("secret", File.ReadAllText(Script));
			Storage.Password = "";
			Init.SetScheduleType(ScheduleType.Daily);
			Init.SetTestMode(false);
			Init.ReadData();
			Assert.Equal("secret", Storage.Password);
			Assert.Equal(ScheduleType.Specific, Init.GetScheduleType());
			Assert.False(Init.GetTestMode());
			// A null password survives the round trip as null, not as an empty string.
			Storage.Password = null;
			Init.WriteData();
			Init.ReadData();
			Assert.Null(Storage.Password);

			string other = Path.Combine(Dir, "other.solradex");
			File.Copy(Script, other, true);
			File.Delete(Script);
			Init.SetScheduleType(ScheduleType.Weekly);
			Init.SetScriptLocation(other);
			// OpenFile records the new location, so ReadData still finds the other file and its
			// Specific schedule after the location is cleared in memory and the default script is
			// gone.
			Init.OpenFile();
			Init.SetScriptLocation("");
			Init.ReadData();
			Assert.Equal(other, Init.GetScriptLocation());
			Assert.Equal(ScheduleType.Specific, Init.GetScheduleType());

			Storage.WhiteList.Add(new Version(1, 0));
			Init.WriteData();
			// An element type the store does not expect makes ReadData throw
			// SerializationException.
			Assert.Throws<SerializationException>(() => Init.ReadData());
		}

		[Fact]
		public void LogAppendsDatedLinesOnlyWhenKept()
		{
			log.WriteLogEntry("not kept");
			// With keeping off, no log file is created at all.
			Assert.False(File.Exists(Log));
			log.SetKeepLog(true);
			log.WriteLogEntry("first");
			log.WriteLogEntry("second");
			string[] lines = File.ReadAllLines(Log);
			Assert.Equal(2, lines.Length);
			// Each line starts with the current date and a space and ends with its message.
			Assert.StartsWith(datetime.GetDate() + " ", lines[0]);
			Assert.EndsWith(" second", lines[1]);
		}
	}
}
