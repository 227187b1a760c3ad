/*
 * Normalises, validates and converts calendar dates held as zero-padded "yyyy/MM/dd" strings, in
 * the Shamsi calendar or the Gregorian one according to a flag read from AppConfig and cached.
 * Many methods first pass their input through CorrectDate, which tidies separators, short forms
 * and two-digit years, and then read year, month and day at fixed character positions. M2S and S2M
 * move between DateTime and Shamsi strings. Day, month and year arithmetic, the month and year
 * boundary helpers and Range are built on those two. Smaller groups handle yyyyMM year-month
 * numbers and "HH:mm:ss" time strings with second counts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Solvorio.Resource;

namespace Solvorio.Common
{
    public class CalrenorDateTime
    {
        /// <summary>
        /// Null until IsShamsi first reads AppConfig without an exception; after that the stored
        /// value is returned on every access.
        /// </summary>
        private static bool? isShamsi;

        /// <summary>
        /// Shamsi month names in month order, indexed by month - 1 in GetShamsiMonth. Each passes
        /// through Translate once, when the static fields are initialised, so later changes to the
        /// translation are not seen here.
        /// </summary>
        private static readonly string[] _shamsiMonths = new string[]
        {
            "فروردين".Translate(),
            "ارديبهشت".Translate(),
            "خرداد".Translate(),
            "تير".Translate(),
            "مرداد".Translate(),
            "شهريور".Translate(),
            "مهر".Translate(),
            "آبان".Translate(),
            "آذر".Translate(),
            "دي".Translate(),
            "بهمن".Translate(),
            "اسفند".Translate(),
        };

        public static bool IsShamsi
        {
            get
            {
                // If AppConfig throws, the field stays null, so this call answers true and the
                // next call tries AppConfig again.
                try
                {
                    // The assignment inside ?? stores the flag, so later calls skip AppConfig.
                    return isShamsi ??
                           (isShamsi = AppConfig.Instance().CultureIsFa).Value;
                }
                catch
                {
                   // ignored
                }

                return true;
            }
        }

        /// <summary>
        /// Month names for GetSoryaniMonth, month 1 first; unlike the Shamsi table they are not
        /// passed through Translate.
        /// </summary>
        private static readonly string[] _soryaniMonths = new string[]
        {
            "كانون الثاني",
            "شباط",
            "آذار",
            "نيسان",
            "أيار",
            "حزيران",
            "تموز",
            "آب",
            "أيلول",
            "تشرين الأول",
            "تشرين الثاني",
            "كانون الأول",
        };
        private static readonly string[] _gregorianMonths = new string[]
        {
            "January",
            "February",
            "March",
            "April",
            "May",
            "June",
            "July",
            "August",
            "September",
            "October",
            "November",
            "December",
        };

        /// <summary>
        /// Group 1 takes an hour from 0 to 23, with or without a leading zero, and the optional
        /// group 2 takes a minute from 0 to 59, skipping any non-digits before and between them;
        /// "14:30" gives 14 and 30, and "9h5" gives 9 and 5.
        /// </summary>
        private static readonly Regex regexpTime = new Regex(@"[^0-9]*(2[0-3]|1[0-9]|0[0-9]|[0-9])[^0-9]*([0-5][0-9]|[0-9]){0,1}.*$");

        /// <summary>
        /// Drops the slashes and reads the digits as one number, so "1402/05/07" becomes 14020507;
        /// an empty string gives 0. No CorrectDate runs here, so ToYear, ToMonth and
        /// ToYearMonthNumber need input that is already zero-padded.
        /// </summary>
        public static int ToNumber(string xDate)
        {
            return !CalrenorOther.Empty(xDate) ? CalrenorOther.Val(xDate.Replace("/", "")) : 0;
        }
        /// <summary>
        /// Keeps only the date part of a date-time string: _timeFinder marks where a time begins
        /// and the trimmed text before it is returned, so "1402/05/07 14:30" gives "1402/05/07".
        /// Empty input comes back unchanged.
        /// </summary>
        public static string ToDate(string s)
        {
            if (CalrenorOther.Empty(s)) return s;
            s = s.Trim();
            var match = _timeFinder.Match(s);
            // A match at index 0 would leave nothing, so in that case the whole trimmed string is
            // kept.
            if (match?.Success == true && match.Index > 0)
                s = s.Substring(0, match.Index).Trim();

            return s;
        }
        /// <summary>
        /// Matches one or more non-digits, one or two digits, optional spaces and a colon, which is
        /// the gap before a time such as " 14:".
        /// </summary>
        public static readonly Regex _timeFinder = new Regex(@"[^0-9]+[0-9]{1,2} *:");
        /// <summary>
        /// Integer division keeps the leading four digits: 14020507 / 10000 = 1402.
        /// </summary>
        public static int ToYear(string xDate)
        {
            return ToNumber(xDate) / 10000;
        }
        /// <summary>
        /// The yyyyMM number modulo 100 is the month: 140205 % 100 = 5.
        /// </summary>
        public static int ToMonth(string xDate)
        {
            return ToYearMonthNumber(xDate) % 100;
        }

        public static int ToYearMonthNumber(string xDate)
        {
            return ToNumber(xDate) / 100;
        }

        /// <summary>
        /// Builds a yyyyMM number and expands a two-digit year by the calendar flag; a month
        /// outside 1..12, or a year in 100..999 or above 9999, throws.
        /// </summary>
        public static int ToYearMonthNumber(int year, int month)
        {
            if (!CalrenorOther.Between(month, 1, 12))
            {
                throw new Exception("invalied month value (1..12) : " + month.ToString());
            }

            if (!(CalrenorOther.Between(year, 0, 99) || CalrenorOther.Between(year, 1000, 9999)))
            {
                throw new Exception("invalied year value (00..99 or 1000..9999) : " + year.ToString());
            }

            // Years 0..49 go to the 1400s (Shamsi) or 2000s, and 50..99 go to the 1300s or 1900s,
            // so (3, 7) gives 140307 under Shamsi and 200307 otherwise.
            if (year < 100)
            {
                if (CalrenorOther.Between(year, 0, 49))
                    year = (IsShamsi ? 1400 : 2000) + year;
                else
                    year = (IsShamsi ? 1300 : 1900) + year;
            }
            return year * 100 + month;
        }
        /// <summary>
        /// All three values are normalised first, so "1402/5/7" and "1402/05/07" compare as the
        /// same date.
        /// </summary>
        public static bool Between(string ch, string s1, string s2)
        {
            return CalrenorOther.Between(CorrectDate(ch), CorrectDate(s1), CorrectDate(s2));
        }

        public static int DiffMonth(string xDate1, string xDate2)
        {
            return DiffMonth(ToYearMonthNumber(xDate1), ToYearMonthNumber(xDate2));
        }
        /// <summary>
        /// Each yyyyMM becomes a running month count, year * 12 plus the month, and the counts are
        /// subtracted. For 140301 and 140211 this is 16837 - 16835 = 2, so the result is positive
        /// when the first value is later.
        /// </summary>
        public static int DiffMonth(int ym1, int ym2)
        {
            return (ym1 / 100) * 12 + (ym1 % 100 - 1) % 12 + 1 - ((ym2 / 100) * 12 + (ym2 % 100 - 1) % 12 + 1);
        }

        /// <summary>
        /// Converts to a zero-based month count, adds, then splits back with / 12 and % 12. For
        /// 140211 plus 3 the count is 16837, which is year 1403 with remainder 1, giving 140302.
        /// </summary>
        public static int AddMonthToYearMonthNumber(int xYearMonth, int xNMonth)
        {
            if (xNMonth == 0) return xYearMonth;
            xYearMonth = (xYearMonth / 100) * 12 + xYearMonth % 100 - 1 + xNMonth;
            return (xYearMonth / 12) * 100 + xYearMonth % 12 + 1;
        }
        /// <summary>
        /// Reads year, month and day at fixed positions of the corrected date. Shamsi mode builds
        /// the title from the day ordinal, the month name, a translated word and the year in words;
        /// Gregorian mode uses DateTime.ToString in the current culture. No ValidDate check runs,
        /// so input that CorrectDate cannot shape throws.
        /// </summary>
        public static string GetShamsiDateTitle(string xdate)
        {
            xdate = CorrectDate(xdate);
            int year = Convert.ToInt32(xdate.Substring(0, 4));
            int month = Convert.ToInt32(xdate.Substring(5, 2));
            int day = Convert.ToInt32(xdate.Substring(8, 2));
            if (IsShamsi)
                return GetDayDateTitle(day) + " " + GetShamsiMonth(month) + " " + "ماه".Translate() + " " +
                       CalrenorOther.Number2Alpha(year);
            else
                return new DateTime(year, month, day).ToString();
        }

        /// <summary>
        /// Builds the same title with a shorter year, but an invalid date or any exception gives ""
        /// instead.
        /// </summary>
        public static string GetShamsiDateTitleby2digityear(string xdate)
        {
            try
            {
                xdate = CorrectDate(xdate);
                if (!ValidDate(xdate)) return "";

                var year = Convert.ToInt32(xdate.Substring(0, 4));
                // Years below 1400 keep only two digits, so 1398 is spelled as 98 while 1402 stays
                // whole.
                year = year < 1400 ? year % 100 : year;
                int month = Convert.ToInt32(xdate.Substring(5, 2));
                int day = Convert.ToInt32(xdate.Substring(8, 2));

                if (IsShamsi)
                    return GetDayDateTitle(day) + " " + GetShamsiMonth(month) + " " +
                           CalrenorOther.Number2Alpha(year);
                else
                    return new DateTime(year, month, day).ToString();
            }
            catch
            {
            }

            return "";
        }


        /// <summary>
        /// The name comes from the Shamsi table whatever IsShamsi says; invalid dates give "".
        /// </summary>
        public static string GetShamsiMonthTitle(string xdate, bool withYear = true)
        {
            xdate = CorrectDate(xdate);
            if (!ValidDate(xdate)) return "";
            int year = Convert.ToInt32(xdate.Substring(0, 4));
            int month = Convert.ToInt32(xdate.Substring(5, 2));
            return GetShamsiMonth(month) + (withYear ? " " + year.ToString().Trim() : "");
        }

        /// <summary>
        /// Shamsi mode has fixed words for 3, 23 and 30 and builds the rest from Number2Alpha plus
        /// a suffix. The other mode has fixed English words for 1 to 3 and adds "th" to the rest.
        /// </summary>
        public static string GetDayDateTitle(int xDay)
        {
            if (IsShamsi)
            {
                switch (xDay)
                {
                    case 3:
                        return "سوم";
                    case 23:
                        return "بيست و سوم";
                    case 30:
                        return "سي‌ام";
                    default:
                        return CalrenorOther.Number2Alpha(xDay) + "م";
                }
            }
            else
            {
                switch (xDay)
                {
                    case 1:
                        return "First";
                    case 2:
                        return "Second";
                    case 3:
                        return "Thirth";
                    default:
                        return CalrenorOther.Number2Alpha(xDay) + "th";
                }
            }
        }
        /// <summary>
        /// The index is month - 1, and months outside 1..12 give "" instead of throwing;
        /// GetSoryaniMonth and GetGregorianMonth keep the same rule.
        /// </summary>
        public static string GetShamsiMonth(int xMonth)
        {
            if (!CalrenorOther.Between(xMonth, 1, 12))
                return "";
            else
                return _shamsiMonths[xMonth - 1];
        }

        public static string GetSoryaniMonth(int xMonth)
        {
            if (!CalrenorOther.Between(xMonth, 1, 12))
                return "";
            else
                return _soryaniMonths[xMonth - 1];
        }
        public static string GetGregorianMonth(int xMonth)
        {
            if (!CalrenorOther.Between(xMonth, 1, 12))
                return "";
            else
                return _gregorianMonths[xMonth - 1];
        }

        /// <summary>
        /// Adds one entry per EMonth member, casting the values 1 to n to EMonth and using Shamsi
        /// labels. This assumes the members are numbered from 1, and any number past 12 gets an
        /// empty label.
        /// </summary>
        public static List<TextValue> MonthsAsTextValue()
        {
            var list = new List<TextValue>();
            var n = Enum.GetValues(typeof(EMonth)).Length;
            for (var i = 1; i <= n; ++i)
            {
                list.Add(new TextValue(GetShamsiMonth(i), (EMonth)i));
            }

            return list;
        }
        /// <summary>
        /// Counts the days between two Shamsi dates given in either order. Each date becomes (year
        /// - 1) * 365 plus the days before its month plus its day, where months 1..6 count 31 days
        /// and the rest 30. The 365 mode then adds leap days and counts both ends; the 360 mode
        /// treats every month as 30 days.
        /// </summary>
        public static int BetwDate(string Date1, string Date2, bool If360Day)
        {
            Date1 = CorrectDate(Date1);
            Date2 = CorrectDate(Date2);
            // Swapping makes Date1 the earlier one, which relies on CorrectDate producing
            // zero-padded strings that sort in date order.
            if (Date2.CompareTo(Date1) < 0)
            {
                CalrenorOther.swap(ref Date2, ref Date1);
            }
            int RD1, RD2, RY1, RY2, RM1, RM2;
            RD1 = CalrenorOther.Val(CalrenorString.Right(Date1, 2));
            RD2 = CalrenorOther.Val(CalrenorString.Right(Date2, 2));
            RY1 = CalrenorOther.Val(CalrenorString.Left(Date1, 4));
            RY2 = CalrenorOther.Val(CalrenorString.Left(Date2, 4));
            RM1 = CalrenorOther.Val(Date1.Substring(5, 2));
            RM2 = CalrenorOther.Val(Date2.Substring(5, 2));
            if (!If360Day)
            {
                // Month 12 starts after 186 + 150 = 336 days, the total of months 1..11. For
                // 1402/01/01 to 1402/01/10 the difference is 9, and the + 1 below returns 10.
                var days = (RY2 - 1) * 365 + ((RM2 < 7) ? ((RM2 - 1) * 31) : (186 + 30 * (RM2 - 7))) + RD2 - ((RY1 - 1) * 365 + ((RM1 < 7) ? ((RM1 - 1) * 31) : (186 + 30 * (RM1 - 7))) + RD1);
                for (var i = RY1; i <= RY2; ++i)
                {
                    // A leap year adds a day only when its 30th of month 12 falls inside the
                    // range, so a range that ends earlier in that year gets none.
                    if (SLeapYear(i) && CalrenorOther.Between(i.ToString().Trim() + "/12/30", Date1, Date2))
                        ++days;
                }
                return days + 1;
            }
            else
            {
                // The same 1402/01/01 to 1402/01/10 pair gives 9 here, since no day is added for
                // the end.
                return ((RY2 - 1) * 360) + ((RM2 < 7) ? ((RM2 - 1) * 30) : (180 + 30 * (RM2 - 7))) + RD2 - (((RY1 - 1) * 360) + ((RM1 < 7) ? ((RM1 - 1) * 30) : (180 + 30 * (RM1 - 7))) + RD1);
            }
        }

        /// <summary>
        /// Counts months by year and month only, ignoring days: 1402/11/20 to 1403/02/05 gives
        /// (1403*12+2) - (1402*12+11) = 3. The inputs are read by position without CorrectDate, so
        /// they must already be zero-padded; if either is empty the result is 0.
        /// </summary>
        public static int GetBetwMonth(string xFromDate, string xToDate)
        {
            if (CalrenorOther.Empty(xFromDate) || CalrenorOther.Empty(xToDate)) return 0;
            int y2 = CalrenorOther.Val(CalrenorString.Left(xToDate, 4));
            int y1 = CalrenorOther.Val(CalrenorString.Left(xFromDate, 4));
            int m2 = CalrenorOther.Val(xToDate.Substring(5, 2));
            int m1 = CalrenorOther.Val(xFromDate.Substring(5, 2));
            return (y2 * 12 + m2) - (y1 * 12 + m1);
        }

        /// <summary>
        /// Under the rule for earlier years, 1399 is leap because 1400 is divisible by 4, and 1402
        /// is not. GetShamsiMonthDay, GetShamsiYearDay, BetwDate, M2S and S2M all take their leap
        /// answer from here.
        /// </summary>
        public static bool SLeapYear(int SYear)
        {
            // Up to 1403 a year counts as a Shamsi leap year when year + 1 is divisible by 4; from
            // 1404 on the .NET Persian calendar decides. In that case Esfand has 30 days.
            return SYear >= 1404 ? new PersianCalendar().IsLeapYear(SYear) : (SYear + 1) % 4 == 0;
        }

        /// <summary>
        /// Month 12 has 30 or 29 days according to SLeapYear, and any month outside 1..12 gives 0.
        /// </summary>
        public static int GetShamsiMonthDay(int xYear, int xMonth)
        {
            if (xMonth >= 1 && xMonth <= 6) return 31;
            if (xMonth >= 7 && xMonth <= 11) return 30;
            if (xMonth == 12) return (SLeapYear(xYear) ? 30 : 29);
            return 0;
        }


        public static int GetShamsiYearDay(int xYear)
        {
            return (SLeapYear(xYear) ? 366 : 365);
        }

        /// <summary>
        /// Divisibility by 4 alone decides, without the 100 and 400 exceptions; the February length
        /// and M2S both use it.
        /// </summary>
        private static bool MLeapYear(int MYear)
        {
            return MYear % 4 == 0;
        }

        public static int GetGregorianMonthDay(int xYear, int xMonth)
        {
            switch (xMonth)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    return 31;
                case 4:
                case 6:
                case 9:
                case 11:
                    return 30;
                case 2:
                    return (MLeapYear(xYear) ? 29 : 28);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Finds the Shamsi year of a Gregorian date by subtracting 621 from April onward and 622
        /// in January and February. In March the switch falls on day 20 in a year MLeapYear accepts
        /// and on day 21 otherwise.
        /// </summary>
        private static int M2SYear(int MYear, int MMonth, int MDay)
        {
            if (MMonth > 3) return MYear - 621;
            if (MMonth == 3 && MLeapYear(MYear) && MDay >= 20)
                return MYear - 621;
            else if (MMonth == 3 && MDay >= 21)
                return MYear - 621;
            else
                return MYear - 622;
        }

        /// <summary>
        /// Reads year, month and day by position from a yyyy/MM/dd string. A year below 1900
        /// returns the input unchanged, so a string that already holds a Shamsi year passes
        /// through; empty input gives "".
        /// </summary>
        public static string M2S(string xMDate)
        {
            if (CalrenorOther.Empty(xMDate)) return "";
            int y = CalrenorOther.Val(xMDate.Substring(0, 4));
            if (y < 1900) return xMDate;
            int m = CalrenorOther.Val(xMDate.Substring(5, 2));
            int d = CalrenorOther.Val(xMDate.Substring(8, 2));
            return M2S(y, m, d);
        }

        public static string M2S(DateTime d, bool? isShamsi = null)
        {
            return M2S(d.Year, d.Month, d.Day, isShamsi);
        }

        /// <summary>
        /// Gregorian mode only reformats the date. Shamsi mode hands later dates to PersianCalendar
        /// and converts earlier ones through the month tables below. A null isShamsi uses the
        /// global flag.
        /// </summary>
        public static string M2S(int MYear, int MMonth, int MDay, bool? isShamsi = null)
        {
            if (isShamsi == null) isShamsi = IsShamsi;
            // Invariant culture keeps the slash separator and Latin digits whatever the thread
            // culture is.
            if (isShamsi == false)
                return (new DateTime(MYear, MMonth, MDay)).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            // From 1404/01/01 on, the .NET Persian calendar decides, as it does in SLeapYear.
            var md = new DateTime(MYear, MMonth, MDay);
            if (md >= new DateTime(2025, 3, 21))
            {
                var pc = new PersianCalendar();
                return string.Format("{0:0000}/{1:00}/{2:00}", pc.GetYear(md), pc.GetMonth(md), pc.GetDayOfMonth(md));
            }

            // m holds Gregorian month lengths and n Shamsi ones, both indexed 1..12 with index 0
            // unused. February follows MLeapYear(MYear), and month 12 of n follows SLeapYear for
            // the target Shamsi year.
            int SYear, SMonth, SDay, i, k;
            int[] m = new int[13];
            int[] n = new int[13];
            SYear = M2SYear(MYear, MMonth, MDay);
            m[2] = CalrenorOther.IIf(MLeapYear(MYear), 29, 28);
            n[1] = 31;
            n[2] = 31;
            n[3] = 31;
            n[4] = 31;
            n[5] = 31;
            n[6] = 31;
            m[1] = 31;
            m[3] = 31;
            m[5] = 31;
            m[7] = 31;
            m[8] = 31;
            m[10] = 31;
            m[12] = 31;
            n[7] = 30;
            n[8] = 30;
            n[9] = 30;
            n[11] = 30;
            n[10] = 30;
            m[11] = 30;
            m[4] = 30;
            m[6] = 30;
            m[9] = 30;
            n[12] = CalrenorOther.IIf(SLeapYear(SYear), 30, 29);
            i = 1;
            k = 0;
            // k becomes the Gregorian day of the year: the lengths of all earlier months plus
            // MDay.
            while (i < MMonth)
            {
                k += m[i];
                i++;
            }

            k += MDay;
            // If k is past 79, 79 is subtracted; otherwise 286 or 287 is added, chosen by
            // MLeapYear for MYear and MYear - 1. For 1 April of a non-leap year, k = 31 + 28 + 31
            // + 1 = 91, which becomes 12.
            if (k > 79)
            {
                k -= 79;
            }
            else if (MLeapYear(MYear))
            {
                k += 286;
            }
            else if (MLeapYear(MYear - 1))
            {
                k += 287;
            }
            else
            {
                k += 286;
            }

            // Subtracts whole Shamsi months until k fits: k = 100 passes months 1 to 3, at 31 days
            // each, and ends as month 4, day 7.
            SMonth = 1;
            while (k > n[SMonth])
            {
                k -= n[SMonth];
                SMonth++;
            }

            SDay = k;
            // formatshdate yields eight digits, yyyyMMdd, and the slashes are put back at fixed
            // offsets.
            string RetValue = formatshdate(CalrenorOther.Str(SYear), CalrenorOther.Str(SMonth), CalrenorOther.Str(SDay));
            RetValue = RetValue.Substring(0, 4) + "/" + RetValue.Substring(4, 2) + "/" + RetValue.Substring(6, 2);
            return RetValue;
        }

        // تابع مبدل تاريخ شمسي به ميلادي
        public static DateTime S2M(string xsDate)
        {
            // Normalises the input. In Gregorian mode the parts go straight into the DateTime
            // constructor; in Shamsi mode days are counted to build the DateTime. Years below 100
            // get 1300 or 2000 added by the global flag.
            xsDate = CorrectDate(xsDate);
            var ss = xsDate.Split('/');
            int Year = CalrenorOther.Val(ss[0]);
            if (Year < 100) Year += (IsShamsi ? 1300 : 2000);
            int Month = CalrenorOther.Val(ss.Length == 0 ? "01" : ss[1]);
            int Day = CalrenorOther.Val(ss.Length <= 1 ? "01" : ss[2]);
            if (!IsShamsi) return new DateTime(Year, Month, Day);

            // Day becomes a day count: the day of the month plus 79, plus the length of every
            // Shamsi year from 1279 up to the year before, each 365 or 366 by SLeapYear. The count
            // is then applied as AddDays(Day - 2) from the base DateTime below.
            var i = 1279;
            Day += 79;
            while (i < Year)
            {
                Day += SLeapYear(i) ? 366 : 365;
                ++i;
            }

            // Adds the days in earlier months, 30 each plus one for each of the first six; for
            // month 8 that is 7 * 30 + 6 = 216, which equals six 31-day months plus one 30-day
            // month.
            Day += (Month - 1) * 30 + Math.Min(6, Month - 1);
            // به تعداد روز از تاريخ 1900/1/1 اضافه ميگردد Day
            return (new DateTime(1900, 01, 01)).AddDays(Day - 2);
        }

        /// <summary>
        /// Gives the weekday of the first day of the month, renumbered so the .NET Saturday value 6
        /// gives 0, Sunday gives 1 and Friday gives 6.
        /// </summary>
        public static int DayOfWeek(int xYear, int xMonth)
        {
            return ((int)S2M(CorrectDate(xYear + "/" + xMonth + "/" + "01")).DayOfWeek + 1) % 7;
        }

        /// <summary>
        /// Gives the Shamsi day of the year from fixed month lengths: month 7, day 1 gives 186 + 0
        /// + 1 = 187. The raw string is read by position, so it must be zero-padded even though
        /// ValidDate accepts other forms; invalid input gives 0.
        /// </summary>
        public static int DayOfYear(string xDate)
        {
            if (!ValidDate(xDate)) return 0;
            int month = CalrenorOther.Val32(CalrenorString.substr(xDate, 5, 2, false));
            int day = CalrenorOther.Val32(CalrenorString.Right(xDate, 2));
            if (month <= 6)
                return (month - 1) * 31 + day;
            else
                return 186 + (month - 7) * 30 + day;
        }

        /// <summary>
        /// Joins year, month and day as eight zero-padded digits without separators. A year of 0 or
        /// less gives "", and a two-digit year gets 1300 or 2000 added.
        /// </summary>
        public static string formatshdate(string yyyy, string mm, string dd)
        {
            int ssyyyy = CalrenorOther.Val(yyyy);
            if (ssyyyy <= 0) return "";
            int ssmm = CalrenorOther.Val(mm);
            int ssdd = CalrenorOther.Val(dd);
            if (ssyyyy < 0 || ssmm < 0 || ssdd < 0) return "";
            if (ssyyyy < 100) ssyyyy += (IsShamsi ? 1300 : 2000);
            return CalrenorString.StrZero(ssyyyy, 4) + CalrenorString.StrZero(ssmm, 2) + CalrenorString.StrZero(ssdd, 2);
        }


        public static string ShamsiToday()
        {
            return ShamsiToday(null);
        }

        /// <summary>
        /// Local time of the last call that took the date from HBFactory; starts ten minutes before
        /// class initialisation.
        /// </summary>
        private static DateTime lastShamsiToday = DateTime.Now.AddMinutes(-10);

        private static string _ShamsiToday = null;

        // تابع تبديل تاريخ جاري به صورت شمسي
        public static string ShamsiToday(bool? isShamsi = null)
        {
            if (isShamsi == null)
                isShamsi = IsShamsi;

            var today = DateTime.Now;
            // When HBFactory reports Connected, the date comes from GetSQLDateTime(false) instead
            // of the local clock, and the local time of that call is kept in lastShamsiToday.
            if (HBFactory.Instance()?.Connected ?? false)
            {
                var sqlToday = HBFactory.Instance().GetSQLDateTime(false);
                lastShamsiToday = today;
                today = sqlToday;
            }
            // The Shamsi date goes through CorrectDate with the same flag; the Gregorian one is
            // formatted in invariant culture so the slashes stay.
            if (isShamsi == true)
                return _ShamsiToday = CorrectDate(M2S(today.Year, today.Month, today.Day, isShamsi), isShamsi);
            else
                return _ShamsiToday = today.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Splits on spaces into a date and an optional time, converts the date through CorrectDate
        /// and S2M, and parses the combined invariant text; a missing time becomes 13:00. Any
        /// exception returns false, and result is assigned only after a successful parse, so it
        /// keeps its old value on failure.
        /// </summary>
        public static bool TryParse(string value, ref DateTime result)
        {
            if (CalrenorOther.Empty(value)) return false;
            try
            {
                string[] dt = value.Trim().Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (dt.Length > 1)
                {
                    // A time longer than two characters with no colon gets one after the hour, so
                    // "1430" becomes "14:30". A time with fewer than three colon-separated parts
                    // gets ":00" appended.
                    if (dt[1].Length > 2 && !dt[1].Contains(":"))
                        dt[1] = dt[1].Insert(2, ":");
                    else
                        dt[1] += dt[1].Split(':').Count() < 3 ? ":00" : "";
                    result = DateTime.Parse((S2M(CorrectDate(dt[0]))).ToString("yyyy/MM/dd",
                        CultureInfo.InvariantCulture) + " " + dt[1], CultureInfo.InvariantCulture);
                }
                else
                {
                    result = DateTime.Parse((S2M(CorrectDate(dt[0]))).ToString("yyyy/MM/dd",
                        CultureInfo.InvariantCulture) + " " + "13:00", CultureInfo.InvariantCulture);

                }
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Turns a loosely written date into zero-padded yyyy/MM/dd. It unifies separators, splits
        /// a single run of digits by its length, swaps a day that looks like a year back into
        /// place, expands two-digit years and replaces out-of-range parts. Input that
        /// CalrenorOther.Empty reports as empty gives "", and any exception returns the partly
        /// cleaned text.
        /// </summary>
        public static string CorrectDate(string dt, bool? isShamsi = null)
        {
            try
            {
                if (CalrenorOther.Empty(dt, false)) return "";
                dt = dt.Trim();
                // Removes whitespace, turns '-', '.' and '\' into '/', collapses doubled slashes
                // and drops quotes, so "1402-05-07" and "1402.05.07" read alike.
                dt = CalrenorOther._whiteSpace.Replace(dt, "").Replace("-", "/").Replace(".", "/").Replace("\\", "/")
                    .Replace("//", "/").Replace("\"", "").Replace("'", "");
                // More than two slashes, or no digit or slash anywhere, gives "".
                if ((CalrenorString.GetCount(dt, "/") > 2) || !Regex.IsMatch(dt, @"[0-9/]+")) return "";
                if (isShamsi == null)
                    isShamsi = IsShamsi;
                if (dt.Length > 10)
                    dt = CalrenorString.substr(dt, 0, 8, false);

                int year = 0, month = 0, day = 0;
                var splitted = dt.Split('/').Where(x => !string.IsNullOrEmpty(x)).ToList();
                if (splitted.Count() == 1)
                {
                    // Pads a lone run of digits with "01". A two-digit value, or a four-digit one
                    // starting 13 or 14 (Shamsi) or 20, first gains a month, and the next check
                    // then adds a day, so "1402" becomes "14020101".
                    if (dt.Length == 2 || (dt.Length == 4 && (isShamsi == true && (CalrenorString.Left(dt, 2) == "13" || CalrenorString.Left(dt, 2) == "14") || CalrenorString.Left(dt, 2) == "20")))
                        dt += "01";
                    if (dt.Length == 4 || (dt.Length == 6 && (isShamsi == true && (CalrenorString.Left(dt, 2) == "13" || CalrenorString.Left(dt, 2) == "14") || CalrenorString.Left(dt, 2) == "20")))
                        dt += "01";
                    // Six digits are read as yyMMdd: "020507" gives year 2, month 5 and day 7, and
                    // the year is later expanded to 1402 under Shamsi.
                    if (dt.Length == 6)
                    {
                        int.TryParse(CalrenorString.Left(dt, 2), out year);
                        int.TryParse(CalrenorString.substr(dt, 2, 2, false), out month);
                        int.TryParse(CalrenorString.Right(dt, 2), out day);
                    }
                    else if (dt.Length == 8)
                    {
                        // Eight digits whose last four exceed 1250 are read as ddMMyyyy, so
                        // "07051402" gives day 7, month 5 and year 1402; otherwise they are read
                        // as yyyyMMdd.
                        if (int.TryParse(CalrenorString.Right(dt, 4), out year) && year > 1250)
                        {
                            int.TryParse(CalrenorString.substr(dt, 2, 2, false), out month);
                            int.TryParse(CalrenorString.Left(dt, 2), out day);
                        }
                        else
                        {
                            int.TryParse(CalrenorString.Left(dt, 4), out year);
                            int.TryParse(CalrenorString.substr(dt, 4, 2, false), out month);
                            int.TryParse(CalrenorString.Right(dt, 2), out day);
                        }
                    }
                }
                else if (splitted.Count() > 1)
                {
                    int.TryParse(splitted[0], out year);
                    int.TryParse(splitted[1], out month);
                    if (splitted.Count() > 2) int.TryParse(splitted[2], out day);

                }

                // A year of 31 or less with a day above 31 means the parts came as day/month/year,
                // so "7/5/1402" is swapped to year 1402 and day 7.
                if (year <= 31 && day > 31) { var tmp = year; year = day; day = tmp; }
                // Two-digit Shamsi years 31..99 go to the 1300s and 0..30 to the 1400s, while
                // Gregorian ones go to the 2000s; a year of 0 from an unparsed part becomes 1400
                // or 2000.
                year = (year < 100 ? (isShamsi == true ? (year > 30 ? 1300 : 1400) : 2000) : 0) + year;
                // A day outside 1..31 or a month outside 1..12 becomes 1, and a year outside
                // 1200..1500 (Shamsi) or 1900..2300 becomes 1300 or 2000. The day is not checked
                // against its month's length, which is left to ValidDate.
                day = CalrenorOther.IIf(CalrenorOther.Between(day, 1, 31), day, 1);
                month = CalrenorOther.IIf(CalrenorOther.Between(month, 1, 12), month, 1);
                year = CalrenorOther.IIf(isShamsi == true ? CalrenorOther.Between(year, 1200, 1500) : CalrenorOther.Between(year, 1900, 2300), year, (isShamsi == true ? 1300 : 2000));
                return CalrenorString.StrZero(year, 4) + "/" + CalrenorString.StrZero(month, 2) + "/" + CalrenorString.StrZero(day, 2);
            }
            catch
            {
                return dt;
            }
        }

        /// <summary>
        /// Keeps the yyyy/MM part of the corrected date; shorter results, including "", come back
        /// whole.
        /// </summary>
        public static string CorrectDateYM(string dt, bool? isShamsi = null)
        {
            dt = CorrectDate(dt, isShamsi);
            return (dt?.Length > 7) ? dt.Substring(0, 7) : dt ?? "";
        }

        public static bool ValidDate(string xDate, bool? isShamsi = null)
        {
            string correctedDate;
            DateTime dt;
            return ValidDate(xDate, out correctedDate, out dt, isShamsi);
        }

        /// <summary>
        /// Runs CorrectDate with the chosen calendar and asks PersianCalendar or GregorianCalendar
        /// to build the date, so the 30th of month 12 passes only in a year that PersianCalendar
        /// counts as leap. dt receives the built date, or today when the check fails; correctedDate
        /// is "" for empty input.
        /// </summary>
        public static bool ValidDate(string xDate, out string correctedDate, out DateTime dt, bool? isShamsi = null)
        {
            var today = DateTime.Today;
            bool Result = false;
            correctedDate = "";
            dt = today;
            if (CalrenorOther.Empty(xDate)) return Result;
            if (isShamsi == null) isShamsi = IsShamsi;
            correctedDate = CorrectDate(xDate, isShamsi);
            if (CalrenorOther.Empty(xDate)) return Result;

            // CorrectDate has already replaced an out-of-range month or day with 1, so input with
            // month 13 reaches this point as month 1 and passes.
            int year = CalrenorOther.Val32(CalrenorString.Left(correctedDate, 4));
            int month = CalrenorOther.Val32(CalrenorString.substr(correctedDate, 5, 2, false));
            int day = CalrenorOther.Val32(CalrenorString.Right(correctedDate, 2));
            try
            {
                System.Globalization.Calendar calendar;
                if (isShamsi == false)
                    calendar = new System.Globalization.GregorianCalendar();
                else
                    calendar = new System.Globalization.PersianCalendar();
                dt = calendar.ToDateTime(year, month, day, 0, 0, 0, 0);
                Result = true;
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Builds yyyyMM from a year and an EMonth. Four-digit years are multiplied by 100, and
        /// years 1..99 first get 1300 or 2000 added, so 2 with month 5 gives 130205 under Shamsi.
        /// Any other year is added to the month as it is.
        /// </summary>
        public static int CorrectYearMonth(int xYear, EMonth xMonth)
        {
            if (xYear > 1000 && xYear < 10000) xYear *= 100;
            else if (xYear < 100 && xYear > 0)
            {
                xYear = (xYear + (IsShamsi ? 1300 : 2000)) * 100;
            }
            return xYear + (int)xMonth;
        }

        /// <summary>
        /// Shamsi days roll over by the fixed month lengths. A day past 30 in months 1..6, past 29
        /// in months 7..11, or past 28 (29 in a leap year) in month 12 starts the next month or year.
        /// </summary>
        public static string GetNextDay(string xDate)
        {
            // Validity is checked on the raw input before correction. Gregorian mode leaves the
            // step to DateTime.AddDays, while each Shamsi branch rebuilds the string and runs it
            // through CorrectDate to pad it again.
            if (!ValidDate(xDate)) return "";
            xDate = CorrectDate(xDate);
            int year = CalrenorOther.Val32(CalrenorString.Left(xDate, 4));
            int month = CalrenorOther.Val32(CalrenorString.substr(xDate, 5, 2, false));
            int day = CalrenorOther.Val32(CalrenorString.Right(xDate, 2));
            if (!IsShamsi)
            {
                var dt = new DateTime(year, month, day);
                dt = dt.AddDays(1);
                return dt.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            }
            if (CalrenorOther.Between(month, 1, 6))
            {
                if (CalrenorOther.Between(day, 1, 30))
                {
                    day += 1;
                    xDate = CorrectDate(year + "/" + month + "/" + day);
                }
                else
                {
                    month += 1;
                    xDate = CorrectDate(year + "/" + month + "/" + "01");
                }
            }
            else if (CalrenorOther.Between(month, 7, 11))
            {
                if (CalrenorOther.Between(day, 1, 29))
                {
                    day += 1;
                    xDate = CorrectDate(year + "/" + month + "/" + day);
                }
                else
                {
                    month += 1;
                    xDate = CorrectDate(year + "/" + month + "/" + "01");
                }
            }
            else if (month == 12)
            {
                // Month 12 takes its length from GetShamsiMonthDay, so the step from the 29th
                // rolls into the next year except in a year SLeapYear accepts.
                if (CalrenorOther.Between(day, 1, GetShamsiMonthDay(year, month) - 1))
                {
                    day += 1;
                    xDate = CorrectDate(year + "/" + month + "/" + day);
                }
                else
                {
                    year += 1;
                    xDate = CorrectDate(year + "/" + "01" + "/" + "01");
                }
            }
            return xDate;
        }

        /// <summary>
        /// Zero returns the input untouched. Shamsi dates go to a DateTime through S2M, move by
        /// whole days and come back through M2S; Gregorian ones use an exact yyyy/MM/dd parse. The
        /// isShamsi argument picks the branch, while S2M and M2S inside it follow the global
        /// IsShamsi.
        /// </summary>
        public static string AddDay(string xDate, int xNDay, bool? isShamsi = null)
        {
            if (xNDay == 0) return xDate;
            if (!ValidDate(xDate, isShamsi)) return "";
            if (isShamsi == null) isShamsi = IsShamsi;
            xDate = CorrectDate(xDate, isShamsi);
            if (isShamsi == true)
            {
                var dt = S2M(xDate);
                return M2S(dt.AddDays(xNDay));
            }
            else
            {
                var dt = 
                    DateTime.ParseExact(xDate, "yyyy/MM/dd",
                    CultureInfo.InvariantCulture);
                dt = dt.AddDays(xNDay);
                return dt.ToString("yyyy/MM/dd",
                    CultureInfo.InvariantCulture);
            }
        }
        public static string AddMonth(string xDate, int xNMonth, bool? isShamsi = null)
        {
            if (xNMonth == 0) return xDate;
            // ValidDate and CorrectDate here run with the global flag, not the isShamsi argument.
            if (!ValidDate(xDate)) return "";
            if (isShamsi == null) isShamsi = IsShamsi;
            xDate = CorrectDate(xDate);
            int year = CalrenorOther.Val32(CalrenorString.Left(xDate, 4));
            int month = CalrenorOther.Val32(CalrenorString.substr(xDate, 5, 2, false)) + xNMonth;
            int day = CalrenorOther.Val32(CalrenorString.Right(xDate, 2));
            // Integer division carries whole years. When the remainder is 0 or less, it becomes
            // month 12 of the previous year. For month 11 plus 3 the result is month 2 of the next
            // year. The Shamsi day is capped at the length of the new month.
            year += month / 12;
            month = month % 12;
            if (month <= 0)
            {
                month += 12;
                year--;
            }
            if (isShamsi == false)
            {
                // Starting from January with the same day and adding month - 1 lets AddMonths cap
                // the day to the target month, so day 31 moved to month 4 ends on day 30.
                var dt = new DateTime(year, 1, day);
                dt = dt.AddMonths(month - 1);
                return dt.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            }
            return string.Format("{0:0000}/{1:00}/{2:00}", year, month, Math.Min(day, GetShamsiMonthDay(year, month)));
        } // برمي گرداند xNMonth تاريخ مشخص شده را به تعداد 

        /// <summary>
        /// Gregorian years move with DateTime.AddYears. Shamsi years are added directly and the day
        /// is capped by the month's length in the new year, so day 30 of month 12 becomes 29 in a
        /// year SLeapYear rejects.
        /// </summary>
        public static string AddYear(string xDate, int xYear, bool? isShamsi = null)
        {
            if (xYear == 0) return xDate;
            if (!ValidDate(xDate)) return "";
            if (isShamsi == null) isShamsi = IsShamsi;
            xDate = CorrectDate(xDate);
            int year = CalrenorOther.Val32(CalrenorString.Left(xDate, 4));
            int month = CalrenorOther.Val32(CalrenorString.substr(xDate, 5, 2, false));
            int day = CalrenorOther.Val32(CalrenorString.Right(xDate, 2));
            if (isShamsi == false)
            {
                var dt = new DateTime(year, month, day);
                dt = dt.AddYears(xYear);
                return dt.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            }
            year += xYear;
            return CalrenorString.StrZero(year, 4) + "/" + CalrenorString.StrZero(month, 2) + "/" + CalrenorString.StrZero(Math.Min(day, GetShamsiMonthDay(year, month)), 2);
        }

        /// <summary>
        /// Brings a time string to HH:mm:ss. Digits without colons get them after the second and
        /// fifth characters, so "143005" becomes "14:30:05", and missing parts become 00. Values
        /// are not range-checked, so "25:70" gives "25:70:00". Any exception, including null input,
        /// returns "00:00".
        /// </summary>
        public static string CorrectTime(string timeStr)
        {
            try
            {
                if (!timeStr.Contains(":"))
                {
                    if (timeStr.Length > 2)
                        timeStr = timeStr.Insert(2, ":");
                    if (timeStr.Length > 5)
                        timeStr = timeStr.Insert(5, ":");
                }
                string[] ss = timeStr.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                int hh = ss.Length == 0 ? 0 : Convert.ToInt32(ss[0]), mi = ss.Length > 1 ? Convert.ToInt32(ss[1]) : 0, se = ss.Length > 2 ? Convert.ToInt32(ss[2]) : 0;
                return CalrenorString.StrZero(hh, 2) + ":" + CalrenorString.StrZero(mi, 2) + ":" + CalrenorString.StrZero(se, 2);
            }
            catch
            {
                return "00:00";
            }
        }

        public static string Time(DateTime d)
        {
            return d.ToString("HH:mm:ss");
        }

        public static string Time()
        {
            return Time(DateTime.Now);
        }

        /// <summary>
        /// Gives the seconds since midnight of the corrected time: "01:30" becomes 01:30:00, which
        /// is 3600 + 1800 = 5400.
        /// </summary>
        public static long Time2Second(string timeStr)
        {
            timeStr = CorrectTime(timeStr);
            string[] ss = timeStr.Split(':');
            return Convert.ToInt32(ss[0]) * 3600 + Convert.ToInt32(ss[1]) * 60 + (ss.Length > 2 ? Convert.ToInt32(ss[2]) : 0);
        }

        public static double Time2Minute(string timeStr)
        {
            long sec = Time2Second(timeStr);
            return (double)sec / 60D; ;
        }

        public static double Time2Hour(string timeStr)
        {
            long sec = Time2Second(timeStr);
            return (double)sec / 3600D;
        }

        /// <summary>
        /// Hours are neither padded nor wrapped, so 90061 seconds gives "25:01:01"; minutes and
        /// seconds get a leading zero.
        /// </summary>
        public static string Second2Time(long sec)
        {
            var hh = (sec / 3600).ToString();
            var mi = ((sec % 3600) / 60).ToString();
            mi = mi.Length == 1 ? "0" + mi : mi;
            var se = (sec % 60).ToString();
            se = se.Length == 1 ? "0" + se : se;
            return string.Format("{0}:{1}:{2}", hh, mi, se);
        }

        /// <summary>
        /// Treats the argument as minutes despite its name. Adding 0.9 before truncation turns 1.5
        /// into 90.9 and then 90 seconds, "0:01:30".
        /// </summary>
        public static string Minute2Time(double hour)
        {
            long sec = (long)((hour * 60D) + 0.9);
            return Second2Time(sec);
        }

        /// <summary>
        /// 1.25 hours gives 4500.9, truncated to 4500 seconds, "1:15:00".
        /// </summary>
        public static string Hour2Time(double hour)
        {
            long sec = (long)((hour * 3600D) + 0.9);
            return Second2Time(sec);
        }

        /// <summary>
        /// Takes the first five characters of TimeSpan.ToString, which are hh:mm for a non-negative
        /// span shorter than a day.
        /// </summary>
        public static string TimeSpanToTimeStr(TimeSpan ts)
        {
            return ts.ToString().Substring(0, 5);
        }

        /// <summary>
        /// Reads the hour and minute groups of regexpTime and parses them; text without a digit, or
        /// any parse failure, gives zero.
        /// </summary>
        public static TimeSpan TimeStrToTimeSpan(string timeStr)
        {
            try
            {
                if (regexpTime.IsMatch(timeStr))
                {
                    Match m = regexpTime.Match(timeStr);
                    var hour = m.Groups[1].Value;
                    if (hour.Equals(""))
                        hour = "0";
                    string min = m.Groups[2].Value;
                    if (min.Equals(""))
                        min = "0";
                    return TimeSpan.Parse(hour + ":" + min);
                }
                else
                    return TimeSpan.Parse("00:00");
            }
            catch
            {
                return TimeSpan.Parse("00:00");
            }
        }

        /// <summary>
        /// Gives the date in the global calendar, then the time as HH:mm:ss after a space.
        /// </summary>
        public static string M2SDateTime(DateTime date)
        {
            return CorrectDate(M2S(date.Year, date.Month, date.Day)) + " " + Time(date);
        }

        /// <summary>
        /// Splits on spaces into date and time. A lone token holding a colon is taken as the time
        /// with date 1300/01/01, and a missing time becomes 00:00:00. The date goes through S2M, so
        /// it is read in the global calendar even when isShamsi is given.
        /// </summary>
        public static DateTime S2MDateTime(string shamsiDateTime, bool? isShamsi = null)
        {
            if (isShamsi == null)
                isShamsi = IsShamsi;
            string[] s = shamsiDateTime.Trim().Split(" ".ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries);
            string date = s.Length > 1 || !s[0].Contains(":") ? s[0] : "1300/01/01";
            string time = s.Length > 1 ? s[1] : s[0].Contains(":") ? s[0] : "00:00:00";
            if (isShamsi == true)
                date = CorrectDate(date);
            // A colon-free time of at most two characters gets ":00:00", and one of three to five
            // characters gets a colon after the hour.
            if (!time.Contains(":"))
                if (time.Length > 5)
                    time = time.Insert(5, ":").Insert(2, ":");
                else if (time.Length > 2)
                    time = time.Insert(2, ":");
                else
                    time += ":00:00";
            return DateTime.Parse(
                (S2M(date)).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) +
                " " + time, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An empty date means today; the corrected yyyy/MM is kept and the day is set to 01.
        /// </summary>
        public static string getFirstDayOfMonth(string date = null)
        {
            return CorrectDate(CalrenorOther.IfEmpty(date, ShamsiToday())).Substring(0, 7) + "/01";
        }
        public static string getFirstDayOfMonth(int year, int month)
        {
            return CorrectDate(string.Format("{0}/{1}/01", year, month));
        }
        public static string getFirstDayOfMonth(DateTime date)
        {
            return getFirstDayOfMonth(M2S(date.Year, date.Month, date.Day));
        }

        /// <summary>
        /// Finds the last day as the first day of the next month moved back one day through AddDay.
        /// </summary>
        public static string getLastDayOfMonth(string date = null)
        {
            return AddDay(getFirstDayOfNextMonth(CalrenorOther.IfEmpty(date, ShamsiToday())), -1);
        }

        public static string getLastDayOfMonth(int year, int month)
        {
            return getLastDayOfMonth(CorrectDate(string.Format("{0}/{1}/01", year, month)));
        }

        public static string getLastDayOfMonth(DateTime date)
        {
            return getLastDayOfMonth(M2S(date.Year, date.Month, date.Day));
        }

        public static string getFirstDayOfYear(string date = null)
        {
            return CorrectDate(CalrenorOther.IfEmpty(date, ShamsiToday())).Substring(0, 4) + "/01/01";
        }
        public static string getFirstDayOfYear(DateTime date)
        {
            return getFirstDayOfYear(M2S(date.Year, date.Month, date.Day));
        }

        /// <summary>
        /// Takes the first day of the next year to a DateTime, subtracts one day and converts the
        /// result back.
        /// </summary>
        public static string getLastDayOfYear(string date = null)
        {
            return M2S(S2M(getFirstDayOfNextYear(CalrenorOther.IfEmpty(date, ShamsiToday()))).AddDays(-1));
        }

        public static string getLastDayOfYear(DateTime date)
        {
            return getLastDayOfYear(M2S(date.Year, date.Month, date.Day));
        }

        /// <summary>
        /// Converts the date to a DateTime, adds one Gregorian year and takes the first day of the
        /// year that M2S gives for the result.
        /// </summary>
        public static string getFirstDayOfNextYear(string date = null)
        {
            return getFirstDayOfYear(S2M(CalrenorOther.IfEmpty(date, ShamsiToday())).AddYears(1));
        }

        /// <summary>
        /// An empty date means today. With ifNotFirstDayOfMonth, a date ending in "01" is returned
        /// as given, without correction; otherwise AddMonth moves it one month and the day is
        /// replaced by 01.
        /// </summary>
        public static string getFirstDayOfNextMonth(string date = null, bool ifNotFirstDayOfMonth = false)
        {
            date = CalrenorOther.IfEmpty(date, ShamsiToday());
            if (ifNotFirstDayOfMonth && date.EndsWith("01"))
                return date;
            return AddMonth(date, 1).Substring(0, 8) + "01";
        }
        public static string getFirstDayOfNextYear(DateTime date)
        {
            return getFirstDayOfYear(date.AddYears(1));
        }

        /// <summary>
        /// Adds the milliseconds to the Unix epoch; the result has DateTimeKind.Unspecified.
        /// </summary>
        public static DateTime ConvertMilisecondToDateTime(double milisecond)
        {
            DateTime d = new DateTime(1970, 1, 1);
            return d.AddMilliseconds(milisecond);
        }


        /// <summary>
        /// Splits the span from dt1 to dt2 into consecutive (start, end) periods of the given
        /// length. For Monthly, Season and Yearly, every start after the first is snapped to the
        /// first of a month or year, and each end is the day before the next start, capped at dt2.
        /// A null dur gives one pair, dt1 after dt2 gives an empty list, and invalid dates throw.
        /// </summary>
        public static List<Tuple<string, string>> Range(string dt1, string dt2, EDateDuration? dur = EDateDuration.Daily)
        {
            var res = new List<Tuple<string, string>>();
            var from = dt1;
            if (!(ValidDate(dt1) && ValidDate(dt2)))
                throw new Exception("تاريخ {0} يا تاريخ {1} معتبر نمي باشد".Translate(
                    "\"" + dt1 + "\"",
                    "\"" + dt2 + "\""));

            if (dur != null)
            {
                while (from.CompareTo(dt2) <= 0)
                {
                    int num;
                    switch (dur)
                    {
                        case EDateDuration.Daily:
                            from = AddDay(from, 1);
                            break;
                        case EDateDuration.Weekly:
                            from = AddDay(from, 7);
                            break;
                        case EDateDuration.Monthly:
                            from = AddMonth(from, 1);
                            // For Monthly from 1402/05/10 to 1402/07/15 the pairs are 05/10 to
                            // 05/31, 06/01 to 06/31, and 07/01 to 07/15, where the last end is
                            // capped by dt2.
                            num = ToYearMonthNumber(from);
                            from = $"{num / 100}/{num % 100:00}/01";
                            break;
                        case EDateDuration.Season:
                            from = AddMonth(from, 3);
                            num = ToYearMonthNumber(from);
                            from = $"{num / 100}/{num % 100:00}/01";
                            break;
                        case EDateDuration.Yearly:
                            from = AddYear(from, 1);
                            // Yearly rebuilds the start from the year alone, so every later period
                            // begins on 01/01.
                            from = $"{ToYear(from)}/01/01";
                            break;
                        default:
                            throw new Exception("متد {0} براي بازه {1} پياده سازي نشده است".Translate(
                                nameof(CalrenorDateTime) + "." + nameof(Range), dur));
                    }

                    // Min compares the two end strings, which gives the earlier date when dt2 is
                    // written in the same zero-padded form.
                    res.Add(Tuple.Create(dt1, new[] { AddDay(from, -1), dt2 }.Min()));
                    dt1 = from;
                }
            }
            else if (from.CompareTo(dt2) <= 0)
                res.Add(Tuple.Create(dt1, dt2));
            return res;
        }
    }
}
