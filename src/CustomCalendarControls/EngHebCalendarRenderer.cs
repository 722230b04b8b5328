/*
 * Paints a two-language month calendar by overriding the base renderer's drawing steps for
 * day-name headers, day cells, month titles and the footer. Each override first checks its
 * graphics and bounds with CheckParams and returns early on failure. Each override then reads
 * layout, fonts, flags and date helpers from the EngHebCalendar it was built with. The
 * month-header override also writes the title label rectangles back onto the month object and
 * passes the arrow hit areas to the calendar. The day override depends on every day being an
 * EngHebMonthCalendarDay, which supplies per-cell text and sub-rectangles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace CustomCalendarControls
{
    /// <summary>
    /// Renderer that draws both the English and the Hebrew or Yiddish text in every calendar area,
    /// using one shared color table.
    /// </summary>
    public class EngHebCalendarRenderer : MonthCalendarRenderer
    {
        /// <summary>
        /// The same calendar object passed to the base constructor, kept with its full type so the
        /// EngHebCalendar-specific settings, fonts and date helpers can be read.
        /// </summary>
        private EngHebCalendar monthCal;
        public bool showimege1 = false;
        public EngHebCalendarRenderer(EngHebCalendar calendar) : base(calendar)
        {
            monthCal = calendar;
        }
        /// <summary>
        /// Draws two rows of day names in the header strip: Hebrew or Yiddish on top, English
        /// below, one column of DaySize.Width per day.
        /// </summary>
        public override void DrawDayHeader(System.Drawing.Graphics g, System.Drawing.Rectangle rect)
        {
            int dayWidth = monthCal.DaySize.Width;
            // A zero or negative day width would stack every name at the same X, so the header is
            // skipped entirely.
            if (!CheckParams(g, rect) || !(dayWidth > 0)) return;
            List<string> engNames = monthCal.EngHebGetDayNames("Eng");
            List<string> hebNames = monthCal.EngHebGetDayNames(monthCal.UseYiddishDaysNames ? "Yid" : "Heb");
            // In right-to-left mode the name lists are reversed so the first day of the week lands
            // in the rightmost column.
            if (monthCal.UseRTL)
            { engNames.Reverse(); hebNames.Reverse(); }

            Rectangle xr = rect;
            xr.Width = dayWidth;
            // Shifting Y up by a quarter of the height moves the vertical center into the top
            // half. With Height 40 the rectangle starts at Y-9 and centers at Y+11.
            xr.Y -= xr.Height / 4;
            xr.Y += 1;
            xr.X += 2;
            TextFormatFlags tf;

            tf = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
            // xr is captured by the lambda, so each call advances the same rectangle one column to
            // the right.
            hebNames.ForEach(day =>
            {
                TextRenderer.DrawText(g, day, monthCal.DayHeaderFont, new Rectangle(xr.X, xr.Y, xr.Width, xr.Height), ColorTable.DayHeaderText, tf);
                xr.X += dayWidth;
            });
            // Reset to the full strip before the English row. Adding H/2 - H/4 puts the center at
            // three quarters down: with Height 40 the row starts at Y+10 and centers at Y+30.
            xr = rect;
            xr.Width = dayWidth;
            xr.Y += xr.Height / 2 - xr.Height / 4;
            xr.X += 2;

            engNames.ForEach(day =>
            {
                TextRenderer.DrawText(g, day, monthCal.DayHeaderFontEng, new Rectangle(xr.X, xr.Y, xr.Width, xr.Height), ColorTable.DayHeaderTextEng, tf);
                xr.X += dayWidth;
            });
            // With day borders on, each column outline and the bottom edge are drawn in the parent
            // form's background color, so the cells look separated by gaps. Otherwise only one
            // separator line runs along the bottom.
            if (monthCal.UseDayBorder & ColorTable.DayBorder != Color.Empty)
            {
                xr = rect;
                xr.Width = dayWidth;
                // Shrinking by one pixel keeps DrawRectangle, which paints its right and bottom
                // edges on Right and Bottom, inside the column.
                xr.Height -= 1;
                xr.Width -= 1;


                using (Pen pt = new Pen(ColorTable.BackgroundParentform))
                {
                    // Seven outlines, one per weekday, each moved along by one day width.
                    for (int i = 1; i <= 7; i++)
                    {
                        g.DrawRectangle(pt, xr);
                        xr.X += dayWidth;
                    }
                }
                using (Pen pt = new Pen(ColorTable.BackgroundParentform))
                {
                    xr = rect; g.DrawLine(pt, xr.X, xr.Bottom, xr.Right, xr.Bottom);


                }


            }

            else
            {
                // GetGrayColor receives the Enabled flag, so a disabled control can get a
                // different separator color from the same table entry.
                using (Pen pt = new Pen(GetGrayColor(monthCal.Enabled, ColorTable.MonthSeparator)))
                {
                    g.DrawLine(pt, rect.X, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                }
            }
        }
        /// <summary>
        /// Paints the day-name strip behind the header text: rounded tabs for the top row and a
        /// flat band for the English row.
        /// </summary>
        public override void DrawDayHeaderBackground(System.Drawing.Graphics g, MonthCalendarMonth month)
        {
            if (!CheckParams(g, month.DayNamesBounds)) return;
            float dayWidth = monthCal.DaySize.Width;
            Rectangle bounds = month.DayNamesBounds;
            // The top half gets one extra pixel: with a 40-pixel strip it is 21 high, and the
            // lower band below starts at +21 and is 19 high.
            bounds.Height = bounds.Height / 2 + 1;
            // With borders on, the top half is first flooded with the parent background so the
            // gaps between the rounded tabs show that color.
            if (monthCal.UseDayBorder & ColorTable.DayBorder != Color.Empty)

                MonthCalendarAbstractRenderer.FillBackground(g, bounds, ColorTable.BackgroundParentform, ColorTable.BackgroundParentform, ColorTable.DayHeaderGradientMode);
            bounds.Width = (int)(dayWidth);
            using (var sb = new SolidBrush(ColorTable.DayHeaderGradientBegin))
            {
                for (int i = 1; i <= 7; i++)
                {
                    // The radius is half the smaller side, rounded with Math.Round's default
                    // to-even rule. Width 50 and height 21 give 10.5, which rounds to 10.
                    int radius = (int)Math.Round(Math.Min(bounds.Width, bounds.Height) / 2.0);
                    // Only the top corners are rounded, so each tab sits flat on the English band
                    // below.
                    g.FillRoundedRectangle(sb, bounds, radius, RectangleEdgeFilter.TopAll);
                    bounds.X += (int)(dayWidth);
                }
            }
            // Bounds are reset to the full strip because the loop changed X and Width.
            bounds = month.DayNamesBounds;
            bounds.Y += bounds.Height / 2 + 1;
            bounds.Height = bounds.Height / 2 - 1;
            MonthCalendarAbstractRenderer.FillBackground(g, bounds, ColorTable.DayHeaderEng, ColorTable.DayHeaderEng, ColorTable.DayHeaderGradientMode);
        }
        /// <summary>
        /// Paints one day cell in layers: background, the two date numbers, a divider, holiday and
        /// weekly-portion text, combined info, user text, US holiday, icons, border and today
        /// marker.
        /// </summary>
        public override void DrawDay(System.Drawing.Graphics g, MonthCalendarDay day)
        {
            if (!CheckParams(g, day.Bounds)) return;
            // The cast throws if the calendar gives a plain MonthCalendarDay, so every day object
            // must be the EngHebMonthCalendarDay subtype.
            EngHebMonthCalendarDay engHebDay = (EngHebMonthCalendarDay)day;
            MonthCalendarColorTable ct = ColorTable;
            Rectangle dayBounds = day.Bounds;
            // Looks up a bolded entry for this calendar date, comparing Date parts so time of day
            // is ignored; IsEmpty is checked on it before any category value is used.
            BoldedDate result = monthCal.BoldedDatesCollection.Find(d => d.Value.Date == day.Date.Date);
            // Saturdays and work-forbidden festival days get their own fill first. Any mouse-over,
            // selected or category fill drawn next paints over it.
            if (day.Date.DayOfWeek == DayOfWeek.Saturday | monthCal.JC.IsYomTovAssurBemelacha(day.Date, monthCal.UseIsraelYomTovParsha)) MonthCalendarAbstractRenderer.FillBackground(g, dayBounds, ct.DayYomTovandSab, ct.DayYomTovandSab, ct.DayActiveGradientMode);
            // Only one of these three fills applies, in priority order: mouse over, then selected,
            // then a bolded category with a usable start color.
            if (day.MouseOver) MonthCalendarAbstractRenderer.FillBackground(g, dayBounds, ct.DayActiveGradientBegin, ct.DayActiveGradientEnd, ct.DayActiveGradientMode);
            else if (day.Selected) FillBackgroundInternal(g, dayBounds, ct.DaySelectedGradientBegin, ct.DaySelectedGradientEnd, ct.DaySelectedGradientMode);
            else if (!result.IsEmpty && result.Category.BackColorStart != Color.Empty & result.Category.BackColorStart != Color.Transparent)
                MonthCalendarAbstractRenderer.FillBackground(g, dayBounds, result.Category.BackColorStart, !result.Category.BackColorEnd.IsEmpty & result.Category.BackColorEnd != Color.Transparent ? result.Category.BackColorEnd : result.Category.BackColorStart, (LinearGradientMode)result.Category.GradientMode);

            List<DateTime> boldDates = monthCal.GetBoldedDates();
            // A date counts as bold if GetBoldedDates contains it or it matched an entry in
            // BoldedDatesCollection.
            bool boldDate = boldDates.Contains(day.Date) || !(result.IsEmpty);
            // Non-bold days choose by state: selected, then mouse over, then trailing, then
            // normal. Bold days use the category's fore color only when it is neither Empty nor
            // Transparent. For example a category with ForeColor Transparent falls back to
            // DayTextBold.
            Color textColor = !boldDate ? (day.Selected ? ct.DaySelectedText : day.MouseOver ? ct.DayActiveText : day.TrailingDate ? ct.DayTrailingText : ct.DayText) : (!result.IsEmpty ? !(result.Category.ForeColor == Color.Empty) ? !(result.Category.ForeColor == Color.Transparent) ? result.Category.ForeColor : ct.DayTextBold : ct.DayTextBold : ct.DayTextBold);

            Rectangle EngDay = engHebDay.EngDayBounds(false);
            Rectangle HebDay = engHebDay.HebDayBounds(false);
            TextFormatFlags tf = TextFormatFlags.Default;
            // When month names are shown in the cells and the decrease-size style is on, the
            // English number is drawn one point smaller and in regular style; otherwise the
            // calendar's English font settings are kept.
            using (Font fo = new Font(monthCal.FontEng.FontFamily, (monthCal.UseMonthEng & monthCal.useDecreaseSizeStyleWhenDisplayingMonth) ? monthCal.FontEng.SizeInPoints - 1 : monthCal.FontEng.SizeInPoints, (monthCal.UseMonthEng & monthCal.useDecreaseSizeStyleWhenDisplayingMonth) ? FontStyle.Regular : monthCal.FontEng.Style))
            {
                // Same rule for the Hebrew number, controlled by UseMonthHeb instead of
                // UseMonthEng.
                using (Font dt = new Font(monthCal.Font.FontFamily, (monthCal.UseMonthHeb & monthCal.useDecreaseSizeStyleWhenDisplayingMonth) ? monthCal.Font.SizeInPoints - 1 : monthCal.Font.SizeInPoints, (monthCal.UseMonthHeb & monthCal.useDecreaseSizeStyleWhenDisplayingMonth) ? FontStyle.Regular : monthCal.Font.Style))
                {

                    if (monthCal.Enabled)
                        TextRenderer.DrawText(g, engHebDay.EngDay(false), fo, EngDay, textColor, tf);
                    else
                    {

                        // The disabled path uses ControlPaint's disabled-text style, so the
                        // state-based textColor is not used here.
                        ControlPaint.DrawStringDisabled(g, engHebDay.EngDay(false), fo, Color.Transparent, EngDay, GetStringAlignment(ContentAlignment.TopLeft));
                    }
                    // The Hebrew number is right-aligned in its own rectangle, opposite the
                    // left-aligned English number.
                    tf = TextFormatFlags.Right;
                    if (monthCal.Enabled)
                        TextRenderer.DrawText(g, engHebDay.HebDay(false), dt, HebDay, textColor, tf);
                    else
                    {
                        ControlPaint.DrawStringDisabled(g, engHebDay.HebDay(false), dt, Color.Transparent, HebDay, GetStringAlignment(ContentAlignment.TopRight));
                    }
                }
            }
            // A horizontal divider at the top edge of the day-line rectangle, drawn in the English
            // header band color.
            Rectangle EngHebDayLine = engHebDay.DayLineBounds(false);
            using (Pen pt = new Pen(ColorTable.DayHeaderEng))
            {
                g.DrawLine(pt, EngHebDayLine.X, EngHebDayLine.Y, EngHebDayLine.Right, EngHebDayLine.Y);
            }
            // Hebrew names need right-to-left, right-aligned layout; English names use the default
            // left alignment. Both wrap at word boundaries.
            tf = (monthCal.UseHebrewNamesYomTovParsha ? TextFormatFlags.RightToLeft | TextFormatFlags.Right : 0) | TextFormatFlags.WordBreak;
            // Text is one point below the chosen language's font size, and the family and style
            // follow the same language choice.
            using (Font fo = new Font(monthCal.UseHebrewNamesYomTovParsha ? monthCal.Font.FontFamily : monthCal.FontEng.FontFamily, (monthCal.UseHebrewNamesYomTovParsha ? monthCal.Font.SizeInPoints : monthCal.FontEng.SizeInPoints) - 1, monthCal.UseHebrewNamesYomTovParsha ? monthCal.Font.Style : monthCal.FontEng.Style))
            {
                // The weekly portion is drawn only on Saturdays with a non-empty name, with any
                // special portion appended after " - ".
                if (day.Date.DayOfWeek == DayOfWeek.Saturday & engHebDay.Parsha(false) != "") TextRenderer.DrawText(g, (engHebDay.SpecialParsha(false)) == "" ? engHebDay.Parsha(false) : engHebDay.Parsha(false) + " - " + engHebDay.SpecialParsha(false), fo, engHebDay.ParshaYomTovBounds(false), textColor, tf);
                // A work-forbidden festival name goes into the same rectangle as the portion, so
                // on a Saturday with both, the two texts are drawn over each other.
                if (monthCal.JC.IsYomTovAssurBemelacha(day.Date, monthCal.UseIsraelYomTovParsha) & engHebDay.YomTov(false) != "") TextRenderer.DrawText(g, engHebDay.YomTov(false), fo, engHebDay.ParshaYomTovBounds(false), textColor, tf);
            }
            // The same direction rule, now also ending long text with an ellipsis; this flag set
            // is reused for the combined info below.
            tf = (monthCal.UseHebrewNamesYomTovParsha ? TextFormatFlags.RightToLeft | TextFormatFlags.Right : 0) | TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak |
                TextFormatFlags.TextBoxControl;
            // Minor holiday names are always bold, one point below the chosen language's size.
            using (Font fo = new Font(monthCal.UseHebrewNamesYomTovParsha ? monthCal.Font.FontFamily : monthCal.FontEng.FontFamily, (monthCal.UseHebrewNamesYomTovParsha ? monthCal.Font.SizeInPoints - 1 : monthCal.FontEng.SizeInPoints - 1), FontStyle.Bold))
            {

                if (engHebDay.YomTovNotAssurBemelacha(false) != "") TextRenderer.DrawText(g, engHebDay.YomTovNotAssurBemelacha(false), fo, engHebDay.YomTovNotAssurBemelachaBounds(false), textColor, tf);
            }

            // The highlight is painted before the user text so the text stays on top of it.
            if ((engHebDay.UserTextMouseOver)) MonthCalendarAbstractRenderer.FillBackground(g, engHebDay.UserTextBounds(false), SystemColors.ButtonHighlight, SystemColors.ButtonHighlight);
            // Two small fonts are built once and shared by the combined info, user text and US
            // holiday drawing; both are disposed when the block ends.
            using (Font fontHeb = new Font(monthCal.Font.FontFamily, monthCal.Font.SizeInPoints - 2, FontStyle.Regular))
            {
                using (Font fontEng = new Font(monthCal.FontEng.FontFamily, monthCal.FontEng.SizeInPoints - 1, FontStyle.Regular))
                {
                    if (engHebDay.CombinedInfo(false) != "") TextRenderer.DrawText(g, engHebDay.CombinedInfo(false), monthCal.UseHebrewNamesYomTovParsha ? fontHeb : fontEng, engHebDay.CombinedInfoBounds(false), textColor, tf);

                    if (engHebDay.DrawDayEventArgs.UserText != "")
                    {
                        // The direction and font for user text follow UserTextIsEng, not the
                        // calendar's language setting, and the text keeps its own color from the
                        // event args.
                        tf = ((engHebDay.UserTextIsEng()) ? 0 : TextFormatFlags.RightToLeft | TextFormatFlags.Right) | TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak |
        TextFormatFlags.TextBoxControl;
                        TextRenderer.DrawText(g, engHebDay.DrawDayEventArgs.UserText, (engHebDay.UserTextIsEng()) ? fontEng : fontHeb, engHebDay.UserTextBounds(false), engHebDay.DrawDayEventArgs.UserTextColor, tf);
                    }
                    // US holidays are drawn on a single line in the English font and only when
                    // useUSHolidays is set.
                    if (monthCal.useUSHolidays && (engHebDay.USHoliday(false) != ""))
                    {
                        tf = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak;
                        TextRenderer.DrawText(g, engHebDay.USHoliday(false), fontEng, engHebDay.USHolidayBounds(false), textColor, tf);
                    }
                }
            }
            // Icon highlights are painted before the icon glyphs so the glyphs stay visible on
            // top.
            if ((engHebDay.Icon1MouseOver)) MonthCalendarAbstractRenderer.FillBackground(g, engHebDay.Icon1Bounds(false), SystemColors.ButtonHighlight, SystemColors.ButtonHighlight);
            if ((engHebDay.Icon2MouseOver)) MonthCalendarAbstractRenderer.FillBackground(g, engHebDay.Icon2Bounds(false), SystemColors.ButtonHighlight, SystemColors.ButtonHighlight);
            if ((engHebDay.Icon3MouseOver)) MonthCalendarAbstractRenderer.FillBackground(g, engHebDay.Icon3Bounds(false), SystemColors.ButtonHighlight, SystemColors.ButtonHighlight);
            // Icon glyphs are drawn in the header tab color, centered with no padding.
            textColor = ct.DayHeaderGradientBegin;
            tf = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
            // Each icon is one character from the event args, drawn with its own icon font and
            // shown only when its DrawIcon flag is set.
            if (engHebDay.DrawIcon1) TextRenderer.DrawText(g, Convert.ToString(engHebDay.DrawDayEventArgs.Icon1Char), monthCal.FontIcon1, engHebDay.Icon1Bounds(false), textColor, tf);
            if (engHebDay.DrawIcon2) TextRenderer.DrawText(g, Convert.ToString(engHebDay.DrawDayEventArgs.Icon2Char), monthCal.FontIcon2, engHebDay.Icon2Bounds(false), textColor, tf);
            if (engHebDay.DrawIcon3) TextRenderer.DrawText(g, Convert.ToString(engHebDay.DrawDayEventArgs.Icon3Char), monthCal.FontIcon3, engHebDay.Icon3Bounds(false), textColor, tf);
            // The border outline is drawn after all content so no fill covers it.
            if (monthCal.UseDayBorder & ColorTable.DayBorder != Color.Empty)
            {


                Color clrDayBorder = ct.DayBorder;


                using (Pen pt = new Pen(clrDayBorder))
                {
                    g.DrawRectangle(pt, dayBounds);
                }


            }
            // The today marker is inset one pixel on each side so it sits inside the border drawn
            // at the full cell bounds.
            dayBounds = day.Bounds;
            dayBounds.X += 1;
            dayBounds.Y += 1;
            dayBounds.Height -= 2;
            dayBounds.Width -= 2;
            // Compare checks exact ticks, so only a date value at today's midnight matches.
            if (DateTime.Compare(day.Date, DateTime.Today) == 0)
            {
                // The marker color follows the cell state: selected, then mouse over, then normal.
                Color clrTodayCircle = day.Selected ? ct.DaySelectedTodayCircleBorder : day.MouseOver ? ct.DayActiveTodayCircleBorder : ct.DayTodayCircleBorder;

                using (Pen pt = new Pen(clrTodayCircle))
                {
                    g.DrawRectangle(pt, dayBounds);
                }


            }
        }

        /// <summary>
        /// Draws one month's title bar: the Gregorian month and year on the left, the Hebrew month
        /// and year on the right, and the navigation arrows at both edges. It also stores each
        /// label's rectangle on calMonth.
        /// </summary>
        public override void DrawMonthHeader(System.Drawing.Graphics g, MonthCalendarMonth calMonth, MonthCalendarHeaderState state)
        {
            if (calMonth == null || !CheckParams(g, calMonth.TitleBounds))
                return;

            Rectangle titleBounds = calMonth.TitleBounds;
            // The Gregorian label uses calMonth.Date and the last visible date; the Hebrew label
            // below starts from the first visible date instead.
            MonthCalendarDate calFirstDate = new MonthCalendarDate(new GregorianCalendar(), calMonth.Date);
            MonthCalendarDate calLastDate = new MonthCalendarDate(new GregorianCalendar(), calMonth.LastVisibleDate);
            MonthCalendarDate calFirstDateHeb = new MonthCalendarDate(new GregorianCalendar(), calMonth.FirstVisibleDate);

            // These formatter flags are set on the calendar's shared HDF object, so they stay in
            // effect after this call.
            monthCal.HDF.HebrewFormat = monthCal.UseHebrewNamesYomTovParsha;
            monthCal.HDF.UseGershGershayim = false;
            string calMonthFirstEng;
            // When the first and last dates fall in different Gregorian months the label becomes a
            // range such as "first - last". Names come from the Hebrew or English provider,
            // abbreviated or full.
            bool bEqualMonth = calFirstDate.Month == calLastDate.Month;
            if (bEqualMonth)
                if (monthCal.UseHebrewNamesforEngMonth) calMonthFirstEng = monthCal.UseShortEngMonthHeader ? monthCal.HebformatProvider.GetAbbreviatedMonthName(calFirstDate.Year, calFirstDate.Month) : monthCal.HebformatProvider.GetMonthName(calFirstDate.Year, calFirstDate.Month);
                else calMonthFirstEng = monthCal.UseShortEngMonthHeader ? monthCal.EngformatProvider.GetAbbreviatedMonthName(calFirstDate.Year, calFirstDate.Month) : monthCal.EngformatProvider.GetMonthName(calFirstDate.Year, calFirstDate.Month);
            else
                if (monthCal.UseHebrewNamesforEngMonth) calMonthFirstEng = (monthCal.UseShortEngMonthHeader ? monthCal.HebformatProvider.GetAbbreviatedMonthName(calFirstDate.Year, calFirstDate.Month) : monthCal.HebformatProvider.GetMonthName(calFirstDate.Year, calFirstDate.Month)) + " - " +
                        (monthCal.UseShortEngMonthHeader ? monthCal.HebformatProvider.GetAbbreviatedMonthName(calLastDate.Year, calLastDate.Month) : monthCal.HebformatProvider.GetMonthName(calLastDate.Year, calLastDate.Month));
                else calMonthFirstEng = (monthCal.UseShortEngMonthHeader ? monthCal.EngformatProvider.GetAbbreviatedMonthName(calFirstDate.Year, calFirstDate.Month) : monthCal.EngformatProvider.GetMonthName(calFirstDate.Year, calFirstDate.Month)) + " - " +
                        (monthCal.UseShortEngMonthHeader ? monthCal.EngformatProvider.GetAbbreviatedMonthName(calLastDate.Year, calLastDate.Month) : monthCal.EngformatProvider.GetMonthName(calLastDate.Year, calLastDate.Month));

            string calMonthHeb;

            // The Hebrew month spans from the first visible date to the last, and shows a range
            // only when the formatted names differ. The year, by
            // contrast, always comes from the last visible date.
            calMonthHeb = (monthCal.HDF.FormatMonth(calFirstDateHeb.Date) == monthCal.HDF.FormatMonth(calLastDate.Date)) ?
                monthCal.HDF.FormatMonth(calFirstDateHeb.Date) : monthCal.HDF.FormatMonth(calFirstDateHeb.Date) + " - " + monthCal.HDF.FormatMonth(calLastDate.Date);



            string calYearHeb;
            // The Gregorian year shown is the last visible date's year, so a range that crosses a
            // year boundary shows the later year.
            int calyear = calLastDate.Year;
            // The Hebrew year is taken from JC for the last visible date, as Hebrew letters or as
            // a plain number.
            calYearHeb = Convert.ToString(monthCal.UseHebrewLettersYear ? monthCal.HDF.GetNumtoHebrewLetter(monthCal.JC.GetYear(calLastDate.Date), 0, false, false) : (object)monthCal.JC.GetYear(calLastDate.Date));


            Font fontAll = monthCal.HeaderFont;
            // A one-point-larger copy of the header font, same style, used both to measure and for
            // active or selected labels. Measuring with it keeps every rectangle big enough for
            // the enlarged text; it is disposed after drawing.
            Font fontAllBold = new Font(fontAll.FontFamily, fontAll.SizeInPoints + 1, fontAll.Style);

            Size sizeCalMonthFirstEng = TextRenderer.MeasureText(calMonthFirstEng, fontAllBold);
            Size sizeCalYearEng = TextRenderer.MeasureText(Convert.ToString(calyear), fontAllBold);
            Size sizeCalMonthHeb = TextRenderer.MeasureText(calMonthHeb, fontAllBold);
            Size sizeCalYearHeb = TextRenderer.MeasureText(calYearHeb, fontAllBold);


            // All four labels share one line height, the tallest of the four measurements, so they
            // sit on the same baseline band.
            int captionLineHigh = Math.Max(Math.Max(sizeCalMonthFirstEng.Height, sizeCalYearEng.Height), Math.Max(sizeCalMonthHeb.Height, sizeCalYearHeb.Height));

            int left = titleBounds.X + 6;
            int right = titleBounds.Right - 6;
            // With a 12-point header font arrowSize is 4. With title Y 0 and height 30, arrowDist
            // is 15 - 4 = 11, so each arrow spans Y 11 to 19 with its tip at 15.
            int arrowSize = (int)Math.Round((fontAll.SizeInPoints) / 3);
            int arrowDist = (int)Math.Round(titleBounds.Y + titleBounds.Height / 2.0 - (arrowSize));
            // Captions start 15 pixels inside the 6-pixel margins, clear of the 15-pixel arrow
            // areas.
            int caption_x = left + 15;
            int caption_x_Heb = right - 15;
            // Vertically centers the caption line, never above Y 0. With Y 0, height 30 and line
            // height 20 this is 0 + 15 + 1 - 10.5 = 5.5, which Math.Round takes to 6.
            int captionTextY = (int)Math.Round(Math.Max(0, titleBounds.Y + titleBounds.Height / 2.0 + 1 - (captionLineHigh + 1) / 2.0));


            // With Hebrew month names on the Gregorian side the year goes first, then the month;
            // otherwise month then year, both running rightward from caption_x.
            if (monthCal.UseHebrewNamesforEngMonth)
            {
                calMonth.TitleYearBounds = new Rectangle(caption_x, captionTextY, sizeCalYearEng.Width + 1, captionLineHigh + 1);
                calMonth.TitleMonthBounds = new Rectangle(caption_x + calMonth.TitleYearBounds.Width, captionTextY, sizeCalMonthFirstEng.Width + 1, captionLineHigh + 1);
            }

            else
            {
                calMonth.TitleMonthBounds = new Rectangle(caption_x, captionTextY, sizeCalMonthFirstEng.Width + 1, captionLineHigh + 1);
                calMonth.TitleYearBounds = new Rectangle(caption_x + calMonth.TitleMonthBounds.Width, captionTextY, sizeCalYearEng.Width + 1, captionLineHigh + 1);
            }

            // The Hebrew labels are laid out leftward from the right edge. With Hebrew names the
            // month touches the edge and the year sits to its left; otherwise the order is
            // swapped.
            if (monthCal.UseHebrewNamesYomTovParsha)
            {
                caption_x_Heb = caption_x_Heb - sizeCalMonthHeb.Width;
                calMonth.HebTitleMonthBounds = new Rectangle(caption_x_Heb, captionTextY, sizeCalMonthHeb.Width + 1, captionLineHigh + 1);
                calMonth.HebTitleYearBounds = new Rectangle(caption_x_Heb - sizeCalYearHeb.Width, captionTextY, sizeCalYearHeb.Width + 1, captionLineHigh + 1);
            }
            else
            {
                caption_x_Heb = caption_x_Heb - sizeCalYearHeb.Width;
                calMonth.HebTitleYearBounds = new Rectangle(caption_x_Heb, captionTextY, sizeCalYearHeb.Width + 1, captionLineHigh + 1);
                calMonth.HebTitleMonthBounds = new Rectangle(caption_x_Heb - sizeCalMonthHeb.Width, captionTextY, sizeCalMonthHeb.Width + 1, captionLineHigh + 1);
            }

            MonthCalendarColorTable ct = ColorTable;
            Color colorAllAction = ct.HeaderText;
            Color colorAllMouseAction = ct.HeaderActiveText;
            Color colorAllMouseClick = ct.HeaderSelectedText;




            // The rectangles are read back from calMonth so drawing uses exactly the bounds that
            // were stored on it.
            Rectangle captionMonthBounds = calMonth.TitleMonthBounds;
            Rectangle captionYearBounds = calMonth.TitleYearBounds;
            Rectangle calHebMonth = calMonth.HebTitleMonthBounds;
            Rectangle calHebYear = calMonth.HebTitleYearBounds;

            Font fontMonthName = fontAll;
            Font fontYear = fontAll;
            Font fontMonthNameHeb = fontAll;
            Font fontYearNameHeb = fontAll;

            Color colorMonthName = colorAllAction;
            Color colorYear = colorAllAction;
            Color colorMonthNameHeb = colorAllAction;
            Color colorYearHeb = colorAllAction;
            // Each header state marks at most one label: selected uses the selected color, active
            // uses the active color, and both switch that label to the larger font. All other
            // labels keep the normal color and font.
            if (state == MonthCalendarHeaderState.YearSelected)
            {

                colorYear = colorAllMouseClick;
                fontYear = fontAllBold;
            }
            else if (state == MonthCalendarHeaderState.YearActive)
            {

                colorYear = colorAllMouseAction;
                fontYear = fontAllBold;
            }

            if (state == MonthCalendarHeaderState.MonthNameSelected)
            {

                colorMonthName = colorAllMouseClick;
                fontMonthName = fontAllBold;
            }
            else if (state == MonthCalendarHeaderState.MonthNameActive)
            {

                colorMonthName = colorAllMouseAction;
                fontMonthName = fontAllBold;
            }

            if (state == MonthCalendarHeaderState.HebYearSelected)
            {

                colorYearHeb = colorAllMouseClick;
                fontYearNameHeb = fontAllBold;
            }
            else if (state == MonthCalendarHeaderState.HebYearActive)
            {

                colorYearHeb = colorAllMouseAction;
                fontYearNameHeb = fontAllBold;
            }

            if (state == MonthCalendarHeaderState.HebMonthNameSelected)
            {

                colorMonthNameHeb = colorAllMouseClick;
                fontMonthNameHeb = fontAllBold;
            }
            else if (state == MonthCalendarHeaderState.HebMonthNameActive)
            {

                colorMonthNameHeb = colorAllMouseAction;
                fontMonthNameHeb = fontAllBold;
            }

            TextFormatFlags tf;

            // Gregorian labels are left-aligned in their rectangles and Hebrew labels
            // right-aligned, all vertically centered.
            tf = TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(g, calMonthFirstEng, fontMonthName, captionMonthBounds, colorMonthName, tf);
            TextRenderer.DrawText(g, Convert.ToString(calyear), fontYear, captionYearBounds, colorYear, tf);
            tf = TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
            TextRenderer.DrawText(g, calMonthHeb, fontMonthNameHeb, calHebMonth, colorMonthNameHeb, tf);
            TextRenderer.DrawText(g, calYearHeb, fontYearNameHeb, calHebYear, colorYearHeb, tf);
            fontAllBold.Dispose();
            // Each arrow is a triangle closed by repeating its first point; the left tip touches
            // the left margin and the right tip the right margin.
            Point[] arrowLeft = new Point[]{
                new Point(left, arrowDist + arrowSize),
                new Point(left + arrowSize, arrowDist),
                new Point(left + arrowSize, arrowDist + arrowSize * 2),
                new Point(left, arrowDist + arrowSize)
            };

            Point[] arrowRight = new Point[]{
                new Point(right, arrowDist + arrowSize),
                new Point(right - arrowSize, arrowDist),
                new Point(right - arrowSize, arrowDist + arrowSize * 2),
                new Point(right, arrowDist + arrowSize)
            };
            if (calMonth.DrawLeftButton)
            {
                Color colorArrow = monthCal.LeftButtonState == MonthCalendarButtonState.Normal ? MonthCalendarAbstractRenderer.GetGrayColor(monthCal.Enabled, ct.HeaderArrow) : ct.HeaderActiveArrow;
                // A hot or pressed arrow is redrawn one pixel larger in each direction.
                if (monthCal.LeftButtonState != MonthCalendarButtonState.Normal)
                    arrowLeft = new Point[]{
                        new Point(left, arrowDist  + arrowSize + 1),
                        new Point(left + arrowSize + 1, arrowDist),
                        new Point(left + arrowSize + 1, arrowDist + arrowSize * 2 + 2),
                        new Point(left, arrowDist  + arrowSize + 1)
                    };
                // The arrow's 15-pixel-wide strip at the title edge is passed to the calendar each
                // time the button is painted.
                monthCal.SetLeftArrowRect(new Rectangle(titleBounds.X, titleBounds.Y, 15, titleBounds.Height));
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddLines(arrowLeft);
                    using (SolidBrush sb = new SolidBrush(colorArrow))
                    {
                        // The path is both filled and outlined in the same color, so the edges
                        // match the fill.
                        g.FillPath(sb, path);
                    }

                    using (Pen pen = new Pen(colorArrow))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
            if (calMonth.DrawRightButton)
            {
                Color colorArrow = monthCal.RightButtonState == MonthCalendarButtonState.Normal ? MonthCalendarAbstractRenderer.GetGrayColor(monthCal.Enabled, ct.HeaderArrow) : ct.HeaderActiveArrow;
                if (monthCal.RightButtonState != MonthCalendarButtonState.Normal)
                    arrowRight = new Point[]{
                        new Point(right, arrowDist  + arrowSize+1),
                        new Point(right - arrowSize-1, arrowDist),
                        new Point(right - arrowSize-1, arrowDist + arrowSize * 2+2),
                        new Point(right, arrowDist  + arrowSize+1)
                    };
                // The mirror of the left button, using the 15-pixel strip at the title's right
                // edge.
                monthCal.SetRightArrowRect(new Rectangle(titleBounds.Right - 15, titleBounds.Y, 15, titleBounds.Height));
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddLines(arrowRight);
                    using (SolidBrush sb = new SolidBrush(colorArrow))
                    {
                        g.FillPath(sb, path);
                    }

                    using (Pen pen = new Pen(colorArrow))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
        }
        public override void DrawFooter(System.Drawing.Graphics g, System.Drawing.Rectangle rect, bool active)
        {
            if (!CheckParams(g, rect)) return;
        }

        /// <summary>
        /// Floods the footer with the parent background, then paints a rounded tab in the header
        /// color over it.
        /// </summary>
        public override void DrawFooterBackground(Graphics g, Rectangle footerBounds, bool active)
        {
            if (!CheckParams(g, footerBounds)) return;
            MonthCalendarColorTable ct = ColorTable;
            FillBackground(g, footerBounds, ct.BackgroundParentform, ct.BackgroundParentform, ct.FooterGradientMode);
            using (SolidBrush sb = new SolidBrush(ColorTable.DayHeaderGradientBegin))
            {
                // Dividing by 1.0 keeps the full smaller side as the radius, so with a
                // 24-pixel-high footer the radius is 24 and the corners round as far as
                // FillRoundedRectangle allows.
                int radius = (int)Math.Round(Math.Min(footerBounds.Width, footerBounds.Height) / 1.0);
                g.FillRoundedRectangle(sb, footerBounds, radius, RectangleEdgeFilter.BottomAll);
            }
        }

        public override void DrawMonthborder(Graphics g, Rectangle ClientRectangle, Rectangle footerBounds, MonthCalendarMonth calMonth)
        {
        }
    }
}
