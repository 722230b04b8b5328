/*
 * Supplies the seven-entry day-name lists that CalculateSize measures to size day columns and
 * header rows, and the designer setup that the constructor calls to set colours, Saturday and
 * Sunday as non-work days, and day selection.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.ComponentModel;

namespace CustomCalendarControls

{
    public partial class EngHebCalendar : MonthCalendar
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Always returns seven names, starting with Sunday. "Heb" and "Yid" each overwrite all
        /// seven entries; any other value, including different casing, keeps the English names.
        /// </summary>
        public List<string> EngHebGetDayNames(string ListType) 
        {//used to create day names for formating, not for Display.
      
        var DayNames = new List<string>(); //We know it is 7.
        DayNames.Add("Sunday");
        DayNames.Add("Monday");
        DayNames.Add("Tuesday");
        DayNames.Add("Wednesday");
        DayNames.Add("Thursday");
        DayNames.Add("Friday");
        DayNames.Add("Shabbos");
            if (ListType=="Heb")
            {
        DayNames[0]="ראשון";
        DayNames[1]="שני";
        DayNames[2]="שלישי";
        DayNames[3]="רביעי";
        DayNames[4]="חמישי";
        DayNames[5]="שישי";
        DayNames[6]="שבת";
            }
            if (ListType== "Yid")
            { 
        DayNames[0]="זונטאג";
        DayNames[1]="מאנטאג";
        DayNames[2]="דינסטאג";
        DayNames[3]="מיטוואך";
        DayNames[4]="דאנערשטאג";
        DayNames[5]="פרייטאג";
        DayNames[6]="שבת";
        }

        return DayNames;
    }

        /// <summary>
        /// Runs in the constructor after the format providers are built and before FinshNew.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // EngHebCalendar
            // 
            this.ColorTable.DayActiveTodayCircleBorder = System.Drawing.Color.Empty;
            this.ColorTable.DayHeaderTextEng = System.Drawing.Color.Black;
            this.NonWorkDays = CustomCalendarControls.CalendarDayOfWeek.Saturday | CustomCalendarControls.CalendarDayOfWeek.Sunday;
            this.SelectionMode = CustomCalendarControls.MonthCalendarSelectionMode.Day;
            this.ResumeLayout(false);
        }
    }
}
