/*
 * Builds a quarterly value-added tax return for one Year and Season. Fill must run first: it
 * stores the period, runs read-only queries over the CTTMS tables, and builds SaleList,
 * PurchaseList and PaidRemainList, which feed every computed total. FillSaleDetailList and
 * FillPurchaseDetailList each take one of those master rows and expand it into per-good lines,
 * reusing the row's DetailCnd and IsExportImport together with the period condition.
 * TaxDecleration runs no queries; it lays the stored rows, the totals and the owner details from
 * CKernelMgr onto an A4 CReport2 page, row by row, in a right-to-left form layout.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Solvorio.Treasury;
using Solvorio.Resource;
using Solvorio.Purchase;
using Solvorio.Sale;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using System.Drawing.Printing;
using Stimulsoft.Report.Components;
using Solvorio.TaxBook.Properties;

namespace Solvorio.TaxBook
{
    /// <summary>
    /// Holds the period, the master rows and the detail rows of one return. Every list property
    /// starts null, and every derived amount and the report read those lists. Calling any of them
    /// before Fill therefore throws: Enumerable.Sum raises ArgumentNullException on a null source,
    /// and indexing a null list raises NullReferenceException.
    /// </summary>
    public class TaxReview
    {
        /// <summary>
        /// Year and Season define the period. Fill overwrites both before it builds any query, so
        /// values set here beforehand are replaced. Season is cast to int and used as a one-based
        /// quarter number in StartDate and in the printed period number.
        /// </summary>
        public int Year { get; set; }
        public ETTMSSeason Season { get; set; }

        public string StartDate
        {
            // Adds (Season - 1) * 3 months to the first day of Year. Season 1 therefore starts at
            // Year/01/01, and Season 3 adds 6 months, starting on the first day of the seventh
            // month. A Season whose int value is 0 or below gives a zero or negative offset, and
            // that offset is passed to CalrenorDateTime.AddMonth unchanged.
            get { return CalrenorDateTime.AddMonth(string.Format("{0}/01/01", this.Year), ((int)this.Season - 1) * 3); }
        }
        /// <summary>
        /// Last day of the quarter: three months after StartDate, minus one day. For Season 1 this
        /// is the day before Year/04/01, so month length is left to CalrenorDateTime rather than
        /// hard-coded here.
        /// </summary>
        public string EndDate
        {
            get { return CalrenorDateTime.AddDay(CalrenorDateTime.AddMonth(this.StartDate, 3), -1); }
        }
        /// <summary>
        /// Date-range condition on the document date, from StartDate to EndDate, recomputed on
        /// every read from the current Year and Season. Callers merge further conditions into it.
        /// They then pass the merged text through string.Format with the alias "ttms", which fills
        /// the {0} placeholders, including the one in this field path.
        /// </summary>
        public string SaleMasterCnd
        {
            get { return Condition.Make("{0}.GenericDoc.DocDate", this.StartDate, this.EndDate); }
        }
        /// <summary>
        /// Built from the same date field and the same bounds as SaleMasterCnd, so the text is
        /// identical. The two differ only in which tables the callers apply them to.
        /// </summary>
        public string PurchaseMasterCnd
        {
            get { return Condition.Make("{0}.GenericDoc.DocDate", this.StartDate, this.EndDate); }
        }



        /// <summary>
        /// Master rows built by Fill: SaleList gets RowNo 1 to 3, PurchaseList RowNo 1 to 4, and
        /// PaidRemainList RowNo 1 and 2. TaxDecleration looks rows up by RowNo with First, while
        /// PaidTaxAmount reads PaidRemainList by position. Reordering or removing rows therefore
        /// breaks one or the other.
        /// </summary>
        public IList<TaxReviewMaster> SaleList { get; set; }
        /// <summary>
        /// Per-good lines for one master row. They are replaced wholesale on each
        /// FillSaleDetailList or FillPurchaseDetailList call, and Fill leaves them untouched, so
        /// after a new Fill they still describe the previous master until the detail method is
        /// called again.
        /// </summary>
        public IList<TaxReviewDetail> SaleDetailList { get; set; }
        public IList<TaxReviewMaster> PurchaseList { get; set; }
        public IList<TaxReviewDetail> PurchaseDetailList { get; set; }
        public IList<TaxReviewMaster> PaidRemainList { get; set; }



        /// <summary>
        /// Sale totals sum every SaleList row. Fill sets TaxAmount and TollAmount only on sale row
        /// 1 and creates rows 2 and 3 without setting them, so the sums include those two rows as
        /// they were created.
        /// </summary>
        public double SaleTaxAmount { get { return SaleList.Sum(o => o.TaxAmount); } }
        public double SaleTollAmount { get { return SaleList.Sum(o => o.TollAmount); } }
        /// <summary>
        /// Purchase totals sum every PurchaseList row. Fill sets tax and toll on purchase rows 1
        /// and 3 only, while rows 2 and 4 receive just Amount.
        /// </summary>
        public double PurchaseTaxAmount { get { return PurchaseList.Sum(o => o.TaxAmount); } }
        public double PurchaseTollAmount { get { return PurchaseList.Sum(o => o.TollAmount); } }
        /// <summary>
        /// TaxAmount adds the sale and purchase tax totals together, and TollAmount adds the two
        /// toll totals in the same way. Example: sale tax 900 and purchase tax 300 give TaxAmount
        /// 1200.
        /// </summary>
        public double TaxAmount { get { return SaleTaxAmount + PurchaseTaxAmount; } }
        public double TollAmount { get { return SaleTollAmount + PurchaseTollAmount; } }
        /// <summary>
        /// Reads the second entry of PaidRemainList by index, which is the RowNo 2 row. Fill
        /// creates that row with only RowNo and Description set. The getter throws if the list is
        /// null or holds fewer than two entries.
        /// </summary>
        public double PaidTaxAmount { get { return PaidRemainList[1].TaxAmount; } }
        public double PaidTollAmount { get { return PaidRemainList[1].TollAmount; } }
        /// <summary>
        /// The amount left after the paid row: TaxAmount minus PaidTaxAmount, and the toll
        /// counterpart likewise. With TaxAmount 1200 and PaidTaxAmount 0 this is 1200. The report
        /// prints this value in section B row 2 and again in table 3 row 3.
        /// </summary>
        public double PaidRemainTaxAmount { get { return TaxAmount - PaidTaxAmount; } }
        public double PaidRemainTollAmount { get { return TollAmount - PaidTollAmount; } }
        /// <summary>
        /// Neither Fill nor the report sets the overpaid amounts, so a caller sets them between
        /// Fill and TaxDecleration. They are printed in section B row 3 and subtracted to form the
        /// Remain values.
        /// </summary>
        public double OverpaidTaxAmount { get; set; }
        public double OverpaidTollAmount { get; set; }
        /// <summary>
        /// Final balance: PaidRemainTaxAmount minus OverpaidTaxAmount, and the toll counterpart
        /// likewise. Example: a remainder of 1200 and an overpaid amount of 100 give 1100. When the
        /// overpaid amount exceeds the remainder, the result is negative, and it is printed as such
        /// in section B row 4.
        /// </summary>
        public double RemainTaxAmount { get { return PaidRemainTaxAmount - OverpaidTaxAmount; } }
        public double RemainTollAmount { get { return PaidRemainTollAmount - OverpaidTollAmount; } }



        /// <summary>
        /// Expands one sales master row into per-good lines. It runs grouped queries for sold rows
        /// and for returned rows, converts both result sets to TaxReviewDetail, and joins them so
        /// each good's returns are subtracted from its sales. It needs Year and Season already set,
        /// normally by Fill, because the period comes from SaleMasterCnd. It expects master to be a
        /// SaleList row, so that DetailCnd and IsExportImport select the right tables and flags.
        /// The result replaces SaleDetailList.
        /// </summary>
        public void FillSaleDetailList(TaxReviewMaster master)
        {
            // The master's DetailCnd adds the taxable or exempt filter on top of the period. Its
            // {0} placeholders are filled with "ttms" together with the date condition when each
            // query text is formatted below.
            var aCriteria = Condition.Merge(SaleMasterCnd, master.DetailCnd);
            // Groups rows by good title and code. The select list sums the net amount (Amount
            // minus AmountOfDiscount), Tax and Toll for each group, and the ORDER BY sorts each
            // query's result by title.
            var aGroupBy = "Group By ttms.TTMSGoodTitle, ttms.TTMSGoodCode";
            var aOrderBy = "Order By ttms.TTMSGoodTitle";
            // A read-only session is opened for this call and closed once every query has
            // returned.
            var db = new DBSession(readOnly: true);
            // {0} is substituted twice: once as the FROM table and once inside quotes as the
            // TTMSClass column. Every result row therefore carries the name of the table it came
            // from. That keeps rows of the same good from different tables apart, both in the
            // Union and in the join key below.
            var aCommandText = "Select ttms.TTMSGoodTitle As GoodName, ttms.TTMSGoodCode As GoodCode, Sum(ttms.Amount-ttms.AmountOfDiscount) As Amount, Sum(ttms.Tax) As TaxAmount, Sum(ttms.Toll) As TollAmount, '{0}' As TTMSClass From {0} ttms";
            IList<ViewModel> aSaleTTMSs = null, aSaleReturnTTMSs = null;
            // Domestic masters read three tables: CTTMSSale, CTTMSContractIn, and the CTTMSRent
            // rows with RentSideType 2. Export masters read CTTMSExport only.
            if (!master.IsExportImport)
            {
                // Non-returned rows are those whose IsReturned is null or 0, and rent rows
                // additionally need PaymentSubject 1. Enumerable.Union yields the first list and
                // then the unseen items of the others. It drops any item that the default equality
                // comparer of ViewModel treats as equal to one already yielded.
                aSaleTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSSale") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", aCriteria), "ttms") + " " + aGroupBy + " " + aOrderBy)
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSContractIn") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", aCriteria), "ttms") + " " + aGroupBy + " " + aOrderBy))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSRent") + " Where " + string.Format(Condition.Merge("IsNull({0}.Rental.RentSideType, 0)=2 and IsNull({0}.PaymentSubject, 0)=1 and IsNull({0}.IsReturned, 0)=0", aCriteria), "ttms") + " " + aGroupBy + " " + aOrderBy))
                    .ToList();
                // Returned rows use IsReturned 1. On the rent table the returned side filters on
                // PaymentSubject 3 rather than 1.
                aSaleReturnTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSSale") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", aCriteria), "ttms") + " " + aGroupBy + " " + aOrderBy)
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSContractIn") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", aCriteria), "ttms") + " " + aGroupBy + " " + aOrderBy))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSRent") + " Where " + string.Format(Condition.Merge("IsNull({0}.Rental.RentSideType, 0)=2 and IsNull({0}.PaymentSubject, 0)=3 and IsNull({0}.IsReturned, 0)=1", aCriteria), "ttms") + " " + aGroupBy + " " + aOrderBy))
                    .ToList();
            }
            else
            {
                // Export masters read CTTMSExport alone, with the same split into returned and
                // non-returned rows as the domestic branch.
                aSaleTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSExport") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", aCriteria), "ttms") + " " + aGroupBy + " " + aOrderBy);
                aSaleReturnTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSExport") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", aCriteria), "ttms") + " " + aGroupBy + " " + aOrderBy);
            }
            // Every result is already held in an IList by this point, and the unions end in
            // ToList. The conversions below therefore never touch the session.
            db.Close();
            // Each grouped row becomes a TaxReviewDetail by column name. The names must match the
            // aliases in aCommandText, so renaming an alias there without changing the lookup here
            // breaks the conversion.
            var aSaleTTMSList = aSaleTTMSs.Select(m => new TaxReviewDetail()
            {
                GoodCode = Convert.ToString(m["GoodCode"]),
                GoodName = Convert.ToString(m["GoodName"]),
                Amount = Convert.ToDouble(m["Amount"]),
                TaxAmount = Convert.ToDouble(m["TaxAmount"]),
                TollAmount = Convert.ToDouble(m["TollAmount"]),
                TTMSClass = Convert.ToString(m["TTMSClass"])
            }).ToList();
            var aSaleReturnTTMSList = aSaleReturnTTMSs.Select(m => new TaxReviewDetail()
            {
                GoodCode = Convert.ToString(m["GoodCode"]),
                GoodName = Convert.ToString(m["GoodName"]),
                Amount = Convert.ToDouble(m["Amount"]),
                TaxAmount = Convert.ToDouble(m["TaxAmount"]),
                TollAmount = Convert.ToDouble(m["TollAmount"]),
                TTMSClass = Convert.ToString(m["TTMSClass"])
            }).ToList();
            // Full outer join on good code, name and source table. A good with both sales and
            // returns is netted; a good with only sales keeps its values; a good with only returns
            // comes out negative. Example: sales of 1000 with tax 90 and returns of 200 with tax
            // 18 give a line of 800 with tax 72, and returns of 200 alone give -200.
            this.SaleDetailList = aSaleTTMSList.FullOuterJoin(
                aSaleReturnTTMSList
                , s => new { s.GoodCode, s.GoodName, s.TTMSClass }
                , r => new { r.GoodCode, r.GoodName, r.TTMSClass }
                , (s, r, k) => new TaxReviewDetail()
                {
                    GoodCode = k.GoodCode,
                    TTMSClass = k.TTMSClass,
                    GoodName = k.GoodName,
                    Amount = (s != null ? s.Amount : 0) - (r != null ? r.Amount : 0),
                    TaxAmount = (s != null ? s.TaxAmount : 0) - (r != null ? r.TaxAmount : 0),
                    TollAmount = (s != null ? s.TollAmount : 0) - (r != null ? r.TollAmount : 0)
                }
                , null, null
                ).ToList();
        }

        /// <summary>
        /// Purchase counterpart of FillSaleDetailList, with the same steps. It reads CTTMSPurchase,
        /// CTTMSContractOut and the rent rows with RentSideType 1, or CTTMSImport for import
        /// masters. The result is stored in PurchaseDetailList, and master should be a PurchaseList
        /// row.
        /// </summary>
        public void FillPurchaseDetailList(TaxReviewMaster master)
        {
            var aCriteria = Condition.Merge(PurchaseMasterCnd, master.DetailCnd);
            // The trailing spaces in aGroupBy and aOrderBy are required here. The queries below
            // append aOrderBy directly after aGroupBy with no separator, so dropping either space
            // would run the two clauses together into invalid SQL text.
            var aGroupBy = "Group By ttms.TTMSGoodTitle, ttms.TTMSGoodCode ";
            var aOrderBy = "Order By ttms.TTMSGoodTitle ";
            var db = new DBSession(readOnly: true);
            var aCommandText = "Select ttms.TTMSGoodTitle As GoodName, ttms.TTMSGoodCode As GoodCode, Sum(ttms.Amount-ttms.AmountOfDiscount) As Amount, Sum(ttms.Tax) As TaxAmount, Sum(ttms.Toll) As TollAmount, '{0}' As TTMSClass From {0} ttms";
            IList<ViewModel> aPurchaseTTMSs = null, aPurchaseReturnTTMSs = null;
            // Purchase rows 3 and 4 are marked IsExportImport and take the else branch, which
            // reads CTTMSImport. Rows 1 and 2 take this branch.
            if (!master.IsExportImport)
            {
                // Rent purchase rows use RentSideType 1, with PaymentSubject 1 on the non-returned
                // side and 3 on the returned side. This mirrors the sales side, which uses
                // RentSideType 2.
                aPurchaseTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSPurchase") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", aCriteria), "ttms") + " " + aGroupBy + aOrderBy)
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSContractOut") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", aCriteria), "ttms") + " " + aGroupBy + aOrderBy))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSRent") + " Where " + string.Format(Condition.Merge("IsNull({0}.Rental.RentSideType, 0)=1 and IsNull({0}.PaymentSubject, 0)=1 and IsNull({0}.IsReturned, 0)=0", aCriteria), "ttms") + " " + aGroupBy + aOrderBy))
                    .ToList();
                aPurchaseReturnTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSPurchase") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", aCriteria), "ttms") + " " + aGroupBy + aOrderBy)
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSContractOut") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", aCriteria), "ttms") + " " + aGroupBy + aOrderBy))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSRent") + " Where " + string.Format(Condition.Merge("IsNull({0}.Rental.RentSideType, 0)=1 and IsNull({0}.PaymentSubject, 0)=3 and IsNull({0}.IsReturned, 0)=1", aCriteria), "ttms") + " " + aGroupBy + aOrderBy))
                    .ToList();
            }
            else
            {
                aPurchaseTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSImport") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", aCriteria), "ttms") + " " + aGroupBy + aOrderBy);
                aPurchaseReturnTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSImport") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", aCriteria), "ttms") + " " + aGroupBy + aOrderBy);
            }
            // Closed once every query has returned its list, before any conversion.
            db.Close();
            var aPurchaseTTMSList = aPurchaseTTMSs.Select(m => new TaxReviewDetail()
            {
                GoodCode = Convert.ToString(m["GoodCode"]),
                GoodName = Convert.ToString(m["GoodName"]),
                Amount = Convert.ToDouble(m["Amount"]),
                TaxAmount = Convert.ToDouble(m["TaxAmount"]),
                TollAmount = Convert.ToDouble(m["TollAmount"]),
                TTMSClass = Convert.ToString(m["TTMSClass"])
            }).ToList();
            var aPurchaseReturnTTMSList = aPurchaseReturnTTMSs.Select(m => new TaxReviewDetail()
            {
                GoodCode = Convert.ToString(m["GoodCode"]),
                GoodName = Convert.ToString(m["GoodName"]),
                Amount = Convert.ToDouble(m["Amount"]),
                TaxAmount = Convert.ToDouble(m["TaxAmount"]),
                TollAmount = Convert.ToDouble(m["TollAmount"]),
                TTMSClass = Convert.ToString(m["TTMSClass"])
            }).ToList();
            // Same netting as the sales join: purchases minus returns per good and source table,
            // with a missing side counted as 0. Example: purchases of 500 with no returns stay
            // 500.
            this.PurchaseDetailList = aPurchaseTTMSList.FullOuterJoin(
                aPurchaseReturnTTMSList
                , s => new { s.GoodCode, s.GoodName, s.TTMSClass }
                , r => new { r.GoodCode, r.GoodName, r.TTMSClass }
                , (s, r, k) => new TaxReviewDetail()
                {
                    GoodCode = k.GoodCode,
                    TTMSClass = k.TTMSClass,
                    GoodName = k.GoodName,
                    Amount = (s != null ? s.Amount : 0) - (r != null ? r.Amount : 0),
                    TaxAmount = (s != null ? s.TaxAmount : 0) - (r != null ? r.TaxAmount : 0),
                    TollAmount = (s != null ? s.TollAmount : 0) - (r != null ? r.TollAmount : 0)
                }
                , null, null
            ).ToList();
        }

        /// <summary>
        /// Loads every master row for the given period in three steps that share one read-only
        /// session: sales and exports, then purchases and imports, then the paid rows that depend
        /// on both lists. Unlike the detail methods, these queries fetch individual rows without
        /// grouping. The split into taxable and exempt rows is made in memory on the returned
        /// flags. Fill must run before any total, either detail method, or TaxDecleration.
        /// </summary>
        public void Fill(int year, ETTMSSeason season)
        {
            // Year and Season are stored first because SaleMasterCnd and PurchaseMasterCnd compute
            // the period from them on every read, and every query below uses those conditions.
            this.Year = year;
            this.Season = season;

            string aCommandText;
            var db = new DBSession(readOnly: true);
            //1
            {
                // Each row returns its IncludeTaxToll flag as Taxable, plus its net amount, tax
                // and toll. The same text serves all four sales tables through the {0} table name.
                aCommandText = "Select ttms.IncludeTaxToll As Taxable, ttms.Amount-ttms.AmountOfDiscount As SaleAmount, ttms.Tax As TaxAmount, ttms.Toll As TollAmount From {0} ttms ";
                // Non-returned sale rows come from sales, inward contracts and rent rows with
                // RentSideType 2 and PaymentSubject 1. The returned set below uses IsReturned 1
                // and, for rent, PaymentSubject 3.
                var aSaleTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSSale") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", this.SaleMasterCnd), "ttms"))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSContractIn") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", this.SaleMasterCnd), "ttms")))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSRent") + " Where " + string.Format(Condition.Merge("IsNull({0}.Rental.RentSideType, 0)=2 and IsNull({0}.PaymentSubject, 0)=1 and IsNull({0}.IsReturned, 0)=0", this.SaleMasterCnd), "ttms"))).ToList();
                var aSaleReturnTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSSale") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", this.SaleMasterCnd), "ttms"))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSContractIn") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", this.SaleMasterCnd), "ttms")))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSRent") + " Where " + string.Format(Condition.Merge("IsNull({0}.Rental.RentSideType, 0)=2 and IsNull({0}.PaymentSubject, 0)=3 and IsNull({0}.IsReturned, 0)=1", this.SaleMasterCnd), "ttms"))).ToList();
                // Export rows are kept apart. They feed sale row 3 without any split on the
                // Taxable flag.
                var aSaleExportTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSExport") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", this.SaleMasterCnd), "ttms"));
                var aSaleExportReturnTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSExport") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", this.SaleMasterCnd), "ttms"));
                // A row counts as taxable when its flag is above 0 and as exempt when its flag
                // equals 0. A row with a negative flag therefore falls into neither group and is
                // left out of rows 1 and 2. The Where calls are deferred, but they run over lists
                // that are already loaded.
                var aTaxableSaleTTMSs = aSaleTTMSs.Where(m => Convert.ToInt32(m["Taxable"]) > 0);
                var aTaxableSaleReturnTTMSs = aSaleReturnTTMSs.Where(m => Convert.ToInt32(m["Taxable"]) > 0);
                var aNonTaxableSaleTTMSs = aSaleTTMSs.Where(m => Convert.ToInt32(m["Taxable"]) == 0);
                var aNonTaxableSaleReturnTTMSs = aSaleReturnTTMSs.Where(m => Convert.ToInt32(m["Taxable"]) == 0);
                // Sale row 1 (taxable) nets sales minus returns for amount, tax and toll. Row 2
                // (exempt) and row 3 (exports) net the amount only. Example: taxable sales of 5000
                // with tax 450 and taxable returns of 1000 with tax 90 give row 1 an amount of
                // 4000 and tax of 360.
                this.SaleList = new List<TaxReviewMaster>() {
                    // فروش کالاها و خدمات مشمول
                    new TaxReviewMaster() {
                        // DetailCnd restates the in-memory split in SQL form for
                        // FillSaleDetailList, testing IsNull(IncludeTaxToll, 0) with <>0 for row 1
                        // and =0 for row 2. Row 3 has an empty DetailCnd and IsExportImport set to
                        // true, so its detail query reads CTTMSExport.
                        RowNo = 1,
                        Description = ResourceMgr.Instance().GetString("فروش کالاها و خدمات مشمول"),
                        Amount = aTaxableSaleTTMSs.Sum(m => Convert.ToDouble(m["SaleAmount"])) - aTaxableSaleReturnTTMSs.Sum(m => Convert.ToDouble(m["SaleAmount"])),
                        TaxAmount = aTaxableSaleTTMSs.Sum(m => Convert.ToDouble(m["TaxAmount"])) - aTaxableSaleReturnTTMSs.Sum(m => Convert.ToDouble(m["TaxAmount"])),
                        TollAmount = aTaxableSaleTTMSs.Sum(m => Convert.ToDouble(m["TollAmount"])) - aTaxableSaleReturnTTMSs.Sum(m => Convert.ToDouble(m["TollAmount"])),
                        DetailCnd = "IsNull({0}.IncludeTaxToll, 0)<>0",
                        IsExportImport = false
                    },
                    // فروش کالاها و خدمات معاف
                    new TaxReviewMaster() {
                        RowNo = 2,
                        Description = ResourceMgr.Instance().GetString("فروش کالاها و خدمات معاف"),
                        Amount = aNonTaxableSaleTTMSs.Sum(m => Convert.ToDouble(m["SaleAmount"])) - aNonTaxableSaleReturnTTMSs.Sum(m => Convert.ToDouble(m["SaleAmount"])),
                        DetailCnd = "IsNull({0}.IncludeTaxToll, 0)=0",
                        IsExportImport = false
                    },
                    // صادرات کالاها و خدمات (مشمول و معاف
                    new TaxReviewMaster() {
                        RowNo = 3,
                        Description = ResourceMgr.Instance().GetString("صادرات کالاها و خدمات مشمول و معاف"),
                        Amount = aSaleExportTTMSs.Sum(m => Convert.ToDouble(m["SaleAmount"])) - aSaleExportReturnTTMSs.Sum(m => Convert.ToDouble(m["SaleAmount"])),
                        DetailCnd = "",
                        IsExportImport = true
                    }
                };
            }
            //2
            {
                // Purchase rows also return PayTaxToll as HasTax, the second flag that the
                // domestic purchase split depends on.
                aCommandText = "Select ttms.IncludeTaxToll As Taxable, ttms.PayTaxToll As HasTax, ttms.Amount-ttms.AmountOfDiscount As PurchaseAmount, ttms.Tax As TaxAmount, ttms.Toll As TollAmount From {0} ttms";
                // Purchases, outward contracts and rent rows with RentSideType 1 and
                // PaymentSubject 1 form the domestic purchase set. The returned set follows with
                // IsReturned 1 and PaymentSubject 3.
                var aPurchaseTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSPurchase") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", this.PurchaseMasterCnd), "ttms"))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSContractOut") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", this.PurchaseMasterCnd), "ttms")))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSRent") + " Where " + string.Format(Condition.Merge("IsNull({0}.Rental.RentSideType, 0)=1 and IsNull({0}.PaymentSubject, 0)=1 and IsNull({0}.IsReturned, 0)=0", this.PurchaseMasterCnd), "ttms"))).ToList();
                var aPurchaseReturnTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSPurchase") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", this.PurchaseMasterCnd), "ttms"))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSContractOut") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", this.PurchaseMasterCnd), "ttms")))
                    .Union(db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSRent") + " Where " + string.Format(Condition.Merge("IsNull({0}.Rental.RentSideType, 0)=1 and IsNull({0}.PaymentSubject, 0)=3 and IsNull({0}.IsReturned, 0)=1", this.PurchaseMasterCnd), "ttms"))).ToList();
                // Import rows from CTTMSImport are kept separate, for purchase rows 3 and 4.
                var aPurchaseImportTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSImport") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=0", this.PurchaseMasterCnd), "ttms"));
                var aPurchaseImportReturnTTMSs = db.GetList<ViewModel>(string.Format(aCommandText, "CTTMSImport") + " Where " + string.Format(Condition.Merge("IsNull({0}.IsReturned, 0)=1", this.PurchaseMasterCnd), "ttms"));
                // The session is closed here, after the last query of step 2. Step 3 works only on
                // lists in memory, so no code after this line may query db.
                db.Close();
                // Domestic purchase row 1 needs both flags above 0, and row 2 takes rows where
                // either flag is 0. A row with no zero flag but at least one negative flag falls
                // into neither group. Import rows are split on Taxable alone, and HasTax is
                // ignored for them.
                var aTaxablePurchaseTTMSs = aPurchaseTTMSs.Where(m => Convert.ToInt32(m["Taxable"]) > 0 && Convert.ToInt32(m["HasTax"]) > 0);
                var aTaxablePurchaseReturnTTMSs = aPurchaseReturnTTMSs.Where(m => Convert.ToInt32(m["Taxable"]) > 0 && Convert.ToInt32(m["HasTax"]) > 0);
                var aNonTaxableOrUnpaymentPurchaseTTMSs = aPurchaseTTMSs.Where(m => Convert.ToInt32(m["HasTax"]) == 0 || Convert.ToInt32(m["Taxable"]) == 0);
                var aNonTaxableOrUnpaymentPurchaseReturnTTMSs = aPurchaseReturnTTMSs.Where(m => Convert.ToInt32(m["HasTax"]) == 0 || Convert.ToInt32(m["Taxable"]) == 0);
                var aTaxableImportPurchaseTTMSs = aPurchaseImportTTMSs.Where(m => Convert.ToInt32(m["Taxable"]) > 0);
                var aTaxableImportPurchaseReturnTTMSs = aPurchaseImportReturnTTMSs.Where(m => Convert.ToInt32(m["Taxable"]) > 0);
                var aNonTaxableOrUnpaymentImportPurchaseTTMSs = aPurchaseImportTTMSs.Where(m => Convert.ToInt32(m["Taxable"]) == 0);
                var aNonTaxableOrUnpaymentImportPurchaseReturnTTMSs = aPurchaseImportReturnTTMSs.Where(m => Convert.ToInt32(m["Taxable"]) == 0);
                // Purchase rows 1 and 3 carry tax and toll; rows 2 and 4 carry amounts only. Rows
                // 3 and 4 are marked IsExportImport, so the detail method reads CTTMSImport for
                // them. Example: taxable imports of 2000 with tax 180 and import returns of 500
                // with tax 45 give row 3 an amount of 1500 and tax of 135.
                this.PurchaseList = new List<TaxReviewMaster>() {
                    // خريد كالاها و خدمات مشمول با پرداخت ماليات و عوارض
                    new TaxReviewMaster() {
                        // Row 1's DetailCnd requires both IncludeTaxToll and PayTaxToll to be
                        // non-zero, and row 2's takes either one being zero. Both conditions are
                        // wrapped in parentheses, which keeps the And or the Or grouped when the
                        // text is merged with the period condition.
                        RowNo = 1,
                        Description = ResourceMgr.Instance().GetString("خريد کالاها و خدمات مشمول با پرداخت ماليات و عوارض"),
                        Amount = aTaxablePurchaseTTMSs.Sum(m => Convert.ToDouble(m["PurchaseAmount"])) - aTaxablePurchaseReturnTTMSs.Sum(m => Convert.ToDouble(m["PurchaseAmount"])),
                        TaxAmount = aTaxablePurchaseTTMSs.Sum(m => Convert.ToDouble(m["TaxAmount"])) - aTaxablePurchaseReturnTTMSs.Sum(m => Convert.ToDouble(m["TaxAmount"])),
                        TollAmount = aTaxablePurchaseTTMSs.Sum(m => Convert.ToDouble(m["TollAmount"])) - aTaxablePurchaseReturnTTMSs.Sum(m => Convert.ToDouble(m["TollAmount"])),
                        DetailCnd = "(IsNull({0}.IncludeTaxToll, 0)<>0 And IsNull({0}.PayTaxToll, 0)<>0)",
                        IsExportImport = false
                    },
                    // خريد كالاها و خدمات مشمول و معاف بدون پرداخت ماليات و عوارض
                    new TaxReviewMaster() {
                        RowNo = 2,
                        Description = ResourceMgr.Instance().GetString("خريد کالاها و خدمات مشمول و معاف بدون پرداخت ماليات و عوارض"),
                        Amount = aNonTaxableOrUnpaymentPurchaseTTMSs.Sum(m => Convert.ToDouble(m["PurchaseAmount"])) - aNonTaxableOrUnpaymentPurchaseReturnTTMSs.Sum(m => Convert.ToDouble(m["PurchaseAmount"])),
                        DetailCnd = "(IsNull({0}.PayTaxToll, 0)=0 Or IsNull({0}.IncludeTaxToll, 0)=0)",
                        IsExportImport = false
                    },
                    // واردات کالاها و خدمات مشمول
                    new TaxReviewMaster() {
                        RowNo = 3,
                        Description = ResourceMgr.Instance().GetString("واردات کالاها و خدمات مشمول"),
                        Amount = aTaxableImportPurchaseTTMSs.Sum(m => Convert.ToDouble(m["PurchaseAmount"])) - aTaxableImportPurchaseReturnTTMSs.Sum(m => Convert.ToDouble(m["PurchaseAmount"])),
                        TaxAmount = aTaxableImportPurchaseTTMSs.Sum(m => Convert.ToDouble(m["TaxAmount"])) - aTaxableImportPurchaseReturnTTMSs.Sum(m => Convert.ToDouble(m["TaxAmount"])),
                        TollAmount = aTaxableImportPurchaseTTMSs.Sum(m => Convert.ToDouble(m["TollAmount"])) - aTaxableImportPurchaseReturnTTMSs.Sum(m => Convert.ToDouble(m["TollAmount"])),
                        DetailCnd = "IsNull({0}.IncludeTaxToll, 0)<>0",
                        IsExportImport = true
                    },
                    // واردات کالاها و خدمات معاف
                    new TaxReviewMaster() {
                        RowNo = 4,
                        Description = ResourceMgr.Instance().GetString("واردات کالاها و خدمات معاف"),
                        Amount = aNonTaxableOrUnpaymentImportPurchaseTTMSs.Sum(m => Convert.ToDouble(m["PurchaseAmount"])) - aNonTaxableOrUnpaymentImportPurchaseReturnTTMSs.Sum(m => Convert.ToDouble(m["PurchaseAmount"])),
                        DetailCnd = "IsNull({0}.IncludeTaxToll, 0)=0",
                        IsExportImport = true
                    },
                };
            }
            //3
            {
                // Step 3 needs SaleList and PurchaseList from the earlier steps. Row 1 holds sale
                // tax minus purchase tax, each summed over every row of its list, and the same for
                // toll. Row 2 gets only a description. Example: sale tax 900 and purchase tax 300
                // give row 1 tax of 600.
                this.PaidRemainList = new List<TaxReviewMaster>() {
                    // جمع کل مالياتها و عوارض پرداختي
                    new TaxReviewMaster() {
                        RowNo = 1,
                        Description = ResourceMgr.Instance().GetString("جمع کل مالياتها و عوارض پرداختي"),
                        TaxAmount = this.SaleList.Sum(o=>o.TaxAmount) - this.PurchaseList.Sum(o=>o.TaxAmount),
                        TollAmount = this.SaleList.Sum(o=>o.TollAmount) - this.PurchaseList.Sum(o=>o.TollAmount)
                    },
                    // کسر ماليات ها و عوارض پرداختي که قابل کسر از ماليات هاي فروش يا استرداد نمي باشد
                    new TaxReviewMaster() {
                        RowNo = 2,
                        Description = ResourceMgr.Instance().GetString("کسر ماليات ها و عوارض پرداختي که قابل کسر از ماليات هاي فروش يا استرداد نمي باشد"),
                    },
                };
            }

        }

        /// <summary>
        /// Builds the printable declaration from the state left by Fill and from any overpaid
        /// amounts set afterwards; it runs no queries. Every cell goes into the "columnHeader" band
        /// on a grid whose row index r starts at 1 and only moves forward. x positions and widths
        /// are fractions of the page width, with row codes at the right edge and the toll column at
        /// the left, giving a right-to-left form. Amounts are printed with double.ToString(), so
        /// they use the current culture and have no grouping separators.
        /// </summary>
        public CReport2 TaxDecleration()
        {
            var report = new CReport2();
            report.ResetGroupPageNumber = true;
            // Turns off the report's own page number, title and owner blocks. The method draws its
            // heading and owner details as cells further down.
            report.HasPageNumber = report.HasReportTitle = report.HasOwnerName = report.HasOwnerComments = report.HasOwnerAddressTel = false;

            report.ReportTitle = "اظهارنامه ماليات بر ارزش افزوده";
            report.ReportName = "RptTaxDeclaration";

            report.PaperKind = PaperKind.A4;
            report.Orientation = StiPageOrientation.Portrait;

            // Every derived font takes its family from TextFont and offsets its size of 10: titles
            // are 13, the larger title is 16, small text is 8 and the smaller text is 6.
            report.TextFont = new Font("CalrenorNazanin", 10, FontStyle.Bold);
            // Dim gray brush set on the blank tax and toll cells of the exempt, export and untaxed
            // purchase rows, where the form has no figures.
            var aTextStyle = new StiSolidBrush(Color.FromKnownColor(KnownColor.DimGray));
            var aTitleFont = new Font(report.TextFont.FontFamily, report.TextFont.Size + 3, FontStyle.Bold);
            var aTitleFont2 = new Font(report.TextFont.FontFamily, report.TextFont.Size + 3 + 3, FontStyle.Bold);
            var aSmallFont = new Font(report.TextFont.FontFamily, report.TextFont.Size - 2);
            var aSmall2Font = new Font(report.TextFont.FontFamily, report.TextFont.Size - 2 - 2);
            // r is the grid row counter shared by every AddText call, and each r++ moves to the
            // next row. Cells placed at r + 1 or r + 2 rely on later increments to move past them.
            var aWidth = report.PageWidth;
            var r = 1;
            CTextCell2 aCell;


            // Two pictures from Resource1 occupy the first rows, one at x 0 and one at PageWidth -
            // 16.
            report.AddPicture(Resource1.اداره_ارزش_افزوده, "columnHeader", 0, 0);
            report.AddPicture(Resource1.سازمان_امور_مالیاتی, "columnHeader", report.PageWidth - 16, 0);
            // The five heading lines share a centered cell 100 units wide that starts 50 units
            // left of the page middle. With a page width of 190, that cell spans 45 to 145. Each
            // call advances r through the post-increment in its argument.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "جمهوري اسلامي ايران", report.PageWidth / 2 - 50, r++, 100, ETextAnchor.Top, ContentAlignment.TopCenter, false).TextFont = aSmallFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "وزارت امور اقتصادي و دارايي", report.PageWidth / 2 - 50, r++, 100, ETextAnchor.Top, ContentAlignment.TopCenter, false).TextFont = aSmallFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "سازمان امور مالياتي كشور", report.PageWidth / 2 - 50, r++, 100, ETextAnchor.Top, ContentAlignment.TopCenter, false).TextFont = aSmallFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "اظهارنامه ماليات بر ارزش افزوده", report.PageWidth / 2 - 50, r++, 100, ETextAnchor.Top, ContentAlignment.TopCenter, false).TextFont = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "(موضوع ماده 21 قانون ماليات بر ارزش افزوده)", report.PageWidth / 2 - 50, r++, 100, ETextAnchor.Top, ContentAlignment.TopCenter, false).TextFont = aSmallFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "نمونه1: نسخه عمومي (ويژه كليه بنگاه هاي فاقد عرضه سوخت و دخانيات)", 0, r++, aWidth, ETextAnchor.Top, ContentAlignment.TopCenter, false).TextFont = aTitleFont;
            // The office block takes two rows: an empty full-width cell of double height, labels
            // on rows r and r + 1 with Arial check marks, and a dotted field spanning both rows.
            // The three increments that follow move past the two rows and leave one blank row.
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.TopCenter, true);
            aCell.Font = aTitleFont;
            aCell.Height = 2 * report.DefaultCellHeight;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "اداره كل ", aWidth * 65 / 100, r, aWidth * 10 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.TextFont = aTitleFont;
            aCell.Height = 2 * report.DefaultCellHeight;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "✓", aWidth * 62 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Font = new Font("Arial", report.TextFont.Size + 2, FontStyle.Bold);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "ماليات بر ارزش افزوده", aWidth * 45 / 100, r, aWidth * 15 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "✓", aWidth * 62 / 100, r + 1, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Font = new Font("Arial", report.TextFont.Size + 2, FontStyle.Bold);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "امور مالياتي استان", aWidth * 45 / 100, r + 1, aWidth * 15 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "...................................................", aWidth * 20 / 100, r, aWidth * 25 / 100, ETextAnchor.Top, ContentAlignment.MiddleRight, false).Height = 2 * report.DefaultCellHeight;
            r++;
            r++;
            r++;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.TopCenter, true).Height = 2 * report.DefaultCellHeight;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 1, aWidth, ETextAnchor.Top, ContentAlignment.TopCenter, true);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "0", 0, r, aWidth * 4 / 100, ETextAnchor.Right, ContentAlignment.MiddleCenter, true).Font = aTitleFont;
            // The period number prints the Season's int value after a fixed "0" cell. The length
            // cell prints the constant 3, which matches the three-month span from StartDate to
            // EndDate. The year cell prints Year.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, ((int)this.Season).ToString(), aWidth * 4 / 100, r, aWidth * 4 / 100, ETextAnchor.Right, ContentAlignment.MiddleCenter, true).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شماره دوره مالياتي:(بهار-1، تابستان-2، پاييز-3، زمستان-4)", aWidth * 8 / 100, r, aWidth * 42 / 100, ETextAnchor.Right, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "3", aWidth * 50 / 100, r, aWidth * 4 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, true).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "طول دوره مالياتي (ماه):", aWidth * 54 / 100, r, aWidth * 16 / 100, ETextAnchor.Right, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.CodeColumn, this.Year.ToString(), aWidth * 70 / 100, r, aWidth * 14 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, true).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "سال عملكرد: ", aWidth * 84 / 100, r, aWidth * 16 / 100, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
            r++;
            // The dates print as the strings from StartDate and EndDate. StartDate sits at 40 to
            // 75 percent of the width and EndDate at 0 to 35 percent, so the start date is read
            // first from the right.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, this.EndDate, 0, r, aWidth * 35 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, true).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "تا", aWidth * 35 / 100, r, aWidth * 5 / 100, ETextAnchor.Right, ContentAlignment.MiddleCenter, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, this.StartDate, aWidth * 40 / 100, r, aWidth * 35 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, true).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "مدت دوره مالياتي:                       از", aWidth * 75 / 100, r, aWidth * 25 / 100, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
            r++;
            r++;
            r++;
            // Section A holds the owner's identity, taken from CKernelMgr. OwnerTaxSignStatus is
            // replaced by an empty string when null; the other owner values are passed as they
            // are.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "الف. مشخصات و محل فعاليت مؤدي", aWidth * 70 / 100, r++, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 3 * report.DefaultCellHeight;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 1, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 2, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شماره اقتصادي:", aWidth * 80 / 100, r, aWidth * 20 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            report.AddText("columnHeader", EReportCellType.CodeColumn, CKernelMgr.OwnerEconomicalCode, aWidth * 40 / 100, r, aWidth * 40 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Border.Side = StiBorderSides.Right;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شماره فرعي  ماليات بر  ارزش افزوده", aWidth * 26 / 100, r, aWidth * 14 / 100, ETextAnchor.Top, ContentAlignment.TopCenter, false);
            aCell.Font = aSmallFont;
            aCell.Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.CodeColumn, CKernelMgr.OwnerTaxSignStatus ?? "", aWidth * 20 / 100, r, aWidth * 6 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, true);
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شماره شعبه/نمايندگي:", aWidth * 6 / 100, r, aWidth * 14 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.WordWrap = true;
            aCell.Font = aSmallFont;
            aCell.Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, "", aWidth * 3 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, true);
            report.AddText("columnHeader", EReportCellType.NumberColumn, "", 0, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, true);
            r++;
            // The two owner-type check marks are chosen from CKernelMgr.OwnerType. The
            // organisation name and the national number print only when OwnerType is 2, while the
            // registration number prints for every type.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, CKernelMgr.OwnerType == 1 ? "✓" : "☐", aWidth * 95 / 100, r, aWidth * 5 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Font = new Font("Arial", report.TextFont.Size + 2, FontStyle.Bold);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شخص حقوقي", aWidth * 80 / 100, r, aWidth * 15 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "نام بنگاه/موسسه: " + (CKernelMgr.OwnerType == 2 ? CKernelMgr.OwnerName : ""), aWidth * 40 / 100, r, aWidth * 40 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شماره ثبت:", aWidth * 30 / 100, r, aWidth * 10 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aSmallFont;
            report.AddText("columnHeader", EReportCellType.CodeColumn, CKernelMgr.OwnerRegisterNo, 0, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Border.Side = StiBorderSides.Right;
            r++;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, CKernelMgr.OwnerType == 2 ? "☐" : "☑", aWidth * 95 / 100, r, aWidth * 5 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Font = new Font("Arial", report.TextFont.Size + 2, FontStyle.Bold);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شخص حقيقي", aWidth * 80 / 100, r, aWidth * 15 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "نام: ", aWidth * 67 / 100, r, aWidth * 13 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "نام خانوادگي: ", aWidth * 40 / 100, r, aWidth * 27 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شماره ملي:", aWidth * 30 / 100, r, aWidth * 10 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aSmallFont;
            report.AddText("columnHeader", EReportCellType.CodeColumn, CKernelMgr.OwnerType == 2 ? CKernelMgr.OwnerSSN : "", 0, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Border.Side = StiBorderSides.Right;
            r++;
            r++;
            // The address block has three rows under one triple-height empty cell. The telephone
            // and fax cells put OwnerTelCode in front of the number.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 3 * report.DefaultCellHeight;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 2, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 1, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "استان: " + CKernelMgr.OwnerState, aWidth * 66 / 100, r, aWidth * 34 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شهرستان: " + CKernelMgr.OwnerCity, aWidth * 33 / 100, r, aWidth * 33 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شهر: " + CKernelMgr.OwnerCity, 0, r, aWidth * 33 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            r++;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "كدپستي: " + CKernelMgr.OwnerPostalCode, aWidth * 66 / 100, r, aWidth * 34 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "تلفن: " + CKernelMgr.OwnerTelCode + CKernelMgr.OwnerTel, aWidth * 33 / 100, r, aWidth * 33 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "نمابر: " + CKernelMgr.OwnerTelCode + CKernelMgr.OwnerFax, 0, r, aWidth * 33 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            r++;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "نشاني: " + CKernelMgr.OwnerAddress, 0, r, aWidth, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            r++;
            r++;
            r++;
            // Section B prints four rows from the derived properties. Row 1 is sale tax and toll,
            // row 2 is the paid remainder, row 3 is the overpaid carry-over, and row 4 is the
            // Remain values, which equal row 2 minus row 3. Five empty full-width cells of growing
            // height are laid at the same r before the header.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "ب. محاسبه مانده ماليات و عوارض", aWidth * 70 / 100, r++, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 1 * report.DefaultCellHeight;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 2 * report.DefaultCellHeight;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 3 * report.DefaultCellHeight + 2;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 4 * report.DefaultCellHeight + 2;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 5 * report.DefaultCellHeight + 2;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "رديف", aWidth * 95 / 100, r, aWidth * 5 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شرح", aWidth * 44 / 100, r, aWidth * 51 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "ماليات (ريال)", aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "عوارض (ريال)", 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "1", aWidth * 95 / 100, r, aWidth * 5 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "جمع ماليات و عوارض متعلقه كالا و ارائه خدمات(نقل از جدول1)", aWidth * 44 / 100, r, aWidth * 51 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            // SaleTaxAmount sums every sale row. Fill gives tax only to row 1, so this figure
            // matches table 1 row 1.
            report.AddText("columnHeader", EReportCellType.NumberColumn, this.SaleTaxAmount.ToString(), aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, this.SaleTollAmount.ToString(), 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "2", aWidth * 95 / 100, r, aWidth * 5 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "(كسر مي شود) جمع ماليات و عوارض پرداختي قابل  محاسبه به عنوان اعتبار مالياتي (نقل از جدول3)", aWidth * 44 / 100, r, aWidth * 51 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Height = report.DefaultCellHeight + 2;
            aCell.Border.Side = StiBorderSides.Right;
            // PaidRemainTaxAmount is TaxAmount minus PaidTaxAmount, the same figure that table 3
            // row 3 prints again.
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, this.PaidRemainTaxAmount.ToString(), aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, this.PaidRemainTollAmount.ToString(), 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "3", aWidth * 95 / 100, r, aWidth * 5 / 100, ETextAnchor.Left, ContentAlignment.BottomCenter, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "(كسر مي شود) اضافه پرداخت ماليات و عوارض انتقالي از دوره قبل", aWidth * 44 / 100, r, aWidth * 51 / 100, ETextAnchor.Left, ContentAlignment.BottomRight, false).Border.Side = StiBorderSides.Right;
            // The overpaid values are printed as the caller left them, since nothing in this class
            // computes them.
            report.AddText("columnHeader", EReportCellType.NumberColumn, this.OverpaidTaxAmount.ToString(), aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.BottomRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, this.OverpaidTollAmount.ToString(), 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.BottomRight, false).Border.Side = StiBorderSides.Right;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "4", aWidth * 95 / 100, r, aWidth * 5 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "مانده بدهي / بستانكاري ماليات و عوارض (بستانكاري به صورت عدد منفي)", aWidth * 44 / 100, r, aWidth * 51 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            // Example: row 2 showing 1200 and row 3 showing 100 prints 1100 here. An overpaid
            // amount larger than row 2 prints a negative value.
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, this.RemainTaxAmount.ToString(), aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, this.RemainTollAmount.ToString(), 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            r++;
            // The note cell advances r through its own post-increment. Three more increments then
            // leave blank rows before section C.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "توجه : مانده بدهي ماليات و عوارض بر ارزش افزوده، هر يك با توجه به نرخهاي مقرر بايد به حساب بانكي جداگانه اي كه توسط اداره كل مسول ماليات بر ارزش افزوده مودي اعلام گرديده واريز شود.", 0, r++, aWidth, ETextAnchor.Left, ContentAlignment.BottomRight, false).Font = aSmallFont;
            r++;
            r++;
            r++;
            // Section C is static: two choices with empty check boxes and signature cells. Nothing
            // in it depends on the computed amounts.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "ج. تصميم در مورد اضافه پرداختي ماليات و عوارض", 0, r++, aWidth, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "توجه: درصورت وجود مانده بستانكار (منفي) در رديف 4 بخش (ب) در اين دوره، يكي از دو روش زير را اننخاب نموده و مقابل آن را امضا فرماييد. در غير اينصورت يعني مانده بدهكار (مثبت)، اين قسمت را تكميل نفرماييد.", 0, r++, aWidth, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Font = aSmallFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 3 * report.DefaultCellHeight + 2;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 1, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true);
            report.AddText("columnHeader", EReportCellType.CodeColumn, "شرح نوع درخواست", aWidth * 20 / 100, r, aWidth * 80 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Font = aTitleFont;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "امضاء", 0, r, aWidth * 20 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            r++;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "☐", aWidth * 95 / 100, r, aWidth * 5 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Font = new Font("Arial", report.TextFont.Size + 2, FontStyle.Bold);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "روش 1", aWidth * 85 / 100, r, aWidth * 10 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "درخواست انتقال اضافه پرداختي به دوره بعدي عملكرد مؤدي", aWidth * 20 / 100, r, aWidth * 65 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth * 20 / 100, ETextAnchor.Left, ContentAlignment.MiddleLeft, false).Border.Side = StiBorderSides.Right;
            r++;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "☐", aWidth * 95 / 100, r, aWidth * 5 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Height = report.DefaultCellHeight + 2;
            aCell.Font = new Font("Arial", report.TextFont.Size + 2, FontStyle.Bold);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "روش 2", aWidth * 85 / 100, r, aWidth * 10 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "درخواست استرداد اضافه پرداختي به مؤدي", aWidth * 20 / 100, r, aWidth * 65 / 100, ETextAnchor.Left, ContentAlignment.TopRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            // The second line of method 2 shares row r with the cell above. It is bottom-aligned
            // beneath that cell's top-aligned text, so the entry reads as two lines.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "\nمشروط به تكميل و ارائه درخواست و فرم ها و مدارك مربوطه (مطابق راهنماي استرداد) ظرف 15 روز از تاريخ تسليم اظهارنامه خواهد بود.", aWidth * 20 / 100, r, aWidth * 65 / 100, ETextAnchor.Left, ContentAlignment.BottomRight, false).Font = aSmallFont;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth * 20 / 100, ETextAnchor.Left, ContentAlignment.MiddleLeft, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            r++;
            r++;
            // Signature blocks: the taxpayer block uses rows r and r + 1 and then advances r by 2.
            // The tax office block follows with the same pattern.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 2 * report.DefaultCellHeight;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "توسط مؤدي تكميل شود  ", aWidth * 85 / 100, r, aWidth * 15 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Font = aTitleFont;
            aCell.Height = 2 * report.DefaultCellHeight;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "صحت مندرجات اظهارنامه تنظيمي مورد تاييد بوده و اين بنگاه اقتصادي فاقد هرگونه عرضه سوخت و دخانيات در دوره مالياتي مندرج در اظهارنامه مي باشد.\n (امضاء و مهر مجاز مؤدي درج گردد)", 0, r, aWidth * 85 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aSmallFont;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شماره:                           تاريخ:                             نام و نام خانوادگي:                                                   مهر و امضاء:                                                  ", 0, r + 1, aWidth * 85 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aSmallFont;
            r += 2;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 2 * report.DefaultCellHeight + 2;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "توسط اداره امور مالياتي تكميل شود", aWidth * 85 / 100, r, aWidth * 15 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Height = 2 * report.DefaultCellHeight;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "اين اظهارنامه در تاريخ............ از طريق....................    دريافت و تحت شماره .....................در دفتر امور مالياتي........................................ ثبت شد.", aWidth * 25 / 100, r, aWidth * 60 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aSmallFont;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "مسئول مربوطه \nنام و نام خانوادگي:                                   پست سازماني:                             مهر  و امضاء:           ", aWidth * 25 / 100, r + 1, aWidth * 60 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aSmallFont;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شماره و تاريخ ثبت اينترنتي:", 0, r, aWidth * 25 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.All;
            aCell.Font = new Font(aSmallFont, FontStyle.Bold);
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شماره و تاريخ مرسوله پستي:", 0, r + 1, aWidth * 25 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = new Font(aSmallFont, FontStyle.Bold);
            aCell.Height = report.DefaultCellHeight + 2;
            r += 2;
            r++;
            r++;
            r++;
            // Table 1 fetches sale rows 1 to 3 by RowNo with First, which throws
            // InvalidOperationException if Fill has not produced that row. Its total row adds the
            // amounts of every sale row, but takes tax and toll from row 1 alone, the only sale
            // row that Fill gives them.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "جدول 1: اطلاعات مربوط به فروش و صادرات كالاها و خدمات", 0, r++, aWidth, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 5 * report.DefaultCellHeight + 2;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 3, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 2, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = report.DefaultCellHeight + 2;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "كد", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "        شرح", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleLeft, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "بها كالاها و خدمات فروخته شده/صادرشده (ريال)", aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "ماليات متعلقه (ريال)", aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "عوارض متعلقه (ريال)", 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            aCell.Height = report.DefaultCellHeight + 2;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "1", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "فروش كالاها و خدمات مشمول", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, SaleList.First(c => c.RowNo == 1).Amount.ToString(), aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, SaleList.First(c => c.RowNo == 1).TaxAmount.ToString(), aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Height = report.DefaultCellHeight + 2;
            aCell.Border.Side = StiBorderSides.Right;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, SaleList.First(c => c.RowNo == 1).TollAmount.ToString(), 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Height = report.DefaultCellHeight + 2;
            aCell.Border.Side = StiBorderSides.Right;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "2", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "فروش كالاها و خدمات معاف", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, SaleList.First(c => c.RowNo == 2).Amount.ToString(), aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            // Exempt and export rows leave the tax and toll cells empty and give them the dim gray
            // brush.
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, "", aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Brush = aTextStyle;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, "", 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Brush = aTextStyle;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "3", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "صادرات كالاها و خدمات (مشمول و معاف)", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, SaleList.First(c => c.RowNo == 3).Amount.ToString(), aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, "", aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Brush = aTextStyle;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, "", 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Brush = aTextStyle;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "4", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "جمع فروش و صادرات و ماليات و عوارض اين دوره", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            // Example: row amounts of 4000, 1500 and 700 print a total of 6200 here, beside row
            // 1's tax and toll.
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, SaleList.Sum(c => c.Amount).ToString(), aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, SaleList.First(c => c.RowNo == 1).TaxAmount.ToString(), aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, SaleList.First(c => c.RowNo == 1).TollAmount.ToString(), 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            r++;
            r++;
            r++;
            // Table 2 mirrors table 1 for PurchaseList rows 1 to 4, followed by a total row 5.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "جدول 2: اطلاعات مربوط به خريد و واردات كالاها و خدمات", 0, r++, aWidth, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 6 * report.DefaultCellHeight + 2 + 2;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 4, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 2, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = report.DefaultCellHeight + 2;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = report.DefaultCellHeight + 2;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "كد", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "        شرح", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleLeft, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "بها كالاها و خدمات خريداري شده/وارد شده (ريال)", aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Border.Side = StiBorderSides.Right;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "ماليات متعلقه (ريال)", aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "عوارض متعلقه (ريال)", 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "1", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "خريد كالاها و خدمات مشمول با پرداخت ماليات و عوارض", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.First(c => c.RowNo == 1).Amount.ToString(), aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.First(c => c.RowNo == 1).TaxAmount.ToString(), aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.First(c => c.RowNo == 1).TollAmount.ToString(), 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "2", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "خريد كالاها و خدمات معاف و كالاها و خدمات مشمول بدون پرداخت ماليات و عوارض", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.First(c => c.RowNo == 2).Amount.ToString(), aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, "", aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Brush = aTextStyle;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, "", 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Brush = aTextStyle;
            aCell.Height = report.DefaultCellHeight + 2;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "3", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "واردات كالاها و خدمات مشمول", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.First(c => c.RowNo == 3).Amount.ToString(), aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.First(c => c.RowNo == 3).TaxAmount.ToString(), aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.First(c => c.RowNo == 3).TollAmount.ToString(), 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "4", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "واردات كالاها و خدمات معاف", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.First(c => c.RowNo == 4).Amount.ToString(), aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, "", aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Brush = aTextStyle;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, "", 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Brush = aTextStyle;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "5", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "جمع خريد و واردات و ماليات و عوارض اين دوره", aWidth * 67 / 100, r, aWidth * 30 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.Sum(c => c.Amount).ToString(), aWidth * 44 / 100, r, aWidth * 23 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            // The tax and toll totals add purchase rows 1 and 3, the only purchase rows that Fill
            // gives those values. The amount total adds all four rows. Example: row 1 tax of 300
            // and row 3 tax of 135 print 435.
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.Where(c => c.RowNo == 1 || c.RowNo == 3).Sum(c => c.TaxAmount).ToString(), aWidth * 22 / 100, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PurchaseList.Where(c => c.RowNo == 1 || c.RowNo == 3).Sum(c => c.TollAmount).ToString(), 0, r, aWidth * 22 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            r++;
            r++;
            r++;
            // Table 3 takes rows 1 and 2 from PaidRemainList by RowNo. Row 3 prints
            // PaidRemainTaxAmount and PaidRemainTollAmount.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "جدول 3: محاسبه مانده عوارض و ماليات پرداختي قابل كسر يا استرداد", 0, r++, aWidth, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Font = aTitleFont;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = 4 * report.DefaultCellHeight + 6;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 2, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true).Height = report.DefaultCellHeight + 1;
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "", 0, r + 1, aWidth, ETextAnchor.Top, ContentAlignment.BottomCenter, true);
            report.AddText("columnHeader", EReportCellType.CodeColumn, "كد", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "شرح", aWidth * 42 / 100, r, aWidth * 55 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "ماليات پرداخت شده (ريال)", aWidth * 21 / 100, r, aWidth * 21 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "عوارض پرداخت شده (ريال)", 0, r, aWidth * 21 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Font = aTitleFont;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "1", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "جمع كل ماليات ها و عوارض پرداختي", aWidth * 42 / 100, r, aWidth * 55 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            // Row 1 holds sale tax minus purchase tax as computed in Fill; for example, 900 minus
            // 300 prints 600.
            report.AddText("columnHeader", EReportCellType.NumberColumn, PaidRemainList.First(c => c.RowNo == 1).TaxAmount.ToString(), aWidth * 21 / 100, r, aWidth * 21 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            report.AddText("columnHeader", EReportCellType.NumberColumn, PaidRemainList.First(c => c.RowNo == 1).TollAmount.ToString(), 0, r, aWidth * 21 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false).Border.Side = StiBorderSides.Right;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "2", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "(كسر مي شود) ماليات ها وعوارض پرداختي كه قابل كسر از ماليات هاي فروش يا استرداد نمي باشد(موضوع تبصره هاي2،3،4 ماده17)", aWidth * 42 / 100, r, aWidth * 55 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            // Row 2 prints whatever the RowNo 2 row holds. Fill sets no amounts on it, and
            // PaidTaxAmount reads the same row.
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, PaidRemainList.First(c => c.RowNo == 2).TaxAmount.ToString(), aWidth * 21 / 100, r, aWidth * 21 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, PaidRemainList.First(c => c.RowNo == 2).TollAmount.ToString(), 0, r, aWidth * 21 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            r++;
            report.AddText("columnHeader", EReportCellType.CodeColumn, "3", aWidth * 97 / 100, r, aWidth * 3 / 100, ETextAnchor.Left, ContentAlignment.MiddleCenter, false).Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.InnerDataColumn, "مانده ماليات ها و عوارض پرداختي كه قابل كسر از ماليات هاي فروش يااسترداد مي باشد.", aWidth * 42 / 100, r, aWidth * 55 / 100, ETextAnchor.Left, ContentAlignment.BottomRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, PaidRemainTaxAmount.ToString(), aWidth * 21 / 100, r, aWidth * 21 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            aCell = report.AddText("columnHeader", EReportCellType.NumberColumn, PaidRemainTollAmount.ToString(), 0, r, aWidth * 21 / 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            aCell.Border.Side = StiBorderSides.Right;
            aCell.Height = report.DefaultCellHeight + 2;
            // Five increments leave space before the closing note.
            r++;
            r++;
            r++;
            r++;
            r++;
            // The closing note is fixed text in a size-16 font derived from TextFont, starting at
            // 10 percent of the page width. The label cell at 92 percent shares row r and overlaps
            // the note's right end.
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "            بر اساس تبصره 2 ماده 117 قانون برنامه پنجم توسعه جمهوري اسلامي ايران در سال 1390 نرخ ماليات و عوارض بر ارزش افزوده 4 درصد مي باشد كه فعالان اقتصادي مكلفند ماليات را با نرخ 2/2 درصد و عوارض را با نرخ 1/8 درصد محاسبه و به حساب هاي مربوطه واريز نمايند.", report.PageWidth * 10 / 100, r, report.PageWidth * 90 / 100, ETextAnchor.Top, ContentAlignment.MiddleRight, false).Font = new Font(report.TextFont.FontFamily, report.TextFont.Size + 3 + 3, FontStyle.Regular);
            report.AddText("columnHeader", EReportCellType.InnerDataColumn, "توجه : ", report.PageWidth * 92 / 100, r, report.PageWidth * 8 / 100, ETextAnchor.Top, ContentAlignment.TopRight, false).Font = aTitleFont2;

            // Returns the built report; this method neither displays nor prints it.
            return report;
        }



    }
}
