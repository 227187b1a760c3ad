/*
 * Registers one inventory report view for Persian-culture setups and provides several entry points
 * for computing good turnover. The report view joins each inventory document item to its good,
 * unit, document, generic document and stock. It adds place, center, project and receiver columns,
 * groups and orders only when the matching feature flag is on. The GetGoodTurn overloads form a
 * chain: the session-less ones open a database session through CalrenorOther, the DBSession ones
 * unwrap its Session, and the synchronous ISession overload blocks on GetGoodTurnAsync with an
 * ISession, so every path ends in that asynchronous ISession version.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Report;
using Solvorio.AccessControl;
using NHibernate;
using NHibernate.Driver;
using NHibernate.SqlCommand;
using NHibernate.SqlTypes;
using Newtonsoft.Json;
using Stimulsoft.Report;
using Stimulsoft.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.Inventory {
public partial class CInventoryMgr : IMgr {
  /// <summary>
  /// Returns without registering anything unless the culture is Persian and an assembly named
  /// Solvorio.Report is configured, so other setups never see this view.
  /// </summary>
  public void RegisterReportViews() {
    if (!AppConfig.Instance(false).CultureIsFa ||
        !AppConfig.Instance(false).Assemblies.Any(i =>
        i.Name == "Solvorio.Report"))
      return;
    // The three flags are read once and reused below, so each optional dimension adds its column,
    // group and order together and they cannot get out of step.
    bool painvplace = CKernelMgr.Instance().UsePlace;
    bool painvcenter = CKernelMgr.Instance().UseCenter;
    bool painvproject = CKernelMgr.Instance().UseProject;

    #region گردش كالا و تفصيلي و ... انبار
    // In the query text {0} stands for the CInvDocItem alias and is reused in column expressions
    // such as {0}.Qty. Inner joins on good, unit, document, generic document and stock drop items
    // missing any of them, while the left joins keep rows that have no batch, packing, subsidiary,
    // account, place, center, project, receiver or kind. The user condition is built for alias
    // "iv", so the document alias must stay "iv".
    var r = ReportView.New("REPORT_VIEW_INVGOODTURNWITHDETAIL",
      "گردش كالا و تفصيلي و ... انبار ".Translate(), "",
      "CInvDocItem {0} join {0}.Good g join {0}.Unit u " +
        "left join {0}.Batch b left join {0}.Packing p\r\n" +
        "left join {0}.SubSb isb left join {0}.Account iac left join {0}.Account2 iac2 \r\n" +
        "join {0}.InvDoc iv join iv.GenericDoc gd join iv.Stock st\r\n" +
        "left join iv.Place pl left join iv.SubSb sb left join iv.Center cn " +
        "left join iv.Project pr left join iv.Receiver rc\r\n" +
        "left join iv.InvDocKind ivk",
      getUserCondition: (s, e) =>
        new CInvDoc().GetUserCondition("iv", null));
    // The row-number column has an empty query expression, unlike every other column here.
    r.Columns.Selected.Add(new ColumnField("{RowNo}", "", "رديف".Translate(),
      EFieldType.Numeric, 10));
    r.Columns.Selected.Add(new ColumnField(
      "DocDate", "gd.DocDate", "تاريخ".Translate(), EFieldType.Date, 100, false, false));
    r.Columns.Selected.Add(new ColumnField(
      "DocNo", "gd.DocNo", "شماره".Translate(), EFieldType.Numeric, 15, false, false));
    r.Columns.Selected.Add(new ColumnField(
      "StockName", "st.Name", "انبار".Translate(), EFieldType.String, 30, true, false));
    // The expression yields two values: the subsidiary ID, aliased as SubSbID, and a display text.
    // A null code shows '-'; otherwise the code is converted to nvarchar and joined to the name
    // with a space, so code 1203 with name Main gives "1203 Main".
    r.Columns.Selected.Add(new ColumnField("SubSbCodeName",
      "sb.ID As SubSbID, case when sb.Code is null then '-' else convert(nvarchar,sb.Code) + ' ' + sb.Name end",
      "تفصيلي".Translate(), EFieldType.String, 100, true, false));
    // Same pattern as the document-level subsidiary, but on the item's own subsidiary (alias isb),
    // so both can be shown side by side.
    r.Columns.Selected.Add(new ColumnField("ISubSbCodeName",
      "isb.ID As ISubSbID, case when isb.Code is null then '-' else convert(nvarchar,isb.Code) + ' ' + isb.Name end",
      "تفصيلي سطر".Translate(), EFieldType.String, 100, true, false));
    // The receiver column goes to the unselected list, so it is offered but not shown by default,
    // while center and project below start out selected.
    if (UseInvReceiver) {
      r.Columns.Unselected.Add(new ColumnField(
        "ReceiverName", "rc.ID As ReceiverID, rc.Name", "تحويل گيرنده".Translate(),
        EFieldType.String, 100, true, false));
    }
    // The "pl.ID As PlaceID" alias supplies the key that the PlaceID group field further down
    // refers to.
    if (painvplace) {
      r.Columns.Unselected.Add(new ColumnField("PlaceCodeName",
        "pl.ID As PlaceID, case when pl.Code is null then '-' else convert(nvarchar,pl.Code) + ' ' + pl.Name end",
        "محل".Translate(), EFieldType.String, 30, true, false));
    }
    if (painvcenter) {
      r.Columns.Selected.Add(new ColumnField("CenterCodeName",
        "cn.ID As CenterID, case when cn.Code is null then '-' else convert(nvarchar,cn.Code) + ' ' + cn.Name end",
        "مركزهزينه".Translate(), EFieldType.String, 30, true, false));
    }
    if (painvproject) {
      r.Columns.Selected.Add(new ColumnField("ProjectCodeName",
        "pr.ID As ProjectID, case when pr.Code is null then '-' else convert(nvarchar,pr.Code) + ' ' + pr.Name end",
        "پروژه".Translate(), EFieldType.String, 30, true, false));
    }
    r.Columns.Unselected.Add(new ColumnField(
      "Comments", "gd.Comments", "توضيحات".Translate(), EFieldType.String, 100, true, false));
    r.Columns.Selected.Add(new ColumnField("GoodName", "g.Name",
      "كالا".Translate(), EFieldType.String, 30, true, false));
    r.Columns.Selected.Add(new ColumnField(
      "UnitName", "u.Name", "واحد كالا".Translate(), EFieldType.String, 15, true, false));
    // The inbound and outbound columns split one item row by document type: type 1 fills the In
    // columns and type 2 the Out columns. An item with Qty 5 on a type 2 document gives QtyIn 0
    // and QtyOut 5, and any other type gives 0 on both sides.
    r.Columns.Selected.Add(new ColumnField(
      "QtyIn", "case iv.InvDocType when 1 then {0}.Qty else 0 end",
      "وارده".Translate(), EFieldType.Float, 24, false, true));
    r.Columns.Selected.Add(new ColumnField(
      "UnitAmountIn", "case iv.InvDocType when 1 then {0}.UnitAmount else 0 end",
      "بهاي واحد وارده".Translate(), EFieldType.Float, 24, false, true));
    r.Columns.Selected.Add(new ColumnField(
      "AmountIn", "case iv.InvDocType when 1 then {0}.Amount else 0 end",
      "مبلغ وارده".Translate(), EFieldType.Float, 24, false, true));
    r.Columns.Selected.Add(new ColumnField(
      "QtyOut", "case iv.InvDocType when 2 then {0}.Qty else 0 end",
      "صادره".Translate(), EFieldType.Float, 24, false, true));
    r.Columns.Selected.Add(new ColumnField(
      "UnitAmountOut", "case iv.InvDocType when 2 then {0}.UnitAmount else 0 end",
      "بهاي واحد صادره".Translate(), EFieldType.Float, 24, false, true));
    r.Columns.Selected.Add(new ColumnField(
      "AmountOut", "case iv.InvDocType when 2 then {0}.Amount else 0 end",
      "مبلغ صادره".Translate(), EFieldType.Float, 24, false, true));
    r.Columns.Unselected.Add(new ColumnField("CustomField", "{0}.CustomField",
      "ستون سفارشي".Translate(), EFieldType.String, 50, false, false, null,
      default(AggregateType), true));

    // The date condition defaults to a Between range from the fiscal year start date to its end
    // date.
    r.Conditions.Add(new ConditionField("gd.DocDate",
      "تاريخ".Translate(), EFieldType.Date), EConditionType.Between,
      DesignValues.FYearStartDate, DesignValues.FYearEndDate);
    // Lookups are resolved by factory name strings, so these names must match the factory members
    // exactly or the lookup will not resolve.
    r.Conditions.Add(new ConditionField("g", "كالا".Translate(), EFieldType.IKeyedEntity,
      new ConditionLookup("Solvorio.Inventory.CInventoryMgr.GoodFactory")),
      EConditionType.In);
    // Document-level (sb) and item-level (isb) subsidiaries get separate In conditions, so a
    // filter on one does not restrict the other.
    r.Conditions.Add(new ConditionField("sb", "تفصيلي".Translate(), EFieldType.Subsidiary,
      new ConditionLookup("Solvorio.Kernel.CKernelMgr.SubSbFactory")),
      EConditionType.In);
    r.Conditions.Add(new ConditionField("isb", "تفصيلي سطر".Translate(), EFieldType.Subsidiary,
      new ConditionLookup("Solvorio.Kernel.CKernelMgr.SubSbFactory")),
      EConditionType.In);

    // Each group field names its key, the display column and a sort expression. The keys for
    // receiver, place, center and project match the ID aliases emitted by their column
    // expressions.
    r.Groups.Unselected.Add(new GroupField("DocDate", "تاريخ".Translate(),
      "DocDate", "gd.DocDate"));
    if (UseInvReceiver) {
      r.Groups.Unselected.Add(new GroupField("ReceiverID", "تحويل گيرنده".Translate(),
        "ReceiverName", "rc.Name"));
    }
    if (painvplace) {
      // Sorting by ltrim of the code ignores leading spaces, so padded and unpadded codes order
      // together.
      r.Groups.Unselected.Add(new GroupField("PlaceID", "محل".Translate(),
        "PlaceCodeName", "ltrim(pl.Code)"));
    }
    if (painvcenter) {
      r.Groups.Unselected.Add(new GroupField("CenterID", "مركزهزينه".Translate(),
        "CenterCodeName", "ltrim(cn.Code)"));
    }
    if (painvproject) {
      r.Groups.Unselected.Add(new GroupField("ProjectID", "پروژه".Translate(),
        "ProjectCodeName", "ltrim(pr.Code)"));
    }

    // The default order is by good name and then date, so each good's movements appear in date
    // sequence.
    r.Orders.Selected.Add(new OrderField("GoodName", "كالا".Translate(),
      "g.Name"));
    r.Orders.Selected.Add(new OrderField("DocDate", "تاريخ".Translate(),
      "gd.DocDate"));
    r.Orders.Unselected.Add(new OrderField("DocNo", "شماره".Translate(),
      "gd.DocNo"));
    r.Orders.Unselected.Add(new OrderField("SubSbCodeName", "تفصيلي".Translate(),
      "ltrim(sb.Code)"));
    r.Orders.Unselected.Add(new OrderField("ISubSbCodeName", "تفصيلي سطر".Translate(),
      "ltrim(isb.Code)"));
    if (UseInvReceiver) {
      r.Orders.Unselected.Add(new OrderField("ReceiverName", "تحويل گيرنده".Translate(),
        "rc.Name"));
    }
    if (painvplace) {
      r.Orders.Unselected.Add(new OrderField("PlaceCodeName", "محل".Translate(),
        "ltrim(pl.Code)"));
    }
    if (painvcenter) {
      r.Orders.Unselected.Add(new OrderField("CenterCodeName", "مركزهزينه".Translate(),
        "ltrim(cn.Code)"));
    }
    if (painvproject) {
      r.Orders.Unselected.Add(new OrderField("ProjectCodeName", "پروژه".Translate(),
        "ltrim(pr.Code)"));
    }
    // Registration comes last so the view is stored with all its columns, conditions, groups and
    // orders already in place.
    ReportView.RegisterReportView(r);
    #endregion
  }

  public void Avtivate() {
  }

  /// <summary>
  /// نمايش گردش کالا
  /// </summary>
  public IList<CGoodTurn> GetGoodTurn(string goodCnd,
      string startDate, string endDate,
      bool goodSummary = false,
      bool oldRemain = true,
      bool groupByBatch = false,
      bool groupBySubSb = false,
      bool noZeroTurn = false,
      bool summaryNoZeroRemain = false,
      bool noEffectInSupply = false,
      bool priced = false,
      bool itemSubSbSensitive = false,
      int invDocStatus = 0,
      CStock stock = null,
      string subSbCnd = null,
      string batchCnd = null,
      string exCnd = null,
      bool groupByStock = false,
      bool groupByDate = false,
      bool groupByPacking = false,
      string packingCnd = null) {
    // Opens a database session through CalrenorOther, runs the session-taking overload inside it
    // and passes every option through unchanged.
    return CalrenorOther.RunWithDBISession(s => GetGoodTurn(s,
      goodCnd, startDate, endDate,
      goodSummary,
      oldRemain,
      groupByBatch,
      groupBySubSb,
      noZeroTurn,
      summaryNoZeroRemain,
      noEffectInSupply,
      priced,
      itemSubSbSensitive,
      invDocStatus,
      stock,
      subSbCnd,
      batchCnd,
      exCnd,
      groupByStock,
      groupByDate,
      groupByPacking,
      packingCnd), true);
  }

  /// <summary>
  /// نمايش گردش کالا
  /// </summary>
  public async Task<IList<CGoodTurn>> GetGoodTurnAsync(string goodCnd,
      string startDate, string endDate,
      bool goodSummary = false,
      bool oldRemain = true,
      bool groupByBatch = false,
      bool groupBySubSb = false,
      bool noZeroTurn = false,
      bool summaryNoZeroRemain = false,
      bool noEffectInSupply = false,
      bool priced = false,
      bool itemSubSbSensitive = false,
      int invDocStatus = 0,
      CStock stock = null,
      string subSbCnd = null,
      string batchCnd = null,
      string exCnd = null,
      bool groupByStock = false,
      bool groupByDate = false,
      bool groupByPacking = false,
      string packingCnd = null) {
    // Asynchronous counterpart of the session-less overload; it awaits the session runner instead
    // of blocking.
    return await CalrenorOther.RunAsyncWithDBISession(s => GetGoodTurnAsync(s,
      goodCnd, startDate, endDate,
      goodSummary,
      oldRemain,
      groupByBatch,
      groupBySubSb,
      noZeroTurn,
      summaryNoZeroRemain,
      noEffectInSupply,
      priced,
      itemSubSbSensitive,
      invDocStatus,
      stock,
      subSbCnd,
      batchCnd,
      exCnd,
      groupByStock,
      groupByDate,
      groupByPacking,
      packingCnd), true);
  }

  /// <summary>
  /// نمايش گردش کالا
  /// </summary>
  public IList<CGoodTurn> GetGoodTurn(DBSession xDbs, string goodCnd,
      string startDate, string endDate,
      bool goodSummary = false,
      bool oldRemain = true,
      bool groupByBatch = false,
      bool groupBySubSb = false,
      bool noZeroTurn = false,
      bool summaryNoZeroRemain = false,
      bool noEffectInSupply = false,
      bool priced = false,
      bool itemSubSbSensitive = false,
      int invDocStatus = 0,
      CStock stock = null,
      string subSbCnd = null,
      string batchCnd = null,
      string exCnd = null,
      bool groupByStock = false,
      bool groupByDate = false,
      bool groupByPacking = false,
      string packingCnd = null) {
    // A null xDbs forwards a null ISession through the null-conditional operator instead of
    // throwing here.
    return GetGoodTurn(xDbs?.Session,
      goodCnd, startDate, endDate,
      goodSummary,
      oldRemain,
      groupByBatch,
      groupBySubSb,
      noZeroTurn,
      summaryNoZeroRemain,
      noEffectInSupply,
      priced,
      itemSubSbSensitive,
      invDocStatus,
      stock,
      subSbCnd,
      batchCnd,
      exCnd,
      groupByStock,
      groupByDate,
      groupByPacking,
      packingCnd);
  }

  /// <summary>
  /// نمايش گردش کالا
  /// </summary>
  public async Task<IList<CGoodTurn>> GetGoodTurnAsync(DBSession xDbs, string goodCnd,
      string startDate, string endDate,
      bool goodSummary = false,
      bool oldRemain = true,
      bool groupByBatch = false,
      bool groupBySubSb = false,
      bool noZeroTurn = false,
      bool summaryNoZeroRemain = false,
      bool noEffectInSupply = false,
      bool priced = false,
      bool itemSubSbSensitive = false,
      int invDocStatus = 0,
      CStock stock = null,
      string subSbCnd = null,
      string batchCnd = null,
      string exCnd = null,
      bool groupByStock = false,
      bool groupByDate = false,
      bool groupByPacking = false,
      string packingCnd = null) {
    // Asynchronous DBSession overload; it unwraps Session the same way and awaits the ISession
    // version.
    return await GetGoodTurnAsync(xDbs?.Session,
      goodCnd, startDate, endDate,
      goodSummary,
      oldRemain,
      groupByBatch,
      groupBySubSb,
      noZeroTurn,
      summaryNoZeroRemain,
      noEffectInSupply,
      priced,
      itemSubSbSensitive,
      invDocStatus,
      stock,
      subSbCnd,
      batchCnd,
      exCnd,
      groupByStock,
      groupByDate,
      groupByPacking,
      packingCnd);
  }

  /// <summary>
  /// نمايش گردش کالا
  /// </summary>
  public IList<CGoodTurn> GetGoodTurn(ISession s, string goodCnd,
      string startDate, string endDate,
      bool goodSummary = false,
      bool oldRemain = true,
      bool groupByBatch = false,
      bool groupBySubSb = false,
      bool noZeroTurn = false,
      bool summaryNoZeroRemain = false,
      bool noEffectInSupply = false,
      bool priced = false,
      bool itemSubSbSensitive = false,
      int invDocStatus = 0,
      CStock stock = null,
      string subSbCnd = null,
      string batchCnd = null,
      string exCnd = null,
      bool groupByStock = false,
      bool groupByDate = false,
      bool groupByPacking = false,
      string packingCnd = null) {
    // Blocks on the asynchronous ISession overload through RunSync, so synchronous and
    // asynchronous callers run the same query logic and get the same result for the same options.
    return CalrenorOther.RunSync(() => GetGoodTurnAsync(s,
      goodCnd, startDate, endDate,
      goodSummary,
      oldRemain,
      groupByBatch,
      groupBySubSb,
      noZeroTurn,
      summaryNoZeroRemain,
      noEffectInSupply,
      priced,
      itemSubSbSensitive,
      invDocStatus,
      stock,
      subSbCnd,
      batchCnd,
      exCnd,
      groupByStock,
      groupByDate,
      groupByPacking,
      packingCnd));
  }
}
}
