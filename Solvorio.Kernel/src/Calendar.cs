/*
 * Converts dates between Gregorian DateTime values and Solar Hijri "year/month/day" strings by
 * counting days from 1900-01-01. Years and months are walked from 1279 with a listed table of leap
 * years. DecodeDate adds year and month lengths up to a day count. DecodeDateF subtracts them back
 * down. DecodeDateF keeps its running values in the instance fields i, Days, YearF and MonthF, so
 * each call overwrites them.
 */
using Solvorio.Common;
using System;

namespace Solvorio.Kernel
{
  /// <summary>
  /// GetOrNew matches on FYear by value.
  /// </summary>
  [GetOrNew("FYear", EGetOrNewMatchOptions.ByValue)]
  public class Calendar
  {
    private int i;
    private int Days;
    private int YearF;
    private int MonthF;

    /// <summary>
    /// AMonth is one-based here; February of a Gregorian leap year gets 29.
    /// </summary>
    public int DaysPerMonth(int AYear, int AMonth)
    {
      int[] xMonthLength =
        {
          31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31
        };

      if (AMonth == 2 && DateTime.IsLeapYear(AYear) == true)
      {
        return xMonthLength[AMonth - 1] + 1;
      }
      return xMonthLength[AMonth - 1];
    }

    /// <summary>
    /// AMonth indexes the table directly, so 0 is the first month and 11 the last; index 11 gets
    /// one extra day in leap years.
    /// </summary>
    public int DaysPerMonthF(int AYear, int AMonth)
    {
      int[] xMonthLength =
        {
          31, 31, 31, 31, 31, 31, 30, 30, 30, 30, 30, 29
        };

      if (AMonth == 11 && IsLeapYearF(AYear) == true)
      {
        return xMonthLength[AMonth] + 1;
      }
      return xMonthLength[AMonth];
    }

    /// <summary>
    /// Returns the days since 1900-01-01 plus 2, so 1900-01-11 gives 12.
    /// </summary>
    public Int32 DaysofYear(DateTime xDate)
    {
      Int32 xDay = DateTime.Now.Day;
      Int32 xYear = DateTime.Now.Year;
      Int32 xMonth = DateTime.Now.Month;
      DateTime ItemDate = new DateTime(1900, 1, 1);
      TimeSpan diffDate = xDate.Subtract(ItemDate);
      return diffDate.Days + 2;
    }

    //تاريخ هجري خورشيدي
    public int DaysPerYearF(int xYear)
    {
      if (IsLeapYearF(xYear) == true)
      {
        return 366;
      }
      return 365;
    }

    /// <summary>
    /// A year is leap only if it appears in the table; years outside it count as 365 days.
    /// </summary>
    public bool IsLeapYearF(int xYear)
    {
      bool xIsLeapYear = false;
      int[] LeapYearsF =
        {
          1280,1284,1288,1292,1296,1300,1304,1309,1313,1317,
          1321,1325,1329,1333,1337,1342,1346,1350,1354,1358,1362,1366,1370,1375,1379,1383,1387,1391,1395,1399,
          1403,1408,1412,1416,1420,1424,1428,1432,1436,1441,1445,1449,1453,1457,1461,1465,1469,1474,1478,1482,1486,1490,1494,
        };

      foreach (int d in LeapYearsF)
      {
        if (d == xYear)
        {
          xIsLeapYear = true;
        }
      }
      return (xIsLeapYear);
    }

    public DateTime DecodeDate(string xsDate)
    {
      Int32 year, month, day;
      int xDays = 0;
      int xPos = xsDate.IndexOf("/");
      year = int.Parse(xsDate.Substring(0, xPos));
      // Two-digit years are lifted by 1300, so "99/5/10" is read as 1399.
      if (year < 100)
      {
        year += 1300;
      }
      string SubStr1 = xsDate.Substring(xPos + 1, xsDate.Length - xPos - 1);
      xPos = SubStr1.IndexOf("/");
      month = int.Parse(SubStr1.Substring(0, xPos));
      day = int.Parse(SubStr1.Substring(xPos + 1, SubStr1.Length - xPos - 1));

      xDays += 80;
      for (i = 1279; i < year; i++)
      {
        xDays += DaysPerYearF(i);
      }
      // Months 1 to 6 add 31 days and later months add 30, so month 8 adds 6*31+30=216 days before
      // the day itself.
      for (i = 1; i < month; i++)
      {
        if (i < 7)
        {
          xDays += 31;
        }
        else
        {
          xDays += 30;
        }
      }
      xDays += day;
      DateTime mDate = new DateTime(1900, 1, 1);

      // Subtracting 2 reverses the +2 that DaysofYear adds.
      return mDate.AddDays(xDays - 2);
    }

    //تاريخ هجري خورشيدي  
    public string DecodeDateF(DateTime xDate)
    {
      Days = DaysofYear(xDate);
      Days -= 80;
      // Year lengths are subtracted until the count drops to zero or below. The last year is then
      // added back, leaving the day number within YearF.
      for (i = 1279; i < 1500; i++)
      {
        Days -= DaysPerYearF(i);
        YearF = i;
        if (Days <= 0)
          break;

      }
      Days += DaysPerYearF(i);
      for (i = 0; i < 11; i++)
      {
        MonthF = i;
        Days -= DaysPerMonthF(YearF, i);
        if (Days <= 0)
          break;
      }
      // A non-positive count means the date fell in month index MonthF, so that month is added
      // back. Otherwise the date lies in the last month, index 11.
      if (Days <= 0)
      {
        Days += DaysPerMonthF(YearF, MonthF);
      }
      else
      {
        MonthF++;
      }
      // Turns the zero-based index into a one-based month. The result has no zero padding, for
      // example "1399/5/10".
      MonthF++;
      return YearF.ToString() + "/" + MonthF.ToString() + "/" + Days.ToString();
    }
  }
}
