/*
 * Registers Persian-culture report views over ledger items and generic documents, and manages
 * fiscal-year state: the session's current year, per-user and system default years, neighbouring
 * years, finding or creating a ledger by date, and building the next fiscal year. CurrentYear
 * keeps its value in AccessMgr under the key "CurrentYear". It refreshes that value from today's
 * Shamsi date when needed and raises OnCurrentYearChanged when the stored year's ID changes. Dates
 * are strings in yyyy/MM/dd form: the code slices them by position and orders years by comparing
 * them. GetGenLd relies on CalendarLoadByDate to find the fiscal year and ledger number for a
 * date.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Solvorio.Common;
using Solvorio.AccessControl;

using Solvorio.Resource;
using Solvorio.Report;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        public void RegisterReportViews()
        {
            // Both views use Persian SQL labels and report types, so nothing is registered unless
            // the culture is Persian and the report assembly is loaded.
            if (!AppConfig.Instance().CultureIsFa || !AppConfig.Instance().Assemblies.Any(i => i.Name == "Solvorio.Report"))
            {
                return;
            }

            // The flags are read once so that the columns, conditions, groups and orders for
            // place, center and project are all added or all left out together.
            bool vUsePlace = UsePlace, vUseCenter = UseCenter, vUseProject = UseProject;

            // The FROM clause uses {0} as the item alias. Left joins keep items that have no
            // account, sub-ledger, place, center or project. The delegate adds a row filter from
            // CGenericDoc.UserCondition, applied to the "gd" alias.
            ReportView vRepGenLdItem = ReportView.New("REPORT_VIEW_GENLDITEM", "اسناد".Translate(), "", "CGenLdItem {0} left join {0}.GenericDoc gd left join {0}.Account account left join {0}.SubSb subSb left join {0}.Place place left join {0}.Center center left join {0}.Project project",
              null, null, delegate { return CGenericDoc.UserCondition("gd", null); }, null, null, false);
            vRepGenLdItem.Columns.Selected.Add(new ColumnField("{RowNo}", "", "رديف".Translate(), EFieldType.Integer, 10));
            vRepGenLdItem.Columns.Selected.Add(new ColumnField("DocDate", "gd.DocDate", "تاريخ".Translate(), EFieldType.Date, 100, false));
            vRepGenLdItem.Columns.Selected.Add(new ColumnField("DocNo", "gd.DocNo", "شماره".Translate(), EFieldType.Integer, 15, false));
            // The SQL selects the raw status under the alias DocStatus and an empty string for the
            // column itself. The cell delegate then replaces each cell with the enum description
            // read from that alias, so the alias and e.Row["DocStatus"] must match.
            vRepGenLdItem.Columns.Unselected.Add(new ColumnField("DocStatusTitle", "gd.DocStatus As DocStatus, ''", "وضعيت".Translate(),
                                                                 EFieldType.Text, 15, false, false, delegate(ColumnField s, GetCellValueArgs e)
                                                                 { return e.Row["DocStatus"].GetEnumDescription<EDocStatus>(); }));
            vRepGenLdItem.Columns.Selected.Add(new ColumnField("Comments", "gd.Comments", "توضيحات".Translate(), EFieldType.Text, 100, true));
            // Each code/name column selects the entity's ID under an alias (here AccountID) plus
            // display text. The text is "-" when the join found nothing, otherwise the code and
            // name. The group at 69 uses that ID alias as its key.
            vRepGenLdItem.Columns.Selected.Add(new ColumnField("AccountCodeName", " account.ID As AccountID, case when account.Code is null then '-' else convert(nvarchar,account.Code) + ' ' + account.Name end", "معين".Translate(), EFieldType.Text, 100, true));
            vRepGenLdItem.Columns.Selected.Add(new ColumnField("SubSbCodeName", "subSb.ID As SubSbID, case when subSb.Code is null then '-' else convert(nvarchar,subSb.Code) + ' ' + subSb.Name end", "تفصيلي".Translate(), EFieldType.Text, 100, true));

            if (vUsePlace)
                vRepGenLdItem.Columns.Unselected.Add(new ColumnField("PlaceCodeName", "place.ID As PlaceID, case when place.Code is null then '-' else convert(nvarchar,place.Code) + ' ' + place.Name end", "محل".Translate(), EFieldType.Text, 100, true));

            if (vUseCenter)
                vRepGenLdItem.Columns.Selected.Add(new ColumnField("CenterCodeName", "center.ID As CenterID, case when center.Code is null then '-' else convert(nvarchar,center.Code) + ' ' + center.Name end", "مركزهزينه".Translate(), EFieldType.Text, 100, true));

            if(vUseProject)
                vRepGenLdItem.Columns.Selected.Add(new ColumnField("ProjectCodeName", "project.ID As ProjectID, case when project.Code is null then '-' else convert(nvarchar,project.Code) + ' ' + project.Name end", "پروژه".Translate(), EFieldType.Text, 100, true));

            vRepGenLdItem.Columns.Selected.Add(new ColumnField("Debit", "{0}.Debit", "بدهكار".Translate(), EFieldType.Real, 24, false, true));
            vRepGenLdItem.Columns.Selected.Add(new ColumnField("Credit", "{0}.Credit", "بستانكار".Translate(), EFieldType.Real, 24, false, true));
            // Remain is worked out per row, for example Debit 500 and Credit 200 give 300.
            vRepGenLdItem.Columns.Unselected.Add(new ColumnField("Remain", "{0}.Debit-{0}.Credit", "مانده".Translate(), EFieldType.Real, 27, false, true));
            vRepGenLdItem.Columns.Unselected.Add(new ColumnField("CustomField", "{0}.Customer.CustomField", "ستون سفارشي".Translate(), EFieldType.Text, 100, false, false, null, AggregateType.None, true));

            // The date range starts out as the fiscal year's start and end dates.
            vRepGenLdItem.Conditions.Add(new ConditionField("gd.DocDate", "تاريخ".Translate(), EFieldType.Date), EConditionType.Range, DesignValues.FYearStartDate, DesignValues.FYearEndDate);
            vRepGenLdItem.Conditions.Add(new ConditionField("gd.DocNo", "شماره".Translate(), EFieldType.Integer), EConditionType.Range);
            vRepGenLdItem.Conditions.Add(new ConditionField("gd.DocStatus", "وضعيت".Translate(), EFieldType.Lookup, new ConditionLookup(typeof(EDocStatus))), EConditionType.List);
            vRepGenLdItem.Conditions.Add(new ConditionField("gd.Comments", "توضيحات".Translate(), EFieldType.Text), EConditionType.Like);
            // Tree lookups name their item factory by a string, so renaming that member breaks the
            // lookup only when the condition is used.
            vRepGenLdItem.Conditions.Add(new ConditionField("account", "معين".Translate(), EFieldType.ITreeable, new ConditionLookup("Solvorio.Kernel.CKernelMgr.AccountFactory")), EConditionType.In);
            vRepGenLdItem.Conditions.Add(new ConditionField("subSb", "تفصيلي".Translate(), EFieldType.ITreeable, new ConditionLookup("Solvorio.Kernel.CKernelMgr.SubSbFactory")), EConditionType.In);

            if(vUsePlace)
                vRepGenLdItem.Conditions.Add(new ConditionField("place", "محل".Translate(), EFieldType.ITreeable, new ConditionLookup("Solvorio.Kernel.CKernelMgr.PlaceFactory")), EConditionType.In);

            if (vUseCenter)
                vRepGenLdItem.Conditions.Add(new ConditionField("center", "مركزهزينه".Translate(), EFieldType.ITreeable, new ConditionLookup("Solvorio.Kernel.CKernelMgr.CenterFactory")), EConditionType.In);

            if (vUseProject)
                vRepGenLdItem.Conditions.Add(new ConditionField("project", "پروژه".Translate(), EFieldType.ITreeable, new ConditionLookup("Solvorio.Kernel.CKernelMgr.ProjectFactory")), EConditionType.In);

            vRepGenLdItem.Groups.Unselected.Add(new GroupField("DocDate", "تاريخ".Translate(), "DocDate", "gd.DocDate"));
            // Groups are keyed by the ID alias, show the CodeName column, and sort on the code
            // with leading spaces trimmed.
            vRepGenLdItem.Groups.Unselected.Add(new GroupField("AccountID", "معين".Translate(), "AccountCodeName", "ltrim(account.Code)"));
            vRepGenLdItem.Groups.Unselected.Add(new GroupField("SubSbID", "تفصيلي".Translate(), "SubSbCodeName", "ltrim(subSb.Code)"));

            if(vUsePlace)
                vRepGenLdItem.Groups.Unselected.Add(new GroupField("PlaceID", "محل".Translate(), "PlaceCodeName", "ltrim(place.Code)"));

            if(vUseCenter)
                vRepGenLdItem.Groups.Unselected.Add(new GroupField("CenterID", "مركزهزينه".Translate(), "CenterCodeName", "ltrim(center.Code)"));

            if(vUseProject)
                vRepGenLdItem.Groups.Unselected.Add(new GroupField("ProjectID", "پروژه".Translate(), "ProjectCodeName", "ltrim(project.Code)"));

            vRepGenLdItem.Orders.Selected.Add(new OrderField("DocDate", "تاريخ".Translate(), "gd.DocDate", false));
            vRepGenLdItem.Orders.Selected.Add(new OrderField("DocNo", "شماره".Translate(), "gd.DocNo", false));

            vRepGenLdItem.Orders.Unselected.Add(new OrderField("AccountCodeName", "معين".Translate(), "ltrim(account.Code)", false));
            vRepGenLdItem.Orders.Unselected.Add(new OrderField("SubSbCodeName", "تفصيلي".Translate(), "ltrim(subSb.Code)", false));

            if (vUsePlace)
                vRepGenLdItem.Orders.Unselected.Add(new OrderField("PlaceCodeName", "محل".Translate(), "ltrim(place.Code)", false));

            if (vUseCenter)
                vRepGenLdItem.Orders.Unselected.Add(new OrderField("CenterCodeName", "مركزهزينه".Translate(), "ltrim(center.Code)", false));

            if(vUseProject)
                vRepGenLdItem.Orders.Unselected.Add(new OrderField("ProjectCodeName", "پروژه".Translate(), "ltrim(project.Code)", false));

            ReportView.RegisterReportView(vRepGenLdItem);

            //-------------------------------

            ReportView vRepFreeSQL = ReportView.New("REPORT_VIEW_FREESQL", "آزاد".Translate(), "", @"(
            select g.DocDate, g.DocNo, 
            case g.DocStatus when 2 then 'تاييد' when 4 then 'رسيدگي' when 8 then 'قطعي' else 'پيش نويس' end as DocStatus
            from GenericDoc g)
             {0}", null, null, null, null, null, true);
            // The free view's FROM clause is a derived table over GenericDoc with the alias {0}.
            // It maps status codes 2, 4 and 8 to fixed labels and every other code to a fourth
            // label, so the columns here read {0}.DocDate and similar instead of joined entities.
            vRepFreeSQL.Columns.Selected.Add(new ColumnField("{RowNo}", "", "رديف".Translate(), EFieldType.Integer, 10));
            vRepFreeSQL.Columns.Unselected.Add(new ColumnField("DocDate", "{0}.DocDate", "تاريخ".Translate(), EFieldType.Text, 100, false, false, null, AggregateType.None, true));
            vRepFreeSQL.Columns.Unselected.Add(new ColumnField("DocNo", "{0}.DocNo", "شماره".Translate(), EFieldType.Integer, 100, false, false, null, AggregateType.None, true));
            vRepFreeSQL.Columns.Unselected.Add(new ColumnField("DocStatus", "{0}.DocStatus", "وضعيت".Translate(), EFieldType.Text, 100, false, false, null, AggregateType.None, true));
            vRepFreeSQL.Columns.Unselected.Add(new ColumnField("CustomField", "{0}.CustomField", "ستون سفارشي".Translate(), EFieldType.Text, 100, false, false, null, AggregateType.None, true));

            // Conditions name bare columns because the derived table exposes DocDate, DocNo and
            // DocStatus directly.
            vRepFreeSQL.Conditions.Add(new ConditionField("DocDate", "تاريخ".Translate(), EFieldType.Date), EConditionType.Range, DesignValues.FYearStartDate, DesignValues.FYearEndDate);
            vRepFreeSQL.Conditions.Add(new ConditionField("DocNo", "شماره".Translate(), EFieldType.Integer), EConditionType.Range);
            vRepFreeSQL.Conditions.Add(new ConditionField("DocStatus", "وضعيت".Translate(), EFieldType.Lookup, new ConditionLookup(typeof(EDocStatus))), EConditionType.List);

            ReportView.RegisterReportView(vRepFreeSQL);
        }
        public void DefineReports()
        {
            AppConfig.Instance().Assemblies.Any(i => i.Name == "Solvorio.Report");
        }
        public string ApprovedDate { get; set; }

        public CFYear CurrentYear
        {
            get
            {
                CFYear vCurrent = AccessMgr.Instance().GetCurrent<CFYear>("CurrentYear");
                // Below the Peyvand level the stored year is checked against today on every read.
                // At higher levels it is replaced only when nothing is stored.
                if (AppConfig.Instance().SystemLevel < AppConfig.ECalrenorSystemLevel.Peyvand || vCurrent == null)
                {
                    string vToday = CalrenorDateTime.ShamsiToday();
                    if (vCurrent == null || !vToday.Between(vCurrent.StartDate, vCurrent.EndDate))
                    {
                        // Assigning goes through the setter, which ignores null and may raise
                        // OnCurrentYearChanged. If no year covers today, vCurrent becomes null and
                        // the throw below follows.
                        vCurrent = CurrentYear = CFYear.Get(vToday);

                    }
                }
                if (vCurrent == null)
                {
                    // The getter throws instead of returning null, so CurrentYearIsNull catches
                    // that case and returns true.
                    throw new Exception("سال مالي تعريف نشده است!".Translate());
                }

                return vCurrent;
            }
            set
            {
                // A null assignment leaves the stored year unchanged, so this setter cannot clear
                // the current year.
                if (value == null)
                    return;

                CFYear vPre = AccessMgr.Instance().GetCurrent<CFYear>("CurrentYear");
                AccessMgr.Instance().SetCurrent<CFYear>("CurrentYear", value);
                // When no year was stored before, vPre?.ID is null and the comparison counts as a
                // change, so the first assignment also raises the event.
                if (vPre?.ID != value.ID)
                {
                    OnCurrentYearChanged(this, new EventArgs());
                }
            }
        }

        public void SessionCurrentYear(CFYear xCurrentYear)
        {
            // Stores the year directly, bypassing the setter: no null check and no
            // OnCurrentYearChanged event.
            AccessMgr.Instance().SetCurrent<CFYear>("CurrentYear", xCurrentYear);
        }

        public bool CurrentYearIsNull
        {
            get
            {
                try
                {
                    return CurrentYear == null;
                }
                catch (Exception)
                {
                    return true;
                }
            }
        }

        public CFYear DefaultSystemYear
        {
            get
            {
                try
                {
                    // The condition is built from the default-level DefaultYearID parameter. When
                    // several years match, the order puts the latest-ending one first. Any failure
                    // gives null.
                    return CPersistable.Get<CFYear>(Condition.MakeNumeric("{0}", UserParam.GetDefaultParam("DefaultYearID"), true) + " Order By {0}.EndDate Desc");
                }
                catch
                {
                }

                return null;
            }
            set
            {
                // The user-level DefaultYearID is removed first so it no longer takes precedence
                // in DefaultYear, which falls back to this value only when the user-level lookup
                // returns null.
                UserParam.DeleteUserParam("DefaultYearID");
                UserParam.SetDefaultParam("DefaultYearID", value != null ? value.ID.ToString() : null);
            }
        }

        public CFYear DefaultYear
        {
            get
            {
                try
                {
                    // The user-level parameter is tried as a year ID first, then the system
                    // default. Any exception gives null.
                    return CPersistable.Get<CFYear>(UserParam.GetUserParam("DefaultYearID").Val32()) ?? DefaultSystemYear;
                }
                catch (Exception)
                {
                }

                return null;
            }
            set
            {
                // Null is ignored, so this setter cannot clear a user's choice.
                if (value != null)
                    UserParam.SetUserParam("DefaultYearID", value.ID.ToString());
            }
        }

        public CFYear PreviousYear
        {
            get
            {
                // CurrentYear throws when no year is defined, so this property throws too instead
                // of returning null.
                return GetPreviousYear(CurrentYear);
            }
        }

        public CFYear GetPreviousYear(CFYear xYear)
        {
            if (xYear == null)
                return null;
            // Picks the nearest earlier year: of all years ending before xYear ends, the one with
            // the latest EndDate. For a year ending 1402/12/29 it returns the one ending
            // 1401/12/29, if that exists.
            return CPersistable.Get<CFYear>(Condition.MakeLessThan("{0}.EndDate", xYear.EndDate) + " order by {0}.EndDate desc");
        }

        public ETTMSSeason PreviuseSeassonIndex()
        {
            // Reads through Instance(), so a missing current year throws here.
            var vCurretYear = Instance().CurrentYear;
            if (CalrenorDateTime.Between(CalrenorDateTime.ShamsiToday(), vCurretYear.StartDate, vCurretYear.EndDate))
            {
                // The month is taken from positions 5–6 of today's date and divided into quarters,
                // for example month 5 gives ceil(5/3.0) = 2, which is cast to the season enum.
                var vcurrentSeasion = (ETTMSSeason)Math.Ceiling((Convert.ToInt32(CalrenorDateTime.ShamsiToday().Substring(5, 2)) / 3.0));
                // In the first quarter of the earliest defined year there is no earlier quarter,
                // so the first quarter itself is returned. In any other year the previous quarter
                // is Winter of the year before.
                if (vcurrentSeasion == ETTMSSeason.Spring && CFYear.GetFirst().Title == vCurretYear.Title)
                {
                    return ETTMSSeason.Spring;
                }
                if (vcurrentSeasion == ETTMSSeason.Spring)
                {
                    return ETTMSSeason.Winter;
                }
                return (ETTMSSeason)(vcurrentSeasion - 1);
            }
            // If today falls outside the current year, Spring is returned.
            return ETTMSSeason.Spring;
        }

        public CFYear NextYear
        {
            get
            {
                return GetNextYear(CurrentYear);
            }
        }

        public CFYear GetNextYear(CFYear year)
        {
            if (year == null)
                return null;
            // Picks the nearest later year: the first year, ordered by StartDate, that starts
            // after the given year ends.
            return CPersistable.Get<CFYear>(Condition.MakeGreaterThan("{0}.StartDate", year.EndDate) + " order by {0}.StartDate");
        }

        public CGenLd GetGenLd(string xDate, EDocKind xDocKind, DBSession dbs)
        {
            return GetGenLd(xDate, xDocKind, dbs.Session);
        }

        public CGenLd GetGenLd(string xDate, EDocKind xDocKind, NHibernate.ISession s)
        {
            // An existing ledger for the date and kind is returned as is. Otherwise one is created
            // in the same session, so it joins that session's transaction.
            CGenLd vGenLd = CGenLd.LoadByDate(xDate, xDocKind, s);

            if (vGenLd != null)
                return vGenLd;

            CCalendar vCalendar = CalendarLoadByDate(xDate, s);

            if (vCalendar == null)
                throw new Exception("براي تاريخ {0} سال مالي يا تقويم تعريف نشده".Translate(xDate));

            vGenLd = new CGenLd
            {
                Date = xDate,
                DocKind = xDocKind == EDocKind.Closing ? EDocKind.Closing : EDocKind.Normal,
                FYear = vCalendar.FYear,
                GenLdNo = vCalendar.GenLdNo
            };

            vGenLd.Save(s);

            return vGenLd;
        }

        public static CCalendar CalendarLoadByDate(string xDate, DBSession dbs)
        {
            return CalendarLoadByDate(xDate, dbs.Session);
        }

        public static CCalendar CalendarLoadByDate(string xDate, NHibernate.ISession s)
        {
            // An invalid date returns null instead of running the query, so GetGenLd reports it as
            // a missing calendar.
            if (!CalrenorDateTime.ValidDate(xDate))
                return null;

            return CPersistable.Get<CCalendar>(s, Condition.Make("{0}.Date", xDate));
        }

        static public CCalendar CalendarLoadByDate(string xDate)
        {
            // This overload opens its own session and closes it in finally, even when the query
            // throws.
            DBSession d = new DBSession(false, true);
            try
            {
                return CalendarLoadByDate(xDate, d);
            }
            finally
            {
                d.Close();
            }
        }

        public CFYear NewFYear()
        {
            // With no fiscal years yet, the new year starts on 01/01 of the current Shamsi year.
            string start = (CalrenorDateTime.ToYear(CalrenorDateTime.ShamsiToday()) + "/01/01");
            CFYear lastFYear = GetLastFYear();
            if (lastFYear != null)
            {
                start = CalrenorDateTime.AddDay(lastFYear.EndDate, 1);
                // A year ending 12/29 whose next day is 12/30 missed a leap day. The old year is
                // extended to 12/30 and saved at once, even though the new year is only returned
                // unsaved. For example, an EndDate of 1403/12/29 becomes 1403/12/30 and the new
                // year starts 1404/01/01.
                if (lastFYear.EndDate.EndsWith("/12/29") && start.EndsWith("/12/30"))
                {
                    lastFYear.EndDate = start;
                    lastFYear.Save();
                    start = CalrenorDateTime.AddDay(lastFYear.EndDate, 1);
                }
            }

            var result = new CFYear
            {
                Title = start.Substring(0, 4),
                StartDate = start,
                Ordr = (lastFYear?.Ordr ?? 0) + 1,
                EndDate = CalrenorDateTime.AddDay(CalrenorDateTime.AddYear(start, 1), -1)
            };

            // This overwrites the initial Title. A year inside one calendar year gets its
            // four-digit year. One that spans two gets two-digit years, so 1402/07/01 to
            // 1403/06/31 gives "02-03".
            if (result.StartDate.Substring(0, 4).Equals(result.EndDate.Substring(0, 4)))
            {
                result.Title = result.StartDate.Substring(0, 4);
            }
            else
            {
                result.Title = result.StartDate.Substring(2, 2) + "-" + result.EndDate.Substring(2, 2);
            }

            return result;
        }

        public CFYear GetLastFYear()
        {
            // Returns the year with the latest EndDate, or null when none exist.
            return CPersistable.Get<CFYear>("order by {0}.EndDate desc");
        }
    }
}
