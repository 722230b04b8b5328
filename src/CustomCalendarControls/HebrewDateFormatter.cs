using System;
using System.Collections.Generic;
using System.Text;

namespace CustomCalendarControls
{
    /// <summary>
    /// Names of Hebrew dates, festivals and weekly readings, in English transliteration or, with
    /// HebrewFormat, in Hebrew.
    /// </summary>
    public class HebrewDateFormatter
    {
        public class HolidayandParsha
        {
            public DateTime EngDate { get; set; }
            public string EngName { get; set; }
            public string HebName { get; set; }
        }

        private const char Geresh = '\u05F3';
        private const char Gershayim = '\u05F4';

        // Indexed by the month numbers of JewishCalendar (1 Tishrei .. 12 Elul, 13 Adar I).
        private static readonly string[] EngMonths = { "", "Tishrei", "Cheshvan", "Kislev", "Teves", "Shevat", "Adar", "Nissan", "Iyar", "Sivan", "Tammuz", "Av", "Elul", "Adar I" };
        private static readonly string[] HebMonths = { "", "תשרי", "חשון", "כסלו", "טבת", "שבט", "אדר", "ניסן", "אייר", "סיון", "תמוז", "אב", "אלול", "אדר א" };

        // Indexed by JewishCalendar.JewishHoliday.
        private static readonly string[] EngHolidays =
        {
            "", "Erev Rosh Hashana", "Rosh Hashana", "Fast of Gedalyah", "Erev Yom Kippur", "Yom Kippur",
            "Erev Succos", "Succos", "Chol Hamoed Succos", "Hoshana Rabbah", "Shemini Atzeres", "Simchas Torah",
            "Chanukah", "Tenth of Teves", "Tu B'Shvat", "Fast of Esther", "Purim", "Shushan Purim",
            "Erev Pesach", "Pesach", "Chol Hamoed Pesach", "Erev Shavuos", "Shavuos",
            "Seventeenth of Tammuz", "Tishah B'Av", "Yom HaShoah", "Yom HaZikaron", "Yom Ha'atzmaut", "Yom Yerushalayim"
        };
        private static readonly string[] HebHolidays =
        {
            "", "ערב ראש השנה", "ראש השנה", "צום גדליה", "ערב יום כיפור", "יום כיפור",
            "ערב סוכות", "סוכות", "חול המועד סוכות", "הושענא רבה", "שמיני עצרת", "שמחת תורה",
            "חנוכה", "עשרה בטבת", "טו בשבט", "תענית אסתר", "פורים", "שושן פורים",
            "ערב פסח", "פסח", "חול המועד פסח", "ערב שבועות", "שבועות",
            "שבעה עשר בתמוז", "תשעה באב", "יום השואה", "יום הזיכרון", "יום העצמאות", "יום ירושלים"
        };

        private static readonly string[] EngParshiyos =
        {
            "Bereshis", "Noach", "Lech Lecha", "Vayera", "Chayei Sarah", "Toldos", "Vayetzei", "Vayishlach", "Vayeshev", "Miketz",
            "Vayigash", "Vayechi", "Shemos", "Vaera", "Bo", "Beshalach", "Yisro", "Mishpatim", "Terumah", "Tetzaveh",
            "Ki Sisa", "Vayakhel", "Pekudei", "Vayikra", "Tzav", "Shmini", "Tazria", "Metzora", "Achrei Mos", "Kedoshim",
            "Emor", "Behar", "Bechukosai", "Bamidbar", "Nasso", "Beha'aloscha", "Sh'lach", "Korach", "Chukas", "Balak",
            "Pinchas", "Matos", "Masei", "Devarim", "Vaeschanan", "Eikev", "Re'eh", "Shoftim", "Ki Seitzei", "Ki Savo",
            "Nitzavim", "Vayeilech", "Ha'Azinu"
        };
        private static readonly string[] HebParshiyos =
        {
            "בראשית", "נח", "לך לך", "וירא", "חיי שרה", "תולדות", "ויצא", "וישלח", "וישב", "מקץ",
            "ויגש", "ויחי", "שמות", "וארא", "בא", "בשלח", "יתרו", "משפטים", "תרומה", "תצוה",
            "כי תשא", "ויקהל", "פקודי", "ויקרא", "צו", "שמיני", "תזריע", "מצורע", "אחרי מות", "קדושים",
            "אמור", "בהר", "בחוקתי", "במדבר", "נשא", "בהעלותך", "שלח", "קרח", "חוקת", "בלק",
            "פינחס", "מטות", "מסעי", "דברים", "ואתחנן", "עקב", "ראה", "שופטים", "כי תצא", "כי תבוא",
            "נצבים", "וילך", "האזינו"
        };

        private static readonly string[] EngSpecial = { "", "Shekalim", "Zachor", "Parah", "Hachodesh" };
        private static readonly string[] HebSpecial = { "", "שקלים", "זכור", "פרה", "החדש" };

        private readonly JewishCalendar jc = new JewishCalendar();

        public bool HebrewFormat { get; set; }
        public bool UseGershGershayim { get; set; }
        public bool UseModernHolidays { get; set; }

        public string FormatDayOfMonth(DateTime date)
        {
            return GetNumtoHebrewLetter(jc.GetDayOfMonth(date), 0, false, false);
        }

        public string FormatMonth(DateTime date)
        {
            int month = jc.GetMonth(date);
            if (month == JewishCalendar.ADAR && jc.IsLeapYearFromDateTime(date))
            {
                return HebrewFormat ? "אדר ב" : "Adar II";
            }
            return HebrewFormat ? HebMonths[month] : EngMonths[month];
        }

        /// <summary>The festival of the day, or "" (modern days only with UseModernHolidays).</summary>
        public string FormatYomTov(DateTime date, bool inIsrael)
        {
            return HolidayName(jc.GetJewishHoliday(date, inIsrael), inIsrael, HebrewFormat);
        }

        /// <summary>The weekly reading of a Shabbos, or "".</summary>
        public string FormatParsha(DateTime date, bool inIsrael)
        {
            return ParshaName(jc.GetParsha(date, inIsrael), HebrewFormat);
        }

        public string FormatSpecialParsha(DateTime date)
        {
            int special = jc.GetSpecialParsha(date);
            return HebrewFormat ? HebSpecial[special] : EngSpecial[special];
        }

        /// <summary>"Omer N" (Hebrew "עומר" and the number in letters), "Lag BaOmer" on day 33, or "".</summary>
        public string FormatOmer(DateTime date)
        {
            int day = jc.GetDayOfOmer(date);
            if (day == 0)
            {
                return "";
            }
            if (day == 33)
            {
                return HebrewFormat ? "לג בעומר" : "Lag BaOmer";
            }
            return HebrewFormat ? "עומר " + GetNumtoHebrewLetter(day, 0, false, false) : "Omer " + day;
        }

        public string FormatTalUmatarStarts(DateTime date, bool inIsrael)
        {
            if (!jc.IsTalUmatarStart(date, inIsrael))
            {
                return "";
            }
            return HebrewFormat ? "ותן טל ומטר" : "Tal Umatar Starts";
        }

        public string FormatBirkasHachamah(DateTime date)
        {
            if (!jc.IsBirkasHachamah(date))
            {
                return "";
            }
            return HebrewFormat ? "ברכת החמה" : "Birkas Hachamah";
        }

        /// <summary>
        /// A number in Hebrew letters (15 and 16 as טו and טז).
        /// </summary>
        /// <param name="number">The number.</param>
        /// <param name="thousands">Not used: the thousands are always dropped (5784 gives תשפד).</param>
        /// <param name="gershGershayim">Marks the number with geresh or gershayim even when
        /// UseGershGershayim is off.</param>
        /// <param name="finalLetters">Not used: a last letter keeps its plain form.</param>
        public string GetNumtoHebrewLetter(int number, int thousands, bool gershGershayim, bool finalLetters)
        {
            var sb = new StringBuilder();
            int rest = number % 1000;
            for (int h = rest / 100; h > 0; h -= Math.Min(h, 4))
            {
                sb.Append("קרשת"[Math.Min(h, 4) - 1]);
            }
            rest %= 100;
            if (rest == 15 || rest == 16)
            {
                sb.Append('ט').Append(rest == 15 ? 'ו' : 'ז');
            }
            else
            {
                if (rest >= 10) sb.Append("יכלמנסעפצ"[rest / 10 - 1]);
                if (rest % 10 > 0) sb.Append("אבגדהוזחט"[rest % 10 - 1]);
            }
            if ((gershGershayim || UseGershGershayim) && sb.Length > 0)
            {
                if (sb.Length == 1) sb.Append(Geresh);
                else sb.Insert(sb.Length - 1, Gershayim);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The year's festivals in date order, one entry where each begins (a festival's days
        /// outside Israel); the modern days only with UseModernHolidays.
        /// </summary>
        public List<HolidayandParsha> GetJewishHolidayList(int hebrewYear)
        {
            var list = new List<HolidayandParsha>();
            DateTime day = jc.ToDate(hebrewYear, JewishCalendar.TISHREI, 1);
            DateTime end = jc.ToDate(hebrewYear, JewishCalendar.ELUL, 29);
            JewishCalendar.JewishHoliday previous = JewishCalendar.JewishHoliday.NONE;
            for (; day <= end; day = day.AddDays(1))
            {
                JewishCalendar.JewishHoliday holiday = jc.GetJewishHoliday(day, false);
                if (holiday != previous && HolidayName(holiday, false, false) != "")
                {
                    list.Add(new HolidayandParsha { EngDate = day, EngName = HolidayName(holiday, false, false), HebName = HolidayName(holiday, false, true) });
                }
                previous = holiday;
            }
            return list;
        }

        /// <summary>The year's Shabbosos that have a weekly reading, in date order.</summary>
        public List<HolidayandParsha> GetParshaList(int hebrewYear, bool inIsrael)
        {
            var list = new List<HolidayandParsha>();
            DateTime day = jc.ToDate(hebrewYear, JewishCalendar.TISHREI, 1);
            DateTime end = jc.ToDate(hebrewYear, JewishCalendar.ELUL, 29);
            day = day.AddDays((6 - (int)day.DayOfWeek + 7) % 7);
            for (; day <= end; day = day.AddDays(7))
            {
                int parsha = jc.GetParsha(day, inIsrael);
                if (parsha >= 0)
                {
                    list.Add(new HolidayandParsha { EngDate = day, EngName = ParshaName(parsha, false), HebName = ParshaName(parsha, true) });
                }
            }
            return list;
        }

        private string HolidayName(JewishCalendar.JewishHoliday holiday, bool inIsrael, bool hebrew)
        {
            if (JewishCalendar.IsModern(holiday) && !UseModernHolidays)
            {
                return "";
            }
            // In Israel Simchas Torah is kept on Shemini Atzeres.
            if (holiday == JewishCalendar.JewishHoliday.SHEMINI_ATZERES && inIsrael)
            {
                return hebrew ? "שמיני עצרת/שמחת תורה" : "Shemini Atzeres/Simchas Torah";
            }
            return hebrew ? HebHolidays[(int)holiday] : EngHolidays[(int)holiday];
        }

        private static string ParshaName(int parsha, bool hebrew)
        {
            if (parsha < 0)
            {
                return "";
            }
            string[] names = hebrew ? HebParshiyos : EngParshiyos;
            if (parsha >= JewishCalendar.JOINED)
            {
                parsha -= JewishCalendar.JOINED;
                return names[parsha] + "-" + names[parsha + 1];
            }
            return names[parsha];
        }
    }
}
