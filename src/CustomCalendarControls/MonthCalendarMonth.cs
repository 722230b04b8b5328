using System;
using System.Drawing;

namespace CustomCalendarControls
{
    /// <summary>
    /// One month of a MonthCalendar: its days and weeks, built by FinshNew, and the rectangles of
    /// its title, day names, week numbers and days, laid out when its Location is set.
    /// </summary>
    public abstract class MonthCalendarMonth
    {
        private Point location;

        protected DateTime firstVisibleDateField;

        protected DateTime lastVisibleDateField;

        protected MonthCalendarMonth(object monthCal, DateTime date)
        {
            MonthCalendar = (MonthCalendar)monthCal;
            Date = new MonthCalendarDate(MonthCalendar.CultureCalendar, date).FirstOfMonth.Date;
            firstVisibleDateField = DateTime.MinValue;
            FinshNew(monthCal, date);
            Location = Point.Empty;
        }

        public MonthCalendar MonthCalendar { get; }

        public MonthCalendarDay[] Days { get; protected set; }

        protected internal MonthCalendarWeek[] Weeks { get; set; }

        /// <summary>
        /// The first day of the month shown.
        /// </summary>
        public DateTime Date { get; }

        public DateTime FirstVisibleDate
        {
            get { return firstVisibleDateField; }
        }

        public DateTime LastVisibleDate
        {
            get { return lastVisibleDateField; }
        }

        public int Index { get; set; }

        public Rectangle TitleBounds { get; private set; }

        public Rectangle TitleMonthBounds { get; set; }

        public Rectangle TitleYearBounds { get; set; }

        public Rectangle HebTitleMonthBounds { get; set; }

        public Rectangle HebTitleYearBounds { get; set; }

        public Rectangle DayNamesBounds { get; private set; }

        protected Rectangle WeekBounds { get; private set; }

        protected Rectangle MonthBounds { get; private set; }

        /// <summary>
        /// The arrow back sits on the first month shown and the arrow forward on the last.
        /// </summary>
        public bool DrawLeftButton
        {
            get { return Index == 0; }
        }

        public bool DrawRightButton
        {
            get { return Index == MonthCalendar.MonthCount - 1; }
        }

        /// <summary>
        /// Setting the location lays the month out from the calendar's sizes: title, day names,
        /// then the week column beside six (or fewer) rows of seven days, mirrored with UseRTL.
        /// </summary>
        public Point Location
        {
            get { return location; }
            set
            {
                location = value;
                MonthCalendar cal = MonthCalendar;
                bool rtl = cal.UseRTL;
                int rows = Days == null ? 0 : (Days.Length + 6) / 7;
                int daysX = location.X + (rtl ? 0 : cal.weekNumberWidth);
                int top = location.Y + cal.headerHeight + cal.dayNameHeight;
                TitleBounds = new Rectangle(location.X, location.Y, cal.monthWidth, cal.headerHeight);
                DayNamesBounds = new Rectangle(daysX, location.Y + cal.headerHeight, cal.dayWidth * 7, cal.dayNameHeight);
                MonthBounds = new Rectangle(daysX, top, cal.dayWidth * 7, cal.dayHeight * rows);
                WeekBounds = new Rectangle(rtl ? daysX + cal.dayWidth * 7 : location.X, top, cal.weekNumberWidth, cal.dayHeight * rows);
                for (int i = 0; Days != null && i < Days.Length; i++)
                {
                    int column = rtl ? 6 - i % 7 : i % 7;
                    Days[i].Bounds = new Rectangle(daysX + column * cal.dayWidth, top + i / 7 * cal.dayHeight, cal.dayWidth, cal.dayHeight);
                }
                for (int i = 0; Weeks != null && i < Weeks.Length; i++)
                    Weeks[i].Bounds = new Rectangle(WeekBounds.X, top + i * cal.dayHeight, cal.weekNumberWidth, cal.dayHeight);
            }
        }

        /// <summary>
        /// Fills Days and Weeks, and the first and last visible dates.
        /// </summary>
        public abstract void FinshNew(object monthCal, DateTime date);

        /// <summary>
        /// What part of this month lies under a point.
        /// </summary>
        public abstract MonthCalendarHitTest HitTest(Point loc);
    }

    /// <summary>
    /// One day cell of a month.
    /// </summary>
    public class MonthCalendarDay
    {
        protected MonthCalendarDay(MonthCalendarMonth month, DateTime date)
        {
            Month = month;
            Date = date.Date;
        }

        public MonthCalendarMonth Month { get; }

        public DateTime Date { get; }

        public Rectangle Bounds { get; internal set; }

        /// <summary>
        /// Whether the pointer is over the day; the calendar sets it as the pointer moves.
        /// </summary>
        public bool MouseOver { get; internal set; }

        /// <summary>
        /// A day inside the calendar's date range is shown; one outside it is left blank.
        /// </summary>
        public bool Visible
        {
            get { return Date >= Month.MonthCalendar.MinDate && Date <= Month.MonthCalendar.MaxDate; }
        }

        /// <summary>
        /// A day of the month before or after, filling the first or last row.
        /// </summary>
        public bool TrailingDate
        {
            get
            {
                System.Globalization.Calendar calendar = Month.MonthCalendar.CultureCalendar;
                return calendar.GetMonth(Date) != calendar.GetMonth(Month.Date) || calendar.GetYear(Date) != calendar.GetYear(Month.Date);
            }
        }

        public bool Selected
        {
            get { return Month.MonthCalendar.IsSelected(Date); }
        }
    }

    /// <summary>
    /// One row of a month, with its week number.
    /// </summary>
    public class MonthCalendarWeek
    {
        public MonthCalendarWeek(MonthCalendarMonth month, int weekOfYear, DateTime start, DateTime end)
        {
            Month = month;
            WeekNumber = weekOfYear;
            Start = start;
            End = end;
        }

        public MonthCalendarMonth Month { get; }

        public int WeekNumber { get; }

        public DateTime Start { get; }

        public DateTime End { get; }

        public Rectangle Bounds { get; internal set; }

        /// <summary>
        /// Shown while the calendar shows week numbers.
        /// </summary>
        public bool Visible
        {
            get { return Month.MonthCalendar.weekNumberWidth > 0; }
        }
    }

    /// <summary>
    /// What lies under a point of the calendar: its kind, its date and its rectangle.
    /// </summary>
    public class MonthCalendarHitTest
    {
        public static readonly MonthCalendarHitTest Empty = new MonthCalendarHitTest(DateTime.MinValue, MonthCalendarHitType.None, Rectangle.Empty);

        public MonthCalendarHitTest(DateTime date, MonthCalendarHitType type, Rectangle bounds) : this(date, type, bounds, Rectangle.Empty)
        {
        }

        public MonthCalendarHitTest(DateTime date, MonthCalendarHitType type, Rectangle bounds, Rectangle titleBounds)
        {
            Date = date;
            Type = type;
            Bounds = bounds;
            TitleBounds = titleBounds;
        }

        public DateTime Date { get; }

        public MonthCalendarHitType Type { get; }

        public Rectangle Bounds { get; }

        public Rectangle TitleBounds { get; }
    }
}
