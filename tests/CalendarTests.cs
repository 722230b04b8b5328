/*
 * Drives a real EngHebCalendar without showing a window. Ui builds one on a Form, calls its
 * protected OnPaint and OnMouseDown through reflection, and reads private fields such as the
 * months array, the footer rectangle and the menus. Each test then checks what a user would see:
 * the shown month, the selection, raised events, day-cell bounds and painted pixels. After any
 * click that changes the month, the tests repaint before they use bounds again. NewCalendar
 * changes the thread's UI culture, and the assembly-wide attribute turns off parallel runs so that
 * tests execute one at a time.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CustomCalendarControls.Tests
{
    /// <summary>
    /// Builds, paints and clicks a calendar the way a window would.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Reaches protected and private instance members as well as public ones; static members
        /// are not matched.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static EngHebCalendar NewCalendar()
        {
            // Sets the UI culture of the whole test thread, not just this calendar, so it stays in
            // force for every later test on that thread and culture-driven text is the same
            // whatever the machine's own setting.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            Form form = new Form();
            EngHebCalendar calendar = new EngHebCalendar();
            // Parenting the calendar gives it a container as a real window would; the form itself
            // is never shown.
            form.Controls.Add(calendar);
            // Tests read title and day bounds straight after this call, so the first layout must
            // already have run by the end of this paint.
            Paint(calendar);
            return calendar;
        }

        public static void Paint(Control control)
        {
            // Only the paint's effects on the calendar matter here, so the bitmap is thrown away
            // at once.
            Picture(control).Dispose();
        }

        public static Bitmap Picture(Control control)
        {
            // Sized to the whole control; a control with zero width or height makes the Bitmap
            // constructor throw.
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Calls the protected OnPaint directly, with a clip equal to the client area,
                // instead of going through window paint messages. The Graphics is disposed before
                // the bitmap is returned, and the drawn pixels stay in the bitmap.
                Call(control, "OnPaint", new PaintEventArgs(g, control.ClientRectangle));
            }
            return bitmap;
        }

        public static void Click(Control control, Point point)
        {
            // Sends only a left-button mouse-down with one click and no wheel delta; no mouse-up
            // or move follows, so anything the control does only on those events is not exercised.
            Call(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
        }

        public static void Call(object target, string method, params object[] args)
        {
            // Picks the overload whose parameter types match the runtime types of the arguments,
            // so a null argument throws in GetType, and a name that matches nothing gives a null
            // MethodInfo. Any exception the target throws comes back wrapped in
            // TargetInvocationException.
            target.GetType().GetMethod(method, Any, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            // Walks from the runtime type up through each base type, because DeclaredOnly limits
            // each lookup to fields declared on that one type and a base class's private fields
            // are not found otherwise. The most derived declaration wins.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            // Reached only when no type in the chain declares the name. A field of another type
            // makes the cast throw instead, and a boxed struct such as Rectangle must be read with
            // its exact type.
            throw new MissingFieldException(name);
        }

        public static MonthCalendarMonth Month(EngHebCalendar calendar)
        {
            // The tests treat element 0 of the private months array as the month on screen. The
            // field is read again on every call, so a call made after navigation sees the current
            // array.
            return Field<MonthCalendarMonth[]>(calendar, "months")[0];
        }

        public static Point Center(Rectangle rect)
        {
            // Integer halves round down: a 31 by 15 rectangle at (10, 20) gives (25, 27).
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }
    }

    public class CalendarTests
    {
        /// <summary>
        /// Computed once when the class is first used and shared by every test in it.
        /// </summary>
        private static readonly DateTime FirstOfThisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        [Fact]
        public void NewCalendarShowsThisMonthWithTodaySelected()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            MonthCalendarMonth month = Ui.Month(calendar);

            Assert.Equal(FirstOfThisMonth, month.Date);
            Assert.Equal(DateTime.Today, calendar.SelectionStart);
            // Cells from neighbouring months are flagged TrailingDate, so counting only the other
            // cells must give this month's length of 28 to 31 days.
            Assert.Equal(DateTime.DaysInMonth(FirstOfThisMonth.Year, FirstOfThisMonth.Month), month.Days.Count(d => !d.TrailingDate));
            Assert.True(month.Days.Single(d => d.Date == DateTime.Today).Selected);
            // The first cell is a Sunday whatever weekday the 1st falls on, so up to six leading
            // cells come from the previous month.
            Assert.Equal(DayOfWeek.Sunday, month.Days[0].Date.DayOfWeek);
            // The first row sits directly under the day-name strip, cells in a row are exactly
            // DaySize.Width apart, and cell 7 opens the second row right below cell 6.
            Assert.Equal(month.DayNamesBounds.Bottom, month.Days[0].Bounds.Top);
            Assert.Equal(calendar.DaySize.Width, month.Days[1].Bounds.X - month.Days[0].Bounds.X);
            Assert.Equal(month.Days[6].Bounds.Bottom, month.Days[7].Bounds.Top);
        }

        [Fact]
        public void ArrowsStepTheViewOneMonthEachWay()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            Rectangle title = Ui.Month(calendar).TitleBounds;
            // Points 5 pixels inside the right and left ends of the title row, where clicks step
            // the month forward and back.
            Point right = new Point(title.Right - 5, title.Y + title.Height / 2);
            Point left = new Point(title.X + 5, title.Y + title.Height / 2);

            // One step right and then two steps left lands one month before the start; the
            // selection stays on today, so the arrows move only the view.
            Ui.Click(calendar, right);
            Assert.Equal(FirstOfThisMonth.AddMonths(1), Ui.Month(calendar).Date);
            // Repainting between clicks means the next click is tested against the newly shown
            // month's layout.
            Ui.Paint(calendar);
            Ui.Click(calendar, left);
            Ui.Paint(calendar);
            Ui.Click(calendar, left);
            Assert.Equal(FirstOfThisMonth.AddMonths(-1), Ui.Month(calendar).Date);
            Assert.Equal(DateTime.Today, calendar.SelectionStart);
        }

        [Fact]
        public void ClickingADaySelectsItAndRaisesTheEvents()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            // Index 17 is the fourth cell of the third row. With the 1st at any grid offset from 0
            // to 6, it is day 12 to 18 of this month and never a trailing date.
            MonthCalendarDay day = Ui.Month(calendar).Days[17];
            // MinValue marks a handler that never ran, so a missing event fails the date checks.
            DateTime clicked = DateTime.MinValue, changed = DateTime.MinValue;
            DayMouseEventArgs dayClicked = null;
            calendar.DateClicked += (s, e) => clicked = e.Date;
            calendar.DateChanged += (s, e) => changed = e.Start;
            calendar.HebEngDayClicked += (s, e) => dayClicked = e;

            Ui.Click(calendar, Ui.Center(day.Bounds));

            Assert.Equal(day.Date, calendar.SelectionStart);
            Assert.Equal(day.Date, calendar.SelectionEnd);
            Assert.Equal(day.Date, clicked);
            Assert.Equal(day.Date, changed);
            Assert.Equal(day.Date, dayClicked.Date);
            // A click at the cell centre reports the Day part of the cell.
            Assert.Equal(DayMouseEventArgs.Daypart.Day, dayClicked.Part);
            Assert.True(day.Selected);
        }

        [Fact]
        public void DayCellsOfTishrei5786ShowTheFestivalsAndReadings()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            calendar.UseMonthHeb = true;
            // Selecting a date and making it visible moves the view to its month. The cell is
            // looked up afresh each time, so it reflects the flags set so far.
            Func<int, int, EngHebMonthCalendarDay> day = (month, dayOfMonth) =>
            {
                calendar.SelectionStart = new DateTime(2025, month, dayOfMonth);
                calendar.EnsureSeletedDateIsVisible();
                return Ui.Month(calendar).Days.Cast<EngHebMonthCalendarDay>().Single(d => d.Date == calendar.SelectionStart);
            };

            // Tuesday 23 September 2025 is 1 Tishrei 5786, and the later dates count on from it,
            // such as Yom Kippur on the 10th, 2 October.
            Assert.Equal("Rosh Hashana", day(9, 23).YomTov());
            Assert.Equal("1 Tishrei", day(9, 23).HebDay());
            Assert.Equal("Fast of Gedalyah", day(9, 25).YomTov());
            Assert.Equal("Yom Kippur", day(10, 2).YomTov());
            Assert.Equal("Succos", day(10, 7).YomTov());
            Assert.Equal("Chol Hamoed", day(10, 9).YomTov());
            Assert.Equal("Shabbos Chol Hamoed", day(10, 11).Parsha());
            // Outside Israel, Shemini Atzeres on 14 October and Simchas Torah on 15 October are
            // separate days. With UseIsraelYomTovParsha they merge on the 14th, which is why that
            // check uses Contains and the 15th becomes empty.
            Assert.Equal("Shemini Atzeres", day(10, 14).YomTov());
            Assert.Equal("Simchas Torah", day(10, 15).YomTov());
            Assert.Equal("Bereshis", day(10, 18).Parsha());

            calendar.UseIsraelYomTovParsha = true;
            Assert.Contains("Simchas Torah", day(10, 14).YomTov());
            Assert.Equal("", day(10, 15).YomTov());
            // UseHebrewNamesYomTovParsha switches both the festival names and the reading names to
            // Hebrew text.
            calendar.UseHebrewNamesYomTovParsha = true;
            Assert.Equal("יום כיפור", day(10, 2).YomTov());
            Assert.Equal("בראשית", day(10, 18).Parsha());

            calendar.UseHebrewNamesYomTovParsha = false;
            DateTime yomHaShoah = new DateTime(2026, 4, 14);
            // 14 April 2026 gets its name only once useModernHolidays is set. The cell is read
            // again after the flag changes, without navigating again.
            calendar.SelectionStart = yomHaShoah;
            calendar.EnsureSeletedDateIsVisible();
            Func<string> yomTov = () => Ui.Month(calendar).Days.Cast<EngHebMonthCalendarDay>().Single(d => d.Date == yomHaShoah).YomTov();
            Assert.Equal("", yomTov());
            calendar.useModernHolidays = true;
            Assert.Equal("Yom HaShoah", yomTov());
        }

        [Theory]
        [InlineData(MonthCalendarSelectionMode.Day, "2026-12-16", "2026-12-16")]
        [InlineData(MonthCalendarSelectionMode.WorkWeek, "2026-12-14", "2026-12-18")]
        [InlineData(MonthCalendarSelectionMode.FullWeek, "2026-12-13", "2026-12-19")]
        [InlineData(MonthCalendarSelectionMode.Month, "2026-12-01", "2026-12-31")]
        public void SelectionModeDecidesWhatADaySelects(MonthCalendarSelectionMode mode, string start, string end)
        {
            // 16 December 2026 is a Wednesday. WorkWeek widens it to Monday 14 through Friday 18,
            // FullWeek to Sunday 13 through Saturday 19, and Month to the whole of December, while
            // Day leaves it alone.
            EngHebCalendar calendar = Ui.NewCalendar();
            calendar.SelectionMode = mode;

            // Setting SelectionStart alone is enough, because the mode then moves both ends, so
            // SelectionStart can come back earlier than the date that was given.
            calendar.SelectionStart = new DateTime(2026, 12, 16);

            Assert.Equal(DateTime.Parse(start, CultureInfo.InvariantCulture), calendar.SelectionStart);
            Assert.Equal(DateTime.Parse(end, CultureInfo.InvariantCulture), calendar.SelectionEnd);
        }

        [Theory]
        [InlineData("1500-03-01", "1584-01-01")]
        [InlineData("2300-01-01", "2239-08-29")]
        public void SelectionStaysInsideTheHebrewCalendarRange(string wanted, string got)
        {
            // A date before the supported range is moved up to 1 January 1584 and one after it
            // down to 29 August 2239, and the shown month follows the adjusted selection.
            EngHebCalendar calendar = Ui.NewCalendar();

            calendar.SelectionStart = DateTime.Parse(wanted, CultureInfo.InvariantCulture);
            calendar.EnsureSeletedDateIsVisible();

            DateTime expected = DateTime.Parse(got, CultureInfo.InvariantCulture);
            Assert.Equal(expected, calendar.SelectionStart);
            Assert.Equal(new DateTime(expected.Year, expected.Month, 1), Ui.Month(calendar).Date);
        }

        [Fact]
        public void MonthAndYearMenusMoveTheViewAndSelectTheFirstDay()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            int year = FirstOfThisMonth.Year;

            // Clicking the month name opens monthMenuField, whose twelve items each carry a Tag of
            // the form "month,year", so the third item is March of this year.
            Ui.Click(calendar, Ui.Center(Ui.Month(calendar).TitleMonthBounds));
            ContextMenuStrip months = Ui.Field<ContextMenuStrip>(calendar, "monthMenuField");
            Assert.Equal(12, months.Items.Count);
            Assert.Equal("3," + year, months.Items[2].Tag);
            // Choosing March moves both the view and the selection to 1 March; Close then shuts
            // the menu.
            months.Items[2].PerformClick();
            months.Close();
            Assert.Equal(new DateTime(year, 3, 1), Ui.Month(calendar).Date);
            Assert.Equal(new DateTime(year, 3, 1), calendar.SelectionStart);

            Ui.Paint(calendar);
            // The year menu lists nine years, from this year minus four to this year plus four,
            // with the current year at index 4 in crimson. Index 6 is two years ahead, and
            // choosing it keeps March as the month.
            Ui.Click(calendar, Ui.Center(Ui.Month(calendar).TitleYearBounds));
            ContextMenuStrip years = Ui.Field<ContextMenuStrip>(calendar, "yearMenuField");
            Assert.Equal(Color.Crimson, years.Items[4].ForeColor);
            Assert.Equal(new[] { year - 4, year + 4 }, new[] { int.Parse(years.Items[0].Text), int.Parse(years.Items[8].Text) });
            years.Items[6].PerformClick();
            years.Close();
            Assert.Equal(new DateTime(year + 2, 3, 1), calendar.SelectionStart);
            Assert.Equal(new DateTime(year + 2, 3, 1), Ui.Month(calendar).Date);
        }

        [Fact]
        public void HebrewMonthMenuMovesToThatMonthsFirstDay()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            // 1 October 2025 falls in Tishrei 5786, so choosing Nissan jumps forward to 1 Nissan,
            // which is 19 March 2026.
            calendar.SelectionStart = new DateTime(2025, 10, 1);
            calendar.EnsureSeletedDateIsVisible();
            Ui.Paint(calendar);

            Ui.Click(calendar, Ui.Center(Ui.Month(calendar).HebTitleMonthBounds));
            ContextMenuStrip menu = calendar.HebmonthMenuField;
            ToolStripItem nissan = menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Nissan");
            nissan.PerformClick();
            menu.Close();

            Assert.Equal(new DateTime(2026, 3, 19), calendar.SelectionStart);
            Assert.Equal(new DateTime(2026, 3, 1), Ui.Month(calendar).Date);
        }

        [Fact]
        public void TodayButtonSelectsTodayAndShowsItsMonth()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            calendar.SelectionStart = new DateTime(2020, 5, 5);
            calendar.EnsureSeletedDateIsVisible();
            Assert.Equal(new DateTime(2020, 5, 1), Ui.Month(calendar).Date);

            // Calls the button's protected OnClick as a user click would, which brings both the
            // selection and the view back from May 2020.
            Ui.Call(calendar.TodayButton, "OnClick", EventArgs.Empty);

            Assert.Equal(DateTime.Today, calendar.SelectionStart);
            Assert.Equal(FirstOfThisMonth, Ui.Month(calendar).Date);
        }

        [Fact]
        public void RemovingEmptyRowsFitsTheRowsAndPutsTheFooterUnderTheLast()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            // December 2026 needs five rows, from 29 November to 2 January. Five steps forward
            // reach May 2027, which has six rows, and one step back gives April 2027 with five, so
            // the control must shrink.
            calendar.SelectionStart = new DateTime(2026, 12, 15);
            calendar.EnsureSeletedDateIsVisible();
            // Title bounds are captured once and reused for every arrow click, which relies on the
            // title row keeping its place as the row count changes.
            Rectangle title = Ui.Month(calendar).TitleBounds;
            Action<int> arrow = steps =>
            {
                for (int i = 0; i < Math.Abs(steps); i++)
                {
                    Ui.Click(calendar, new Point(steps > 0 ? title.Right - 5 : title.X + 5, title.Y + title.Height / 2));
                    Ui.Paint(calendar);
                }
            };
            Action<string, string> shows = (first, last) =>
            {
                MonthCalendarDay[] days = Ui.Month(calendar).Days;
                // footerRect must start where the last row ends, end one pixel above the control's
                // height and contain the Today button.
                Rectangle footer = Ui.Field<Rectangle>(calendar, "footerRect");
                Assert.Equal(DateTime.Parse(first, CultureInfo.InvariantCulture), days.First().Date);
                Assert.Equal(DateTime.Parse(last, CultureInfo.InvariantCulture), days.Last().Date);
                Assert.Equal(days.Last().Bounds.Bottom, footer.Top);
                Assert.Equal(calendar.Height - 1, footer.Bottom);
                Assert.True(footer.Contains(calendar.TodayButton.Bounds));
                // days[6] ends the first row and days[Length - 7] starts the last row, so clicking
                // both checks that hit testing follows the trimmed grid at each end.
                foreach (MonthCalendarDay day in new[] { days[6], days[days.Length - 7] })
                {
                    Ui.Click(calendar, Ui.Center(day.Bounds));
                    Assert.Equal(day.Date, calendar.SelectionStart);
                }
            };

            // The flag takes effect on the month already shown, because the checks that follow run
            // without a repaint.
            calendar.useRemoveEmptyRows = true;
            shows("2026-11-29", "2027-01-02");
            arrow(5);
            shows("2027-04-25", "2027-06-05");
            int height = calendar.Height;
            arrow(-1);
            shows("2027-03-28", "2027-05-01");
            Assert.True(calendar.Height < height);
        }

        [Fact]
        public void BoldedDatesArePaintedInTheirColours()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            calendar.SelectionStart = new DateTime(2026, 12, 15);
            calendar.EnsureSeletedDateIsVisible();
            // The category has its own background and text colours and is attached to 8 December;
            // 9 December is bolded without a category.
            BoldedDateCategory category = new BoldedDateCategory { BackColorStart = Color.FromArgb(250, 200, 200), ForeColor = Color.FromArgb(0, 150, 0) };
            calendar.BoldedDatesCollection.Add(new BoldedDate(new DateTime(2026, 12, 8), category));
            calendar.BoldedDates = new[] { new DateTime(2026, 12, 9) };
            using (Bitmap picture = Ui.Picture(calendar))
            {
                Func<int, Color[]> colours = day =>
                {
                    EngHebMonthCalendarDay cell = Ui.Month(calendar).Days.Cast<EngHebMonthCalendarDay>().Single(d => d.Date == new DateTime(2026, 12, day));
                    // EngDayBounds(false) gives the rectangle of the cell's English day number.
                    // Every pixel in it is gathered, plus one pixel 3 in from the cell's
                    // bottom-left corner to sample the background.
                    Rectangle text = cell.EngDayBounds(false);
                    Color[] found = Enumerable.Range(text.X, text.Width).SelectMany(x => Enumerable.Range(text.Y, text.Height).Select(y => picture.GetPixel(x, y))).ToArray();
                    return found.Concat(new[] { picture.GetPixel(cell.Bounds.X + 3, cell.Bounds.Bottom - 3) }).ToArray();
                };
                // Colours are compared by ARGB value because Color equality also compares names,
                // so a named colour and the same value built with FromArgb would differ.
                Func<Color[], Color, bool> has = (found, colour) => found.Any(c => c.ToArgb() == colour.ToArgb());

                // 16 December has no marking and serves as the control case.
                Color[] inCategory = colours(8), bold = colours(9), plain = colours(16);

                Assert.Equal(category.BackColorStart.ToArgb(), inCategory.Last().ToArgb());
                Assert.True(has(inCategory, category.ForeColor));
                Assert.True(has(bold, calendar.ColorTable.DayTextBold));
                // A bolded date without a category gets the bold text colour but none of the
                // category's background.
                Assert.False(has(bold, category.BackColorStart));
                Assert.False(has(plain, category.BackColorStart) || has(plain, category.ForeColor) || has(plain, calendar.ColorTable.DayTextBold));
            }
        }

        [Fact]
        public void SettingsLayTheCalendarOutAgain()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            int height = calendar.Height;

            // Setting UseRTL lays the grid out again at once, mirrored, so Sunday's cell lies to
            // the right of Saturday's.
            calendar.UseRTL = true;
            MonthCalendarDay[] days = Ui.Month(calendar).Days;
            Assert.True(days[0].Bounds.X > days[6].Bounds.X);

            // A 24-point header font makes the control taller without a repaint.
            calendar.HeaderFont = new Font(calendar.HeaderFont.FontFamily, 24f);
            Assert.True(calendar.Height > height);
        }
    }
}
