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
        /// Writes a number for display: in Hebrew letters when hebrewLetters is on, else in
        /// digits, taken from nativeDigits (ten strings, 0 to 9) when it is given, padded to two
        /// digits when padToTwoDigits is on.
        /// </summary>
        public static string GetNumberString(int number, string[] nativeDigits, bool padToTwoDigits, bool hebrewLetters)
        {
            if (hebrewLetters)
                return new HebrewDateFormatter().GetNumtoHebrewLetter(number, 0, false, false);
            string digits = number.ToString(padToTwoDigits ? "00" : "0", CultureInfo.InvariantCulture);
            if (nativeDigits == null)
                return digits;
            var result = new System.Text.StringBuilder();
            foreach (char c in digits)
                result.Append(char.IsDigit(c) ? nativeDigits[c - '0'] : c.ToString());
            return result.ToString();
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
