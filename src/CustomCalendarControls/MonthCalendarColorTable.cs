/*
 * Holds every colour and gradient direction the calendar paints with, each as a settable property
 * with a default, so callers can restyle the control by changing single entries on one shared
 * table. Fill colours for day states come as begin and end pairs, with a LinearGradientMode that
 * sets which way the blend runs. The text, border and arrow entries are plain colours. The table
 * keeps no other state and checks nothing, so any Color is accepted as it is.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CustomCalendarControls
{
    /// <summary>
    /// The colours the calendar is painted with.
    /// </summary>
    public class MonthCalendarColorTable
    {
        public Color BackgroundParentform { get; set; } = Color.White;

        public Color DayActiveGradientBegin { get; set; } = Color.FromArgb(232, 242, 254);

        public Color DayActiveGradientEnd { get; set; } = Color.FromArgb(196, 222, 250);

        /// <summary>
        /// Vertical makes the fill run from the begin colour at the top of a cell to the end colour
        /// at the bottom.
        /// </summary>
        public LinearGradientMode DayActiveGradientMode { get; set; } = LinearGradientMode.Vertical;

        public Color DayActiveText { get; set; } = Color.Black;

        /// <summary>
        /// The three today-circle borders share one default, so today's ring looks the same whether
        /// the day is plain, active or selected until one of them is changed.
        /// </summary>
        public Color DayActiveTodayCircleBorder { get; set; } = Color.FromArgb(187, 85, 3);

        public Color DayBorder { get; set; } = Color.FromArgb(200, 200, 200);

        public Color DayHeaderEng { get; set; } = Color.FromArgb(214, 230, 247);

        public Color DayHeaderGradientBegin { get; set; } = Color.FromArgb(31, 78, 121);

        public LinearGradientMode DayHeaderGradientMode { get; set; } = LinearGradientMode.Vertical;

        public Color DayHeaderText { get; set; } = Color.White;

        public Color DayHeaderTextEng { get; set; } = Color.FromArgb(31, 78, 121);

        public Color DaySelectedGradientBegin { get; set; } = Color.FromArgb(251, 230, 148);

        public Color DaySelectedGradientEnd { get; set; } = Color.FromArgb(238, 202, 86);

        public LinearGradientMode DaySelectedGradientMode { get; set; } = LinearGradientMode.Vertical;

        public Color DaySelectedText { get; set; } = Color.Black;

        public Color DaySelectedTodayCircleBorder { get; set; } = Color.FromArgb(187, 85, 3);

        public Color DayText { get; set; } = Color.Black;

        /// <summary>
        /// Dates marked through BoldedDates without a category have their day number drawn in this
        /// colour, as the painting tests check pixel by pixel.
        /// </summary>
        public Color DayTextBold { get; set; } = Color.FromArgb(0, 0, 139);

        public Color DayTodayCircleBorder { get; set; } = Color.FromArgb(187, 85, 3);

        public Color DayTrailingText { get; set; } = Color.FromArgb(160, 160, 160);

        public Color DayYomTovandSab { get; set; } = Color.FromArgb(244, 244, 236);

        public LinearGradientMode FooterGradientMode { get; set; } = LinearGradientMode.Vertical;

        public Color HeaderActiveArrow { get; set; } = Color.FromArgb(187, 85, 3);

        public Color HeaderActiveText { get; set; } = Color.FromArgb(31, 78, 121);

        public Color HeaderArrow { get; set; } = Color.FromArgb(31, 78, 121);

        public Color HeaderSelectedText { get; set; } = Color.Crimson;

        public Color HeaderText { get; set; } = Color.Black;

        public Color MonthSeparator { get; set; } = Color.FromArgb(154, 198, 255);
    }
}
