/*
 * Keeps the fixed-asset module's settings, permissions, schema upkeep, reports and monthly
 * depreciation cycle behind one shared manager. Settings are read and written through Param keys.
 * CreateNewMonth opens a month, and it refuses while the latest month is still open. DoMonthCalc
 * copies every good into that month's history, depreciates the confirmed goods and closes the
 * month. UndoMonthCalc restores the goods from that history and deletes the month and every later
 * one. PreUpdateSchema and UpdateSchema reshape older tables and data in place;
 * AssetRepairUpdateFlag, which PreUpdateSchema sets when the repair table is missing, is read and
 * removed by UpdateSchema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data;
using System.IO;
using System.Drawing.Printing;
using System.Data.SqlClient;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Resource;
using Solvorio.Tree;
using System.Drawing;

namespace Solvorio.Asset
{
  public class CAssetMgr
  {
    /// <summary>
    /// Shared manager handed out by Instance; it stays null until the first call.
    /// </summary>
    private static CAssetMgr instance;

    /// <summary>
    /// Threshold used by calcGood. When a good's remaining book value after this month's charge
    /// would drop below this amount, the whole rest is charged at once instead.
    /// </summary>
    public double MaxUnacceptableRemainAmount = 100;

    /// <summary>
    /// Returns the stored manager when one exists. Otherwise it builds one inside a lock on the
    /// shared Calrenor lock object and stores it. The constructor registers the document types with
    /// the kernel manager.
    /// </summary>
    public static CAssetMgr Instance()
    {
      if (CAssetMgr.instance != null)
        return CAssetMgr.instance;
      lock (CalrenorOther.CalrenorLockObject)
        return CAssetMgr.instance = new CAssetMgr();
    }

    /// <summary>
    /// Registers the signature footers for two asset reports under the ASSET module. The second
    /// footer starts with two blank lines before the signature captions.
    /// </summary>
    public void RegisterReportFooter()
    {
      CReportFooter.Register("ASSET", "RptAssets", "گزارشات دارايي ثابت", "حسابدار                                                       مدير مالي", (IList<FooterItem>) null, "", EReportFooterLocation.EndOfPage);
      CReportFooter.Register("ASSET", "RptAssetDeliveried", "گزارش اموال در تحويل", Environment.NewLine + Environment.NewLine + "تحويل گيرنده:                                                 جمعدار اموال:                                                رئيس اداره:                                     امين اموال سازمان:", (IList<FooterItem>) null, "", EReportFooterLocation.EndOfPage);
    }

    /// <summary>
    /// Lists the asset setting keys with their captions for the settings screen. Only
    /// AssetProjectRequired and AllowAssetGoodConfirmedSomeEdit also carry a description and a
    /// default value, "1" and "0".
    /// </summary>
    public static ParamConfig[] GetParams()
    {
      return new ParamConfig[]
      {
        new ParamConfig("AssetDisableCalc", ""),
        new ParamConfig("AssetIsGovernmental", ""),
        new ParamConfig("AssetBudgetCode", "شناسه دستگاه اجرايي"),
        new ParamConfig("AssetGenerateDepreciationGenLds", ""),
        new ParamConfig("AssetGenerateSaleGenLds", ""),
        new ParamConfig("AssetGeneratePurchaseGenLds", ""),
        new ParamConfig("AssetDepreciationAccountID", "حساب پيش فرض استهلاك دارايي"),
        new ParamConfig("AssetPurchaseControlAccountID", ""),
        new ParamConfig("AssetSaleControlAccountID", ""),
        new ParamConfig("AssetSaleRevExAccountID", ""),
        new ParamConfig("AssetSaleTaxAccountID", ""),
        new ParamConfig("AssetStartMonthID", ""),
        new ParamConfig("AssetRepairUpdateFlag", ""),
        new ParamConfig("AssetProjectRequired", "پروژه در سيستم دارايي ثابت", "استفاده از پروژه، (در صورت فعال بودن پروژه)، در سيستم دارايي ثابت، اجباري است", "1"),
        new ParamConfig("AllowAssetGoodConfirmedSomeEdit", "امكان ويرايش نام دارايي  تاييد شده به شرط داشتن دسترسي", "چون نام در محاسبات تاثير ندارد با اين اپشن اجازه ويرايش ممكن ميشود و بايد دسترسي لازم نيز داده شود", "0")
      };
    }

    /// <summary>
    /// Builds the delivered-assets report and returns it as bytes in HTML, Excel or PDF. Filters on
    /// the good's own fields go into one condition and filters on organization, location, receiver
    /// and user go into a second; both are passed to CAssetGood.GetList. Each applied filter also
    /// appends a caption to a header line: the organization goes to one line and the other filters
    /// to the other.
    /// </summary>
    public byte[] RptAssetDelivered( ViewModel printOptions, COrganization organ, DBSession dbs )
    {
      // The filter view model is read from printOptions["filter"]; any key missing there counts as
      // "no filter".
      ApiParam lapiParam = new ApiParam() { filter = (ViewModel)printOptions["filter"] };
      string lfilterCondition = "";
      string lorganizationCondition = "";

      string lheader2 = "";
      string lheader3 = "";

      // When an organization is given, the whole cluster under it is matched through
      // Organization.Parent, and its name heads the report.
      if (organ != null) { lorganizationCondition = Condition.Merge(lorganizationCondition, organ.GetClusterCondition("{0}.Organization.Parent"), true); lheader3 += " اداره: " + organ.Name; }

      // Asset group, plate numbers, name and gain dates narrow the good itself. The new plate
      // number is matched numerically and the name with a LIKE pattern.
      if (lapiParam.FilterValue("AssetGroup") != null) { lfilterCondition = Condition.Merge(lfilterCondition, Condition.Make("{0}.AssetGroup.ID", Convert.ToString(((ViewModel)lapiParam.FilterValue("AssetGroup"))["ID"])), true); lheader2 += " كد رسمي: " + ((ViewModel)lapiParam.FilterValue("AssetGroup"))["Name"]; }
      if (lapiParam.FilterValue("PlakNo") != null) { lfilterCondition = Condition.Merge(lfilterCondition, Condition.Make("{0}.PlakNo", Convert.ToString(lapiParam.FilterValue("PlakNo"))), true); lheader2 += " پلاك قديم: " + Convert.ToString(lapiParam.FilterValue("PlakNo")); }
      if (lapiParam.FilterValue("AssetNo") != null) { lfilterCondition = Condition.Merge(lfilterCondition, Condition.MakeNumeric("{0}.AssetNo", Convert.ToString(lapiParam.FilterValue("AssetNo"))), true); lheader2 += " پلاك جديد: " + Convert.ToString(lapiParam.FilterValue("AssetNo")); }
      if (lapiParam.FilterValue("Name") != null) { lfilterCondition = Condition.Merge(lfilterCondition, Condition.MakeLike("{0}.Name", (string)lapiParam.FilterValue("Name")), true); lheader2 += " عنوان شامل: " + Convert.ToString(lapiParam.FilterValue("Name")); }

      // One range condition covers both ends, so giving only one date still filters. The header
      // shows only the ends that were given.
      if (lapiParam.FilterValue("GainDateFrom") != null || lapiParam.FilterValue("GainDateTo") != null)
      {
        lfilterCondition = Condition.Merge(lfilterCondition, Condition.Make("{0}.GainDate", Convert.ToString(lapiParam.FilterValue("GainDateFrom")), Convert.ToString(lapiParam.FilterValue("GainDateTo"))), true);
        if (lapiParam.FilterValue("GainDateFrom") != null) { lheader2 += " تاريخ تحصيل از: " + Convert.ToString(lapiParam.FilterValue("GainDateFrom")); }
        if (lapiParam.FilterValue("GainDateTo") != null) { lheader2 += " تاريخ تحصيل تا: " + Convert.ToString(lapiParam.FilterValue("GainDateTo")); }
      }

      // Organization, location, receiver and user filters go into the organization condition and
      // match each by its numeric ID.
      if (lapiParam.FilterValue("Organization") != null) { lorganizationCondition = Condition.Merge(lorganizationCondition, Condition.MakeNumeric("{0}.Organization.ID", Convert.ToString(((ViewModel)lapiParam.FilterValue("Organization"))["ID"])), true); lheader2 += " واحد سازماني: " + ((ViewModel)lapiParam.FilterValue("Organization"))["Name"]; }
      if (lapiParam.FilterValue("Location") != null) { lorganizationCondition = Condition.Merge(lorganizationCondition, Condition.MakeNumeric("{0}.Location.ID", Convert.ToString(((ViewModel)lapiParam.FilterValue("Location"))["ID"])), true); lheader2 += " محل استقرار: " + ((ViewModel)lapiParam.FilterValue("Location"))["Name"]; }
      if (lapiParam.FilterValue("Responsible") != null) { lorganizationCondition = Condition.Merge(lorganizationCondition, Condition.MakeNumeric("{0}.Responsible.ID", Convert.ToString(((ViewModel)lapiParam.FilterValue("Responsible"))["ID"])), true); lheader2 += " تحويل گيرنده: " + ((ViewModel)lapiParam.FilterValue("Responsible"))["Name"]; }
      if (lapiParam.FilterValue("Gainer") != null) { lorganizationCondition = Condition.Merge(lorganizationCondition, Condition.MakeNumeric("{0}.Gainer.ID", Convert.ToString(((ViewModel)lapiParam.FilterValue("Gainer"))["ID"])), true); lheader2 += " استفاده كننده: " + ((ViewModel)lapiParam.FilterValue("Gainer"))["Name"]; }
      // A save status of "0" means all statuses and adds no condition. Any other value filters and
      // shows the enum's description in the header.
      if (lapiParam.FilterValue("SaveStatus") != null && Convert.ToString(lapiParam.FilterValue("SaveStatus")) != "0") { lfilterCondition = Condition.Merge(lfilterCondition, Condition.MakeNumeric("{0}.SaveStatus", Convert.ToString(lapiParam.FilterValue("SaveStatus"))), true); lheader2 += " وضعيت ثبت: " + CalrenorOther.GetEnumDescription<EAssetGoodSaveStatus>((object)Convert.ToInt32(lapiParam.FilterValue("SaveStatus"))); }

      // The chosen group name is looked up in printOptions["groups"]. Its group and title
      // expressions fall back to the name itself when absent. If no entry matches, the report is
      // not grouped.
      string lgroupByText = Convert.ToString(printOptions["group"]);
      string lgroupExpr = null;
      string lgroupTitleExpr = null;

      if (!CalrenorOther.Empty(lgroupByText))
        foreach (ViewModel lgb in (IEnumerable)printOptions["groups"])
          if (lgroupByText == Convert.ToString(lgb["name"]))
          {
            lgroupExpr = Convert.ToString(lgb["groupExpression"] ?? lgroupByText);
            lgroupTitleExpr = Convert.ToString(lgb["titleExpression"] ?? lgroupByText);
          }

      string lscroll = null;
      // Grouping by location or by receiver needs rows sorted on that field first, so a matching
      // order-by is prepared.
      if (lgroupExpr == "LocationName")
        lscroll = "{0}.Location.Name, {0}.Location.Name.ID, {0}.ID";

      if (lgroupExpr == "ResponsibleName")
        lscroll = "{0}.Responsible, {0}.Location.Name.ID, {0}.ID";

      // The custom ordering rides on the organization condition. Otherwise rows are ordered by ID
      // on the good condition, so exactly one of the two carries an order by.
      if (lscroll != null)
        lorganizationCondition = Condition.Merge(lorganizationCondition, " order by " + lscroll, true);
      else
        lfilterCondition = Condition.Merge(lfilterCondition, " order by {0}.ID", true);

      IList<ViewModel> lassetGoods = CAssetGood.GetList(dbs, lfilterCondition, lorganizationCondition);
      string ltitle = "گزارش اموال در تحويل";

      CReport2 lreport = new CReport2("rptAssetDeliveried");
      lreport.Alignment = EAlignment.Right;
      lreport.ReportTitle = ltitle;

      // Any orientation other than "landscape" gives a portrait page.
      bool llandscape = Convert.ToString(printOptions["orientation"]) == "landscape";
      string lformat = Convert.ToString(printOptions["format"]);
      lreport.Orientation =  llandscape ? Stimulsoft.Report.Components.StiPageOrientation.Landscape : Stimulsoft.Report.Components.StiPageOrientation.Portrait;
      Dictionary<string, ViewModel> lcolumns = new Dictionary<string, ViewModel>();
      // Only columns flagged selected are kept, keyed by name. A duplicate name would make
      // Dictionary.Add throw.
      foreach (ViewModel lcolumn in (IEnumerable)printOptions["columns"])
      {
        if (Convert.ToBoolean(lcolumn["selected"]))
          lcolumns.Add(Convert.ToString(lcolumn["name"]), lcolumn);
      }
      lreport.SetBodyFont(FontSize.Small);
      lreport.SetHeaderFont(FontSize.Small);
      lreport.SetTitleFont(FontSize.Small);

      // Grouping uses group index 0 for paging, so the page numbering follows the group.
      if (lgroupExpr != null)
      {
        lreport.AddGroup(lgroupExpr, lgroupTitleExpr, true, true);
        lreport.PagingGroupIndex = 0;
      }

      // Each header line is added only when at least one filter contributed to it. The line is set
      // to the report's header font.
      if(!CalrenorOther.Empty (lheader3))
        (lreport.AddText("pageHeader", EReportCellType.Text, lheader3, 0, 1, lreport.PageWidth, ETextAnchor.Right, ContentAlignment.TopCenter) as Stimulsoft.Report.Components.StiText).Font = lreport.HeaderFont;
      if(!CalrenorOther.Empty (lheader2))
        (lreport.AddText("pageHeader", EReportCellType.Text, lheader2, 0, 2, lreport.PageWidth, ETextAnchor.Right, ContentAlignment.TopCenter) as Stimulsoft.Report.Components.StiText).Font = lreport.HeaderFont;

      // The row-number column is always printed. The other columns appear only when selected, with
      // their titles taken from the print options.
      lreport.AddColumn( EReportCellType.Number, "", "رديف".Translate() , 12, false, "LineNumber");
      if (lcolumns.ContainsKey("PlakNo")) lreport.AddColumn(EReportCellType.Text, "", Convert.ToString(lcolumns["PlakNo"]["title"]) , 22, false, "PlakNo");
      if (lcolumns.ContainsKey("AssetNo")) lreport.AddColumn(EReportCellType.Text, "", Convert.ToString(lcolumns["AssetNo"]["title"]) , 22, false, "AssetNo");
      if (lcolumns.ContainsKey("AssetGroupName")) lreport.AddColumn(EReportCellType.Text, "", Convert.ToString(lcolumns["AssetGroupName"]["title"]) , 22, true, "AssetGroupName");
      if (lcolumns.ContainsKey("Name")) lreport.AddColumn(EReportCellType.Text, "", Convert.ToString(lcolumns["Name"]["title"]) , 30, true, "Name");
      if (lcolumns.ContainsKey("GainDate")) lreport.AddColumn(EReportCellType.Text, "", Convert.ToString(lcolumns["GainDate"]["title"]) , 23, false, "GainDate");
      if (lcolumns.ContainsKey("OrganizationName")) lreport.AddColumn(EReportCellType.Text, "", Convert.ToString(lcolumns["OrganizationName"]["title"]) , 35, false, "OrganizationName");
      if (lcolumns.ContainsKey("LocationName")) lreport.AddColumn(EReportCellType.Text, "", Convert.ToString(lcolumns["LocationName"]["title"]) , 35, false, "LocationName");
      if (lcolumns.ContainsKey("ResponsibleName")) lreport.AddColumn(EReportCellType.Text, "", Convert.ToString(lcolumns["ResponsibleName"]["title"]) , 35, false, "ResponsibleName");

      // The goods list, already filtered and ordered, is the data source.
      lreport.DataSource = lassetGoods;

      MemoryStream lms = new MemoryStream();
      // "html" exports as HtmlSpan and "excel" as Excel; every other format value, empty included,
      // gives PDF. The stream's bytes are copied out before it is closed.
      lreport.GenerateReport(false, null, false, false).ExportDocument(lformat == "html" ? Stimulsoft.Report.StiExportFormat.HtmlSpan : lformat == "excel" ? Stimulsoft.Report.StiExportFormat.Excel : Stimulsoft.Report.StiExportFormat.Pdf, lms);
      byte[] lbytes = lms.ToArray();
      lms.Close();
      return lbytes;
    }

#region Properties

    /// <summary>
    /// The flag settings below read an integer parameter and count any value above zero as on. A
    /// missing value therefore reads as off unless GetIntParam says otherwise.
    /// </summary>
    public bool AssetDisableCalc
    {
      get { return Param.GetIntParam("AssetDisableCalc", true) > 0; }
    }

    public bool AssetIsGovernmental
    {
      get { return Param.GetIntParam("AssetIsGovernmental", true) > 0; }
    }

    public bool AllowAssetGoodConfirmedSomeEdit
    {
      get
      {
        return Param.GetIntParam("AllowAssetGoodConfirmedSomeEdit", true) > 0;
      }
    }

    /// <summary>
    /// Read and written as a plain integer parameter.
    /// </summary>
    public int AssetBudgetCode
    {
      get { return Param.GetIntParam("AssetBudgetCode", true); }
      set { Param.SetParam("AssetBudgetCode", value.ToString()); }
    }

    public event EventHandler CurrentAssetMonthChanged;

    /// <summary>
    /// Taken from CAssetMonth.GetLast on each read; it is not stored here. When no month exists it
    /// is null, and the checks below report that.
    /// </summary>
    public CAssetMonth CurrentAssetMonth
    {
      get { return (CAssetMonth)CAssetMonth.GetLast(); }
    }

    /// <summary>
    /// Returns success with a null message when a current month exists. Otherwise it returns
    /// failure with a translated message.
    /// </summary>
    public Tuple<bool, string> CheckCurrentMonth()
    {
      if (CurrentAssetMonth == null)
        return Tuple.Create<bool, string>(false, "ماه جاري سيستم دارايي ثابت نامشخص است".Translate());
      return Tuple.Create<bool, string>(true, null);
    }

    /// <summary>
    /// Checks in order: first that a current month exists, then that any history row exists, which
    /// ExistAnyCalc treats as a calculation having been run. The second message names the current
    /// month.
    /// </summary>
    public Tuple<bool, string> CheckCurrentMonthExistCalc()
    {
      Tuple<bool, string> lresult = this.CheckCurrentMonth();
      if (lresult.Item1)
      {
        if (!this.ExistAnyCalc())
          return Tuple.Create<bool, string>(false, "محاسبات {0} دارايي ثابت انجام نشده است".Translate(CurrentAssetMonth.Title));
      }
      return lresult;
    }

    /// <summary>
    /// Lists general documents behind depreciation documents within the given date range, optional
    /// number range and status mask. Newest comes first, and only documents that already have
    /// ledger lines are included.
    /// </summary>
    public static IList GetDepreciationDocs(string xStartDate, string xEndDate, int xStartNo, int xEndNo, int xDocStatus)
    {
      string lsql = "";
      lsql = "";
      // A number bound of 0 is not applied. The status is tested bitwise, so a mask of 3 keeps
      // documents whose status shares any bit with 3.
      lsql = Condition.Merge(lsql, Condition.Make("j.GenericDoc.DocDate", xStartDate, xEndDate));
      if (xStartNo != 0)
        lsql = Condition.Merge(lsql, "j.GenericDoc.DocNo>=" + xStartNo.ToString());
      if (xEndNo != 0)
        lsql = Condition.Merge(lsql, "j.GenericDoc.DocNo<=" + xEndNo.ToString());
      if (xDocStatus > 0)
        lsql = Condition.Merge(lsql, "j.GenericDoc.DocStatus & " + xDocStatus.ToString() + "<>0");
      // Documents with no ledger lines are always excluded, so the WHERE clause is never empty.
      lsql = Condition.Merge(lsql, "size(j.GenericDoc.GenLdItems) >0");
      if (lsql != "")
        lsql = " Where " + lsql;
      // The query runs in its own session, which is closed before the list is returned.
      DBSession ldbs = new DBSession(false, true);
      IList llist = ldbs.GetList("Select j.GenericDoc from CDepreciationDoc j " + lsql + " Order By j.GenericDoc.DocDate Desc");
      ldbs.Close();
      return llist;
    }

    /// <summary>
    /// Same filter as GetDepreciationDocs, applied to wasted-asset documents.
    /// </summary>
    public static IList GetWastedDocs(string xStartDate, string xEndDate, int xStartNo, int xEndNo, int xDocStatus)
    {
      string lsql = "";
      lsql = "";
      lsql = Condition.Merge(lsql, Condition.Make("j.GenericDoc.DocDate", xStartDate, xEndDate));
      if (xStartNo != 0)
        lsql = Condition.Merge(lsql, "j.GenericDoc.DocNo>=" + xStartNo.ToString());
      if (xEndNo != 0)
        lsql = Condition.Merge(lsql, "j.GenericDoc.DocNo<=" + xEndNo.ToString());
      if (xDocStatus > 0)
        lsql = Condition.Merge(lsql, "j.GenericDoc.DocStatus & " + xDocStatus.ToString() + "<>0");
      lsql = Condition.Merge(lsql, "size(j.GenericDoc.GenLdItems) >0");
      if (lsql != "")
        lsql = " Where " + lsql;
      DBSession ldbs = new DBSession(false, true);
      IList llist = ldbs.GetList("Select j.GenericDoc from CWastedDoc j " + lsql + " Order By j.GenericDoc.DocDate Desc");
      ldbs.Close();
      return llist;
    }

    /// <summary>
    /// Same filter as GetDepreciationDocs, applied to purchase documents.
    /// </summary>
    public static IList GetPurchasedDocs(string xStartDate, string xEndDate, int xStartNo, int xEndNo, int xDocStatus)
    {
      string lsql = "";
      lsql = "";
      lsql = Condition.Merge(lsql, Condition.Make("j.GenericDoc.DocDate", xStartDate, xEndDate));
      if (xStartNo != 0)
        lsql = Condition.Merge(lsql, "j.GenericDoc.DocNo>=" + xStartNo.ToString());
      if (xEndNo != 0)
        lsql = Condition.Merge(lsql, "j.GenericDoc.DocNo<=" + xEndNo.ToString());
      if (xDocStatus > 0)
        lsql = Condition.Merge(lsql, "j.GenericDoc.DocStatus & " + xDocStatus.ToString() + "<>0");
      lsql = Condition.Merge(lsql, "size(j.GenericDoc.GenLdItems) >0");
      if (lsql != "")
        lsql = " Where " + lsql;
      DBSession ldbs = new DBSession(false, true);
      IList llist = ldbs.GetList("Select j.GenericDoc from CPurchaseDoc j " + lsql + " Order By j.GenericDoc.DocDate Desc");
      ldbs.Close();
      return llist;
    }

    /// <summary>
    /// Depreciation accounts are chosen from the CAssetAcc table when the kernel uses places,
    /// centers or projects. Otherwise GetDepreciationAcconutFor uses the group's own account.
    /// </summary>
    public bool UseAssetAcc
    {
      get
      {
        return CKernelMgr.Instance().UsePlace || CKernelMgr.Instance().UseCenter || CKernelMgr.Instance().UseProject;
      }
    }

    public bool UseAssetReEvaluation
    {
      get
      {
        return Param.GetIntParam("UseAssetReEvaluation", true) > 0;
      }
    }

    public bool AssetGenerateDepreciationGenLds
    {
      get
      {
        return Param.GetIntParam("AssetGenerateDepreciationGenLds", true) > 0;
      }
      set { Param.SetParam("AssetGenerateDepreciationGenLds", value ? "1" : "0"); }
    }

    public bool AssetProjectRequired
    {
      get
      {
        return Param.GetIntParam("AssetProjectRequired", true) > 0;
      }
      set { Param.SetParam("AssetProjectRequired", value ? "1" : "0"); }
    }

    public bool AssetGenerateSaleGenLds
    {
      get
      {
        return Param.GetIntParam("AssetGenerateSaleGenLds", true) > 0;
      }
      set { Param.SetParam("AssetGenerateSaleGenLds", value ? "1" : "0"); }
    }

    public bool AssetGenerateWasteGenLds
    {
      get { return Param.GetIntParam("AssetGenerateWasteGenLds", true) > 0; }
      set
      {
        Param.SetParam("AssetGenerateWasteGenLds", value ? "1" : "0");
      }
    }

    public bool AssetGeneratePurchaseGenLds
    {
      get
      {
        return Param.GetIntParam("AssetGeneratePurchaseGenLds", true) > 0;
      }
      set { Param.SetParam("AssetGeneratePurchaseGenLds", value ? "1" : "0"); }
    }

    /// <summary>
    /// The account settings below store the account ID, or "0" when set to null. They read back
    /// through CAccount.Get with the stored ID.
    /// </summary>
    public CAccount AssetExtraReEvaluationAccount
    {
      get
      {
        return (CAccount)CAccount.Get( typeof( CAccount ), Param.GetIntParam( "AssetExtraReEvaluationAccountID", true ) );
      }
      set
      {
        Param.SetParam( "AssetExtraReEvaluationAccountID", value == null ? "0" : value.ID.ToString() );
      }
    }

    public CAccount AssetExtraReEvaluationDepreciationAccount
    {
      get
      {
        return (CAccount)CAccount.Get( typeof( CAccount ), Param.GetIntParam( "AssetExtraReEvaluationDepreciationAccountID" , true ));
      }
      set
      {
        Param.SetParam( "AssetExtraReEvaluationDepreciationAccountID", value == null ? "0" : value.ID.ToString() );
      }
    }
    public CAccount WastedAccount
    {
      get
      {
        return (CAccount)CAccount.Get(typeof(CAccount), Param.GetIntParam("WastedAccountID", true));
      }
      set
      {
        Param.SetParam("WastedAccountID", value == null ? "0" : value.ID.ToString());
      }
    }

    /// <summary>
    /// Reads the default depreciation account through Param's cached lookup. The flag is handed on
    /// to that lookup.
    /// </summary>
    public CAccount GetDepreciationAccount( bool throwExceptionIfNotDefined = false )
    {
      return Param. GetCachedParam<CAccount>( "AssetDepreciationAccountID" , throwExceptionIfNotDefined );
    }

    /// <summary>
    /// The getter passes true to the lookup. The setter stores 0 for null.
    /// </summary>
    public CAccount DepreciationAccount
    {
      get
      {
        return GetDepreciationAccount(true);
      }
      set
      {
        Param.SetParam( "AssetDepreciationAccountID", (value == null ? 0 : value.ID ).ToString() );
      }
    }

    /// <summary>
    /// Chooses the cost account for a document item's depreciation. With places, centers or
    /// projects in use, the first account entry matches when its group path is a prefix of the
    /// item's group leaf path, and the same holds for each dimension in use. For example, an entry
    /// for path "1/4/" matches an item under "1/4/7/". A null path counts as empty and so matches
    /// everything, which lets the list order decide between overlapping entries.
    /// </summary>
    public CAccount GetDepreciationAcconutFor(NHibernate.ISession s, IList<CAssetAcc> assetAccs, CDocItem item)
    {
      CAccount lsrcAccount = null;
      // Dimensions not in use are skipped, so an entry's place, center or project matters only
      // when the kernel turns it on.
      if (UseAssetAcc)
        lsrcAccount = assetAccs.FirstOrDefault(x => (item.GroupLeaf?.Path ?? "").StartsWith(x.AssetGroupNode?.Path ?? "") &&
          (!CKernelMgr.Instance().UsePlace || (item.Place?.Path ?? "").StartsWith(x.Place?.Path ?? "")) &&
          (!CKernelMgr.Instance().UseCenter || (item.Center?.Path ?? "").StartsWith(x.Center?.Path ?? "")) &&
          (!CKernelMgr.Instance().UseProject || (item.Project?.Path ?? "").StartsWith(x.Project?.Path ?? "")))?.Account;
      else
      {
        lsrcAccount = item.Group.DepreciationCostAccount;
      }
      // When no entry matches, or the group has no cost account, the default depreciation account
      // is used. Its getter passes true to the lookup.
      if (lsrcAccount is null) lsrcAccount = DepreciationAccount;
      return lsrcAccount;
    }

    public CAccount AssetPurchaseControlAccount
    {
      get
      {
        return (CAccount)CAccount.Get( typeof(CAccount), Param.GetIntParam( "AssetPurchaseControlAccountID", true ) );
      }
      set
      {
        Param.SetParam( "AssetPurchaseControlAccountID", value == null ? "0" : value.ID.ToString() );
      }
    }

    public CAccount AssetSaleControlAccount
    {
      get
      {
        return (CAccount)CAccount.Get( typeof(CAccount), Param.GetIntParam( "AssetSaleControlAccountID" , true ));
      }
      set
      {
        Param.SetParam( "AssetSaleControlAccountID", value == null ? "0" : value.ID.ToString() );
      }
    }

    public CAccount AssetSaleRevExAccount
    {
      get
      {
        return (CAccount)CAccount.Get( typeof(CAccount), Param.GetIntParam( "AssetSaleRevExAccountID" , true ));
      }
      set
      {
        Param.SetParam( "AssetSaleRevExAccountID", value == null ? "0" : value.ID.ToString() );
      }
    }

    public CAccount AssetSaleTaxAccount
    {
      get
      {
        return (CAccount)CAccount.Get( typeof(CAccount), Param.GetIntParam( "AssetSaleTaxAccountID" , true ));
      }
      set
      {
        Param.SetParam( "AssetSaleTaxAccountID", value == null ? "0" : value.ID.ToString() );
      }
    }

    /// <summary>
    /// Uses the configured start month when its ID is positive, or else the first asset month.
    /// Returns that month's number, or 0 when no month is found.
    /// </summary>
    public int AssetStartMonth
    {
      get
      {
        CAssetMonth lassetMonth = null;
        int lmonthID = Param.GetIntParam( "AssetStartMonthID" , true );
        if (lmonthID > 0)
          lassetMonth = CPersistable.Get<CAssetMonth>( lmonthID );
        else
          lassetMonth = CAssetMonth.GetFirst();
        if (lassetMonth != null)
          return (int)lassetMonth.Month;
        return 0;
      }
    }

    /// <summary>
    /// Fixed fallback value used by GetAssetNonUsablesMinValue.
    /// </summary>
    public int AssetUsablesMinNo
    {
      get
      {
        return 800000;
      }
    }

    /// <summary>
    /// Takes the value of the earliest table entry dated on or after the gain date. When no row is
    /// found the result converts to 0, and a value of 0 from either case falls back to
    /// AssetUsablesMinNo.
    /// </summary>
    public int GetAssetNonUsablesMinValue( string gainDate, DBSession dbs )
    {
      // Single quotes in the date are doubled so the value stays inside the SQL string literal. A
      // null date becomes an empty string, and every entry compares on or after it.
      int lvalue = Convert.ToInt32(dbs.GetFirstResult("Select t.Value From CAssetNonUsablesTable t Where t.Date>='" + (gainDate ?? "").Replace("'", "''") + "' Order By t.Date"));
      if (lvalue != 0)
        return lvalue;
      return AssetUsablesMinNo;
    }

    /// <summary>
    /// The title is the prefix alone when no month exists. Otherwise the month title is followed by
    /// whether its calculation is done.
    /// </summary>
    public string CurrentAssetMonthTitle
    {
      get
      {
        string result = "ماه جاري : ";
        CAssetMonth lassetMonth = CurrentAssetMonth;
        if (lassetMonth != null)
        {
          result += lassetMonth.Title;
          result += lassetMonth.IsClosed ? " - محاسبات ماه انجام شده است" : " - محاسبات ماه انجام نشده است";
        }
        return result;
      }
    }

    /// <summary>
    /// The tree factories are empty until RegisterFactories supplies them.
    /// </summary>
    public ITreeFactory<CAssetGroup> AssetGroupFactory
    {
      get { return assetGroupFactory; }
    }

    public ITreeFactory<CAssetLocation> AssetLocationFactory
    {
      get { return assetLocationFactory; }
    }

#endregion

    private ITreeFactory<CAssetGroup> assetGroupFactory;
    private ITreeFactory<CAssetLocation> assetLocationFactory;

    /// <summary>
    /// Protected so instances come through Instance. At construction no handler can yet be attached
    /// to the event, and any exception from the call is swallowed.
    /// </summary>
    protected CAssetMgr()
    {
      try
      {
        AssetMonthChanged();
      }
      catch { }

      // Registers a factory for each asset document type with the kernel manager.
      CKernelMgr.Instance().RegisterDocInfo( () => new CDepreciationDoc() );
      CKernelMgr.Instance().RegisterDocInfo( () => new CWastedDoc() );
      CKernelMgr.Instance().RegisterDocInfo( () => new CPurchaseDoc() );
      CKernelMgr.Instance().RegisterDocInfo( () => new CAssetSaleDoc() );
      CKernelMgr.Instance().RegisterDocInfo( () => new CReEvaluationDoc() );
    }

    /// <summary>
    /// Replaces both tree factories. Callers must run this before the factory properties are used.
    /// </summary>
    public void RegisterFactories( ITreeFactory<CAssetGroup> assetGroupFac, ITreeFactory<CAssetLocation> assetLocationFac )
    {
      assetGroupFactory = assetGroupFac;
      assetLocationFactory = assetLocationFac;
    }

    public void CreateSchema()
    {
    }

    /// <summary>
    /// Creates the asset admin role and its action tree: settings, base data, operations and
    /// reports under one root. SQL steps move or rename legacy action rows before CreateAction runs
    /// for each name.
    /// </summary>
    public void DefineActions()
    {
      AccessMgr lamgr = AccessMgr.Instance();
      lamgr.CreateAdminRole("ASSET", "دارايي ثابت");
      CAction groot = lamgr.CreateAction("ASSET", "ASSET", "دارايي ثابت", null, false);
      CAction gset = lamgr.CreateAction("ASSET", "ASSET_SET", "تنظيمات", groot, false);
      CAction gdef = lamgr.CreateAction("ASSET", "ASSET_DEF", "اطلاعات پايه", groot, false);
      CAction gopr = lamgr.CreateAction("ASSET", "ASSET_OPR", "عمليات", groot, false);
      CAction grpt = lamgr.CreateAction("ASSET", "ASSET_RPT", "گزارشات", groot, false);

      // A legacy parameter action is renamed and re-parented under settings. If that leaves two
      // rows with the new name, the next delete removes all of them, and CreateAction then adds a
      // single fresh row.
      DBOpr.DoNonQuerySQL("Update Action Set ParentID=" + gset.ID + ", [Name]='SET_ASSET_PARAMS' Where [Name] Like 'DEF_ASSET_PARAMS'");
      DBOpr.DoNonQuerySQL("Delete From Action Where [Name]='SET_ASSET_PARAMS' And [Name] In (Select [Name] From Action Group By [Name] Having Count([Name])>1)");
      lamgr.CreateAction("ASSET", "SET_ASSET_PARAMS", "تنظيمات سيستم دارايي ثابت", gset);
      // Base-data actions still under operations are moved under base data. The group action gets
      // the same rename-then-deduplicate step as above.
      DBOpr.DoNonQuerySQL("Update Action Set ParentID=" + gdef.ID + " Where [Name] Like 'DEF%' And ParentID=" + gopr.ID);
      DBOpr.DoNonQuerySQL("Update Action Set [Name]='DEF_ASSETGROUP' Where [Name] = 'DEF_AssetGroup'");
      DBOpr.DoNonQuerySQL("Delete From Action Where [Name]='DEF_ASSETGROUP' And [Name] In (Select [Name] From Action Group By [Name] Having Count([Name])>1)");
      lamgr.CreateAction("ASSET", "DEF_ASSETGROUP", "تعريف گروههاي دارايي", gdef);

      lamgr.CreateAction("ASSET", "DEF_ASSETPOSITION", "تعريف محل استقرار", gdef);
      CAction liasset = lamgr.CreateAction("ASSET", "ASSETGOOD", "دارايي\u200C ثابت", gdef, false);
      lamgr.CreateAction("ASSET", "INSERT_ASSETGOOD", "تعريف دارايي\u200C ثابت", liasset);
      lamgr.CreateAction("ASSET", "VIEW_ASSETGOOD", "مشاهده دارايي\u200C ثابت", liasset);
      // The old DEF_ASSETGOOD action becomes EDIT_ASSETGOOD under the asset-good node, removing
      // duplicates the same way.
      DBOpr.DoNonQuerySQL("Update Action Set [Name]='EDIT_ASSETGOOD' Where [Name] = 'DEF_ASSETGOOD'");
      DBOpr.DoNonQuerySQL("Delete From Action Where [Name]='EDIT_ASSETGOOD' And [Name] In (Select [Name] From Action Group By [Name] Having Count([Name])>1)");
      DBOpr.DoNonQuerySQL("Update Action Set ParentID=" + liasset.ID + " Where [Name] = 'EDIT_ASSETGOOD'");
      lamgr.CreateAction("ASSET", "EDIT_ASSETGOOD", "ويرايش دارايي\u200C ثابت", liasset);

      // The permission to edit confirmed assets exists only while AllowAssetGoodConfirmedSomeEdit
      // is on.
      if (AllowAssetGoodConfirmedSomeEdit)
        lamgr.CreateAction("ASSET", "EDIT_ASSETGOOD_CONFIRMED", "ويرايش عنوان دارايي ثابت تاييد شده", liasset);

      lamgr.CreateAction("ASSET", "EDIT_ASSETGOODPROPERTIES", "ويرايش مشخصات ويژه دارايي\u200C ثابت", liasset);
      lamgr.CreateAction("ASSET", "DELETE_ASSETGOOD", "حذف دارايي\u200C ثابت", liasset);
      lamgr.CreateAction("ASSET", "DEF_ASSETACC", "تعريف حسابهاي استهلاك دارايي", gdef);
      lamgr.CreateAction("ASSET", "OPR_ASSETMONTH", "ايجاد و حذف ماه سيستم", gopr);

      lamgr.CreateAction("ASSET", "OPR_ASSET_CONFIRM", "تاييد كردن كارت دارايي ثابت", gopr);
      lamgr.CreateAction("ASSET", "OPR_ASSETS", "انجام و برگشت محاسبات دارايي ثابت", gopr);
      DBOpr.DoNonQuerySQL("Update Action Set Caption=N'انجام و برگشت محاسبات دارايي ثابت' Where Name='OPR_ASSETS'");
      lamgr.CreateAction("ASSET", "OPR_ASSET_ATTACHMENT", "تعديلات دارايي", gopr);
      lamgr.CreateAction("ASSET", "OPR_ASSET_REEVALUATION", "تجديد ارزيابي دارايي", gopr);
      lamgr.CreateAction("ASSET", "OPR_ASSET_REVIEW", "بازبيني دارايي", gopr);
      lamgr.CreateAction("ASSET", "OPR_ASSET_TRANS", "انتقال دارايي", gopr);
      lamgr.CreateAction("ASSET", "OPR_ASSET_SALE", "فروش دارايي", gopr);
      lamgr.CreateAction("ASSET", "OPR_ASSET_ASIDE", "كنار گذاري دارايي", gopr);
      lamgr.CreateAction("ASSET", "OPR_ASSET_REPAIR", "تعميرات دارايي", gopr );
      lamgr.CreateAction("ASSET", "OPR_ASSET_WASTE", "اسقاط دارايي", gopr);
      lamgr.CreateAction("ASSET", "OPR_ASSET_REARRANGEDOCNO", "مرتب سازي شماره رويدادها", gopr);

      // Report actions still under operations move to the reports node. The old combined
      // RPT_ASSETS action is deleted in favour of the separate quantity and amount report actions.
      DBOpr.DoNonQuerySQL("Update Action Set ParentID=" + grpt.ID + " Where [Name] Like 'RPT%' And ParentID=" + gopr.ID);
      if (CAction.GetByName("RPT_ASSETS", null) != null)
        CAction.GetByName("RPT_ASSETS", null).Delete();
      lamgr.CreateAction("ASSET", "RPT_ASSET_QTY", "گزارشات مقداري دارايي ثابت", grpt);
      lamgr.CreateAction("ASSET", "RPT_ASSET_PRC", "گزارشات ريالي دارايي ثابت", grpt);
    }

    /// <summary>
    /// Reworks older asset tables and data, each block guarded by a check for a table or column, so
    /// a step runs only while its target column is still missing.
    /// </summary>
    public void PreUpdateSchema()
    {
      //اصلاح کد حسابهای دارایی
      if (DBOpr.TableExist(HBFactory.Instance().Database, "AssetAcc") && !DBOpr.FieldExist(HBFactory.Instance().Database, "AssetAcc", "AssetGroupNodeID"))
      {
        // Asset accounts move from a group ID to a group-node ID. Constraints are dropped first so
        // the old column can be removed.
        DBOpr.DropConstraints(HBFactory.Instance().Database, "AssetAcc");
        DBOpr.AddColumn("AssetAcc", "AssetGroupNodeID", "int");
        DBOpr.DoNonQuerySQL("UPDATE acc SET acc.AssetGroupNodeID=node.ID FROM assetacc acc, AssetGroup node WHERE acc.AssetGroupID=node.id");
        DBOpr.DoNonQuerySQL("alter table assetacc Drop Column AssetGroupID");
      }

      //مقدار دهی فیلدهای جدید
      string dbname = HBFactory.Instance().Database;
      // Backfills the after-calculation totals. Months are walked in Year*100+Month order, and
      // each month's rows take the opening values of the next month's rows for the same good. For
      // months A, B and C, A takes from B and B from C; C, the last, takes from the current
      // AssetGood row.
      if (DBOpr.TableExist(dbname, "AssetGoodHistory") && !DBOpr.FieldExist(dbname, "AssetGoodHistory", "TotalValueAfterCalc"))
      {
        DBOpr.AddColumn("AssetGoodHistory", "TotalValueAfterCalc", "float");
        DBOpr.AddColumn("AssetGoodHistory", "TotalDepreciationAfterCalc", "float");
        // The single session is committed once, after all the updates.
        var llsts = DBOpr.ExecuteQuery("select id from AssetMonth order by Year*100+Month", false);
        DBSession ldbsp = new DBSession(false, true);
        int lprevAssetMonth = 0;
        string lsql = "";
        foreach (object[] llst in llsts)
        {
          int llstAssetMonthID = (int)llst.GetValue(0);
          // The first month has no predecessor, so the update starts from the second.
          if (lprevAssetMonth != 0)
          {
            lsql = "update p";
            lsql += " set p.TotalValueAfterCalc = n.TotalValue";
            lsql += " , p.TotalDepreciationAfterCalc = n.TotalDepreciation";
            lsql += " from AssetGoodHistory p , AssetGoodHistory n";
            lsql += " where p.AssetMonthID = " + lprevAssetMonth.ToString();
            lsql += " and n.AssetMonthID = " + llstAssetMonthID.ToString();
            lsql += " and p.AssetGoodID = n.AssetGoodID";
            ldbsp.ExecuteNonQuerySQL(lsql);
          }
          lprevAssetMonth = llstAssetMonthID;
        }
        // lprevAssetMonth now holds the last month, or 0 when no months exist, in which case the
        // update matches no rows.
        lsql = "update p";
        lsql += " set p.TotalValueAfterCalc = g.TotalValue";
        lsql += " , p.TotalDepreciationAfterCalc = g.TotalDepreciation";
        lsql += " from AssetGoodHistory p , AssetGood g";
        lsql += " where p.AssetMonthID = " + lprevAssetMonth.ToString();
        lsql += " and p.AssetGoodID = g.ID";
        ldbsp.ExecuteNonQuerySQL(lsql);
        ldbsp.Commit();
      }

      //تمیز کردن سوابق دارایی
      if (DBOpr.TableExist(dbname, "AssetGoodHistory") && !DBOpr.FieldExist(dbname, "AssetGoodHistory", "AssetStatusAfterCalc"))
      {
        // Each history row's status after calculation is the status of the same good's next
        // history row by ID. Rows with no successor take the good's current status from AssetGood.
        DBOpr.AddColumn("AssetGoodHistory", "AssetStatusAfterCalc", "int");
        DBSession ldbsp = new DBSession(false, true);
        string lsql = @"update  h  
                set h.AssetStatusAfterCalc =
                (select top 1 hn.AssetStatus from AssetGoodHistory hn
                where hn.AssetGoodID = h.AssetGoodID
                and hn.id > h.id order by hn.id)
                from AssetGoodHistory h";
        ldbsp.ExecuteNonQuerySQL(lsql);
        lsql = @"update  h  
                set h.AssetStatusAfterCalc = 
                (select g.AssetStatus from AssetGood g 
                where g.ID=h.AssetGoodID)
                from  AssetGoodHistory h 
                where h.AssetStatusAfterCalc is null";
        ldbsp.ExecuteNonQuerySQL(lsql);
        ldbsp.Commit();
      }

      // Folds the separate group tree into AssetGroup. Existing groups become leaves. Inner tree
      // nodes without a BizRefID are inserted as non-leaf groups keeping their tree IDs, and
      // leaves take their parent from the tree node that refers to them.
      if (!DBOpr.FieldExist(HBFactory.Instance().Database, "AssetGroup", "ParentID") && DBOpr.TableExist(HBFactory.Instance().Database, "AssetGroupTree") && DBOpr.ExecuteQuery("select id from AssetGroupTree").Count > 0)
      {
        DBOpr.AddColumn("AssetGroup", "ParentID", "[int] NULL");
        DBOpr.AddColumn("AssetGroup", "IsLeaf", "[bit] NULL");
        DBOpr.AddColumn("AssetGroup", "[Path]", "[nvarchar](255) NULL");
        DBOpr.DoNonQuerySQL("update AssetGroup set IsLeaf = 1");
        DBOpr.DoNonQuerySQL("insert into AssetGroup (id, objver, code, name, parentid, isleaf, comments)" +
          " select id, 1, code, name, parentid, 0, comments from AssetGroupTree where bizrefid is null");
        DBOpr.DoNonQuerySQL("update AssetGroup set parentid = AssetGroupTree.ParentID from AssetGroupTree" +
          " where AssetGroup.id = AssetGroupTree.BizRefID");
        // Paths are rebuilt after the parent links are set. Account entries that pointed at a tree
        // node are then repointed to the group that node referred to.
        DBOpr.BuildPath("AssetGroup");
        DBOpr.DropConstraints(HBFactory.Instance().Database, "AssetGroupTree");
        DBOpr.DropConstraints(HBFactory.Instance().Database, "AssetAcc");
        DBOpr.DoNonQuerySQL("update AssetAcc set AssetGroupNodeID = bizrefid from AssetGroupTree where AssetGroupNodeID = AssetGroupTree.id and bizrefid is not null");
      }
      // Creates the first transfer record of each good from its location data, only while
      // AssetGood still has LocationID.
      if (DBOpr.TableExist(dbname, "AssetTrans") && !DBOpr.FieldExist(dbname, "AssetTrans", "FirstTransUpdateFlag") && DBOpr.TableExist(dbname, "AssetGood") && DBOpr.FieldExist(dbname, "AssetGood", "LocationID"))
      {
        // ثبت اولیه
        DBOpr.AddColumn("AssetTrans", "FirstTransUpdateFlag", "bit");
        if (!DBOpr.FieldExist(dbname, "AssetTrans", "Comments")) DBOpr.AddColumn("AssetTrans", "Comments", "nvarchar(255) NULL");
        string lreason = "ثبت اوليه";
        // Goods with no history get a transfer whose ID equals the good's ID, using the good's
        // current location and gain date.
        DBOpr.DoNonQuerySQL("insert into AssetTrans(id, ObjVer, AssetGoodID, Date, PlakNo, LocationID, ResponsibleID, PlaceID, CenterID,  Comments,FirstTransUpdateFlag)" +
          "select id,1,id,GainDate,PlakNo,LocationID,ResponsibleID, PlaceID, CenterID,'" + lreason + "',1" +
          " from AssetGood where not exists (select id from AssetGoodHistory where AssetGoodHistory.AssetGoodID=AssetGood.ID)");
        // Goods with history take the location from their earliest month's history row, and that
        // row's ID becomes the transfer ID.
        foreach (object lobj in DBOpr.ExecuteQuery("select id from AssetGood where exists" +
          " (select id from AssetGoodHistory where AssetGoodHistory.AssetGoodID=AssetGood.ID)"))
        {
          int id = CalrenorOther.GetIntArrayValue((Array)lobj, 0);
          DBOpr.DoNonQuerySQL("insert into AssetTrans(id, ObjVer, AssetGoodID, Date, PlakNo, LocationID, ResponsibleID, PlaceID, CenterID, Comments,FirstTransUpdateFlag)" +
                              "select top 1 h.id,1,h.AssetGoodID,g.GainDate,g.PlakNo,h.LocationID,h.ResponsibleID, h.PlaceID, h.CenterID,'" + lreason + "',1" +
                              " from AssetGoodHistory h" +
                              " join AssetMonth m on h.AssetMonthID = m.ID" +
                              " join AssetGood g on h.AssetGoodID = g.ID" +
                              " where AssetGoodID = " + id.ToString() +
                              " order by m.Year*100+m.Month");
        }
      }
      // ایجاد جدول تعمیرات
      if (!DBOpr.TableExist(dbname, "AssetRepair"))
      {
        // Marks the repair-status correction for UpdateSchema to run.
        Param.SetParam("AssetRepairUpdateFlag", "1");
      }

      // پارامتر جدید
      if (DBOpr.GetRecordCount(HBFactory.Instance().Database, "Param", "PKey='AssetGenerateWasteGenLds'") == 0)
      {
        // The waste ledger-lines setting is set to on only when no such parameter row exists yet.
        Param.SetParam("AssetGenerateWasteGenLds", "1");
      }
      // Documents without a date get their asset month's last day as text. Months 1–6 end on 31,
      // months 7–11 on 30 and month 12 on 29. For example, year 1402 month 4 gives '1402/04/31'
      // and month 8 gives '1402/08/30'.
      DBOpr.DoNonQuerySQL("update g  Set g.DocDate =" +
        " ltrim(rtrim(str(m.[year]))) + '/' + iif(m.[month] < 10, '0', '') + ltrim(rtrim(str(m.[month]))) + '/' + iif(m.[month] < 7, '31', iif(m.[month] < 12, '30', '29'))" +
        " from GenericDoc g, AssetDoc d, AssetMonth m" +
        " where g.id = d.id and d.AssetMonthID = m.id and g.DocDate is null");
    }

    /// <summary>
    /// Runs after PreUpdateSchema's flag has been set. It redefines actions, reloads the group
    /// templates, recreates month documents, fills transfers and statuses, and moves typed asides
    /// into repairs. It also resets depreciation on history rows whose usage date is after the
    /// month's first day while their total stays unchanged, and it sets missing expiration dates.
    /// </summary>
    public void UpdateSchema()
    {
      DefineActions();
      // The template is reloaded from Asset1401.xml whenever the root count is not 25. A missing
      // file throws.
      if (CAssetGroupTemplate.GetRootList().Count != 25)
      {
        string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Asset1401.xml");
        if (System.IO.File.Exists(path))
        {
          DBOpr.DoNonQuerySQL("delete from AssetGroupTemplate");
          CAssetGroupTemplate.SaveFromXml(path);
        }
        else
          throw new CException("فايل Asset1401.xml يافت نشد");
      }

      DBSession ldbs1 = new DBSession(false, true);
      // Month documents are created for every month in calendar order, in one session committed
      // afterwards.
      foreach (CAssetMonth assetMonth in ldbs1.GetList("from CAssetMonth d order by d.Year*100+d.Month"))
        assetMonth.CreateMonthDocs();
      ldbs1.Commit();

      // Goods without any transfer get a first one. Afterwards each good's earliest transfer, by
      // date then ID, takes the good's usage date when the two differ.
      if (DBOpr.FieldExist(HBFactory.Instance().Database, "AssetGood", "LocationID"))
      {
        // ثبت اولیه
        string lreason = "ثبت اوليه";
        DBOpr.DoNonQuerySQL("insert into AssetTrans(id, ObjVer, AssetGoodID, Date, PlakNo, LocationID, ResponsibleID, PlaceID, CenterID,  Comments,FirstTransUpdateFlag)" +
          "select id,1,id,GainDate,PlakNo,LocationID,ResponsibleID, PlaceID, CenterID,'" + lreason + "',1" +
          " from AssetGood where not exists (select id from AssetTrans where AssetTrans.AssetGoodID = AssetGood.ID)");
      }
      //تائیدیه های ثبت اولیه
      DBOpr.DoNonQuerySQL("update t set t.date = g.usagedate " +
        "from AssetGood g ,AssetTrans t\r\n" +
        "where t.assetgoodid = g.id\r\n" +
        "and isnull(t.date,'') <> isnull(g.usagedate,'')\r\n" +
        "and t.id = (select top 1 t2.id from AssetTrans t2 where  t2.AssetGoodID =t.AssetGoodID order by t2.date,t2.id)");

      // Asides with a positive type are copied into repairs with the same ID and then deleted from
      // the aside table.
      if (DBOpr.FieldExist(HBFactory.Instance().Database, "AssetAside", "AssetAsideType"))
      {
        DBOpr.DoNonQuerySQL("insert into AssetRepair (ID, ObjVer, AssetGoodID, Date, EndDate, Comments)" +
        " select ID, ObjVer, AssetGoodID, Date, EndDate, isnull(Reason,'')+''+isnull(Comments,'')" +
        " from AssetAside where isnull(AssetAsideType,0) > 0");
        DBOpr.DoNonQuerySQL("delete from AssetAside where isnull(AssetAsideType,0) > 0");
      }
      var lassetMonth = Instance().CurrentAssetMonth;
      // Runs only with a current month and while the flag is set. The flag is removed after the
      // commit, so the correction runs once.
      if (lassetMonth != null && Param.GetIntParam("AssetRepairUpdateFlag", true) > 0)
      { // تصحیح کنار گذاری و تعمیر
        ldbs1 = new DBSession(false, true);
        // History rows with one of these statuses, for goods that have an aside or repair record,
        // get their status recomputed.
        string lsql = "from CAssetGoodHistory h where h.AssetStatus in (1, 2, 32)";
        lsql += " and (h.AssetGood in (select a.AssetGood from CAssetAside a)";
        lsql += " or h.AssetGood in (select r.AssetGood from CAssetRepair r))";
        lsql += " order by h.AssetGood.ID, h.AssetMonth.ID";
        foreach (CAssetGoodHistory llh in ldbs1.GetList(lsql))
        {
          // The status is evaluated on the date one month before the history month's start date.
          string lcalcDate = CalrenorDateTime.AddMonth(llh.AssetMonth.StartDate, -1);
          var lassetStatus = getAssetStatus(llh.AssetGood, lcalcDate);
          llh.AssetStatus = lassetStatus;
        }
        // For the goods' current status, the reference date is the current month's start date when
        // that month is closed. When it is open, the date is one month earlier.
        string lcalcDate2 = lassetMonth.StartDate;
        if (!lassetMonth.IsClosed) lcalcDate2 = CalrenorDateTime.AddMonth(lassetMonth.StartDate, -1);
        lsql = "from CAssetGood g where g.AssetStatus in (1, 2, 32)";
        lsql += " and (g in (select a.AssetGood from CAssetAside a)";
        lsql += " or g in (select r.AssetGood from CAssetRepair r))";
        lsql += " order by g.ID";
        foreach (CAssetGood lg in ldbs1.GetList(lsql))
        {
          var lassetStatus = getAssetStatus(lg, lcalcDate2);
          lg.AssetStatus = lassetStatus;
        }
        ldbs1.Commit();
        Param.DelParam("AssetRepairUpdateFlag");
      }

      // تبدیل داده های بیت دلیل به توضیحات
      if (DBOpr.FieldExist(HBFactory.Instance().Database, "AssetAside", "Reason"))
      {
        // Text from the reason field is appended to the comments, and the reason is then cleared.
        DBOpr.DoNonQuerySQL("update AssetAside set Comments=isnull(Comments,'')+' '+Reason where isnull(Reason,'')<>''");
        DBOpr.DoNonQuerySQL("update AssetAside set Reason='' where isnull(Reason,'')<>''");
      }

      //حل موقت مطلق شدن مانده استهلاک
      DBOpr.DoNonQuerySQL(@"update h
                set TotalDepreciation=0,TotalDepreciationAfterCalc=0,MonthDepreciation=0
                from AssetGoodHistory h,AssetMonth m
                where h.AssetMonthID = m.id
                and h.TotalDepreciation>10 and h.TotalDepreciation = h.TotalDepreciationAfterCalc 
                and h.UsageDate >ltrim(rtrim(str(m.Year)))+'/'+(case when m.Month<10 then '0' else '' end)+ltrim(rtrim(str(m.month)))+'/01'");

      // تمام شدن عمر سند
      DBSession ldbs = new DBSession(false, true);
      // Selects goods with a usage date and no expiration date whose group's method is None. Each
      // is asked to update its expiration date, and all are committed in one session.
      string lsqlDriver = "from CAssetGood lg where ltrim(rtrim(isnull(lg.ExpirationDate,'')))=''";
      lsqlDriver += " and ltrim(rtrim(isnull(lg.UsageDate,'')))!=''";
      lsqlDriver += " and lg.AssetGroup.DepreciationMethod = " + ( (int) EDepreciationMethod.None ).ToString();
      foreach (CAssetGood lg in ldbs.GetList(lsqlDriver))
      {
        lg.UpdateExpirationDate(true);
      }
      ldbs.Commit();
    }

    /// <summary>
    /// Aside takes precedence over repair; a good that is neither on the given date is active.
    /// </summary>
    private EAssetGoodAssetStatus getAssetStatus(CAssetGood xGood, string xCalcDate)
    {
      if (xGood.IsAsided(xCalcDate)) return EAssetGoodAssetStatus.Asided;
      if (xGood.IsRepaired(xCalcDate)) return EAssetGoodAssetStatus.Repair;
      return EAssetGoodAssetStatus.Active;
    }

    /// <summary>
    /// Undoes the calculation of the given month and every later one. It first checks the
    /// documents, restores each good from history, and then deletes the histories, months and
    /// documents of that span in one session.
    /// </summary>
    public void UndoMonthCalc( CAssetMonth xFromMonth )
    {
      DBSession ldbs = new DBSession(false,true);
      try
      {
        // The month is reloaded in this session so it can be changed and deleted here.
        xFromMonth = (CAssetMonth)ldbs.Get( typeof(CAssetMonth) , xFromMonth.ID);
        // The span is months with Year*100+Month at or after this month. For example, 1402/5 gives
        // 140205.
        string lmonthCond = " where d.AssetMonth.Year * 100 + d.AssetMonth.Month >= " + xFromMonth.YearMonth.ToString();
        foreach (CAssetDoc ldoc in ldbs.GetList("from CAssetDoc d" + lmonthCond))
        {
          // A document past Confirmed blocks the whole undo. The session closes and nothing is
          // committed.
          if (ldoc.DocStatus > EDocStatus.Confirmed)
          {
            ldbs.Close();
            throw new CException("سند " + ldoc.DocTypeTitle + " در وضعيت " + ldoc.DocStatusTitle + " بوده و قابل حذف كردن نيست");
          }
          // Ledger lines of every document in the span are cleared.
          ldoc.GenLdItems.Clear();
        }
        // Column order matters: positions 0–11 are read back by index below.
        string lrestoreAllFields = "select " +
           "{0}.AssetGood.ID" +
           ",{0}.CumulativeDepreciation" +
           ",{0}.TotalDepreciation" +
           ",{0}.TotalValue" +
           ",{0}.MonthDepreciation" +
           ",{0}.AssetStatus" +
           ",{0}.RoundRemain" +
           ",{0}.PlakNo" +
           ",{0}.ReEvaluationValue" +
           ",{0}.ReEvaluationTotalDepreciation" +
           ",{0}.ReEvaluationMonthDepreciation" +
           ",{0}.ReEvaluationExtra";
        // The given month's history rows hold the values copied before its calculation, so they
        // restore the goods to their state before the calculation.
        string lsql = String.Format(lrestoreAllFields, "h") + " from CAssetGoodHistory h";
        lsql += " where h.AssetMonth.ID = " + xFromMonth.ID.ToString();
        lsql += " order by ID desc";

        IList llgLdsList = ldbs.GetList(lsql);
        string lgoodCond = "from CAssetGood g";
        // The match is a linear search through the month's rows for each good.
        foreach (CAssetGood llg in ldbs.GetList(lgoodCond))
        {
          Array llds = null;
          foreach (Array ll in llgLdsList)
            if (llg.ID == CalrenorOther.GetIntArrayValue(ll, 0))
            {
              llds = ll;
              break;
            }
          // A good without a row in the given month takes its earliest row in a later month of the
          // span instead.
          if (llds == null)
          {
            string lsubCond = String.Format(lrestoreAllFields, "d") + " from CAssetGoodHistory d";
            lsubCond += lmonthCond;
            lsubCond += " and d.AssetGood.ID = " + llg.ID.ToString();
            lsubCond += " order by d.AssetMonth.ID";
            llds = (Array)ldbs.GetFirstResult(lsubCond);
          }
          // Goods without history in the span keep their current values.
          if (llds != null)
          {
            llg.CumulativeDepreciation = CalrenorOther.GetDoubleArrayValue(llds, 1);
            llg.TotalDepreciation = CalrenorOther.GetDoubleArrayValue(llds, 2);
            llg.TotalValue = CalrenorOther.GetDoubleArrayValue(llds, 3);
            llg.MonthDepreciation = CalrenorOther.GetDoubleArrayValue(llds, 4);
            llg.AssetStatus = (EAssetGoodAssetStatus)llds.GetValue(5);
            llg.RoundRemain = CalrenorOther.GetDoubleArrayValue(llds, 6);
            llg.PlakNo = CalrenorOther.GetStringArrayValue(llds, 7);
            llg.ReEvaluationValue = CalrenorOther.GetDoubleArrayValue(llds, 8);
            llg.ReEvaluationTotalDepreciation = CalrenorOther.GetDoubleArrayValue(llds, 9);
            llg.ReEvaluationMonthDepreciation = CalrenorOther.GetDoubleArrayValue(llds, 10);
            llg.ReEvaluationExtra = CalrenorOther.GetDoubleArrayValue(llds, 11);
          }
        }
        // The given month is deleted below together with every later month, its history and its
        // documents.
        xFromMonth.IsClosed = false;
        lsql = "from CAssetGoodHistory d";
        ldbs.Session.Delete(lsql + lmonthCond);
        ldbs.Session.Delete("from CAssetMonth d where d.Year * 100 + d.Month >= " + xFromMonth.YearMonth.ToString());
        ldbs.Session.Delete("from CDepreciationDoc d" + lmonthCond);
        ldbs.Session.Delete("from CWastedDoc d" + lmonthCond);
        ldbs.Session.Delete("from CAssetSaleDoc d" + lmonthCond);
        ldbs.Session.Delete("from CReEvaluationDoc d" + lmonthCond);
        ldbs.Commit();
        AssetMonthChanged();
      }
      catch (Exception ex)
      {
        ldbs.Close();
        throw ex;
      }
    }

    /// <summary>
    /// Opens a new month only after the latest month is closed and when the same year and month
    /// does not already exist. Its documents are created and dated at the month's end before it is
    /// saved.
    /// </summary>
    public CAssetMonth CreateNewMonth(int xYear, int xMonth)
    {
      CAssetMonth lmonth = CurrentAssetMonth;
      // A null current month means this is the first month.
      if (lmonth != null && !lmonth.IsClosed)
        throw new CException("محاسبات ماه سيستم انجام نشده است");
      lmonth = CAssetMonth.Get(xYear, xMonth);
      if (lmonth != null)
        throw new CException("ماه " + lmonth.Title + " قبلا ايجاد شده است");
      lmonth = new CAssetMonth();
      lmonth.Year = xYear;
      lmonth.Month = (EMonth)xMonth;
      lmonth.DocDate = lmonth.EndDate;
      lmonth.CreateMonthDocs();
      lmonth.Save();
      AssetMonthChanged();
      return lmonth;
    }

    /// <summary>
    /// Calculates the month and closes it, all in one session: every good is copied to the month's history, each
    /// confirmed good gets its status at the month's end and, when in use, its month's depreciation, the history rows
    /// take the values after the calculation, and the month's documents generate their ledger lines as the settings ask.
    /// </summary>
    public void DoMonthCalc(CAssetMonth xMonth)
    {
      DBSession ldbs = new DBSession(false, true);
      try
      {
        xMonth = (CAssetMonth)ldbs.Get(typeof(CAssetMonth), xMonth.ID);
        if (xMonth.IsClosed)
          throw new CException("محاسبات ماه " + xMonth.Title + " قبلا انجام شده است");
        // History rows are made before any good changes, so they hold the values from before the
        // calculation. The dictionary maps good ID to row.
        Dictionary<int, CAssetGoodHistory> lhistories = CopyToHistory(xMonth, ldbs);
        // Only confirmed goods are calculated, in asset number order. Unconfirmed goods still get
        // a history row but keep their values.
        foreach (CAssetGood lg in ldbs.GetList("from CAssetGood g where g.SaveStatus = " + ((int)EAssetGoodSaveStatus.Confirm).ToString() + " order by g.AssetNo"))
        {
          calcGood(lg, xMonth);
          // Only goods that took depreciation this month are linked to the month.
          if (lg.MonthDepreciation != 0)
            xMonth.CalcGoods.Add(lg);
          // Each good has a row here because CopyToHistory copies every AssetGood row into this
          // month.
          CAssetGoodHistory lh = lhistories[lg.ID];
          lh.MonthDepreciation = lg.MonthDepreciation;
          lh.TotalDepreciationAfterCalc = lg.TotalDepreciation;
          lh.TotalValueAfterCalc = lg.TotalValue;
          lh.AssetStatusAfterCalc = lg.AssetStatus;
        }
        // The month is marked closed in the same session, before the documents generate their
        // lines.
        xMonth.IsClosed = true;
        xMonth.DepreciationDoc.GenerateGenLdItems(ldbs.Session);
        xMonth.WastedDoc.GenerateGenLdItems(ldbs.Session);
        xMonth.AssetSaleDoc.GenerateGenLdItems(ldbs.Session);
        // Purchase and reevaluation lines are generated only when their settings are on.
        if (AssetGeneratePurchaseGenLds)
          xMonth.PurchaseDoc.GenerateGenLdItems(ldbs.Session);
        if (UseAssetReEvaluation)
          xMonth.ReEvaluationDoc.GenerateGenLdItems(ldbs.Session);
        ldbs.Commit();
        AssetMonthChanged();
      }
      catch
      {
        // On any failure the session closes uncommitted, and the exception is rethrown unchanged.
        ldbs.Close();
        throw;
      }
    }

    /// <summary>
    /// The month's adjustments add their cost and initial depreciation to the good's totals. A good sold or wasted by
    /// the month's end is so; otherwise it is set aside, in repair or active on that day.
    /// An active good in use is depreciated by its group's method: straight-line spreads what is left above the
    /// salvage value over the months up to the expiration date, descending takes the yearly percent of the book
    /// value a month; a group without depreciation takes nothing. The month's amount is rounded to the rial and the
    /// fraction carried to the next month; a rest below MaxUnacceptableRemainAmount is depreciated at once, and the
    /// good is then fully depreciated.
    /// </summary>
    private void calcGood(CAssetGood xGood, CAssetMonth xMonth)
    {
      string lend = xMonth.EndDate;
      xGood.MonthDepreciation = 0;
      // Adjustments dated inside the month, both ends included, are added. Dates compare as
      // strings.
      foreach (CAssetAttachment latt in xGood.Attachments.Where(a => a.Date.CompareTo(xMonth.StartDate) >= 0 && a.Date.CompareTo(lend) <= 0))
      {
        xGood.TotalValue += latt.Cost;
        xGood.TotalDepreciation += latt.InitialDepreciation;
      }
      // A sale takes precedence over waste. A good already fully depreciated keeps that status
      // unless sold or wasted.
      if (xGood.Sale != null && xGood.Sale.Date.CompareTo(lend) <= 0)
        xGood.AssetStatus = EAssetGoodAssetStatus.Sold;
      else if (xGood.Waste != null && xGood.Waste.Date.CompareTo(lend) <= 0)
        xGood.AssetStatus = EAssetGoodAssetStatus.Wasted;
      else if (xGood.AssetStatus != EAssetGoodAssetStatus.Depreciated)
        xGood.AssetStatus = getAssetStatus(xGood, lend);
      // Depreciation is skipped for a good that is not active, has no usage date, or starts use
      // after the month's end.
      if (xGood.AssetStatus != EAssetGoodAssetStatus.Active || CalrenorOther.Empty(xGood.UsageDate) || xGood.UsageDate.CompareTo(lend) > 0)
        return;
      // The remaining amount to depreciate is book value minus wasted value.
      double lrest = xGood.BookValue - xGood.WastedValue;
      double lamount = 0;
      // For example, a rest of 12,000,000 with 24 months to expiration gives 500,000 a month, and
      // with 0 or fewer months left the whole rest is taken. Under the descending method, a book
      // value of 1,200,000 at 20 percent gives 1,200,000 × 20 / 100 / 12 = 20,000. Straight line
      // without an expiration date gives 0.
      if (xGood.AssetGroup?.DepreciationMethod == EDepreciationMethod.Direct && !CalrenorOther.Empty(xGood.ExpirationDate))
      {
        int lmonthsLeft = CalrenorDateTime.DiffMonth(CalrenorDateTime.ToYearMonthNumber(xGood.ExpirationDate), xMonth.YearMonth);
        lamount = lmonthsLeft > 0 ? lrest / lmonthsLeft : lrest;
      }
      else if (xGood.AssetGroup?.DepreciationMethod == EDepreciationMethod.Descending)
        lamount = xGood.BookValue * xGood.AssetGroup.DepreciationValue / 100 / 12;
      // A zero or negative amount leaves MonthDepreciation at 0 and RoundRemain unchanged.
      if (lamount <= 0)
        return;
      // Last month's fraction is added before rounding. For example, 1234.6 plus 0.3 gives 1234.9,
      // which rounds to 1235 and leaves a remainder of −0.1. Math.Round rounds halves to even, so
      // 2.5 becomes 2.
      lamount += xGood.RoundRemain;
      xGood.MonthDepreciation = Math.Round(lamount);
      xGood.RoundRemain = lamount - xGood.MonthDepreciation;
      // For example, with a rest of 150 and a charge of 100, only 50 would remain, which is below
      // 100. The charge becomes 150, the fraction is cleared and the good is marked depreciated.
      if (lrest - xGood.MonthDepreciation < MaxUnacceptableRemainAmount)
      {
        xGood.MonthDepreciation = lrest;
        xGood.RoundRemain = 0;
        xGood.AssetStatus = EAssetGoodAssetStatus.Depreciated;
      }
      xGood.TotalDepreciation += xGood.MonthDepreciation;
    }

    /// <summary>
    /// Raises CurrentAssetMonthChanged when handlers are attached.
    /// </summary>
    public void AssetMonthChanged()
    {
      if (CurrentAssetMonthChanged != null)
        CurrentAssetMonthChanged(this, new EventArgs());
    }

    /// <summary>
    /// Returns the closed month with the highest Year*100+Month, or null when none is closed.
    /// </summary>
    public CAssetMonth GetLastClosedMonth()
    {
      DBSession ldbs = new DBSession(false, true);
      string lsql = "select m from CAssetMonth m";
      lsql += " where m.IsClosed=1";
      lsql += " order by m.Year*100+m.Month desc";
      CAssetMonth lresult = (CAssetMonth)ldbs.GetFirstResult(lsql);
      ldbs.Close();
      return lresult;
    }

    /// <summary>
    /// True when any history row exists with a positive ID, taken as a sign that a calculation has
    /// been run.
    /// </summary>
    public bool ExistAnyCalc()
    {
      DBSession ldbs = new DBSession(false, true);
      object lobj = ldbs.GetFirstResult("select id from CAssetGoodHistory");
      ldbs.Close();
      return lobj != null && (int)lobj > 0;
    }

    /// <summary>
    /// Inserts one history row per AssetGood row for the month in set-based SQL and returns the
    /// month's rows keyed by good ID. Columns shared by both tables are copied, except for keys and
    /// the fields set explicitly.
    /// </summary>
    public Dictionary<int, CAssetGoodHistory> CopyToHistory(CAssetMonth xAssetMonth, DBSession xDbs)
    {
      string lsql = "";
      // These columns are filled by hand in the insert or are absent from the copy, so they must
      // not appear twice.
      List<string> lexcludeFields = new List<string>() { "id", "objver", "assetmonthid", "assetgoodid",
        "totaldepreciationaftercalc", "totalvalueaftercalc", "gainerid", "organizationid", "assetstatusaftercalc" };
      var lgoodFields = DBOpr.GetTableFields("AssetGood");
      // Field names are lowercased on both sides so the match ignores case.
      for (int i = 0; i < lgoodFields.Count; i++)
        lgoodFields[i] = lgoodFields[i].ToString().ToLower();
      foreach (var lhistoryField in DBOpr.GetTableFields("AssetGoodHistory"))
      {
        string lhField = ((string)lhistoryField).ToLower();
        // lsql becomes a list such as ",name,assetno". The Replace below turns it into ", g.name,
        // g.assetno" for the select.
        if (lgoodFields.Contains(lhField) && !lexcludeFields.Contains(lhField))
          lsql = lsql + "," + lhField.Trim();
      }

      //بدست	آوردن آی دی های تاریخچه
      string llotName = "-CAssetGoodHistory-";
      // Reserves one IDGuide row per good. Each class name is the 19-character marker followed by
      // str(id), which pads the ID to ten characters, and IDGuide's IDs become the history IDs.
      string lgoodOmitted = "insert into idguide (classname, createdate) select '" + llotName + "'+str(id), GETDATE() from assetgood";
      xDbs.ExecuteNonQuerySQL(lgoodOmitted);

      // مقدار دهی فیلدهای جدید
      lgoodOmitted = "insert into AssetGoodHistory(id, objver, assetmonthid, assetgoodid";
      // The after-calculation fields start from the good's current values; DoMonthCalc overwrites
      // them for confirmed goods.
      lgoodOmitted = lgoodOmitted + " ,TotalDepreciationAfterCalc, TotalValueAfterCalc, AssetStatusAfterCalc " + lsql + ")";
      lgoodOmitted = lgoodOmitted + " select idg.id, 1, " + xAssetMonth.ID.ToString() + ", g.id";
      lgoodOmitted = lgoodOmitted + " ,g.TotalDepreciation, g.TotalValue, g.AssetStatus " + lsql.Replace(",", ", g.");
      // The good ID is read back from position 20, right after the marker, for up to 12
      // characters. Casting to int ignores str's padding spaces.
      lgoodOmitted = lgoodOmitted + " from AssetGood g join IDGuide idg on g.id = cast(substring(idg.classname," + (llotName.Length + 1).ToString() + ",12) as int)";
      lgoodOmitted = lgoodOmitted + " where left(idg.classname," + (llotName.Length).ToString() + ")='" + llotName + "'";
      xDbs.ExecuteNonQuerySQL(lgoodOmitted);

      // Renaming the reserved rows to the history class name stops later runs from matching them
      // by the marker.
      lgoodOmitted = "update IDGuide set classname = 'Solvorio.Asset.CAssetGoodHistory'";
      lgoodOmitted = lgoodOmitted + " where left(classname," + (llotName.Length).ToString() + ")='" + llotName + "'";
      xDbs.ExecuteNonQuerySQL(lgoodOmitted);

      //بدست آوردن سوابق محاسبه
      IList llshs = xDbs.GetList("from CAssetGoodHistory h where h.AssetMonth.ID = " + xAssetMonth.ID.ToString());
      // Dictionary.Add throws if a good has two history rows in this month.
      Dictionary<int, CAssetGoodHistory> hashset = new Dictionary<int, CAssetGoodHistory>();
      foreach (CAssetGoodHistory llh in llshs)
        hashset.Add(llh.AssetGood.ID, llh);

      return hashset;
    }

    /// <summary>
    /// Returns one transfer per good at a place, chosen from transfers ordered by asset number and
    /// date. The first transfer that falls inside the date range is kept, or one dated before the
    /// start if it is the good's last transfer.
    /// </summary>
    public List<CAssetTrans> GetPlaceTranses(DBSession xDbs, CPlace xPlace, string xGoodCnd, string xStartDate, string xEndDate)
    {
      var lsql = "select t from CAssetTrans t";
      lsql = lsql + " where t.Place.ID = " + xPlace.ID.ToString();
      if (!CalrenorOther.Empty(xGoodCnd))
        lsql = lsql + " and " + xGoodCnd;
      lsql += " order by t.AssetGood.AssetNo, t.Date";
      IList ltrs = xDbs.GetList(lsql);
      List<CAssetTrans> ltrsFiltered = new List<CAssetTrans>();
      foreach (CAssetTrans ltr in ltrs)
      {
        // Once a good has a transfer in the result, its later transfers are skipped. The check
        // scans the result list.
        if (ltrsFiltered.Any(x => x.AssetGood.ID == ltr.AssetGood.ID))
          continue;
        // Dates compare as strings, so all dates must share one fixed format.
        if (ltr.Date.CompareTo(xEndDate) > 0)
          continue;
        // A transfer before the start still counts when it is the good's last one, since the good
        // then stays at this place into the range.
        if (ltr.Date.CompareTo(xStartDate) < 0)
        {
          if (ltr.ID != ltr.AssetGood.GetLastTrans()?.ID)
            continue;
        }
        ltrsFiltered.Add(ltr);
      }
      return ltrsFiltered;
    }
  }

}
