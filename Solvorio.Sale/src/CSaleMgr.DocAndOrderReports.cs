/*
 * Builds the sale-document, order-status, order-versus-invoice and invoice-receipt reports for the
 * sales manager. Each method follows the same path: it merges filter fragments with
 * Condition.Merge into an HQL where clause, runs the query on a fresh DBSession, closes the
 * session, then lays out a CReport2 with header text lines, optional groups and columns whose
 * field names must match the properties of the row objects put in DataSource. When no rows are
 * found, most methods show an alert through CMessengerMgr and return null, so callers must check
 * for null before showing the report. RptCtrlOrderInvoice takes its rows from
 * GetCRptCtrlOrderInvoiceData, the only method here that feeds another.
 */
namespace Solvorio.Sale {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using Solvorio.Common;
    using Solvorio.AccessControl;
    using Solvorio.Tree;
    using Solvorio.Resource;
    using Solvorio.Messenger;
    using Solvorio.Kernel;
    using Stimulsoft.Report.Components;

    public partial class CSaleMgr {

        /// <summary>
        /// Lists sale documents of the given type (proforma, sale order or delivery sheet),
        /// filtered by document date, a second type-specific date, customer and status, sorted by
        /// date and then number. Returns null after an alert when nothing matches.
        /// </summary>
        public CReport2 RptSaleDocs(Type xSaleDocType, string xFromDocDate, string xToDocDate, string xFromExtDate, string xToExtDate, string xCustomerCnd, string xCustomerCndTitle, int xDocStatusValue, string xDocStatusConditionText) {
            CReport2 lRpt = new CReport2();

            // The type checks run from the most specific title down: a proforma type gets
            // ProformaTitle, a sale order type gets SaleOrderTitle, and any other type falls
            // through to DeliverySheetTitle.
            string lReportTitle = "گزارش ".Translate() + (typeof(CProforma).IsAssignableFrom(xSaleDocType) ? ProformaTitle : typeof(CSaleOrder).IsAssignableFrom(xSaleDocType) ? SaleOrderTitle : DeliverySheetTitle);
            // The second date filter and column read the ReleaseDate property by default;
            // proformas switch both the property and its caption to ExpirationDate.
            string lExDocDateTitle = "ReleaseDate";
            string lExpiredDocDate = "تاريخ تحويل".Translate();
            if (typeof(CProforma).IsAssignableFrom(xSaleDocType)) {
                lExDocDateTitle = "ExpirationDate";
                lExpiredDocDate = "تاريخ اعتبار".Translate();
            }

            // Each FromToStr result becomes one header line, and the null checks below skip any
            // header line that comes back null.
            string lFromDocDateTitle = CalrenorString.FromToStr("تاريخ ".Translate(), xFromDocDate, xToDocDate);
            string lExpDateTitle = CalrenorString.FromToStr(lExpiredDocDate, xFromExtDate, xToExtDate);

            // The customer condition is merged verbatim, so it must already refer to the query
            // alias d; the status bitmask is applied to d.GenericDoc.DocStatus.
            string lCondition = Condition.Merge(
                Condition.GetActiveCondition("d"),
                CAbstractSaleDoc.UserCondition("d"),
                AccessMgr.Instance().GetDocKindCondition("d.GenericDoc.DocKind"),
                Condition.MakeBitMask<EDocStatus>("d.GenericDoc.DocStatus", xDocStatusValue, true),
                Condition.Make("d.GenericDoc.DocDate", xFromDocDate, xToDocDate),
                Condition.Make($"d.{lExDocDateTitle}", xFromExtDate, xToExtDate),
                xCustomerCnd
                );

            DBSession lSess = new DBSession(true, true);
            // The document type is put into the HQL by its ToString, so the runtime type name must
            // be a mapped entity name.
            string lQuery = "Select d From " + xSaleDocType + " d Where "
                + lCondition + " order by d.GenericDoc.DocDate, d.GenericDoc.DocNo";
            IList lSaleDocs = lSess.GetList(lQuery);
            // The session is closed as soon as the list is read; the report columns, such as
            // Customer.Name, are read from these loaded objects afterwards.
            lSess.Close();

            // A null or empty list both count as no result: the user gets an alert and the caller
            // gets null instead of an empty report.
            if (lSaleDocs == null || lSaleDocs.Count == 0) {
                CMessengerMgr.Instance().ShowAlert(" موردي يافت نشد ".Translate(), AlertCloseOptions.None);

                return null;
            }
            lRpt.Orientation = StiPageOrientation.Portrait;
            lRpt.Alignment = EAlignment.Center;
            lRpt.ReportTitle = lReportTitle;
            lRpt.SetHeaderFont(FontSize.Default);
            lRpt.SetBodyFont(FontSize.Default);
            // Every header line takes the next row, because lLineCount is pre-incremented; the
            // first line present goes to row 1 and the rest follow without gaps.
            int lLineCount = 0;

            if (lFromDocDateTitle != null) {
                lRpt.AddText("columnHeader", EReportCellType.TextBox, lFromDocDateTitle, 0,
                                        ++lLineCount, lRpt.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter,
                                        false);
            }
            if (lExpDateTitle != null) {
                lRpt.AddText("columnHeader", EReportCellType.TextBox, lExpDateTitle, 0,
                                        ++lLineCount, lRpt.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter,
                                        false);
            }

            if (!CalrenorOther.Empty(xDocStatusConditionText)) {
                lRpt.AddText("columnHeader", EReportCellType.TextBox, "وضعيت: ".Translate() + xDocStatusConditionText, 0, ++lLineCount,
                lRpt.PageWidth, ETextAnchor.Left, System.Drawing.ContentAlignment.MiddleCenter, false);
            }
            var lCustomerName = xCustomerCndTitle;
            if(!CalrenorOther.Empty(lCustomerName)){

                lRpt.AddText("columnHeader", EReportCellType.TextBox, lCustomerName, 0,
                                        ++lLineCount, lRpt.PageWidth, ETextAnchor.Right, ContentAlignment.MiddleCenter,
                                        false);

            }

            // The field names given to AddColumn (DocNo, DocDate, Customer.Name, Comments) are
            // resolved against the sale document objects in DataSource.
            lRpt.AddColumn(EReportCellType.Data, "", "رديف".Translate(), 12, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.Data, "", "شماره".Translate(), 15, false, "DocNo", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.TextBox, "", "تاريخ ثبت".Translate(), 20, false, "DocDate", ContentAlignment.TopRight, false, false, EAggType.Avg);
            // Delivery sheets get no second-date column, yet the ReleaseDate range above still
            // filters them when from or to values are given.
            if (!typeof(CDeliverySheet).IsAssignableFrom(xSaleDocType))
                lRpt.AddColumn(EReportCellType.TextBox, "", lExpiredDocDate, 20, false, lExDocDateTitle, ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.TextBox, "", "مشتري".Translate(), 40, false, "Customer.Name", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.TextBox, "", "توضيحات".Translate(), 50, true, "Comments", ContentAlignment.TopRight, false, false, EAggType.Avg);


            lRpt.DataSource = lSaleDocs;
            return lRpt;
        }

        /// <summary>
        /// Lists, per good, the total quantity ordered on sale orders and the total quantity found
        /// on delivery documents, optionally keeping only goods with a remainder or only fully
        /// delivered goods.
        /// </summary>
        public CReport2 RptGoodOrderStatus(string xFromDocDate, string xToDocDate, bool xDelivered, bool xHasRemain) {
            string lFromDocDateTitle = CalrenorString.FromToStr("تاريخ".Translate(), xFromDocDate, xToDocDate);

            // The condition is built once with a {0} placeholder for the alias, so the same
            // active, user, doc-kind and date filters can be applied to both the order query and
            // the delivery subquery.
            string lCondition = Condition.Merge(
                                                Condition.GetActiveCondition("{0}"),
                                                CAbstractSaleDoc.UserCondition("{0}"),
                                                AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind"),
                                                Condition.Make("{0}.GenericDoc.DocDate", xFromDocDate, xToDocDate)
                                                );
            // Orders are reached through their items (oi.SaleDoc) and deliveries through d, so the
            // placeholder is filled once per alias.
            string lCondition2 = CalrenorOther.Format(lCondition, "oi.SaleDoc");
            string lCondition3 = CalrenorOther.Format(lCondition, "d");

            DBSession lSess = new DBSession(true, true);
            IList lGoods = new ArrayList();
            // Delivered quantities are read from delivery sheets when UseSaleDeliverySheet is set,
            // otherwise from invoices.
            string saleDocType = UseSaleDeliverySheet ? SaleDocTypeFactory.DeliverySheetType.ToString() : SaleDocTypeFactory.InvoiceType.ToString();
            IList lReturn = new ArrayList();
            CReport2 lRpt;
            try {
                // Groups order items by good and sums their quantities. For each good, the
                // correlated subquery sums the quantities of that good on all delivery documents
                // that pass the same filters; it matches on the good only, not on a specific
                // order.
                lGoods = lSess.GetList(
                      @"Select
                oi.Good.ID,
                oi.Good.Code,
                oi.Good.Name,
                oi.Good.Unit.Name,
                sum(oi.Qty),
                ( 
                    select
                    sum(di.Qty)
                    from " + saleDocType + @" d inner join d.Items di
                    Where di.Good.ID=oi.Good.ID and " + lCondition3 + @" 
                )
                from " + SaleDocTypeFactory.SaleOrderType.ToString() + @" o left join o.Items oi
                Where " + lCondition2 + @"
                group by oi.Good.Code, oi.Good.ID, oi.Good.Name, oi.Good.Unit.Name
                order by oi.Good.Code
                ");

                // Unlike the other reports here, an empty result returns null without an alert.
                if (lGoods.Count == 0) {
                    lSess.Close();
                    return null;

                }

                // Row layout follows the select list: 0 good ID, 1 code, 2 name, 3 unit name, 4
                // ordered quantity, 5 delivered quantity. The code at index 1 must convert to
                // Int64.
                foreach (Array lValues in lGoods) {
                    CRptOrderStatus lOrderStatus = new CRptOrderStatus();

                    lOrderStatus.GoodCode = Convert.ToInt64(lValues.GetValue(1));
                    lOrderStatus.GoodName = Convert.ToString(lValues.GetValue(2));
                    lOrderStatus.UnitName = Convert.ToString(lValues.GetValue(3));
                    lOrderStatus.Qty = Convert.ToDouble(lValues.GetValue(4));
                    lOrderStatus.DeliveriedQty = Convert.ToDouble(lValues.GetValue(5));
                    // With xHasRemain, a good ordered 10 and delivered 4 is kept; with xDelivered,
                    // a good ordered 10 and delivered 10 or more is kept. With both flags false
                    // every row is kept, and with both true every row also passes, since each row
                    // meets one test or the other.
                    if ((xHasRemain && (lOrderStatus.Qty > lOrderStatus.DeliveriedQty))
                        || ((xDelivered && (lOrderStatus.Qty <= lOrderStatus.DeliveriedQty))
                        || (!xHasRemain && !xDelivered))) {
                        lReturn.Add(lOrderStatus);

                    }

                }

                lSess.Close();

            } catch (Exception lExcep) {

                // Any failure is rethrown as a plain Exception that carries only the original
                // message.
                throw new Exception(lExcep.Message);

            }
            lRpt = new CReport2();

            lRpt.Orientation = StiPageOrientation.Portrait;
            lRpt.Alignment = EAlignment.Center;
            lRpt.ReportTitle = "گزارش وضعيت سفارش كالا ".Translate();
            lRpt.SetHeaderFont(FontSize.Default);
            lRpt.SetBodyFont(FontSize.Default);
            int lLineCount = 0;

            if (lFromDocDateTitle != null) {
                lRpt.AddText("columnHeader", EReportCellType.TextBox, lFromDocDateTitle, 0,
                                        ++lLineCount, lRpt.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter,
                                        false);
            }

            lRpt.PagingGroupIndex = -1;

            lRpt.AddColumn(EReportCellType.Data, "", "رديف".Translate(), 12, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Avg);
            // The good-code column width scales with GoodFactory.CodeMaxLen at 2.5 units per
            // character.
            lRpt.AddColumn(EReportCellType.Data, "", "كد كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "GoodCode", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.TextBox, "", "نام كالا".Translate(), 35, true, "GoodName", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.TextBox, "", "واحد".Translate(), 13, false, "UnitName", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.Data, "", "مقدار سفارش".Translate(), 18, false, "Qty", ContentAlignment.TopRight, false, true, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.Data, "", "مقدار تحويلي".Translate(), 18, false, "DeliveriedQty", ContentAlignment.TopRight, false, true, EAggType.Avg);

            lRpt.DataSource = lReturn;
            return lRpt;
        }

        /// <summary>
        /// Compares each sale order's quantities per good with the quantities on invoices that
        /// reference that order, grouped and paged by customer. Returns null after an alert when no
        /// order matches.
        /// </summary>
        public CReport2 RptCtrlOrderInvoice(string xFromDocDate, string xToDocDate, string xCustomerCnd,
            string xCustomerCndTitle,
            int xDocStatusValue, string xDocStatusConditionText) {
            // GetCRptCtrlOrderInvoiceData takes the customer condition first and then the dates,
            // an order that differs from this method's parameters.
            List<CRptCtrlOrderInvoiceItem> lItems = Instance().GetCRptCtrlOrderInvoiceData(xCustomerCnd, xFromDocDate, xToDocDate, xDocStatusValue);

            if (lItems.Count == 0) {
                CMessengerMgr.Instance().ShowAlert(" موردي يافت نشد ".Translate(), AlertCloseOptions.None);
                return null;
            }

            // This title and the column captions below are set as given, without Translate.
            CReport2 lRpt = new CReport2() {
                ReportTitle = "گزارش کنترل سفارش و فاکتور"
            };

            int lLineCount = 0;

            string lRptDataDesc = CalrenorString.FromToStr("تاريخ".Translate(), xFromDocDate, xToDocDate);
            // The date range and the customer title are joined by a space into a single header
            // line, and that line is added only when the result is not empty.
            lRptDataDesc = CalrenorString.ConcatNonEmpty(" ", lRptDataDesc, xCustomerCndTitle);
            if (!CalrenorOther.Empty(lRptDataDesc)) {
                lRpt.AddText("columnHeader", EReportCellType.TextBox, lRptDataDesc, 0, ++lLineCount,
                    lRpt.PageWidth, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            }

            if (!CalrenorOther.Empty(xDocStatusConditionText)) {
                lRpt.AddText("columnHeader", EReportCellType.TextBox, "وضعيت : ".Translate() + xDocStatusConditionText, 0, ++lLineCount,
                    lRpt.PageWidth, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);
            }

            // Rows are grouped on CustomerID with CustomerName as the group caption. The group
            // only works because the data method sorts orders by customer first.
            lRpt.AddGroup("CustomerID", "CustomerName",
                        true, true);
            // Index 0 refers to the customer group added just above.
            lRpt.PagingGroupIndex = 0;

            lRpt.AddColumn(EReportCellType.Data, "", "رديف", 12, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.Data, "", "شماره", 15, false, "OrderNo", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.TextBox, "", "تاريخ", 20, false, "OrderDate", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.TextBox, "", "شماره کالا", 25, false, "GoodCode", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.TextBox, "", "نام کالا", 40, true, "GoodName", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.Data, "", "سفارش", 15, false, "OrderQty", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.Data, "", "فاکتور", 15, false, "InvoiceQty", ContentAlignment.TopRight, false, false, EAggType.Avg);
            lRpt.AddColumn(EReportCellType.Data, "", "مانده", 15, false, "RemainQty", ContentAlignment.TopRight, false, false, EAggType.Avg);

            lRpt.DataSource = lItems;

            return lRpt;
        }

        /// <summary>
        /// Builds one row per distinct good on each matching sale order, holding the ordered
        /// quantity and the quantity invoiced against that order.
        /// </summary>
        public List<CRptCtrlOrderInvoiceItem> GetCRptCtrlOrderInvoiceData(string xCustomerCnd, string xFromDate, string xToDate, int xDocStatus) {

            // Here the customer condition is formatted with the alias d, so it is expected to
            // carry a {0} placeholder, unlike in RptSaleDocs.
            string lCondition = Condition.Merge(
                Condition.GetActiveCondition("d"),
                CAbstractSaleDoc.UserCondition("d"),
                AccessMgr.Instance().GetDocKindCondition("d.GenericDoc.DocKind"),
                Condition.MakeBitMask<EDocStatus>("d.GenericDoc.DocStatus", xDocStatus, true),
                CalrenorOther.Format(xCustomerCnd, "d"),
                Condition.Make("d.GenericDoc.DocDate", xFromDate, xToDate)
            );

            // The where clause is added only when the merged condition is not empty, which keeps
            // the HQL valid when no filter applies.
            string lCondition1 = "from CSaleOrder d ";
            if (!CalrenorOther.Empty(lCondition)) {
                lCondition1 = lCondition1 + " where " + lCondition;
            }

            // Sorting by customer code and name before date keeps all of a customer's orders
            // together for the report's customer group.
            lCondition1 = lCondition1 + " order by d.Customer.Code, d.Customer.FName, d.Customer.LName, d.GenericDoc.DocDate";

            DBSession lSess = new DBSession(true, true);

            // The session stays open through the loop, because each order's Items collection and
            // the invoice queries are read while iterating.
            IList<CSaleOrder> lOrders = DBSession.GetList<CSaleOrder>(lSess.Session, lCondition1, false);

            List<CRptCtrlOrderInvoiceItem> lReturn = new List<CRptCtrlOrderInvoiceItem>();

            foreach (CSaleOrder lOrder in lOrders) {
                // Runs one query per order: invoices whose GenericDoc.RefDoc equals the order ID,
                // summed per good into rows of [good ID, quantity].
                IList<object[]> lInvoices = CPersistable.GetList<object[], CInvoice>(lSess, new QueryParam() {
                    Select = "i.Good.ID, sum(i.Qty)",
                    Join = "join {0}.Items i",
                    Condition = Condition.MakeNumeric("{0}.GenericDoc.RefDoc", lOrder.ID, true) + " group by i.Good.ID"
                }, false);

                foreach (IGrouping<int, CSaleDocItem> grp in lOrder.Items.GroupBy(x => x.GoodID)) {
                    CRptCtrlOrderInvoiceItem lCtrlOrdItm = new CRptCtrlOrderInvoiceItem() {
                        CustomerID = lOrder.CustomerID,
                        CustomerName = lOrder.CustomerName,
                        OrderNo = lOrder.DocNo,
                        OrderDate = lOrder.DocDate,
                        GoodCode = grp.FirstOrDefault()?.Good?.Code ?? 0,
                        GoodName = grp.FirstOrDefault()?.Good?.Name,
                        OrderQty = grp.Sum(x => x.Qty),
                        InvoiceQty = Convert.ToDouble(lInvoices.FirstOrDefault(x => (int)x[0] == grp.Key)?[1])
                    };
                    lReturn.Add(lCtrlOrdItm);
                }

            }

            // The session is closed only after every order has been processed.
            lSess.Close();
            return lReturn;

        }

        /// <summary>
        /// Reports invoices with their received amounts, either as one summary row per invoice or
        /// as one detail row per receipt item under invoice headers. Can optionally group by
        /// customer and keep only open or only settled invoices.
        /// </summary>
        public CReport2 RptInvoiceValue(string xFromDocDate, string xToDocDate, string xCustomerCnd, bool xIsSummary,
            bool xGroupByCustomer, bool xHasRemain, bool xIsClosed) {

            string lMainTitle = "";
            if (xIsSummary) {
                lMainTitle = "گزارش خلاصه رسيدهاي دريافت".Translate() + " " + InvoiceTitle;
            } else {
                lMainTitle = "گزارش تشريحي رسيدهاي دريافت".Translate() + " " + InvoiceTitle;
            }

            string lFromToDateTitle = "";
            // The date header holds only the parts that were given, for example just the from part
            // when only xFromDocDate is set; with no dates it stays empty.
            if (!CalrenorOther.Empty(xFromDocDate) || !CalrenorOther.Empty(xToDocDate))
                lFromToDateTitle = (!CalrenorOther.Empty(xFromDocDate) ? "از تاريخ ".Translate() + xFromDocDate : "")
                                    + (!CalrenorOther.Empty(xToDocDate) ? " تا تاريخ ".Translate() + xToDocDate : "");

            // Only one remain filter applies at a time: open invoices (DebitPayable minus Paid
            // above 0) when only xHasRemain is set, settled ones when only xIsClosed is set, and
            // none when both or neither are set. Idle invoices are always excluded, with a null
            // IsIdle counted as 0. The customer condition must already use the alias i.
            string lCondition = Condition.Merge(
                Condition.Make("i.GenericDoc.DocDate", xFromDocDate, xToDocDate),
                xCustomerCnd,
                AccessMgr.Instance().GetDocKindCondition("i.GenericDoc.DocKind"),
                (xHasRemain && !xIsClosed) ? " i.DebitPayable - i.Paid > 0 " : "",
                (!xHasRemain && xIsClosed) ? " i.DebitPayable - i.Paid <= 0 " : "",
                "isnull(i.IsIdle, 0) = 0"
                );

            DBSession lSess = new DBSession(false, true);
            IList lValues = null;
            IList lResult = new ArrayList();

            // The summary selects one row per invoice with its customer. When grouping by
            // customer, the sort starts with the customer ID so each customer's invoices are
            // contiguous.
            if (xIsSummary) {
                lValues = lSess.Session.CreateQuery(@"
                select i.ID,
                i.PersistPayableAmount,
                i.GenericDoc.DocNo,
                i.GenericDoc.DocDate,
                c.ID,
                c.Name,
                i.Paid
                from CInvoice i  
                left join i.Customer c " + (lCondition.Equals("") ? "" : " where " + lCondition) +
                   @"group by i.ID, i.PersistPayableAmount,
                i.GenericDoc.DocNo, i.GenericDoc.DocDate, c.ID, c.Name, i.Paid
                order by " + (xGroupByCustomer ? "c.ID, i.GenericDoc.DocNo, i.GenericDoc.DocDate " : "i.GenericDoc.DocNo, i.GenericDoc.DocDate, c.ID ")).List();

                lSess.Close();
                foreach (IList lValuesRow in lValues) {
                    // The amounts stay as strings for display. Remain is computed numerically: a
                    // payable of 1000 with 400 paid gives 600.
                    var lObj = new {
                        InvoiceNo = Convert.ToString(lValuesRow[2]),
                        PayableAmount = Convert.ToString(lValuesRow[1]),
                        Date = Convert.ToString(lValuesRow[3]),
                        CustomerID = Convert.ToString(lValuesRow[4]),
                        CustomerName = Convert.ToString(lValuesRow[5]),
                        RcvAmount = Convert.ToString(lValuesRow[6]),
                        Remain = Convert.ToDouble(lValuesRow[1]) - Convert.ToDouble(lValuesRow[6])
                    };
                    lResult.Add(lObj);
                }
            } else {
                // The detail query joins receipt items to invoices through SubjDocID, so invoices
                // without any receipt produce no rows. Receipts are sorted by number and date
                // within each invoice.
                lValues = lSess.Session.CreateQuery(@"
                select i.ID,
                i.PersistPayableAmount,
                i.GenericDoc.DocNo,
                i.GenericDoc.DocDate,
                rcv.ID,
                rcv.RcvPay.GenericDoc.DocDate,
                rcv.RcvPay.GenericDoc.DocNo,
                rcv.Amount,
                c.ID,
                c.Name,
                i.Paid
                from CRcvSbjItem rcv 
                ,CInvoice i left join i.Customer c where rcv.SubjDocID = i.ID  " + (lCondition.Equals("") ? "" : " and " + lCondition) +
                @"group by i.ID,i.PersistPayableAmount, i.GenericDoc.DocNo,
                i.GenericDoc.DocDate, rcv.ID, rcv.RcvPay.GenericDoc.DocDate,
                rcv.RcvPay.GenericDoc.DocNo, rcv.Amount, c.ID, c.Name, i.Paid
                order by " + (xGroupByCustomer ? "c.ID, i.GenericDoc.DocNo, i.GenericDoc.DocDate," : "i.GenericDoc.DocNo, i.GenericDoc.DocDate, c.ID,") + @"
                rcv.RcvPay.GenericDoc.DocNo, rcv.RcvPay.GenericDoc.DocDate").List();

                lSess.Close();
                foreach (IList lValuesRow in lValues) {
                    var lObj = new {
                        InvoiceID = Convert.ToString(lValuesRow[0]),
                        PayableAmount = Convert.ToString(lValuesRow[1]),
                        InvoiceNo = Convert.ToString(lValuesRow[2]),
                        InvoiceDate = Convert.ToString(lValuesRow[3]),
                        RcvDate = Convert.ToString(lValuesRow[5]),
                        RcvNo = Convert.ToString(lValuesRow[6]),
                        RcvAmount = Convert.ToString(lValuesRow[7]),
                        CustomerID = Convert.ToString(lValuesRow[8]),
                        CustomerName = Convert.ToString(lValuesRow[9]),
                        Paid = Convert.ToDouble(lValuesRow[10])
                    };
                    lResult.Add(lObj);
                }
            }

            // The anonymous rows are built before this check, and both query branches have already
            // closed the session.
            if (lValues.Count == 0) {
                string lMsgTitle = "موردي يافت نشد".Translate();
                // In detail mode, the same condition is rerun with the alias i. replaced by {0}.
                // to check whether matching invoices exist. If they do, the alert says that those
                // invoices have no receipts rather than that nothing was found.
                if (!xIsSummary
                        && CPersistable.Exist<CInvoice>(lCondition.Replace("i.", "{0}."))) {
                    lMsgTitle = "براي فاكتورهاي موجود دريافتي وجود ندارد.".Translate();
                }

                CMessengerMgr.Instance().ShowAlert(lMsgTitle, AlertCloseOptions.None);
                return null;
            }

            CReport2 lRpt = new CReport2();

            int lLineCount = 0;

            if (lFromToDateTitle != null) {
                lRpt.AddText("columnHeader", EReportCellType.TextBox, lFromToDateTitle, 0,
                                        ++lLineCount, lRpt.PageWidth, ETextAnchor.Left, ContentAlignment.MiddleCenter,
                                        false);
            }

            // The summary, with up to seven columns, uses landscape; the detail view uses
            // portrait.
            if (xIsSummary)
                lRpt.Orientation = StiPageOrientation.Landscape;
            else
                lRpt.Orientation = StiPageOrientation.Portrait;
            lRpt.Alignment = EAlignment.Center;
            lRpt.ReportTitle = lMainTitle;
            lRpt.SetBodyFont(FontSize.Medium);
            lRpt.SetHeaderFont(FontSize.Medium);

            // The group caption is a report expression: a quoted translated label concatenated
            // with GetData("CustomerName"), evaluated for each CustomerID group.
            if (xGroupByCustomer)
                lRpt.AddGroup("CustomerID", "\"" + "مشتري".Translate() + ": \" + GetData(\"CustomerName\")",
                            true, true);

            // In summary mode, the customer column is shown only when customers are not already
            // shown as group captions.
            if (xIsSummary) {
                lRpt.AddColumn(EReportCellType.Data, "", "رديف".Translate(), 10, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Avg);
                lRpt.AddColumn(EReportCellType.TextBox, "", "شماره فاكتور".Translate(), 20, false, "InvoiceNo", ContentAlignment.TopRight, false, false, EAggType.Avg);
                if (!xGroupByCustomer)
                    lRpt.AddColumn(EReportCellType.Data, "", "مشتري".Translate(), 75, false, "CustomerName", ContentAlignment.TopRight, false, false, EAggType.Avg);
                lRpt.AddColumn(EReportCellType.Data, "", "تاريخ ".Translate(), 25, false, "Date", ContentAlignment.TopRight, false, false, EAggType.Avg);
                lRpt.AddColumn(EReportCellType.Data, "", "مبلغ كل فاكتور ".Translate(), 35, false, "PayableAmount", ContentAlignment.TopRight, false, false, EAggType.Avg);
                lRpt.AddColumn(EReportCellType.Content, "", "دريافتي".Translate(), 35, false, "RcvAmount", ContentAlignment.TopRight, true, true, EAggType.Avg);
                lRpt.AddColumn(EReportCellType.Content, "", "مانده".Translate(), 35, false, "Remain", ContentAlignment.TopRight, true, true, EAggType.Avg);
            } else {
                // Detail mode stacks several groups on the same InvoiceID key, so each invoice
                // gets header lines for number, date, customer (when not grouped by customer),
                // total amount and total received before its receipt rows.
                lRpt.AddGroup("InvoiceID", "\"" + "فاكتور".Translate() + ": \" + GetData(\"InvoiceNo\")",
                    true, true);
                lRpt.AddGroup("InvoiceID", "\"" + "تاريخ".Translate() + ": \" + GetData(\"InvoiceDate\")",
                true, true);
                if (!xGroupByCustomer)
                    lRpt.AddGroup("InvoiceID", "\"" + "مشتري".Translate() + ": \" + GetData(\"CustomerName\")",
                    true, true);

                lRpt.AddGroup("InvoiceID", "\"" + "مبلغ كل فاكتور".Translate() + ": \" + GetData(\"PayableAmount\")",
                    true, true);
                lRpt.AddGroup("InvoiceID", "\"" + "جمع دريافتي".Translate() + ": \" + GetData(\"Paid\")",
                    true, true);

                // Each detail row shows one receipt's number, date and amount, read from the
                // anonymous objects built above.
                lRpt.AddColumn(EReportCellType.Data, "", "رديف".Translate(), 10, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Avg);
                lRpt.AddColumn(EReportCellType.TextBox, "", "شماره رسيد".Translate(), 20, false, "RcvNo", ContentAlignment.TopRight, false, false, EAggType.Avg);
                lRpt.AddColumn(EReportCellType.Data, "", "تاريخ رسيد".Translate(), 25, false, "RcvDate", ContentAlignment.TopRight, false, false, EAggType.Avg);
                lRpt.AddColumn(EReportCellType.Data, "", "مبلغ رسيد".Translate(), 30, false, "RcvAmount", ContentAlignment.TopRight, false, false, EAggType.Avg);
            }
            lRpt.DataSource = lResult;
            return lRpt;
        }
    }
}
