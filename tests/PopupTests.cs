/*
 * Tests for the calendar's popups: the jump-to dialog opened by double-clicking a day, the English
 * and Hebrew date pickers, and the tooltip that shows cut-off day text. Each test builds a fresh
 * calendar with Ui.NewCalendar, drives it through its own input handlers called by name, and
 * checks the selection, the pickers and the popup forms. The dialog test relies on the popup
 * staying linked to its calendar, so changes made in either one are asserted on the other.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CustomCalendarControls.Tests
{
    public class PopupTests
    {
        /// <summary>
        /// Double-clicks the middle of the 21st day cell, then reads the popup back from the
        /// calendar's DateLeap field.
        /// </summary>
        private static DateLeap OpenDateLeap(EngHebCalendar calendar)
        {
            MonthCalendarDay day = Ui.Month(calendar).Days[20];
            Point point = Ui.Center(day.Bounds);
            Ui.Call(calendar, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0));
            return Ui.Field<DateLeap>(calendar, "DateLeap");
        }

        [Fact]
        public void JumpToPopupAndTheCalendarMoveEachOther()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            DateLeap leap = OpenDateLeap(calendar);
            Assert.True(leap.Visible);
            // The close button must lie inside the popup's client area, or it could not be
            // reached.
            Assert.True(leap.ClientRectangle.Contains(Ui.Field<Button>(leap, "_ButtonClose").Bounds));
            Assert.Equal(calendar.SelectionStart, calendar.EngDatePicker.Date);
            Assert.Equal(calendar.SelectionStart, calendar.HebDatePicker.Date);

            calendar.HebDatePicker.Date = new DateTime(2026, 4, 2);
            Assert.Equal(new DateTime(2026, 4, 2), calendar.SelectionStart);
            // Moving to a date in another month also moves the month view, and the view's Date is
            // the first of that month.
            Assert.Equal(new DateTime(2026, 4, 1), Ui.Month(calendar).Date);
            Assert.Equal(new DateTime(2026, 4, 2), calendar.EngDatePicker.Date);

            MonthCalendarDay day = Ui.Month(calendar).Days.First(d => d.Date == new DateTime(2026, 4, 20));
            Ui.Click(calendar, Ui.Center(day.Bounds));
            Assert.Equal(day.Date, calendar.EngDatePicker.Date);
            Assert.Equal(day.Date, calendar.HebDatePicker.Date);

            ComboBox holidays = Ui.Field<ComboBox>(leap, "_cbYomTovList");
            // Choosing a holiday or a reading in its list selects that item's date in the
            // calendar.
            holidays.SelectedItem = holidays.Items.Cast<HebrewDateFormatter.HolidayandParsha>().Single(h => h.EngName == "Shavuos");
            Assert.Equal(new DateTime(2026, 5, 22), calendar.SelectionStart);
            ComboBox readings = Ui.Field<ComboBox>(leap, "_cbParshaList");
            readings.SelectedItem = readings.Items.Cast<HebrewDateFormatter.HolidayandParsha>().Single(p => p.EngName == "Vayakhel-Pekudei");
            Assert.Equal(new DateTime(2026, 3, 14), calendar.SelectionStart);
            // US holidays are switched on before their list is used.
            calendar.useUSHolidays = true;
            ComboBox usHolidays = Ui.Field<ComboBox>(leap, "_cbUSHolidays");
            usHolidays.SelectedItem = usHolidays.Items.Cast<USHolidays.Holiday>().Single(h => h.HolidayName == "Juneteenth");
            Assert.Equal(new DateTime(2026, 6, 19), calendar.SelectionStart);

            Ui.Call(Ui.Field<Button>(leap, "_ButtonToday"), "OnClick", EventArgs.Empty);
            Assert.Equal(DateTime.Today, calendar.SelectionStart);

            Ui.Call(Ui.Field<Button>(leap, "_ButtonClose"), "OnClick", EventArgs.Empty);
            Assert.False(leap.Visible);
            // Opening the popup a second time returns the same instance, so closing it only hides
            // it.
            Assert.Same(leap, OpenDateLeap(calendar));
            Assert.True(leap.Visible);
            // Hidden so the form is not left on screen after the test.
            leap.Hide();
        }

        [Fact]
        public void PickerKeysStepTheChosenPart()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            calendar.SelectionStart = new DateTime(2026, 12, 23);
            EngHebDatePicker english = calendar.EngDatePicker;
            EngHebDatePicker hebrew = calendar.HebDatePicker;

            // Left from the day part chooses the month part, shown before it.
            Ui.Call(english, "OnKeyDown", new KeyEventArgs(Keys.Left));
            // Typing '0' then '2' into the month part sets month 2 and keeps day 23.
            Ui.Call(english, "OnKeyPress", new KeyPressEventArgs('0'));
            Ui.Call(english, "OnKeyPress", new KeyPressEventArgs('2'));
            Assert.Equal(new DateTime(2026, 2, 23), calendar.SelectionStart);

            // Up steps the Hebrew picker's chosen part, here the day, forward by one.
            Ui.Call(hebrew, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Assert.Equal(new DateTime(2026, 2, 24), calendar.SelectionStart);
            Ui.Call(hebrew, "OnKeyDown", new KeyEventArgs(Keys.Left));
            Ui.Call(hebrew, "OnKeyDown", new KeyEventArgs(Keys.Down));
            // After Left, Down takes the Hebrew month back by one, so the expected date is worked
            // out with HebrewCalendar.AddMonths and not with the Gregorian month.
            Assert.Equal(new HebrewCalendar().AddMonths(new DateTime(2026, 2, 24), -1), calendar.SelectionStart);
            Assert.Equal(calendar.SelectionStart, english.Date);
        }

        [Fact]
        public void UserTextCutShortShowsInATooltipWhileThePointerIsOnIt()
        {
            EngHebCalendar calendar = Ui.NewCalendar();
            string text = "Dentist at 10, then a long walk in the park with the whole family and then dinner";
            // Only days numbered 10 get the long text, and it is too long to fit in one cell.
            calendar.SetDayDraw += (s, e) => { if (e.Date.Day == 10) { e.UserText = text; e.UserTextColor = Color.DarkGreen; } };
            calendar.UseDayBorder = true;
            EngHebMonthCalendarDay day = Ui.Month(calendar).Days.Cast<EngHebMonthCalendarDay>().First(d => d.Date.Day == 10);
            // The ellipsis check is made after the calendar has been painted.
            Ui.Paint(calendar);
            Assert.True(day.UserTextHasEllipsis());

            // The pointer is 2 pixels inside the top-left corner of the text bounds, so it is on
            // the text.
            Ui.Call(calendar, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, day.UserTextBounds().X + 2, day.UserTextBounds().Y + 2, 0));
            CustomToolTip.Form tip = Ui.Field<CustomToolTip.Form>(day, "CustomToolTipUserText");
            Assert.True(tip.Visible);
            // The tip is taller than the cut-off text area, because it shows the whole text.
            Assert.True(tip.Height > day.UserTextBounds().Height);

            // The point (1,1) is outside the day text, so the tip hides.
            Ui.Call(calendar, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));
            Assert.False(tip.Visible);
        }

        [Fact]
        public void TooltipClosesByItselfAndKeepsNoneOfTheCallersFontOrBrush()
        {
            CustomToolTip.Form tip;
            using (Font font = new Font("DejaVu Sans", 9f))
            using (Brush brush = new SolidBrush(Color.DarkRed))
            {
                // The font and brush are disposed as soon as the tip is built, so the paint below
                // shows that the tip keeps neither one.
                tip = new CustomToolTip.Form("", "Pay rent\r\nto the landlord", "", null, new Point(10, 10), CustomToolTip.Form.Alignment.Left,
                    CustomToolTip.Form.Alignment.Left, 0, 0, null, font, null, brush, null, false, 200, 60);
            }
            Ui.Paint(tip);
            Assert.True(tip.Visible);
            // Messages are pumped for up to two seconds, which gives the tip time to hide itself.
            DateTime until = DateTime.Now.AddSeconds(2);
            while (tip.Visible && DateTime.Now < until)
                Application.DoEvents();
            Assert.False(tip.Visible);
        }
    }
}
