/*
 * Maps each sale document kind to its concrete class, registers those classes with the kernel and
 * goods managers, and lists sale documents through a column-based query. The Type properties are
 * virtual, and the registration methods and the search all read them, so a subclass can swap in
 * its own classes in one place. SearchSaleDocsAsync builds an ordered list of select expressions,
 * runs it, and reads each row back by position into a SaleDocProxy. Fixed columns are read in
 * sequence, and optional ones through indexes saved while the list was built. ConfigReview picks a
 * review setup by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Tree;
using NHibernate;
using Solvorio.Kernel;
using Solvorio.Good;
using System.Threading.Tasks;
using Solvorio.Market;
using System.Collections;

namespace Solvorio.Sale
{
    public partial class CSaleDocTypeFactory : ISaleDocTypeFactory
    {
        /// <summary>
        /// Each property names the concrete class for one document kind; being virtual, a subclass
        /// can return a derived class without changing the registration or query code below.
        /// </summary>
        public virtual Type ProformaType { get { return typeof(CProforma); } }
        public virtual Type SaleOrderType { get { return typeof(CSaleOrder); } }
        public virtual Type DeliveryPermitType { get { return typeof(CDeliveryPermit); } }
        public virtual Type DeliverySheetType { get { return typeof(CDeliverySheet); } }
        public virtual Type InvoiceType { get { return typeof(CInvoice); } }
        public virtual Type RejectInvoiceType { get { return typeof(CRejectInvoice); } }

        /// <summary>
        /// Item class that RegisterGoodDocRefInfos hands to the goods manager.
        /// </summary>
        public virtual Type SaleDocItemType { get { return typeof(CSaleDocItem); } }

        /// <summary>
        /// Registers a creation callback per document kind with the kernel manager; delivery
        /// permits and delivery sheets depend on sale settings, the other four kinds are always
        /// registered.
        /// </summary>
        public virtual void RegisterDocInfos()
        {
            // The lambda reads InvoiceType when it is invoked, not when it is registered, so an
            // overriding property is honoured at creation time.
            CKernelMgr.Instance().RegisterDocInfo(InvoiceType, () => { return CAbstractSaleDoc.NewSaleDoc(InvoiceType); });
            CKernelMgr.Instance().RegisterDocInfo(RejectInvoiceType, () => { return CAbstractSaleDoc.NewSaleDoc(RejectInvoiceType); });
            CKernelMgr.Instance().RegisterDocInfo(SaleOrderType, () => { return CAbstractSaleDoc.NewSaleDoc(SaleOrderType); });

            // The permit and sheet kinds are registered only while their settings flags are on.
            if (CSaleMgr.UseSaleDeliveryPermit)
            {
                CKernelMgr.Instance().RegisterDocInfo(DeliveryPermitType, () => { return CAbstractSaleDoc.NewSaleDoc(DeliveryPermitType); });
            }
            if (CSaleMgr.UseSaleDeliverySheet)
            {
                CKernelMgr.Instance().RegisterDocInfo(DeliverySheetType, () => { return CAbstractSaleDoc.NewSaleDoc(DeliverySheetType); });
            }
  
            CKernelMgr.Instance().RegisterDocInfo(ProformaType, () => { return CAbstractSaleDoc.NewSaleDoc(ProformaType); });
        }

        /// <summary>
        /// Registers each document kind with the goods manager as a key string, display title and
        /// list getter; delivery sheets only when enabled, and delivery permits are not registered
        /// here at all.
        /// </summary>
        public virtual void RegisterGoodDocRefInfos()
        {
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(ProformaType, "Proforma", CSaleMgr.ProformaTitle, CSaleMgr.GetProformas));
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(SaleOrderType, "SaleOrder", CSaleMgr.SaleOrderTitle, CSaleMgr.GetSaleOrders));
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(InvoiceType, "Invoice", CSaleMgr.InvoiceTitle, CSaleMgr.GetInvoices));
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(RejectInvoiceType, "RejectInvoice", CSaleMgr.RejectInvoiceTitle, CSaleMgr.GetRejectInvoices));
            if (CSaleMgr.UseSaleDeliverySheet)
            {
                CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(DeliverySheetType, "DeliverySheet", CSaleMgr.DeliverySheetTitle, CSaleMgr.GetDeliverySheets));
            }
            // Registered after the document kinds, whatever the settings.
            CGoodMgr.Instance().RegisterGoodDocItem(SaleDocItemType);
        }

        /// <summary>
        /// Empty virtual hook: calling it here has no effect, and a subclass may override it to act
        /// on the documents before they are printed.
        /// </summary>
        public virtual void BeforePrint(IList<CAbstractSaleDoc> saledocs)
        {
        }

        /// <summary>
        /// Returns one proxy per document, or one per item row when detail is true. Columns go into
        /// a list in a fixed order, the query runs, and each row is read back by the same
        /// positions. Any change to the column order must be matched in the read block below.
        /// </summary>
        public virtual async Task<IList<SaleDocProxy>> SearchSaleDocsAsync(Type xSaleDocType, string xCnd, string xExtJoin = null, bool xCountDrivedDocs = true, 
            IList<string> xExtCols = null, string orderBy = "{0}.GenericDoc.DocDate Desc, {0}.GenericDoc.DocNo Desc", SaleDocProxyProcessor processor = null, bool cache = true, 
            bool detail = false, bool showMonthlyFirstLast = false, string xDocDateCnd = "")
        {
            // Turns off the derived-document counts regardless of what the caller passed.
            if (AccessMgr.UseMarketAsVaset) { 
                xCountDrivedDocs = false;
            }

            // IsAssignableFrom makes subclasses of each class match too; the derived-count
            // branches test these flags in the order proforma, order, delivery, invoice.
            bool isProforma = typeof(CProforma).IsAssignableFrom(xSaleDocType);
            bool elementIsOrder = typeof(CSaleOrder).IsAssignableFrom(xSaleDocType);
            bool elementIsInvoice = typeof(CInvoice).IsAssignableFrom(xSaleDocType);
            bool elementIsRejectInvoice = typeof(CRejectInvoice).IsAssignableFrom(xSaleDocType);
            bool elementIsDelivery = typeof(CDeliverySheet).IsAssignableFrom(xSaleDocType);

            // Twenty-three fixed columns, read back one after another by the counter in the loop;
            // slot 4 holds ExpirationDate for proformas and ReleaseDate for every other kind.
            // Amount is payable minus tax and toll minus the apx amount, e.g. 1200 − 100 − 50 =
            // 1050. PersistPayableAmount sits at index 16, which the DebitPayable fallback relies
            // on.
            List<string> columns = new List<string>(
                new string[]
                {
                    "{0}.ID As ID",
                    "{0}.GenericDoc.DocNo As DocNo",
                    "{0}.GenericDoc.DocDate As DocDate",
                    "{0}.GenericDoc.DocType As DocType",
                    isProforma ? "{0}.ExpirationDate As ExpirationDate" : "{0}.ReleaseDate As ReleaseDate",
                    "{0}.Customer.Name as CustomerName",
                    "{0}.Customer.SSN as CustomerSSN",
                    "{0}.Customer.City as CustomerCity",
                    "{0}.Customer.Address as CustomerAddress",
                    "{0}.GenericDoc.Comments As Comments",
                    "{0}.GenericDoc.DocStatus As DocStatus",
                    "Case When IsNull({0}.GenericDoc.RefDoc,0)=0 Then 0 Else 1 End As HasRefSaleDoc",
                    "{0}.TotalDiscount As TotalDiscount",
                    "{0}.PersistPayableAmount-{0}.TaxAndTollAmount-{0}.PersistApxAmount As Amount",
                    "{0}.TaxAndTollAmount",
                    "{0}.PersistApxAmount",
                    "{0}.PersistPayableAmount",
                    "{0}.Paid",
                    "{0}.PersistTotalQty",
                    "{0}.PersistTotalWeight",
                    "{0}.AttachmentCount",
                    "{0}.IsIdle",
                    "IsNull({0}.IsSystemObj,0)+0 as IsSystemObj",
                }.Where(w => w != null));

            // Detail columns come right after the 23 fixed ones and use the item alias sdi and its
            // joined good, unit and packing; the read block takes them in this order.
            if (detail)
            {
                columns.AddRange(new string[]
                {
                    "sdi.RowNo as ItemRowNo",
                    "good.ID as ItemGoodID",
                    "good.Name as ItemGoodName",
                    "sdi.TotalWeight as ItemWeight",
                    "sdi.InputQty as ItemInputQty",
                    "sdi.PackCount as ItemPackCount",
                    "sdi.UnitAmount as ItemUnitAmount",
                    "sdi.PureAmount as ItemPureAmount",
                    "sdi.DiscountAmount as ItemDiscountAmount",
                    "isnull(sdi.PureAmount,0) + isnull(sdi.MakingAmount,0) + isnull(sdi.BenefitAmount,0) + isnull(sdi.CommissionAmount,0) - isnull(sdi.DiscountAmount,0) as ItemAmountWithoutTax",
                    "isnull(sdi.TaxAmount,0) + isnull(sdi.TollAmount,0) as ItemTaxAmount",
                    "isnull(sdi.PureAmount,0) + isnull(sdi.MakingAmount,0) + isnull(sdi.BenefitAmount,0) + isnull(sdi.CommissionAmount,0) - isnull(sdi.DiscountAmount,0) + isnull(sdi.TaxAmount,0) + isnull(sdi.TollAmount,0) as ItemAmount",
                    "unit.Name as ItemUnitName",
                    "(isnull(packing.QtyInVase,0) * isnull(packing.VaseInPack,0))as ItemPackingQty",
                    "packing.Name as ItemPackingName",
                    "sdi.Dsc as ItemDsc"
                });
                // The two gold columns are read only when both detail and HasGoldPattern hold,
                // matching this condition.
                if (CMarketMgr.HasGoldPattern)
                {
                    columns.AddRange(new string[]
                    {
                        "sdi.MakingAmount as MakingAmount",
                        "sdi.BenefitAmount as BenefitAmount"
                    });
                }
            }

            // An index of 0 means the column is absent; this works because every optional column
            // comes after the fixed ones and so never sits at position 0.
            int indexAgent = 0;
            if (CSaleMgr.UseSaleAgent)
            {
                // Each optional join is put in front of the existing join text, so with agent,
                // place and project all on, the final order is project, place, agent, then the
                // caller's joins.
                xExtJoin = "left join {0}.Agent agent " + xExtJoin;
                columns.Add("agent.ID as AgentID");
                columns.Add("agent.Name as AgentName");
                indexAgent = columns.Count() - 2;
            }

            int indexPlace = 0;
            // Place code is read back as Int64, the name from the next position.
            if (CKernelMgr.Instance().UsePlace) {
                xExtJoin = "left join {0}.Place plc " + xExtJoin;
                columns.Add("plc.Code as PlaceCode");
                columns.Add("plc.Name as PlaceName");
                indexPlace = columns.Count() - 2;
            }

            int indexProject = 0;
            // Project code and name follow the same pattern as place.
            if (CKernelMgr.Instance().UseProject) {
                xExtJoin = "left join {0}.Project prj " + xExtJoin;
                columns.Add("prj.Code as ProjectCode");
                columns.Add("prj.Name as ProjectName");
                indexProject = columns.Count() - 2;
            }

            int indexTaxGov = 0;
            // Tax columns are added only for invoices and reject invoices with ShowTaxID on;
            // indexTaxGov points to the first of the three.
            if ((elementIsInvoice || elementIsRejectInvoice) && CKernelMgr.Instance().ShowTaxID) {
                columns.AddRange(new string[]
                {
                    "{0}.Taxid as Taxid",
                    "{0}.Customer.EconomicalCode as CustomerEcoCode",
                    "{0}.Customer.PostalCode as CustomerPostalCode"
                });
                indexTaxGov = columns.Count() - 3;
            }

            // Customization may change the list here, before baseColumnCount is taken, so whatever
            // it adds counts as a base column.
            CKernelMgr.HandleBizCustomization.Handle(null, "CSaleDocTypeFactory.GenerateColumns", columns, null, xSaleDocType);

            // Caller extra columns start at this position. Vald0, Vald1 and Vals0 are read from
            // the last three base positions, so whatever adds those expressions must place them
            // last and in that order.
            int baseColumnCount = columns.Count();
            int xExtColsCount = xExtCols?.Count() ?? 0;
            if (xExtColsCount > 0) {
                columns.AddRange(xExtCols);
            }

            // These indexes stay 0 unless a matching count column is added below, so the read
            // block only takes counts that were selected.
            int indexDerivedSaleOrderCount = 0;
            int indexDerivedDeliverySheetCount = 0;
            int indexDerivedInvoiceCount1 = 0;
            int indexDerivedInvoiceCount2 = 0;
            int indexDerivedInvoiceCount3 = 0;
            int indexDerivedRejectInvoiceCount = 0;

            int indexDebitPayable = 0;
            int indexCurrentCurrency = 0;
            int indexCurrencyAgreementRate = 0;

            // Each count is a correlated subquery on the current document, bound through {0}.
            if (xCountDrivedDocs)
            {
                // For a proforma: sale orders that reference it directly, delivery sheets two
                // reference steps away, and non-idle invoices one, two or three steps away; the
                // three invoice counts are summed into DerivedInvoiceCount.
                if (isProforma)
                {
                    columns.Add("(Select Count(so.ID) From CSaleOrder so Where so.GenericDoc.RefDoc={0}) as DerivedSaleOrderCount");
                    indexDerivedSaleOrderCount = columns.Count() - 1;

                    columns.Add("(Select Count(ds.ID) From CDeliverySheet ds Where IsNull(ds.GenericDoc.RefDoc,0)<>0 And ds.GenericDoc.RefDoc.RefDoc.ID={0}) as DerivedDeliverySheetCount");
                    indexDerivedDeliverySheetCount = columns.Count() - 1;

                    columns.Add("(Select Count(i.ID) From CInvoice i Where i.GenericDoc.RefDoc={0} And isnull(i.IsIdle, 0) = 0) As DerivedInvoiceCount1");
                    indexDerivedInvoiceCount1 = columns.Count() - 1;

                    columns.Add("(Select Count(i.ID) From CInvoice i Where IsNull(i.GenericDoc.RefDoc,0)<>0 And i.GenericDoc.RefDoc.RefDoc={0} And isnull(i.IsIdle, 0) = 0) As DerivedInvoiceCount2");
                    indexDerivedInvoiceCount2 = columns.Count() - 1;

                    columns.Add("(Select Count(i.ID) From CInvoice i Where IsNull(i.GenericDoc.RefDoc,0)<>0 And IsNull(i.GenericDoc.RefDoc.RefDoc,0)<>0 And i.GenericDoc.RefDoc.RefDoc.RefDoc={0} And isnull(i.IsIdle, 0) = 0) As DerivedInvoiceCount3");
                    indexDerivedInvoiceCount3 = columns.Count() - 1;
                }
                else if (elementIsOrder)
                {
                    // For an order: delivery sheets that reference it directly, and non-idle
                    // invoices one or two steps away.
                    columns.Add("(Select Count(ds.ID) From CDeliverySheet ds Where ds.GenericDoc.RefDoc={0}) as DerivedDeliverySheetCount");
                    indexDerivedDeliverySheetCount = columns.Count() - 1;

                    columns.Add("(Select Count(i.ID) From CInvoice i Where i.GenericDoc.RefDoc={0}  And isnull(i.IsIdle, 0) = 0) as DerivedInvoiceCount1");
                    indexDerivedInvoiceCount1 = columns.Count() - 1;

                    columns.Add("(Select Count(i.ID) From CInvoice i Where IsNull(i.GenericDoc.RefDoc,0)<>0 And i.GenericDoc.RefDoc.RefDoc={0}  And isnull(i.IsIdle, 0) = 0) as DerivedInvoiceCount2");
                    indexDerivedInvoiceCount2 = columns.Count() - 1;
                }
                else if (elementIsDelivery)
                {
                    // Stored in the first invoice slot, so the same sum in the read block yields
                    // this single count.
                    columns.Add("(Select Count(i.ID) From CInvoice i Where i.GenericDoc.RefDoc={0} And isnull(i.IsIdle, 0) = 0) as DerivedInvoiceCount");
                    indexDerivedInvoiceCount1 = columns.Count() - 1;
                } else if (elementIsInvoice)
                {
                    // For an invoice: non-idle reject invoices that reference it.
                    columns.Add("(Select Count(ri.ID) From CRejectInvoice ri Where ri.GenericDoc.RefDoc={0}.ID And isnull(ri.IsIdle, 0) = 0) as DerivedRejectInvoiceCount");
                    indexDerivedRejectInvoiceCount = columns.Count() - 1;
                }
            }
            // Only invoices select DebitPayable as a column of its own.
            if (elementIsInvoice)
            {
                columns.Add("{0}.DebitPayable");
                indexDebitPayable = columns.Count() - 1;
            } else
            {
                // Other kinds reuse the payable amount's position (16), so their DebitPayable
                // equals PersistPayableAmount.
                indexDebitPayable = columns.IndexOf("{0}.PersistPayableAmount");
            }

            // Currency code and agreement rate are read back as ECurrency and as a string.
            if (CKernelMgr.Instance().UseMultiCurrency)
            {
                columns.Add("{0}.GenericDoc.CurrentCurrency");
                indexCurrentCurrency = columns.Count() - 1;

                columns.Add("{0}.GenericDoc.CurrencyAgreementRate");
                indexCurrencyAgreementRate = columns.Count() - 1;
            }

            // The alias placeholder is still unresolved in this text when detail is false.
            string select = string.Join(",", columns.ToArray());
            // In detail mode the query starts from sale document items, and the document columns
            // are reached through the alias sd.
            if (detail)
            {
                select = CalrenorOther.Format(select, "sd");
                // The ClassName condition keeps only items whose documents are of the requested
                // kind, since the item table holds items of every sale document kind.
                xCnd = Condition.Merge(xCnd, Condition.Make("{0}.GenericDoc.ClassName", xSaleDocType.FullName), true);
                xCnd = CalrenorOther.Format(xCnd, "sd");
                orderBy = CalrenorOther.Format(orderBy, "sd");
                xExtJoin = CalrenorOther.Format(xExtJoin, "sd");
                // The item joins go in front of the already formatted caller joins, so sd is
                // declared before any join that uses it.
                xExtJoin = @" Left Join sdi.Packing packing
                       Left Join  sdi.Unit unit 
                       Left Join  sdi.Good good 
                       Left Join  sdi.SaleDoc sd  " + xExtJoin;
            }

            // The ordering clause is appended to the condition text and left off when orderBy is
            // empty.
            var q = new QueryParam()
            {
                Select = select,
                Join = xExtJoin,
                Condition = xCnd + (CalrenorOther.Empty(orderBy) ? "" : " Order By " + orderBy)
            };
            if (detail)
            {
                q.From = "CSaleDocItem sdi ";
            }

            // Queries the item type in detail mode, otherwise the requested document type; cache
            // is passed straight through.
            IList<object[]> list = await CPersistable.GetListAsync<object[]>(detail ? typeof(CSaleDocItem) : xSaleDocType, q, cache);

            // Each flag is set only when an exact expression is present in the column list.
            bool hasVald0 = columns.Any(w => w == "{0}.Vald0");
            bool hasVald1 = columns.Any(w => w == "{0}.Vald1");
            bool hasVals0 = columns.Any(w => w == "''+(select Max(ci.Good.Name) from CSaleDocItem ci where ci.SaleDoc={0})");

            List<SaleDocProxy> saleDocs = new List<SaleDocProxy>();
            // Each row is an object array laid out in the order of columns.
            foreach (Array a in list)
            {
                // Counter for the sequential reads; it covers the fixed, detail and gold columns
                // only.
                int i = 0;
                // Optional values are read from their saved index when it is above 0, else a
                // default is used. Convert maps a null from a left join to 0, false or an empty
                // string. DerivedInvoiceCount adds up to three subquery results, e.g. 2 + 1 + 0 =
                // 3 for a proforma.
                var doc = new SaleDocProxy() {
                    ID = Convert.ToInt32(a.GetValue(i++)),
                    DocNo = Convert.ToInt32(a.GetValue(i++)),
                    DocDate = Convert.ToString(a.GetValue(i++)),
                    DocType = Convert.ToString(a.GetValue(i++)),
                    ReleaseDate = isProforma ? "" : Convert.ToString(a.GetValue(i++)),
                    ExpirationDate = isProforma ? Convert.ToString(a.GetValue(i++)) : "",
                    CustomerName = Convert.ToString(a.GetValue(i++)),
                    CustomerSSN = Convert.ToString(a.GetValue(i++)),
                    CustomerCity = Convert.ToString(a.GetValue(i++)),
                    CustomerAddress = Convert.ToString(a.GetValue(i++)),
                    Comments = Convert.ToString(a.GetValue(i++)),
                    DocStatus = (EDocStatus)Convert.ToInt32(a.GetValue(i++)),
                    HasRefSaleDoc = Convert.ToBoolean(a.GetValue(i++)),
                    TotalDiscount = Convert.ToDouble(a.GetValue(i++)),
                    Amount = Convert.ToDouble(a.GetValue(i++)),
                    TaxAndTollAmount = Convert.ToDouble(a.GetValue(i++)),
                    ApxAmount = Convert.ToDouble(a.GetValue(i++)),
                    SaleDocAmount = Convert.ToDouble(a.GetValue(i++)),
                    Paid = Convert.ToDouble(a.GetValue(i++)),
                    TotalQty = Convert.ToDouble(a.GetValue(i++)),
                    TotalWeight = Convert.ToDouble(a.GetValue(i++)),
                    AttachmentCount = Convert.ToInt32(a.GetValue(i++)),
                    IsIdle = Convert.ToBoolean(a.GetValue(i++)),
                    IsSystemObj = Convert.ToBoolean(a.GetValue(i++)),

                    ItemRowNo = detail? Convert.ToInt32(a.GetValue(i++)) : 0,
                    ItemGoodID = detail ? Convert.ToInt32(a.GetValue(i++)) : 0,
                    ItemGoodName = detail ? Convert.ToString(a.GetValue(i++)) : "",
                    ItemWeight = detail ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    ItemInputQty = detail ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    ItemPackCount = detail ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    ItemUnitAmount = detail ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    ItemPureAmount = detail ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    ItemDiscountAmount = detail ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    ItemAmountWithoutTax = detail ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    ItemTaxAmount = detail ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    ItemAmount = detail ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    ItemUnitName = detail ? Convert.ToString(a.GetValue(i++)) : "",
                    ItemPackingQty = detail ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    ItemPackingName = detail ? Convert.ToString(a.GetValue(i++)) : "",
                    ItemDsc = detail ? Convert.ToString(a.GetValue(i++)) : "",
                    MakingAmount = detail && CMarketMgr.HasGoldPattern ? Convert.ToDouble(a.GetValue(i++)) : 0,
                    BenefitAmount = detail && CMarketMgr.HasGoldPattern ? Convert.ToDouble(a.GetValue(i++)) : 0,

                    AgentID = indexAgent > 0 ? Convert.ToInt32(a.GetValue(indexAgent)) : 0,
                    AgentName = indexAgent > 0 ? Convert.ToString(a.GetValue(indexAgent + 1)) : null,

                    PlaceCode = indexPlace > 0? Convert.ToInt64(a.GetValue(indexPlace)) : 0,
                    PlaceName = indexPlace > 0? Convert.ToString(a.GetValue(indexPlace+1)) : null,

                    ProjectCode = indexProject > 0? Convert.ToInt64(a.GetValue(indexProject)) : 0,
                    ProjectName = indexProject > 0? Convert.ToString(a.GetValue(indexProject+1)) : null,

                    Taxid = indexTaxGov > 0? Convert.ToString(a.GetValue(indexTaxGov)) : null,
                    CustomerEcoCode = indexTaxGov > 0 ? Convert.ToString(a.GetValue(indexTaxGov + 1)) : null,
                    CustomerPostalCode = indexTaxGov > 0 ? Convert.ToString(a.GetValue(indexTaxGov + 2)) : null,

                    DebitPayable = indexDebitPayable > 0? Convert.ToDouble(a.GetValue(indexDebitPayable)) : 0,
                    CurrentCurrency = (ECurrency)(indexCurrentCurrency > 0? Convert.ToInt32(a.GetValue(indexCurrentCurrency)) : 0),
                    CurrencyAgreementRate = indexCurrencyAgreementRate > 0? Convert.ToString(a.GetValue(indexCurrencyAgreementRate)) : "",

                    DerivedSaleOrderCount = indexDerivedSaleOrderCount > 0 ? Convert.ToInt32(a.GetValue(indexDerivedSaleOrderCount)) : 0,
                    DerivedDeliverySheetCount = indexDerivedDeliverySheetCount > 0? Convert.ToInt32(a.GetValue(indexDerivedDeliverySheetCount)) : 0,
                    DerivedInvoiceCount = (indexDerivedInvoiceCount1 > 0? Convert.ToInt32(a.GetValue(indexDerivedInvoiceCount1)) : 0) 
                                    + (indexDerivedInvoiceCount2 > 0 ? Convert.ToInt32(a.GetValue(indexDerivedInvoiceCount2)) : 0)
                                    + (indexDerivedInvoiceCount3 > 0 ? Convert.ToInt32(a.GetValue(indexDerivedInvoiceCount3)) : 0),
                    DerivedRejectInvoiceCount = indexDerivedRejectInvoiceCount > 0? Convert.ToInt32(a.GetValue(indexDerivedRejectInvoiceCount)) : 0,

                    Vald0 = hasVald0 ? Convert.ToDecimal(a.GetValue(baseColumnCount - 3)) : 0,
                    Vald1 = hasVald1 ? Convert.ToDecimal(a.GetValue(baseColumnCount - 2)) : 0,
                    Vals0 = hasVals0 ? Convert.ToString(a.GetValue(baseColumnCount - 1)) : "",
                };
                // Up to eleven extra columns fill Custom0 to Custom10 in order; more are selected
                // but not read. With three extras and baseColumnCount 30, positions 30, 31 and 32
                // fill Custom0, Custom1 and Custom2.
                if (xExtColsCount > 0) {
                    for (int index=0; index<xExtCols.Count && index < 11; index++) {
                        int baseIndex = baseColumnCount + index;
                        string fieldValue = Convert.ToString(a.GetValue(baseIndex));
                        switch (index) {
                            case 0: doc.Custom0 = fieldValue; break;
                            case 1: doc.Custom1 = fieldValue; break;
                            case 2: doc.Custom2 = fieldValue; break;
                            case 3: doc.Custom3 = fieldValue; break;
                            case 4: doc.Custom4 = fieldValue; break;
                            case 5: doc.Custom5 = fieldValue; break;
                            case 6: doc.Custom6 = fieldValue; break;
                            case 7: doc.Custom7 = fieldValue; break;
                            case 8: doc.Custom8 = fieldValue; break;
                            case 9: doc.Custom9 = fieldValue; break;
                            case 10: doc.Custom10 = fieldValue; break;
                        }
                    }
                }

                // Customization sees the filled proxy with the full column list and raw row, then
                // the caller's processor runs, before the proxy is added.
                CKernelMgr.HandleBizCustomization.Handle(null, "CSaleDocTypeFactory.ReadColumnsValue", doc, null, xSaleDocType, columns, a);
                processor?.Invoke(doc);

                saleDocs.Add(doc);
            }

            // Keeps, per agent and month, only the first and last document; a month with one
            // document keeps just that one.
            if (showMonthlyFirstLast)
            {
                int currentAgentID = -1;
                SaleDocProxy firstOne = null, lastOne = null;
                string yearMonth = "";
                // Sorting by agent, then date and number, puts each agent's months together; dates
                // compare as strings.
                var docs = saleDocs.OrderBy(x => x.AgentName).ThenBy(x => x.AgentID).ThenBy(x => x.DocDate).ThenBy(x => x.DocNo).ToList();
                saleDocs.Clear();
                foreach (var doc in docs) {
                    // A new agent clears the month key, so the month check below starts a new
                    // group and flushes the previous last document.
                    if (doc.AgentID != currentAgentID) {
                        currentAgentID = doc.AgentID;
                        yearMonth = "";
                    }

                    // The month key is the first seven characters of DocDate. For documents A, B,
                    // C in one month, A is added when the month starts, C is held as lastOne and
                    // added when the next month or agent begins.
                    if (!doc.DocDate.Substring(0, 7).Equals(yearMonth)) {
                        if (lastOne != null)
                            saleDocs.Add(lastOne);
                        lastOne = null;
                        firstOne = null;
                        yearMonth = doc.DocDate.Substring(0, 7);

                        firstOne = doc;
                        saleDocs.Add(firstOne);
                    } else {
                        // Only the latest document in the month is held; earlier middle ones are
                        // dropped.
                        lastOne = doc;
                    }
                }
                // Flushes the last document of the final group.
                if (lastOne != null)
                    saleDocs.Add(lastOne);
            }

            return saleDocs;
        }
        
        /// <summary>
        /// "Customer" and "SaleAgent" select their own setups; any other name, null included, falls
        /// through to the goods review.
        /// </summary>
        public virtual ReviewInfo ConfigReview(string reviewName, ITreeFactory factory)
        {
            if (reviewName == "Customer")
            {
                return ConfigCustomerReview(factory);
            }
            else if (reviewName == "SaleAgent")
            {
                return ConfigAgentReview(factory);
            }
            else
            {
                return ConfigGoodReview();
            }
        }
    }
}
