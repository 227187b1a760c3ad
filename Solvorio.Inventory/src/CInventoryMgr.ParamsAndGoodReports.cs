/*
 * Supplies the inventory manager's configuration parameter list and builds three CReport2 reports.
 * The first is a reorder report over a list the caller has already computed. The second is a
 * control report that runs three HQL queries for inventory document items whose quantities do not
 * agree with their good's units. The third lists goods with no movement, or goods with idle stock,
 * depending on the flags passed in. Report columns are switched on or off by flags read from
 * Instance(). A report is filled by binding named fields to columns and then assigning a
 * DataSource. The second and third reports return null when there are no rows.
 */
using System;
using System.Collections.Generic;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Messenger;
using Solvorio.Kernel;
using Solvorio.Resource;
using System.Linq;
using System.Collections;
using Solvorio.Person;


namespace Solvorio.Inventory
{
  public partial class CInventoryMgr : Solvorio.Common.IMgr
  {
    #region Config Params
    /// <summary>
    /// Most keys come from nameof on the matching property, so renaming that property also renames
    /// the stored key. GoodCodeMaxLen, IgnoreInvRefQtyControl and InvPricingDebugGoodCode are plain
    /// string literals instead, so renaming a property does not change those keys.
    /// </summary>
    public static ParamConfig[] GetParams()
    {
      // GenerateInvDocs expects semicolon-separated groups, each holding four comma-separated
      // fields: document type, stock ID, inventory document kind ID and a BOM flag. Its own
      // description gives an example of this format.
      return new ParamConfig[] {
        new ParamConfig(nameof(CurrentStockID), "انبار جاري"),
        #region Config Inv
        new ParamConfig("GoodCodeMaxLen", "حداكثر تعداد ارقام كد كالا", "در مقدار عرض ستون كد كالاي در چاپ ها نيز تاثير دارد", "9"),
        new ParamConfig(nameof(UseInvTax), "امكان ماليات ارزش افزوده در رسيد ريالي انبار", "", "0"),
        new ParamConfig(nameof(UseInvReceiver), "استفاده از تفصيلي تحويل گيرنده و تحويل دهنده در رسيد و حواله انبار", "", "0"),
        new ParamConfig(nameof(InvGoodInPrcSubSb), "تفصيلي رسيد انبار در مرحله ريالي", "", "0"),
        new ParamConfig(nameof(DisableInvDocQtyAttachment), "غير فعال كردن پيوست براي رسيد و حواله مقداري", "", "0"),
        new ParamConfig(nameof(PricingByStock), "قيمت گذاري هر انبار مجزا انجام شود", "", "0"),
        new ParamConfig(nameof(BriefGenLdsInvGoodIn), "خلاصه كردن ارتيكل هاي رسيد انبار", "ارتيكل هاي كه اجزا همسان دارند تجميع شوند", "0"),
        new ParamConfig(nameof(BriefGenLdsInvGoodOut), "خلاصه كردن ارتيكل هاي حواله انبار", "ارتيكل هاي كه اجزا همسان دارند تجميع شوند", "0"),
        new ParamConfig("IgnoreInvRefQtyControl", ""),

        new ParamConfig(nameof(InvRptOrderHasLocation), "نمايش محل كالا در گزارش نقطه سفارش كالا"),
        new ParamConfig(nameof(InvRptOrderHasComment), ""),
        new ParamConfig(nameof(InvRptOrderHasTechnicalCode), ""),
        new ParamConfig(nameof(InvRptOrderHasBrand), ""),

        new ParamConfig(nameof(InvRptInvReqHasLocation), ""),
        new ParamConfig(nameof(InvRptInvReqHasComment), ""),
        new ParamConfig(nameof(InvRptInvReqHasTechnicalCode), ""),
        new ParamConfig(nameof(InvRptInvReqHasBrand), ""),

        new ParamConfig(nameof(InvRptSupplyHasLocation), "نمايش محل كالا در گزارش موجودي كالا"),
        new ParamConfig(nameof(InvReqPrintSupply), "نمايش موجودي در چاپ درخواست كالا","","1"),
        new ParamConfig(nameof(InvRptSupplyHasComment), ""),
        new ParamConfig(nameof(InvRptSupplyHasTechnicalCode), ""),
        new ParamConfig(nameof(InvRptSupplyHasBrand), ""),

        new ParamConfig(nameof(InvRptGoodInOutHasLocation), ""),
        new ParamConfig(nameof(InvRptGoodInOutHasComment),"ستونPortDoc_CustomerAddress شرح سطر در چاپ رسيد و حواله انبار"),
        new ParamConfig(nameof(InvRptGoodInOutHasTechnicalCode), ""),
        new ParamConfig(nameof(InvRptGoodInOutHasBrand), ""),

        new ParamConfig(nameof(InvRptGoodTurnHasLocation), "نمايش محل كالا در گزارش گردش كالا"),
        new ParamConfig(nameof(InvRptGoodTurnHasComment), ""),
        new ParamConfig(nameof(InvRptGoodTurnHasTechnicalCode), ""),
        new ParamConfig(nameof(InvRptGoodTurnHasBrand), ""),

        new ParamConfig(nameof(InvRptControlPrintItemDsc), "چاپ شرح سطر در گزارشات رسيد و حواله و درخواست ها"),

        new ParamConfig(nameof(AddInvItemDsc2GenLd), ""),
        #endregion

        new ParamConfig(nameof(InvClosingDate), ""),
        #region Config Pricing
        new ParamConfig(nameof(InvStartPricingDate), "شروع تاريخ قيمت گذاري انبار","در صورت تنظيم اين تاريخ رسيد و حواله هاي ماقبل اين تاريخ در فرايند قيمت گذاري در نظر گرفته نمي شود"),
        new ParamConfig(nameof(InvPricingGoodOutDoc), "توليد سند ريالي حواله انبار توسط قيمت گذاري","اگر خواسته باشيم در زمان قيمت گذاري و به تاريخ قيمت گذاري ارتيلكهاي تمام حواله ها توسط قيمت گذاري توليد شود"),
        new ParamConfig(nameof(AdjustGoodInKindID),""),
        new ParamConfig(nameof(AdjustGoodOutKindID),""),
        new ParamConfig("InvPricingDebugGoodCode", ""),
        #endregion

        new ParamConfig(nameof(ShowFactorTotalQty), "جمع تعداد در فاكتور و فهرست فاكتور"),

        new ParamConfig(nameof(GenerateInvDocs),"توليد رسيد و حواله انبار اتوماتيك", "فرمت:(DocType1,StockID1,InvDocKindID1,useBOM1;)مثال:('SaleOrder,88,999,0;Invoice,66,777,0;')/;براي جداكردن تنظيمات چند رويداداست/DocType=نوع مستند،StockID=انبار،InvDocKindID =نوع رسيدوحواله انبار،useBOM =استفاده ازاقلام تشكيل دهنده كالا در رسيدوحواله/"),
      };
    }
    #endregion

    #region Reports
  /// <summary>
  /// Runs no query. It only lays out columns over the given items. InvRptOrderHasBrand is declared
  /// as a parameter but is not read here.
  /// </summary>
  public CReport2 RptGoodOrder(IList<CRptGoodOrderItem> xList, string xReportTitle)
    {
      CReport2 r = new CReport2();
      bool hasLocation = Instance().InvRptOrderHasLocation;
      bool hasComment = Instance().InvRptOrderHasComment;
      bool hasTechnicalCode = Instance().InvRptOrderHasTechnicalCode;
      // Portrait is chosen only when both the wide comment column (50) and the location column
      // (40) are added. In every other case the CReport2 default orientation stays in place.
      if (hasLocation && hasComment ) 
      {
        r.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;        
      }
      r.SetHeaderFont(FontSize.Normal);
      r.SetBodyFont(FontSize.Small);
      r.ReportTitle = "گزارش سفارش كالا ".Translate() + xReportTitle;
      r.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 10,false, "LineNumber");
      // The code column width scales with the maximum code length at 2.5 per digit, so a length of
      // 9 gives a width of 22.5.
      r.AddColumn(EReportCellType.Number, "", "شماره".Translate(), 2.5*GoodFactory.CodeMaxLen, false, "GoodCode");
      r.AddColumn(EReportCellType.String, "", "شرح كالا".Translate(), 50, true, "GoodNameTechnicalCode");
      if (hasComment)
        r.AddColumn(EReportCellType.String, "", "توضيحات".Translate(), 50, true, "GoodComments", System.Drawing.ContentAlignment.TopRight, true);
      if (hasTechnicalCode)
        r.AddColumn(EReportCellType.String, "", "شماره فني".Translate(), 20, false, "GoodTechnicalCode");
      if (hasLocation)
        r.AddColumn(EReportCellType.String, "", "محل كالا".Translate(), 40, true, "GoodLocationTitle");
      // Stock, order point and order quantity are aggregate cells. The last string of each
      // AddColumn names the item field the column shows.
      r.AddColumn(EReportCellType.Aggregate, "", "موجودي".Translate(), 17, false, "Qty",  System.Drawing.ContentAlignment.TopRight, true);
      r.AddColumn(EReportCellType.Aggregate, "", "نقطه سفارش".Translate(), 17, false, "OrderPoint", System.Drawing.ContentAlignment.TopRight, true);
      r.AddColumn(EReportCellType.Aggregate, "", "مقدار سفارش".Translate(), 17, false, "OrderQty", System.Drawing.ContentAlignment.TopRight, true);
      r.AddColumn(EReportCellType.String, "", "واحد".Translate(), 17, false, "UnitName");
      r.DataSource = xList;
      return r;
    }

    /// <summary>
    /// Returns null when none of the three queries finds an item.
    /// </summary>
    public CReport2 RptCtrlGoodUnit()
    {
      // Covers goods that have a secondary unit. An item entered in the secondary unit is listed
      // when InputQty, rounded to 3 decimals, differs from UnitRatio × Qty. For example, with a
      // ratio of 12 and Qty 2, an input of 24 passes and 25 is listed. An item entered in the base
      // unit is listed whenever InputQty differs from Qty.
      string hqlMain = "select i from CInvDocItem i where i.Good.SecondaryUnit is not null";
      hqlMain += " and ((i.Unit.ID = i.Good.SecondaryUnit.ID and round(i.InputQty,3) != round(i.Good.UnitRatio * i.Qty,3))";
      hqlMain += " or(i.Unit.ID = i.Good.Unit.ID and i.InputQty != i.Qty))";
      hqlMain += " order by ltrim(i.Good.Code),i.InvDoc.GenericDoc.DocDate,i.InvDoc.GenericDoc.DocNo";
      // Finds items whose unit is neither the base unit nor the secondary unit. isnull maps a
      // missing secondary unit to 0, so for goods without one only the base unit counts as valid.
      string hqlUnit = "select i from CInvDocItem i ";
      hqlUnit += " where i.Unit.ID <> i.Good.Unit.ID and i.Unit.ID <> isnull(i.Good.SecondaryUnit.ID, 0)";
      hqlUnit += " order by ltrim(i.Good.Code),i.InvDoc.GenericDoc.DocDate,i.InvDoc.GenericDoc.DocNo";
      // Goods without a secondary unit must have equal InputQty and Qty. This query has no order
      // by, so its rows follow the two sorted lists in whatever order the database returns them.
      string hqlMinusSecondaryUnit = "select i from CInvDocItem i ";
      hqlMinusSecondaryUnit += " where i.Good.SecondaryUnit is null and i.InputQty != i.Qty";
      DBSession session = new DBSession(true, true);
      IList lst = session.GetList(hqlMain);
      IList lstUnit = session.GetList(hqlUnit);
      IList lstMinusSecondaryUnit = session.GetList(hqlMinusSecondaryUnit);
      // The three conditions do not overlap: the first requires a secondary unit, the third
      // requires none, and the second excludes both units. So each item appears in at most one
      // list.
      ArrayList items = new ArrayList(lst);
      items.AddRange(lstUnit);
      items.AddRange(lstMinusSecondaryUnit);
      List<CRptCtrlGoodUnit> list = new List<CRptCtrlGoodUnit>();
      CStock st = Instance().CurrentStock;
      foreach (CInvDocItem i in items)
      {
        CRptCtrlGoodUnit r = new CRptCtrlGoodUnit();
        r.DocDate = i.InvDoc.DocDate;
        r.DocNo = i.InvDoc.DocNo;
        r.InvDocKind = i.InvDoc.InvDocKindTitle;
        r.GoodCode = i.Good.Code;
        // This text becomes the group header. It shows the good's base unit and, when the good has
        // a secondary unit, the ratio and the secondary unit's name.
        r.GoodName = i.GoodCodeName + " - " + i.Good.Unit.Name + (i.Good.SecondaryUnit != null ? " معادل ".Translate() + i.Good.UnitRatio.ToString() + " " + i.Good.SecondaryUnit.Name : "");
        r.InputQty = i.InputQty;
        r.Unit = i.UnitName;
        r.Qty2 = i.Qty;
        r.Unit2 = i.Good.Unit.Name;
        list.Add(r);
      }
      // The session is closed only after the loop, because the loop still reads InvDoc and Good
      // through the loaded items.
      session.Close();
      // The list is created above, so it is never null. This test only catches the case of no
      // rows.
      if (list?.Count <= 0)
        return null;
      CReport2 r2 = new CReport2();
      r2.ReportTitle = "گزارش كنترلي واحدهاي كالا".Translate();
      // Rows are grouped per good code, with GoodName as the group caption. The queries' order by
      // good code keeps each group's rows together.
      r2.AddGroup("GoodCode", "GoodName");
      r2.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 10, false, "LineNumber");
      r2.AddColumn(EReportCellType.String, "", "تاريخ".Translate(),20 , false, "DocDate");
      r2.AddColumn(EReportCellType.Number, "", "شماره".Translate(), 15, false, "DocNo");
      r2.AddColumn(EReportCellType.String, "", "نوع".Translate(), 25, true, "InvDocKind");
      r2.AddColumn(EReportCellType.Aggregate, "", "مقدار".Translate(), 20, false, "InputQty");
      r2.AddColumn(EReportCellType.String, "", "واحد".Translate(), 20, false, "Unit");
      r2.DataSource = list;
      return r2;
    }
    
    /// <summary>
    /// Three modes are selected by the flags. No-turn and old-turn use the first branch, and
    /// xMinimumSupply uses the second. If none of these three flags is set, the report is returned
    /// with a title and header text but no columns and no data source.
    /// </summary>
    public CReport2 RptUnusedGoodList(string xGoodCnd, string xGoodCndTitle, string xStartDocDate, string xEndDocDate, CStock xStock, bool xWithNoEffectInSupply,bool xNoTurn,bool xWithOldTurn, bool xMinimumSupply)
    {
      CReport2 r = new CReport2();
      r.ReportTitle = "گزارش كالاهاي ".Translate();
        if (xNoTurn)
          r.ReportTitle += "بدون گردش".Translate();
        if (xWithOldTurn)
          r.ReportTitle += "راكد با گردش قبل".Translate();
        // The title is assigned here rather than appended, so it replaces any title text added by
        // the two flags above.
        if (xMinimumSupply)
          r.ReportTitle = "گزارش موجودي راكد كالاها".Translate();
      if (xWithNoEffectInSupply)
        r.ReportTitle += " بدون كنترل ”تغيير در موجودي“ ".Translate();
      r.SetBodyFont(FontSize.Small);
      // Each header line is placed on the next row, so the first text goes on row 1.
      int linePos = 0;
      string startEndDate = null;
      if (!CalrenorOther.Empty(xStartDocDate))
        startEndDate = "از تاريخ ".Translate() + xStartDocDate;
      // If only an end date is given, startEndDate is still null, and appending to it yields just
      // the end-date text.
      if (!CalrenorOther.Empty(xEndDocDate))
        startEndDate += "  تا تاريخ ".Translate() + xEndDocDate;
      string headerTitle = null;
      if (xStock != null)
        headerTitle +=" انبار : ".Translate() + xStock.Name;
      headerTitle += "  " + xGoodCndTitle;
      if (startEndDate != null)
        r.AddText("columnHeader", EReportCellType.String, startEndDate, 0, ++linePos, r.PageWidth, ETextAnchor.Center);
      if (headerTitle != null)
        r.AddText("columnHeader", EReportCellType.String, headerTitle, 0, ++linePos, r.PageWidth, ETextAnchor.Center);
      string supplyCnd = "";
      xGoodCnd = Condition.Merge(Condition.GetActiveCondition(), xGoodCnd);
      string mydoccnd = "";
      string mystockcnd = "";
      string mydocstockcnd = "";
      string cnd = "";
      if(xNoTurn | xWithOldTurn)
      {
        supplyCnd = "";
        if (!CalrenorOther.Empty(xStartDocDate))
          mydoccnd = "{0}.InvDoc.GenericDoc.DocDate<'" + xStartDocDate.Replace("'", "''") + "'";
        // supplyCnd is the movement window built from whichever of the two dates is present.
        if (!CalrenorOther.Empty(xStartDocDate) || !CalrenorOther.Empty(xEndDocDate))
          supplyCnd = Condition.Make("{0}.InvDoc.GenericDoc.DocDate", xStartDocDate, xEndDocDate);
        // With no stock chosen, the search covers every stock whose ID is in
        // CStock.GetPermittedIDs().
        if (xStock != null)
          mystockcnd = "{0}.InvDoc.Stock.ID = " + xStock.ID;
        else
          mystockcnd = "{0}.InvDoc.Stock.ID In (" + CStock.GetPermittedIDs() + ")";
        mydocstockcnd = Condition.Merge(supplyCnd, mystockcnd);
        xGoodCnd = Condition.Merge(Condition.GetActiveCondition(), xGoodCnd);
        // Users restricted to part of the goods tree only see goods under their own root nodes.
        if (GoodFactory.UserLimited())
          xGoodCnd = Condition.Merge(xGoodCnd, GoodFactory.GetTreeCondition(ETreePart.OwnSelf, "{0}", "{0}.ID In (" + GoodFactory.GetUserRootIDs() + ")"));
        cnd = xGoodCnd;
        // In old-turn mode a good must also have some inventory item dated before the start date.
        // This earlier-movement test carries no stock condition.
        if (xWithOldTurn && !CalrenorOther.Empty(mydoccnd))
          cnd = Condition.Merge(cnd, "{0}.ID In (Select i.Good.ID From CInvDocItem i Where " + string.Format(mydoccnd, "i") + ")");
        // Any good with an item inside the date window, in the selected or permitted stocks, is
        // excluded. What remains are the goods without turnover in that window.
        if (!CalrenorOther.Empty(mydocstockcnd))
          cnd = Condition.Merge(cnd, "Not {0}.ID In (Select i.Good.ID From CInvDocItem i Where " + string.Format(mydocstockcnd, "i") + ")");
        // Leaf nodes of the goods tree are joined by ID to the filtered goods. Each row is
        // therefore a tree node whose BizRef is the good, which also makes PathDisplayName
        // available for the group column.
        List<IGoodNode> query = (from o in Instance().GetGoodTree(xStock) where o.IsLeaf
                    join i in Instance().GetGoods(xStock, cnd).ToList() on o.BizRef.ID equals i.ID
                    select o).ToList();
        if (query.Count <= 0)
          return null;
        r.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 10, false, "LineNumber");
        // The bound fields are navigated through BizRef, because the data source holds tree nodes
        // rather than goods.
        r.AddColumn(EReportCellType.Number, "", "شماره كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "BizRef.Code");
        r.AddColumn(EReportCellType.String, "", "گروه كالا".Translate(), 50, true, "PathDisplayName");
        r.AddColumn(EReportCellType.String, "", "شرح كالا".Translate(), 50, true, "BizRef.Name");
        r.AddColumn(EReportCellType.String, "", "واحد".Translate(), 17, false, "BizRef.Unit.Name");
        r.AddColumn(EReportCellType.String, "", "شماره فني".Translate(), 25, false, "BizRef.TechnicalCode");
        r.DataSource = query;
      }
      else if (xMinimumSupply)
      {
        IList<CGoodTurn> a;
        // This branch passes xGoodCnd merged only with the active condition. The tree restriction
        // for limited users is added only in the first branch.
        a =  Instance().GetGoodIdleSupplyList(xGoodCnd, xStartDocDate, xEndDocDate, xStock, xWithNoEffectInSupply);
        if (!a.Any<CGoodTurn>())
          return null;
        r.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 10, false, "LineNumber");
        r.AddColumn(EReportCellType.Number, "", "شماره كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "GoodCode");
        r.AddColumn(EReportCellType.String, "", "شرح كالا".Translate(), 50, true, "GoodName");
        r.AddColumn(EReportCellType.String, "", "واحد".Translate(), 17, false, "UnitName");
        r.AddColumn(EReportCellType.String, "", "شماره فني".Translate(), 25, false, "GoodTechnicalCode");
        r.AddColumn(EReportCellType.Aggregate, "", "موجودي راكد".Translate(), 25, false, "Remain", System.Drawing.ContentAlignment.TopRight, true);
        r.DataSource = a;
      }
      // Both branches that find no rows return null before reaching this point.
      return r;
      }
    #endregion
  }
}
