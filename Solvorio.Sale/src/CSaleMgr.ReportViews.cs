/*
 * Builds and registers two sales report views, one over invoices (CInvoice) and one over sale
 * orders (CSaleOrder), each joining the document to its generic header, items, goods, units,
 * packing, customer, subsidiary account, agent, place and project. Four feature flags are read
 * once at the start, and they decide whether the packing, place, project and agent columns,
 * filters, groupings and orders are added, so both views share one configuration. Each view is
 * filled completely (columns, conditions, groups, orders) before RegisterReportView receives it,
 * and the same local is then reused for the second view.
 */
using System;
using System.Linq;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Report;
using Solvorio.Resource;

namespace Solvorio.Sale
{
  public partial class CSaleMgr
  {
    /// <summary>
    /// The flags are copied into plain booleans before any column is added, so each view's field
    /// lists are fixed at the moment this runs. Calling it again after a setting changes is the
    /// only way a rebuilt view would see the new value.
    /// </summary>
    public void RegisterReportViews()
    {
      // Registration needs both the Persian culture and a loaded Solvorio.Report assembly. If
      // either is missing, neither report exists and nothing else in this method runs.
      if (AppConfig.Instance().CultureIsFa && AppConfig.Instance().Assemblies.Any(i => i.Name == "Solvorio.Report"))
      {
        // Place and project come from the kernel manager, packing from the goods manager, and
        // agent from this class's own UseSaleAgent; both views are built from these same four
        // values.
        var usePlace   = CKernelMgr.Instance().UsePlace;
        var useProject = CKernelMgr.Instance().UseProject;
        var useAgent   = UseSaleAgent;
        var usePack    = CGoodMgr.Instance().UsePacking;
        // CInvoice
        ReportView reportView = ReportView.New(
          "REPORT_VIEW_SALE_GOOD"
          , ("فروش كالا").Translate()
          , "", @"CInvoice {0} join {0}.GenericDoc gd join {0}.Items item join item.Good good
                    join item.Unit unit left join item.Packing pkg
                    join {0}.Customer cus join cus.SubSb subsb left join {0}.Agent agent 
                    left join {0}.Place place
                    left Join {0}.Project project"
          , Condition.GetActiveCondition("{0}"), null, (AbstractReport s, EventArgs e) => CGenericDoc.UserCondition("gd"), null, null, false);
        // In the query passed to New, {0} stands for the document alias. Goods, units, customers
        // and subsidiary accounts are inner-joined, so an item missing any of them drops out.
        // Packing, agent, place and project are left-joined, so rows without them still appear
        // with nulls. The RowNo column is the only one with an empty SQL expression.
        reportView.Columns.Selected.Add(new ColumnField("{RowNo}", "", "رديف".Translate()));
        reportView.Columns.Selected.Add(new ColumnField("DocDate", "gd.DocDate", "تاريخ".Translate(), EFieldType.GregorianDate, 20));
        reportView.Columns.Selected.Add(new ColumnField("DocNo", "gd.DocNo", "شماره".Translate(), EFieldType.Integer, 15));
        // CustomerName also selects cus.ID, so rows from two customers who share a name still
        // carry distinct IDs.
        reportView.Columns.Selected.Add(new ColumnField("CustomerName", "cus.ID, cus.Name", "مشتري".Translate(), EFieldType.String, 100, true));
        reportView.Columns.Unselected.Add(new ColumnField("CustomerSSN", "cus.SSN", "كد ملي".Translate(), EFieldType.String, 20));
        // The SubSbID alias matches the key of the SubSbID group added further down, so the two
        // names must change together. The display text is '-' when the code is null; otherwise it
        // is the code converted to nvarchar, a space and the name, e.g. code 120 gives "120 "
        // followed by the name.
        reportView.Columns.Unselected.Add(new ColumnField("SubSbCodeName", "subsb.ID As SubSbID, case when subsb.Code is null then '-' else convert(nvarchar,subsb.Code) + ' ' + subsb.Name end", "تفصيلي".Translate(), EFieldType.String, 100, true));
        // The query selects the raw status under the alias DocStatus plus an empty-string
        // placeholder. The cell callback then shows the EDocStatus description read from
        // e.Row["DocStatus"], so that alias must not be renamed.
        reportView.Columns.Unselected.Add(new ColumnField("DocStatusTitle", "gd.DocStatus As DocStatus, ''", "وضعيت".Translate(), EFieldType.String, 15, false, false, (ColumnField s, GetCellValueArgs e) => CalrenorOther.GetEnumDescription<EDocStatus>(e.Row["DocStatus"]), 0, false));
        reportView.Columns.Unselected.Add(new ColumnField("Comments", "gd.Comments", "توضيحات".Translate(), EFieldType.String, 100, true));
        // The GoodID alias lines up with the GoodID group key below.
        reportView.Columns.Selected.Add(new ColumnField("GoodName", "good.ID as GoodID, good.Name", "كالا".Translate(), EFieldType.String, 50, true));
        reportView.Columns.Selected.Add(new ColumnField("UnitName", "unit.Name", "واحد".Translate(), EFieldType.String, 15));
        // Packing fields are offered only when packing is enabled; items with no packing row show
        // null here because pkg is a left join.
        if (usePack)
          reportView.Columns.Unselected.Add(new ColumnField("PackName", "pkg.Name", "بسته".Translate(), EFieldType.String, 20, true));
        // Place is left-joined, so this uses the same null-to-'-' rule as the subsidiary account,
        // with PlaceID matching the later group key.
        if (usePlace)
          reportView.Columns.Unselected.Add(new ColumnField("PlaceCodeName", "place.ID As PlaceID, case when place.Code is null then '-' else convert(nvarchar,place.Code) + ' ' + place.Name end", "محل".Translate(), EFieldType.String, 100, true));
        if (useProject)
          reportView.Columns.Unselected.Add(new ColumnField("ProjectCodeName", "project.ID As ProjectID, case when project.Code is null then '-' else convert(nvarchar,project.Code) + ' ' + project.Name end", "پروژه".Translate(), EFieldType.String, 100, true));
        if (useAgent)
          reportView.Columns.Unselected.Add(new ColumnField("AgentName", "agent.Name", "عامل فروش".Translate(), EFieldType.String, 50, true));
        // Qty is selected by default and, like the other numeric columns, passes true where the
        // text columns pass false.
        reportView.Columns.Selected.Add(new ColumnField("Qty", "item.Qty", "مقدار".Translate(), EFieldType.Float, 24, false, true));
        if (usePack)
          reportView.Columns.Unselected.Add(new ColumnField("PackCount", "item.PackCount", "تعداد".Translate(), EFieldType.Integer, 20, false, true));
        reportView.Columns.Unselected.Add(new ColumnField("UnitAmount", "item.UnitAmount", "بهاي واحد".Translate(), EFieldType.Float, 24, false, true));
        // The pack price multiplies the unit price by units per vase and vases per pack, e.g. 1000
        // × 6 × 4 = 24000. When an item has no packing, the pkg fields are null and the SQL
        // product is null.
        if (usePack)
          reportView.Columns.Unselected.Add(new ColumnField("PackAmount", "item.UnitAmount*pkg.QtyInVase*pkg.VaseInPack", "بهاي بسته".Translate(), EFieldType.Float, 20, false, true));
        reportView.Columns.Unselected.Add(new ColumnField("PureAmount", "item.PureAmount", "مبلغ كالا".Translate(), EFieldType.Float, 24, false, true));
        reportView.Columns.Unselected.Add(new ColumnField("DiscountAmount", "item.DiscountAmount", "تخفيف".Translate(), EFieldType.Float, 24, false, true));
        // Tax and toll are shown together as one column, e.g. tax 90 plus toll 10 gives 100.
        reportView.Columns.Unselected.Add(new ColumnField("TaxTollAmount", "item.TaxAmount+item.TollAmount", "ماليات".Translate(), EFieldType.Float, 24, false, true));
        // The default amount column is the net line total: pure amount minus discount plus tax and
        // toll, e.g. 1000 − 100 + 90 + 10 = 1000. It derives its value from the same item fields
        // as the separate unselected columns above, so they add up consistently.
        reportView.Columns.Selected.Add(new ColumnField("AmountWithTax", "item.PureAmount-item.DiscountAmount+item.TaxAmount+item.TollAmount", "مبلغ".Translate(), EFieldType.Float, 24, false, true));
        reportView.Columns.Unselected.Add(new ColumnField("CustomField", "item.CustomField", "ستون سفارشي".Translate(), EFieldType.String, 50, false, false, null, 0, true));
        // The date filter defaults to a range bounded by DesignValues.FYearStartDate and
        // FYearEndDate. Document number uses Between with no defaults, so the user supplies both
        // ends.
        reportView.Conditions.Add(new ConditionField("gd.DocDate", "تاريخ".Translate(), EFieldType.GregorianDate), EConditionType.Between, DesignValues.FYearStartDate, DesignValues.FYearEndDate);
        reportView.Conditions.Add(new ConditionField("gd.DocNo", "شماره".Translate(), EFieldType.Integer), EConditionType.Between);
        reportView.Conditions.Add(new ConditionField("gd.DocStatus", "وضعيت".Translate(), EFieldType.Enum, new ConditionLookup(typeof(EDocStatus))), EConditionType.Equal);
        // Lookup factories are named by fully qualified strings, so renaming the target member is
        // not caught by the compiler and surfaces only when the lookup is resolved.
        reportView.Conditions.Add(new ConditionField("cus", "مشتري".Translate(), EFieldType.Lookup, new ConditionLookup("Solvorio.Person.CPersonMgr.CustomerFactory")), EConditionType.InIncludes);
        reportView.Conditions.Add(new ConditionField("subsb", "تفصيلي".Translate(), EFieldType.List, new ConditionLookup("Solvorio.Kernel.CKernelMgr.SubSbFactory")), EConditionType.InIncludes);
        if (usePlace)
          reportView.Conditions.Add(new ConditionField("place", "محل".Translate(), EFieldType.List, new ConditionLookup("Solvorio.Kernel.CKernelMgr.PlaceFactory")), EConditionType.InIncludes);
        if (useProject)
          reportView.Conditions.Add(new ConditionField("project", "پروژه".Translate(), EFieldType.List, new ConditionLookup("Solvorio.Kernel.CKernelMgr.ProjectFactory")), EConditionType.InIncludes);
        if (useAgent)
          reportView.Conditions.Add(new ConditionField("agent.ID", "عامل فروش".Translate(), EFieldType.Lookup, new ConditionLookup("Solvorio.Person.CPersonMgr.AgentFactory")), EConditionType.InIncludes);
        // The branch filter appears only when more than one document kind is in use; with
        // UsedDocKind equal to 1 it is not offered.
        if (Solvorio.AccessControl.AccessMgr.Instance().UsedDocKind > 1)
          reportView.Conditions.Add(new ConditionField("gd.DocKind", "شعبه".Translate(), EFieldType.Enum, new ConditionLookup(typeof(Solvorio.AccessControl.EDocKind))), EConditionType.Equal);
        reportView.Conditions.Add(new ConditionField("good.ID", "كالا".Translate(), EFieldType.Lookup, new ConditionLookup("Solvorio.Sale.CSaleMgr.GoodFactory")), EConditionType.InIncludes);
        // All groupings start unselected. The third argument names a column key added above, and
        // the fourth is the SQL expression grouped on. Subsidiary account, place and project group
        // on ltrim of their code rather than their ID.
        reportView.Groups.Unselected.Add(new GroupField("DocDate", "تاريخ".Translate(), "DocDate", "gd.DocDate"));
        reportView.Groups.Unselected.Add(new GroupField("CustomerID", "مشتري".Translate(), "CustomerName", "cus.ID"));
        reportView.Groups.Unselected.Add(new GroupField("SubSbID", "تفصيلي".Translate(), "SubSbCodeName", "ltrim(subsb.Code)"));
        reportView.Groups.Unselected.Add(new GroupField("GoodID", "كالا".Translate(), "GoodName", "good.ID"));
        if (usePlace)
          reportView.Groups.Unselected.Add(new GroupField("PlaceID", "محل".Translate(), "PlaceCodeName", "ltrim(place.Code)"));
        if (useProject)
          reportView.Groups.Unselected.Add(new GroupField("ProjectID", "پروژه".Translate(), "ProjectCodeName", "ltrim(project.Code)"));
        if (useAgent)
          reportView.Groups.Unselected.Add(new GroupField("AgentID", "عامل فروش".Translate(), "AgentName", "agent.ID"));
        // Default ordering is by date, then number, so documents on the same day appear in number
        // order.
        reportView.Orders.Selected.Add(new OrderField("DocDate", "تاريخ".Translate(), "gd.DocDate"));
        reportView.Orders.Selected.Add(new OrderField("DocNo", "شماره".Translate(), "gd.DocNo"));
        // Customer ordering appends cus.ID after the name, so same-named customers stay in
        // separate runs.
        reportView.Orders.Unselected.Add(new OrderField("CustomerName", "مشتري".Translate(), "cus.Name,cus.ID"));
        reportView.Orders.Unselected.Add(new OrderField("SubSbCodeName", "تفصيلي".Translate(), "ltrim(subsb.Code)"));
        if (usePlace)
          reportView.Orders.Unselected.Add(new OrderField("PlaceCodeName", "محل".Translate(), "ltrim(place.Code)"));
        if (useProject)
          reportView.Orders.Unselected.Add(new OrderField("ProjectCodeName", "پروژه".Translate(), "ltrim(project.Code)"));
        if (useAgent)
          reportView.Orders.Unselected.Add(new OrderField("AgentName", "عامل فروش".Translate(), "agent.Name"));
        // RegisterReportView receives the finished invoice view under its key; the local is then
        // reassigned to build the sale order view.
        ReportView.RegisterReportView(reportView);
        // CSaleOrder
        reportView = ReportView.New(
          "REPORT_VIEW_SALEORDER_GOOD"
          , ("سفارش فروش كالا").Translate()
          , "", @"CSaleOrder {0} join {0}.GenericDoc gd join {0}.Items item join item.Good good
                    join item.Unit unit left join item.Packing pkg
                    join {0}.Customer cus join cus.SubSb subsb left join {0}.Agent agent 
                    left join {0}.Place place
                    left Join {0}.Project project"
          , Condition.GetActiveCondition("{0}"), null, (AbstractReport s, EventArgs e) => CGenericDoc.UserCondition("gd"), null, null, false);
        // The sale order view repeats the invoice layout column for column over CSaleOrder under
        // its own key. A change made to one view's columns, filters, groups or orders normally has
        // to be mirrored in the other.
        reportView.Columns.Selected.Add(new ColumnField("{RowNo}", "", "رديف".Translate()));
        reportView.Columns.Selected.Add(new ColumnField("DocDate", "gd.DocDate", "تاريخ".Translate(), EFieldType.GregorianDate, 20));
        reportView.Columns.Selected.Add(new ColumnField("DocNo", "gd.DocNo", "شماره".Translate(), EFieldType.Integer, 15));
        reportView.Columns.Selected.Add(new ColumnField("CustomerName", "cus.ID, cus.Name", "مشتري".Translate(), EFieldType.String, 100, true));
        reportView.Columns.Unselected.Add(new ColumnField("CustomerSSN", "cus.SSN", "كد ملي".Translate(), EFieldType.String, 20));
        reportView.Columns.Unselected.Add(new ColumnField("SubSbCodeName", "subsb.ID As SubSbID, case when subsb.Code is null then '-' else convert(nvarchar,subsb.Code) + ' ' + subsb.Name end", "تفصيلي".Translate(), EFieldType.String, 100, true));
        reportView.Columns.Unselected.Add(new ColumnField("DocStatusTitle", "gd.DocStatus As DocStatus, ''", "وضعيت".Translate(), EFieldType.String, 15, false, false, (ColumnField s, GetCellValueArgs e) => CalrenorOther.GetEnumDescription<EDocStatus>(e.Row["DocStatus"]), 0, false));
        reportView.Columns.Unselected.Add(new ColumnField("Comments", "gd.Comments", "توضيحات".Translate(), EFieldType.String, 100, true));
        reportView.Columns.Selected.Add(new ColumnField("GoodName", "good.ID as GoodID, good.Name", "كالا".Translate(), EFieldType.String, 50, true));
        reportView.Columns.Selected.Add(new ColumnField("UnitName", "unit.Name", "واحد".Translate(), EFieldType.String, 15));
        if (usePack)
          reportView.Columns.Unselected.Add(new ColumnField("PackName", "pkg.Name", "بسته".Translate(), EFieldType.String, 20, true));
        if (usePlace)
          reportView.Columns.Unselected.Add(new ColumnField("PlaceCodeName", "place.ID As PlaceID, case when place.Code is null then '-' else convert(nvarchar,place.Code) + ' ' + place.Name end", "محل".Translate(), EFieldType.String, 100, true));
        if (useProject)
          reportView.Columns.Unselected.Add(new ColumnField("ProjectCodeName", "project.ID As ProjectID, case when project.Code is null then '-' else convert(nvarchar,project.Code) + ' ' + project.Name end", "پروژه".Translate(), EFieldType.String, 100, true));
        if (useAgent)
          reportView.Columns.Unselected.Add(new ColumnField("AgentName", "agent.Name", "عامل فروش".Translate(), EFieldType.String, 50, true));
        reportView.Columns.Selected.Add(new ColumnField("Qty", "item.Qty", "مقدار".Translate(), EFieldType.Float, 24, false, true));
        if (usePack)
          reportView.Columns.Unselected.Add(new ColumnField("PackCount", "item.PackCount", "تعداد".Translate(), EFieldType.Integer, 20, false, true));
        reportView.Columns.Unselected.Add(new ColumnField("UnitAmount", "item.UnitAmount", "بهاي واحد".Translate(), EFieldType.Float, 24, false, true));
        // The same unit × QtyInVase × VaseInPack product as the invoice view, null when the order
        // line has no packing.
        if (usePack)
          reportView.Columns.Unselected.Add(new ColumnField("PackAmount", "item.UnitAmount*pkg.QtyInVase*pkg.VaseInPack", "بهاي بسته".Translate(), EFieldType.Float, 20, false, true));
        reportView.Columns.Unselected.Add(new ColumnField("PureAmount", "item.PureAmount", "مبلغ كالا".Translate(), EFieldType.Float, 24, false, true));
        reportView.Columns.Unselected.Add(new ColumnField("DiscountAmount", "item.DiscountAmount", "تخفيف".Translate(), EFieldType.Float, 24, false, true));
        reportView.Columns.Unselected.Add(new ColumnField("TaxTollAmount", "item.TaxAmount+item.TollAmount", "ماليات".Translate(), EFieldType.Float, 24, false, true));
        // Net order line total, computed as pure amount − discount + tax + toll, matching the
        // invoice view's formula.
        reportView.Columns.Selected.Add(new ColumnField("AmountWithTax", "item.PureAmount-item.DiscountAmount+item.TaxAmount+item.TollAmount", "مبلغ".Translate(), EFieldType.Float, 24, false, true));
        reportView.Columns.Unselected.Add(new ColumnField("CustomField", "item.CustomField", "ستون سفارشي".Translate(), EFieldType.String, 50, false, false, null, 0, true));
        // As in the invoice view, the date filter defaults to the fiscal-year bounds from
        // DesignValues.
        reportView.Conditions.Add(new ConditionField("gd.DocDate", "تاريخ".Translate(), EFieldType.GregorianDate), EConditionType.Between, DesignValues.FYearStartDate, DesignValues.FYearEndDate);
        reportView.Conditions.Add(new ConditionField("gd.DocNo", "شماره".Translate(), EFieldType.Integer), EConditionType.Between);
        reportView.Conditions.Add(new ConditionField("gd.DocStatus", "وضعيت".Translate(), EFieldType.Enum, new ConditionLookup(typeof(EDocStatus))), EConditionType.Equal);
        reportView.Conditions.Add(new ConditionField("cus", "مشتري".Translate(), EFieldType.Lookup, new ConditionLookup("Solvorio.Person.CPersonMgr.CustomerFactory")), EConditionType.InIncludes);
        reportView.Conditions.Add(new ConditionField("subsb", "تفصيلي".Translate(), EFieldType.List, new ConditionLookup("Solvorio.Kernel.CKernelMgr.SubSbFactory")), EConditionType.InIncludes);
        if (usePlace)
          reportView.Conditions.Add(new ConditionField("place", "محل".Translate(), EFieldType.List, new ConditionLookup("Solvorio.Kernel.CKernelMgr.PlaceFactory")), EConditionType.InIncludes);
        if (useProject)
          reportView.Conditions.Add(new ConditionField("project", "پروژه".Translate(), EFieldType.List, new ConditionLookup("Solvorio.Kernel.CKernelMgr.ProjectFactory")), EConditionType.InIncludes);
        if (useAgent)
          reportView.Conditions.Add(new ConditionField("agent", "عامل فروش".Translate(), EFieldType.Lookup, new ConditionLookup("Solvorio.Person.CPersonMgr.AgentFactory")), EConditionType.InIncludes);
        // Groupings mirror the invoice view, and their keys and display columns match the aliases
        // selected above.
        reportView.Groups.Unselected.Add(new GroupField("DocDate", "تاريخ".Translate(), "DocDate", "gd.DocDate"));
        reportView.Groups.Unselected.Add(new GroupField("CustomerID", "مشتري".Translate(), "CustomerName", "cus.ID"));
        reportView.Groups.Unselected.Add(new GroupField("SubSbID", "تفصيلي".Translate(), "SubSbCodeName", "ltrim(subsb.Code)"));
        reportView.Groups.Unselected.Add(new GroupField("GoodID", "كالا".Translate(), "GoodName", "good.ID"));
        if (usePlace)
          reportView.Groups.Unselected.Add(new GroupField("PlaceID", "محل".Translate(), "PlaceCodeName", "ltrim(place.Code)"));
        if (useProject)
          reportView.Groups.Unselected.Add(new GroupField("ProjectID", "پروژه".Translate(), "ProjectCodeName", "ltrim(project.Code)"));
        if (useAgent)
          reportView.Groups.Unselected.Add(new GroupField("AgentID", "عامل فروش".Translate(), "AgentName", "agent.ID"));
        // Orders default to date, then number, with the optional customer, account, place, project
        // and agent orders left unselected.
        reportView.Orders.Selected.Add(new OrderField("DocDate", "تاريخ".Translate(), "gd.DocDate"));
        reportView.Orders.Selected.Add(new OrderField("DocNo", "شماره".Translate(), "gd.DocNo"));
        reportView.Orders.Unselected.Add(new OrderField("CustomerName", "مشتري".Translate(), "cus.Name,cus.ID"));
        reportView.Orders.Unselected.Add(new OrderField("SubSbCodeName", "تفصيلي".Translate(), "ltrim(subsb.Code)"));
        if (usePlace)
          reportView.Orders.Unselected.Add(new OrderField("PlaceCodeName", "محل".Translate(), "ltrim(place.Code)"));
        if (useProject)
          reportView.Orders.Unselected.Add(new OrderField("ProjectCodeName", "پروژه".Translate(), "ltrim(project.Code)"));
        if (useAgent)
          reportView.Orders.Unselected.Add(new OrderField("AgentName", "عامل فروش".Translate(), "agent.Name"));
        // Registering the second view ends the culture- and assembly-guarded block; nothing else
        // runs after it.
        ReportView.RegisterReportView(reportView);
      }
    }
  }
}
