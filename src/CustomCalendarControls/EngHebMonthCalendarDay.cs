/*
 * Builds and lays out the content of one day cell in a calendar that shows a civil date next to a
 * Hebrew date. Text methods such as EngDay, HebDay, YomTov, Parsha, Omer and CombinedInfo each
 * work out one label from the parent calendar's options and store it. Size and bounds methods then
 * measure those labels with TextRenderer and stack them top to bottom: the day-number row, a
 * one-pixel line, icons on the left, the Parsha or Yom Tov block, a bold line, a spare area shared
 * by the combined info and user text, and a US holiday line at the bottom. Every one of these
 * methods caches its result in a private field, and passing Reset true recomputes it. Mouse-over
 * properties raise enter and leave events on the parent, show a tooltip when text is cut off, and
 * repaint the calendar.
 */
using System;
using System.Drawing;
using Microsoft.VisualBasic.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CustomCalendarControls
{
    /// <summary>
    /// Each Name(Reset) member follows one pattern: return the NameField cache unless it is still
    /// unset or Reset is true, otherwise compute, store and return. Most computations call other
    /// cached members with Reset false, so a value that depends on stale inputs must be reset in
    /// dependency order, as RectangleAndSizeReSetter does.
    /// </summary>
    public class EngHebMonthCalendarDay : MonthCalendarDay
    {
        /// <summary>
        /// Set once in the constructor. All fonts, display options and the shared HDF and JC
        /// objects are read through it, so a changed option shows up in this day only once the
        /// matching cached value is recomputed.
        /// </summary>
        public EngHebCalendar ParentCalendar;

        /// <summary>
        /// Created per day in the constructor and filled in by the parent's OnSetImageDraw.
        /// Supplies UserText, UserTextColor and the icon characters and visibility rules that the
        /// layout and tooltips read.
        /// </summary>
        public DrawDayEventArgs DrawDayEventArgs;

        /// <summary>
        /// Holds the last tooltip shown for the user text. It is disposed before a replacement is
        /// created and closed with DoClose when the mouse leaves.
        /// </summary>
        private CustomToolTip.Form CustomToolTipUserText;

        /// <summary>
        /// Holds the last tooltip shown for the combined info block. It follows the same
        /// dispose-then-replace and DoClose-on-leave handling as the user text tooltip.
        /// </summary>
        private CustomToolTip.Form CustomToolTipCombinedInfo;

        /// <summary>
        /// Holds the last tooltip shown for the US holiday line. It is handled the same way as the
        /// other two tooltips.
        /// </summary>
        private CustomToolTip.Form CustomToolTipUSHoliday;

        /// <summary>
        /// String caches treat null as "not computed yet". A method that stores null, such as
        /// RoshChodesh on an ordinary day, therefore computes again on every call, while an empty
        /// string stays cached.
        /// </summary>
        private string EngDayField;

        private string HebDayField;

        private string YomTovField;

        private string ParshaField;

        private string SpecialParshaField;

        private string OmerField;

        private string RoshChodeshField;

        private string TalUmatarField;

        private string BirkasHachamahField;

        private string USHolidayField;

        private string YomTovNotAssurBemelachaField;

        private string CombinedInfoField;

        /// <summary>
        /// Size caches use Size.IsEmpty, which is true only when width and height are both zero, as
        /// "not computed yet". A measured zero size is therefore measured again on the next call.
        /// </summary>
        private Size EngDaySizeField;

        private Size HebDaySizeField;

        private Size ParshaYomTovSizeField;

        /// <summary>
        /// Rectangle caches use Rectangle.IsEmpty, which is true only when X, Y, Width and Height
        /// are all zero. The default rectangle stored for an absent part therefore counts as
        /// uncomputed and is worked out again on each call.
        /// </summary>
        private Rectangle EngDayBoundsField;

        private Rectangle HebDayBoundsField;

        private Rectangle DayLineBoundsField;

        private Rectangle ParshaYomTovBoundsField;

        private Rectangle USHolidayBoundsField;

        private Size USHolidaySizeField;

        private Size YomTovNotAssurBemelachaSizeField;

        private Rectangle YomTovNotAssurBemelachaBoundsField;

        private Rectangle ExtraSpaceBoundsField;

        private Size CombinedInfoSizeField;

        private Rectangle CombinedInfoBoundsField;

        private Size UserTextSizeField;

        private Rectangle UserTextBoundsField;

        /// <summary>
        /// Each backing flag for a MouseOver property is changed only through its setter, which
        /// does nothing when the value does not change. This keeps events from firing twice for the
        /// same state.
        /// </summary>
        private bool DayMouseOverField;

        private bool UserTextMouseOverField;

        private bool CombinedInfoMouseOverField;

        private bool USHolidayMouseOverField;

        private bool Icon1MouseOverField;

        private bool Icon2MouseOverField;

        private bool Icon3MouseOverField;

        /// <summary>
        /// Stays default when the icon is not drawn. MoveOverForIcons and the lower icons test for
        /// default to tell that an icon is absent.
        /// </summary>
        private Rectangle Icon1BoundsField;

        private Rectangle Icon2BoundsField;

        private Rectangle Icon3BoundsField;

        /// <summary>
        /// Takes the month so that it can reach the parent calendar. Any month whose MonthCalendar
        /// is not an EngHebCalendar makes the cast below throw InvalidCastException.
        /// </summary>
        public EngHebMonthCalendarDay(EngHebMonthCalendarMonth month, DateTime date) : base(month, date)
        {
            this.ParentCalendar = (EngHebCalendar)month.MonthCalendar;
            // Uses only the date part, so a time of day on the incoming value does not reach the
            // event handlers.
            this.DrawDayEventArgs = new DrawDayEventArgs(date.Date);
            // Gives the host a chance to set user text and icons for this date before any layout
            // is measured. The args object has to exist before this call, and every layout method
            // reads what the host put in it.
            this.ParentCalendar.OnSetImageDraw(this.DrawDayEventArgs);
        }

        /// <summary>
        /// Builds the civil-date label. Its form is chosen by UseHebrewNamesforEngMonth,
        /// UseShortEngMonth, UseDDMM, UseNumbersForMonth and UseMonthEng, and later options
        /// override earlier ones.
        /// </summary>
        public string EngDay(bool Reset = false)
        {
            if (this.EngDayField is object && !Reset) return this.EngDayField;
            // Expresses Date in ParentCalendar.EngCalendar, so Day, Month and Year below come from
            // that calendar and not from the DateTime fields.
            var ConvertedDate = new MonthCalendarDate(
                this.ParentCalendar.EngCalendar,
                Date
            );
            string DayString = DateMethods.GetNumberString(ConvertedDate.Day, null, false, false);
            string MonthString;
            // The month name comes from HebformatProvider when Hebrew names are asked for,
            // otherwise from EngformatProvider. Each offers a full or an abbreviated name
            // depending on UseShortEngMonth.
            if (this.ParentCalendar.UseHebrewNamesforEngMonth)
                MonthString = this.ParentCalendar.UseShortEngMonth
                    ? this.ParentCalendar.HebformatProvider.GetAbbreviatedMonthName(ConvertedDate.Year, ConvertedDate.Month)
                    : this.ParentCalendar.HebformatProvider.GetMonthName(ConvertedDate.Year, ConvertedDate.Month);
            else
            {
                MonthString = this.ParentCalendar.UseShortEngMonth
                    ? this.ParentCalendar.EngformatProvider.GetAbbreviatedMonthName(ConvertedDate.Year, ConvertedDate.Month)
                    : this.ParentCalendar.EngformatProvider.GetMonthName(ConvertedDate.Year, ConvertedDate.Month);
            }

            // With day string D and month name M, day-first gives D, a right-to-left mark
            // (U+200F), a space and then M. Month-first gives "M D". The mark keeps the day number
            // on the correct side when the text runs right to left.
            string ReturnString = this.ParentCalendar.UseDDMM ? DayString + "\u200F" + " " + MonthString : MonthString + " " + DayString;
            // When numbers are used for the month, the name is replaced by the month number. For
            // the 5th of month 3 this gives "5/3" day-first or "3/5" month-first.
            if (this.ParentCalendar.UseNumbersForMonth)
                ReturnString = this.ParentCalendar.UseDDMM ? DayString + "/" + Conversions.ToString(ConvertedDate.Month) : Conversions.ToString(ConvertedDate.Month) + "/" + DayString;
            // When the month is turned off, only the day string remains, overriding both forms
            // above.
            if (!this.ParentCalendar.UseMonthEng)
                ReturnString = DayString;
            this.EngDayField = ReturnString;
            return this.EngDayField;
        }

        /// <summary>
        /// Builds the Hebrew-date label from HDF and JC. The day is shown as letters or as a plain
        /// number, and the month name is appended unless UseMonthHeb is off.
        /// </summary>
        public string HebDay(bool Reset = false)
        {
            if (this.HebDayField is object && !Reset) return this.HebDayField;
            // Changes a setting on the formatter shared by the whole calendar, so every later HDF
            // call made by any day sees this value.
            this.ParentCalendar.HDF.UseGershGershayim = false;
            string ReturnString;
            // HebrewDay is either the string from HDF.FormatDayOfMonth or the integer from
            // JC.GetDayOfMonth. It is typed as object so that Operators.ConcatenateObject can join
            // either form with the month.
            object HebrewDay = this.ParentCalendar.UseHebrewLettersDays ? this.ParentCalendar.HDF.FormatDayOfMonth(Date) : (object)this.ParentCalendar.JC.GetDayOfMonth(Date);
            string HebrewMonth = this.ParentCalendar.HDF.FormatMonth(Date);
            ReturnString = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(HebrewDay, " "), HebrewMonth));
            if (!this.ParentCalendar.UseMonthHeb)
                ReturnString = Conversions.ToString(HebrewDay);
            this.HebDayField = ReturnString;
            return this.HebDayField;
        }

        /// <summary>
        /// Gets the holiday label from HDF.FormatYomTov. The Pesach and Succos intermediate-day
        /// labels are collapsed into one generic label in English or Hebrew.
        /// </summary>
        public string YomTov(bool Reset = false)
        {
            if (this.YomTovField is object && !Reset) return this.YomTovField;
            // Sets two shared formatter options just before formatting, so that the language and
            // modern-holiday choices apply to this call.
            this.ParentCalendar.HDF.HebrewFormat = this.ParentCalendar.UseHebrewNamesYomTovParsha;
            this.ParentCalendar.HDF.UseModernHolidays = this.ParentCalendar.useModernHolidays;
            string HolidayString = this.ParentCalendar.HDF.FormatYomTov(Date, this.ParentCalendar.UseIsraelYomTovParsha);
            // "Chol Hamoed Pesach" and "Chol Hamoed Succos" both become "Chol Hamoed", or "Shabbos
            // Chol Hamoed" when the date is a Saturday. Parsha and CombinedInfo compare against
            // these exact strings.
            if (Operators.CompareString(HolidayString, "Chol Hamoed Pesach", TextCompare: false) == 0 | Operators.CompareString(HolidayString, "Chol Hamoed Succos", TextCompare: false) == 0)
                HolidayString = Date.DayOfWeek == DayOfWeek.Saturday ? "Shabbos Chol Hamoed" : "Chol Hamoed";
            // The Hebrew labels get the same treatment, mapped to their Hebrew generic forms.
            if (Operators.CompareString(HolidayString, "חול המועד פסח", TextCompare: false) == 0 | Operators.CompareString(HolidayString, "חול המועד סוכות", TextCompare: false) == 0)
                HolidayString = Date.DayOfWeek == DayOfWeek.Saturday ? "שבת חול המועד" : "חול המועד";
            this.YomTovField = HolidayString;
            return this.YomTovField;
        }

        /// <summary>
        /// Gives the weekly Parsha label. On a Shabbos Chol Hamoed, the Yom Tov label takes its
        /// place.
        /// </summary>
        public string Parsha(bool Reset = false)
        {
            if (this.ParshaField is object && !Reset) return this.ParshaField;
            // Compares against both the English and the Hebrew Shabbos Chol Hamoed strings that
            // YomTov produces. The result is stored as ParshaField, so the day shows that label in
            // the Parsha area.
            if (Operators.CompareString(this.YomTov(Reset: false), "Shabbos Chol Hamoed", TextCompare: false) == 0 | Operators.CompareString(this.YomTov(Reset: false), "שבת חול המועד", TextCompare: false) == 0)
                this.ParshaField = this.YomTov(Reset: false);
            else
            {
                this.ParshaField = this.ParentCalendar.HDF.FormatParsha(Date, this.ParentCalendar.UseIsraelYomTovParsha);
            }
            return this.ParshaField;
        }

        public string SpecialParsha(bool Reset = false)
        {
            if (this.SpecialParshaField is object && !Reset) return this.SpecialParshaField;
            // Stored as returned by HDF.FormatSpecialParsha. ParshaYomTovSize appends it after " -
            // " only when it is not empty.
            this.SpecialParshaField = this.ParentCalendar.HDF.FormatSpecialParsha(Date);
            return this.SpecialParshaField;
        }

        public string Omer(bool Reset = false)
        {
            if (this.OmerField is object && !Reset) return this.OmerField;
            // CombinedInfo and YomTovNotAssurBemelacha both compare this result against the Lag
            // BaOmer strings in English and Hebrew, so those exact values decide where the label
            // appears.
            this.OmerField = this.ParentCalendar.HDF.FormatOmer(Date);
            return this.OmerField;
        }

        /// <summary>
        /// Gives the Rosh Chodesh label when JC reports day 1 or day 30 of the month, and null
        /// otherwise.
        /// </summary>
        public string RoshChodesh(bool Reset = false)
        {
            if (this.RoshChodeshField is object && !Reset) return this.RoshChodeshField;
            string RoshChodeshString = null;
            // `|` evaluates both GetDayOfMonth calls. Day 1 and day 30 both count, so a 30-day
            // month marks its last day and the next month's first day.
            if (this.ParentCalendar.JC.GetDayOfMonth(Date) == 1 | this.ParentCalendar.JC.GetDayOfMonth(Date) == 30)
                RoshChodeshString = this.ParentCalendar.UseHebrewNamesYomTovParsha ? "ראש חודש" : "Rosh Chodesh";
            // When JC identifies the day as ROSH_HASHANA, the label is cleared, so that day shows
            // only its holiday name.
            if (this.ParentCalendar.JC.GetJewishHoliday(Date, this.ParentCalendar.UseIsraelYomTovParsha) == JewishCalendar.JewishHoliday.ROSH_HASHANA)
                RoshChodeshString = null;
            this.RoshChodeshField = RoshChodeshString;
            return this.RoshChodeshField;
        }

        public string TalUmatar(bool Reset = false)
        {
            if (this.TalUmatarField is object && !Reset) return this.TalUmatarField;
            // Passes the Israel option so that the result follows the same Israel or diaspora
            // choice as the other labels.
            this.TalUmatarField = this.ParentCalendar.HDF.FormatTalUmatarStarts(Date, this.ParentCalendar.UseIsraelYomTovParsha);
            return this.TalUmatarField;
        }

        public string BirkasHachamah(bool Reset = false)
        {
            if (this.BirkasHachamahField is object && !Reset) return this.BirkasHachamahField;
            // Cached like the other labels. CombinedInfo adds it as the last line when it is not
            // empty.
            this.BirkasHachamahField = this.ParentCalendar.HDF.FormatBirkasHachamah(Date);
            return this.BirkasHachamahField;
        }

        public string USHoliday(bool Reset = false)
        {
            if (this.USHolidayField is object && !Reset) return this.USHolidayField;
            // Not gated on useUSHolidays; USHolidayBounds applies that option. The result feeds
            // the bottom line of the cell and its tooltip.
            this.USHolidayField = USHolidays.GetHoliday(Date);
            return this.USHolidayField;
        }

        /// <summary>
        /// Picks the label shown in bold under the Parsha and Yom Tov block. It is the Yom Tov name
        /// for Chanukah, Purim and Shushan Purim, and the Omer label on Lag BaOmer.
        /// </summary>
        public string YomTovNotAssurBemelacha(bool Reset = false)
        {
            if (this.YomTovNotAssurBemelachaField is object && !Reset) return this.YomTovNotAssurBemelachaField;
            // Starts as "" and never becomes null, so an ordinary day caches an empty result
            // instead of recomputing it.
            string YomTovNotAssurBemelachaString = "";
            switch (this.ParentCalendar.JC.GetJewishHoliday(Date, this.ParentCalendar.UseIsraelYomTovParsha))
            {
                case JewishCalendar.JewishHoliday.CHANUKAH:
                case JewishCalendar.JewishHoliday.SHUSHAN_PURIM:
                case JewishCalendar.JewishHoliday.PURIM:
                    {
                        YomTovNotAssurBemelachaString = this.YomTov(Reset: false);
                        break;
                    }
            }

            // Checked after the holiday switch, so a Lag BaOmer Omer label replaces any holiday
            // string chosen above.
            if (Operators.CompareString(this.Omer(Reset: false), "Lag BaOmer", TextCompare: false) == 0 | Operators.CompareString(this.Omer(Reset: false), "לג בעומר", TextCompare: false) == 0)
                YomTovNotAssurBemelachaString = this.Omer(Reset: false);
            this.YomTovNotAssurBemelachaField = YomTovNotAssurBemelachaString;
            return this.YomTovNotAssurBemelachaField;
        }

        /// <summary>
        /// Joins the small extra labels into one CRLF-separated block in a fixed order: Yom Tov,
        /// Rosh Chodesh, Omer, Tal Umatar, Birkas Hachamah. Anything already shown in another area
        /// is left out.
        /// </summary>
        public string CombinedInfo(bool Reset = false)
        {
            if (this.CombinedInfoField is object && !Reset) return this.CombinedInfoField;
            string CombinedString = "";
            // The Yom Tov name is added only when it is not empty and not already shown elsewhere.
            // That rules out a day JC marks as IsYomTovAssurBemelacha (measured in the Parsha
            // area), a day whose name matches YomTovNotAssurBemelacha (the bold line) and a day
            // whose name matches Parsha (Shabbos Chol Hamoed).
            if (Operators.CompareString(this.YomTov(Reset: false), "", TextCompare: false) != 0 && !this.ParentCalendar.JC.IsYomTovAssurBemelacha(Date, this.ParentCalendar.UseIsraelYomTovParsha) && Operators.CompareString(this.YomTov(Reset: false), this.YomTovNotAssurBemelacha(Reset: false), TextCompare: false) != 0 && Operators.CompareString(this.YomTov(Reset: false), this.Parsha(Reset: false), TextCompare: false) != 0)
                CombinedString = this.YomTov(Reset: false);
            // Operators.CompareString treats null as "", so RoshChodesh's null for an ordinary day
            // counts as empty here.
            if (Operators.CompareString(this.RoshChodesh(Reset: false), "", TextCompare: false) != 0)
                CombinedString = Operators.CompareString(CombinedString, "", TextCompare: false) != 0 ? CombinedString + "\r\n" + this.RoshChodesh(Reset: false) : this.RoshChodesh(Reset: false);
            // Lag BaOmer is left out in both languages because YomTovNotAssurBemelacha already
            // shows it.
            if (Operators.CompareString(this.Omer(Reset: false), "", TextCompare: false) != 0 && Operators.CompareString(this.Omer(Reset: false), "Lag BaOmer", TextCompare: false) != 0 && Operators.CompareString(this.Omer(Reset: false), "לג בעומר", TextCompare: false) != 0)
                CombinedString = Operators.CompareString(CombinedString, "", TextCompare: false) != 0 ? CombinedString + "\r\n" + this.Omer(Reset: false) : this.Omer(Reset: false);
            // Each later label uses the same rule: add "\r\n" only when something is already
            // there, so the block never starts or ends with a blank line.
            if (Operators.CompareString(this.TalUmatar(Reset: false), "", TextCompare: false) != 0)
                CombinedString = Operators.CompareString(CombinedString, "", TextCompare: false) != 0 ? CombinedString + "\r\n" + this.TalUmatar(Reset: false) : this.TalUmatar(Reset: false);
            if (Operators.CompareString(this.BirkasHachamah(Reset: false), "", TextCompare: false) != 0)
                CombinedString = Operators.CompareString(CombinedString, "", TextCompare: false) != 0 ? CombinedString + "\r\n" + this.BirkasHachamah(Reset: false) : this.BirkasHachamah(Reset: false);
            this.CombinedInfoField = CombinedString;
            return this.CombinedInfoField;
        }

        /// <summary>
        /// Measures EngDay without a Graphics object. EngDayBounds and HebDayBounds use the height
        /// to align the two day labels.
        /// </summary>
        private Size EngDaySize(bool Reset = false)
        {
            if (!this.EngDaySizeField.IsEmpty && !Reset) return this.EngDaySizeField;
            // When the month name is shown and the decrease style is on, the font is one point
            // smaller and Regular, so a longer label fits. Otherwise FontEng is used as it is.
            using (var SizeFont = new Font(
                this.ParentCalendar.FontEng.FontFamily,
                this.ParentCalendar.UseMonthEng & this.ParentCalendar.useDecreaseSizeStyleWhenDisplayingMonth ? this.ParentCalendar.FontEng.SizeInPoints - 1.0f : this.ParentCalendar.FontEng.SizeInPoints,
                this.ParentCalendar.UseMonthEng & this.ParentCalendar.useDecreaseSizeStyleWhenDisplayingMonth ? FontStyle.Regular : this.ParentCalendar.FontEng.Style
            ))
            {
                this.EngDaySizeField = TextRenderer.MeasureText(this.EngDay(Reset: false), SizeFont);
            }
            return this.EngDaySizeField;
        }

        /// <summary>
        /// Mirrors EngDaySize for the Hebrew label. It uses the calendar's main Font and the
        /// UseMonthHeb option.
        /// </summary>
        private Size HebDaySize(bool Reset = false)
        {
            if (!this.HebDaySizeField.IsEmpty && !Reset) return this.HebDaySizeField;
            using (var SizeFont = new Font(
                this.ParentCalendar.Font.FontFamily,
                this.ParentCalendar.UseMonthHeb & this.ParentCalendar.useDecreaseSizeStyleWhenDisplayingMonth ? this.ParentCalendar.Font.SizeInPoints - 1.0f : this.ParentCalendar.Font.SizeInPoints,
                this.ParentCalendar.UseMonthHeb & this.ParentCalendar.useDecreaseSizeStyleWhenDisplayingMonth ? FontStyle.Regular : this.ParentCalendar.Font.Style
            ))
            {
                this.HebDaySizeField = TextRenderer.MeasureText(this.HebDay(Reset: false), SizeFont);
            }
            return this.HebDaySizeField;
        }

        /// <summary>
        /// Measures the Parsha or Yom Tov text at the width the block will have once it is moved
        /// right of any icon. The height it returns sets ParshaYomTovBounds.
        /// </summary>
        public Size ParshaYomTovSize(bool Reset = false)
        {
            if (!this.ParshaYomTovSizeField.IsEmpty && !Reset) return this.ParshaYomTovSizeField;
            // Repeats the horizontal layout of ParshaYomTovBounds: 3 pixels of inset on each side,
            // starting 4 pixels below the day line. This keeps the measured width equal to the
            // drawn width.
            Rectangle newBounds = this.Bounds;
            newBounds.Y = this.DayLineBounds(Reset: false).Y + 4;
            newBounds.Width -= 6;
            newBounds.X += 3;
            // Height is still the full cell height at this point, so MoveOverForIcons tests icon
            // tops over the rest of the cell.
            int MoveOver = this.MoveOverForIcons(newBounds);
            newBounds.X += MoveOver;
            newBounds.Width -= MoveOver;
            // Hebrew text is right-aligned and English left-aligned. WordBreak with a proposed
            // height of 0 lets the measured height grow to as many wrapped lines as the width
            // needs.
            var textFlags = TextFormatFlags.WordBreak | (this.ParentCalendar.UseHebrewNamesYomTovParsha ? TextFormatFlags.Right : TextFormatFlags.Left) | TextFormatFlags.Top;
            using (var SizeFont = new Font(
                this.ParentCalendar.UseHebrewNamesYomTovParsha ? this.ParentCalendar.Font.FontFamily : this.ParentCalendar.FontEng.FontFamily,
                this.ParentCalendar.UseHebrewNamesYomTovParsha ? this.ParentCalendar.Font.SizeInPoints - 1.0f : this.ParentCalendar.FontEng.SizeInPoints - 1.0f,
                this.ParentCalendar.UseHebrewNamesYomTovParsha ? this.ParentCalendar.Font.Style : this.ParentCalendar.FontEng.Style
            ))
            using (Graphics graphics = this.ParentCalendar.CreateGraphics())
            {
                // On Saturdays the Parsha is measured, with " - " and SpecialParsha appended when
                // that is not empty.
                if (Date.DayOfWeek == DayOfWeek.Saturday)
                    this.ParshaYomTovSizeField = TextRenderer.MeasureText(
                        graphics,
                        Operators.CompareString(this.SpecialParsha(Reset: false), "", TextCompare: false) == 0 ? this.Parsha(Reset: false) : this.Parsha(Reset: false) + " - " + this.SpecialParsha(Reset: false),
                        SizeFont, new Size(newBounds.Width, 0), textFlags
                    );
                // A day JC marks as IsYomTovAssurBemelacha, with a non-empty label, is measured by
                // its Yom Tov name instead, replacing any Saturday measurement. If neither case
                // applies the field is not assigned, so a fresh day gets zero height.
                if (this.ParentCalendar.JC.IsYomTovAssurBemelacha(Date, this.ParentCalendar.UseIsraelYomTovParsha) & Operators.CompareString(this.YomTov(Reset: false), "", TextCompare: false) != 0)
                    this.ParshaYomTovSizeField = TextRenderer.MeasureText(
                        graphics,
                        this.YomTov(Reset: false),
                        SizeFont, new Size(newBounds.Width, 0), textFlags
                    );
            }
            return this.ParshaYomTovSizeField;
        }

        /// <summary>
        /// Places the civil-date label 3 pixels in from the left and 5 down, then lowers it so that
        /// its bottom lines up with the taller of the two day labels.
        /// </summary>
        public Rectangle EngDayBounds(bool Reset = false)
        {
            if (!this.EngDayBoundsField.IsEmpty && !Reset) return this.EngDayBoundsField;
            Rectangle newBounds = this.Bounds;
            newBounds.X += 3;
            newBounds.Y += 5;
            // Example: if EngDay measures 15 pixels high, HebDay 18 and Bounds.Y is 100, then Y
            // becomes 105 + 3 = 108 and the height 15. Both labels then end at 123.
            int largerHeight = Math.Max(this.EngDaySize(Reset: false).Height, this.HebDaySize(Reset: false).Height);
            if (largerHeight > this.EngDaySize(Reset: false).Height)
                newBounds.Y += largerHeight - this.EngDaySize(Reset: false).Height;
            newBounds.Height = this.EngDaySize(Reset: false).Height;
            this.EngDayBoundsField = newBounds;
            return this.EngDayBoundsField;
        }

        /// <summary>
        /// Same alignment as EngDayBounds, but X moves left by 3. The Hebrew label is drawn against
        /// the right edge, so its rectangle is shifted instead of inset.
        /// </summary>
        public Rectangle HebDayBounds(bool Reset = false)
        {
            if (!this.HebDayBoundsField.IsEmpty && !Reset) return this.HebDayBoundsField;
            Rectangle newBounds = this.Bounds;
            newBounds.X -= 3;
            newBounds.Y += 5;
            int largerHeight = Math.Max(this.EngDaySize(Reset: false).Height, this.HebDaySize(Reset: false).Height);
            if (largerHeight > this.HebDaySize(Reset: false).Height)
                newBounds.Y += largerHeight - this.HebDaySize(Reset: false).Height;
            newBounds.Height = this.HebDaySize(Reset: false).Height;
            this.HebDayBoundsField = newBounds;
            return this.HebDayBoundsField;
        }

        /// <summary>
        /// A one-pixel-high rule, 7 pixels in from each side and 2 pixels under the lower of the
        /// two day labels. Parsha, icons and everything below hang from its Y.
        /// </summary>
        public Rectangle DayLineBounds(bool Reset = false)
        {
            if (!this.DayLineBoundsField.IsEmpty && !Reset) return this.DayLineBoundsField;
            Rectangle newBounds = this.Bounds;
            newBounds.X += 7;
            // Continuing the EngDayBounds example, both labels end at 123, so the line sits at Y
            // 125 and content below it starts at 129.
            newBounds.Y = Math.Max(this.EngDayBounds(Reset: false).Bottom, this.HebDayBounds(Reset: false).Bottom) + 2;
            newBounds.Width -= 14;
            newBounds.Height = 1;
            this.DayLineBoundsField = newBounds;
            return this.DayLineBoundsField;
        }

        /// <summary>
        /// Height comes from ParshaYomTovSize, which is already worked out. MoveOverForIcons then
        /// narrows the block on the left by the width of an icon that reaches into it.
        /// </summary>
        public Rectangle ParshaYomTovBounds(bool Reset = false)
        {
            if (!this.ParshaYomTovBoundsField.IsEmpty && !Reset) return this.ParshaYomTovBoundsField;
            Rectangle newBounds = this.Bounds;
            newBounds.Y = this.DayLineBounds(Reset: false).Y + 4;
            newBounds.Width -= 6;
            newBounds.X += 3;
            newBounds.Height = this.ParshaYomTovSize(Reset: false).Height;
            int MoveOver = this.MoveOverForIcons(newBounds);
            newBounds.X += MoveOver;
            newBounds.Width -= MoveOver;
            this.ParshaYomTovBoundsField = newBounds;
            return this.ParshaYomTovBoundsField;
        }

        /// <summary>
        /// Gives the one-line strip at the bottom of the cell, or the default rectangle when US
        /// holidays are off or there is no holiday today.
        /// </summary>
        public Rectangle USHolidayBounds(bool Reset = false)
        {
            if (!this.USHolidayBoundsField.IsEmpty && !Reset) return this.USHolidayBoundsField;
            if (!this.ParentCalendar.useUSHolidays || Operators.CompareString(this.USHoliday(Reset: false), "", TextCompare: false) == 0)
            {
                this.USHolidayBoundsField = default;
                return default;
            }
            Rectangle newBounds = this.Bounds;
            newBounds.Width -= 6;
            newBounds.X += 3;
            Size checkSize;
            // "some text" is measured only to get the height of one line in the one-point-smaller
            // Regular FontEng, whatever the holiday's length.
            using (var SizeFont = new Font(this.ParentCalendar.FontEng.FontFamily, this.ParentCalendar.FontEng.SizeInPoints - 1.0f, FontStyle.Regular))
                checkSize = TextRenderer.MeasureText("some text", SizeFont);
            // Example: a cell ending at Y 220 with a 14-pixel line puts the strip at Y 204,
            // leaving 2 pixels at the bottom.
            newBounds.Y = this.Bounds.Bottom - 2 - checkSize.Height;
            newBounds.Height = checkSize.Height;
            this.USHolidayBoundsField = newBounds;
            return this.USHolidayBoundsField;
        }

        /// <summary>
        /// Measures the full holiday name wrapped to the strip's width. USHolidayHasEllipsis
        /// compares that height with the one-line strip.
        /// </summary>
        public Size USHolidaySize(bool Reset = false)
        {
            if (!this.USHolidaySizeField.IsEmpty && !Reset) return this.USHolidaySizeField;
            if (Operators.CompareString(this.USHoliday(Reset: false), "", TextCompare: false) == 0)
            {
                this.USHolidaySizeField = default;
                return default;
            }
            // TextBoxControl is included so that wrapping is measured the way a text box would
            // break the lines.
            var textFlags = TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.Top | TextFormatFlags.TextBoxControl;
            using (var SizeFont = new Font(this.ParentCalendar.FontEng.FontFamily, this.ParentCalendar.FontEng.SizeInPoints - 1.0f, FontStyle.Regular))
            using (Graphics graphics = this.ParentCalendar.CreateGraphics())
            {
                this.USHolidaySizeField = TextRenderer.MeasureText(graphics, this.USHoliday(Reset: false), SizeFont,
                    new Size(this.USHolidayBounds(Reset: false).Width, 0), textFlags);
            }
            return this.USHolidaySizeField;
        }

        /// <summary>
        /// True when the wrapped holiday name is taller than the one-line strip, meaning the drawn
        /// text is cut off. USHolidayMouseOver shows the tooltip only in that case.
        /// </summary>
        public bool USHolidayHasEllipsis()
        {
            if (Operators.CompareString(this.USHoliday(Reset: false), "", TextCompare: false) == 0) return false;
            if (this.USHolidaySize(Reset: false).Height > this.USHolidayBounds(Reset: false).Height) return true;
            return false;
        }

        /// <summary>
        /// Measures the bold line that sits directly under the Parsha and Yom Tov block. It uses
        /// the same icon-adjusted width as that block, and Bold replaces the font's own style.
        /// </summary>
        public Size YomTovNotAssurBemelachaSize(bool Reset = false)
        {
            if (!this.YomTovNotAssurBemelachaSizeField.IsEmpty && !Reset) return this.YomTovNotAssurBemelachaSizeField;
            Rectangle newBounds = this.Bounds;
            newBounds.Y = this.ParshaYomTovBounds(Reset: false).Bottom;
            newBounds.Width -= 6;
            newBounds.X += 3;
            int MoveOver = this.MoveOverForIcons(newBounds);
            newBounds.X += MoveOver;
            newBounds.Width -= MoveOver;
            var textFlags = TextFormatFlags.WordBreak | (this.ParentCalendar.UseHebrewNamesYomTovParsha ? TextFormatFlags.Right : TextFormatFlags.Left) | TextFormatFlags.Top;
            using (var SizeFont = new Font(
                this.ParentCalendar.UseHebrewNamesYomTovParsha ? this.ParentCalendar.Font.FontFamily : this.ParentCalendar.FontEng.FontFamily,
                this.ParentCalendar.UseHebrewNamesYomTovParsha ? this.ParentCalendar.Font.SizeInPoints - 1.0f : this.ParentCalendar.FontEng.SizeInPoints - 1.0f,
                FontStyle.Bold
            ))
            using (Graphics graphics = this.ParentCalendar.CreateGraphics())
            {
                this.YomTovNotAssurBemelachaSizeField = TextRenderer.MeasureText(graphics, this.YomTovNotAssurBemelacha(Reset: false),
                    SizeFont, new Size(newBounds.Width, 0), textFlags);
            }
            return this.YomTovNotAssurBemelachaSizeField;
        }

        /// <summary>
        /// Starts at the bottom of ParshaYomTovBounds. When the bold label is empty its height is
        /// whatever empty text measures, and the spare area below starts from its bottom.
        /// </summary>
        public Rectangle YomTovNotAssurBemelachaBounds(bool Reset = false)
        {
            if (!this.YomTovNotAssurBemelachaBoundsField.IsEmpty && !Reset) return this.YomTovNotAssurBemelachaBoundsField;
            Rectangle newBounds = this.Bounds;
            newBounds.Y = this.ParshaYomTovBounds(Reset: false).Bottom;
            newBounds.Width -= 6;
            newBounds.X += 3;
            newBounds.Height = this.YomTovNotAssurBemelachaSize(Reset: false).Height;
            int MoveOver = this.MoveOverForIcons(newBounds);
            newBounds.X += MoveOver;
            newBounds.Width -= MoveOver;
            this.YomTovNotAssurBemelachaBoundsField = newBounds;
            return this.YomTovNotAssurBemelachaBoundsField;
        }

        /// <summary>
        /// The spare area between the bold line and the US holiday strip. CombinedInfoBounds and
        /// UserTextBounds split it, and its width sets how their text wraps.
        /// </summary>
        private Rectangle ExtraSpaceBounds(bool Reset = false)
        {
            if (!this.ExtraSpaceBoundsField.IsEmpty && !Reset) return this.ExtraSpaceBoundsField;
            Rectangle newBounds;
            newBounds = this.Bounds;
            newBounds.Y = this.YomTovNotAssurBemelachaBounds(Reset: false).Bottom;
            newBounds.Width -= 6;
            newBounds.X += 3;
            // Example: Bounds.Y is 100 and Height 120, and the bold line ends at 160. Then 60
            // pixels are used and 60 remain. With a 14-pixel US holiday strip the area is 60 − 14
            // − 2 = 44 pixels high.
            int usedHeight = this.YomTovNotAssurBemelachaBounds(Reset: false).Bottom - this.Bounds.Y;
            int remainingHeight = this.Bounds.Height - usedHeight;
            // USHolidayBounds returns the default rectangle when no strip is drawn, so only the
            // 2-pixel margin is taken off then.
            newBounds.Height = remainingHeight - this.USHolidayBounds().Height - 2;
            int MoveOver = this.MoveOverForIcons(newBounds);
            newBounds.X += MoveOver;
            newBounds.Width -= MoveOver;
            this.ExtraSpaceBoundsField = newBounds;
            return this.ExtraSpaceBoundsField;
        }

        /// <summary>
        /// Measures CombinedInfo wrapped to the spare area's width. Hebrew uses the main Font two
        /// points smaller and English uses FontEng one point smaller, matching the tooltip fonts.
        /// </summary>
        public Size CombinedInfoSize(bool Reset = false)
        {
            if (!this.CombinedInfoSizeField.IsEmpty && !Reset) return this.CombinedInfoSizeField;
            // An empty block gives the default size, so CombinedInfoBounds gets height 0 and the
            // user text can take the whole spare area.
            if (Operators.CompareString(this.CombinedInfo(Reset: false), "", TextCompare: false) == 0)
            {
                this.CombinedInfoSizeField = default;
                return default;
            }

            var textFlags = TextFormatFlags.WordBreak | TextFormatFlags.Top | (this.ParentCalendar.UseHebrewNamesYomTovParsha ? TextFormatFlags.Right : TextFormatFlags.Left) | TextFormatFlags.TextBoxControl;
            using (var SizeFont = new Font(
                this.ParentCalendar.UseHebrewNamesYomTovParsha ? this.ParentCalendar.Font.FontFamily : this.ParentCalendar.FontEng.FontFamily,
                this.ParentCalendar.UseHebrewNamesYomTovParsha ? this.ParentCalendar.Font.SizeInPoints - 2.0f : this.ParentCalendar.FontEng.SizeInPoints - 1.0f,
                FontStyle.Regular
            ))
            using (Graphics graphics = this.ParentCalendar.CreateGraphics())
            {
                this.CombinedInfoSizeField = TextRenderer.MeasureText(graphics, this.CombinedInfo(Reset: false), SizeFont,
                    new Size(this.ExtraSpaceBounds(Reset: false).Width, 0), textFlags);
            }
            return this.CombinedInfoSizeField;
        }

        /// <summary>
        /// Decides how much of the spare area the combined info gets. When user text is present it
        /// is capped at half of the spare area, otherwise at all of it. UserTextBounds takes
        /// whatever is left.
        /// </summary>
        public Rectangle CombinedInfoBounds(bool Reset = false)
        {
            var returnValue = default(Rectangle);
            if (!returnValue.IsEmpty && !Reset) return returnValue;
            Rectangle calcBounds = this.ExtraSpaceBounds(Reset: false);
            Rectangle extraSpace = calcBounds;
            Size combinedInfoSize = this.CombinedInfoSize(Reset: false);
            // Operators.CompareString treats null UserText as "", so an unset user text follows
            // the branch without user text.
            if (Operators.CompareString(this.DrawDayEventArgs.UserText, "", TextCompare: false) != 0)
            {
                // Example: the spare area is 44 high and the info measures 30. 30 is more than 22,
                // so the info gets Math.Round(22.0) = 22. Math.Round rounds halves to even, so a
                // 45-pixel area also gives 22.
                if (combinedInfoSize.Height > extraSpace.Height / 2.0)
                {
                    calcBounds.Height = (int)Math.Round(extraSpace.Height / 2.0);
                    // Two or more carriage returns mean at least three lines. The height is then
                    // reduced by the font's point size minus one or two, so that a cut-off block
                    // ends on a line boundary. With a 9-point FontEng, 22 becomes 14.
                    if (Regex.Matches(this.CombinedInfo(Reset: false), "\r").Count > 1)
                        calcBounds.Height = (int)Math.Round(calcBounds.Height - (this.ParentCalendar.UseHebrewNamesYomTovParsha ? this.ParentCalendar.Font.SizeInPoints - 2.0f : this.ParentCalendar.FontEng.SizeInPoints - 1.0f));
                }
                else
                {
                    calcBounds.Height = combinedInfoSize.Height;
                }
            }
            else
            {
                // Without user text, the info takes its own height up to the full spare area.
                // Anything taller is cut off, and CombinedInfoHasEllipsis then reports true.
                if (combinedInfoSize.Height > extraSpace.Height)
                    calcBounds.Height = extraSpace.Height;
                else
                {
                    calcBounds.Height = combinedInfoSize.Height;
                }
            }
            returnValue = calcBounds;
            this.CombinedInfoBoundsField = returnValue;
            return this.CombinedInfoBoundsField;
        }

        /// <summary>
        /// True when the measured block is taller than the height it was given.
        /// CombinedInfoMouseOver shows the full text in a tooltip only in that case.
        /// </summary>
        public bool CombinedInfoHasEllipsis()
        {
            if (Operators.CompareString(this.CombinedInfo(Reset: false), "", TextCompare: false) == 0) return false;
            if (this.CombinedInfoSize(Reset: false).Height > this.CombinedInfoBounds(Reset: false).Height) return true;
            return false;
        }

        /// <summary>
        /// Treats user text as English only when its first character is an ASCII letter. Text
        /// starting with a digit, punctuation or a Hebrew letter is handled as Hebrew.
        /// </summary>
        public bool UserTextIsEng()
        {
            if (Operators.CompareString(this.DrawDayEventArgs.UserText, "", TextCompare: false) == 0) return false;
            string TestChar = this.DrawDayEventArgs.UserText.Substring(0, 1);
            // `|` binds tighter than `&&`, so this reads as c >= 'A' && (c <= 'Z' | c >= 'a') && c
            // <= 'z'. That still accepts exactly A–Z and a–z.
            return TestChar[0] >= 'A' && TestChar[0] <= 'Z' | TestChar[0] >= 'a' && TestChar[0] <= 'z';
        }

        /// <summary>
        /// Measures UserText wrapped to the spare area's width. English text is left-aligned in
        /// FontEng one point smaller, and other text is right-aligned in Font two points smaller.
        /// </summary>
        private Size UserTextSize(bool Reset = false)
        {
            if (!this.UserTextSizeField.IsEmpty && !Reset) return this.UserTextSizeField;
            // Returns the default size without storing it, so empty user text is checked again on
            // every call.
            if (Operators.CompareString(this.DrawDayEventArgs.UserText, "", TextCompare: false) == 0)
            {
                return default;
            }
            var textFlags = TextFormatFlags.WordBreak | (this.UserTextIsEng() ? TextFormatFlags.Left : TextFormatFlags.Right) | TextFormatFlags.Top | TextFormatFlags.TextBoxControl;
            using (var SizeFont = new Font(
                this.UserTextIsEng() ? this.ParentCalendar.FontEng.FontFamily : this.ParentCalendar.Font.FontFamily,
                this.UserTextIsEng() ? this.ParentCalendar.FontEng.SizeInPoints - 1.0f : this.ParentCalendar.Font.SizeInPoints - 2.0f,
                FontStyle.Regular
            ))
            using (Graphics graphics = this.ParentCalendar.CreateGraphics())
            {
                this.UserTextSizeField = TextRenderer.MeasureText(graphics, this.DrawDayEventArgs.UserText, SizeFont,
                    new Size(this.ExtraSpaceBounds(Reset: false).Width, 0), textFlags);
            }
            return this.UserTextSizeField;
        }

        /// <summary>
        /// Places the user text directly below the combined info, inside the spare area. Its height
        /// is what remains, capped at the text's own measured height.
        /// </summary>
        public Rectangle UserTextBounds(bool Reset = false)
        {
            if (!this.UserTextBoundsField.IsEmpty && !Reset) return this.UserTextBoundsField;
            if (Operators.CompareString(this.DrawDayEventArgs.UserText, "", TextCompare: false) == 0)
            {
                return default;
            }
            else
            {
                Rectangle calcBounds = this.ExtraSpaceBounds(Reset: false);
                // Example: the spare area is 44 high starting at Y 160 and the info takes 22. The
                // user text then starts at Y 182 and gets at most 22 pixels.
                calcBounds.Y = this.CombinedInfoBounds(Reset: false).Bottom;
                calcBounds.Height -= this.CombinedInfoBounds(Reset: false).Height;
                // The cap keeps the rectangle, which is also the hover area, no taller than the
                // text. UserTextHasEllipsis compares against it.
                if (calcBounds.Height > this.UserTextSize(Reset: false).Height)
                    calcBounds.Height = this.UserTextSize(Reset: false).Height;
                this.UserTextBoundsField = calcBounds;
            }
            return this.UserTextBoundsField;
        }

        /// <summary>
        /// True when the measured user text is taller than its rectangle. UserTextMouseOver shows
        /// the full text in a tooltip only then.
        /// </summary>
        public bool UserTextHasEllipsis()
        {
            if (Operators.CompareString(this.DrawDayEventArgs.UserText, "", TextCompare: false) == 0) return false;
            if (this.UserTextSize(Reset: false).Height > this.UserTextBounds(Reset: false).Height) return true;
            return false;
        }

        public bool HasCandleLighting
        {
            get
            {
                // Asks JC each time instead of caching, so the answer always follows the current
                // Israel option.
                return this.ParentCalendar.JC.hasCandleLighting(Date, this.ParentCalendar.UseIsraelYomTovParsha);
            }
        }

        /// <summary>
        /// Hover state for the whole day cell. Hovering can change which icons are drawn, so every
        /// change rebuilds the layout before the event is raised.
        /// </summary>
        public bool DayMouseOver
        {
            get
            {
                return this.DayMouseOverField;
            }

            set
            {
                if (value == this.DayMouseOverField)
                    return;
                this.DayMouseOverField = value;
                // DrawIcon1 to DrawIcon3 can depend on MouseOver, so icon rectangles and the text
                // shifted around them are recomputed first. Handlers then see the updated layout.
                this.RectangleAndSizeReSetter();
                if (value)
                    this.ParentCalendar.OnHebEngDayMouseEnter(new DayMouseEventArgs(Date, this, DayMouseEventArgs.Daypart.Day));
                else
                {
                    this.ParentCalendar.OnHebEngDayMouseLeave(new DayMouseEventArgs(Date, this, DayMouseEventArgs.Daypart.Day));
                }
            }
        }

        /// <summary>
        /// Recomputes the layout that depends on icon visibility and user text, in dependency
        /// order. Icons come first because MoveOverForIcons reads them. Each Size comes before its
        /// Bounds, ExtraSpaceBounds comes before the measurements that use its width, and
        /// CombinedInfoBounds comes before UserTextBounds.
        /// </summary>
        public void RectangleAndSizeReSetter()
        {
            this.Icon1Bounds(true);
            this.Icon2Bounds(true);
            this.Icon3Bounds(true);
            this.ParshaYomTovSize(true);
            this.ParshaYomTovBounds(true);
            this.YomTovNotAssurBemelachaSize(true);
            this.YomTovNotAssurBemelachaBounds(true);
            this.USHolidayBounds(true);
            this.ExtraSpaceBounds(true);
            this.CombinedInfoSize(true);
            this.UserTextSize(true);
            this.CombinedInfoBounds(true);
            this.UserTextBounds(true);
        }

        /// <summary>
        /// Hover state for the user text area. On enter it raises the event and, if the text is cut
        /// off, opens a tooltip with the full text. On leave it raises the leave event and closes
        /// the tooltip. The calendar is repainted either way.
        /// </summary>
        public bool UserTextMouseOver
        {
            get
            {
                return this.UserTextMouseOverField;
            }

            set
            {
                if (value == this.UserTextMouseOverField)
                    return;
                this.UserTextMouseOverField = value;
                if (value)
                {
                    this.ParentCalendar.OnHebEngDayMouseEnter(new DayMouseEventArgs(Date, this, DayMouseEventArgs.Daypart.UserText));
                    // The tooltip appears only when the text does not fit its rectangle. Fully
                    // visible text gets just the event.
                    if (this.UserTextHasEllipsis())
                    {
                        // Inserts a line break after each whitespace character that follows ten
                        // non-newline characters. For example "abcdefghij klm" becomes "abcdefghij
                        // \r\nklm", which keeps the tooltip narrow.
                        var re = new Regex(@"(.{10}\s)");
                        string UserTextWithReturns = re.Replace(this.DrawDayEventArgs.UserText, "$1" + "\r\n");
                        // Any earlier tooltip is disposed before a new one is created, so only one
                        // user text tooltip is open at a time.
                        if (this.CustomToolTipUserText is object)
                            this.CustomToolTipUserText.Dispose();
                        CustomToolTip.Form.Alignment TopAlignment;
                        Point TTLocation;
                        // Both branches anchor the tooltip at the top-right corner of the user
                        // text rectangle in screen coordinates, aligned Left.
                        if (!this.UserTextIsEng())
                        {
                            TopAlignment = CustomToolTip.Form.Alignment.Left;
                            TTLocation = new Point(this.ParentCalendar.RectangleToScreen(this.UserTextBounds(Reset: false)).Right, this.ParentCalendar.RectangleToScreen(this.UserTextBounds(Reset: false)).Y);
                        }
                        else
                        {
                            TopAlignment = CustomToolTip.Form.Alignment.Left;
                            TTLocation = new Point(this.ParentCalendar.RectangleToScreen(this.UserTextBounds(Reset: false)).Right, this.ParentCalendar.RectangleToScreen(this.UserTextBounds(Reset: false)).Y);
                        }

                        // The tooltip background brush uses the host's UserTextColor. The text
                        // font follows UserTextIsEng, like UserTextSize.
                        using (var CTTUserTextBackBrush = new SolidBrush(this.DrawDayEventArgs.UserTextColor))
                        using (var SmallHebFont = new Font(
                            this.ParentCalendar.Font.FontFamily,
                            this.ParentCalendar.Font.SizeInPoints - 2.0f,
                            FontStyle.Regular
                        ))
                        using (var MediumEngFont = new Font(
                            this.ParentCalendar.FontEng.FontFamily,
                            this.ParentCalendar.FontEng.SizeInPoints - 1.0f,
                            FontStyle.Regular
                        ))
                        {
                            // Text alignment inside the tooltip follows the language of the text:
                            // Left for English, Right otherwise. The remaining arguments are
                            // passed as they are.
                            this.CustomToolTipUserText = new CustomToolTip.Form("", UserTextWithReturns, "", null, TTLocation, TopAlignment,
                                this.UserTextIsEng() ? CustomToolTip.Form.Alignment.Left : CustomToolTip.Form.Alignment.Right, 0, 0, null,
                                this.UserTextIsEng() ? MediumEngFont : SmallHebFont,
                                null, CTTUserTextBackBrush, null, false, 3000, 60);
                        }
                    }
                }
                else
                {
                    this.ParentCalendar.OnHebEngDayMouseLeave(new DayMouseEventArgs(Date, this, DayMouseEventArgs.Daypart.UserText));
                    if (this.CustomToolTipUserText is object)
                        this.CustomToolTipUserText.DoClose();
                }

                // The repaint runs on both enter and leave, so hover styling drawn by the calendar
                // follows the new state.
                this.ParentCalendar.Refresh();
            }
        }

        /// <summary>
        /// Hover state for the combined info block. It shows a tooltip with the full CombinedInfo
        /// when the block is cut off and closes it on leave. Unlike the other areas it raises no
        /// enter or leave event.
        /// </summary>
        public bool CombinedInfoMouseOver
        {
            get
            {
                return this.CombinedInfoMouseOverField;
            }

            set
            {
                if (value == this.CombinedInfoMouseOverField)
                    return;
                this.CombinedInfoMouseOverField = value;
                if (value)
                {
                    // Cut-off is decided by CombinedInfoHasEllipsis, which compares the measured
                    // size with the height CombinedInfoBounds gave it.
                    if (this.CombinedInfoHasEllipsis())
                    {
                        if (this.CustomToolTipCombinedInfo is object)
                            this.CustomToolTipCombinedInfo.Dispose();
                        CustomToolTip.Form.Alignment TopAlignment;
                        Point TTLocation;
                        if (this.ParentCalendar.UseHebrewNamesYomTovParsha)
                        {
                            TopAlignment = CustomToolTip.Form.Alignment.Left;
                            TTLocation = new Point(this.ParentCalendar.RectangleToScreen(this.CombinedInfoBounds(Reset: false)).Right, this.ParentCalendar.RectangleToScreen(this.CombinedInfoBounds(Reset: false)).Y);
                        }
                        else
                        {
                            TopAlignment = CustomToolTip.Form.Alignment.Left;
                            TTLocation = new Point(this.ParentCalendar.RectangleToScreen(this.CombinedInfoBounds(Reset: false)).Right, this.ParentCalendar.RectangleToScreen(this.CombinedInfoBounds(Reset: false)).Y);
                        }

                        using (var BlackBrush = new SolidBrush(Color.Black))
                        using (var SmallHebFont = new Font(
                            this.ParentCalendar.Font.FontFamily,
                            this.ParentCalendar.Font.SizeInPoints - 2.0f,
                            FontStyle.Regular
                        ))
                        using (var MediumEngFont = new Font(
                            this.ParentCalendar.FontEng.FontFamily,
                            this.ParentCalendar.FontEng.SizeInPoints - 1.0f,
                            FontStyle.Regular
                        ))
                        {
                            // Font and text alignment follow UseHebrewNamesYomTovParsha: the
                            // smaller Hebrew font right-aligned, or the English font left-aligned,
                            // with a black background brush.
                            this.CustomToolTipCombinedInfo = new CustomToolTip.Form("", this.CombinedInfo(Reset: false), "", null, TTLocation, TopAlignment,
                                this.ParentCalendar.UseHebrewNamesYomTovParsha ? CustomToolTip.Form.Alignment.Right : CustomToolTip.Form.Alignment.Left, 0, 0, null,
                                this.ParentCalendar.UseHebrewNamesYomTovParsha ? SmallHebFont : MediumEngFont,
                                null, BlackBrush, null, false, 3000, 60);
                        }
                    }
                }
                else
                {
                    if (this.CustomToolTipCombinedInfo is object)
                        this.CustomToolTipCombinedInfo.DoClose();
                }

                this.ParentCalendar.Refresh();
            }
        }

        /// <summary>
        /// Hover state for the US holiday strip. It works like CombinedInfoMouseOver, but always
        /// uses the English font, since the holiday text comes from USHolidays.
        /// </summary>
        public bool USHolidayMouseOver
        {
            get
            {
                return this.USHolidayMouseOverField;
            }

            set
            {
                if (value == this.USHolidayMouseOverField)
                    return;
                this.USHolidayMouseOverField = value;
                if (value)
                {
                    // The strip is one line high, so a holiday name that wraps to a second line
                    // triggers the tooltip.
                    if (this.USHolidayHasEllipsis())
                    {
                        if (this.CustomToolTipUSHoliday is object)
                            this.CustomToolTipUSHoliday.Dispose();
                        CustomToolTip.Form.Alignment TopAlignment;
                        Point TTLocation;
                        if (this.ParentCalendar.UseHebrewNamesYomTovParsha)
                        {
                            TopAlignment = CustomToolTip.Form.Alignment.Left;
                            TTLocation = new Point(this.ParentCalendar.RectangleToScreen(this.USHolidayBounds(Reset: false)).Right, this.ParentCalendar.RectangleToScreen(this.USHolidayBounds(Reset: false)).Y);
                        }
                        else
                        {
                            TopAlignment = CustomToolTip.Form.Alignment.Left;
                            TTLocation = new Point(this.ParentCalendar.RectangleToScreen(this.USHolidayBounds(Reset: false)).Right, this.ParentCalendar.RectangleToScreen(this.USHolidayBounds(Reset: false)).Y);
                        }

                        using (var BlackBrush = new SolidBrush(Color.Black))
                        using (var textFont = new Font(this.ParentCalendar.FontEng.FontFamily, this.ParentCalendar.FontEng.SizeInPoints - 1.0f, FontStyle.Regular))
                        {
                            // Tooltip text alignment follows UseHebrewNamesYomTovParsha even
                            // though the text and font are English.
                            this.CustomToolTipUSHoliday = new CustomToolTip.Form("", this.USHoliday(Reset: false), "", null, TTLocation, TopAlignment,
                                this.ParentCalendar.UseHebrewNamesYomTovParsha ? CustomToolTip.Form.Alignment.Right : CustomToolTip.Form.Alignment.Left, 0, 0, null,
                              textFont,
                                null, BlackBrush, null, false, 3000, 60);
                        }
                    }
                }
                else
                {
                    if (this.CustomToolTipUSHoliday is object)
                        this.CustomToolTipUSHoliday.DoClose();
                }

                this.ParentCalendar.Refresh();
            }
        }

        /// <summary>
        /// Hover state for the first icon. Each change raises the matching enter or leave event for
        /// Daypart.Icon1 and repaints. Icon2MouseOver and Icon3MouseOver below do the same for
        /// their icons.
        /// </summary>
        public bool Icon1MouseOver
        {
            get
            {
                return this.Icon1MouseOverField;
            }

            set
            {
                if (value == this.Icon1MouseOverField)
                    return;
                this.Icon1MouseOverField = value;
                if (value)
                    this.ParentCalendar.OnHebEngDayMouseEnter(new DayMouseEventArgs(Date, this, DayMouseEventArgs.Daypart.Icon1));
                else
                {
                    this.ParentCalendar.OnHebEngDayMouseLeave(new DayMouseEventArgs(Date, this, DayMouseEventArgs.Daypart.Icon1));
                }

                this.ParentCalendar.Refresh();
            }
        }

        public bool Icon2MouseOver
        {
            get
            {
                return this.Icon2MouseOverField;
            }

            set
            {
                if (value == this.Icon2MouseOverField)
                    return;
                this.Icon2MouseOverField = value;
                if (value)
                    this.ParentCalendar.OnHebEngDayMouseEnter(new DayMouseEventArgs(Date, this, DayMouseEventArgs.Daypart.Icon2));
                else
                {
                    this.ParentCalendar.OnHebEngDayMouseLeave(new DayMouseEventArgs(Date, this, DayMouseEventArgs.Daypart.Icon2));
                }

                this.ParentCalendar.Refresh();
            }
        }

        public bool Icon3MouseOver
        {
            get
            {
                return this.Icon3MouseOverField;
            }

            set
            {
                if (value == this.Icon3MouseOverField)
                    return;
                this.Icon3MouseOverField = value;
                if (value)
                    this.ParentCalendar.OnHebEngDayMouseEnter(new DayMouseEventArgs(Date, this, DayMouseEventArgs.Daypart.Icon3));
                else
                {
                    this.ParentCalendar.OnHebEngDayMouseLeave(new DayMouseEventArgs(Date, this, DayMouseEventArgs.Daypart.Icon3));
                }

                this.ParentCalendar.Refresh();
            }
        }

        /// <summary>
        /// Decides whether icon 1 is drawn. It needs an icon font and a non-zero character, then
        /// applies ShowIcon1: Never, Always, Over (only while hovered) or OverandSelected (while
        /// hovered or selected). DrawIcon2 and DrawIcon3 below apply the same rules to their icons.
        /// </summary>
        public bool DrawIcon1
        {
            get
            {
                if (this.ParentCalendar.FontIcon1 is null)
                    return false;
                if (this.DrawDayEventArgs.Icon1Char == 0)
                    return false;
                if (this.DrawDayEventArgs.ShowIcon1 == DrawDayEventArgs.ShowIcons.Never)
                    return false;
                if (this.DrawDayEventArgs.ShowIcon1 == DrawDayEventArgs.ShowIcons.Always)
                    return true;
                if (this.DrawDayEventArgs.ShowIcon1 == DrawDayEventArgs.ShowIcons.Over && this.MouseOver)
                    return true;
                // `&` and `|` here evaluate both sides without short-circuiting. The result is
                // true when the mode is OverandSelected and the day is selected or hovered.
                if ((this.DrawDayEventArgs.ShowIcon1 == DrawDayEventArgs.ShowIcons.OverandSelected) & (this.Selected | this.MouseOver))
                    return true;
                return false;
            }
        }

        public bool DrawIcon2
        {
            get
            {
                if (this.ParentCalendar.FontIcon2 is null)
                    return false;
                if (this.DrawDayEventArgs.Icon2Char == 0)
                    return false;
                if (this.DrawDayEventArgs.ShowIcon2 == DrawDayEventArgs.ShowIcons.Never)
                    return false;
                if (this.DrawDayEventArgs.ShowIcon2 == DrawDayEventArgs.ShowIcons.Always)
                    return true;
                if (this.DrawDayEventArgs.ShowIcon2 == DrawDayEventArgs.ShowIcons.Over && this.MouseOver)
                    return true;
                if ((this.DrawDayEventArgs.ShowIcon2 == DrawDayEventArgs.ShowIcons.OverandSelected) & (this.Selected | this.MouseOver))
                    return true;
                return false;
            }
        }

        public bool DrawIcon3
        {
            get
            {
                if (this.ParentCalendar.FontIcon3 is null)
                    return false;
                if (this.DrawDayEventArgs.Icon3Char == 0)
                    return false;
                if (this.DrawDayEventArgs.ShowIcon3 == DrawDayEventArgs.ShowIcons.Never)
                    return false;
                if (this.DrawDayEventArgs.ShowIcon3 == DrawDayEventArgs.ShowIcons.Always)
                    return true;
                if (this.DrawDayEventArgs.ShowIcon3 == DrawDayEventArgs.ShowIcons.Over && this.MouseOver)
                    return true;
                if ((this.DrawDayEventArgs.ShowIcon3 == DrawDayEventArgs.ShowIcons.OverandSelected) & (this.Selected | this.MouseOver))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Measures each visible icon character in its own font and returns the largest width and
        /// the largest height. All icons use this one size, so they line up in a column of equal
        /// slots.
        /// </summary>
        private Size IconMaxSize()
        {
            Size sizeIcon1 = new Size();
            if (this.DrawIcon1)
                sizeIcon1 = TextRenderer.MeasureText(Conversions.ToString(this.DrawDayEventArgs.Icon1Char), this.ParentCalendar.FontIcon1);
            Size sizeIcon2 = new Size();
            if (this.DrawIcon2)
                sizeIcon2 = TextRenderer.MeasureText(Conversions.ToString(this.DrawDayEventArgs.Icon2Char), this.ParentCalendar.FontIcon2);
            Size sizeIcon3 = new Size();
            if (this.DrawIcon3)
                sizeIcon3 = TextRenderer.MeasureText(Conversions.ToString(this.DrawDayEventArgs.Icon3Char), this.ParentCalendar.FontIcon3);
            var MaxSize = new Size();
            MaxSize.Width = Math.Max(Math.Max(sizeIcon1.Width, sizeIcon2.Width), sizeIcon3.Width);
            MaxSize.Height = Math.Max(Math.Max(sizeIcon1.Height, sizeIcon2.Height), sizeIcon3.Height);
            return MaxSize;
        }

        /// <summary>
        /// The first icon sits 2 pixels in from the left edge and 4 below the day line, sized by
        /// IconMaxSize. It is the default rectangle when the icon is hidden.
        /// </summary>
        public Rectangle Icon1Bounds(bool Reset = false)
        {
            if (!this.Icon1BoundsField.IsEmpty && !Reset) return this.Icon1BoundsField;
            if (!this.DrawIcon1)
            {
                this.Icon1BoundsField = default;
                return this.Icon1BoundsField;
            }

            Rectangle calcBounds = this.Bounds;
            calcBounds.Height = this.IconMaxSize().Height;
            calcBounds.Width = this.IconMaxSize().Width;
            calcBounds.X += 2;
            calcBounds.Y = this.DayLineBounds(Reset: false).Y + 4;
            this.Icon1BoundsField = calcBounds;
            return this.Icon1BoundsField;
        }
        /// <summary>
        /// Stacks under icon 1 with a 4-pixel gap, or takes the top slot when icon 1 is hidden.
        /// </summary>
        public Rectangle Icon2Bounds(bool Reset = false)
        {
            if (!this.Icon2BoundsField.IsEmpty && !Reset) return this.Icon2BoundsField;
            if (!this.DrawIcon2)
            {
                this.Icon2BoundsField = default;
                return this.Icon2BoundsField;
            }

            Rectangle calcBounds = this.Bounds;
            calcBounds.Height = this.IconMaxSize().Height;
            calcBounds.Width = this.IconMaxSize().Width;
            calcBounds.X += 2;
            // Example: the day line is at 125 and the icons are 16 high. Icon 1 sits at Y 129, so
            // icon 2 goes to 149, and icon 3 under both would go to 169.
            if (this.Icon1Bounds(Reset: false) != default)
            {
                calcBounds.Y = this.Icon1Bounds(Reset: false).Bottom + 4;
            }
            else
            {
                calcBounds.Y = this.DayLineBounds(Reset: false).Y + 4;
            }

            this.Icon2BoundsField = calcBounds;
            return this.Icon2BoundsField;
        }
        /// <summary>
        /// Stacks under the lowest visible icon above it, trying icon 2 first, then icon 1, then
        /// the top slot below the day line.
        /// </summary>
        public Rectangle Icon3Bounds(bool Reset = false)
        {
            if (!this.Icon3BoundsField.IsEmpty && !Reset) return this.Icon3BoundsField;
            if (!this.DrawIcon3)
            {
                this.Icon3BoundsField = default;
                return this.Icon3BoundsField;
            }

            Rectangle calcBounds = this.Bounds;
            calcBounds.Height = this.IconMaxSize().Height;
            calcBounds.Width = this.IconMaxSize().Width;
            calcBounds.X += 2;
            if (this.Icon2Bounds(Reset: false) != default)
            {
                calcBounds.Y = this.Icon2Bounds(Reset: false).Bottom + 4;
            }
            else if (this.Icon1Bounds(Reset: false) != default)
            {
                calcBounds.Y = this.Icon1Bounds(Reset: false).Bottom + 4;
            }
            else
            {
                calcBounds.Y = this.DayLineBounds(Reset: false).Y + 4;
            }

            this.Icon3BoundsField = calcBounds;
            return this.Icon3BoundsField;
        }

        /// <summary>
        /// Returns how far a text rectangle must move right to clear an icon: the width of the
        /// first icon, checked in order 1, 2, 3, whose top-right corner lies inside that rectangle.
        /// It returns 0 when none does.
        /// </summary>
        private int MoveOverForIcons(Rectangle TextRect)
        {
            if (this.Icon1Bounds(Reset: false) != default)
            {
                // Rectangle.Contains includes the left and top edges but not the right and bottom.
                // An icon whose top lies below the text rectangle's bottom therefore returns no
                // offset.
                if (TextRect.Contains(this.Icon1Bounds(Reset: false).Right, this.Icon1Bounds(Reset: false).Y))
                    return this.Icon1Bounds(Reset: false).Width;
            }
            if (this.Icon2Bounds(Reset: false) != default)
            {
                if (TextRect.Contains(this.Icon2Bounds(Reset: false).Right, this.Icon2Bounds(Reset: false).Y))
                    return this.Icon2Bounds(Reset: false).Width;
            }
            if (this.Icon3Bounds(Reset: false) != default)
            {
                if (TextRect.Contains(this.Icon3Bounds(Reset: false).Right, this.Icon3Bounds(Reset: false).Y))
                    return this.Icon3Bounds(Reset: false).Width;
            }
            // No visible icon reaches into the rectangle, so the text keeps its full width.
            return 0;
        }
    }
}
