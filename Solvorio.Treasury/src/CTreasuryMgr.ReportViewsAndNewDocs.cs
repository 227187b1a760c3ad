/*
 * Registers two report views for the treasury module and builds new draft treasury documents.
 * RegisterReportViews runs only under Persian culture with the report assembly configured. Each
 * view pairs an SQL source with columns, filter conditions, sort orders and groupings, and some of
 * these are added only when the kernel enables place, center, project or multi-currency. The New*
 * methods come in pairs: the overload without a session opens one through
 * CalrenorOther.RunWithDBISession and passes it to the overload that takes a session. CreateRcvFor
 * filters the selected documents, picks a receipt or a payment by the sign of their summed subject
 * amount, and adds one subject item per document. GetCreditRemain sums posted credit documents
 * that are valid today for one subsidiary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Treasury;
using NHibernate;
using Solvorio.Resource;
using Solvorio.Report;

namespace Solvorio.Treasury
{
public partial class CTreasuryMgr
{
    // Report: {{{
    public void RegisterReportViews()
    {
        // Registration is skipped entirely, leaving no treasury report views, unless the culture
        // is Persian and an assembly named Solvorio.Report is configured.
        if (!(AppConfig.Instance().CultureIsFa && AppConfig.Instance().Assemblies.Any(i => i.Name == "Solvorio.Report")))
            return;

        // The source is a parenthesised derived table followed by a {0} slot, and the column,
        // order and group expressions below write {0}. to address it. PaidAmount sums PaySbjItem
        // rows whose SubjDocID is the permit item, with 0 when there are none. The subsidiary
        // comes from the item and falls back to the permit header through isnull.
        var reportView = ReportView.New("REPORT_VIEW_PAYPERMIT", "مانده مجوز".Translate(), "",
            @"(
            select
            pl.id PlaceID, pl.code PlaceCode, pl.Name PlaceName, convert(nvarchar, pl.code) + ' ' + pl.Name PlaceCodeName,
            sb.id SubSbID, sb.code SubSbCode, sb.Name SubSbName, convert(nvarchar, sb.code) + ' ' + sb.Name SubSbCodeName,
            cn.id CenterID, cn.code CenterCode, cn.Name CenterName, convert(nvarchar, cn.code) + ' ' + cn.Name CenterCodeName,
            pr.id ProjectID, pr.code ProjectCode, pr.Name ProjectName, convert(nvarchar, pr.code) + ' ' + pr.Name ProjectCodeName,
            pp.id PayPermitID, pg.DocDate DocDate, pg.DocNo DocNo, pg.DocStatus DocStatus, pg.Comments Comments,
            ppi.Amount Amount, ppi.CurrentCurrency Crncy, 
            (select isnull(sum(psi.Amount),0) from PaySbjItem psi where psi.SubjDocID=ppi.ID) PaidAmount
            from PayPermit pp join GenericDoc pg on pg.id = pp.id join PayPermitItem ppi on ppi.PayPermitID=pp.id
            left join Place pl on ppi.PlaceID = pl.id
            left join SubSb sb on isnull(ppi.SubSbID, pp.SubSbID) = sb.id
            left join Center cn on ppi.CenterID = cn.id
            left join Project pr on ppi.ProjectID = pr.id)
             {0}");

        // The {RowNo} column has no SQL expression, so it is not read from the source query.
        reportView.Columns.Selected.Add(new ColumnField("{RowNo}", "", "رديف".Translate(), EFieldType.NUMBER, 10));
        reportView.Columns.Selected.Add(new ColumnField("DocDate", "DocDate", "تاريخ".Translate(), EFieldType.DATE, 20));
        reportView.Columns.Selected.Add(new ColumnField("DocNo", "DocNo", "شماره".Translate(), EFieldType.NUMBER, 15));
        // DocStatus starts in the unselected list, so it is hidden until the user adds it. Its
        // formatter turns the stored number into the EDocStatus description.
        reportView.Columns.Unselected.Add(new ColumnField("DocStatus", "DocStatus", "وضعيت".Translate(), EFieldType.TEXT, 15,
                false, false, (s, e) => e.Row["DocStatus"].GetEnumDescription<EDocStatus>()));
        reportView.Columns.Selected.Add(new ColumnField("Comments", "Comments", "توضيحات".Translate(), EFieldType.TEXT, 100, true));
        reportView.Columns.Selected.Add(new ColumnField("SubSbCodeName", "SubSbCodeName", "تفصيلي".Translate(), EFieldType.TEXT, 100, true));

        // The source always returns place, center and project fields, but their columns appear
        // only when the kernel enables the matching dimension.
        if (CKernelMgr.Instance().UsePlace)
            reportView.Columns.Selected.Add(new ColumnField("PlaceCodeName", "PlaceCodeName", "محل".Translate(), EFieldType.TEXT, 100, true));
        if (CKernelMgr.Instance().UseCenter)
            reportView.Columns.Selected.Add(new ColumnField("CenterCodeName", "CenterCodeName", "مركزهزينه".Translate(), EFieldType.TEXT, 100, true));
        if (CKernelMgr.Instance().UseProject)
            reportView.Columns.Selected.Add(new ColumnField("ProjectCodeName", "ProjectCodeName", "پروژه".Translate(), EFieldType.TEXT, 100, true));
        // The formatter casts the raw Crncy value to ECurrency to show a currency title.
        if (CKernelMgr.Instance().UseMultiCurrency) 
            reportView.Columns.Selected.Add(new ColumnField("Crncy", "Crncy", "ارز".Translate(), EFieldType.TEXT, 15,
                false, false, (s, e) => CurrencyUtility.CurrencyTitle((ECurrency)e.Row["Crncy"])));
        reportView.Columns.Selected.Add(new ColumnField("Amount", "{0}.Amount", "مبلغ كل".Translate(), EFieldType.NUMERIC, 27, false, true));
        reportView.Columns.Selected.Add(new ColumnField("PaidAmount", "{0}.PaidAmount", "پرداخت شده".Translate(), EFieldType.NUMERIC, 27, false, true));
        // RemainAmount is computed in SQL rather than read from a column. For example, Amount 1000
        // and PaidAmount 400 give 600.
        reportView.Columns.Selected.Add(new ColumnField("RemainAmount", "({0}.Amount-{0}.PaidAmount)", "مانده".Translate(), EFieldType.NUMERIC, 27, false, true));

        // The date filter defaults to the fiscal year's start and end dates.
        reportView.Conditions.Add(new ConditionField("DocDate", "تاريخ".Translate(), EFieldType.DATE), EConditionType.BetweenDate, DesignValues.FYearStartDate, DesignValues.FYearEndDate);
        reportView.Conditions.Add(new ConditionField("DocNo", "شماره".Translate(), EFieldType.NUMBER), EConditionType.BetweenDate);
        reportView.Conditions.Add(new ConditionField("DocStatus", "وضعيت".Translate(), EFieldType.LOOKUP,
            new ConditionLookup(typeof(EDocStatus))), EConditionType.EqualNumeric);
        reportView.Conditions.Add(new ConditionField("Comments", "توضيحات".Translate(), EFieldType.TEXT), EConditionType.PartialString);
        if (CKernelMgr.Instance().UsePlace)
            reportView.Conditions.Add(new ConditionField("PlaceID", "محل".Translate(), EFieldType.INDICATOR,
                new ConditionLookup("Solvorio.Kernel.CKernelMgr.PlaceFactory")), EConditionType.Custom);
        // The subsidiary filter is always offered, because every row joins SubSb. Its lookup
        // factory is named by a type-qualified string.
        reportView.Conditions.Add(new ConditionField("SubSbID", "تفصيلي".Translate(), EFieldType.INDICATOR,
            new ConditionLookup("Solvorio.Kernel.CKernelMgr.SubSbFactory")), EConditionType.Custom);
        if (CKernelMgr.Instance().UseCenter)
            reportView.Conditions.Add(new ConditionField("CenterID", "مركزهزينه".Translate(), EFieldType.INDICATOR, 
                new ConditionLookup("Solvorio.Kernel.CKernelMgr.CenterFactory")), EConditionType.Custom);
        if (CKernelMgr.Instance().UseProject)
            reportView.Conditions.Add(new ConditionField("ProjectID", "پروژه".Translate(), EFieldType.INDICATOR,
                new ConditionLookup("Solvorio.Kernel.CKernelMgr.ProjectFactory")), EConditionType.Custom);

        // Place and subsidiary ordering start selected. The amount orders are offered unselected
        // and reuse the same expressions as the amount columns.
        if (CKernelMgr.Instance().UsePlace)
            reportView.Orders.Selected.Add(new OrderField("Place", "محل".Translate(), "{0}.PlaceCodeName", false));
        reportView.Orders.Selected.Add(new OrderField("SubSb", "تفصيلي".Translate(), "{0}.SubSbCodeName", false));
        reportView.Orders.Unselected.Add(new OrderField("Amount", "مبلغ كل".Translate(), "{0}.Amount", false));
        reportView.Orders.Unselected.Add(new OrderField("PaidAmount", "پرداخت شده".Translate(), "{0}.PaidAmount", false));
        reportView.Orders.Unselected.Add(new OrderField("RemainAmount", "مانده".Translate(), "({0}.Amount-{0}.PaidAmount)", false));

        // Grouping by place starts selected only when places are used. Grouping by subsidiary is
        // offered but not selected.
        if (CKernelMgr.Instance().UsePlace)
            reportView.Groups.Selected.Add(new GroupField("Place", "محل".Translate(), "PlaceCodeName", "{0}.PlaceCodeName"));
        reportView.Groups.Unselected.Add(new GroupField("SubSb", "تفصيلي".Translate(), "SubSbCodeName", "{0}.SubSbCodeName"));

        ReportView.RegisterReportView(reportView);

        // The left join from SubSb keeps every subsidiary, even one with no ledger or permit rows.
        // The full outer join merges ledger totals and open-permit totals per subsidiary and
        // currency, with isnull taking whichever side exists. The cnd tokens draw on the DocDate
        // and acc conditions: PreRemain nets items before the start date, while Debit and Credit
        // cover everything up to the end date. Only permit items with Amount <> paied count. For
        // example, an item of 1000 paid 1000 is dropped, and one of 500 paid 200 adds 500, 200 and
        // 300 unpaid.
        reportView = ReportView.New("REPORT_VIEW_SUBSB_GEMLDITEM_PAYPERMIT", "مانده تفصيلي در مالي و مجوز پرداخت".Translate(), "",
            @"SubSb s 
            left join
            (
	            select 
		            isnull(gi.SubSbID, pp.SubSbID) SubSbID, 
		            isnull(gi.CurrentCurrency, pp.CurrentCurrency) CurrentCurrency, 
		            isnull(gi.prerem,0)  PreRemain, 
		            isnull(gi.dbt,0)  Debit, 
		            isnull(gi.crt,0)  Credit, 
		            isnull(gi.dbt,0)  - isnull(gi.crt,0)  Remain, 
		            isnull(pp.amount,0)  PermitAmount, 
		            isnull(pp.paied,0)  PermitPaied, 
		            isnull(pp.amount,0)  - isnull(pp.paied,0)  PermitUnpaied
	            from 
	            (
		            select i.SubSbID , i.CurrentCurrency,  
		            sum(case when i.ItemDate < '{cnd(DocDate,0,-)}' then i.DebitCurrencyAmount - i.CreditCurrencyAmount else 0 end) prerem,
		            sum(i.DebitCurrencyAmount) dbt, sum(i.CreditCurrencyAmount) crt
		            from GenLdItem i join SubSb s on s.id=i.SubSbID
		            where i.ItemDate <= '{cnd(DocDate,1,a)}' and {cnd(acc,i.AccountID,1=1)}
		            group by i.SubSbID, i.CurrentCurrency
	            ) gi
	            full outer join
	            (
		            select SubSbID, CurrentCurrency, sum(amount) amount, sum(paied) paied 
		            from (
			             select isnull(ppi.SubSbID, pp.SubSbID) SubSbID, ppi.CurrentCurrency , ppi.Amount ,
				            isnull((select sum(psi.amount) from PaySbjItem psi where psi.SubjDocID=ppi.id),0) paied
			             from PayPermitItem ppi join PayPermit pp on ppi.PayPermitID=pp.id join PaySbj ps on ppi.SbjID=ps.id
                         where {cnd(acc,ps.AccountID,1=1)}
			             ) ppirem
	                 where Amount <> paied 
	                 group by SubSbID, CurrentCurrency
	            ) pp on gi.SubSbID=pp.SubSbID and gi.CurrentCurrency=pp.CurrentCurrency
            ) gipp on s.id = gipp.SubSbID");

        reportView.Columns.Selected.Add(new ColumnField("{RowNo}", "", "رديف".Translate(), EFieldType.NUMBER, 10));
        // This view has no {0} alias, so the expressions use the s and gipp aliases from the
        // source directly.
        reportView.Columns.Selected.Add(new ColumnField("SubSbCodeName", "convert(nvarchar, s.code) + ' ' + s.Name",
            "تفصيلي".Translate(), EFieldType.TEXT, 100, true));
        if (CKernelMgr.Instance().UseMultiCurrency)
            reportView.Columns.Selected.Add(new ColumnField("CurrentCurrency", "gipp.CurrentCurrency", "ارز".Translate(), EFieldType.TEXT, 15,
                false, false, (s, e) => CurrencyUtility.CurrencyTitle((ECurrency)e.Row["CurrentCurrency"])));
        reportView.Columns.Selected.Add(new ColumnField("PreRemain", "gipp.PreRemain", "مانده قبل".Translate(), EFieldType.NUMERIC, 27, false, true));
        reportView.Columns.Selected.Add(new ColumnField("Debit", "gipp.Debit", "بدهكار".Translate(), EFieldType.NUMERIC, 27, false, true));
        reportView.Columns.Selected.Add(new ColumnField("Credit", "gipp.Credit", "بستانكار".Translate(), EFieldType.NUMERIC, 27, false, true));
        reportView.Columns.Selected.Add(new ColumnField("Remain", "gipp.Remain", "مانده".Translate(), EFieldType.NUMERIC, 27, false, true));
        reportView.Columns.Selected.Add(new ColumnField("PermitAmount", "gipp.PermitAmount", "مجوز باز".Translate(), EFieldType.NUMERIC, 27, false, true));
        reportView.Columns.Selected.Add(new ColumnField("PermitPaied", "gipp.PermitPaied", "پرداخت شده".Translate(), EFieldType.NUMERIC, 27, false, true));
        reportView.Columns.Selected.Add(new ColumnField("PermitUnpaied", "gipp.PermitUnpaied", "مانده مجوز".Translate(), EFieldType.NUMERIC, 27, false, true));

        // The date and account conditions are named by the cnd tokens inside the source SQL. Each
        // has its ConditionFormat set to the constant-true 1=1.
        reportView.Conditions.Add(new ConditionField("DocDate", "تاريخ".Translate(), EFieldType.DATE) { ConditionFormat= "1=1"}, 
            EConditionType.BetweenDate, DesignValues.FYearStartDate, DesignValues.FYearEndDate);
        // Filtering on s.id restricts the outer SubSb list itself, not the inner ledger or permit
        // sums.
        reportView.Conditions.Add(new ConditionField("s.id", "تفصيلي".Translate(), EFieldType.INDICATOR,
                new ConditionLookup("Solvorio.Kernel.CKernelMgr.SubSbFactory")), EConditionType.Custom);
        reportView.Conditions.Add(new ConditionField("acc", "معين".Translate(), EFieldType.INDICATOR,
                new ConditionLookup("Solvorio.Kernel.CKernelMgr.AccountFactory")) { ConditionFormat = "1=1" }, EConditionType.Custom);

        reportView.Orders.Selected.Add(new OrderField("SubSbCodeName", "تفصيلي".Translate(), "convert(nvarchar, s.code) + ' ' + s.Name", false));

        reportView.Groups.Unselected.Add(new GroupField("SubSbCodeName", "تفصيلي".Translate(), "SubSbCodeName", "convert(nvarchar, s.code) + ' ' + s.Name"));

        ReportView.RegisterReportView(reportView);
    }
    // End of Report: }}}

	#region NewRcv
	public CRcv NewRcv(string docDate = "", bool setUserDefaults = false)
	{
		// Opens a database session and runs the session overload inside it with the same
		// arguments.
		return CalrenorOther.RunWithDBISession<CRcv>(
			s => NewRcv(s, docDate, setUserDefaults));
	}
	public CRcv NewRcv(ISession s, string docDate = "", bool setUserDefaults = false)
	{
		int docNo = 0;
		string asOfDate = "";
		var result = new CRcv() {
			DocStatus = EDocStatus.Draft,
			DocDate = docDate,
		};
		// The kernel fills docNo and asOfDate through the ref parameters. Both are used below.
		CKernelMgr.Instance().GetDocNoDocDate(s, result, ref docNo, ref asOfDate, false);
		result.GenericDoc.DocNo = docNo;
		// An explicit docDate wins. Otherwise, a user denied DENY_NONTODAY_ plus the document type
		// gets today's Shamsi date, and any other user gets the kernel's asOfDate.
		result.GenericDoc.DocDate = (string.IsNullOrEmpty(docDate)) ? (
            AccessMgr.Instance().IsDenied("DENY_NONTODAY_" + result.DocType)
                ? CalrenorDateTime.ShamsiToday()
                : asOfDate) : docDate;

        // Only on request, the kernel's default subsidiary is copied onto the new receipt.
        if (setUserDefaults)
        {
            result.SubSb = CKernelMgr.Instance().DefaultSubSb;
        }

        return result;
	}
    #endregion

    #region CreateRcvFor
    public CRcvPay CreateRcvFor(IList<IBizObject> docs)
    {
        // A null list stays null and inactive documents are removed. Both cases, and an empty
        // list, return null before the permission check, so they never throw.
        docs = docs?.Where(x => x.IsActive).ToList();

        if (docs == null || !docs.Any())
            return null;

        // The permission check covers only non-empty input. A user without CREATE_RCV gets an
        // exception here.
        if (!AccessMgr.Instance().IsPermitted("CREATE_RCV"))
            throw new Exception("شما اجازه ايجاد دريافت نداريد!".Translate());

        // A loaded or non-subject document is reloaded through the kernel so its subject amount is
        // current; docs already carrying subject data are used as given. Kept only when nonzero,
        // active, and, if document status is in use, a financial document whose status is at least
        // Post, so drafts drop out.
        var inners = docs.Select(biz => biz is IFinDoc || !(biz is ISubjectDoc)
            ? CKernelMgr.Instance().LoadDoc(biz.ID, true) as ISubjectDoc
            : biz as ISubjectDoc)
            .Where(doc =>
                doc != null && doc.SbjAmount != 0 && doc.IsActive &&
                (!(doc is IFinDoc) || !CKernelMgr.Instance().UseDocStatus || (int)((doc as IFinDoc).DocStatus) >= (int)EDocStatus.Post)
            ).ToList();

        // The sign of the total picks the document type. For example, +300 and -100 sum to 200,
        // which gives a receipt. A net total of exactly zero, including when nothing survived the
        // filter, throws below.
        double sum = inners.Sum(x => x.SbjAmount);

        // The message mentions drafts only when document status is in use, because only then can
        // the status filter drop documents.
        if (sum == 0)
            throw new Exception(CKernelMgr.Instance().UseDocStatus ? 
                "موارد انتخاب شده پيش نويس يا بدون مانده هستند!".Translate() : 
                "موارد انتخاب شده بدون مانده هستند!".Translate());

        // Today's date is passed explicitly, so the new document does not take the kernel's as-of
        // date.
        CRcvPay result = ((sum > 0)
            ? (CRcvPay)NewRcv(CalrenorDateTime.ShamsiToday())
            : (CRcvPay)NewPay(CalrenorDateTime.ShamsiToday()));

        // If GetDocKindFromlist returns null, the new document keeps its current kind.
        result.SetDocKind(GetDocKindFromlist(inners) ?? result.DocKind);
        // The subsidiary starts as the first document's and is cleared as soon as any document has
        // a different one. For example, subsidiaries 5, 5 and 7 end as null.
        result.SubSb = inners[0].SubSb;

        foreach (var doc in inners)
        {
            // Each document's own sign picks its item kind. In the +300/-100 example, the receipt
            // gets one receipt item and one payment item.
            ISbjItem item = ((doc.SbjAmount > 0)
                ? result.NewRcvSbjItem(doc)
                : result.NewPaySbjItem(doc));
            result.AddSbjItem(item);
            if (result.SubSbID != doc.SubSb?.ID)
                result.SubSb = null;
        }

        // The document amount is set only after every item has been added, from the items' own
        // total.
        result.DocAmount = result.SumSbjItems;

        return result;
    }
    #endregion

    #region NewCreditDoc
    public CCreditDoc NewCreditDoc(string docDate = "")
	{
		// Opens a database session and runs the session overload inside it.
		return CalrenorOther.RunWithDBISession<CCreditDoc>(
			s => NewCreditDoc(s, docDate));
	}
	public CCreditDoc NewCreditDoc(ISession s, string docDate = "")
	{
		int docNo = 0;
		string asOfDate = "";
        var today = CalrenorDateTime.ShamsiToday();
		var result = new CCreditDoc() {
			DocStatus = EDocStatus.Draft,
			DocDate = docDate,
		};
		CKernelMgr.Instance().GetDocNoDocDate(s, result, ref docNo, ref asOfDate, false);
		result.GenericDoc.DocNo = docNo;
		// Unlike NewRcv, an empty docDate falls back to today rather than the kernel's as-of date.
		result.GenericDoc.DocDate = (string.IsNullOrEmpty(docDate)) ? today : docDate;
        // ExpireDate is the later of DocDate and today, compared as strings, so both must share
        // the ShamsiToday format. A future DocDate becomes the expiry date, and a past one gives
        // today.
        result.ExpireDate = result.GenericDoc.DocDate.CompareTo(today) > 0 ? result.GenericDoc.DocDate : today;
		return result;
	}
    #endregion

    #region GetCreditRemain
    public double GetCreditRemain(DBSession dbs, int subsbID)
    {
        // Unwraps the NHibernate session from the DBSession and delegates.
        return GetCreditRemain(dbs.Session, subsbID);
    }
    public double GetCreditRemain(ISession s, int subsbID)
    {
        // A zero subsidiary ID, or credit documents switched off, returns 0 without any query.
        if (subsbID == 0 || !UseCreditDoc)
            return 0;

        string actCnd = Condition.GetActiveCondition();
        string subsbCnd = Condition.MakeNumeric("{0}.SubSb", subsbID);
        string statusCnd = Condition.MakeNumericGreaterThanOrEqual("{0}.GenericDoc.DocStatus", (int)EDocStatus.Post);
        // Keeps credit documents whose valid range contains today. The between test includes both
        // the DocDate and the ExpireDate ends.
        string dateCnd = "'" + CalrenorDateTime.ShamsiToday() + "' between {0}.GenericDoc.DocDate and {0}.ExpireDate";

        // The query returns a single summed value for active, posted, currently valid credit
        // documents of this subsidiary. A null list or a null first value converts to 0.
        return Convert.ToDouble(CPersistable.GetList<object, CCreditDoc>(s, new QueryParam()
        {
            Select = "sum({0}.Amount)",
            Condition = Condition.Merge((object)actCnd, subsbCnd, statusCnd, dateCnd)

        })?[0] ?? 0);
    }
    #endregion


    #region NewPayPermit
    public CPayPermit NewPayPermit(string docDate = "")
	{
		// Opens a database session and delegates to the session overload with the same docDate.
		return CalrenorOther.RunWithDBISession<CPayPermit>(
			s => NewPayPermit(s, docDate));
	}
    #endregion
}
}
