/*
 * Exposes print and view settings kept as string parameters in Param, along with account lookups
 * and a builder for the document-review report. Most boolean settings read their parameter and,
 * when it is empty, seed a default and write it back, so every later read finds a stored value.
 * That default is either a constant or the current value of the matching non-Doc setting. Setting
 * ViewDuration stores the value and then calls calcViewDates, which refreshes the viewStartDate
 * and viewEndDate fields that ViewStartDate, ViewEndDate and GetValidViewRange read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        /// <summary>
        /// Defaults to on. The first read writes "1" back, so the default becomes a stored value
        /// rather than an implicit one.
        /// </summary>
        public bool DocPrintDetailLedger
        {
            get
            {
                string v = Param.GetParam("DocPrintDetailLedger");
                if (string.IsNullOrEmpty(v))
                {
                    v = "1";
                    Param.SetParam("DocPrintDetailLedger", v);
                }
                // Any stored value that Val turns into a number above zero counts as true, so "2"
                // reads as true and "0" as false.
                return CalrenorOther.Val(v) > 0;
            }
            set => Param.SetParam("DocPrintDetailLedger", value ? "1" : "0");
        }

        /// <summary>
        /// Defaults to off, and the "0" is persisted on first read.
        /// </summary>
        public bool DocPrintDetailSubsi
        {
            get
            {
                string v = Param.GetParam("DocPrintDetailSubsi");
                if (string.IsNullOrEmpty(v))
                {
                    v = "0";
                    Param.SetParam("DocPrintDetailSubsi", v);
                }
                return CalrenorOther.Val(v) > 0;
            }
            set => Param.SetParam("DocPrintDetailSubsi", value ? "1" : "0");
        }

        public bool DocPrintSummarizeItems
        {
            get
            {
                string v = Param.GetParam("DocPrintSummarizeItems");
                if (string.IsNullOrEmpty(v))
                {
                    // The seed comes from PrintSummarizeItems only while this parameter is empty.
                    // Once written, later changes to PrintSummarizeItems no longer affect it.
                    v = PrintSummarizeItems ? "1" : "0";
                    Param.SetParam("DocPrintSummarizeItems", v);
                }
                return CalrenorOther.Val(v) > 0;
            }
            set => Param.SetParam("DocPrintSummarizeItems", value ? "1" : "0");
        }

        public bool DocPrintIgnoreSummarizeSingleItems
        {
            get
            {
                string v = Param.GetParam("DocPrintIgnoreSummarizeSingleItems");
                if (string.IsNullOrEmpty(v))
                {
                    // The default follows DocPrintSummarizeItems, which may itself seed from
                    // PrintSummarizeItems, so a single read here can write two parameters.
                    v = DocPrintSummarizeItems ? "1" : "0";
                    Param.SetParam("DocPrintIgnoreSummarizeSingleItems", v);
                }
                return CalrenorOther.Val(v) > 0;
            }
            set => Param.SetParam("DocPrintIgnoreSummarizeSingleItems", value ? "1" : "0");
        }

        public string DocPrintTitle
        {
            get
            {
                string v = Param.GetParam("DocPrintTitle");
                // Uses CalrenorOther.Empty instead of string.IsNullOrEmpty, so whatever that helper
                // treats as empty also falls back to the translated default title.
                if (CalrenorOther.Empty(v))
                {
                    // The default title is translated once and stored in its translated form, so
                    // the stored text is not translated again on later reads.
                    v = "رويداد مالي".Translate();
                    Param.SetParam("DocPrintTitle", v);
                }
                return v;
            }
            // Stores the value unchanged. A value that CalrenorOther.Empty reports as empty is
            // replaced by the translated default on the next read.
            set => Param.SetParam("DocPrintTitle", value);
        }

        /// <summary>
        /// Unlike the seeded settings above, reading writes nothing back. The flag is simply
        /// whatever GetIntParam returns, compared with zero.
        /// </summary>
        public bool NotDocPrintDateTime
        {
            get => 
            Param.GetIntParam("NotDocPrintDateTime") > 0;
            set => Param.SetParam("NotDocPrintDateTime", value ? "1" : "0");
        }
        
        public bool ShowReportPrintLargerText
        {
            get => 
            Param.GetIntParam("ShowReportPrintLargerText") > 0;
            set => Param.SetParam("ShowReportPrintLargerText", value ? "1" : "0");
        }
        public bool GenLdPrintDateTime
        {

            get => 
            Param.GetIntParam("GenLdPrintDateTime") > 0;
            set => Param.SetParam("GenLdPrintDateTime", value ? "1" : "0");
        }

        /// <summary>
        /// Seeds from PrintSubSb the first time it is read while unset.
        /// </summary>
        public bool DocPrintSubSb
        {
            get
            {
                string v = Param.GetParam("DocPrintSubSb");
                if (string.IsNullOrEmpty(v))
                {
                    v = PrintSubSb ? "1" : "0";
                    Param.SetParam("DocPrintSubSb", v);
                }
                return CalrenorOther.Val(v) > 0;
            }
            set => Param.SetParam("DocPrintSubSb", value ? "1" : "0");
        }

        public EPrintOrder DocPrintOrder
        {
            get
            {
                // A stored 0 cannot be told apart from unset, so it is replaced by
                // EPrintOrder.Document and written back.
                int v = Param.GetIntParam("DocPrintOrder");
                if (v == 0)
                {
                    v = (int)EPrintOrder.Document;
                    Param.SetParam("DocPrintOrder", v.ToString());
                }
                return (EPrintOrder)v;
            }
            set => Param.SetParam("DocPrintOrder", ((int)value).ToString());
        }

        /// <summary>
        /// DocPrintPlace, DocPrintCenter, DocPrintProject and DocPrintDocRefNo each seed from their
        /// general Print* counterpart on first read.
        /// </summary>
        public bool DocPrintPlace
        {
            get
            {
                string v = Param.GetParam("DocPrintPlace");
                if (string.IsNullOrEmpty(v))
                {
                    v = PrintPlace ? "1" : "0";
                    Param.SetParam("DocPrintPlace", v);
                }
                return CalrenorOther.Val(v) > 0;
            }
            set => Param.SetParam("DocPrintPlace", value ? "1" : "0");
        }

        public bool DocPrintCenter
        {
            get
            {
                string v = Param.GetParam("DocPrintCenter");
                if (string.IsNullOrEmpty(v))
                {
                    v = PrintCenter ? "1" : "0";
                    Param.SetParam("DocPrintCenter", v);
                }
                return CalrenorOther.Val(v) > 0;
            }
            set => Param.SetParam("DocPrintCenter", value ? "1" : "0");
        }

        public bool DocPrintProject
        {
            get
            {
                string v = Param.GetParam("DocPrintProject");
                if (string.IsNullOrEmpty(v))
                {
                    v = PrintProject ? "1" : "0";
                    Param.SetParam("DocPrintProject", v);
                }
                return CalrenorOther.Val(v) > 0;
            }
            set => Param.SetParam("DocPrintProject", value ? "1" : "0");
        }

        public bool DocPrintDocRefNo
        {
            get
            {
                string v = Param.GetParam("DocPrintDocRefNo");
                if (string.IsNullOrEmpty(v))
                {
                    v = PrintDocRefNo ? "1" : "0";
                    Param.SetParam("DocPrintDocRefNo", v);
                }
                return CalrenorOther.Val(v) > 0;
            }
            set => Param.SetParam("DocPrintDocRefNo", value ? "1" : "0");
        }

        /// <summary>
        /// Defaults to on, like DocPrintDetailLedger.
        /// </summary>
        public bool DocPrintDocGenldNo
        {
            get
            {
                string v = Param.GetParam("DocPrintDocGenldNo");
                if (string.IsNullOrEmpty(v))
                {
                    v = "1";
                    Param.SetParam("DocPrintDocGenldNo", v);
                }
                return CalrenorOther.Val(v) > 0;
            }
            set => Param.SetParam("DocPrintDocGenldNo", value ? "1" : "0");
        }

        /// <summary>
        /// No default is seeded or written here. An unset value reads as whatever Val returns for
        /// it, compared with zero.
        /// </summary>
        public bool PrintGenLdNo
        {
            get
            {
                return CalrenorOther.Val(Param.GetParam("PrintGenLdNo")) > 0;
            }
            set
            {
                Param.SetParam("PrintGenLdNo", value ? "1" : "0");
            }
        }


        /// <summary>
        /// Read-only here, with no seeded default.
        /// </summary>
        public bool UseDocRefNo
        {
            get
            {
                return CalrenorOther.Val(Param.GetParam("UseDocRefNo")) > 0;
            }
        }

        /// <summary>
        /// The number is stored as its decimal string and read back through GetIntParam.
        /// </summary>
        public int LastStatementNo
        {
            get => Param.GetIntParam("LastStatementNo");
            set => Param.SetParam("LastStatementNo", value.ToString());
        }

        public EViewDuration ViewDuration
        {
            get
            {
                // Clamps the stored number to 0..3 without correcting the parameter itself. For
                // example, a stored 5 reads as (EViewDuration)3 and a stored -1 reads as
                // (EViewDuration)0.
                int v = Param.GetIntParam("ViewDuration");
                if (v < 0) v = 0;
                if (v > 3) v = 3;
                return (EViewDuration)v;
            }
            set
            {
                // The value is stored before calcViewDates runs, because calcViewDates reads
                // ViewDuration back from Param.
                Param.SetParam("ViewDuration", Convert.ToString((int)value));
                calcViewDates();
            }
        }

        /// <summary>
        /// Both values are only as current as the last calcViewDates call.
        /// </summary>
        public string ViewStartDate => viewStartDate;

        public string ViewEndDate => viewEndDate;

        public string BriefGenLdDsc => "به شرح سند".Translate();
     
        /// <summary>
        /// Joins BriefGenLdDsc, a space, the count and the translated suffix. For xCount 3, the
        /// result is the base text, " 3", then the suffix.
        /// </summary>
        public string GetBriefGenLdDsc(long xCount) => BriefGenLdDsc + " " + xCount + " مورد".Translate();

        /// <summary>
        /// The end date starts as today's Shamsi date. The range depends on CurrentYear, so with no
        /// current year it collapses to today alone.
        /// </summary>
        private void calcViewDates()
        {
            viewEndDate = CalrenorDateTime.ShamsiToday();
            if (CurrentYearIsNull)
            {
                viewStartDate = viewEndDate;
                return;
            }
            switch (ViewDuration)
            {
                case EViewDuration.Daily:
                    viewStartDate = viewEndDate;
                    break;
                case EViewDuration.Weekly:
                    // If seven days back falls before the year start, the whole window is moved
                    // forward to begin at the year start. The end then becomes seven days later,
                    // which may be later than today.
                    viewStartDate = CalrenorDateTime.AddDay(viewEndDate, -7);
                    // These comparisons are ordinal string comparisons, so they need date strings
                    // whose text order matches date order.
                    if (viewStartDate.CompareTo(CurrentYear.StartDate) < 0)
                    {
                        viewStartDate = CurrentYear.StartDate;
                        viewEndDate = CalrenorDateTime.AddDay(viewStartDate, 7);
                    }
                    break;
                case EViewDuration.Monthly:
                    // Same shifting rule as Weekly, but one month long.
                    viewStartDate = CalrenorDateTime.AddMonth(viewEndDate, -1);
                    if (viewStartDate.CompareTo(CurrentYear.StartDate) < 0)
                    {
                        viewStartDate = CurrentYear.StartDate;
                        viewEndDate = CalrenorDateTime.AddMonth(viewStartDate, 1);
                    }
                    break;
                case EViewDuration.Yearly:
                    // Covers the whole current year, whatever today's date is.
                    viewStartDate = CurrentYear.StartDate;
                    viewEndDate = CurrentYear.EndDate;
                    break;
            }
            // Final guard so that the start is never after the end. If it would be, the range
            // shrinks to the end date.
            if (viewStartDate.CompareTo(viewEndDate) > 0) viewStartDate = viewEndDate;
        }

        /// <summary>
        /// Fills only the missing bounds; any bound the caller supplies is kept. For example, a
        /// given start with a null end returns that start and the freshly computed view end.
        /// </summary>
        public DateRange GetValidViewRange(string xStartDate = null, string xEndDate = null)
        {
            var xDateRange = new DateRange(xStartDate, xEndDate);
            if (CalrenorOther.Empty(xDateRange.StartDate) || CalrenorOther.Empty(xDateRange.EndDate))
            {
                // Recomputes first so that the filled-in bounds reflect today rather than the
                // dates from the last ViewDuration change.
                calcViewDates();
                if (CalrenorOther.Empty(xDateRange.StartDate)) xDateRange.StartDate = ViewStartDate;
                if (CalrenorOther.Empty(xDateRange.EndDate)) xDateRange.EndDate = ViewEndDate;
            }
            return xDateRange;
        }

        /// <summary>
        /// Always false, whatever the stored parameters say.
        /// </summary>
        public bool UseGenLdNo => false; 

        /// <summary>
        /// The stored ID is passed through CalrenorOther.Val, so an unset or non-numeric value is looked
        /// up as whatever number Val returns for it.
        /// </summary>
        public CAccount OpeningAccount =>
            (CAccount)CPersistable.Get(typeof(CAccount),
                CalrenorOther.Val(Param.GetParam("OpeningAccountID")));

        /// <summary>
        /// Resolved the same way as OpeningAccount, from ClosingAccountID passed through Val.
        /// </summary>
        public CAccount ClosingAccount =>
            (CAccount)CPersistable.Get(typeof(CAccount),
                CalrenorOther.Val(Param.GetParam("ClosingAccountID")));

        public CAccount RoundAccount
        {
            get
            {
                string id = Param.GetParam("RoundAccountID");
                // Only an exactly empty string gives null. Any other value goes through int.Parse,
                // which throws FormatException if the text is not an integer.
                return id == "" ? null : (CAccount)CPersistable.Get(typeof(CAccount), int.Parse(id));
            }
        }

        /// <summary>
        /// Has no fallback account code, unlike the three accounts below.
        /// </summary>
        public CAccount BenefitLossAccount => Param.GetCachedParam<CAccount>("BenefitLossAccountID");

        /// <summary>
        /// Codes 6, 7 and 8 are the fallback account codes, used when the matching parameter does
        /// not resolve to an account.
        /// </summary>
        public CAccount RevenueAccount => getBaseAccount(6, "RevenueAccountID");
        public CAccount ExpenseAccount => getBaseAccount(7, "ExpenseAccountID");
        public CAccount CostAccount => getBaseAccount(8, "CostAccountID");
        
        private CAccount getBaseAccount(int xDefaultAccountCode, string xParam)
        {
            // Tries the cached parameter first, then the tree lookup by code. If both give null,
            // it throws, and the message names the fallback code.
            CAccount xAccount = Param.GetCachedParam<CAccount>(xParam) ??
                CTree<CAccount>.GetByCode(xDefaultAccountCode);
            if (xAccount == null) throw new Exception("account not found: code = " + xDefaultAccountCode);
            return xAccount;
        }

        /// <summary>
        /// Only builds the layout. xGenldReviewList is bound as the data source unchanged, and the
        /// remaining text arguments appear only in the page header.
        /// </summary>
        public CReport2 RptGenLdReview(IList xGenldReviewList, string xAccountTitle, string xConditionText,
         string xFromDate, string xToDate, string fromDocNo, string toDocNo, string fromGenNo, 
         string toGenNo, bool xHasRemain)
        {
        string x= (!(CalrenorOther.Empty(xFromDate))
        ? ("از ".Translate() +xFromDate):"")+(!(CalrenorOther.Empty(xToDate))
        ? (" تا ".Translate()+xToDate):"");
        x += (!(CalrenorOther.Empty(fromDocNo))? (" از شماره ".Translate()+fromDocNo):"")
        + (!(CalrenorOther.Empty(toDocNo))? (" تا شماره ".Translate()+toDocNo):"");
        x += (!(CalrenorOther.Empty(fromGenNo))? (" از شماره سند ".Translate()+fromGenNo):"")
        + (!(CalrenorOther.Empty(toGenNo))? (" تا شماره سند ".Translate()+toGenNo):"");
        CReport2 rpt = new CReport2("RptBooks");
        rpt.ReportTitle = ("گزارش مرور اسناد".Translate());
        // The header font is one size below normal and the body font two sizes below.
        rpt.SetHeaderFont(FontSize.Normal - 1);
        rpt.SetBodyFont(FontSize.Normal - 2);
        // Header rows 1 and 2 hold the account title and the range text. Row 3, holding the
        // condition text, is added only when that text is non-empty.
        rpt.AddText("pageHeader", EReportCellType.Label, xAccountTitle, 0, 1, rpt.PageWidth, ETextAnchor.HorAndVertCenter, ContentAlignment.TopCenter);
        rpt.AddText("pageHeader", EReportCellType.Label, x, 0, 2, rpt.PageWidth, ETextAnchor.HorAndVertCenter, ContentAlignment.TopCenter);
        if (!CalrenorOther.Empty(xConditionText))
        rpt.AddText("pageHeader", EReportCellType.Label, xConditionText, 0, 3, 
        rpt.PageWidth, ETextAnchor.HorAndVertCenter, ContentAlignment.TopCenter);

        rpt.AddColumn(EReportCellType.Label, "", ("تاريخ".Translate()), 18, false, "ItemDate", ContentAlignment.TopRight);
        rpt.AddColumn(EReportCellType.Text, "", ("رويداد".Translate()), 10, false, "DocNo", ContentAlignment.TopRight);
        rpt.AddColumn(EReportCellType.Text, "", ("معين".Translate()), 15, false, "AccountCode", ContentAlignment.TopRight);
        rpt.AddColumn(EReportCellType.Text, "", ("تفصيلي".Translate()), 12, false, "SubSbCode", ContentAlignment.TopRight);
        // Each of the center, project and place columns appears only when both its Use flag and
        // its general Print flag are set on Instance(). The DocPrint* settings are not consulted
        // here.
        if (Instance().UseCenter && Instance().PrintCenter)
          rpt.AddColumn(EReportCellType.Text, "", ("مركزهزينه".Translate()), 15, false, "CenterCode", ContentAlignment.TopRight);
        if (Instance().UseProject && Instance().PrintProject)
          rpt.AddColumn(EReportCellType.Text, "", ("پروژه".Translate()), 15, false, "ProjectCode", ContentAlignment.TopRight);
        if (Instance().UsePlace && Instance().PrintPlace)
          rpt.AddColumn(EReportCellType.Text, "", ("محل".Translate()), 10, false, "PlaceCode", ContentAlignment.TopRight);
        rpt.AddColumn(EReportCellType.Label, "", ("شرح".Translate()), 70, true, "Dsc", ContentAlignment.TopRight);
        // The reference column depends on the UseDocRefNo parameter read here through GetIntParam,
        // not on the UseDocRefNo property.
        if (Param.GetIntParam("UseDocRefNo", true) > 0)
          rpt.IncRemainColumnIndex = rpt.AddColumn(EReportCellType.Label, "", ("عطف".Translate()), 15, false, "DocRefNo", ContentAlignment.TopRight);
        // With multi-currency on, the amount columns bind to the base-currency fields instead of
        // the plain Debit, Credit and Remain fields.
        bool useMultiCurrency = Instance().UseMultiCurrency;
        // The indexes returned by AddColumn are recorded on the report: debit as
        // IncRemainColumnIndex and credit as DecRemainColumnIndex.
        rpt.IncRemainColumnIndex = rpt.AddColumn(EReportCellType.Num, "", ("بدهكار".Translate()), 25, false,
        useMultiCurrency ? "DebitAsBaseCurrency" : "Debit", ContentAlignment.TopRight, false, true);
        rpt.DecRemainColumnIndex = rpt.AddColumn(EReportCellType.Num, "", ("بستانكار".Translate()), 25, false,
        useMultiCurrency ? "CreditAsBaseCurrency" : "Credit", ContentAlignment.TopRight, false, true);
        // The remain column is added, and RemainColumnIndex set, only when xHasRemain is true.
        if (xHasRemain)
          rpt.RemainColumnIndex = rpt.AddColumn(EReportCellType.Num, "", ("مانده".Translate()), 25, false,
          useMultiCurrency ? "RemainAsBaseCurrency" : "Remain", ContentAlignment.TopRight, false, true);
        rpt.DataSource = xGenldReviewList;
          return rpt;
        }
    }
}
