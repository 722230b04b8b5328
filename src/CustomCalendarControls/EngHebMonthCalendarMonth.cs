/*
 * Lays out one month of a dual English/Hebrew calendar as a grid of day cells and week rows, and
 * maps a mouse point back to the date and area under it. FinshNew reads the owning control only
 * through late-bound member names. It fills Days and Weeks and records the first and last visible
 * dates. HitTest then uses those arrays, the first visible date and the layout bounds. Days must
 * be filled before HitTest runs, because the day-name branch indexes Days by column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;
namespace CustomCalendarControls
{
	public class EngHebMonthCalendarMonth : MonthCalendarMonth
	{
		private EngHebCalendar _MonthCalendar;
		public EngHebMonthCalendarMonth(object monthCal, DateTime date) : base(monthCal, date)
		{
		}
		/// <summary>
		/// Walks 42 consecutive dates from the grid's start, or 35 when the control removes empty
		/// rows and the month fits. It makes a day cell for each date and a week entry at each row
		/// start.
		/// </summary>
		public override void FinshNew(object monthCal, DateTime date)
		{
			MonthCalendarDate gridDate = new MonthCalendarDate((Calendar)NewLateBinding.LateGet(monthCal, null, "CultureCalendar", new object[0], null, null, null), date).FirstOfMonth.GetFirstDayInWeek((ICustomFormatProvider)NewLateBinding.LateGet(monthCal, null, "FormatProvider", new object[0], null, null, null));
			List<EngHebMonthCalendarDay> days = new List<EngHebMonthCalendarDay>();
			List<MonthCalendarWeek> weeks = new List<MonthCalendarWeek>();
			int weekStartOffset;
			checked
			{
				// Counts how many days past gridDate the configured first day of the week falls.
				// The count is 0 when gridDate already is that weekday.
				for (weekStartOffset = 0; gridDate.AddDays(weekStartOffset).DayOfWeek != this.MonthCalendar.FormatProvider.FirstDayOfWeek; weekStartOffset++)
				{
				}
			}
			unchecked
			{
				// Row starts fall where (cell - rowPhase) is a multiple of 7; with an offset of 3,
				// rowPhase is 5, so rows start at cell = 3, 12, 19 and so on.
				int rowPhase = ((weekStartOffset != 0) ? (8 - weekStartOffset) : 0);
				// cell starts at the offset, and the loop ends at cellCount + weekStartOffset, so
				// the loop still makes exactly cellCount days.
				int cell = weekStartOffset;
				int cellCount = 42;
				int daysInMonth = 0;
				// When the control's useRemoveEmptyRows flag is true, the grid drops to five rows
				// unless the month needs a sixth.
				if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(monthCal, null, "useRemoveEmptyRows", new object[0], null, null, null), true, false))
				{
					checked
					{
						cellCount = 35;
					}
					// Takes the month length from Hebrew or Gregorian rules, chosen by the
					// calendar's type name. Any other calendar leaves daysInMonth at 0, so neither
					// widening test matches and the grid keeps five rows.
					if (!(string.CompareOrdinal(NewLateBinding.LateGet(monthCal, null, "cultureCalendarField", new object[0], null, null, null).GetType().Name, "HebrewCalendar") != 0))
					{
						JewishCalendar jewishCalendar = new JewishCalendar();
						daysInMonth = jewishCalendar.GetJewishDaysInMonth(date);
					}
					else if (!(string.CompareOrdinal(NewLateBinding.LateGet(monthCal, null, "cultureCalendarField", new object[0], null, null, null).GetType().Name, "GregorianCalendar") != 0))
					{
						GregorianCalendar gregorianCalendar = new GregorianCalendar();
						daysInMonth = gregorianCalendar.GetDaysInMonth(date.Year, date.Month);
					}
					// Both widening tests use the weekday of date itself. For example, a 30-day
					// month with date on a Saturday goes back to 42 cells.
					if (daysInMonth == 30 & date.DayOfWeek == DayOfWeek.Saturday)
					{
						cellCount = 42;
					}
					// A 31-day month starting on Friday or Saturday spills into a sixth row.
					if ((daysInMonth == 31) & (date.DayOfWeek >= DayOfWeek.Friday))
					{
						cellCount = 42;
					}
					// Tells the control how many rows to draw: 6 for 42 cells, otherwise 5.
					NewLateBinding.LateSet(monthCal, null, "DaysRows", new object[1] { checked((cellCount == 42) ? 6 : 5) }, null, null);
				}
				while (cell < cellCount + weekStartOffset)
				{
					EngHebMonthCalendarDay engHebMonthCalendarDay = new EngHebMonthCalendarDay(this, gridDate.Date);
					days.Add(engHebMonthCalendarDay);
					// firstVisibleDateField is set only while it still holds DateTime.MinValue, so
					// it keeps the first visible cell. lastVisibleDateField is overwritten by each
					// visible non-trailing cell, so it ends on the last one.
					if (engHebMonthCalendarDay.Visible)
					{
						if (DateTime.Compare(firstVisibleDateField, DateTime.MinValue) == 0)
						{
							firstVisibleDateField = gridDate.Date;
						}
						if (!engHebMonthCalendarDay.TrailingDate)
						{
							lastVisibleDateField = gridDate.Date;
						}
					}
					// Adds a week entry at the first cell and at each later row start. The week
					// runs from this cell's date to the end of its week and is numbered with the
					// control's culture and calendar.
					if (cell == weekStartOffset || (cell - rowPhase) % 7 == 0)
					{
						DateTime weekEnd = gridDate.GetEndDateOfWeek((ICustomFormatProvider)NewLateBinding.LateGet(monthCal, null, "FormatProvider", new object[0], null, null, null)).Date;
						int weekOfYear = DateMethods.GetWeekOfYear((CultureInfo)NewLateBinding.LateGet(monthCal, null, "Culture", new object[0], null, null, null), (Calendar)NewLateBinding.LateGet(monthCal, null, "CultureCalendar", new object[0], null, null, null), weekEnd);
						weeks.Add(new MonthCalendarWeek(this, weekOfYear, gridDate.Date, weekEnd));
					}
					// Stops once the cell for the calendar's MaxSupportedDateTime date has been
					// added, before gridDate moves past it. Days may then hold fewer than
					// cellCount entries.
					if (Operators.ConditionalCompareObjectEqual(gridDate.Date, NewLateBinding.LateGet(NewLateBinding.LateGet(NewLateBinding.LateGet(monthCal, null, "CultureCalendar", new object[0], null, null, null), null, "MaxSupportedDateTime", new object[0], null, null, null), null, "Date", new object[0], null, null, null), false))
					{
						break;
					}
					cell++;
					gridDate = gridDate.AddDays(1);
				}
				Days = days.ToArray();
				Weeks = weeks.ToArray();
			}
		}
		/// <summary>
		/// Checks regions in this order: title, week numbers, day cells, day names. It returns the
		/// first hit, or MonthCalendarHitTest.Empty when none matches. A point inside WeekBounds
		/// that hits no visible week returns Empty without testing the other regions.
		/// </summary>
		public override MonthCalendarHitTest HitTest(Point loc)
		{
			if (TitleBounds.Contains(loc))
			{
				// When the first visible date lies in a different era from Date, title hits report
				// firstVisibleDateField instead of Date.
				DateTime titleDate = ((!object.Equals(this.MonthCalendar.CultureCalendar.GetEra(Date), this.MonthCalendar.CultureCalendar.GetEra(firstVisibleDateField))) ? firstVisibleDateField : Date);
				if (TitleMonthBounds.Contains(loc))
				{
					return new MonthCalendarHitTest(titleDate, MonthCalendarHitType.MonthName, TitleMonthBounds, TitleBounds);
				}
				if (TitleYearBounds.Contains(loc))
				{
					return new MonthCalendarHitTest(titleDate, MonthCalendarHitType.MonthYear, TitleYearBounds, TitleBounds);
				}
				if (HebTitleMonthBounds.Contains(loc))
				{
					return new MonthCalendarHitTest(titleDate, MonthCalendarHitType.HebMonthName, HebTitleMonthBounds, TitleBounds);
				}
				if (HebTitleYearBounds.Contains(loc))
				{
					return new MonthCalendarHitTest(titleDate, MonthCalendarHitType.HebMonthYear, HebTitleYearBounds, TitleBounds);
				}
				// A point in the title that falls outside all four named parts is a plain header
				// hit carrying Date.
				return new MonthCalendarHitTest(Date, MonthCalendarHitType.Header, TitleBounds);
			}
			if (WeekBounds.Contains(loc))
			{
				MonthCalendarWeek[] weeks = Weeks;
				foreach (MonthCalendarWeek monthCalendarWeek in weeks)
				{
					// Hidden weeks are skipped, so the first visible week whose bounds hold the
					// point wins.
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
					// Each entry is cast to EngHebMonthCalendarDay, the type FinshNew fills Days
					// with. Cells that are not visible never match.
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
				// Moves a rectangle one day cell wide across the seven day-name columns, 0 to 6. A
				// hit in column n reports the date of Days[n], the first-row cell under that name.
				int width = MonthCalendar.DaySize.Width;
				Rectangle bounds = DayNamesBounds;
				bounds.Width = width;
				int column = 0;
				do
				{
					if (bounds.Contains(loc))
					{
						return new MonthCalendarHitTest(Days[column].Date, MonthCalendarHitType.DayName, bounds);
					}
					checked
					{
						bounds.X += width;
						column++;
					}
				}
				while (column <= 6);
			}
			return MonthCalendarHitTest.Empty;
		}
	}
}
