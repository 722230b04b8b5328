using System.Globalization;

namespace CustomCalendarControls
{
    /// <summary>
    /// What the calendar needs from a culture: where the week starts and the month names.
    /// </summary>
    public interface ICustomFormatProvider
    {
        System.DayOfWeek FirstDayOfWeek { get; }

        string GetMonthName(int year, int month);

        string GetAbbreviatedMonthName(int year, int month);
    }

    /// <summary>
    /// Month names and the first day of the week of one culture, read through the given
    /// calendar, or through the culture's own calendar when none is given or the culture cannot
    /// use it.
    /// </summary>
    public class MonthCalendarFormatProvider : ICustomFormatProvider
    {
        private readonly DateTimeFormatInfo dateTimeFormat;

        public MonthCalendarFormatProvider(CultureInfo culture, Calendar calendar, bool rightToLeft)
        {
            dateTimeFormat = (DateTimeFormatInfo)culture.DateTimeFormat.Clone();
            if (calendar != null)
            {
                foreach (Calendar optional in culture.OptionalCalendars)
                {
                    if (optional.GetType() == calendar.GetType())
                    {
                        dateTimeFormat.Calendar = calendar;
                        break;
                    }
                }
            }
            RightToLeft = rightToLeft;
        }

        /// <summary>
        /// The calendar control this provider formats for.
        /// </summary>
        public MonthCalendar MonthCalendar { get; set; }

        /// <summary>
        /// Whether the culture is written right to left.
        /// </summary>
        public bool RightToLeft { get; }

        public System.DayOfWeek FirstDayOfWeek
        {
            get { return dateTimeFormat.FirstDayOfWeek; }
        }

        public string GetMonthName(int year, int month)
        {
            return dateTimeFormat.GetMonthName(month);
        }

        public string GetAbbreviatedMonthName(int year, int month)
        {
            return dateTimeFormat.GetAbbreviatedMonthName(month);
        }
    }
}
