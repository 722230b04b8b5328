using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
namespace CustomCalendarControls
{
	/// <summary>
	/// One month of the calendar view, building its own day and week cells and answering hit tests
	/// over its title, week numbers, day names and days.
	/// </summary>
	public class EngHebMonthCalendarMonth : MonthCalendarMonth
	{
		private EngHebCalendar _MonthCalendar;
		public EngHebMonthCalendarMonth(object monthCal, DateTime date) : base(RuntimeHelpers.GetObjectValue(monthCal), date)
		{
		}
		/// <summary>
		/// Walks from the start of the week holding the first of the month, collecting day cells
		/// and a week entry at each row start, and records the first visible date and the last
		/// visible non-trailing date.
		/// </summary>
		public override void FinshNew(object monthCal, DateTime date)
		{
			MonthCalendarDate date2 = new MonthCalendarDate((Calendar)NewLateBinding.LateGet(monthCal, null, "CultureCalendar", new object[0], null, null, null), date).FirstOfMonth.GetFirstDayInWeek((ICustomFormatProvider)NewLateBinding.LateGet(monthCal, null, "FormatProvider", new object[0], null, null, null));
			List<EngHebMonthCalendarDay> list = new List<EngHebMonthCalendarDay>();
			List<MonthCalendarWeek> list2 = new List<MonthCalendarWeek>();
			int daysInWeek;
			checked
			{
				// Counts days from the grid's start until the calendar's FirstDayOfWeek is
				// reached, giving the offset that shifts the loop bounds and row starts.
				for (daysInWeek = 0; date2.AddDays(daysInWeek).DayOfWeek != this.MonthCalendar.FormatProvider.FirstDayOfWeek; daysInWeek++)
				{
				}
			}
			unchecked
			{
				// Row starts fall where (num2 - num) is a multiple of 7; with an offset of 3, num
				// is 5, so rows start at num2 = 3, 12, 19 and so on.
				int num = ((daysInWeek != 0) ? (8 - daysInWeek) : 0);
				int num2 = daysInWeek;
				// A full grid is 42 cells, six rows of seven.
				int num3 = 42;
				int num4 = 0;
				if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(monthCal, null, "useRemoveEmptyRows", new object[0], null, null, null), true, false))
				{
					checked
					{
						// Five rows by default when empty rows are removed; a long month that
						// starts late in the week needs the sixth.
						num3 = 35;
					}
					if (!(string.CompareOrdinal(NewLateBinding.LateGet(monthCal, null, "cultureCalendarField", new object[0], null, null, null).GetType().Name, "HebrewCalendar") != 0))
					{
						JewishCalendar jewishCalendar = new JewishCalendar();
						// Stays 0 for any other calendar type, so neither six-row rule below
						// applies.
						num4 = jewishCalendar.GetJewishDaysInMonth(date);
					}
					else if (!(string.CompareOrdinal(NewLateBinding.LateGet(monthCal, null, "cultureCalendarField", new object[0], null, null, null).GetType().Name, "GregorianCalendar") != 0))
					{
						GregorianCalendar gregorianCalendar = new GregorianCalendar();
						num4 = gregorianCalendar.GetDaysInMonth(date.Year, date.Month);
					}
					// A 30-day month starting on Saturday spills into a sixth row.
					if (num4 == 30 & date.DayOfWeek == DayOfWeek.Saturday)
					{
						num3 = 42;
					}
					// A 31-day month starting on Friday or Saturday (DayOfWeek 5 or 6) spills into
					// a sixth row.
					if ((num4 == 31) & ((int)date.DayOfWeek >= 5))
					{
						num3 = 42;
					}
					// The row count given to the control must match the cell count used below, 6
					// for 42 and 5 for 35.
					NewLateBinding.LateSet(monthCal, null, "DaysRows", new object[1] { checked((num3 == 42) ? 6 : 5) }, null, null);
				}
				while (num2 < num3 + daysInWeek)
				{
					EngHebMonthCalendarDay engHebMonthCalendarDay = new EngHebMonthCalendarDay(this, date2.Date);
					list.Add(engHebMonthCalendarDay);
					if (engHebMonthCalendarDay.Visible)
					{
						// MinValue marks the first visible date as still unset, so only the
						// earliest visible day is kept.
						if (DateTime.Compare(firstVisibleDateField, DateTime.MinValue) == 0)
						{
							firstVisibleDateField = date2.Date;
						}
						if (!engHebMonthCalendarDay.TrailingDate)
						{
							lastVisibleDateField = date2.Date;
						}
					}
					if (num2 == daysInWeek || (num2 - num) % 7 == 0)
					{
						DateTime date3 = date2.GetEndDateOfWeek((ICustomFormatProvider)NewLateBinding.LateGet(monthCal, null, "FormatProvider", new object[0], null, null, null)).Date;
						int weekOfYear = DateMethods.GetWeekOfYear((CultureInfo)NewLateBinding.LateGet(monthCal, null, "Culture", new object[0], null, null, null), (Calendar)NewLateBinding.LateGet(monthCal, null, "CultureCalendar", new object[0], null, null, null), date3);
						list2.Add(new MonthCalendarWeek(this, weekOfYear, date2.Date, date3));
					}
					// Stops at the calendar's last supported date, since stepping past it would
					// throw; the grid is then left short.
					if (Operators.ConditionalCompareObjectEqual(date2.Date, NewLateBinding.LateGet(NewLateBinding.LateGet(NewLateBinding.LateGet(monthCal, null, "CultureCalendar", new object[0], null, null, null), null, "MaxSupportedDateTime", new object[0], null, null, null), null, "Date", new object[0], null, null, null), false))
					{
						break;
					}
					num2++;
					date2 = date2.AddDays(1);
				}
				Days = list.ToArray();
				Weeks = list2.ToArray();
			}
		}
		public override MonthCalendarHitTest HitTest(Point loc)
		{
			if (TitleBounds.Contains(loc))
			{
				// When the month and the first visible date fall in different eras, the title
				// reports the first visible date so its era is the one shown.
				DateTime value = ((!object.Equals(this.MonthCalendar.CultureCalendar.GetEra(Date), this.MonthCalendar.CultureCalendar.GetEra(firstVisibleDateField))) ? firstVisibleDateField : Date);
				if (TitleMonthBounds.Contains(loc))
				{
					return new MonthCalendarHitTest(value, MonthCalendarHitType.MonthName, TitleMonthBounds, TitleBounds);
				}
				if (TitleYearBounds.Contains(loc))
				{
					return new MonthCalendarHitTest(value, MonthCalendarHitType.MonthYear, TitleYearBounds, TitleBounds);
				}
				if (HebTitleMonthBounds.Contains(loc))
				{
					return new MonthCalendarHitTest(value, MonthCalendarHitType.HebMonthName, HebTitleMonthBounds, TitleBounds);
				}
				if (HebTitleYearBounds.Contains(loc))
				{
					return new MonthCalendarHitTest(value, MonthCalendarHitType.HebMonthYear, HebTitleYearBounds, TitleBounds);
				}
				// A click in the title outside every named part counts as the header as a whole.
				return new MonthCalendarHitTest(Date, MonthCalendarHitType.Header, TitleBounds);
			}
			if (WeekBounds.Contains(loc))
			{
				MonthCalendarWeek[] weeks = Weeks;
				foreach (MonthCalendarWeek monthCalendarWeek in weeks)
				{
					if (monthCalendarWeek.Visible && monthCalendarWeek.Bounds.Contains(loc))
					{
						return new MonthCalendarHitTest(monthCalendarWeek.Start, MonthCalendarHitType.Week, monthCalendarWeek.Bounds);
					}
				}
			}
			else if (MonthBounds.Contains(loc))
			{
				MonthCalendarDay[] days = Days;
				checked
				{
					foreach (EngHebMonthCalendarDay monthCalendarDay in days)
					{
						if (monthCalendarDay.Bounds.Contains(loc) && monthCalendarDay.Visible)
						{
							return new MonthCalendarHitTest(monthCalendarDay.Date, MonthCalendarHitType.Day, monthCalendarDay.Bounds);
						}
					}
				}
			}
			else if (DayNamesBounds.Contains(loc))
			{
				// The day names row is split into seven columns of one day's width, and column i
				// is matched to Days[i], the first row of the grid.
				int width = MonthCalendar.DaySize.Width;
				Rectangle bounds = DayNamesBounds;
				bounds.Width = width;
				int num = 0;
				do
				{
					if (bounds.Contains(loc))
					{
						return new MonthCalendarHitTest(Days[num].Date, MonthCalendarHitType.DayName, bounds);
					}
					checked
					{
						bounds.X += width;
						num++;
					}
				}
				while (num <= 6);
			}
			return MonthCalendarHitTest.Empty;
		}
	}
}
