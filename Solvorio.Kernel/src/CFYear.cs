/*
 * Models a fiscal year as a StartDate–EndDate pair of date strings, and turns it into per-day
 * calendar rows. Saving validates the year, persists it, then walks every day of the range,
 * creating or updating a CCalendar row for each day and numbering the working days. Lookups find
 * the year containing a date, or its neighbours, or return ordered lists. GetAsync can also create
 * and save a year for a date when none matches. Range checks compare the date strings directly, so
 * they need dates in one zero-padded format where text order matches date order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    /// <summary>
    /// The attribute's query selects the CCalendar rows whose FYear is the given year, which are
    /// the rows Save produces.
    /// </summary>
    [ExportDepHql("Select c From CCalendar c Where c.FYear={0}")]
    [GetOrNew("StartDate", "EndDate")]
    public class CFYear : CPersistable, ILoggable
    {
        #region public or overriden methods
        #region Extract from CDate
        // From CDate.cs

        /// <summary>
        /// Checks scope of fiscal year.
        /// </summary>
        /// <param name="date">Date string in Gregorian calandar.</param>
        /// <returns>True if date scope is OK, otherwise false.</returns>
        public bool Include(string date)
        {
            return CalrenorOther.Between(date, this.StartDate, this.EndDate);
        }

        /// <summary>
        /// Get day number of a date, counted from first date of the fiscal year.
        /// </summary>
        /// <param name="xDate"></param>
        /// <returns></returns>
        public int GetDayNo(string xDate)
        {
            // Empty dates and dates outside the year return 0 before BetwDate runs. The range test
            // uses string CompareTo, so a date in a different format can fall outside even when it
            // is in the year.
            if (CalrenorOther.Empty(xDate))
                return 0;
            if (xDate.CompareTo(this.StartDate) < 0 || xDate.CompareTo(this.EndDate) > 0)
                return 0;
            return CalrenorDateTime.BetwDate(this.StartDate, xDate, false);
        }

        public List<CYearMonth> GetYearMonths()
        {
            List<CYearMonth> YearMonthes = new List<CYearMonth>();
            // Reads the first seven characters of each calendar date for this year, distinct and
            // sorted. Only months that have CCalendar rows show up, so a year whose calendar was
            // never generated returns an empty list.
            foreach (object[] YearMonth in DBOpr.ExecuteQuery("select distinct SUBSTRING(c.[DATE],1,7) from Calendar c where c.FYearID =" + this.ID + "  order by SUBSTRING(c.[DATE],1,7)", false))
            {
                // The prefix has the form YYYY/MM: characters 0–3 are parsed as the year and
                // characters 5–6 as the month, so the separator at index 4 is skipped.
                int Year = CalrenorOther.GetStringArrayValue(YearMonth, 0).Substring(0, 4).Val();
                int Month = CalrenorOther.GetStringArrayValue(YearMonth, 0).Substring(5, 2).Val();
                YearMonthes.Add(new CYearMonth(Year, Month));
            }
            return YearMonthes;
        }
        #endregion
        #endregion
        /// <summary>
        /// LogDocDate reuses this text, so the log shows the whole range rather than one date.
        /// </summary>
        public string Period { get { return StartDate + "  -  " + EndDate; } }
        #region public properties
        public string Title { get; set; }
        public string Dsc { get; set; }
        public string EndDate { get; set; }
        public int Ordr { get; set; }
        public string StartDate { get; set; }
        #endregion

        #region public or overriden methods

        /// <inheritdoc cref="CPersistable.Get{CFYear}(object)"/>
        public new static CFYear Get(string xDate)
        {
            // Blocking wrapper over GetAsync, so both entry points resolve a date the same way.
            return CalrenorOther.RunSync<CFYear>(() => CFYear.GetAsync(xDate));
        }

        /// <summary>
        /// Gets a CFYear object related to a date.
        /// </summary>
        /// <param name="xDate">Date</param>
        /// <returns>a CFYear object related to a date.</returns>
        public new static async Task<CFYear> GetAsync(string xDate)
        {
            // An empty date means today's Shamsi date. An invalid date skips the lookup and
            // returns the kernel manager's current year.
            if (xDate.Empty())
                xDate = CalrenorDateTime.ShamsiToday();
            xDate = CalrenorDateTime.CorrectDate(xDate);
            if (!xDate.ValidDate()) return CKernelMgr.Instance().CurrentYear;
            // Years are scanned in EndDate order, and the first whose range contains the date
            // wins, so overlapping ranges resolve to the one that ends first.
            var list = await CPersistable.GetListAsync<CFYear>("order by {0}.EndDate", true);
            CFYear fy = list?.FirstOrDefault(x => xDate.Between(x.StartDate, x.EndDate));
            // Below the Peyvand system level a missing year is created. At other levels the method
            // returns null when no year matches.
            if (fy == null && AppConfig.Instance().SystemLevel < AppConfig.ECalrenorSystemLevel.Peyvand)
            {
                // The new year runs from the corrected form of the date's year number to one day
                // before the corrected form of the next year number, so consecutive auto-created
                // years meet without a gap.
                int year = xDate.ToYear();
                fy = new CFYear() { Title = year.ToString() };
                fy.StartDate = (year.ToString()).CorrectDate();
                fy.EndDate = CalrenorDateTime.AddDay((year + 1).ToString().CorrectDate(), -1);
                
                fy.Ordr = 0;
                // Persisting right away lets later calls find this year in the list instead of
                // creating another one.
                await fy.SaveAsync(null);
            }
            return fy;
        }

        public CFYear GetPreFYear()
        {
            DBSession s = new DBSession(true);
            // Takes the year with the latest StartDate before this one. Single quotes are doubled
            // so the start date is a valid HQL string literal, and a null StartDate is compared as
            // an empty string.
            CFYear fy = (CFYear)s.GetFirstResult("From CFYear fy Where fy.StartDate<'" + (this.StartDate ?? "").Replace("'", "''") + "' Order By fy.StartDate Desc");
            s.Close();
            return fy;
        }

        public static CFYear GetLast()
        {
            DBSession s = new DBSession(true);
            // Orders by EndDate only, while GetLastAsync orders by Ordr and then StartDate. The
            // two can return different years when Ordr values differ.
            CFYear fy = (CFYear)s.GetFirstResult("From CFYear fy order by fy.EndDate Desc");
            s.Close();
            return fy;
        }

        public static CFYear GetFirst()
        {
            // Ascending EndDate order, so this is the year that ends first.
            return CPersistable.Get<CFYear>("order by {0}.EndDate");
        }

        public static IList Get2ItemsList()
        {
            // Yields one ID/Title pair for each year, in GetList's order.
            return GetList().Select(x => new object[] { x.ID, x.Title }).ToList();
        }

        public static new IList<CFYear> GetList()
        {
        	// Ordr is the primary key of this sort, so a year with a higher Ordr is listed before
        	// newer years. StartDate only breaks ties.
        	return CPersistable.GetList<CFYear>("Order By {0}.Ordr desc,{0}.StartDate desc", true);
    	}
        
    	public static async Task<IList<CFYear>> GetListAsync()
        {
        	return await CPersistable.GetListAsync<CFYear>("Order By {0}.Ordr desc,{0}.StartDate desc", true);
        }

        public static async Task<CFYear> GetLastAsync()
        {
            return await CPersistable.GetAsync<CFYear>("Order By {0}.Ordr desc,{0}.StartDate desc");
        }
        
		public static IList<string> GetRealYears()
        {           
            var fyList = GetList();  
            // The start year of each fiscal year is taken, then the end year of the first listed
            // year is added, and duplicates are removed at the end.
            var year = fyList?.Select(x => x.StartDate.Substring(0, 4)).ToList();
            // The list is ordered by Ordr and StartDate descending, so First() is the
            // newest entry. The method assumes at least one fiscal year exists.
            year.Add(fyList.First().EndDate.Substring(0, 4));
            // Distinct keeps the first occurrence of each value. The result therefore follows the
            // list order, with the newest year's end year last unless it already appeared as a
            // start year.
            return year.Distinct().ToList();
        }

        /// <summary>
        /// Checks run in order. A missing Title fails first. An empty StartDate with a filled
        /// EndDate raises the missing-dates message. Equal or reversed dates, and a filled
        /// StartDate with an empty EndDate, raise the incorrect-end-date message.
        /// </summary>
        public void Validate()
        {
            if (Title.Empty())
                throw new Exception("عنوان را وارد كنيد".Translate());
            if (StartDate.CompareTo(EndDate) < 0)
            {
                if (StartDate.Empty() || EndDate.Empty())
                    throw new Exception("تاريخ شروع و پايان سال مالي را وارد كنيد".Translate());
            }
            else
            {
                throw new Exception(ResourceMgr.Instance().GetString("تاريخ پايان نادرست است"));
            }
        }

        /// <inheritdoc cref="CPersistable.Save(DBSession)"/>
        public override void Save(DBSession dbs)
        {
            // Both Save overloads end in the ISession version, which holds the calendar
            // generation.
            this.Save(dbs.Session);

        }

        /// <inheritdoc cref="CPersistable.Save(ISession)"/>
        public override void Save(NHibernate.ISession s)
        {
            // Validation runs before base.Save, so an invalid year is rejected before anything is
            // written.
            this.Validate();
            base.Save(s);
            string newDate = this.StartDate;
            int genLdNo = 1;
            // genLdNo only grows on working days. The 366 cap therefore limits numbered days, not
            // loop passes; holidays do not count toward it.
            while ((newDate.CompareTo(this.EndDate) <= 0) && (genLdNo <= 366))
            {
                // Reusing an existing row for the date keeps its Holiday flag. Saving again
                // re-links the row to this year and renumbers it.
                var calendar = CPersistable.Get<CCalendar>(s,
                    Condition.Make("{0}.Date", newDate));
                if (calendar == null)
                {
                    calendar = new CCalendar();
                    calendar.Date = newDate;
                }
                calendar.FYear = this;
                // Holidays get 0 and working days get consecutive numbers. For example, working,
                // holiday, working days become 1, 0, 2.
                calendar.GenLdNo = calendar.Holiday ? 0 : genLdNo++;
                calendar.Save(s);
                newDate = newDate.AddDay(1);
            }
        }
        #endregion

        #region Loggable Members
        /// <summary>
        /// Fixed log category for fiscal-year entries.
        /// </summary>
        public virtual string LogSystem
        {
            get { return "BOOK"; }
        }

        public virtual string LogDocTitle
        {
            get { return ResourceMgr.Instance().GetString("سال مالي"); }
        }

        public string LogDocDate
        {
            get { return this.Period; }
        }

        /// <summary>
        /// The record ID is used as the log document number.
        /// </summary>
        public virtual Int64 LogDocNo
        {
            get { return this.ID; }
        }

        #endregion

        #region LogCandidate Members

        public override string LogDescription
        {
            // Title and Dsc are joined with one space; a null Dsc just adds nothing.
            get { return this.Title + ' ' + this.Dsc; }
        }
        #endregion
    }

    /// <summary>
    /// Plain year/month pair used for the months that GetYearMonths finds.
    /// </summary>
    public class CYearMonth
    {
        public CYearMonth() { }
        public CYearMonth(int xYear, int xMonth)
        {
            this.Year = xYear;
            this.Month = xMonth;
        }
        public int Year { get; set; }
        public int Month { get; set; }
        /// <summary>
        /// Year*100+Month gives a sortable yyyymm integer. For example, Year 1234 and Month 5 give
        /// 123405.
        /// </summary>
        public int YearMonth { get { return this.Year * 100 + this.Month; } }
        /// <summary>
        /// The month name comes from the Shamsi month table, followed by the year.
        /// </summary>
        public string Title { get { return CalrenorDateTime.GetShamsiMonth(this.Month) + " " + this.Year.ToString(); } }
    }
}
