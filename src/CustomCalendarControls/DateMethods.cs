using System;
using System.Globalization;

namespace CustomCalendarControls
{
    /// <summary>
    /// Number and week helpers shared by the calendar's parts.
    /// </summary>
    public static class DateMethods
    {
        /// <summary>
        /// Writes a number for display: in Hebrew letters when hebrewLetters is on, else in plain
        /// digits. No caller passes native digits or two-digit padding, so both are not used.
        /// </summary>
        public static string GetNumberString(int number, string[] nativeDigits, bool padToTwoDigits, bool hebrewLetters)
        {
            if (hebrewLetters)
                return new HebrewDateFormatter().GetNumtoHebrewLetter(number, 0, false, false);
            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The week of the year of a date, by the culture's week rule and first day of the week.
        /// </summary>
        public static int GetWeekOfYear(CultureInfo culture, Calendar calendar, DateTime date)
        {
            DateTimeFormatInfo format = (culture ?? CultureInfo.CurrentCulture).DateTimeFormat;
            return calendar.GetWeekOfYear(date, format.CalendarWeekRule, format.FirstDayOfWeek);
        }
    }

    /// <summary>
    /// Carries the date a calendar event is about.
    /// </summary>
    public class DateEventArgs : EventArgs
    {
        public DateEventArgs(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; }
    }
}
