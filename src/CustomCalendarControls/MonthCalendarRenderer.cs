using System.Drawing;
using System.Drawing.Drawing2D;

namespace CustomCalendarControls
{
    /// <summary>
    /// Painting helpers shared by the calendar renderers.
    /// </summary>
    public abstract class MonthCalendarAbstractRenderer
    {
        /// <summary>
        /// Fills a rectangle with a gradient from start to end; a rectangle with no area is left
        /// alone.
        /// </summary>
        protected static void FillBackground(Graphics g, Rectangle rect, Color start, Color end, LinearGradientMode mode = LinearGradientMode.Vertical)
        {
            if (g == null || rect.Width <= 0 || rect.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, start, end, mode))
            {
                g.FillRectangle(brush, rect);
            }
        }

        /// <summary>
        /// The colour itself while the control is enabled, else its gray.
        /// </summary>
        protected static Color GetGrayColor(bool enabled, Color color)
        {
            if (enabled || color.IsEmpty)
                return color;
            int gray = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);
            return Color.FromArgb(color.A, gray, gray, gray);
        }
    }

    /// <summary>
    /// Paints a MonthCalendar: the control's OnPaint calls each Draw method for every month,
    /// day and the footer; a derived renderer says how each part looks.
    /// </summary>
    public abstract class MonthCalendarRenderer : MonthCalendarAbstractRenderer
    {
        private readonly MonthCalendar calendar;

        protected MonthCalendarRenderer(MonthCalendar calendar)
        {
            this.calendar = calendar;
        }

        /// <summary>
        /// The colour table of the calendar, read each time so a new table is used at once.
        /// </summary>
        protected MonthCalendarColorTable ColorTable
        {
            get { return calendar.ColorTable; }
        }

        /// <summary>
        /// Whether there is something to paint on and a rectangle with area to paint.
        /// </summary>
        protected static bool CheckParams(Graphics g, Rectangle rect)
        {
            return g != null && rect.Width > 0 && rect.Height > 0;
        }

        protected void FillBackgroundInternal(Graphics g, Rectangle rect, Color start, Color end, LinearGradientMode mode)
        {
            FillBackground(g, rect, start, end, mode);
        }

        /// <summary>
        /// A StringFormat that places text as the content alignment says.
        /// </summary>
        protected static StringFormat GetStringAlignment(ContentAlignment align)
        {
            StringFormat format = new StringFormat();
            string name = align.ToString();
            format.Alignment = name.EndsWith("Left") ? StringAlignment.Near : name.EndsWith("Right") ? StringAlignment.Far : StringAlignment.Center;
            format.LineAlignment = name.StartsWith("Top") ? StringAlignment.Near : name.StartsWith("Bottom") ? StringAlignment.Far : StringAlignment.Center;
            return format;
        }

        public abstract void DrawMonthHeader(Graphics g, MonthCalendarMonth calMonth, MonthCalendarHeaderState state);

        public abstract void DrawDayHeaderBackground(Graphics g, MonthCalendarMonth month);

        public abstract void DrawDayHeader(Graphics g, Rectangle rect);

        public abstract void DrawDay(Graphics g, MonthCalendarDay day);

        public abstract void DrawFooterBackground(Graphics g, Rectangle footerBounds, bool active);

        public abstract void DrawFooter(Graphics g, Rectangle rect, bool active);

        public abstract void DrawMonthborder(Graphics g, Rectangle ClientRectangle, Rectangle footerBounds, MonthCalendarMonth calMonth);
    }
}
