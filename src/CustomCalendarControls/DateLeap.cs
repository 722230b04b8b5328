/*
 * A borderless, fixed-size popup form that moves ParentCalendar to a chosen date, either through
 * two date pickers or by picking an entry from the holiday, parsha or US holiday combo boxes.
 * UpdateLists fills the combos from ParentCalendar and preselects the first entry on or after the
 * selected date, with ChangedProgrammatically set so the selection handlers stay quiet. A user
 * pick then sets ParentCalendar.SelectionStart and scrolls the calendar to it. SetDatePickerssize
 * stacks the controls and pins the form size, Paint draws the rounded bars and underlines, and a
 * 10 ms timer tracks which field the cursor is over. ParentCalendar, EngDatePicker and
 * HebDatePicker must be assigned before the form is shown, because Load, Paint and the timer tick
 * read them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CustomCalendarControls
{
    public partial class DateLeap : Form
    {
        #region " Class Constructor / Destructor "

        /// <summary>
        /// Event handlers are attached before InitializeComponent, and the three lists start empty,
        /// so an UpdateLists call that does not reload a year loops over empty lists instead of
        /// null.
        /// </summary>
        public DateLeap() : base()
        {
            this.Load += DateLeap_Load;
            this.Closing += DateLeap_Closing;
            this.Paint += DateLeap_Paint;
            // These are the Win32 values of the non-client hit-test message and of its "client
            // area" and "caption" results, used by WndProc.
            WM_NCHITTEST = 132;
            HTCLIENT = 1;
            HTCAPTION = 2;
            TitleBarColor = Color.Green;
            // Default Color
            ChangedProgrammatically = false;
            HolidayList = new List<HebrewDateFormatter.HolidayandParsha>();
            ParshaList = new List<HebrewDateFormatter.HolidayandParsha>();
            USHolidayList = new List<USHolidays.Holiday>();
            InitializeComponent();
        }
        #endregion " Class Constructor / Destructor "

        #region " Constants and Variables "

        private int WM_NCHITTEST;
        private int HTCLIENT;
        private int HTCAPTION;

        #region " Control Properties"

        /// <summary>
        /// Used for the top and bottom bars, the button backgrounds and the underline of the
        /// hovered field; Paint reads it on every repaint, but the buttons only pick it up in Load
        /// and on mouse leave.
        /// </summary>
        public Color TitleBarColor = Color.Green;

        public EngHebDatePicker EngDatePicker;
        public EngHebDatePicker HebDatePicker;
        /// <summary>
        /// These flags are set by Timer_MouseLeave_Tick and read by Paint to choose each field's
        /// underline pen.
        /// </summary>
        private bool EngDatePickerActive = false;
        private bool HebDatePickerActive = false;
        private bool cbYomTovListActive = false;
        private bool cbParshaListActive = false;
        private bool cbUSHolidaysActive = false;

        public EngHebCalendar ParentCalendar;

        /// <summary>
        /// Set by UpdateLists while it assigns DataSource and SelectedItem, which raise
        /// SelectedIndexChanged; the handlers return early so those changes are not written back
        /// into ParentCalendar.
        /// </summary>
        public bool ChangedProgrammatically = false;

        /// <summary>
        /// Kept as fields so that UpdateLists can re-select within the current year's lists when it
        /// is not asked to reload them.
        /// </summary>
        private List<HebrewDateFormatter.HolidayandParsha> HolidayList;
        private List<HebrewDateFormatter.HolidayandParsha> ParshaList;
        private List<USHolidays.Holiday> USHolidayList;

        #endregion
        #endregion

        #region " Windows Form Designer generated code "

    /// <summary>
    /// After default processing, a hit test that lands on the form's own client area is reported as
    /// caption, so dragging on empty form space moves the borderless window. Child controls are
    /// separate windows and still receive their own clicks.
    /// </summary>
    protected override void WndProc(ref System.Windows.Forms.Message message)
    {
      base.WndProc(ref message);

      if (message.Msg == WM_NCHITTEST && message.Result.ToInt32() == HTCLIENT)
      {
        message.Result = (System.IntPtr)HTCAPTION;
      }
    }
        #endregion " Windows Form Designer generated code "


        #region " Control Routines"

        private void DateLeap_Load(object sender, EventArgs e)
        {
            // Double buffering with all painting done in WM_PAINT keeps the form from flickering
            // under the timer's repaint every 10 ms.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            SetDatePickerssize();
            ControlBox = false;
            this.Text = "";
            ButtonClose.BackColor = TitleBarColor;
            ButtonToday.BackColor = TitleBarColor;
            ButtonToday.ForeColor = ParentCalendar.ColorTable.DayHeaderText;
            ButtonToday.Font = ParentCalendar.FooterFont;
            ButtonToday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            System.Drawing.Size ButtonSize = TextRenderer.MeasureText(ButtonToday.Text, ButtonToday.Font);
            // The width is the measured text plus 10 px of padding, and the height is 30 to match
            // the bottom bar that Paint draws.
            ButtonToday.Size = new Size(ButtonSize.Width + 10, 30);
        }

        /// <summary>
        /// Measures sample strings in the picker fonts to size the form, then stacks the pickers
        /// and combos at 50 px steps from Y=50 with a 20 px margin on each side. This gives Eng 50,
        /// Heb 100, holidays 150, parsha 200 and US holidays 250. Without both pickers it returns
        /// without doing anything.
        /// </summary>
        public void SetDatePickerssize()
        {
            if (EngDatePicker == null || HebDatePicker == null)
                return;
            SizeF EngSize;
            SizeF HebSize;
            SizeF YomTovSize;
            SizeF USHolidaySize;
            using (var g = this.CreateGraphics())
            {
                EngSize = g.MeasureString("12/30/2888", EngDatePicker.Font);
                HebSize = g.MeasureString("כה אדר ב תשפד", HebDatePicker.Font);
                YomTovSize = g.MeasureString(ParentCalendar.UseHebrewNamesYomTovParsha ? "שבעה עשר בתמוז" : "Seventeenth of Tammuz", ParentCalendar.UseHebrewNamesYomTovParsha ? HebDatePicker.Font : EngDatePicker.Font);
                // When US holidays are off, an empty string is measured so this entry does not
                // widen the form.
                USHolidaySize = g.MeasureString(ParentCalendar.useUSHolidays ? "Independence Day" : "", EngDatePicker.Font);

            }
            double TotalWidth = 0;
            // Each measured width gets 40 px for the two 20 px margins, with a floor of 185. For
            // example, a widest string of 160 gives 200, while strings all under 145 give 185.
            TotalWidth = Math.Max(Math.Max(Math.Max(Math.Max(EngSize.Width + 40, HebSize.Width + 40), YomTovSize.Width + 40), USHolidaySize.Width + 40), 185.0f);
            ResetDateLeapSize(Convert.ToInt32(Math.Round(TotalWidth)), this.Height);

            EngDatePicker.Size = new Size(this.Width - 40, Convert.ToInt32(Math.Round((double)EngSize.Height)));
            HebDatePicker.Size = new Size(this.Width - 40, Convert.ToInt32(Math.Round((double)HebSize.Height)));

            int Y = 50;
            int X = 20;
            EngDatePicker.Location = new System.Drawing.Point(X, Y);
            HebDatePicker.Location = new System.Drawing.Point(X, EngDatePicker.Location.Y + 50);

            // The holiday and parsha combos use the Hebrew picker's font because their names may
            // be shown in Hebrew; the US holiday combo uses the English font.
            cbYomTovList.Font = HebDatePicker.Font;
            {
                cbYomTovList.Size = new Size(this.Width - 40, cbYomTovList.Height);
                cbYomTovList.DropDownWidth = this.Width - 40;
                X = 20;
                Y = HebDatePicker.Location.Y + 50;
                cbYomTovList.Location = new System.Drawing.Point(X, Y);
            }
            {
                cbParshaList.Font = HebDatePicker.Font;
                cbParshaList.Size = new Size(this.Width - 40, cbParshaList.Height);
                cbParshaList.DropDownWidth = this.Width - 40;
                X = 20;
                Y = cbYomTovList.Location.Y + 50;
                cbParshaList.Location = new System.Drawing.Point(X, Y);
            }
            {
                cbUSHolidays.Font = EngDatePicker.Font;
                cbUSHolidays.Size = new Size(this.Width - 40, cbUSHolidays.Height);
                cbUSHolidays.DropDownWidth = this.Width - 40;
                X = 20;
                Y = cbParshaList.Location.Y + 50;
                // With US holidays on, the form height is 250+80=330, which leaves the 30 px
                // footer below the combo. Otherwise the height is 280 and the combo is moved to
                // Y=550, outside the form, so it is not visible.
                if (ParentCalendar.useUSHolidays)
                {
                    cbUSHolidays.Location = new System.Drawing.Point(X, Y);
                    ResetDateLeapSize(this.Width, Y + 80);
                }
                else
                {
                    ResetDateLeapSize(this.Width, Y + 30);
                    cbUSHolidays.Location = new System.Drawing.Point(X, Y + 300);
                }
            }

            // Trims 2 px from each edge of the combos, which hides their native border so that
            // only the underline drawn in Paint shows. The rectangle is built from cbYomTovList's
            // size and applied to all three combos.
            Rectangle RCombo = new Rectangle(2, 2, cbYomTovList.Width - 4, cbYomTovList.Height - 4);
            cbYomTovList.Region = new Region(RCombo);
            cbParshaList.Region = new Region(RCombo);
            cbUSHolidays.Region = new Region(RCombo);
            // Repaints so the underlines follow the new control positions.
            this.Refresh();
        }

        /// <summary>
        /// Minimum and maximum are both set to the target size, so the form cannot be resized and
        /// the Size assignment is not clamped to the old limits.
        /// </summary>
        private void ResetDateLeapSize(int Width, int Height)
        {
            MaximumSize = new Size(Width, Height);
            MinimumSize = new Size(Width, Height);
            this.Size = new Size(Width, Height);
        }

        /// <summary>
        /// Closing is cancelled and the form only hidden, so the same instance, with its lists and
        /// pickers, can be shown again. ButtonClose and Escape (through CancelButton) both end up
        /// here.
        /// </summary>
        private void DateLeap_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Visible = false;
            e.Cancel = true;
        }

        /// <summary>
        /// Pixels in the TransparencyKey color are see-through. The top and bottom 30 px strips are
        /// filled with that color, then rounded bars are drawn over them, so the corners outside
        /// the rounding show through and the form looks rounded.
        /// </summary>
        private void DateLeap_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            TransparencyKey = Color.Turquoise;
            {
                using (Brush b = new SolidBrush(Color.Turquoise))
                {
                    e.Graphics.FillRectangle(b, new Rectangle(0, 0, Width, 30));
                    e.Graphics.FillRectangle(b, new Rectangle(0, this.Height - 30, Width, 30));
                }
                using (Brush b = new SolidBrush(TitleBarColor))
                {
                    var Rect = new Rectangle(0, 0, Width, 30);
                    // The radius is half the smaller side; for any width of at least 30 that is
                    // 30/2 = 15.
                    int Radius = Convert.ToInt32(Math.Round((double)Math.Min(Rect.Width, Rect.Height) / 2));
                    GraphicsExtension.FillRoundedRectangle(e.Graphics, b, new Rectangle(0, 0, Width, 30), Radius, RectangleEdgeFilter.TopLeft | RectangleEdgeFilter.TopRight);
                    GraphicsExtension.FillRoundedRectangle(e.Graphics, b, new Rectangle(0, this.Height - 30, Width, 30), Radius, RectangleEdgeFilter.BottomLeft | RectangleEdgeFilter.BottomRight);
                }
            }
            // The buttons are placed on every paint because SetDatePickerssize can change the
            // width. For example, a width of 185 and a Today button 90 wide gives round(47.5) =
            // 48, since Math.Round rounds halves to even.
            ButtonClose.Location = new Point(this.Width - (ButtonClose.Width + 12), 1);
            ButtonToday.Location = new Point(Convert.ToInt32(Math.Round((this.Width - ButtonToday.Width - 0) / 2.0)), this.Height - 30);
            {
                var titleBounds = new System.Drawing.Rectangle();
                titleBounds.X = 2;
                titleBounds.Y = 0;
                titleBounds.Height = 30;
                // The width is measured so the white title, drawn at X=2 and centered in the 30 px
                // bar, is not clipped.
                titleBounds.Width = TextRenderer.MeasureText("Jump To - עבור אל", ParentCalendar.FooterFont).Width;
                TextFormatFlags f = TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(e.Graphics, "Jump To - עבור אל", ParentCalendar.FooterFont, titleBounds, Color.White, f);
            }

            using (Pen p = new Pen(Color.Gray))
            {
                using (Pen p2 = new Pen(TitleBarColor))
                {
                    // Each field's underline runs along its bottom edge from X=20 to Width-20,
                    // matching the layout margins; it is drawn in TitleBarColor while the cursor
                    // is over the field and gray otherwise.
                    e.Graphics.DrawLine(EngDatePickerActive ? p2 : p, 20, EngDatePicker.Location.Y + EngDatePicker.Height, this.Width - 20, EngDatePicker.Location.Y + EngDatePicker.Height);
                    e.Graphics.DrawLine(HebDatePickerActive ? p2 : p, 20, HebDatePicker.Location.Y + HebDatePicker.Height, this.Width - 20, HebDatePicker.Location.Y + HebDatePicker.Height);
                    e.Graphics.DrawLine(cbYomTovListActive ? p2 : p, 20, cbYomTovList.Location.Y + cbYomTovList.Height, this.Width - 20, cbYomTovList.Location.Y + cbYomTovList.Height);
                    e.Graphics.DrawLine(cbParshaListActive ? p2 : p, 20, cbParshaList.Location.Y + cbParshaList.Height, this.Width - 20, cbParshaList.Location.Y + cbParshaList.Height);
                    e.Graphics.DrawLine(cbUSHolidaysActive ? p2 : p, 20, cbUSHolidays.Location.Y + cbUSHolidays.Height, this.Width - 20, cbUSHolidays.Location.Y + cbUSHolidays.Height);
                }
            }
        }

        private void ButtonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void ButtonClose_MouseEnter(object sender, System.EventArgs e)
        {
            ButtonClose.BackColor = Color.Red;
        }

        private void ButtonClose_MouseLeave(object sender, System.EventArgs e)
        {
            ButtonClose.BackColor = TitleBarColor;
        }

        /// <summary>
        /// The timer is enabled from construction and fires about every 10 ms. It converts the
        /// screen cursor position to form coordinates, tests it against each control's bounds, then
        /// repaints the whole form.
        /// </summary>
        private void Timer_MouseLeave_Tick(object sender, System.EventArgs e)
        {
            EngDatePickerActive = EngDatePicker.Bounds.Contains(this.PointToClient(Cursor.Position));
            HebDatePickerActive = HebDatePicker.Bounds.Contains(this.PointToClient(Cursor.Position));
            cbYomTovListActive = cbYomTovList.Bounds.Contains(this.PointToClient(Cursor.Position));
            cbParshaListActive = cbParshaList.Bounds.Contains(this.PointToClient(Cursor.Position));
            cbUSHolidaysActive = cbUSHolidays.Bounds.Contains(this.PointToClient(Cursor.Position));
            this.Refresh();
        }

        private void cbYomTovList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ChangedProgrammatically)
                return;
            // The combo's items come from HolidayList through DataSource, so SelectedItem is a
            // HolidayandParsha.
            DateTime SDate = ((HebrewDateFormatter.HolidayandParsha)cbYomTovList.SelectedItem).EngDate;
            // The date is only written when it differs, which avoids a redundant selection change
            // and scroll when the user re-picks the current date.
            if (DateTime.Compare(ParentCalendar.SelectionStart, SDate) != 0)
            {
                ParentCalendar.SelectionStart = SDate;
                ParentCalendar.EnsureSeletedDateIsVisible();
            }
        }

        private void cbParshaList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ChangedProgrammatically)
                return;
            DateTime SDate = ((HebrewDateFormatter.HolidayandParsha)cbParshaList.SelectedItem).EngDate;
            if (DateTime.Compare(ParentCalendar.SelectionStart, SDate) != 0)
            {
                ParentCalendar.SelectionStart = SDate;
                ParentCalendar.EnsureSeletedDateIsVisible();
            }
        }

        private void cbUSHolidays_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ChangedProgrammatically)
                return;
            DateTime SDate = ((USHolidays.Holiday)cbUSHolidays.SelectedItem).HolidayDate;
            if (DateTime.Compare(ParentCalendar.SelectionStart, SDate) != 0)
            {
                ParentCalendar.SelectionStart = SDate;
                ParentCalendar.EnsureSeletedDateIsVisible();
            }
        }

        /// <summary>
        /// ChangeHebYear reloads the holiday and parsha lists for the Hebrew year of the selected
        /// date, and ChangeEngYear reloads the US holidays for its Gregorian year; otherwise the
        /// current lists are kept. Each combo then selects the first entry, in list order, dated on
        /// or after the selected date; if none qualifies, the selection is left unchanged.
        /// BeginUpdate and EndUpdate hold off redrawing until all three combos are done.
        /// </summary>
        public void UpdateLists(bool ChangeHebYear, bool ChangeEngYear)
        {
            ChangedProgrammatically = true;
            cbYomTovList.BeginUpdate();
            cbParshaList.BeginUpdate();
            cbUSHolidays.BeginUpdate();
            if (ChangeHebYear)
            {
                HolidayList = ParentCalendar.HDF.GetJewishHolidayList(new HebrewCalendar().GetYear(ParentCalendar.SelectionStart.Date));
                cbYomTovList.DataSource = HolidayList;
                ParshaList = ParentCalendar.HDF.GetParshaList(new HebrewCalendar().GetYear(ParentCalendar.SelectionStart.Date), ParentCalendar.UseIsraelYomTovParsha);
                cbParshaList.DataSource = ParshaList;
            }
            // Display name and direction are applied on every call, so a change to
            // UseHebrewNamesYomTovParsha shows up even when the lists are not reloaded.
            cbYomTovList.DisplayMember = ParentCalendar.UseHebrewNamesYomTovParsha ? "HebName" : "EngName";
            cbYomTovList.RightToLeft = ParentCalendar.UseHebrewNamesYomTovParsha ? RightToLeft.Yes : RightToLeft.No;
            foreach (HebrewDateFormatter.HolidayandParsha YomTov in HolidayList)
            {
                // For example, a selected date between two holidays picks the later one, and a
                // date that falls on a holiday picks that holiday.
                if (DateTime.Compare(YomTov.EngDate, ParentCalendar.SelectionStart.Date) >= 0)
                {
                    cbYomTovList.SelectedItem = YomTov;
                    break;
                }
            }
            cbParshaList.DisplayMember = ParentCalendar.UseHebrewNamesYomTovParsha ? "HebName" : "EngName";
            cbParshaList.RightToLeft = ParentCalendar.UseHebrewNamesYomTovParsha ? RightToLeft.Yes : RightToLeft.No;
            foreach (HebrewDateFormatter.HolidayandParsha Parsha in ParshaList)
            {
                if (DateTime.Compare(Parsha.EngDate, ParentCalendar.SelectionStart.Date) >= 0)
                {
                    cbParshaList.SelectedItem = Parsha;
                    break;
                }
            }
            if (ChangeEngYear)
            {
                USHolidayList = USHolidays.GetHolidayList(ParentCalendar.SelectionStart.Date.Year);
                cbUSHolidays.DataSource = USHolidayList;
            }
            cbUSHolidays.DisplayMember = "HolidayName";
            cbUSHolidays.RightToLeft = RightToLeft.No;
            foreach (USHolidays.Holiday USHoliday in USHolidayList)
            {
                if (DateTime.Compare(USHoliday.HolidayDate, ParentCalendar.SelectionStart.Date) >= 0)
                {
                    cbUSHolidays.SelectedItem = USHoliday;
                    break;
                }
            }
            cbYomTovList.EndUpdate();
            cbParshaList.EndUpdate();
            cbUSHolidays.EndUpdate();
            ChangedProgrammatically = false;
        }

        private void ButtonToday_Click(System.Object sender, System.EventArgs e)
        {
            // Only the English picker is set and focused here; this method does not change
            // ParentCalendar.
            EngDatePicker.Date = System.DateTime.Today;
            EngDatePicker.Focus();
        }
        #endregion
    }
}

/// <summary>
/// A plain Control whose shown code only creates an empty component container and disposes it; it
/// adds no drawing or behavior of its own.
/// </summary>
[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
internal class CustomControl1 : System.Windows.Forms.Control
{
    public CustomControl1()
    {
        InitializeComponent();
    }

    //Control overrides dispose to clean up the component list.
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void Dispose(bool disposing)
    {
        // The try/finally makes sure base.Dispose still runs if disposing the component container
        // throws.
        try
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    //Required by the Windows Form Designer
    private System.ComponentModel.IContainer components;

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.
    //Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }
}
