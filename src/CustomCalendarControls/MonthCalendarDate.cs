using System;
using System.Globalization;

namespace CustomCalendarControls
{
    /// <summary>
    /// A date read through one calendar: its year, month and day are the ones that calendar
    /// gives, and stepping by days or months follows that calendar's rules.
    /// </summary>
    public class MonthCalendarDate
    {
        private readonly Calendar calendar;

        public MonthCalendarDate(Calendar calendar, DateTime date)
        {
            this.calendar = calendar ?? new GregorianCalendar();
            Date = Clamp(date.Date);
        }

        public DateTime Date { get; }

        public int Year
        {
            get { return calendar.GetYear(Date); }
        }

        public int Month
        {
            get { return calendar.GetMonth(Date); }
        }

        public int Day
        {
            get { return calendar.GetDayOfMonth(Date); }
        }

        public DayOfWeek DayOfWeek
        {
            get { return Date.DayOfWeek; }
        }

        public MonthCalendarDate FirstOfMonth
        {
            get { return AddDays(1 - Day); }
        }

        public MonthCalendarDate AddDays(int days)
        {
            // Stops at the calendar's first or last supported date instead of stepping past it.
            double limit = (days < 0 ? calendar.MinSupportedDateTime.Date - Date : calendar.MaxSupportedDateTime.Date - Date).TotalDays;
            return new MonthCalendarDate(calendar, Date.AddDays(days < 0 ? Math.Max(days, limit) : Math.Min(days, limit)));
        }

        /// <summary>
        /// Steps whole months in this calendar; a day past the end of the new month becomes its
        /// last day, and a step past the calendar's range stops at its first or last date.
        /// </summary>
        public MonthCalendarDate AddMonths(int months)
        {
            try
            {
                return new MonthCalendarDate(calendar, calendar.AddMonths(Date, months));
            }
            catch (ArgumentException)
            {
                return new MonthCalendarDate(calendar, months < 0 ? calendar.MinSupportedDateTime : calendar.MaxSupportedDateTime);
            }
        }

        /// <summary>
        /// The first date of the week holding this date, the week starting on the provider's first
        /// day of the week.
        /// </summary>
        public MonthCalendarDate GetFirstDayInWeek(ICustomFormatProvider provider)
        {
            int back = ((int)DayOfWeek - (int)provider.FirstDayOfWeek + 7) % 7;
            return AddDays(-back);
        }

        public MonthCalendarDate GetEndDateOfWeek(ICustomFormatProvider provider)
        {
            return GetFirstDayInWeek(provider).AddDays(6);
        }

        private DateTime Clamp(DateTime date)
        {
            if (date < calendar.MinSupportedDateTime.Date)
                return calendar.MinSupportedDateTime.Date;
            if (date > calendar.MaxSupportedDateTime.Date)
                return calendar.MaxSupportedDateTime.Date;
            return date;
        }
    }
}
