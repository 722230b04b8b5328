/*
 * Enumerations shared by the calendar controls, naming header hover and selection states, hit-test
 * regions, selection modes, combinable weekdays and arrow button states. They carry no logic of
 * their own, so any stored or cast value depends on the explicit header numbers and the weekday
 * flag bits.
 */
using System.Runtime.CompilerServices;

namespace CustomCalendarControls
{
	/// <summary>
	/// The state of the calendar header.
	/// </summary>
	public enum MonthCalendarHeaderState
	{
		Default = 0, // Calendar,MonthCalendarHeaderStateDefault,States that the header is in the default state.
		Active = 1, // Calendar,MonthCalendarHeaderStateActive,States that something has hovered over the calendar header.
		MonthNameActive = 2, // Calendar,MonthCalendarHeaderStateMonthNameActive,States that the month name has hovered.
		MonthNameSelected = 3, // Calendar,MonthCalendarHeaderStateMonthNameSelected,States that the month name has been selected.
		YearActive = 4, // Calendar,MonthCalendarHeaderStateYearActive,States that the year portion of the header has hovered.
		YearSelected = 5, // Calendar,MonthCalendarHeaderStateYearSelected,States that the year portion of the header has been selected.
		ArrowActive = 6, // Calendar,MonthCalendarHeaderStateArrowActive,States that the arrows have been hovered.
		/// <summary>
		/// The four Heb states continue the numbering at 7 through 10 after ArrowActive, so they
		/// never share a value with the earlier states.
		/// </summary>
		HebMonthNameActive = 7,
		HebMonthNameSelected = 8,
		HebYearActive = 9,
		HebYearSelected = 10,
	}

	/// <summary>
	/// Describes the area of the calendar at the specified point.
	/// </summary>
	public enum MonthCalendarHitType
	{
		Day, //Calendar,MonthCalendarHitTypeDay,States that the point is over a date region.
		Week, //Calendar,MonthCalendarHitTypeWeek,States that the point is over a week region.
		DayName, //Calendar,MonthCalendarHitTypeDayName,States that the point is over a day name region.
		MonthName, //Calendar,MonthCalendarHitTypeMonthName,States that the point is over a month name region where clicking it would cause it to come to focus.
		MonthYear,  //Calendar,MonthCalendarHitTypeMonthYear,States that the point is over a month/year region where clicking it would cause it to come to focus.
		Header, //Calendar,MonthCalendarHitTypeHeader,States that the point is over the header region.
		Arrow, //Calendar,MonthCalendarHitTypeArrow,States that the point is over a region in which a Next or Previous arrow exists.
		Footer, //Calendar,MonthCalendarHitTypeFooter,States that the point is over the footer region.
		/// <summary>
		/// These members have no explicit values, so None is 8 and the Heb members are 9 and 10;
		/// inserting a member above them shifts every later number.
		/// </summary>
		None,
		HebMonthName,
		HebMonthYear,
	}

	/// <summary>
	/// Day is declared first and is therefore 0, the value an unset field of this type holds.
	/// </summary>
	public enum MonthCalendarSelectionMode
	{
		Day,
		WorkWeek,
		FullWeek,
		Month,
		Manual
	}

	/// <summary>
	/// The days of the week, as flags so that several can be combined.
	/// </summary>
	[System.Flags]
	public enum CalendarDayOfWeek
	{
		/// <summary>
		/// Each day is its own bit with Monday lowest, so these numbers do not match
		/// System.DayOfWeek, where Sunday is 0. Saturday | Sunday gives 96, and HasFlag(None) is
		/// always true.
		/// </summary>
		None = 0,
		Monday = 1,
		Tuesday = 2,
		Wednesday = 4,
		Thursday = 8,
		Friday = 16,
		Saturday = 32,
		Sunday = 64
	}

	/// <summary>
	/// The state of a navigation arrow: normal, or under the pointer.
	/// </summary>
	public enum MonthCalendarButtonState
	{
		Normal,
		Active
	}
}
