/*
 * Extends a MonthCalendar base so one month view shows Gregorian and Hebrew dates side by side,
 * with design-time appearance flags, extra fonts, a footer today button, Hebrew month and year
 * drop-down menus and a companion DateLeap window holding two EngHebDatePicker controls. Most
 * property setters store the new value, then call CalculateSize, which measures sample text, sets
 * header, day and footer sizes, rebuilds the single month through UpdateMonths and resizes the
 * control, and then Refresh. FinshNew creates HDF, JC, the Hebrew menus, DateLeap, both pickers
 * and TodayButton, so several setters guard against those still being null. Mouse overrides scan
 * the days of months[0] to raise the HebEng day events and set hover flags. Selection changes go
 * through SelectionStartChange, which keeps both pickers and the DateLeap lists in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace CustomCalendarControls

{
    public partial class EngHebCalendar : MonthCalendar
    {
        /// <summary>
        /// Gregorian calendar used to read month and year for the English menus and to test for a
        /// Gregorian year change in SelectionStartChange.
        /// </summary>
        public System.Globalization.Calendar EngCalendar = new GregorianCalendar();
        /// <summary>
        /// .NET HebrewCalendar used to read Hebrew month and year for the Hebrew menus and to build
        /// dates from Hebrew year and month numbers in the menu click handlers.
        /// </summary>
        public System.Globalization.Calendar HebCalendar = new HebrewCalendar();
        /// <summary>
        /// Both providers are built in the constructor over EngCalendar; they differ only in
        /// culture, en-US versus he-IL.
        /// </summary>
        public ICustomFormatProvider EngformatProvider;
        public ICustomFormatProvider HebformatProvider;
        /// <summary>
        /// Assigned in FinshNew and null before it runs. Its HebrewFormat and UseGershGershayim
        /// flags are set by GetTodayButtonText and UpdateHebMonthMenu right before they format, and
        /// they stay set for later callers.
        /// </summary>
        public HebrewDateFormatter HDF;
        /// <summary>
        /// Assigned in FinshNew and null before it runs.
        /// </summary>
        public JewishCalendar JC;
        /// <summary>
        /// Both pickers are created in FinshNew and added to DateLeap. The bool constructor
        /// argument is true for the English picker and false for the Hebrew one.
        /// SelectionStartChange copies SelectionStart into each of them.
        /// </summary>
        public EngHebDatePicker EngDatePicker;
        public EngHebDatePicker HebDatePicker;
        /// <summary>
        /// Created in FinshNew and placed in the footer rectangle by CalculateFooterSize. Its own
        /// Paint handler draws both texts for today.
        /// </summary>
        public Button TodayButton;
        #region CustomProperties
        bool UseYiddishDaysNamesField;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to use Yiddish Names for Days.")]
        public bool UseYiddishDaysNames
        {
            get { return UseYiddishDaysNamesField; }
            set
            {
                // Every appearance setter in this region returns early on an unchanged value, so
                // the costly CalculateSize and Refresh run only on a real change.
                if (value == UseYiddishDaysNamesField)
                    return;
                UseYiddishDaysNamesField = value;
                // CalculateSize measures either the Yiddish or the Hebrew day-name list, depending
                // on this flag, so toggling it can widen the day columns.
                CalculateSize();
                Refresh();
            }
        }
        bool UseHebrewNamesYomTovParshaField;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to use Hebrew Names for YomTov and Parsha.")]
        public bool UseHebrewNamesYomTovParsha
        {
            get { return UseHebrewNamesYomTovParshaField; }
            set
            {
                if (value == UseHebrewNamesYomTovParshaField)
                    return;
                UseHebrewNamesYomTovParshaField = value;
                // DateLeap is null until FinshNew creates it. The picker sizes are recomputed as
                // well, because CalculateSize also measures a different Hebrew sample string under
                // this flag when UseMonthHeb is on.
                if (DateLeap != null) { DateLeap.UpdateLists(false, false); DateLeap.SetDatePickerssize(); }

                CalculateSize();
                Refresh();
            }
        }


        bool UseIsraelYomTovParshaField;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to Show YomTov and Parsha as in Israel.")]
        public bool UseIsraelYomTovParsha
        {
            get { return UseIsraelYomTovParshaField; }
            set
            {
                if (value == UseIsraelYomTovParshaField)
                    return;
                UseIsraelYomTovParshaField = value;
                // Passes true as the first argument, the same flag SelectionStartChange sets when
                // the JC year changes.
                if (DateLeap != null) DateLeap.UpdateLists(true, false);
                CalculateSize();
                Refresh();
            }
        }
        /// <summary>
        /// Only stores the value: no resize and no repaint follow, so code that reads the flag sees
        /// the change at its next use.
        /// </summary>
        bool ChangeKeybordLayoutField = false;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to Change Keybord Layout to Heb in Date picker.")]
        public bool ChangeKeybordLayout
        {
            get { return ChangeKeybordLayoutField; }
            set
            {
                if (value == ChangeKeybordLayoutField)
                    return;
                ChangeKeybordLayoutField = value;

            }
        }
        /// <summary>
        /// Read by CalculateSize, which picks Hebrew or English sample strings for the header and
        /// day boxes, and by the month menu code, which switches to Hebrew names with right-to-left
        /// layout.
        /// </summary>
        bool UseHebrewNamesforEngMonthField = false;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to Use Hebrew Names for English Months.")]
        public bool UseHebrewNamesforEngMonth
        {
            get { return UseHebrewNamesforEngMonthField; }
            set
            {
                if (value == UseHebrewNamesforEngMonthField)
                    return;
                UseHebrewNamesforEngMonthField = value;
                CalculateSize();
                Refresh();
            }
        }
        /// <summary>
        /// Shortens the English month sample that CalculateSize measures inside a day box. It has
        /// an effect only while UseMonthEng is on.
        /// </summary>
        bool UseShortEngMonthField = false;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to use the Abbreviated Month Names.")]
        public bool UseShortEngMonth
        {
            get { return UseShortEngMonthField; }
            set
            {
                if (value == UseShortEngMonthField)
                    return;
                UseShortEngMonthField = value;
                CalculateSize();
                Refresh();
            }
        }
        /// <summary>
        /// Makes CalculateSize measure a short two-month header sample instead of the long one,
        /// which can narrow monthWidth.
        /// </summary>
        bool UseShortEngMonthHeaderField = false;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to use the Abbreviated Month Names in Header.")]
        public bool UseShortEngMonthHeader
        {
            get { return UseShortEngMonthHeaderField; }
            set
            {
                if (value == UseShortEngMonthHeaderField)
                    return;
                UseShortEngMonthHeaderField = value;
                CalculateSize();
                Refresh();
            }
        }
        /// <summary>
        /// When UseMonthEng is on, CalculateSize measures a numeric month/day sample, and that
        /// sample replaces the short or long name sample chosen just before it.
        /// </summary>
        bool UseNumbersForMonthField = false;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to use Numbers For Month Names.")]
        public bool UseNumbersForMonth
        {
            get { return UseNumbersForMonthField; }
            set
            {
                if (value == UseNumbersForMonthField)
                    return;
                UseNumbersForMonthField = value;
                CalculateSize();
                Refresh();
            }
        }
        /// <summary>
        /// Also read by GetTodayButtonText to put the day before the month. The English picker is
        /// refreshed because its text order changes.
        /// </summary>
        bool UseDDMMField = false;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to use Day and then Month Layout.")]
        public bool UseDDMM
        {
            get { return UseDDMMField; }
            set
            {
                if (value == UseDDMMField)
                    return;
                UseDDMMField = value;
                if (EngDatePicker != null)
                    EngDatePicker.Refresh();
                CalculateSize();
                Refresh();
            }
        }
        /// <summary>
        /// With this on, CalculateSize measures a month name plus a day number for the English part
        /// of a day box instead of a two-digit day.
        /// </summary>
        bool UseMonthEngField = false;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to use only Day Num for Eng Date.")]
        public bool UseMonthEng
        {
            get { return UseMonthEngField; }
            set
            {
                if (value == UseMonthEngField)
                    return;
                UseMonthEngField = value;
                CalculateSize();
                Refresh();
            }
        }
        /// <summary>
        /// With this on, CalculateSize measures a Hebrew month-and-day sample instead of a bare
        /// Hebrew day.
        /// </summary>
        bool UseMonthHebField = false;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to use only Day Num for Heb Date.")]
        public bool UseMonthHeb
        {
            get { return UseMonthHebField; }
            set
            {
                if (value == UseMonthHebField)
                    return;
                UseMonthHebField = value;
                CalculateSize();
                Refresh();
            }
        }
        /// <summary>
        /// When true, CalculateSize takes DayWidthPreSet and DayHeightPreSet as the day size
        /// exactly. When false, they serve only as minimums under the measured text.
        /// </summary>
        bool UseOnlyPreSetHeightWidthField = false;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to Only use PreSet Height and Width.")]
        public bool UseOnlyPreSetHeightWidth
        {
            get { return UseOnlyPreSetHeightWidthField; }
            set
            {
                if (value == UseOnlyPreSetHeightWidthField)
                    return;
                UseOnlyPreSetHeightWidthField = value;
                CalculateSize();
                Refresh();
            }
        }
        /// <summary>
        /// Pushes the value into HDF when HDF exists. It calls CalculateSize(false) so the existing
        /// CalendarDimensions are kept rather than derived again from Width and Height.
        /// </summary>
        bool useModernHolidaysField;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to show Modern israeli Holidays.")]
        public bool useModernHolidays
        {
            get { return useModernHolidaysField; }
            set
            {
                if (value == useModernHolidaysField)
                    return;
                useModernHolidaysField = value;
                if (HDF != null) HDF.UseModernHolidays = value;
                if (DateLeap != null) DateLeap.UpdateLists(true, false);
                CalculateSize(false);
                Refresh();
            }
        }
        bool useUSHolidaysField;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to show US Federal Holidays.")]
        public bool useUSHolidays
        {
            get { return useUSHolidaysField; }
            set
            {
                if (value == useUSHolidaysField)
                    return;
                useUSHolidaysField = value;
                // Only the picker sizes are recomputed here; the DateLeap lists are left alone,
                // unlike the modern-holidays setter.
                if (DateLeap != null) DateLeap.SetDatePickerssize();
                CalculateSize(false);
                Refresh();
            }
        }

        /// <summary>
        /// Used by CalculateSize only together with UseMonthHeb or UseMonthEng. It then measures
        /// with a font one point smaller and of Regular style.
        /// </summary>
        bool useDecreaseSizeStyleWhenDisplayingMonthField;

        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to to Decrease Size and Style When Displaying Month in Day Box.")]
        public bool useDecreaseSizeStyleWhenDisplayingMonth
        {
            get { return useDecreaseSizeStyleWhenDisplayingMonthField; }
            set
            {
                if (value == useDecreaseSizeStyleWhenDisplayingMonthField)
                    return;
                useDecreaseSizeStyleWhenDisplayingMonthField = value;


                CalculateSize();
                Refresh();
            }
        }
        #region new Fonts
        /// <summary>
        /// The setter disposes the previous font, so the control owns any font assigned to it. A
        /// caller must not dispose that font or share it with another control.
        /// </summary>
        Font DayHeaderFontEngField;
        [Category("Appearance"), Description("The font for the day header.")]
        public Font DayHeaderFontEng
        {
            get { return DayHeaderFontEngField; }
            set
            {
                // Ignoring the same instance matters: going on would dispose the font that is
                // about to be stored again.
                if (value == this.DayHeaderFontEngField || value is null)
                    return;
                this.BeginUpdate();
                if (this.DayHeaderFontEngField != null)
                    this.DayHeaderFontEngField.Dispose();

                this.DayHeaderFontEngField = value;

                this.CalculateSize(false);
                this.EndUpdate();
            }
        }
        /// <summary>
        /// Lets the designer skip the default Segoe UI 8pt Regular font that FinshNew creates. Any
        /// other name, size or style is persisted.
        /// </summary>
        bool ShouldSerializeDayHeaderFontEng()
        {
            if (DayHeaderFontEng.Name == "Segoe UI" & DayHeaderFontEng.Size == 8f & DayHeaderFontEng.Style == 0)
                return false;
            return true;
        }
        /// <summary>
        /// Each font backing field in this region is declared just above the property of the next
        /// font. FontEngField backs FontEng further down.
        /// </summary>
        Font FontEngField;
        [Category("Appearance"), Description("The Icon font to be used for icon 1.")]
        public Font FontIcon1
        {
            // Unlike FontEng and DayHeaderFontEng, the icon font setters call the parameterless
            // CalculateSize.
            get { return FontIcon1Field; }
            set
            {
                if (value == this.FontIcon1Field || value is null)
                    return;
                this.BeginUpdate();
                if (this.FontIcon1Field != null)
                    this.FontIcon1Field.Dispose();

                this.FontIcon1Field = value;

                this.CalculateSize();
                this.EndUpdate();
            }
        }
        Font FontIcon1Field;
        [Category("Appearance"), Description("The Icon font to be used for icon 2.")]
        public Font FontIcon2
        {
            get { return FontIcon2Field; }
            set
            {
                if (value == this.FontIcon2Field || value is null)
                    return;
                this.BeginUpdate();
                if (this.FontIcon2Field != null)
                    this.FontIcon2Field.Dispose();

                this.FontIcon2Field = value;

                this.CalculateSize();
                this.EndUpdate();
            }
        }
        Font FontIcon2Field;
        [Category("Appearance"), Description("The Icon font to be used for icon 3.")]
        public Font FontIcon3
        {
            get { return FontIcon3Field; }
            set
            {
                if (value == this.FontIcon3Field || value is null)
                    return;
                this.BeginUpdate();
                if (this.FontIcon3Field != null)
                    this.FontIcon3Field.Dispose();

                this.FontIcon3Field = value;

                this.CalculateSize();
                this.EndUpdate();
            }
        }
        Font FontIcon3Field;
        [Category("Appearance"), Description("The font for the Eng Date.")]
        public Font FontEng
        {
            get { return FontEngField; }
            set
            {
                if (value == this.FontEngField || value is null)
                    return;
                this.BeginUpdate();
                if (this.FontEngField != null)
                    this.FontEngField.Dispose();

                this.FontEngField = value;

                // Passing false keeps CalendarDimensions as they are while the sizes are measured
                // again.
                this.CalculateSize(false);
                this.EndUpdate();
            }
        }
        /// <summary>
        /// Same default test as ShouldSerializeDayHeaderFontEng, matching the font FinshNew
        /// creates.
        /// </summary>
        bool ShouldSerializeFontEng()
        {
            if (FontEng.Name == "Segoe UI" & FontEng.Size == 8f & FontEng.Style == 0)
                return false;
            return true;
        }
        #endregion
        int DaysRowsField;
        /// <summary>
        /// Hidden from the designer and the property grid, because the month build sets it at run
        /// time.
        /// </summary>
        [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DaysRows
        {
            get { return DaysRowsField; }
            set
            {
                if (value == DaysRowsField)
                    return;
                DaysRowsField = value;
                CalculateSize();
                Refresh();
            }
        }
        /// <summary>
        /// When true, CalculateSize multiplies dayHeight by DaysRows instead of a fixed six rows,
        /// so the control's height follows the month shown.
        /// </summary>
        bool useRemoveEmptyRowsField;
        [DefaultValue(false), Category("Appearance"), Description("Indicates whether to Remove empty rows at the bottom of calendar.")]
        public bool useRemoveEmptyRows
        {
            get { return useRemoveEmptyRowsField; }
            set
            {
                if (value == useRemoveEmptyRowsField)
                    return;
                useRemoveEmptyRowsField = value;
                CalculateSize();
                Refresh();
            }
        }
        #region footerfont
        /// <summary>
        /// CalculateFooterSize measures both today texts with this font to size the footer and
        /// TodayButton. OpenDateLeap also copies it to both pickers.
        /// </summary>
        [Category("Appearance"), Description("The font for the footer.")]
        public override Font FooterFont
        {
            get
            {
                return footerFontField;
            }
            set
            {
                if (value == footerFontField || value is null)
                {
                    return;
                }

                BeginUpdate();
                if (footerFontField != null)
                    footerFontField.Dispose();

                footerFontField = value;

                CalculateSize(false);
                EndUpdate();
            }
        }
        #endregion
        #endregion

        #region Event handling stuff
        [Category("Action"), Description("Raised for every day, enables setting what images to display.")]
        public event EventHandler<DrawDayEventArgs> SetDayDraw;

        /// <summary>
        /// Raises the day draw event with the specified event arguments.
        /// </summary>
        /// <param name="e">The <see cref="DrawDayEventArgs"/> instance containing the event data.</param>
        public virtual void OnSetImageDraw(DrawDayEventArgs e)
        {
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var handler = SetDayDraw;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        #region new events
        [Category("Action"), Description("Is raised on Day MouseEnter")]
        public event EventHandler<DayMouseEventArgs> HebEngDayMouseEnter;//Hebrew & English
        [Category("Action"), Description("Is raised on Day MouseLeave")]
        public event EventHandler<DayMouseEventArgs> HebEngDayMouseLeave;//Hebrew & English
        [Category("Action"), Description("Is raised on DayClick")]
        public event EventHandler<DayMouseEventArgs> HebEngDayClicked;//Hebrew & English


        /// <summary>
        /// Virtual, so a subclass can act before the subscribers are called or replace the raising
        /// entirely.
        /// </summary>
        public virtual void OnHebEngDayMouseEnter(DayMouseEventArgs e)
        {
            var handler = HebEngDayMouseEnter;
            if (handler != null)
                handler(this, e);
        }
        public virtual void OnHebEngDayMouseLeave(DayMouseEventArgs e)
        {
            var handler = HebEngDayMouseLeave;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        /// <summary>
        /// The base handler runs first. A double-click on a navigation arrow or any month or year
        /// header is left alone so those areas keep their menu and arrow behaviour. Any other spot
        /// opens or raises the DateLeap window.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            MonthCalendarHitTest hit = HitTest(e.Location);
            switch (hit.Type)
            {
                case MonthCalendarHitType.Arrow:
                case MonthCalendarHitType.HebMonthName:
                case MonthCalendarHitType.HebMonthYear:
                case MonthCalendarHitType.MonthName:
                case MonthCalendarHitType.MonthYear:
                    break;
                default:
                    OpenDateLeap();
                    break;
            }
        }
        /// <summary>
        /// Reports the part of a day that was clicked. The checks run in a fixed order and a later
        /// match overwrites an earlier one, so the priority is UserText, then Icon3, Icon2, Icon1
        /// and finally the whole Day. An icon counts only while it is drawn, but user text counts
        /// whenever its bounds contain the point.
        /// </summary>
        public override void FinshMouseDown(Point loc)
        {
            // Only months[0] is scanned because UpdateMonths builds a single month.
            MonthCalendarDay[] drawdays = months[0].Days;//Date is only for the Eng not for Hebrew.
            for (int i = 0, loopTo = drawdays.Length - 1; i <= loopTo; i++)
            {
                var cd = (EngHebMonthCalendarDay)drawdays[i];
                if (cd.Bounds.Contains(loc))
                {
                    var area = DayMouseEventArgs.Daypart.Day;
                    // The non-short-circuit & evaluates Icon1Bounds even when the icon is not
                    // drawn. The result is the same as with &&.
                    if (cd.Icon1Bounds(false).Contains(loc) & cd.DrawIcon1)
                        area = DayMouseEventArgs.Daypart.Icon1;
                    if (cd.Icon2Bounds(false).Contains(loc) & cd.DrawIcon2)
                        area = DayMouseEventArgs.Daypart.Icon2;
                    if (cd.Icon3Bounds(false).Contains(loc) & cd.DrawIcon3)
                        area = DayMouseEventArgs.Daypart.Icon3;
                    if (cd.UserTextBounds(false).Contains(loc))
                        area = DayMouseEventArgs.Daypart.UserText;

                    // Raised once for each day whose Bounds contain the point, with the part found
                    // above.
                    var handler = HebEngDayClicked;
                    if (handler != null)
                        handler(this, new DayMouseEventArgs(cd.Date, cd, area));
                }
            }
        }

        /// <summary>
        /// Recomputes every hover flag of every day on each move, so only the parts under the
        /// pointer stay true. Each part is tested against its own bounds, not the day's bounds.
        /// CombinedInfo and USHoliday are tracked for hover here, though FinshMouseDown does not
        /// report them as click areas.
        /// </summary>
        public override void FinshMouseMove(Point loc)
        {
            MonthCalendarDay[] drawdays = months[0].Days;//Date is only for the Eng not for Hebrew.
            for (int i = 0, loopTo = drawdays.Length - 1; i <= loopTo; i++)
            {
                var cd = (EngHebMonthCalendarDay)drawdays[i];
                if (cd.Bounds.Contains(loc))
                    cd.DayMouseOver = true;
                else
                    cd.DayMouseOver = false;
                if (cd.Icon1Bounds(false).Contains(loc) & cd.DrawIcon1)
                    cd.Icon1MouseOver = true;
                else
                    cd.Icon1MouseOver = false;
                if (cd.Icon2Bounds(false).Contains(loc) & cd.DrawIcon2)
                    cd.Icon2MouseOver = true;
                else
                    cd.Icon2MouseOver = false;
                if (cd.Icon3Bounds(false).Contains(loc) & cd.DrawIcon3)
                    cd.Icon3MouseOver = true;
                else
                    cd.Icon3MouseOver = false;
                if (cd.UserTextBounds(false).Contains(loc))
                    cd.UserTextMouseOver = true;
                else
                    cd.UserTextMouseOver = false;

                if (cd.CombinedInfoBounds(false).Contains(loc))
                    cd.CombinedInfoMouseOver = true;
                else
                    cd.CombinedInfoMouseOver = false;

                if (cd.USHolidayBounds(false).Contains(loc))
                    cd.USHolidayMouseOver = true;
                else
                    cd.USHolidayMouseOver = false;
            }
        }
        /// <summary>
        /// Clears all seven hover flags on every day, since the move handler no longer runs once
        /// the pointer has left the control.
        /// </summary>
        public override void FinshMouseLeave()
        {
            MonthCalendarDay[] drawdays = months[0].Days;//Date is only for the Eng not for Hebrew.
            for (int i = 0, loopTo = drawdays.Length - 1; i <= loopTo; i++)
            {
                var cd = (EngHebMonthCalendarDay)drawdays[i];
                cd.Icon1MouseOver = false;
                cd.Icon2MouseOver = false;
                cd.Icon3MouseOver = false;
                cd.CombinedInfoMouseOver = false;
                cd.UserTextMouseOver = false;
                cd.USHolidayMouseOver = false;
                cd.DayMouseOver = false;
            }
        }

        /// <summary>
        /// Created in FinshNew; until then setters and SelectionStartChange skip it through null
        /// checks.
        /// </summary>
        private DateLeap DateLeap;
        /// <summary>
        /// The format providers are built before InitializeComponent, which then sets ColorTable
        /// entries, NonWorkDays and SelectionMode.
        /// </summary>
        public EngHebCalendar() : base()
        {
            EngformatProvider = new MonthCalendarFormatProvider(new System.Globalization.CultureInfo("en-US"), this.EngCalendar, new System.Globalization.CultureInfo("en-US").TextInfo.IsRightToLeft) { MonthCalendar = this };
            HebformatProvider = new MonthCalendarFormatProvider(new System.Globalization.CultureInfo("he-IL"), this.EngCalendar, new System.Globalization.CultureInfo("he-IL").TextInfo.IsRightToLeft) { MonthCalendar = this };
            InitializeComponent();
        }
        /// <summary>
        /// HDF and JC are created first, because SelectionStartChange and the Hebrew menu code use
        /// them. The min and max dates are written straight to the fields, bypassing their property
        /// setters. The DateLeap window receives both pickers and its back-reference before
        /// UpdateLists(true, true) fills its lists.
        /// </summary>
        public override void FinshNew()
        {
            HDF = new HebrewDateFormatter();
            JC = new JewishCalendar();
            hebInitializeComponent();
            minDateField = new System.DateTime(1584, 1, 1);
            maxDateField = new System.DateTime(2239, 8, 29);
            HebyearSelected = DateTime.MinValue;
            HebmonthSelected = DateTime.MinValue;
            rendererField = new EngHebCalendarRenderer(this);
            // The defaults created here match the ShouldSerialize tests, so they are not written
            // out by the designer. A font already set is kept.
            if ((FontEng is null))
                FontEngField = new Font("Segoe UI", 8f, FontStyle.Regular);
            if ((DayHeaderFontEng is null))
                DayHeaderFontEngField = new Font("Segoe UI", 8f, FontStyle.Regular);
            DateLeap = new DateLeap();
            EngDatePicker = new EngHebDatePicker(this, DateLeap,true);
            HebDatePicker = new EngHebDatePicker(this, DateLeap, false);
            DateLeap.EngDatePicker = EngDatePicker;
            DateLeap.HebDatePicker = HebDatePicker;
            DateLeap.Controls.Add(EngDatePicker);
            DateLeap.Controls.Add(HebDatePicker);
            DateLeap.ParentCalendar = this;
            DateLeap.UpdateLists(true, true);
            TodayButton = new Button();
            this.Controls.Add(this.TodayButton);
            TodayButton.FlatStyle = FlatStyle.Flat;
            TodayButton.FlatAppearance.BorderSize = 0;
            // Starts with the header gradient colour that MouseLeave restores after MouseEnter has
            // turned the button red.
            this.TodayButton.BackColor = ColorTable.DayHeaderGradientBegin;
            TodayButton.Click +=(_, __)=> TodayButtonClicked();
            TodayButton.MouseEnter += TodayButtonMouseEnter;
            TodayButton.MouseLeave += TodayButtonMouseLeave;
            TodayButton.Paint += TodayButtonPaint;
        }

        /// <summary>
        /// Precondition: Parent must be a Form, because it is cast directly and used as the owner.
        /// The window is placed 10 px to the right of the calendar and 30 px below its top. For
        /// example, a parent at (100, 50) with the calendar at (10, 20) and 300 px wide gives (420,
        /// 100). The location is assigned both before and after Show, so the second assignment
        /// overrides any position the form takes while being shown.
        /// </summary>
        public void OpenDateLeap()
        {
            EngDatePicker.Font = this.FooterFont;
            HebDatePicker.Font = this.FooterFont;
            DateLeap.BackColor = SystemColors.Window;
            // An already open window is only brought to the front, keeping its current position.
            if (DateLeap.Visible)
            {
                DateLeap.BringToFront();
            }
            else
            {
                DateLeap.Owner = (Form)this.Parent;
                DateLeap.TitleBarColor = ColorTable.DayHeaderGradientBegin;
                DateLeap.Location = new Point(this.Parent.Location.X + this.Location.X + this.Width + 10, this.Parent.Location.Y + this.Location.Y + 30);
                DateLeap.Show();
                DateLeap.Location = new Point(this.Parent.Location.X + this.Location.X + this.Width + 10, this.Parent.Location.Y + this.Location.Y + 30);
            }
        }

        /// <summary>
        /// Clamps a date up to the later of a fixed earliest date and the start of the era range. A
        /// date below that floor returns the floor; any other date is returned unchanged.
        /// </summary>
        public override System.DateTime GetMinDate(System.DateTime date)
        {
            var earliest = new DateTime(1584, 1, 1);
            var calendarmin = GetEraRange().MinDate;
            var min = DateTime.Compare(calendarmin, earliest) < 0 ? earliest : calendarmin;

            return DateTime.Compare(date, min) < 0 ? min : date;
        }

        /// <summary>
        /// Mirror of GetMinDate: a date above the earlier of the fixed latest date and the era
        /// maximum returns that ceiling.
        /// </summary>
        public override System.DateTime GetMaxDate(System.DateTime date)
        {
            var latest = new DateTime(2239, 8, 29);
            var calendarmax = GetEraRange().MaxDate;
            var max = DateTime.Compare(calendarmax, latest) > 0 ? latest : calendarmax;

            return DateTime.Compare(date, max) > 0 ? max : date;
        }

        /// <summary>
        /// Left empty. The footer area holds TodayButton, which handles its own Click.
        /// </summary>
        public override void FooterHit(MouseEventArgs e, MonthCalendarHitTest hit)
        {
        }
        /// <summary>
        /// Each picker is assigned only when its date differs, which avoids a setter call with no
        /// change. The DateLeap lists are updated only when OldDate lies after MinDate and the date
        /// really changed.
        /// </summary>
        public override void SelectionStartChange(System.DateTime OldDate)
        {
            if (!(EngDatePicker == null))
            {
                if (DateTime.Compare(EngDatePicker.Date, SelectionStart.Date) != 0)
                    EngDatePicker.Date = SelectionStart.Date;
            }
            if (!(HebDatePicker == null))
            {
                if (DateTime.Compare(HebDatePicker.Date, SelectionStart.Date) != 0)
                    HebDatePicker.Date = SelectionStart.Date;
            }
            if (!(DateLeap == null) && DateTime.Compare(OldDate, MinDate) > 0)
            {
                if (DateTime.Compare(OldDate, SelectionStart.Date) != 0)
                {
                    // y compares JC.GetYear results. m compares Gregorian years, not months. For
                    // example, stepping from the last day of one Gregorian year to the first of
                    // the next sets m, while y depends only on JC.GetYear.
                    bool y = !(JC.GetYear(OldDate) == JC.GetYear(SelectionStart.Date));
                    bool m = !(EngCalendar.GetYear(OldDate) == EngCalendar.GetYear(SelectionStart.Date));
                    DateLeap.UpdateLists(y, m);
                }
            }
            // Passing through the parameterless CalculateSize lets the day titles be measured
            // again for the new selection.
            CalculateSize();//To Display any chagnes to the day Title
            Refresh();
        }

        public override void CalculateSize(bool changeDimension)
        {
            // inUpdate makes any nested call made during this run return at once. The size and
            // dimension assignments below could otherwise start a new measurement.
            if (inUpdate)
                return;
            inUpdate = true;
            // "59" stands in for a wide two-digit number. It sets a floor under the day height and
            // the week-number column width.
            System.Drawing.Size dayNumberSize = TextRenderer.MeasureText("59", Font);
            var yearNumberSize = TextRenderer.MeasureText(viewStartField.ToString("yyyy"), headerFontField);
            var smallSize = new Size();
            Size titleSize;
            // The header is measured with a fixed long two-month sample, so its width does not
            // change from month to month.
            if (UseHebrewNamesforEngMonth)
                titleSize = TextRenderer.MeasureText(UseShortEngMonthHeader ? "אוק - נוב 2075" : "ספטמבר - אוקטובר 2075", HeaderFont);
            else
                titleSize = TextRenderer.MeasureText(UseShortEngMonthHeader ? "Sep - Oct  2075" : "September - October  2075", HeaderFont);
            // For example, a title 17 px high and a year 15 px high give max(max(20, 15) + 1, 15)
            // = 21.
            headerHeight = Math.Max(Math.Max(titleSize.Height + 3, yearNumberSize.Height) + 1, 15);
            Size hebSize = new Size();
            // Both measuring fonts are temporary and disposed by the using blocks. The same
            // combined flag picks both the smaller size and the Regular style.
            using (Font Hebfont = new Font(this.Font.FontFamily, UseMonthHeb & this.useDecreaseSizeStyleWhenDisplayingMonth ? this.Font.SizeInPoints - 1F : this.Font.SizeInPoints, UseMonthHeb & this.useDecreaseSizeStyleWhenDisplayingMonth ? FontStyle.Regular : this.Font.Style))
            {
                using (Font Engfont = new Font(this.FontEng.FontFamily, this.UseMonthEng & this.useDecreaseSizeStyleWhenDisplayingMonth ? this.FontEng.SizeInPoints - 1F : this.FontEng.SizeInPoints, this.UseMonthEng & this.useDecreaseSizeStyleWhenDisplayingMonth ? FontStyle.Regular : this.FontEng.Style))
                {
                    // Without the month flags a day box holds a bare Hebrew day and a two-digit
                    // English day. Each month flag replaces its side's sample with a longer one.
                    if (!UseMonthHeb)
                        hebSize = TextRenderer.MeasureText("כה", Hebfont); //Hebrew 
                    if (!UseMonthEng)
                        smallSize = TextRenderer.MeasureText("30", Engfont);
                    if (UseMonthEng)
                    {
                        if (UseShortEngMonth)
                            smallSize = TextRenderer.MeasureText(UseHebrewNamesforEngMonth ? "30 אוק" : "Oct 30", Engfont);
                        else
                            smallSize = TextRenderer.MeasureText(UseHebrewNamesforEngMonth ? "30 אוקטובר" : "September 30", Engfont);
                        if (UseNumbersForMonth)
                            smallSize = TextRenderer.MeasureText("12/30", Engfont);
                    }
                    if (UseMonthHeb)
                        hebSize = TextRenderer.MeasureText(UseHebrewNamesYomTovParsha ? "כה אדר ב" : "30 Cheshvan", Hebfont);
                }
            }
            var dayNumberBoundSize = new Size();
            // The two parts sit side by side, so their widths add with a 2 px gap, while the
            // height is the taller of the two.
            dayNumberBoundSize.Width = smallSize.Width + hebSize.Width + 2;
            dayNumberBoundSize.Height = Math.Max(smallSize.Height, hebSize.Height);
            if (UseOnlyPreSetHeightWidth)
            {
                dayWidth = DayWidthPreSet;
                dayHeight = DayHeightPreSet;
            }
            else
            {
                dayNumberBoundSize.Width = Math.Max(DayWidthPreSet, dayNumberBoundSize.Width);
                dayWidth = Math.Max(12, dayNumberBoundSize.Width);
                // The text height is scaled by 6.5 to leave room for the other lines of a day box.
                // For example, with text 13 px high and DayHeightPreSet below 84, 84.5 rounds to
                // 84 (Math.Round rounds halves to even). dayHeight then becomes max(max(12,
                // dayNumberSize.Height + 1), 84) + 10 = 94.
                dayNumberBoundSize.Height= (int)Math.Round(Math.Max(DayHeightPreSet,(dayNumberBoundSize.Height * 6.5)));
                dayHeight = Math.Max(Math.Max(12, dayNumberSize.Height + 1), dayNumberBoundSize.Height) + 10;
            }
            // Zero when week numbers are hidden. Otherwise the width of "59" plus 1 px, but at
            // least 12 px, plus 2 px.
            weekNumberWidth = showWeekHeaderField ? Math.Max(12, dayNumberSize.Width + 1) + 2 : 0;

            dayNameHeight = 14;/*Just so it is not to small for numbers*/ 

            // English names use DayHeaderFontEngField when it is set and otherwise the base
            // day-header font. Each name can widen dayWidth to its width plus 12 px.
            foreach (var dayname in EngHebGetDayNames("Eng"))
            {
                var dayNameSize = TextRenderer.MeasureText(dayname, this.DayHeaderFontEngField != null ? this.DayHeaderFontEngField : this.dayHeaderFontField);
                dayWidth = Math.Max(dayWidth, dayNameSize.Width + 12);
                dayNameHeight = Math.Max(dayNameHeight, dayNameSize.Height + 5);
            }
            // The second row of names is always measured with the base day-header font.
            foreach (var dayname in EngHebGetDayNames(UseYiddishDaysNames ? "Yid" : "Heb"))
            {
                var dayNameSize = TextRenderer.MeasureText(dayname, this.dayHeaderFontField);
                dayWidth = Math.Max(dayWidth, dayNameSize.Width + 12);
                dayNameHeight = Math.Max(dayNameHeight, dayNameSize.Height + 5);
            }

            // Doubled because each day column has two header rows: the English names and the
            // Hebrew or Yiddish names.
            dayNameHeight = dayNameHeight * 2; //Making Space for my extra day names

            // Seven day columns, or the title if it is wider, plus the week-number column and 1
            // px.
            monthWidth = weekNumberWidth + Math.Max(dayWidth * 7, titleSize.Width)+1;
            // DaysRows is used only when empty rows are removed, and the month built here sets it
            // to its row count; otherwise six rows are always reserved.
            UpdateMonths();
            if (useRemoveEmptyRows)
                monthHeight = headerHeight + dayNameHeight + dayHeight * DaysRows + 1;
            else
                monthHeight = headerHeight + dayNameHeight + dayHeight * 6 + 1;
            // Derives the month grid from the current size. For example, Width 600 with monthWidth
            // 250 gives 2.4, which rounds to 2. Both values are at least 1.
            if (changeDimension)
            {
                int width = (int)Math.Round(Math.Max(1d, Width / (double)monthWidth));
                int height = (int)Math.Round(Math.Max(1d, Height / (double)monthHeight));
                this.CalendarDimensions = new Size(width, height);
            }

            // Must come before the Height assignment, which adds the footerHeight computed there.
            CalculateFooterSize();

            Height = monthHeight * calendarDimensionsField.Height + (showFooterField ? footerHeight : 0);
            Width = monthWidth * calendarDimensionsField.Width;
            inUpdate = false;
            Refresh();
        }

        #region GoTo/Today Buttons
        /// <summary>
        /// The footer is 10 px taller than the taller of the two today texts. The button is sized
        /// to fit both texts side by side and is centred in the footer. For example, an English
        /// text of 60x15 and a Hebrew text of 70x17 give a 130x17 button and footerHeight 27, and
        /// the button's top is footerRect.Y + 5.
        /// </summary>
        private void CalculateFooterSize()
        {
            string day1;
            string day2;
            day1 = GetTodayButtonText(English: true);
            day2 = GetTodayButtonText(English: false);
            Size Heb = TextRenderer.MeasureText(day2, FooterFont);
            Size Eng = TextRenderer.MeasureText(day1, FooterFont);
            int maxheight = Math.Max(Eng.Height, Heb.Height);
            int TextWidth = Eng.Width + Heb.Width;
            footerHeight = maxheight + 10;
            // Placed under the months, at the Height that CalculateSize is about to set.
            footerRect = new Rectangle(1, monthHeight * calendarDimensionsField.Height - 1, Width - 2, footerHeight);
            // Before FinshNew there is no button; the footer rectangle is still set for layout.
            if (this.TodayButton == null)
                return;
            TodayButton.Size = new Size(TextWidth, maxheight);
            int mytop = (int)Math.Round(footerRect.Y + (footerHeight - TodayButton.Height) / 2d);
            int myleft = (int)Math.Round((footerRect.Width - TodayButton.Width) / 2d);
            TodayButton.Location = new Point(myleft, mytop);
        }
        /// <summary>
        /// The English text is day, month and year joined by "/", with the day first under UseDDMM.
        /// The Hebrew branch first resets two HDF flags, which affects later HDF calls too. The
        /// base flags UseHebrewLettersDays and UseHebrewLettersYear then choose between letters and
        /// plain numbers for the day and the year.
        /// </summary>
        private string GetTodayButtonText(bool English)
        {
            System.Globalization.Calendar calendar = new GregorianCalendar();
            var TodayMonthCalenderDate = new MonthCalendarDate(calendar, System.DateTime.Today);
            string Day = DateMethods.GetNumberString(TodayMonthCalenderDate.Day, null, false, false);
            string Date = ((UseDDMM) ? Day + "/" + TodayMonthCalenderDate.Month : TodayMonthCalenderDate.Month + "/" + Day) + "/" + TodayMonthCalenderDate.Year;
            if (English)
                return Date;
            else
            {
                HDF.HebrewFormat = this.UseHebrewNamesYomTovParsha;
                HDF.UseGershGershayim = false;
                object DayStr = (UseHebrewLettersDays) ? HDF.FormatDayOfMonth(DateTime.Today) : (object)JC.GetDayOfMonth(DateTime.Today);
                object YearStr = (UseHebrewLettersYear) ? HDF.GetNumtoHebrewLetter(JC.GetYear(TodayMonthCalenderDate.Date), 0, false, false) : (object)JC.GetYear(TodayMonthCalenderDate.Date);
                return DayStr + " " + HDF.FormatMonth(DateTime.Today) + " " + YearStr;
            }
        }
        #endregion Goto/Today Buttons
        /// <summary>
        /// Builds exactly one month at (0, 0). When the week holding the view start ends in a later
        /// month, the view moves to the first day of that later month, so the shown month is the
        /// one that owns most of that week. lastVisibleDate and months both come from that single
        /// month.
        /// </summary>
        public override void UpdateMonths()
        {
            int x = 0;
            int y = 0;
            int i = 0;
            List<EngHebMonthCalendarMonth> newMonths = new List<EngHebMonthCalendarMonth>();
            MonthCalendarDate viewStartDate = new MonthCalendarDate(this.CultureCalendar, viewStartField);
            if (viewStartDate.GetEndDateOfWeek(formatProviderField).Month != viewStartDate.Month)
                viewStartDate = viewStartDate.GetEndDateOfWeek(formatProviderField).FirstOfMonth;
            newMonths.Add(new EngHebMonthCalendarMonth(this, viewStartDate.Date) { Location = new Point(x, y), Index = i++ });
            if (newMonths.Count > 0)
            {
                lastVisibleDate = newMonths[newMonths.Count - 1].LastVisibleDate;
                months = newMonths.ToArray();
            }


        }
        /// <summary>
        /// When today's texts no longer match the button width, for example after the date or the
        /// footer font changed, the footer is laid out again. The English text is drawn at the left
        /// and the Hebrew text directly to its right.
        /// </summary>
        private void TodayButtonPaint(System.Object sender, PaintEventArgs e)
        {
            string day1;
            string day2;
            day1 = GetTodayButtonText(English: true);
            day2 = GetTodayButtonText(English: false);
            Size Heb = TextRenderer.MeasureText(day2, FooterFont);
            Size Eng = TextRenderer.MeasureText(day1, FooterFont);
            int maxheight = Math.Max(Eng.Height, Heb.Height);
            int TextWidth = Eng.Width + Heb.Width;
            if (TodayButton.Width != TextWidth)
                CalculateFooterSize();
            Color textColor = ColorTable.DayHeaderText;
            TextFormatFlags nf = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter; ;
            Rectangle heblocation = new Rectangle(Eng.Width, 0, Heb.Width, Heb.Height);
            Rectangle englocation = new Rectangle(0, 0, Eng.Width, Eng.Height);
            nf = TextFormatFlags.HorizontalCenter | TextFormatFlags.Right;
            TextRenderer.DrawText(e.Graphics, day2, FooterFont, heblocation, textColor, nf);
            nf = TextFormatFlags.HorizontalCenter;
            TextRenderer.DrawText(e.Graphics, day1, FooterFont, englocation, textColor, nf);
        }
        private void TodayButtonMouseEnter(Object sender, EventArgs e)
        {
            TodayButton.BackColor = Color.Red;
        }
        private void TodayButtonMouseLeave(Object sender, EventArgs e)
        {
            TodayButton.BackColor = ColorTable.DayHeaderGradientBegin;
        }
        /// <summary>
        /// Selection fields are set directly, and the click and date-changed events fire only when
        /// today was not already selected. Visibility, picker sync through SelectionStartChange
        /// with the old start, and the repaint always run.
        /// </summary>
        private void TodayButtonClicked()
        {
            var oldfirst = this.selectionStartField;

            if (DateTime.Compare(selectionStartField, DateTime.Today) != 0)
            {
                selectionStartField = DateTime.Today;
                selectionEndField = DateTime.Today;

                SetSelectionRange(daySelectionMode);
                OnDateClicked(new DateEventArgs(DateTime.Today));
                RaiseDateChanged();
            }

            EnsureSeletedDateIsVisible();
            SelectionStartChange(oldfirst);
            Refresh();
        }

        #region MenuLists
        /// <summary>
        /// Each case takes the reference month and year from the clicked month's LastVisibleDate,
        /// fills the matching menu and then shows it. Right-to-left menus are placed by their right
        /// edge. With UseRTL false, x = Bounds.Right - menu width, so the menu's right edge lines
        /// up with the header's right edge.
        /// </summary>
        public override void MonthandYearMenuHit(MouseEventArgs e, MonthCalendarHitTest hit)
        {
            int index = GetIndex(hit.Date);
            int Month;
            int year;
            switch (hit.Type)
            {
                case MonthCalendarHitType.MonthName:
                    Month = EngCalendar.GetMonth(months[index].LastVisibleDate);
                    year = EngCalendar.GetYear(months[index].LastVisibleDate);
                    UpdateMonthMenu(Month, year);
                    showingMenu = true;
                    if (UseHebrewNamesforEngMonth)
                    {
                        monthMenuField.RightToLeft = RightToLeft.Yes;
                        monthMenuField.Show(this, hit.Bounds.Right - (UseRTL ? 0 : monthMenuField.Width), hit.Bounds.Bottom);
                    }
                    else
                    {
                        monthMenuField.RightToLeft = RightToLeft.No;
                        monthMenuField.Show(this, hit.Bounds.Left + (UseRTL ? monthMenuField.Width : 0), hit.Bounds.Bottom);
                    }
                    break;
                case MonthCalendarHitType.MonthYear:
                    Month = EngCalendar.GetMonth(months[index].LastVisibleDate);
                    year = EngCalendar.GetYear(months[index].LastVisibleDate);
                    UpdateYearMenu(Month, year);
                    showingMenu = true;
                    yearMenuField.RightToLeft = RightToLeft.No;
                    yearMenuField.Show(this, hit.Bounds.Left + (UseRTL ? yearMenuField.Width : 0), hit.Bounds.Bottom);
                    break;
                case MonthCalendarHitType.HebMonthName:
                    // The Tag must be set before UpdateHebMonthMenu runs, because that method
                    // reads it into HebmonthSelected and HebMonthClick later reads it as the
                    // previous month.
                    HebmonthMenuField.Tag = hit.Date;
                    Month = HebCalendar.GetMonth(months[index].LastVisibleDate);
                    year = HebCalendar.GetYear(months[index].LastVisibleDate);
                    UpdateHebMonthMenu(Month, year);
                    showingMenu = true;
                    if (UseHebrewNamesYomTovParsha)
                    {
                        HebmonthMenuField.RightToLeft = RightToLeft.Yes;
                        HebmonthMenuField.Show(this, hit.Bounds.Right - (UseRTL ? 0 : HebmonthMenuField.Width), hit.Bounds.Bottom);
                    }
                    else
                    {
                        HebmonthMenuField.RightToLeft = RightToLeft.No;
                        HebmonthMenuField.Show(this, hit.Bounds.Left + (UseRTL ? HebmonthMenuField.Width : 0), hit.Bounds.Bottom);
                    }
                    break;
                case MonthCalendarHitType.HebMonthYear:
                    // Set before UpdateHebYearMenu, which reads it into HebyearSelected, and read
                    // again by HebYearClick.
                    HebyearMenuField.Tag = hit.Date;
                    Month = HebCalendar.GetMonth(months[index].LastVisibleDate);
                    year = HebCalendar.GetYear(months[index].LastVisibleDate);
                    UpdateHebYearMenu(Month, year);
                    showingMenu = true;
                    if (UseHebrewLettersYear)
                    {
                        HebyearMenuField.RightToLeft = RightToLeft.Yes;
                        HebyearMenuField.Show(this, hit.Bounds.Right - (UseRTL ? 0 : HebyearMenuField.Width), hit.Bounds.Bottom);
                    }
                    else
                    {
                        HebyearMenuField.RightToLeft = RightToLeft.No;
                        HebyearMenuField.Show(this, hit.Bounds.Left + (UseRTL ? HebyearMenuField.Width : 0), hit.Bounds.Bottom);
                    }
                    break;
            }
        }
        /// <summary>
        /// Fills the first 12 items with month names and "month,year" tags and hides any items
        /// beyond 12. Both providers are built with no calendar. Because index is post-incremented,
        /// index - 1 equals localIndex, so the item of the current month is shown in crimson.
        /// </summary>
        public override void UpdateMonthMenu(int Month, int year)
        {
            var selectedmonth = Month;
            int index = 1;
            int numMonths = 12;
            MonthCalendarFormatProvider newformatProviderField = new MonthCalendarFormatProvider(new System.Globalization.CultureInfo("en-US"), null, new System.Globalization.CultureInfo("en-US").TextInfo.IsRightToLeft) { MonthCalendar = this };
            ICustomFormatProvider engFormatProvider = newformatProviderField;
            newformatProviderField = new MonthCalendarFormatProvider(new System.Globalization.CultureInfo("he-IL"), null, new System.Globalization.CultureInfo("he-IL").TextInfo.IsRightToLeft) { MonthCalendar = this };
            ICustomFormatProvider hebFormatProvider = newformatProviderField;
            string monthName;
            foreach (ToolStripMenuItem item in monthMenuField.Items)
            {
                if (index <= numMonths)
                {
                    item.Tag = index + "," + year;
                    int localIndex = index++;
                    if (UseHebrewNamesforEngMonth)
                        monthName = hebFormatProvider.GetMonthName(year, localIndex);
                    else
                        monthName = engFormatProvider.GetMonthName(year, localIndex);
                    item.Text = monthName;
                    item.Visible = true;
                    item.ForeColor = selectedmonth == index - 1 ? System.Drawing.Color.Crimson : System.Drawing.Color.Black;
                }
                else
                {
                    item.Tag = null;
                    item.Text = string.Empty;
                    item.Visible = false;
                }
            }

        }
        /// <summary>
        /// Shows as many items as HebCalendar reports months in the year, 12 or 13 of the 14 built,
        /// and hides the rest. For example, a 13-month year shows items 1 to 13 and hides the 14th.
        /// Each item gets a "month,year" tag of the form HebMonthClick splits.
        /// </summary>
        public void UpdateHebMonthMenu(int Month, int year)
        {
            var selectedmonth = Month;
            int index = 1;
            int numMonths = HebCalendar.GetMonthsInYear(year);
            HDF.HebrewFormat = this.UseHebrewNamesYomTovParsha;
            foreach (ToolStripMenuItem item in HebmonthMenuField.Items)
            {
                if (index <= numMonths)
                {
                    try
                    { 
                    item.Tag = index + "," + year;
                    int localIndex = index++;

                    MonthCalendarDate date = new MonthCalendarDate(HebCalendar, new DateTime(year, localIndex, 1, this.HebCalendar));
                    item.Text = HDF.FormatMonth(date.Date);
                    item.Visible = true;
                    item.ForeColor = selectedmonth == index - 1 ? System.Drawing.Color.Crimson : System.Drawing.Color.Black; }
                    catch (Exception ex)
                    {

                    }
                }
                else
                {
                    item.Tag = null;
                    item.Text = string.Empty;
                    item.Visible = false;
                }
            }
            // Marks the Hebrew month header as the active selection and clears the year marker.
            // Invalidate followed by Update repaints at once.
            HebyearSelected = DateTime.MinValue;
            HebmonthSelected = Conversions.ToDate(HebmonthMenuField.Tag);

            Invalidate();
            Update();
        }
        /// <summary>
        /// Lists nine consecutive years starting four below the selected one, kept inside fixed
        /// bounds. For example, selected 5780 gives 5776 to 5784. Selected 5996 would give 5992,
        /// but 5992 + 8 exceeds 5999, so the list starts at 5991. Selected 5346 would give 5342,
        /// which is raised to 5344. Each tag keeps the current month number with the listed year.
        /// </summary>
        public void UpdateHebYearMenu(int Month, int year)
        {

            int selectedyear = year;
            year = year - 4;
            var MaxYear = 5999;
            var minyear = 5344;

            if (year + 8 > MaxYear)
            {
                year = MaxYear - 8;
            }
            else if (year < minyear)
            {
                year = minyear;
            }
            year = Math.Max(1, year);
            foreach (ToolStripMenuItem item in HebyearMenuField.Items)
            {
                item.Text = DateMethods.GetNumberString(year, null, false, UseHebrewLettersYear);
                item.Tag = Month + "," + year;
                item.ForeColor = year == selectedyear ? System.Drawing.Color.Crimson : System.Drawing.Color.Black;
                year += 1;
            }
            HebmonthSelected = DateTime.MinValue;
            HebyearSelected = Conversions.ToDate(HebyearMenuField.Tag);


            Invalidate();
            Update();
        }
        #endregion MenuLists

        #region HebMonthAndYearOperations
        /// <summary>
        /// The menu Tag holds the date that was hit, so this runs only after MonthandYearMenuHit
        /// has set it. The new date is the first day of the chosen Hebrew month, moved back by the
        /// index of the clicked month so that this month lands where the user clicked. The
        /// selection is changed only if SetStartDate accepts the date.
        /// </summary>
        public void HebMonthClick(object sender, EventArgs e)
        {
            MonthCalendarDate previousMonth = new MonthCalendarDate(HebCalendar, Conversions.ToDate(HebmonthMenuField.Tag));

            var Monthtoset = ((ToolStripMenuItem)sender).Tag.ToString().Split(',')[0];
            var yeartoset = ((ToolStripMenuItem)sender).Tag.ToString().Split(',')[1];
            try
            {
                MonthCalendarDate calcdate = new MonthCalendarDate(HebCalendar, new DateTime(Conversions.ToInteger(yeartoset), Conversions.ToInteger(Monthtoset), 1, this.HebCalendar));
                var newDate = calcdate.AddMonths(0 - GetIndex(previousMonth.Date)).Date;
                if (SetStartDate(newDate))
                {
                    UpdateMonths();
                    SelectionStart = newDate;
                    SelectionEnd = newDate;
                    SetSelectionRange(daySelectionMode);
                    RaiseDateChanged();
                    Focus();
                    Refresh();
                }
            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// Nothing happens when the chosen year equals the current Hebrew year. Otherwise the month
        /// number is shifted for leap years: it drops by one when the source year is leap and the
        /// month is 7 or later, and rises by one when the target year is leap and the month is 7 or
        /// later. For example, month 8 of a leap year becomes 7 in a common year, month 7 of a
        /// common year becomes 8 in a leap year, and leap to leap leaves 8 unchanged.
        /// </summary>
        private void HebYearClick(object sender, EventArgs e)
        {


            MonthCalendarDate previousMonth = new MonthCalendarDate(HebCalendar, Conversions.ToDate(HebyearMenuField.Tag));
            var Monthtoset = ((ToolStripMenuItem)sender).Tag.ToString().Split(',')[0];
            var yeartoset = ((ToolStripMenuItem)sender).Tag.ToString().Split(',')[1];

            var hebcal = new JewishCalendar();
            if (hebcal.IsLeapYearFromDateTime(previousMonth.Date) && Conversions.ToDouble(Monthtoset) >= 7d)
            {
                Monthtoset = Conversions.ToString(Conversions.ToDouble(Monthtoset) - 1d);
            }
            if (hebcal.IsLeapYear(Conversions.ToInteger(yeartoset)) && Conversions.ToDouble(Monthtoset) >= 7d)
            {
                Monthtoset = Conversions.ToString(Conversions.ToDouble(Monthtoset) + 1d);
            }

            if (previousMonth.Year != Conversions.ToDouble(yeartoset))
            {
                try
                {
                    MonthCalendarDate calcdate = new MonthCalendarDate(HebCalendar, new DateTime(Conversions.ToInteger(yeartoset), Conversions.ToInteger(Monthtoset), 1, this.HebCalendar));
                    var newDate = calcdate.AddMonths(0 - GetIndex(previousMonth.Date)).Date;
                    if (SetStartDate(newDate))
                    {
                        UpdateMonths();
                        SelectionStart = newDate;
                        SelectionEnd = newDate;
                        SetSelectionRange(daySelectionMode);
                        RaiseDateChanged();
                        Focus();
                        Refresh();
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }
        /// <summary>
        /// Both close handlers clear all four menu selection markers and showingMenu, then repaint
        /// so no header stays highlighted.
        /// </summary>
        public void HebMonthMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            monthSelected = DateTime.MinValue;
            yearSelected = DateTime.MinValue;
            HebmonthSelected = DateTime.MinValue;
            HebyearSelected = DateTime.MinValue;
            showingMenu = false;
            Invalidate();
        }
        public void HebYearMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            monthSelected = DateTime.MinValue;
            yearSelected = DateTime.MinValue;
            HebmonthSelected = DateTime.MinValue;
            HebyearSelected = DateTime.MinValue;
            showingMenu = false;
            Invalidate();
        }
        internal ContextMenuStrip HebMonthMenu
        {
            get   {return HebmonthMenuField;}
        }
        internal ContextMenuStrip hebYearMenu
        {
            get{return HebyearMenuField;}
        }
        /// <summary>
        /// The month menu holds 14 items: twelve start with integer tags 1 to 12, and the last two
        /// have no tag. UpdateHebMonthMenu replaces every visible tag with the "month,year" string
        /// that HebMonthClick splits, so it must run before any item can be clicked.
        /// </summary>
        public ContextMenuStrip HebmonthMenuField;
        private ToolStripMenuItem HebtsmiJan;
        private ToolStripMenuItem HebtsmiFeb;
        private ToolStripMenuItem HebtsmiMar;
        private ToolStripMenuItem HebtsmiApr;
        private ToolStripMenuItem HebtsmiMay;
        private ToolStripMenuItem HebtsmiJun;
        private ToolStripMenuItem HebtsmiJul;
        private ToolStripMenuItem HebtsmiAug;
        private ToolStripMenuItem HebtsmiSep;
        private ToolStripMenuItem HebtsmiOct;
        private ToolStripMenuItem HebtsmiNov;
        private ToolStripMenuItem HebtsmiDez;
        public ContextMenuStrip HebyearMenuField;
        private ToolStripMenuItem HebtsmiYear1;
        private ToolStripMenuItem HebtsmiYear2;
        private ToolStripMenuItem HebtsmiYear3;
        private ToolStripMenuItem HebtsmiYear4;
        private ToolStripMenuItem HebtsmiYear5;
        private ToolStripMenuItem HebtsmiYear6;
        private ToolStripMenuItem HebtsmiYear7;
        private ToolStripMenuItem HebtsmiYear8;
        private ToolStripMenuItem HebtsmiYear9;
        private ToolStripMenuItem HebtsmiA1;
        private ToolStripMenuItem HebtsmiA2;

        private System.ComponentModel.IContainer hebcomponents;
        /// <summary>
        /// Called from FinshNew. Builds both Hebrew menus inside hebcomponents and wires each item
        /// to the click handlers and each menu to its Closed handler. Texts and tags are filled
        /// later by UpdateHebMonthMenu and UpdateHebYearMenu just before a menu is shown.
        /// </summary>
        public void hebInitializeComponent()
        {

            this.hebcomponents = new System.ComponentModel.Container();
            this.HebmonthMenuField = new System.Windows.Forms.ContextMenuStrip(this.hebcomponents);
            this.HebtsmiJan = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiFeb = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiMar = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiApr = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiMay = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiJun = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiJul = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiAug = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiSep = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiOct = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiNov = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiDez = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiA1 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiA2 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebyearMenuField = new System.Windows.Forms.ContextMenuStrip(this.hebcomponents);
            this.HebtsmiYear1 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiYear2 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiYear3 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiYear4 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiYear5 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiYear6 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiYear7 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiYear8 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebtsmiYear9 = new System.Windows.Forms.ToolStripMenuItem();
            this.HebmonthMenuField.SuspendLayout();
            this.HebyearMenuField.SuspendLayout();
            this.SuspendLayout();
            //
            //hebmonthMenu
            //
            this.HebmonthMenuField.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.HebtsmiJan,
    this.HebtsmiFeb,
    this.HebtsmiMar,
    this.HebtsmiApr,
    this.HebtsmiMay,
    this.HebtsmiJun,
    this.HebtsmiJul,
    this.HebtsmiAug,
    this.HebtsmiSep,
    this.HebtsmiOct,
    this.HebtsmiNov,
    this.HebtsmiDez,
    this.HebtsmiA1,
    this.HebtsmiA2});
            this.HebmonthMenuField.Name = "HebmonthMenu";
            this.HebmonthMenuField.ShowImageMargin = false;
            this.HebmonthMenuField.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.HebmonthMenuField.ShowCheckMargin = false;
            this.HebmonthMenuField.Size = new System.Drawing.Size(54, 312);
            this.HebmonthMenuField.Closed += this.HebMonthMenuClosed;
            //
            //hebtsmiJan
            //
            this.HebtsmiJan.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiJan.Tag = 1;
            this.HebtsmiJan.Click += this.HebMonthClick;
            //
            //hebtsmiFeb
            //
            this.HebtsmiFeb.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiFeb.Tag = 2;
            this.HebtsmiFeb.Click += this.HebMonthClick;
            //
            //hebtsmiMar
            //
            this.HebtsmiMar.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiMar.Tag = 3;
            this.HebtsmiMar.Click += this.HebMonthClick;
            //
            //hebtsmiApr
            //
            this.HebtsmiApr.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiApr.Tag = 4;
            this.HebtsmiApr.Click += this.HebMonthClick;
            //
            //hebtsmiMay
            //
            this.HebtsmiMay.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiMay.Tag = 5;
            this.HebtsmiMay.Click += this.HebMonthClick;
            //
            //hebtsmiJun
            //
            this.HebtsmiJun.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiJun.Tag = 6;
            this.HebtsmiJun.Click += this.HebMonthClick;
            //
            //hebtsmiJul
            //
            this.HebtsmiJul.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiJul.Tag = 7;
            this.HebtsmiJul.Click += this.HebMonthClick;
            //
            //hebtsmiAug
            //
            this.HebtsmiAug.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiAug.Tag = 8;
            this.HebtsmiAug.Click += this.HebMonthClick;
            //
            //hebtsmiSep
            //
            this.HebtsmiSep.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiSep.Tag = 9;
            this.HebtsmiSep.Click += this.HebMonthClick;
            //
            //hebtsmiOct
            //
            this.HebtsmiOct.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiOct.Tag = 10;
            this.HebtsmiOct.Click += this.HebMonthClick;
            //
            //hebtsmiNov
            //
            this.HebtsmiNov.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiNov.Tag = 11;
            this.HebtsmiNov.Click += this.HebMonthClick;
            //
            //hebtsmiDez
            //
            this.HebtsmiDez.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiDez.Tag = 12;
            this.HebtsmiDez.Click += this.HebMonthClick;
            //
            //hebtsmiA1
            //
            this.HebtsmiA1.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiA1.Click += this.HebMonthClick;
            //
            //hebtsmiA2
            //
            this.HebtsmiA2.Size = new System.Drawing.Size(78, 22);
            this.HebtsmiA2.Click += this.HebMonthClick;
            //
            //hebyearMenu
            //
            this.HebyearMenuField.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.HebtsmiYear1,
    this.HebtsmiYear2,
    this.HebtsmiYear3,
    this.HebtsmiYear4,
    this.HebtsmiYear5,
    this.HebtsmiYear6,
    this.HebtsmiYear7,
    this.HebtsmiYear8,
    this.HebtsmiYear9});
            this.HebyearMenuField.Name = "HebyearMenu";
            this.HebyearMenuField.ShowImageMargin = false;
            this.HebyearMenuField.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.HebyearMenuField.ShowItemToolTips = false;
            this.HebyearMenuField.Size = new System.Drawing.Size(54, 202);
            this.HebyearMenuField.Closed += this.HebYearMenuClosed;
            //
            //hebtsmiYear1
            //
            this.HebtsmiYear1.Size = new System.Drawing.Size(53, 22);
            this.HebtsmiYear1.Click += this.HebYearClick;
            //
            //hebtsmiYear2
            //
            this.HebtsmiYear2.Size = new System.Drawing.Size(53, 22);
            this.HebtsmiYear2.Click += this.HebYearClick;
            //
            //hebtsmiYear3
            //
            this.HebtsmiYear3.Size = new System.Drawing.Size(53, 22);
            this.HebtsmiYear3.Click += this.HebYearClick;
            //
            //hebtsmiYear4
            //
            this.HebtsmiYear4.Size = new System.Drawing.Size(53, 22);
            this.HebtsmiYear4.Click += this.HebYearClick;
            //
            //hebtsmiYear5
            //
            this.HebtsmiYear5.Size = new System.Drawing.Size(53, 22);
            this.HebtsmiYear5.Click += this.HebYearClick;
            //
            //hebtsmiYear6
            //
            this.HebtsmiYear6.Size = new System.Drawing.Size(53, 22);
            this.HebtsmiYear6.Click +=this.HebYearClick;
            //
            //hebtsmiYear7
            //
            this.HebtsmiYear7.Size = new System.Drawing.Size(53, 22);
            this.HebtsmiYear7.Click += this.HebYearClick;
            //
            //hebtsmiYear8
            //
            this.HebtsmiYear8.Size = new System.Drawing.Size(53, 22);
            this.HebtsmiYear8.Click += this.HebYearClick;
            //
            //hebtsmiYear9
            //
            this.HebtsmiYear9.Size = new System.Drawing.Size(53, 22);
            this.HebtsmiYear9.Click += this.HebYearClick;
            //
            //EngHebCalendar
            //
            this.HebmonthMenuField.ResumeLayout(false);
            this.HebyearMenuField.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion HebMonthAndYearOperations
        /// <summary>
        /// Disposes every font the control owns, including the three icon fonts and the two extra
        /// fonts. It also disposes the DateLeap window and both pickers before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (headerFontField != null)
                    headerFontField.Dispose();
                if (footerFontField != null)
                    footerFontField.Dispose();
                if (dayHeaderFontField != null)
                    dayHeaderFontField.Dispose();
                if (DayHeaderFontEngField != null)
                    DayHeaderFontEngField.Dispose();
                if (FontEngField != null)
                    FontEngField.Dispose();
                if (FontIcon1Field != null)
                    FontIcon1Field.Dispose();
                if (FontIcon2Field != null)
                    FontIcon2Field.Dispose();
                if (FontIcon3Field != null)
                    FontIcon3Field.Dispose();
                DateLeap.Dispose();
                EngDatePicker.Dispose();
                HebDatePicker.Dispose();
                TodayButton.Click -=(_, __)=> this.TodayButtonClicked();
                TodayButton.MouseEnter -= TodayButtonMouseEnter;
                TodayButton.MouseLeave -= TodayButtonMouseLeave;
                TodayButton.Paint -= TodayButtonPaint;
            }
            base.Dispose(disposing);
        }
    }
}
