/*
 * Builds two binary files from byte templates stored as resources in the assembly. Per-employee
 * records are appended after the first template, and one workshop summary record after the second,
 * each field passed with a field name and a width. The record count is then written into bytes 4
 * to 7 of each list. The employee list and its totals come from a prerequisite tuple that callers
 * may supply or leave null to have it computed. The summary takes its year and month from the
 * manager's CurrentWageCycle rather than from the employee items. The second method turns wage
 * difference rows into a report with an old and new value column pair for each wage document.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Stimulsoft.Report;
using System.Drawing;
using System.Collections;

namespace Solvorio.Human
{
    public partial class CHumanMgr
    {
        /// <summary>
        /// Numeric paper size codes run 0 to 9 and then jump to 1000 for UsStdFanfold, so code
        /// mapping these values must not assume a contiguous range.
        /// </summary>
        private enum EPaperKind
        {
            /// <summary>
            /// 420 X 594 mm
            /// </summary>
            A2 = 0,

            /// <summary>
            /// 297 X 420 mm
            /// </summary>
            A3 = 1,

            /// <summary>
            /// 210 X 297 mm
            /// </summary>
            A4 = 2,

            /// <summary>
            /// 148 X 210 mm
            /// </summary>
            A5 = 3,

            /// <summary>
            /// 105 X 148 mm
            /// </summary>
            A6 = 4,

            /// <summary>
            /// 250 X 353 mm
            /// </summary>
            B4 = 5,

            /// <summary>
            /// 176 X 250 mm
            /// </summary>
            B5 = 6,

            /// <summary>
            /// 8.5-in X 14-in
            /// </summary>
            Legal = 7,

            /// <summary>
            /// 8.5-in X 11-in
            /// </summary>
            Letter = 8,

            /// <summary>
            /// 210 X 330 mm
            /// </summary>
            Folio = 9,

            /// <summary>
            /// 14 7/8-in X 11-in
            /// </summary>
            UsStdFanfold = 1000,
        }
        #region Tax Files

        /// <summary>
        /// Returns the employee-record stream first and the single-summary stream second. Both
        /// MemoryStreams are left with Position at their end after Write, so a caller must rewind
        /// them before reading.
        /// </summary>
        public async Task<Tuple<System.IO.MemoryStream, System.IO.MemoryStream>> RptTaxFileAsync(
            CWorkShop xWorkshop,
            string placeCondition,
            WageParam xInsuranceType,
            bool orderByEmployeeName,
            bool xWithDiff,
            int xListNumber,
            Tuple<IList<CEmployeeCycle>, double, double, double> prerequisiteTuple,
            bool xIgnoreStartDateInFile)
        {
            // A caller-supplied tuple is used as is, so the workshop, place, insurance type,
            // ordering and diff filters only take effect when it is null.
            prerequisiteTuple = prerequisiteTuple ?? await GetRptInsurancePrerequisiteAsync(xWorkshop, placeCondition, xInsuranceType, orderByEmployeeName, xWithDiff);
            var cycleItemList = prerequisiteTuple.Item1;
            var totalInsureAmount = prerequisiteTuple.Item2;
            var totalInsureWageAmount = prerequisiteTuple.Item3;
            var totalTaxAmount = prerequisiteTuple.Item4;

            // Throws before any resource is read, so an empty period produces no partial file.
            if (cycleItemList.Count == 0)
                throw new Exception("موردی یافت نشد");

            var DataResource = (byte[])new System.Resources.ResourceManager("Solvorio.Human.Properties.Resources", this.GetType().Assembly).GetObject("DSKWOR00");

            // The template bytes are copied into a growable list so fields can be appended and the
            // count bytes at positions 4 to 7 patched once all records are known.
            var result1 = new List<byte>();
            foreach (var item in DataResource) result1.Add(item);
            result1.Add(32);
            // Running totals for the summary record, kept as doubles while each employee field is
            // written truncated to int.
            double rook_mah = 0, dok_rooz = 0, dok_mah = 0, mab_ast = 0, mol_nm = 0, mash_ast = 0,
                   kol_pay = 0, kol = 0;

            // Counts the written records; it serves both as the separator guard below and as the
            // record count patched into the header and the summary's num field.
            var line = 0;
            foreach (var item in cycleItemList)
            {
                // The first record already got its byte 32 (ASCII space) after the template, so
                // only later records add one here. Three employees give three such bytes in all.
                if (line > 0) result1.Add(32);
                line += 1;

                addLatinStringValue(result1, "id", xWorkshop.WorkShopNo, 10);
                // Only the last two digits of the year are written, for example 1402 % 100 gives
                // 2.
                addNumberValue(result1, "yy", item.WageCycle.DocYear % 100, 2);
                addNumberValue(result1, "mm", (int)item.WageCycle.DocMonth, 2);
                addStringValue(result1, "listno", xListNumber.ToString().Trim(), 12);
                addLatinStringValue(result1, "id1", item.Employee.InsureNo, 8);
                addStringValue(result1, "fname", item.Employee.FName, 60);
                addStringValue(result1, "lname", item.Employee.LName, 60);
                addStringValue(result1, "dname", item.Employee.DadName, 60);
                // Foreign employees with a non-empty SSN use it for idno. An SSN made only of
                // zeros yields an empty idno, and dashes and underscores are stripped otherwise.
                if (item.Employee.Foreign && !CalrenorOther.Empty(item.Employee.SSN))
                    addLatinStringValue(result1, "idno", CalrenorOther.Empty(item.Employee.SSN.Replace("0", "")) ? "" : item.Employee.SSN.Replace("-", "").Replace("_", "").Trim(), 15, true);
                else
                    addLatinStringValue(result1, "idno", CalrenorOther.Empty(item.Employee.IdNo) ? "" : item.Employee.IdNo.Replace("-", "").Replace("_", "").Replace(" ", ""), 15, true);

                addStringValue(result1, "idplc", item.Employee.RegisterPlace, 30);
                addLatinStringValue(result1, "idate", "", 8);
                addLatinStringValue(result1, "bdate", item.Employee.BirthDate.substr(2, 8), 8);
                addStringValue(result1, "sex", item.Employee.Sex == EGender.Male ? "مرد" : "زن", 3);
                addStringValue(result1, "nat", item.Employee.Foreign ? "غير ايراني" : "", 10);
                addStringValue(result1, "ocp", item.InsureJob == null ? "" : item.InsureJob.Dsc, 50);
                // With the flag set the start date field is written from an empty string, so it
                // carries no date.
                if (xIgnoreStartDateInFile)
                    addLatinStringValue(result1, "sdate", "".substr(2, 8), 8);
                else
                    addLatinStringValue(result1, "sdate", item.Employee.StartDate.substr(2, 8), 8);
                // An end date is written only when it falls on or before the wage document's end
                // date by string comparison. A later end date, or none, leaves the field blank.
                var endDate = CalrenorOther.Empty(item.Employee.EndDate) ? "" : item.Employee.EndDate.CompareTo(item.WageCycle.WageDoc.EndDate) <= 0 ? item.Employee.EndDate : "";
                addLatinStringValue(result1, "edate", endDate.substr(2, 8), 8);
                // Each value is truncated to int for the record but added to the totals as a
                // double, so a fractional value makes a total differ from the sum of the written
                // fields.
                addNumberValue(result1, "dd", (int)item.GetValue("BmRK"), 2);
                rook_mah += item.GetValue("BmRK");
                addNumberValue(result1, "rooz", (int)item.GetValue("BmDR"), 12);
                dok_rooz += item.GetValue("BmDR");
                addNumberValue(result1, "mah", (int)item.GetValue("BmDM"), 12);
                dok_mah += item.GetValue("BmDM");
                double miss_difValue = 0;
                // Only in diff mode does the month difference of "BmJmdm" get added to the maz
                // field. Otherwise it stays 0.
                if (xWithDiff)
                {
                    miss_difValue = item.GetDifMonthValue("BmJmdm");
                }
                addNumberValue(result1, "maz", (int)item.GetValue("BmMMB") + (int)miss_difValue, 12);
                // The same int-truncated difference is added to the maz total, keeping it in step
                // with the written field.
                mol_nm += item.GetValue("BmMMB") + (int)miss_difValue;
                addNumberValue(result1, "mash", (int)item.GetValue("BmJMDM", xWithDiff), 12);
                mab_ast += item.GetValue("BmJMDM", xWithDiff);
                addNumberValue(result1, "totl", (int)item.GetValue("BmJMKM", xWithDiff), 12);
                mash_ast += item.GetValue("BmJMKM", xWithDiff);
                addNumberValue(result1, "bime", (int)item.GetValue("BmSBS", xWithDiff), 12);
                addNumberValue(result1, "prate", 0L, 2);
                addLatinStringValue(result1, "job", item.InsureJobCode, 6);
                if (string.IsNullOrEmpty(item.Employee.SSN))
                    addLatinStringValue(result1, "natcod", "", 10);
                else
                    addLatinStringValue(result1, "natcod", CalrenorOther.Empty(item.Employee.SSN.Replace("0", "")) ? "" : item.Employee.SSN.Replace("-", "").Replace("_", ""), 10);
                addNumberValue(result1, "inc", (int)item.GetValue("Bmps"), 12);
                // The record carries Bmps alone, but the total adds Bmps times BmRK. For example,
                // Bmps 1000 and BmRK 30 write 1000 and add 30000 to kol_pay.
                kol_pay += item.GetValue("Bmps") * item.GetValue("BmRK");
                // Bmht is written as text through ToString, while its total is summed numerically.
                addLatinStringValue(result1, "spouse", item.GetValue("Bmht").ToString().Trim(), 10, true);
                kol += item.GetValue("Bmht");
            }
            // Writes the record count little-endian across bytes 4 to 7; the template must hold at
            // least 8 bytes. For example, 300 (0x12C) becomes 0x2C, 0x01, 0, 0.
            result1[4] = (byte)(line & byte.MaxValue);
            result1[5] = (byte)(line >> 8 & byte.MaxValue);
            result1[6] = (byte)(line >> 16 & byte.MaxValue);
            result1[7] = (byte)(line >> 24 & byte.MaxValue);

            var _header1 = new MemoryStream();
            var bytes1 = result1.ToArray();
            _header1.Write(bytes1, 0, bytes1.Length);

            // The summary file starts from a second template and is filled in the same
            // append-then-patch way as the employee file.
            DataResource = (byte[])new System.Resources.ResourceManager("Solvorio.Human.Properties.Resources", this.GetType().Assembly).GetObject("DSKKAR00");

            var result2 = new List<byte>();
            foreach (var item in DataResource) result2.Add(item);
            result2.Add(32);
            addLatinStringValue(result2, "id", xWorkshop.WorkShopNo, 10);
            addStringValue(result2, "name", xWorkshop.WorkShopName, 30);
            addStringValue(result2, "farm", xWorkshop.EmployerName, 30);
            addStringValue(result2, "adrs", xWorkshop.WorkShopAddress, 40);
            addNumberValue(result2, "kind", 1L, 1);
            // Year and month come from CurrentWageCycle, not from the items, so the summary
            // follows the manager's current cycle.
            addNumberValue(result2, "yy", CurrentWageCycle.DocYear % 100, 2);
            addNumberValue(result2, "mm", (int)CurrentWageCycle.DocMonth, 2);
            addStringValue(result2, "listno", xListNumber.ToString().Trim(), 12);
            addStringValue(result2, "disc", "1", 30);
            addNumberValue(result2, "num", line, 5);
            addNumberValue(result2, "tdd", (long)rook_mah, 6);
            addNumberValue(result2, "trooz", (long)dok_rooz, 12);
            addNumberValue(result2, "tmah", (long)dok_mah, 12);
            addNumberValue(result2, "tmaz", (long)mol_nm, 12);
            addNumberValue(result2, "tmash", (long)mab_ast, 12);
            addNumberValue(result2, "ttotl", (long)mash_ast, 12);
            // These three totals are taken from the prerequisite tuple rather than accumulated in
            // the loop above.
            addNumberValue(result2, "tbime", (long)totalInsureAmount, 12);
            addNumberValue(result2, "tkoso", (long)totalInsureWageAmount, 12);
            addNumberValue(result2, "bic", (long)totalTaxAmount, 12);
            addNumberValue(result2, "rate", 30L, 5);
            addNumberValue(result2, "prate", 0L, 2);
            addNumberValue(result2, "bimh", 0L, 12);
            addLatinStringValue(result2, "mon_pym", xWorkshop.PeymanNo, 3);
            addNumberValue(result2, "inc", (long)kol_pay, 12);
            addNumberValue(result2, "spouse", (long)kol, 12);
            // The summary file always holds exactly one record, so its count bytes are fixed to 1.
            result2[4] = (byte)1;
            result2[5] = (byte)0;
            result2[6] = (byte)0;
            result2[7] = (byte)0;

            var _header2 = new MemoryStream();
            var bytes2 = result2.ToArray();
            _header2.Write(bytes2, 0, bytes2.Length);

            return new Tuple<System.IO.MemoryStream, System.IO.MemoryStream>(_header1, _header2);
        }

        #endregion Tax Files

        #region Diff result

        /// <summary>
        /// Returns null rather than an empty report when either the wage documents or the
        /// difference rows are missing or empty.
        /// </summary>
        public async Task<CReport2> RptWageDiffItemAsync(CBaseItem xBaseItem, int xStartNo, int xEndNo, int xFromYM, int xToYM)
        {
            Tuple<IList<CWageDoc>, IList<CRptWageDiffItem>> resultItem = await RptWageDiffItemDataAsync(xBaseItem, xStartNo, xEndNo, xFromYM, xToYM);
            var docs = resultItem?.Item1;
            var items = resultItem?.Item2;
            if (docs == null || !docs.Any() || items == null || !items.Any())
                return null;

            var report = new CReport2("WageReports");
            report.ReportTitle = "گزارش تفاوت {0} در {1} {2}".Translate(xBaseItem.Title, CurrentWageDocTitle, "شماره پرسنلي".Translate().FromToStr(xStartNo, xEndNo));
            report.Alignment = EAlignment.CENTER;
            int size = 22;
            // Past nine documents the fonts shrink and each value column narrows from 22 to 20.
            // Ten documents give twenty value columns of width 20.
            if (docs.Count > 9)
            {
                report.SetHeaderFont(FontSize.Smaller2);
                report.SetBodyFont(FontSize.Smaller3);
                size = 20;
            }
            report.AddColumn(EReportCellType.String, "", "رديف", 10, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.NONE);
            report.AddColumn(EReportCellType.String, "", "شماره", 12, false, "EmployeeNo", ContentAlignment.TopRight, false, false, EAggType.NONE);
            report.AddColumn(EReportCellType.StringTable, "", "نام و نام خانوادگي", 30, false, "EmployeeName", ContentAlignment.TopRight, false, false, EAggType.NONE);
            for (int i = 0; i < docs.Count; i++)
            {
                var wageDoc = docs[i];
                // The column expression is evaluated per row by the report engine and calls
                // OldValue or NewValue with index i. Each row's values must therefore be indexed
                // in the same order as docs.
                report.AddColumn(EReportCellType.Numeric3, "", wageDoc.SmallTitle, size, false, $"((Solvorio.Human.CRptWageDiffItem)GetData(\"DataBoundItem\")).OldValue({i.ToString()})", ContentAlignment.TopRight, false, xBaseItem.HasSum, 1, EAggType.NONE);
                report.AddColumn(EReportCellType.Numeric3, "", "محاسبه مجدد", size, false, $"((Solvorio.Human.CRptWageDiffItem)GetData(\"DataBoundItem\")).NewValue({i.ToString()})", ContentAlignment.TopRight, false, xBaseItem.HasSum, 2, EAggType.NONE);
            }
            // Orientation is chosen only after every column is added, so the full width sum is
            // considered.
            report.SetPageOrientationByColumnsSize();
            report.DataSource = items;
            return report;
        }

        #endregion Diff result
    }
}
