/*
 * Builds two printable payroll reports on `CHumanMgr`. `RptRedemption` lays out a per-employee
 * sheet: a header block of employee fields (some shown only when the redemption record asks for
 * them), optional footer lines, and a four-column body bound to supplied or freshly loaded rows.
 * `RptEmployeeLeaveDataAsync` runs one grouped query over employee cycles and turns each row into
 * a leave balance in days. `RptEmployeeLeaveAsync` checks its inputs first, then calls the data
 * method and binds the result to a tabular report. Each method returns a configured `CReport2` or
 * list, or throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Kernel;
using Stimulsoft.Report.Components;

namespace Solvorio.Human
{
    public partial class CHumanMgr : IMgr
    {
        /// <summary>
        /// Lays out every header field as right-to-left label/value pairs in three 60-unit slots
        /// starting at PageWidth-60, PageWidth-120 and PageWidth-180. Rows are 7 units apart, and a
        /// row is added only when at least one of its fields is enabled, so disabled rows leave no
        /// gap. With every flag on, the last row sits at _DY = 56.
        /// </summary>
        public CReport2 RptRedemption(int xRedemptionID, int xStartEmployeeNo, int xEndEmployeeNo, bool xEndMonthOnly, string xDate, string xPlaceCnd = "", IList<CRptRedemption> xData = null)
        {
            // Caller-supplied rows are used as they are, and xPlaceCnd only matters when the rows
            // are loaded here. A null or empty list triggers the query.
            if (xData == null || xData.Count == 0)
            {
                xData = RptRedemptionData(xRedemptionID, xStartEmployeeNo, xEndEmployeeNo, xEndMonthOnly, xPlaceCnd);
            }
            // The redemption record supplies the report title and every PrintXxx flag tested
            // below.
            CRedemption _Redemption = CPersistable.Get<CRedemption>(xRedemptionID);
            CReport2 _Report = new CReport2();
            _Report.Alignment = EAlignment.Continuum;
            _Report.ReportTitle = _Redemption.Title;
            _Report.HasPageNumber = false;
            _Report.HasDateTime = false;
            // Rows are grouped by employee number, and PagingGroupIndex refers to this first and
            // only group added here. The group's header and footer bands are adjusted after
            // Prepare.
            _Report.AddGroup("Employee.EmployeeNo", "", true, true);
            _Report.PagingGroupIndex = 0;
            // _Y counts page-header rows here and is reused later as the footer offset.
            var _Y = 0;

            // The setting string must match an EWageFishTitle member name, or Enum.Parse throws
            // ArgumentException before any layout is built.
            EWageFishTitle _WageFishTitle = (EWageFishTitle)Enum.Parse(typeof(EWageFishTitle), Instance().WageFishTitle);
            _Report.HasOwnerName = (_WageFishTitle == EWageFishTitle.OwnerName);
            // In workshop mode the workshop name goes on row 1 and the title on row 2 of the page
            // header. The built-in title is then switched off so the title is not printed twice.
            if (_WageFishTitle == EWageFishTitle.WorkShopName)
            {
                _Y++;
                ((StiText)_Report.AddValue("pageHeader", EReportCellType.String, "WorkShopName", 0, _Y, _Report.PageWidth, ETextAnchor.LeftRight, ContentAlignment.MiddleCenter, false, true)).Font = _Report.HeaderFont;
                _Y++;
                ((StiText)_Report.AddText("pageHeader", EReportCellType.String, _Report.ReportTitle, 0, _Y, _Report.PageWidth, ETextAnchor.LeftRight, ContentAlignment.MiddleCenter, false)).Font = _Report.HeaderFont;
                _Report.HasReportTitle = false;
            }
            ((StiComponent)_Report.AddText("columnHeader", EReportCellType.String, "", _Report.PageWidth, ETextAnchor.Left, ContentAlignment.MiddleRight, true, 0, 0)).Height = 80;
            int _RowHeight = 7;
            int _DY = 0;
            PointF _P = new PointF((float)_Report.PageWidth - 60, _DY);
            // In the first slot the label spans P.X+35 to P.X+60 and the value spans P.X to
            // P.X+35. With PageWidth 190, the value occupies 130–165 and the label 165–190.
            _Report.AddText("columnHeader", EReportCellType.String, "شماره پرسنلي:", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 35, _P.Y);
            _Report.AddValue("columnHeader", EReportCellType.String, "Employee.EmployeeNo", 35, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            if (_Redemption.PrintNo)
            {
                // Middle and left slots use a 20-unit label and a 40-unit value, but still span 60
                // units. At PageWidth 190 the middle slot is 70–130.
                _P = new PointF((float)_Report.PageWidth - 120, _DY);
                _Report.AddText("columnHeader", EReportCellType.String, "شماره حكم:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
                _Report.AddValue("columnHeader", EReportCellType.String, "EmployeeCycle.RedemptionNo", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            }
            // The preparation date is a fixed text rather than a bound value, so every employee
            // group shows the same date.
            if (!xDate.Empty())
            {
                _P = new PointF((float)_Report.PageWidth - 180, _DY);
                _Report.AddText("columnHeader", EReportCellType.String, "تاريخ تهيه:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
                _Report.AddText("columnHeader", EReportCellType.String, xDate, 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            }
            _DY += _RowHeight;
            _P = new PointF((float)_Report.PageWidth - 60, _DY);
            _Report.AddText("columnHeader", EReportCellType.String, "نام:", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 35, _P.Y);
            _Report.AddValue("columnHeader", EReportCellType.String, "Employee.FName", 35, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            _P = new PointF((float)_Report.PageWidth - 120, _DY);
            _Report.AddText("columnHeader", EReportCellType.String, "نام خانوادگي:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
            _Report.AddValue("columnHeader", EReportCellType.String, "Employee.LName", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            _P = new PointF((float)_Report.PageWidth - 180, _DY);
            _Report.AddText("columnHeader", EReportCellType.String, "نام پدر:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
            _Report.AddValue("columnHeader", EReportCellType.String, "Employee.DadName", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            _DY += _RowHeight;
            _P = new PointF((float)_Report.PageWidth - 60, _DY);
            _Report.AddText("columnHeader", EReportCellType.String, "شماره شناسنامه:", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 35, _P.Y);
            _Report.AddValue("columnHeader", EReportCellType.String, "Employee.IdNo", 35, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            _P = new PointF((float)_Report.PageWidth - 120, _DY);
            _Report.AddText("columnHeader", EReportCellType.String, "كد ملي:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
            _Report.AddValue("columnHeader", EReportCellType.String, "Employee.SSN", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            _P = new PointF((float)_Report.PageWidth - 180, _DY);
            _Report.AddText("columnHeader", EReportCellType.String, "بيمه:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
            _Report.AddValue("columnHeader", EReportCellType.String, "Employee.InsureNo", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            _DY += _RowHeight;
            _P = new PointF((float)_Report.PageWidth - 60, _DY);
            _Report.AddText("columnHeader", EReportCellType.String, "تاريخ تولد:", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 35, _P.Y);
            _Report.AddValue("columnHeader", EReportCellType.String, "Employee.BirthDate", 35, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            _P = new PointF((float)_Report.PageWidth - 120, _DY);
            _Report.AddText("columnHeader", EReportCellType.String, "محل صدور:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
            _Report.AddValue("columnHeader", EReportCellType.String, "Employee.RegisterPlace", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            // Only the third slot of this row is optional. Birth date and issue place are always
            // printed.
            if (_Redemption.PrintEmployeeTitle)
            {
                _P = new PointF((float)_Report.PageWidth - 180, _DY);
                _Report.AddText("columnHeader", EReportCellType.String, "عنوان پست:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
                _Report.AddValue("columnHeader", EReportCellType.String, "EmployeeTitle", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            }
            // Start date and job share one row, and job code and job title fill both remaining
            // slots. If only the job flag is set, the first slot stays empty.
            if (_Redemption.PrintEmployeeStartDate || _Redemption.PrintEmployeeJob)
            {
                _DY += _RowHeight;
                if (_Redemption.PrintEmployeeStartDate)
                {
                    _P = new PointF((float)_Report.PageWidth - 60, _DY);
                    _Report.AddText("columnHeader", EReportCellType.String, "تاريخ شروع بكار:", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 35, _P.Y);
                    _Report.AddValue("columnHeader", EReportCellType.String, "Employee.StartDate", 35, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
                }
                if (_Redemption.PrintEmployeeJob)
                {
                    _P = new PointF((float)_Report.PageWidth - 120, _DY);
                    _Report.AddText("columnHeader", EReportCellType.String, "كد شغل:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
                    _Report.AddValue("columnHeader", EReportCellType.String, "Employee.EmployeeJobCode", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
                    _P = new PointF((float)_Report.PageWidth - 180, _DY);
                    _Report.AddText("columnHeader", EReportCellType.String, "عنوان شغل:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
                    _Report.AddValue("columnHeader", EReportCellType.String, "Employee.EmployeeJobText", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
                }
            }
            // The organisational-unit field depends on the global UsePlace setting, not on the
            // redemption record, so this row can appear even when both redemption flags are off.
            if (_Redemption.PrintEmployeeEndDate || _Redemption.PrintEmployeeSubSb || Instance().UsePlace)
            {
                _DY += _RowHeight;
                if (_Redemption.PrintEmployeeEndDate)
                {
                    _P = new PointF((float)_Report.PageWidth - 60, _DY);
                    _Report.AddText("columnHeader", EReportCellType.String, "تاريخ خاتمه كار:", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 35, _P.Y);
                    _Report.AddValue("columnHeader", EReportCellType.String, "Employee.EndDate", 35, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
                }
                if (_Redemption.PrintEmployeeSubSb)
                {
                    _P = new PointF((float)_Report.PageWidth - 120, _DY);
                    _Report.AddText("columnHeader", EReportCellType.String, "تفصيلي:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
                    _Report.AddValue("columnHeader", EReportCellType.String, "Employee.SubSbName", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
                }
                if (Instance().UsePlace)
                {
                    _P = new PointF((float)_Report.PageWidth - 180, _DY);
                    _Report.AddText("columnHeader", EReportCellType.String, "واحد سازماني:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 40, _P.Y);
                    _Report.AddValue("columnHeader", EReportCellType.String, "EmployeeCycle.PlaceName", 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
                }
            }
            // Both contract fields use the first slot's 25/35 widths and a bold 10-point font in
            // the report's text font. The end date sits in the middle slot at PageWidth-120.
            if (_Redemption.PrintContractStartDate || _Redemption.PrintContractEndDate)
            {
                _DY += _RowHeight;
                if (_Redemption.PrintContractStartDate)
                {
                    _P = new PointF((float)_Report.PageWidth - 60, _DY);
                    ((StiText)_Report.AddText("columnHeader", EReportCellType.String, "شروع قرارداد:", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 35, _P.Y)).Font = new Font(_Report.TextFont.Name, 10, FontStyle.Bold);
                    _Report.AddValue("columnHeader", EReportCellType.String, "Employee.ContractStartDate", 35, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
                }
                if (_Redemption.PrintContractEndDate)
                {
                    // With the 25/35 split at PageWidth-120, the label covers PageWidth-85 to
                    // PageWidth-60 and the value covers PageWidth-120 to PageWidth-85.
                    _P = new PointF((float)_Report.PageWidth - 120, _DY);
                    ((StiText)_Report.AddText("columnHeader", EReportCellType.String, "پايان قرارداد:", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 35, _P.Y)).Font = new Font(_Report.TextFont.Name, 10, FontStyle.Bold);
                    _Report.AddValue("columnHeader", EReportCellType.String, "Employee.ContractEndDate", 35, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
                }
            }
            // Telephone takes the first slot with a 22/38 split. The address uses the other two
            // slots: its label spans PageWidth-80 to PageWidth-60 and its value spans
            // PageWidth-180 to PageWidth-80, 100 units wide.
            if (_Redemption.PrintAddress || _Redemption.PrintTel)
            {
                _DY += _RowHeight;
                if (_Redemption.PrintTel)
                {
                    _P = new PointF((float)_Report.PageWidth - 60, _DY);
                    _Report.AddText("columnHeader", EReportCellType.String, "تلفن:", 22, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 38, _P.Y);
                    _Report.AddValue("columnHeader", EReportCellType.String, "Employee.Tel", 38, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
                }
                if (_Redemption.PrintAddress)
                {
                    _P = new PointF((float)_Report.PageWidth - 180, _DY);
                    _Report.AddText("columnHeader", EReportCellType.String, "آدرس:", 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 100, _P.Y);
                    _Report.AddValue("columnHeader", EReportCellType.String, "Employee.Address", 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
                }
            }
            if (_Redemption.PrintAccountNo)
            {
                _DY += _RowHeight;
                _P = new PointF((float)_Report.PageWidth - 60, _DY);
                _Report.AddText("columnHeader", EReportCellType.String, "شماره حساب:", 22, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X + 38, _P.Y);
                _Report.AddValue("columnHeader", EReportCellType.String, "Employee.AccountNo", 38, ETextAnchor.Left, ContentAlignment.MiddleRight, false, _P.X, _P.Y);
            }
            // The footer text is split on '\n', and each line becomes a full-width cell in the
            // group footer. Lines are stacked DefaultCellHeight apart from 0, which is why _Y is
            // reset after its page-header use.
            if (_Redemption.FooterText != null)
            {
                var _Texts = _Redemption.FooterText.Split('\n');
                _Y = 0;
                foreach (var _Text in _Texts)
                {
                    _Report.AddText("groupfooter1", EReportCellType.String, _Text, _Report.PageWidth, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, _Y);
                    _Y += (int)_Report.DefaultCellHeight;
                }
            }

            // The body holds two label/amount pairs per data row (Text1/Value1 and Text2/Value2),
            // and their headers are hidden below. Each pair's text is therefore its only caption.
            _Report.AddColumn(EReportCellType.String, "", "", 40, false, "Text1");
            _Report.AddColumn(EReportCellType.Decimal, "", "", 50, true, "Value1");
            _Report.AddColumn(EReportCellType.String, "", "", 40, false, "Text2");
            _Report.AddColumn(EReportCellType.Decimal, "", "", 50, true, "Value2");
            foreach (CReportColumn2 _ReportColumn in _Report.Columns)
            {
                _ReportColumn.HeaderVisible = false;
            }
            // Binding the data and calling Prepare come before touching Groups[0]. Those band
            // tweaks stop the employee header from repeating on continuation pages and let a long
            // footer break across pages.
            _Report.DataSource = xData;
            _Report.Prepare();
            _Report.Groups[0].Header.PrintOnAllPages = false;
            ((StiContainer)_Report.Groups[0].Footer).CanBreak = true;
            return _Report;
        }

        /// <summary>
        /// Returns one item per employee with days used, days worked, the prior balance, the
        /// accrued entitlement and the remainder. Throws when the filters match no rows.
        /// </summary>
        public async Task<IList<CRptEmpLeaveItem>> RptEmployeeLeaveDataAsync(string wageDocIds, int startEmployeeNo, int endEmployeeNo, CBaseItem xMrkhsiItem, CBaseItem xBmrkItem, CBaseItem xOldMrkhsiItem, double yearLeaveDays)
        {
            // Only comma-separated parts that parse as long are kept and re-rendered from the
            // parsed number. For example, " 12, x,7" becomes "12,7", and non-numeric parts are
            // silently dropped.
            var _SafeIds = new List<string>();
            foreach (var _Part in (wageDocIds ?? "").Split(','))
            {
                long _Id;
                if (long.TryParse(_Part.Trim(), out _Id))
                {
                    _SafeIds.Add(_Id.ToString());
                }
            }
            var _Condition = " ec.WageCycle.WageDoc.ID in (" + string.Join(",", _SafeIds) + ")";
            // An employee-number range is applied unless both bounds are zero, so passing 0 and 0
            // selects all employees.
            if (!(startEmployeeNo == 0 && endEmployeeNo == 0))
            {
                _Condition = Condition.Merge(_Condition,
                    Condition.MakeNumeric("ec.Employee.EmployeeNo", startEmployeeNo.ToString(), endEmployeeNo.ToString(), true));
            }
            // Results are always limited to the employee group of the current wage cycle, whatever
            // documents were requested.
            _Condition = Condition.Merge(_Condition, "ec.WageCycle.EmployeeGroup.ID = " + CurrentWageCycle.EmployeeGroup.ID.ToString());
            // Each item maps to a numbered value property on the employee cycle. A ValueIndex of
            // 12 turns the select into "sum(ec.Value12)".
            int _MrkhsiIndex = xMrkhsiItem.ValueIndex;
            int _BmrkIndex = xBmrkItem.ValueIndex;
            string _Sql = "select ec.Employee.EmployeeNo, ec.Employee.Person.FName, ec.Employee.Person.LName";
            // The selected columns are, in order, employee number, first name, last name, used
            // leave, worked days and the optional previous balance. The reader below relies on
            // positions 0 to 5 matching this order.
            _Sql += ", sum(ec.Value" + _MrkhsiIndex.ToString().Trim() +
                ("),sum(ec.Value" + _BmrkIndex.ToString().Trim() + ")");
            if (xOldMrkhsiItem != null)
            {
                // The previous balance takes the maximum over the matched cycles, while used leave
                // and worked days are summed.
                _Sql += ",max(ec.Value" + xOldMrkhsiItem.ValueIndex.ToString().Trim() + ")";
            }
            _Sql += " from CEmployeeCycle ec";

            _Sql += " where " + _Condition;
            // Grouping by number and both name parts yields one row per employee across all
            // selected wage documents.
            _Sql += " group by ec.Employee.EmployeeNo, ec.Employee.Person.FName, ec.Employee.Person.LName";
            _Sql += " order by ec.Employee.EmployeeNo";

            // The session is closed as soon as the list is fetched. All later work uses the
            // in-memory rows.
            DBSession _Dbs = new DBSession(false, true);
            var _res = await _Dbs.GetListAsync(_Sql);
            _Dbs.Close();
            if (_res.Count == 0)
            {
                throw new Exception("موردي يافت نشد");
            }
            var _Lst = new List<CRptEmpLeaveItem>();
            foreach (Array _Row in _res)
            {
                CRptEmpLeaveItem _Item = new CRptEmpLeaveItem();
                _Item.EmployeeNo = _Row.GetIntArrayValue(0);
                _Item.EmployeeName = _Row.GetStringArrayValue(1) + " " + _Row.GetStringArrayValue(2);
                _Item.Used = _Row.GetDoubleArrayValue(3);
                // Hour-minute items are stored in minutes, so they are divided by DailyWorkMinutes
                // to express them in days. If that value were 480, 960 minutes would become 2
                // days.
                if (xMrkhsiItem.ItemType == EItemType.HM || xMrkhsiItem.ItemType == EItemType.DHM)
                {
                    _Item.Used = _Item.Used / DailyWorkMinutes;
                }
                _Item.Bmrk = _Row.GetDoubleArrayValue(4);
                // Without an old-balance item, Old is never assigned and keeps the item's default.
                if (xOldMrkhsiItem != null)
                {
                    _Item.Old = _Row.GetDoubleArrayValue(5);
                    if (xOldMrkhsiItem.ItemType == EItemType.HM || xOldMrkhsiItem.ItemType == EItemType.DHM)
                    {
                        _Item.Old = _Item.Old / DailyWorkMinutes;
                    }
                }
                // Entitlement accrues in proportion to days worked. With yearLeaveDays 30 and Bmrk
                // 73, Approved is 30*73/365 = 6. With Old 2 and Used 3, Remain is 2+6-3 = 5.
                _Item.Approved = yearLeaveDays * _Item.Bmrk / 365;
                _Item.Remain = _Item.Old + _Item.Approved - _Item.Used;
                _Lst.Add(_Item);
            }
            return _Lst;
        }
        /// <summary>
        /// Validates inputs, loads the balances and returns an unprepared report bound to them. The
        /// start and end documents feed only the order check and the title, while wageDocIds alone
        /// decides which cycles are queried.
        /// </summary>
        public async Task<CReport2> RptEmployeeLeaveAsync(string wageDocIds, int startEmployeeNo, int endEmployeeNo, CBaseItem xMrkhsiItem, CBaseItem xBmrkItem, CBaseItem xOldMrkhsiItem, double yearLeaveDays, CWageDoc startWageDoc, CWageDoc endWageDoc)
        {
            // Every failing check is collected so that one exception reports all problems at once,
            // one per line.
            IList<string> _SErrors = new List<string>();
            if (yearLeaveDays == 0)
            {
                _SErrors.Add("مرخصی استحقاقی سالانه نامشخص است");
            }

            if (xMrkhsiItem == null)
            {
                _SErrors.Add("آیتم مرخصی استفاده شده نامشخص است");
            }
            if (xBmrkItem == null)
            {
                _SErrors.Add("آیتم روز کارکرد نامشخص است");
            }
            if (startWageDoc == null)
            {
                _SErrors.Add("ماه شروع نامشخص است");
            }
            if (endWageDoc == null)
            {
                _SErrors.Add("ماه پایان نامشخص است");
            }
            // The order check runs only when both documents are present, because a missing one is
            // already reported above.
            if (startWageDoc != null && endWageDoc != null && startWageDoc.YearMonth > endWageDoc.YearMonth)
            {
                _SErrors.Add("ماه شروع از ماه پايان بزرگتر است");
            }
            if (_SErrors.Count() != 0)
            {
                throw new Exception(String.Join(Environment.NewLine, _SErrors));
            }

            // Any exception from the data method, including the no-rows case, propagates to the
            // caller unchanged.
            IList<CRptEmpLeaveItem> _Lst = await RptEmployeeLeaveDataAsync(wageDocIds, startEmployeeNo, endEmployeeNo, xMrkhsiItem, xBmrkItem, xOldMrkhsiItem, yearLeaveDays);

            string _Title = "";
            // Dereferencing startWageDoc and endWageDoc here depends on the earlier null checks
            // having thrown.
            _Title += " از : " + startWageDoc.SmallTitle;
            _Title += " تا : " + endWageDoc.SmallTitle;

            var _Report = new CReport2("WageReports");
            _Report.SetHeaderFont(FontSize.Larger);
            _Report.Alignment = EAlignment.Continuum;
            _Report.ReportTitle = "گزارش محاسبه مانده مرخصي پرسنل";
            // The period text goes on page-header row 1, centred across the full page width.
            _Report.AddText("pageHeader", EReportCellType.String, _Title, 0, 1, _Report.PageWidth, ETextAnchor.LeftRight, ContentAlignment.TopCenter, false);
            // The column keys after EmployeeNo match CRptEmpLeaveItem properties. The four balance
            // columns are decimals, while worked days uses the Number type.
            _Report.AddColumn(EReportCellType.Integer, "", "رديف", 6, false, "LineNumber");
            _Report.AddColumn(EReportCellType.Integer, "", "شماره", 12, false, "EmployeeNo");
            _Report.AddColumn(EReportCellType.String, "", "نام و نام خانوادگي", 30, true, "EmployeeName");
            _Report.AddColumn(EReportCellType.Number, "", "روز كاركرد", 21, false, "Bmrk");
            _Report.AddColumn(EReportCellType.Decimal, "", "مانده قبل", 21, false, "Old", ContentAlignment.TopRight, false, true);
            _Report.AddColumn(EReportCellType.Decimal, "", "استحقاقي", 21, false, "Approved", ContentAlignment.TopRight, false, true);
            _Report.AddColumn(EReportCellType.Decimal, "", "استفاده شده", 21, false, "Used", ContentAlignment.TopRight, false, true);
            _Report.AddColumn(EReportCellType.Decimal, "", "مانده", 21, false, "Remain", ContentAlignment.TopRight, false, true);
            _Report.DataSource = _Lst;
            return _Report;
        }
    }
}
