using System;
using System.Collections.Generic;
using System.Globalization;

namespace CustomCalendarControls
{
    /// <summary>
    /// Hebrew dates, festivals and weekly readings, on top of System.Globalization.HebrewCalendar.
    /// </summary>
    public class JewishCalendar
    {
        public enum JewishHoliday
        {
            NONE,
            EREV_ROSH_HASHANA,
            ROSH_HASHANA,
            FAST_OF_GEDALYAH,
            EREV_YOM_KIPPUR,
            YOM_KIPPUR,
            EREV_SUCCOS,
            SUCCOS,
            CHOL_HAMOED_SUCCOS,
            HOSHANA_RABBAH,
            SHEMINI_ATZERES,
            SIMCHAS_TORAH,
            CHANUKAH,
            TENTH_OF_TEVES,
            TU_BESHVAT,
            FAST_OF_ESTHER,
            PURIM,
            SHUSHAN_PURIM,
            EREV_PESACH,
            PESACH,
            CHOL_HAMOED_PESACH,
            EREV_SHAVUOS,
            SHAVUOS,
            SEVENTEENTH_OF_TAMMUZ,
            TISHA_BEAV,
            // The modern days come last.
            YOM_HASHOAH,
            YOM_HAZIKARON,
            YOM_HAATZMAUT,
            YOM_YERUSHALAYIM
        }

        // Months numbered as in a common year; Adar is the month of Purim (Adar II in a leap
        // year) and Adar I, which only a leap year has, gets 13.
        internal const int TISHREI = 1, CHESHVAN = 2, KISLEV = 3, TEVES = 4, SHEVAT = 5, ADAR = 6,
            NISSAN = 7, IYAR = 8, SIVAN = 9, TAMMUZ = 10, AV = 11, ELUL = 12, ADAR_I = 13;

        // The Shabbos readings are numbered in order, Bereshis 0 to Ha'Azinu 52 (Vezos Habracha,
        // read on Simchas Torah, never falls on a Shabbos). A reading joined with the next one
        // is given as its number + JOINED.
        internal const int JOINED = 100;
        internal const int VAYAKHEL = 21, TAZRIA = 26, ACHREI_MOS = 28, BEHAR = 31, CHUKAS = 38,
            MATOS = 41, NITZAVIM = 50, HAAZINU = 52;

        private readonly HebrewCalendar hc = new HebrewCalendar();

        // The readings of the last cycle asked for (Bereshis to Simchas Torah of the next year).
        private int cycleYear;
        private bool cycleIsrael;
        private Dictionary<DateTime, int> cycle;

        public int GetYear(DateTime date)
        {
            return hc.GetYear(date);
        }

        public int GetDayOfMonth(DateTime date)
        {
            return hc.GetDayOfMonth(date);
        }

        public int GetJewishDaysInMonth(DateTime date)
        {
            return hc.GetDaysInMonth(hc.GetYear(date), hc.GetMonth(date));
        }

        public bool IsLeapYear(int hebrewYear)
        {
            return hc.IsLeapYear(hebrewYear);
        }

        public bool IsLeapYearFromDateTime(DateTime date)
        {
            return hc.IsLeapYear(hc.GetYear(date));
        }

        public bool IsYomTovAssurBemelacha(DateTime date, bool inIsrael)
        {
            return IsAssurBemelacha(GetJewishHoliday(date, inIsrael));
        }

        /// <summary>Fridays, and the days before a day on which work is forbidden.</summary>
        public bool hasCandleLighting(DateTime date, bool inIsrael)
        {
            if (date.DayOfWeek == DayOfWeek.Friday)
            {
                return true;
            }
            return date.Date < hc.MaxSupportedDateTime.Date && IsYomTovAssurBemelacha(date.AddDays(1), inIsrael);
        }

        public JewishHoliday GetJewishHoliday(DateTime date, bool inIsrael)
        {
            int year = hc.GetYear(date);
            return HolidayOf(year, GetMonth(date), hc.GetDayOfMonth(date), date.DayOfWeek, inIsrael);
        }

        /// <summary>The month of the date, in the numbering of the constants above.</summary>
        internal int GetMonth(DateTime date)
        {
            int year = hc.GetYear(date);
            int month = hc.GetMonth(date);
            if (!hc.IsLeapYear(year) || month < 6)
            {
                return month;
            }
            return month == 6 ? ADAR_I : month - 1;
        }

        /// <summary>The Gregorian date of a Hebrew date, the month numbered as above.</summary>
        internal DateTime ToDate(int year, int month, int day)
        {
            int m = month;
            if (hc.IsLeapYear(year))
            {
                m = month == ADAR_I ? 6 : (month >= ADAR ? month + 1 : month);
            }
            return hc.ToDateTime(year, m, day, 0, 0, 0, 0);
        }

        internal static bool IsAssurBemelacha(JewishHoliday holiday)
        {
            switch (holiday)
            {
                case JewishHoliday.ROSH_HASHANA:
                case JewishHoliday.YOM_KIPPUR:
                case JewishHoliday.SUCCOS:
                case JewishHoliday.SHEMINI_ATZERES:
                case JewishHoliday.SIMCHAS_TORAH:
                case JewishHoliday.PESACH:
                case JewishHoliday.SHAVUOS:
                    return true;
                default:
                    return false;
            }
        }

        internal static bool IsModern(JewishHoliday holiday)
        {
            return holiday >= JewishHoliday.YOM_HASHOAH;
        }

        /// <summary>
        /// The festival of a Hebrew date, from the month (numbered as above), the day and the
        /// weekday. Fasts that would fall on Shabbos and the modern days move by their rules.
        /// </summary>
        private JewishHoliday HolidayOf(int year, int month, int day, DayOfWeek dow, bool inIsrael)
        {
            switch (month)
            {
                case TISHREI:
                    if (day == 1 || day == 2) return JewishHoliday.ROSH_HASHANA;
                    if ((day == 3 && dow != DayOfWeek.Saturday) || (day == 4 && dow == DayOfWeek.Sunday)) return JewishHoliday.FAST_OF_GEDALYAH;
                    if (day == 9) return JewishHoliday.EREV_YOM_KIPPUR;
                    if (day == 10) return JewishHoliday.YOM_KIPPUR;
                    if (day == 14) return JewishHoliday.EREV_SUCCOS;
                    if (day == 15 || (day == 16 && !inIsrael)) return JewishHoliday.SUCCOS;
                    if (day >= 16 && day <= 20) return JewishHoliday.CHOL_HAMOED_SUCCOS;
                    if (day == 21) return JewishHoliday.HOSHANA_RABBAH;
                    if (day == 22) return JewishHoliday.SHEMINI_ATZERES;
                    if (day == 23 && !inIsrael) return JewishHoliday.SIMCHAS_TORAH;
                    break;
                case KISLEV:
                    if (day >= 25) return JewishHoliday.CHANUKAH;
                    break;
                case TEVES:
                    // Eight days from 25 Kislev: to 2 Teves after a full Kislev, else 3 Teves.
                    if (day <= (hc.GetDaysInMonth(year, KISLEV) == 30 ? 2 : 3)) return JewishHoliday.CHANUKAH;
                    if (day == 10) return JewishHoliday.TENTH_OF_TEVES;
                    break;
                case SHEVAT:
                    if (day == 15) return JewishHoliday.TU_BESHVAT;
                    break;
                case ADAR:
                    if ((day == 13 && dow != DayOfWeek.Saturday) || (day == 11 && dow == DayOfWeek.Thursday)) return JewishHoliday.FAST_OF_ESTHER;
                    if (day == 14) return JewishHoliday.PURIM;
                    if (day == 15) return JewishHoliday.SHUSHAN_PURIM;
                    break;
                case NISSAN:
                    if (day == 14) return JewishHoliday.EREV_PESACH;
                    if (day == 15 || day == 21 || (!inIsrael && (day == 16 || day == 22))) return JewishHoliday.PESACH;
                    if (day >= 16 && day <= 20) return JewishHoliday.CHOL_HAMOED_PESACH;
                    // Yom HaShoah: 27 Nissan, a Friday's moved to Thursday, a Sunday's to Monday.
                    if (year >= 5711 && ((day == 27 && dow != DayOfWeek.Friday && dow != DayOfWeek.Sunday)
                        || (day == 26 && dow == DayOfWeek.Thursday) || (day == 28 && dow == DayOfWeek.Monday)))
                        return JewishHoliday.YOM_HASHOAH;
                    break;
                case IYAR:
                    if (year >= 5708)
                    {
                        // Yom Ha'atzmaut is 5 Iyar, on Wednesday; on Friday or Shabbos it moves to
                        // the Thursday before, and since 5764 on Monday to the Tuesday after.
                        // Yom HaZikaron is the day before it.
                        bool mondayMoves = year >= 5764;
                        if ((day == 5 && (dow == DayOfWeek.Wednesday || (dow == DayOfWeek.Monday && !mondayMoves)))
                            || ((day == 4 || day == 3) && dow == DayOfWeek.Thursday)
                            || (day == 6 && dow == DayOfWeek.Tuesday && mondayMoves))
                            return JewishHoliday.YOM_HAATZMAUT;
                        if ((day == 4 && dow == DayOfWeek.Tuesday) || ((day == 3 || day == 2) && dow == DayOfWeek.Wednesday)
                            || (day == 5 && dow == DayOfWeek.Monday && mondayMoves) || (day == 4 && dow == DayOfWeek.Sunday && !mondayMoves))
                            return JewishHoliday.YOM_HAZIKARON;
                    }
                    if (day == 28 && year >= 5727) return JewishHoliday.YOM_YERUSHALAYIM;
                    break;
                case SIVAN:
                    if (day == 5) return JewishHoliday.EREV_SHAVUOS;
                    if (day == 6 || (day == 7 && !inIsrael)) return JewishHoliday.SHAVUOS;
                    break;
                case TAMMUZ:
                    if ((day == 17 && dow != DayOfWeek.Saturday) || (day == 18 && dow == DayOfWeek.Sunday)) return JewishHoliday.SEVENTEENTH_OF_TAMMUZ;
                    break;
                case AV:
                    if ((day == 9 && dow != DayOfWeek.Saturday) || (day == 10 && dow == DayOfWeek.Sunday)) return JewishHoliday.TISHA_BEAV;
                    break;
                case ELUL:
                    if (day == 29) return JewishHoliday.EREV_ROSH_HASHANA;
                    break;
            }
            return JewishHoliday.NONE;
        }

        /// <summary>
        /// The weekly reading of a Shabbos: the index of the reading (plus JOINED when it is read
        /// with the next one), or -1 when the day is no Shabbos, a festival displaces the
        /// reading, or the date is before the first cycle the calendar can compute.
        /// </summary>
        internal int GetParsha(DateTime date, bool inIsrael)
        {
            if (date.DayOfWeek != DayOfWeek.Saturday)
            {
                return -1;
            }
            date = date.Date;
            int year = hc.GetYear(date);
            int firstYear = hc.GetYear(hc.MinSupportedDateTime);
            if (year > firstYear && date < Bereshis(year))
            {
                year--;
            }
            // The calendar's first year starts before the supported range.
            if (year <= firstYear)
            {
                return -1;
            }
            if (cycle == null || cycleYear != year || cycleIsrael != inIsrael)
            {
                cycle = BuildCycle(year, inIsrael);
                cycleYear = year;
                cycleIsrael = inIsrael;
            }
            int reading;
            return cycle.TryGetValue(date, out reading) ? reading : -1;
        }

        /// <summary>The first Shabbos after Shemini Atzeres.</summary>
        private DateTime Bereshis(int year)
        {
            DateTime day = ToDate(year, TISHREI, 22);
            int days = (13 - (int)day.DayOfWeek) % 7;
            return day.AddDays(days == 0 ? 7 : days);
        }

        /// <summary>
        /// Walks the Shabbosos from Bereshis up to Simchas Torah of the next year, skipping those
        /// a festival takes, and hands out the readings in order, joining the pairs that the
        /// year's shape requires.
        /// </summary>
        private Dictionary<DateTime, int> BuildCycle(int year, bool inIsrael)
        {
            DateTime roshHashana = ToDate(year, TISHREI, 1);
            DateTime nextRoshHashana = roshHashana.AddDays(hc.GetDaysInYear(year));
            DayOfWeek pesach = ToDate(year, NISSAN, 15).DayOfWeek;
            bool leap = hc.IsLeapYear(year);
            bool fullYear = hc.GetDaysInYear(year) % 10 == 5;

            var joined = new HashSet<int>();
            // Apart in a leap year, and in a common year that starts on Thursday with full
            // Cheshvan and Kislev.
            if (!leap && !(roshHashana.DayOfWeek == DayOfWeek.Thursday && fullYear)) joined.Add(VAYAKHEL);
            if (!leap) joined.Add(TAZRIA);
            if (!leap) joined.Add(ACHREI_MOS);
            // In Israel the last day of Pesach on Shabbos (Pesach starting on Shabbos) leaves
            // a Shabbos more there, made up by reading Behar and Bechukosai apart.
            if (!leap && !(inIsrael && pesach == DayOfWeek.Saturday)) joined.Add(BEHAR);
            // Outside Israel, the second day of Shavuos on Shabbos (Pesach on Thursday).
            if (!inIsrael && pesach == DayOfWeek.Thursday) joined.Add(CHUKAS);
            // Apart only in a leap year that starts on Thursday, and in Israel in a leap year
            // whose Pesach starts on Shabbos.
            if (!(leap && (roshHashana.DayOfWeek == DayOfWeek.Thursday || (inIsrael && pesach == DayOfWeek.Saturday)))) joined.Add(MATOS);
            // Joined when the next Rosh Hashana is on Thursday or Shabbos: then only one Shabbos
            // comes between it and Succos.
            if (nextRoshHashana.DayOfWeek == DayOfWeek.Thursday || nextRoshHashana.DayOfWeek == DayOfWeek.Saturday) joined.Add(NITZAVIM);

            var readings = new Dictionary<DateTime, int>();
            DateTime end = nextRoshHashana.AddDays(inIsrael ? 22 : 23);
            int next = 0;
            for (DateTime day = Bereshis(year); day < end && next <= HAAZINU; day = day.AddDays(7))
            {
                JewishHoliday holiday = day < nextRoshHashana
                    ? GetJewishHoliday(day, inIsrael)
                    : HolidayOf(year + 1, TISHREI, (day - nextRoshHashana).Days + 1, day.DayOfWeek, inIsrael);
                if (IsAssurBemelacha(holiday) || holiday == JewishHoliday.CHOL_HAMOED_SUCCOS || holiday == JewishHoliday.CHOL_HAMOED_PESACH)
                {
                    continue;
                }
                if (joined.Contains(next))
                {
                    readings[day] = next + JOINED;
                    next += 2;
                }
                else
                {
                    readings[day] = next;
                    next++;
                }
            }
            return readings;
        }

        /// <summary>1 to 4 for Shekalim, Zachor, Parah and Hachodesh; otherwise 0.</summary>
        internal int GetSpecialParsha(DateTime date)
        {
            if (date.DayOfWeek != DayOfWeek.Saturday)
            {
                return 0;
            }
            int year = hc.GetYear(date);
            int toAdar = (ToDate(year, ADAR, 1) - date.Date).Days;
            int toNissan = (ToDate(year, NISSAN, 1) - date.Date).Days;
            if (toAdar >= 0 && toAdar < 7) return 1;
            if (toAdar >= -12 && toAdar <= -6) return 2;
            if (toNissan >= 7 && toNissan < 14) return 3;
            if (toNissan >= 0 && toNissan < 7) return 4;
            return 0;
        }

        /// <summary>The day of the Omer, 1 on 16 Nissan to 49 on 5 Sivan; otherwise 0.</summary>
        internal int GetDayOfOmer(DateTime date)
        {
            int day = (date.Date - ToDate(hc.GetYear(date), NISSAN, 15)).Days;
            return day >= 1 && day <= 49 ? day : 0;
        }

        // Shmuel's tekufa of Nissan at the start of a 28-year cycle: the start of Wednesday
        // (6 pm on Tuesday), 7 April 2009. His year is 365 1/4 days, so each tekufa comes 6 hours
        // later in the week than the one of the year before.
        private static readonly DateTime TekufasNissan2009 = new DateTime(2009, 4, 7, 18, 0, 0);

        private static DateTime TekufasNissan(int gregorianYear)
        {
            return TekufasNissan2009.AddHours((gregorianYear - 2009) * 8766.0);
        }

        /// <summary>
        /// Outside Israel the prayer for rain starts at the evening that begins the 60th day of
        /// the autumn season (tekufas Tishrei, half a year after tekufas Nissan), the day of the
        /// tekufa counting as the first; in Israel on 7 Cheshvan.
        /// </summary>
        internal bool IsTalUmatarStart(DateTime date, bool inIsrael)
        {
            if (inIsrael)
            {
                return GetMonth(date) == CHESHVAN && hc.GetDayOfMonth(date) == 7;
            }
            // A day runs from 6 pm, so a tekufa at or after 6 pm belongs to the next date.
            DateTime tekufaDay = TekufasNissan(date.Year).AddHours(4383 + 6).Date;
            return date.Date == tekufaDay.AddDays(58);
        }

        /// <summary>The Wednesday whose start is the tekufa of Nissan, every 28 years.</summary>
        internal bool IsBirkasHachamah(DateTime date)
        {
            DateTime tekufa = TekufasNissan(date.Year);
            DateTime day = tekufa.AddHours(6);
            return tekufa.Hour == 18 && day.DayOfWeek == DayOfWeek.Wednesday && day.Date == date.Date;
        }
    }
}
