/*
 * Exposes sale-module settings as static properties and builds bill-of-materials (BOM) usage lists
 * and inventory output documents from sale document items. Most settings read an integer through
 * Param and treat any value above zero as true. Setters write "1"/"0" or the integer as text.
 * GetUsedBomItem merges caller-supplied condition templates with date, place, customer, agent and
 * document-number filters into query conditions, runs one or two queries, and reshapes the rows
 * into UsedBomItem objects. ExportSaleDocGoodOut takes a UsedBomItem list of that shape and saves
 * a new output inventory document built from it.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Resource;
using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Solvorio.Sale
{
    public partial class CSaleMgr
    {

        #region Properties


        /// <summary>
        /// Read-only. Any stored value above zero gives true; zero or a negative value gives false.
        /// </summary>
        public static bool SaleDocItemsEditableAfterConfirm
        {
            get
            {
                int param = Param.GetIntParam("SaleDocItemsEditableAfterConfirm", true);
                return param > 0;
            }
        }

        /// <summary>
        /// The getter reads ShowSalePackingPrice, but UseSalePackingPrice is still checked so that
        /// a setting stored only under that key is caught. The setter writes only
        /// ShowSalePackingPrice, so once a value has been saved the check below stops throwing.
        /// </summary>
        public static bool UseSalePackingPrice
        {
            get
            {
                // Throws when ShowSalePackingPrice is empty and UseSalePackingPrice is not. The
                // settings must be brought up to date through DBConfig before this property can be
                // read.
                if (CalrenorOther.Empty(Param.GetParam("ShowSalePackingPrice", true)) &&
                    !CalrenorOther.Empty(Param.GetParam("UseSalePackingPrice", true)))
                {
                    throw new Exception("جهت اجراي برنامه ، لازم است كه DBConfig  اجرا شود");
                }

                int param = Param.GetIntParam("ShowSalePackingPrice", true);
                return param > 0;
            }
            set
            {
                Param.SetParam("ShowSalePackingPrice", value ? "1" : "0");
            }
        }

        /// <summary>
        /// The stored kind is consulted only when AccessMgr reports UsedDocKind above zero.
        /// Otherwise, or when the stored kind equals NONE, the default is SELL.
        /// </summary>
        public static EDocKind SaleDocDefaultKind
        {
            get
            {
                EDocKind? eDocKind = null;
                if (AccessMgr.Instance().UsedDocKind > 0)
                {

                    eDocKind = (EDocKind)Param.GetIntParam("SaleDocDefaultKind", true);
                }

                // GetValueOrDefault turns a null kind into the enum's zero value before the
                // comparison. A kind equal to NONE is replaced with SELL.
                if (eDocKind.GetValueOrDefault() == EDocKind.NONE)
                    eDocKind = EDocKind.SELL;

                return eDocKind.Value;
            }
            set
            {
                Param.SetParam("SaleDocDefaultKind", Convert.ToString((int)value));
            }
        }

        /// <summary>
        /// Any stored integer that is not a defined ESarfaslType member falls back to Normal. For
        /// example, a stored 99 with no matching member returns Normal.
        /// </summary>
        public static ESarfaslType SaleDocDefaultSarfaslType
        {
            get
            {
                int res = Param.GetIntParam("SaleDocDefaultSarfaslType", true);

                if (!Enum.IsDefined(typeof(ESarfaslType), res))
                    return ESarfaslType.Normal;
                else
                    return (ESarfaslType)res;
            }
            set
            {
                Param.SetParam("SaleDocDefaultSarfaslType", Convert.ToString((int)value));
            }
        }

        /// <summary>
        /// The stored currency is read only when CKernelMgr reports multi-currency in use. Without
        /// multi-currency, or when the stored value equals ECurrency.None, the base currency from
        /// CurrencyUtility is returned.
        /// </summary>
        public static ECurrency SaleDocDefaultCurrency
        {
            get
            {
                ECurrency? currency = null;

                if (CKernelMgr.Instance().UseMultiCurrency)
                {
                    currency = (ECurrency)Param.GetIntParam("SaleDocDefaultCurrency", true);
                }

                if (currency.GetValueOrDefault() == ECurrency.None)
                    currency = CurrencyUtility.GetBaseCurrency();

                return currency.Value;
            }
            set
            {
                Param.SetParam("SaleDocDefaultCurrency", Convert.ToString((int)value));
            }
        }
        

        public static bool UseSalePrice
        {
            get
            {
                int param = Param.GetIntParam("UseSalePrice", true);
                return param > 0;
            }
            set
            {
                Param.SetParam("UseSalePrice", (value == true ? 1 : 0).ToString());
            }
        }

        /// <summary>
        /// Delegates to CMarketMgr in both directions, so the sale and market modules share one
        /// setting.
        /// </summary>
        public static bool UseSaleAgent
        {
            get
            {
                return CMarketMgr.UseSaleAgent;
            }
            set
            {
                CMarketMgr.UseSaleAgent = value;
            }
        }
        /// <summary>
        /// Read-only pass-through to CMarketMgr; it cannot be changed from here.
        /// </summary>
        public static bool SaleAgentUseUser
        {
            get
            {
                return CMarketMgr.SaleAgentUseUser;
            }
        }

        /// <summary>
        /// Read and written through CMarketMgr, like UseSaleAgent.
        /// </summary>
        public static bool SaleAgentRequired
        {
            get
            {
                return CMarketMgr.SaleAgentRequired;
            }
            set
            {
                CMarketMgr.SaleAgentRequired = value;
            }
        }

        public static bool SaleDocDefaultTax
        {
            get
            {
                int param = Param.GetIntParam("SaleDocDefaultTax", true);
                return param > 0;
            }
            set
            {
                Param.SetParam("SaleDocDefaultTax", (value == true ? 1 : 0).ToString());
            }
        }

        public static bool IgnoreCopyAddressToSaleDocDelivery
        {
            get
            {
                int param = Param.GetIntParam("IgnoreCopyAddressToSaleDocDelivery", true);
                return param > 0;
            }
            set
            {
                Param.SetParam("IgnoreCopyAddressToSaleDocDelivery", (value == true ? 1 : 0).ToString());
            }
        }

        /// <summary>
        /// Read-only; any value above zero turns it on.
        /// </summary>
        public static bool ForceSaleDocDate
        {
            get
            {
                int param = Param.GetIntParam("ForceSaleDocDate", true);
                return param > 0;
            }
        }


        /// <summary>
        /// Returned and stored as a raw integer, with no range check in either direction.
        /// </summary>
        public static int DayFromCreateInvoice
        {
            get
            {
                return Param.GetIntParam("DayFromCreateInvoice", true);
            }
            set
            {
                Param.SetParam("DayFromCreateInvoice", value.ToString());
            }
        }

        public static int DayFromLastPaidonInvoice
        {
            get
            {
                return Param.GetIntParam("DayFromLastPaidonInvoice", true);
            }
            set
            {
                Param.SetParam("DayFromLastPaidonInvoice", value.ToString());
            }
        }

        /// <summary>
        /// Stored as 1 or 0. Any stored value above zero reads back as true.
        /// </summary>
        public static bool IsRemained
        {
            get
            {
                return Param.GetIntParam("IsRemained", true) > 0;
            }
            set
            {
                Param.SetParam("IsRemained", (value == true ? 1 : 0).ToString());
            }

        }

        public static bool IsNotificationTodayOrder
        {
            get
            {
                return Param.GetIntParam("IsNotificationTodayOrder", true) > 0;
            }
            set
            {
                Param.SetParam("IsNotificationTodayOrder", (value == true ? 1 : 0).ToString());
            }

        }


        #endregion


        #region Methods

        /// <summary>
        /// Checks run in the order shown and use IsAssignableFrom, so a subclass gets the title of
        /// the first base type that matches. A null or unrelated type returns null.
        /// </summary>
        public static string GetSaleDocTitle(Type type)
        {
            if (typeof(CProforma).IsAssignableFrom(type))
                return ProformaTitle;

            if (typeof(CSaleOrder).IsAssignableFrom(type))
                return SaleOrderTitle;


            if (typeof(CDeliverySheet).IsAssignableFrom(type))
                return DeliverySheetTitle;

            if (typeof(CInvoice).IsAssignableFrom(type))
                return InvoiceTitle;

            if (typeof(CRejectInvoice).IsAssignableFrom(type))
                return RejectInvoiceTitle;

            return null;
        }

        /// <summary>
        /// When no factory has been registered, it is fetched through reflection from the
        /// Solvorio.SaleWin assembly on every call, because the result is not stored. Any failure
        /// in loading or lookup is swallowed, and the field's value (null) is returned.
        /// </summary>
        public static object SaleDocViewFactory
        {
            get
            {
                try
                {
                    if (saleDocViewFactory == null)
                        return Assembly.Load("Solvorio.SaleWin").GetType("Solvorio.SaleWin.CSaleWinMgr").GetProperty("SaleDocViewFactory").GetValue(null, null);
                }

                catch
                {

                }
                return saleDocViewFactory;
            }
        }

        /// <summary>
        /// A registered object takes priority, so the reflection lookup above is no longer used.
        /// </summary>
        public static void RegisterSaleDocViewFactory(object fac)
        {
            saleDocViewFactory = fac;
        }


        /// <summary>
        /// Runs in one of three modes. xIsSummeryInv compares BOM usage with issued output
        /// inventory. Report or component mode lists BOM components per sale good.
        /// Export-for-sale-goods mode lists the sold goods themselves. Condition arguments are
        /// format templates whose {0} is replaced with a column path.
        /// </summary>
        public IList<UsedBomItem> GetUsedBomItem
                (string xFromDate, string xToDate, Type xSaleDocType, string xGoodBOMDetailCnd, string xGoodBOMCnd, string xPlaceCnd,
                    bool xIsExportForSaleGoods,
                    bool xIsRpt = false,
                    string xFromDocNo = "", string xToDocNo = "",
                    bool xIsDetail = false, bool xIsSummeryInv = false, string xAgentCnd = "", string xCustomerCnd = "")
        {
            string cnd = "";
            string cndSaleDoc = "";
            string cndSummeryInv = "";
            string cndInv = "";

            IList<UsedBomItem> res = new List<UsedBomItem>();

            // The BOM condition targets the sold good (i.Good.ID) when exporting sale goods, and
            // the BOM's parent good (b.Good.ID) otherwise.
            if (!CalrenorOther.Empty(xGoodBOMCnd))
                cndSaleDoc = Condition.Merge(cndSaleDoc, string.Format(xGoodBOMCnd, xIsExportForSaleGoods ? "i.Good.ID" : " b.Good.ID"));

            // The component condition applies only when components are wanted, because it filters
            // on b.DetailGood.ID.
            if (!CalrenorOther.Empty(xGoodBOMDetailCnd) && !xIsExportForSaleGoods)
                cndSaleDoc = Condition.Merge(cndSaleDoc, string.Format(xGoodBOMDetailCnd, "b.DetailGood.ID"));

            // In summary mode the component filter is also kept separately, aimed at i.Good.ID,
            // for the inventory query below, where the components appear as inventory goods.
            if (!CalrenorOther.Empty(xGoodBOMDetailCnd) && xIsSummeryInv)
                cndSummeryInv = Condition.Merge(cndSummeryInv, string.Format(xGoodBOMDetailCnd, "i.Good.ID"));

            // The date range on the sale document is merged after the BOM filters. The combined
            // cnd is shared by every query in the sale-document branches.
            cnd = Condition.Merge(cndSaleDoc, Condition.Make(" gd.DocDate", xFromDate, xToDate));

            // The place filter applies only when the kernel uses places and a place template was
            // given.
            if (CKernelMgr.Instance().UsePlace && !CalrenorOther.Empty(xPlaceCnd))
                cnd = Condition.Merge(cnd, string.Format(xPlaceCnd, "sd.Place.ID "));

            if (xIsSummeryInv)
            {
                QueryParam q = new QueryParam();
                q.Select = @"b.DetailGood.ID As GoodID,b.DetailGood.Code As GoodCode,b.DetailGood.Name As GoodName,
                               b.DetailGood.Unit.Name As UnitName, b.Qty As DetailItemQty,
                               sum(i.Qty) As Qty,b.DetailBatch.ID as BatchID";
                q.From = @"CSaleDocItem i left join i.SaleDoc sd left join sd.GenericDoc gd,
                             CBOM b ";
                q.Condition = @"sd.class= " + xSaleDocType.ToString() + @" 
                       And b.Good.ID=i.Good.ID " + ((CalrenorOther.Empty(cnd)) ? "" : " And " + cnd) + @"group by b.DetailGood.ID,b.DetailGood.Code,b.DetailGood.Name, b.DetailGood.Unit.Name,b.Qty,b.DetailBatch.ID  order by b.DetailGood.Name,b.DetailGood.Code";


                // Each row's Qty is the BOM per-unit quantity multiplied by the summed sale
                // quantity. For example, b.Qty 2 and sum 5 give 10. The SQL groups by b.Qty, so
                // one component used at different BOM quantities comes back as several rows; the
                // in-memory GroupBy adds them into one total per good and batch.
                var invoiceItemsDetailGoods = CPersistable.GetList<object[]>(q)
                    .Select(a => new
                    {
                        GoodID = Convert.ToInt32(a[0]),
                        GoodCode = Convert.ToInt32(a[1]),
                        GoodName = Convert.ToString(a[2]),
                        UnitName = Convert.ToString(a[3]),
                        Qty = Convert.ToDouble(a[4]) * Convert.ToDouble((a[5])),
                        BatchID = Convert.ToInt32(a[6])
                    })
                    .GroupBy(a => new { a.GoodID, a.GoodName, a.GoodCode, a.UnitName, a.BatchID })
                    .Select(group => new
                    {
                        GoodID = group.Key.GoodID,
                        GoodName = group.Key.GoodName,
                        UnitName = group.Key.UnitName,
                        GoodCode = group.Key.GoodCode,
                        BatchID = group.Key.BatchID,
                        Qty = group.Sum(item => item.Qty)
                    }).ToList();


                // The inventory condition uses the inventory document's own date and place paths,
                // starting from the component filter.
                cndInv = Condition.Merge(cndSummeryInv, Condition.Make("invDoc.GenericDoc.DocDate", xFromDate, xToDate), true);
                if (CKernelMgr.Instance().UsePlace && !CalrenorOther.Empty(xPlaceCnd))
                    cndInv = Condition.Merge(cndInv, string.Format(xPlaceCnd, "invDoc.Place.ID "), true);

                // The output inventory query is limited to the components found above. Batch IDs
                // are added only when barcodes are in use; otherwise no batch filter is applied.
                string goodIds = string.Join(",", invoiceItemsDetailGoods.Select(a => a.GoodID));
                string batchIds = CGoodMgr.Instance().UseBarcode ?
                    string.Join(",", invoiceItemsDetailGoods.Select(a => a.BatchID)) : "";
                // With no component rows, the inventory query is skipped and res stays an empty
                // list.
                if (invoiceItemsDetailGoods.Count() > 0)
                {
                    q = new QueryParam();
                    q.Select = @"i.Good.ID As GoodID,i.Good.Code As GoodCode,i.Good.Name As GoodName,i.Good.Unit.Name As UnitName, sum(i.Qty) As Qty,i.Batch.ID as BatchID";
                    q.From = @"CInvDocItem i left join i.InvDoc invDoc left join invDoc.GenericDoc gd ";
                    q.Condition = @"invDoc.InvDocType = " + ((int)EInvDocType.OUTPUT).ToString() + (CalrenorOther.Empty(goodIds) ? "" : " And i.Good.ID IN(" + goodIds + ") ") + (CalrenorOther.Empty(batchIds) ? "" : "And i.Batch.ID IN(" + batchIds + ") ") + (CalrenorOther.Empty(cndInv) ? "" : " And " + cndInv) + @"group by i.Good.ID,i.Good.Code,i.Good.Name,i.Good.Unit.Name,i.Batch.ID  order by i.Good.ID";


                    var invoiceItemsDetailGoodsInv = CPersistable.GetList<object[]>(q)
                            .Select(a => new
                            {
                                GoodID = Convert.ToInt32(a[0]),
                                GoodCode = Convert.ToInt32(a[1]),
                                GoodName = Convert.ToString(a[2]),
                                UnitName = Convert.ToString(a[3]),
                                InvQty = Convert.ToDouble(a[4]),
                                BatchID = Convert.ToInt32(a[5])
                            }).ToList();

                    // Keyed on good and batch, so a component that appears on only one side still
                    // gets a row, with 0 for the missing quantity. UnusedQty is usage minus
                    // issued. For example, 10 used and 4 issued give 6; 0 used and 3 issued give
                    // -3.
                    res = invoiceItemsDetailGoods.FullOuterJoin(
                        invoiceItemsDetailGoodsInv,
                        b => new { b.GoodID, b.BatchID },
                        i => new { i.GoodID, i.BatchID },
                        (itemDetail, invItemDetail, key) => new UsedBomItem
                        {
                            GoodID = key.GoodID,
                            BatchID = key.BatchID,
                            GoodName = itemDetail != null ? itemDetail.GoodName : invItemDetail.GoodName,
                            UnitName = itemDetail != null ? itemDetail.UnitName : invItemDetail.UnitName,
                            GoodCode = itemDetail != null ? itemDetail.GoodCode : invItemDetail.GoodCode,
                            Qty = itemDetail != null ? itemDetail.Qty : 0, //مقدار مصرف
                            InvQty = invItemDetail != null ? invItemDetail.InvQty : 0,
                            UnusedQty = (itemDetail != null ? itemDetail.Qty : 0) - (invItemDetail != null ? invItemDetail.InvQty : 0)
                        }).ToList();
                }
            }
            else
            {
                // Customer and agent filters exist only in the non-summary branch. The agent
                // filter also needs UseSaleAgent to be on.
                if (!CalrenorOther.Empty(xCustomerCnd))
                    cnd = Condition.Merge(cnd, string.Format(xCustomerCnd, "sd.Customer.ID "), true);

                if (UseSaleAgent && !CalrenorOther.Empty(xAgentCnd))
                    cnd = Condition.Merge(cnd, string.Format(xAgentCnd, "sd.Agent.ID "), true);

                // Document numbers are compared as a numeric range, from xFromDocNo to xToDocNo.
                cnd = Condition.Merge(cnd, Condition.MakeNumeric("gd.DocNo", xFromDocNo, xToDocNo));

                // The BOM join query runs for reports, and for any call that wants components. A
                // non-report call that exports sale goods skips it, and the query below replaces
                // it.
                if (xIsRpt || !xIsExportForSaleGoods)
                {
                    QueryParam q = new QueryParam();
                    // With xIsDetail, each sale item is returned ungrouped, with its document date
                    // and number added at indexes 12 and 13. Otherwise quantities are summed per
                    // good, component, BOM quantity and batch.
                    q.Select = @"i.Good.Name As GoodName, i.Good.Unit.Name As UnitName, " + (xIsDetail ? "i.Qty As Qty, " : "sum(i.Qty) As Qty,") + @"b.DetailGood.Name As DetailGoodName, b.DetailGood.Unit.Name As DetailUnitName, b.Qty As DetailQty,i.Good.ID As GoodID,b.DetailGood.ID As DetailGoodID,i.Good.Unit.ID As UnitID,b.DetailGood.Unit.ID As DetailUnitID,i.Batch.ID as BatchID,b.DetailBatch.ID as DetailBatchID" + (xIsDetail ? ",gd.DocDate As DocDate, gd.DocNo As DocNo" : "");
                    q.From = @"CSaleDocItem i left join i.SaleDoc sd left join sd.GenericDoc gd, CBOM b";
                    q.Condition = "sd.class= " + xSaleDocType.ToString() + @"  And b.Good.ID=i.Good.ID " + ((CalrenorOther.Empty(cnd)) ? "" : " And " + cnd) + (xIsDetail ? " order by DocDate desc,DocNo desc, i.Good.Name,i.Good.Code" : "group by i.Good.ID,b.DetailGood.ID,i.Good.Code,i.Good.Name,i.Good.Unit.Name,i.Good.Unit.ID,b.DetailGood.Code,b.DetailGood.Name,b.DetailGood.Unit.ID, b.DetailGood.Unit.Name,b.Qty,i.Batch.ID,b.DetailBatch.ID  order by i.Good.Name,i.Good.Code"); ;

                    // DetailQty multiplies the BOM per-unit quantity by the sale quantity. For
                    // example, 3 sold at 0.5 per unit gives 1.5. The DocDate and DocNo fields are
                    // read only in detail mode, because only then does the select include them.
                    res = CPersistable.GetList<object[]>(q)
                        .Select(a => new UsedBomItem
                        {
                            DocDate = xIsDetail ? Convert.ToString(a[12]) : "",
                            DocNo = xIsDetail ? Convert.ToInt32(a[13]) : 0,
                            GoodName = Convert.ToString(a[0]),
                            UnitName = Convert.ToString(a[1]),
                            Qty = Convert.ToDouble(a[2]), //جمع مقدار کالاهای فروش
                            DetailGoodName = Convert.ToString(a[3]),
                            DetailUnitName = Convert.ToString(a[4]), //لیست واحدهای مواد اولیه
                            DetailQty = Convert.ToDouble(a[5]) * Convert.ToDouble(a[2]), //جمع مقدار مواد اولیه
                            GoodID = Convert.ToInt32(a[6]),
                            DetailGoodID = Convert.ToInt32(a[7]),
                            UnitID = Convert.ToInt32(a[8]),
                            DetailUnitID = Convert.ToInt32(a[9]),
                            BatchID = Convert.ToInt32(a[10]),
                            DetailBatchID = Convert.ToInt32(a[11])
                        }).ToList();
                }

                // Report calls return the rows above unchanged. Only export calls are reshaped
                // into the goods-to-issue form below.
                if (!xIsRpt)
                {
                    // Lists the sold goods themselves with summed quantities and no BOM join. This
                    // form feeds ExportSaleDocGoodOut directly.
                    if (xIsExportForSaleGoods)
                    {
                        QueryParam q2 = new QueryParam();
                        q2.Select = "i.Good.ID As GoodID,i.Good.Name As GoodName, i.Good.Unit.Name As UnitName, sum(i.Qty) As Qty,i.Good.Unit.ID As UnitID,i.Batch.ID as BatchID";
                        q2.From = "CSaleDocItem i left join i.SaleDoc sd left join sd.GenericDoc gd";
                        q2.Condition = "sd.class= " + xSaleDocType.ToString() + @" " + ((CalrenorOther.Empty(cnd)) ? "" : " And " + cnd) + @"group by i.Good.ID,i.Good.Code,i.Good.Name,i.Good.Unit.Name,i.Good.Unit.ID,i.Batch.ID  order by i.Good.Name,i.Good.Code";

                        res = CPersistable.GetList<object[]>(q2)
                        .Select(a => new UsedBomItem
                        {
                            GoodID = Convert.ToInt32(a[0]),
                            GoodName = Convert.ToString(a[1]),
                            UnitName = Convert.ToString(a[2]),
                            Qty = Convert.ToDouble(a[3]),
                            UnitID = Convert.ToInt32(a[4]),
                            BatchID = Convert.ToInt32(a[5])
                        }).ToList();
                    }
                    else
                    {
                        // Collapses the component rows into one row per component and batch. The
                        // component's ID, name and unit go into the main fields, and the DetailQty
                        // values are summed into Qty, so the list has the same shape as the
                        // sale-goods form.
                        res =
                            res.GroupBy(a => new { a.DetailGoodID, a.DetailGoodName, a.DetailUnitName, a.DetailUnitID, a.DetailBatchID })
                            .Select(group => new UsedBomItem
                            {
                                GoodID = group.Key.DetailGoodID,
                                GoodName = group.Key.DetailGoodName,
                                UnitName = group.Key.DetailUnitName,
                                UnitID = group.Key.DetailUnitID,
                                Qty = group.Sum(item => item.DetailQty),
                                BatchID = group.Key.DetailBatchID
                            }
                        ).ToList();
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Builds one output inventory document for the given stock. Its comments text is built
        /// from the date range, and its date is the latest matching invoice date. One item is added
        /// per list entry whose good appears in stockGoods. The document is saved before it is
        /// returned.
        /// </summary>
        public CInvDoc ExportSaleDocGoodOut(string xFromDate, string xToDate, CInvDocKind xInvDocKind, IList<UsedBomItem> xListSaleDocGoods, CStock xStock,
                                            bool xIsExportForSaleGoods, IList<IGood> stockGoods, string xPlaceCnd, CPlace xPlace)
        {
            string cnd = "";
            // Only the date bounds that were supplied appear in the text. With neither bound, the
            // text is empty.
            string filterText = (!CalrenorOther.Empty(xFromDate) ? CalrenorExtensionMethods.Translate("از تاريخ ") + xFromDate : "") + (!CalrenorOther.Empty(xToDate) ? CalrenorExtensionMethods.Translate(" تا  ") + xToDate : "");
            // This session is used only for the latest-date query and is closed right after it.
            DBSession dbs = new DBSession(false, true);
            cnd = Condition.Merge(cnd, Condition.Make(" gd.DocDate", xFromDate, xToDate));
            if (CKernelMgr.Instance().UsePlace && !CalrenorOther.Empty(xPlaceCnd))
                cnd = Condition.Merge(cnd, string.Format(xPlaceCnd, "sd.Place.ID "));

            if (!xIsExportForSaleGoods)
            {
                // In component mode, the BOM used is the one with the latest effective date on or
                // before each document date. The join conditions link BOM items and details to the
                // sold good.
                cnd = Condition.Merge(cnd, "b.EffectiveDate=(Select Max(bom.EffectiveDate) From CBOM bom Where bom.Good.ID=b.Good.ID And bom.EffectiveDate<=gd.DocDate) And bi.Good.ID=i.Good.ID And bid.BOMItem.ID=bi.ID ");
            }

            // The prefix is added only when there is a condition, so the query never ends with a
            // bare And.
            if (!CalrenorOther.Empty(cnd))
                cnd = " And " + cnd;

            // Only invoice-class sale documents are considered. The latest date is taken from
            // those filters alone, not from the passed list.
            object maxDocDate =
                dbs.GetFirstResult(@"select max(gd.DocDate) from CSaleDocItem i left join i.SaleDoc sd left join sd.GenericDoc gd " + (xIsExportForSaleGoods ? "" : ",CBOMItem bi left join bi.BOM b, CBOMItemDetail bid ") + @" where sd.class= " + SaleDocTypeFactory.InvoiceType + " " + cnd);

            dbs.Close();

            CInvDoc inv = CInvDoc.New(EInvDocType.OUTPUT, xStock);
            // When no invoice matches, the result is null and the document date is left null.
            inv.DocDate = maxDocDate?.ToString();
            inv.InvDocKind = xInvDocKind;
            inv.QtyComments = CalrenorExtensionMethods.Translate("حواله بابت فاكتورهاي ") + filterText;

            // Without place support, the document gets no place even if one was passed in.
            xPlace = CKernelMgr.Instance().UsePlace ? xPlace : null;

            // For each list entry, stockGoods is searched for a good with the same ID, and the
            // break stops at the first match. An entry with no match in stockGoods is not added to
            // the document.
            foreach (UsedBomItem item in xListSaleDocGoods)
            {
                foreach (IGood good in stockGoods)
                {
                    CInvDocItem invDocItem = inv.NewItem();
                    if (item.GoodID == good.ID)
                    {
                        invDocItem.GoodID = item.GoodID;
                        // A batch is attached only when barcodes are in use and the entry carries
                        // a nonzero batch ID.
                        if (CGoodMgr.Instance().UseBarcode && item.BatchID != 0)
                            invDocItem.Batch = CPersistable.Get<CBatch>(item.BatchID);
                        invDocItem.UnitID = item.UnitID;
                        invDocItem.Packing = null;
                        // Packing is cleared and PackCount and InputQty both take the list
                        // quantity, so calcQty derives the item quantity without a packing factor.
                        invDocItem.PackCount = invDocItem.InputQty = item.Qty;
                        invDocItem.calcQty();
                        inv.Place = xPlace;
                        inv.Items.Add(invDocItem);
                        break;
                    }
                }
            }

            // The document is persisted before it is returned, so the caller receives a saved
            // document.
            inv.Save();
            return inv;
        }




        #endregion

    }



}
