using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CustomCalendarControls
{
    /// <summary>
    /// A date drawn in its category's colours. The default value, with no date, is empty.
    /// </summary>
    public struct BoldedDate
    {
        public BoldedDate(DateTime value, BoldedDateCategory category)
        {
            Value = value;
            Category = category;
        }

        public DateTime Value { get; }

        public BoldedDateCategory Category { get; }

        public bool IsEmpty
        {
            get { return Value == DateTime.MinValue; }
        }
    }

    /// <summary>
    /// The back and fore colours of a group of bolded dates.
    /// </summary>
    public class BoldedDateCategory
    {
        public Color BackColorStart { get; set; } = Color.Empty;

        public Color BackColorEnd { get; set; } = Color.Empty;

        public Color ForeColor { get; set; } = Color.Empty;

        public LinearGradientMode GradientMode { get; set; } = LinearGradientMode.Vertical;
    }
}
