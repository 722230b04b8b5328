/*
 * Checks the Hebrew calendar logic directly, without the control. HebrewDateFormatter names
 * months, festivals, weekly readings, special Sabbaths, Omer days and seasonal events for a
 * Gregorian date, and JewishCalendar answers rest-day and candle-lighting questions. Most cases
 * pass an inIsrael flag, because festival days and readings differ between Israel and elsewhere.
 * Dates go in as fixed yyyy-MM-dd strings, so no result depends on the machine's culture. One test
 * walks three centuries of reading lists to check that the cycle never skips or repeats a portion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

namespace CustomCalendarControls.Tests
{
    public class JewishCalendarTests
    {
        /// <summary>
        /// ParseExact with the invariant culture rejects any other layout with a FormatException.
        /// </summary>
        private static DateTime D(string date)
        {
            return DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Modern holidays are always on here, so dates such as Yom HaShoah get names; HebrewFormat
        /// picks Hebrew or English text.
        /// </summary>
        private static HebrewDateFormatter Formatter(bool hebrew = false)
        {
            return new HebrewDateFormatter { HebrewFormat = hebrew, UseModernHolidays = true };
        }

        [Theory]
        [InlineData("2026-02-18", "Adar", "אדר")]
        [InlineData("2024-02-10", "Adar I", "אדר א")]
        [InlineData("2024-03-11", "Adar II", "אדר ב")]
        [InlineData("2024-04-09", "Nissan", "ניסן")]
        public void FormatMonth_NamesTheHebrewMonth(string date, string english, string hebrew)
        {
            Assert.Equal(english, Formatter().FormatMonth(D(date)));
            Assert.Equal(hebrew, Formatter(true).FormatMonth(D(date)));
        }

        /// <summary>
        /// Without UseGershGershayim the letters are joined bare. With it, a gershayim goes before
        /// the last of several letters and a geresh follows a single letter. 15 is written as nine
        /// plus six, and 5784 drops its thousands.
        /// </summary>
        [Theory]
        [InlineData(15, "טו", "ט״ו")]
        [InlineData(1, "א", "א׳")]
        [InlineData(5784, "תשפד", "תשפ״ד")]
        public void GetNumtoHebrewLetter_WritesLetters_MarksOnlyWhenAsked(int number, string plain, string marked)
        {
            var f = new HebrewDateFormatter();
            Assert.Equal(plain, f.GetNumtoHebrewLetter(number, 0, false, false));
            f.UseGershGershayim = true;
            Assert.Equal(marked, f.GetNumtoHebrewLetter(number, 0, false, false));
        }

        [Theory]
        [InlineData("2025-10-08", false, "Succos")]
        [InlineData("2025-10-08", true, "Chol Hamoed Succos")]
        [InlineData("2026-04-03", true, "Chol Hamoed Pesach")]
        [InlineData("2026-04-08", true, "Pesach")]
        [InlineData("2026-04-09", false, "Pesach")]
        [InlineData("2026-04-09", true, "")]
        [InlineData("2025-12-22", false, "Chanukah")]
        [InlineData("2025-12-23", false, "")]
        [InlineData("2025-03-13", false, "Fast of Esther")]
        [InlineData("2024-10-06", false, "Fast of Gedalyah")]
        [InlineData("2025-07-13", false, "Seventeenth of Tammuz")]
        [InlineData("2025-08-02", false, "")]
        [InlineData("2025-08-03", false, "Tishah B'Av")]
        [InlineData("2025-04-24", false, "Yom HaShoah")]
        [InlineData("2025-04-30", false, "Yom HaZikaron")]
        [InlineData("2025-05-01", false, "Yom Ha'atzmaut")]
        [InlineData("2024-05-14", false, "Yom Ha'atzmaut")]
        [InlineData("2026-05-15", false, "Yom Yerushalayim")]
        public void FormatYomTov_NamesTheFestival(string date, bool inIsrael, string expected)
        {
            // 8 October 2025 is the second day of Succos outside Israel but Chol Hamoed in Israel,
            // and 9 April 2026 is Pesach's eighth day only outside Israel. When a fast falls on a
            // Sabbath, the test expects the day it moves to, such as Sunday 3 August 2025 rather
            // than 2 August.
            Assert.Equal(expected, Formatter().FormatYomTov(D(date), inIsrael));
        }

        [Theory]
        [InlineData("2025-10-08", false, true)]
        [InlineData("2025-10-08", true, false)]
        public void IsYomTovAssurBemelacha_FollowsIsraelOrDiaspora(string date, bool inIsrael, bool expected)
        {
            // Again 8 October 2025, which is a work-forbidden festival day outside Israel only.
            Assert.Equal(expected, new JewishCalendar().IsYomTovAssurBemelacha(D(date), inIsrael));
        }

        [Theory]
        [InlineData("2026-01-02", false, true)]
        [InlineData("2026-01-01", false, false)]
        [InlineData("2025-10-07", false, true)]
        public void HasCandleLighting_OnFridaysAndBeforeYomTov(string date, bool inIsrael, bool expected)
        {
            // Friday 2 January 2026 needs candles, and so does Tuesday 7 October 2025, the first
            // day of Succos, because a second festival day follows it outside Israel. Thursday 1
            // January does not.
            Assert.Equal(expected, new JewishCalendar().hasCandleLighting(D(date), inIsrael));
        }

        [Theory]
        [InlineData("2025-09-27", false, "Vayeilech")]
        [InlineData("2025-10-17", false, "")]
        [InlineData("2026-03-14", false, "Vayakhel-Pekudei")]
        [InlineData("2026-05-23", false, "")]
        [InlineData("2026-05-23", true, "Nasso")]
        [InlineData("2026-06-27", false, "Chukas-Balak")]
        [InlineData("2026-06-27", true, "Balak")]
        [InlineData("2026-09-05", false, "Nitzavim-Vayeilech")]
        public void FormatParsha_GivesTheWeeklyReading(string date, bool inIsrael, string expected)
        {
            // A Friday such as 17 October 2025 gets no reading. On 23 May 2026 Israel reads Nasso
            // while elsewhere it is a festival day, and Chukas and Balak are joined only outside
            // Israel.
            Assert.Equal(expected, Formatter().FormatParsha(D(date), inIsrael));
        }

        /// <summary>
        /// All 53 weekly portions in reading order; none contains a hyphen, so joined readings can
        /// be split on '-'.
        /// </summary>
        private static readonly string[] Order =
        {
            "Bereshis", "Noach", "Lech Lecha", "Vayera", "Chayei Sarah", "Toldos", "Vayetzei", "Vayishlach", "Vayeshev", "Miketz",
            "Vayigash", "Vayechi", "Shemos", "Vaera", "Bo", "Beshalach", "Yisro", "Mishpatim", "Terumah", "Tetzaveh",
            "Ki Sisa", "Vayakhel", "Pekudei", "Vayikra", "Tzav", "Shmini", "Tazria", "Metzora", "Achrei Mos", "Kedoshim",
            "Emor", "Behar", "Bechukosai", "Bamidbar", "Nasso", "Beha'aloscha", "Sh'lach", "Korach", "Chukas", "Balak",
            "Pinchas", "Matos", "Masei", "Devarim", "Vaeschanan", "Eikev", "Re'eh", "Shoftim", "Ki Seitzei", "Ki Savo",
            "Nitzavim", "Vayeilech", "Ha'Azinu"
        };

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void GetParshaList_ReadsEveryPortionOnceInOrder_NitzavimBeforeRoshHashana(bool inIsrael)
        {
            var f = Formatter();
            var names = new List<string>();
            for (int year = 5600; year <= 5900; year++)
            {
                // Each year's list must give readings only on Saturdays and must end with
                // Nitzavim, either alone or joined with Vayeilech.
                var list = f.GetParshaList(year, inIsrael);
                Assert.All(list, p => Assert.Equal(DayOfWeek.Saturday, p.EngDate.DayOfWeek));
                Assert.StartsWith("Nitzavim", list.Last().EngName);
                names.AddRange(list.SelectMany(p => p.EngName.Split('-')));
            }
            // The walk starts wherever the first year's list begins and uses the modulo to wrap
            // from Ha'Azinu back to Bereshis. Across the 301 years, every portion must therefore
            // appear once per cycle and in order.
            int at = Array.IndexOf(Order, names[0]);
            foreach (string name in names)
            {
                Assert.Equal(Order[at], name);
                at = (at + 1) % Order.Length;
            }
        }

        [Theory]
        [InlineData("2026-02-14", "Shekalim")]
        [InlineData("2026-02-21", "")]
        [InlineData("2026-02-28", "Zachor")]
        [InlineData("2026-03-07", "Parah")]
        [InlineData("2026-03-14", "Hachodesh")]
        public void FormatSpecialParsha_NamesTheFourShabbosos(string date, string expected)
        {
            // Shekalim, Zachor, Parah and Hachodesh fall on four Sabbaths in February and March
            // 2026, and 21 February, which falls between them, gets nothing.
            Assert.Equal(expected, Formatter().FormatSpecialParsha(D(date)));
        }

        [Theory]
        [InlineData("2026-04-02", false, "")]
        [InlineData("2026-04-03", false, "Omer 1")]
        [InlineData("2026-05-05", false, "Lag BaOmer")]
        [InlineData("2026-05-05", true, "לג בעומר")]
        [InlineData("2026-04-14", true, "עומר יב")]
        [InlineData("2026-05-22", false, "")]
        public void FormatOmer_CountsFromTheSecondDayOfPesach(string date, bool hebrew, string expected)
        {
            // Pesach began on 2 April 2026, so counting starts on 3 April. 14 April is day 12, and
            // 5 May is day 33, which is named Lag BaOmer; Shavuos on 22 May ends the count.
            Assert.Equal(expected, Formatter(hebrew).FormatOmer(D(date)));
        }

        [Theory]
        [InlineData("2025-12-04", false, true)]
        [InlineData("2023-12-04", false, false)]
        [InlineData("2023-12-05", false, true)]
        [InlineData("1850-12-03", false, true)]
        [InlineData("2025-10-29", true, true)]
        [InlineData("2025-12-04", true, false)]
        public void FormatTalUmatarStarts_OnShmuelsSixtiethDayOrSevenCheshvan(string date, bool inIsrael, bool starts)
        {
            // Outside Israel the start date moves with the civil calendar, falling on 4 December
            // 2025 but on 5 December 2023. In Israel it is 7 Cheshvan, which was 29 October 2025.
            Assert.Equal(starts ? "Tal Umatar Starts" : "", Formatter().FormatTalUmatarStarts(D(date), inIsrael));
        }

        [Theory]
        [InlineData("2009-04-08", true)]
        [InlineData("2010-04-08", false)]
        public void FormatBirkasHachamah_EveryTwentyEightYears(string date, bool expected)
        {
            // The blessing falls once every 28 years, so 8 April 2009 has it and the same day a
            // year later does not.
            Assert.Equal(expected, Formatter().FormatBirkasHachamah(D(date)) != "");
        }

        [Fact]
        public void GetJewishHolidayList_HasTheYearInDateOrder()
        {
            // The list for 5786 must be sorted by Gregorian date and run from Rosh Hashana in
            // September 2025 to Shavuos in May 2026; Chanukah is matched by its Hebrew name.
            var list = Formatter().GetJewishHolidayList(5786);
            Assert.Equal(list.OrderBy(h => h.EngDate).Select(h => h.EngDate), list.Select(h => h.EngDate));
            Assert.Equal(D("2025-09-23"), list.First(h => h.EngName == "Rosh Hashana").EngDate);
            Assert.Equal(D("2025-10-02"), list.First(h => h.EngName == "Yom Kippur").EngDate);
            Assert.Equal(D("2025-12-15"), list.First(h => h.HebName == "חנוכה").EngDate);
            Assert.Equal(D("2026-03-03"), list.First(h => h.EngName == "Purim").EngDate);
            Assert.Equal(D("2026-04-02"), list.First(h => h.EngName == "Pesach").EngDate);
            Assert.Equal(D("2026-05-22"), list.First(h => h.EngName == "Shavuos").EngDate);
            Assert.Contains(list, h => h.EngName == "Yom Ha'atzmaut");
            // A formatter with default settings leaves out Yom Ha'atzmaut, so the modern holidays
            // appear only when UseModernHolidays is set.
            Assert.DoesNotContain(new HebrewDateFormatter().GetJewishHolidayList(5786), h => h.EngName == "Yom Ha'atzmaut");
        }
    }
}
