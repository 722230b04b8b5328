/*
 * Builds a year's holiday list from fixed dates and from weekday rules computed by
 * GetNthDayOfNthWeek, then moves weekend dates to an adjacent weekday. GetHoliday answers a single
 * date by rebuilding that list.
 */
using System;
using System.Collections.Generic;

public class USHolidays
{
	public class Holiday
	{
		public string HolidayName { get; set; }

		/// <summary>
		/// This is settable because GetHolidayList moves weekend dates after building the list.
		/// </summary>
		public DateTime HolidayDate { get; set; }

		public Holiday(string HolidayName, DateTime HolidayDate)
		{
			this.HolidayName = HolidayName;
			this.HolidayDate = HolidayDate;
		}
	}

	public static string GetHoliday(DateTime dt)
	{
		// The whole list for dt.Year is rebuilt on every call. A match needs identical ticks, so a
		// dt carrying a time of day finds nothing and returns the empty string.
		foreach (Holiday item in GetHolidayList(dt.Year))
		{
			if ((DateTime.Compare(item.HolidayDate, dt) == 0))
				return item.HolidayName;
		}
		return "";
	}

	public static List<Holiday> GetHolidayList(int Year)
	{
		const int MONDAY = 1;
		const int THURSDAY = 4;

		List<Holiday> l = new List<Holiday>();

		l.Add(new Holiday("New Year's", new DateTime(Year, 1, 1)));
		l.Add(new Holiday("Martin Luther", GetNthDayOfNthWeek(new DateTime(Year, 1, 1), MONDAY, 3))); // Third Monday of January
		l.Add(new Holiday("Washington's Birthday", GetNthDayOfNthWeek(new DateTime(Year, 2, 1), MONDAY, 3))); // Third Monday of February
		l.Add(new Holiday("Memorial Day", GetNthDayOfNthWeek(new DateTime(Year, 5, 1), MONDAY, 5))); // Last Monday of May
		l.Add(new Holiday("Juneteenth", new DateTime(Year, 6, 19))); // June 19
		l.Add(new Holiday("Independence Day", new DateTime(Year, 7, 4)));
		l.Add(new Holiday("Labor Day", GetNthDayOfNthWeek(new DateTime(Year, 9, 1), MONDAY, 1))); // First Monday of September
		l.Add(new Holiday("Columbus Day", GetNthDayOfNthWeek(new DateTime(Year, 10, 1), MONDAY, 2))); // Second Monday of October
		l.Add(new Holiday("Veterans Day", new DateTime(Year, 11, 11)));
		l.Add(new Holiday("Thanksgiving", GetNthDayOfNthWeek(new DateTime(Year, 11, 1), THURSDAY, 4)));
		l.Add(new Holiday("Kratsmach", new DateTime(Year, 12, 25)));

		// Saturday dates move back to Friday and Sunday dates forward to Monday; after the first
		// shift the date is a Friday, so the second check cannot move it again.
		foreach (Holiday h in l)
		{
			// If the holiday is on a Saturday, the holiday runs on the Fri before
			if ((h.HolidayDate.DayOfWeek == DayOfWeek.Saturday))
				h.HolidayDate = h.HolidayDate.AddDays(-1);

			// If the holiday falls on Sunday, the holiday runs on the Mon
			if ((h.HolidayDate.DayOfWeek == DayOfWeek.Sunday))
				h.HolidayDate = h.HolidayDate.AddDays(1);
		}

		return l;
	}

	/// <summary>
	/// Get the given DayOfWeek in the given week of the month. If that week falls past
	/// the end of the month, the last such day of the month is used instead.
	/// </summary>
	private static DateTime GetNthDayOfNthWeek(DateTime dt, int DayofWeek, int WhichWeek)
	{
		// Returns the really hardcore beginning DateTime of the month we want to find
		// the day we need in.
		DateTime BeginningOfMonth = new DateTime(dt.Year, dt.Month, 1);

		// Get the first occurrence of the given day of week in the month.
		DateTime BeginningOfWeek = BeginningOfMonth.AddDays(6 - (Convert.ToInt32((BeginningOfMonth.AddDays(0 - (DayofWeek + 1))).DayOfWeek)));

		// We now know the Nth day of the Nth week
		BeginningOfWeek = BeginningOfWeek.AddDays((WhichWeek - 1) * 7);
		// The first match lies 0 to 6 days after the 1st. For September 2024, the 1st is a Sunday
		// and two days earlier is a Friday (5), so 6 - 5 = 1 gives Monday the 2nd. A fifth week
		// that overshoots the month, such as Monday 3 June for May 2024, steps back 7 days to 27
		// May, the last Monday.
		if (!(DateTime.Compare(BeginningOfWeek, BeginningOfMonth.AddMonths(1)) < 0))
			BeginningOfWeek = BeginningOfWeek.AddDays(-7);

		return BeginningOfWeek;
	}
}
