/*
 * Base for persisted calendar days, each holding a date string and a holiday flag, with generic
 * static queries run against a concrete subclass T; incoming dates pass through CorrectDate before
 * use.
 */
using Solvorio.Common;
using System.Collections.Generic;

namespace Solvorio.Kernel
{
    [GetOrNew("Date", EGetOrNewMatchOptions.Optimize)]
    public abstract class CCalendarBase : CPersistable
    {
        // Date
        public string Date { get; set; }
        public bool Holiday { get; set; }

        public static T LoadByDate<T>(string xDate) where T : CCalendarBase
        {
            string lDate = xDate.CorrectDate();
            return Get<T>(Condition.Make("{0}.Date", lDate)); 
        }

        public static IList<string> GetHolidayDay<T>(int xMonthNo, int xYearNo) where T : CCalendarBase
        {
            // The bounds use year/two-digit month/01 and /31, so month 7 of 1402 gives
            // "1402/07/01" and "1402/07/31"; every month takes 31 as its last day.
            IList<string> lList = Solvorio.Common.CPersistable.GetList<string>(typeof(T),
                new QueryParam
                {
                    Select = "{0}.Date",
                    Condition = Condition.Merge("{0}.Holiday = 1",
                                                Condition.Make("{0}.Date",
                                                              string.Format("{0}/{1:00}/{2}", xYearNo, xMonthNo, "01"),
                                                              string.Format("{0}/{1:00}/{2}", xYearNo, xMonthNo, "31")), true)
                }
                );
            return lList;
        }

        public static IList<T> GetIsNotHolidayDays<T>(string xDate) where T : CCalendarBase
        {
            string lDate = xDate.CorrectDate();
            // Returns whole rows, not just dates, for non-holiday days compared against the
            // corrected date.
            return CPersistable.GetList<T>(Condition.Merge("{0}.Holiday=0", Condition.MakeGreaterThan("{0}.Date", lDate), true));
        }
    }
}
