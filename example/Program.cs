using System;
using System.Drawing;
using System.Windows.Forms;
using CustomCalendarControls;

namespace Example
{
    /// <summary>
    /// The library's example: a Form holding an EngHebCalendar, which is handed a little text and
    /// an icon for a few days and shows in the title what a click on a day reports.
    /// </summary>
    public class MainForm : Form
    {
        private readonly EngHebCalendar calendar = new EngHebCalendar();

        public MainForm()
        {
            Text = "EngHebCalendar example";
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            calendar.FontIcon1 = new Font("DejaVu Sans", 10f);
            calendar.SetDayDraw += SetDayDraw;
            calendar.HebEngDayClicked += (sender, e) => Text = e.Date.ToString("d MMM yyyy") + " - " + e.Part;
            // The handler is attached after the first months were built, so they are built again.
            calendar.UseDayBorder = true;
            Controls.Add(calendar);
        }

        private static void SetDayDraw(object sender, DrawDayEventArgs e)
        {
            if (e.Date.Day == 10)
            {
                e.UserText = "Dentist at 10, then a long walk in the park with the whole family";
                e.UserTextColor = Color.DarkGreen;
            }
            if (e.Date.Day == 20)
            {
                e.UserText = "Pay rent";
                e.UserTextColor = Color.DarkRed;
                e.Icon1Char = '\u2605';
                e.ShowIcon1 = DrawDayEventArgs.ShowIcons.Always;
            }
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
