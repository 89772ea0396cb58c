using System;
using CobaltLibrary;
using CobaltLibrary.Types;
using Xunit;

namespace CobaltLibrary.Tests
{
	public class ScheduleTests
	{
		private static DateTime Next(BackupInterval Interval, DateTime From, params DayOfWeek[] Days)
		{
			Backup b = new Backup();
			b.Initialize();
			b.StartDate = new DateTime(2020, 1, 31, 14, 30, 0);
			b.Interval = Interval;
			b.WeekMonday = Array.IndexOf(Days, DayOfWeek.Monday) >= 0;
			b.WeekThursday = Array.IndexOf(Days, DayOfWeek.Thursday) >= 0;
			return b.DetermineNextSchedule(From);
		}

		[Fact]
		public void NextScheduleFollowsTheInterval()
		{
			// 10 March 2021 is a Wednesday.
			Assert.Equal(new DateTime(2021, 3, 11, 14, 30, 0), Next(BackupInterval.Weekly, new DateTime(2021, 3, 10, 10, 0, 0), DayOfWeek.Monday, DayOfWeek.Thursday));
			Assert.Equal(new DateTime(2021, 3, 15, 14, 30, 0), Next(BackupInterval.Weekly, new DateTime(2021, 3, 11, 15, 0, 0), DayOfWeek.Monday, DayOfWeek.Thursday));
			Assert.Equal(new DateTime(2021, 3, 10, 14, 30, 0), Next(BackupInterval.EveryDay, new DateTime(2021, 3, 10, 10, 0, 0)));
			Assert.Equal(new DateTime(2021, 3, 11, 14, 30, 0), Next(BackupInterval.EveryDay, new DateTime(2021, 3, 10, 14, 30, 0)));
			Assert.Equal(new DateTime(2021, 3, 10, 10, 30, 0), Next(BackupInterval.EveryHour, new DateTime(2021, 3, 10, 10, 10, 0)));
			Assert.Equal(new DateTime(2021, 3, 10, 11, 30, 0), Next(BackupInterval.EveryHour, new DateTime(2021, 3, 10, 10, 45, 0)));
			// Monthly on the 31st lands on the last day of shorter months.
			Assert.Equal(new DateTime(2021, 2, 28, 14, 30, 0), Next(BackupInterval.Monthly, new DateTime(2021, 2, 10, 10, 0, 0)));
			Assert.Equal(new DateTime(2021, 3, 31, 14, 30, 0), Next(BackupInterval.Monthly, new DateTime(2021, 3, 5, 10, 0, 0)));
			// Once its slot on its day has passed, the next one is next month.
			Assert.Equal(new DateTime(2021, 4, 30, 14, 30, 0), Next(BackupInterval.Monthly, new DateTime(2021, 3, 31, 15, 0, 0)));
		}

		[Fact]
		public void FutureStartDateIsTheFirstRun()
		{
			// A Wednesday at 8:00, at least two days ahead.
			DateTime Start = DateTime.Today.AddDays(2 + ((int)DayOfWeek.Wednesday - (int)DateTime.Today.AddDays(2).DayOfWeek + 7) % 7).AddHours(8);
			foreach (BackupInterval Interval in Enum.GetValues(typeof(BackupInterval)))
			{
				Backup b = new Backup();
				b.Initialize();
				b.StartDate = Start;
				b.Interval = Interval;
				b.WeekWednesday = true;
				Assert.Equal(Start, b.DetermineNextSchedule());
				// With only Monday ticked, a weekly backup starts on the Monday after.
				b.WeekWednesday = false;
				b.WeekMonday = true;
				if (Interval == BackupInterval.Weekly)
					Assert.Equal(Start.AddDays(5), b.DetermineNextSchedule());
			}
		}
	}
}
