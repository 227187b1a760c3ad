/*
 * Builds sale reports as CReport2 objects, each paired with a method or query that gathers its
 * rows. Most builders follow one pattern: take the row list or fetch it, add header text lines for
 * the filters in use, declare columns that bind by field name to row properties, and set
 * DataSource last. The data methods merge condition strings with Condition.Merge, including the
 * document-kind condition from AccessMgr. They run query text through DBSession or
 * CPersistable.GetList and turn positional object[] rows into anonymous objects whose property
 * names match the column field names. Callers can pass rows they already fetched to the report
 * builders, which skips the query.
 */
using System;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Person;
using Solvorio.Resource;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Messenger;
using Solvorio.Tree;
using System.Drawing;
using Stimulsoft.Report.Components;

namespace Solvorio.Sale {
    public partial class CSaleMgr {
        #region -----------------------------------Report
        /// <summary>
        /// Builds one of three layouts of the component-usage report: detailed per document,
        /// summary against inventory issues, or plain summary. xIsDetail wins when both flags are
        /// set. The same flags go to GetUsedBomItem, so the columns chosen below must name
        /// properties that exist on UsedBomItem.
        /// </summary>
        public CReport2 RptUsedBomList(string xFromDate, string xToDate, string xFromDocNo, string xToDocNo, bool xIsDetail, bool xIsSummeryInv, Type xSaleDocType,string XCndTitle, string xGoodBOMDetailCnd,
            string xGoodBOMCnd,string xPlaceCnd,string xAgentCnd,string xCustomerCnd)
		{
            CReport2 r = new CReport2();
            r.ReportTitle = "گزارش ".Translate() + (
            xIsDetail ? "تشريحي مصرف".Translate() : (xIsSummeryInv ? "خلاصه مصرف انبار".Translate() : "خلاصه مصرف ".Translate())) + " اقلام تشكيل دهنده كالاي فروش".Translate();
            IList<UsedBomItem> xData = Instance().GetUsedBomItem(xFromDate, xToDate, xSaleDocType, xGoodBOMDetailCnd,
                       xGoodBOMCnd, xPlaceCnd, false, true, xFromDocNo, xToDocNo, xIsDetail, xIsSummeryInv, xAgentCnd
                        , xCustomerCnd);
            // Only a non-null, empty list stops here, and the caller then gets null instead of an
            // empty report.
            if (xData != null && xData.Count == 0) {
                return null;
            }
            // Each bound is printed only when it is given. A from-only range gives just the from
            // part, and no dates at all gives an empty string.
            string strInvTime = (!CalrenorOther.Empty(xFromDate) ? "از تاريخ ".Translate() + xFromDate : "")
                + (!CalrenorOther.Empty(xToDate) ? " تا  ".Translate() + xToDate : "");
            string strInvNo = (!CalrenorOther.Empty(xFromDocNo) ? "از شماره ".Translate() + xFromDocNo : "")
                + (!CalrenorOther.Empty(xToDocNo) ? " تا  ".Translate() + xToDocNo : "");

            // The range line is added when either the date text or the number text is non-empty.
            // It goes in header row 1, and the condition title goes in row 2; both span the page
            // width.
            if (!(Solvorio.Common.CalrenorOther.Empty(strInvTime) && Solvorio.Common.CalrenorOther.Empty(strInvNo))) { 
                r.AddText("columnHeader", EReportCellType.Text, strInvTime + "     " + strInvNo, 0, 1, r.PageWidth, ETextAnchor.Center);
            }
            if (!(Solvorio.Common.CalrenorOther.Empty(XCndTitle))) { 
                r.AddText("columnHeader", EReportCellType.Text, XCndTitle, 0, 2, r.PageWidth, ETextAnchor.Right, ContentAlignment.MiddleCenter, false);
            }
            
            if (xIsDetail) {
                // The band caption over the document columns names the document type. Any type
                // other than proforma, invoice or sale order falls through to the reject-invoice
                // title.
                string xSaleDocTypeText = xSaleDocType == SaleDocTypeFactory.ProformaType ? ProformaTitle : (xSaleDocType == SaleDocTypeFactory.InvoiceType ? InvoiceTitle : (xSaleDocType == SaleDocTypeFactory.SaleOrderType ? SaleOrderTitle : RejectInvoiceTitle));
                // Columns that share a caption form one band. The first six describe the sold item
                // and the last three the computed component. The numbers are widths, and the true
                // flag is set only on the two name columns.
                r.AddColumn(EReportCellType.LineNumber, xSaleDocTypeText, "رديف".Translate(), 9, false, "LineNumber", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.LineNumber, xSaleDocTypeText, "شماره".Translate(), 14, false, "DocNo", ContentAlignment.TopCenter);
                r.AddColumn(EReportCellType.Text, xSaleDocTypeText, "تاريخ".Translate(), 19, false, "DocDate", ContentAlignment.TopCenter);
                r.AddColumn(EReportCellType.Text, xSaleDocTypeText, "عنوان".Translate(), 46, true, "GoodName", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Value, xSaleDocTypeText, "مقدار".Translate(), 16, false, "Qty", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text, xSaleDocTypeText, "واحد".Translate(), 13, false, "UnitName", ContentAlignment.TopRight);
                
                r.AddColumn(EReportCellType.Text, "محاسبه شده".Translate(), "عنوان".Translate(), 46, true, "DetailGoodName", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Value, "محاسبه شده".Translate(), "مقدار".Translate(), 16, false, "DetailQty", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text, "محاسبه شده".Translate(), "واحد".Translate(), 13, false, "DetailUnitName", ContentAlignment.TopRight);
                
            } else if(xIsSummeryInv) {
                // This layout has no band captions. It sets the computed quantity beside the
                // issued inventory quantity, and UnusedQty is taken from the data as it is
                // supplied.
                r.AddColumn(EReportCellType.LineNumber, "", "رديف".Translate(), 9, false, "LineNumber", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text, "", "كد كالا".Translate(), 28, false, "GoodCode", ContentAlignment.TopRight);
				r.AddColumn(EReportCellType.Text, "", "عنوان كالاي انبار".Translate(), 41, true, "GoodName", ContentAlignment.TopRight);
				r.AddColumn(EReportCellType.Text, "", "واحد".Translate(), 13, false, "UnitName", ContentAlignment.TopRight);

                r.AddColumn(EReportCellType.Value, "", "مقدار محاسبه شده".Translate(), 26, false, "Qty", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Value, "", "مقدار حواله انبار".Translate(), 26, false, "InvQty", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Value, "", "مغايرت".Translate(), 26, false, "UnusedQty", ContentAlignment.TopRight);
            } else {
                // The plain summary keeps the two bands of the detailed layout but drops the
                // document number and date columns.
                r.AddColumn(EReportCellType.LineNumber, "", "رديف".Translate(), 9, false, "LineNumber", ContentAlignment.TopRight);

                r.AddColumn(EReportCellType.Text, "فروش".Translate(), "عنوان".Translate(), 46, true, "GoodName", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Value, "فروش".Translate(), "مقدار".Translate(), 16, false, "Qty", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text,"فروش".Translate(), "واحد".Translate(), 13, false, "UnitName", ContentAlignment.TopRight);

                r.AddColumn(EReportCellType.Text,"محاسبه شده".Translate(), "عنوان".Translate(), 46, true, "DetailGoodName", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Value,"محاسبه شده".Translate(), "مقدار".Translate(), 16, false, "DetailQty", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text,"محاسبه شده".Translate(), "واحد".Translate(), 13, false, "DetailUnitName", ContentAlignment.TopRight);
            }
            // DataSource is attached only after every column for the chosen layout has been
            // declared.
            r.DataSource = xData;            
            return r;            
        }

        /// <summary>
        /// Returns customers with no invoice that matches the date condition and the user's allowed
        /// document kinds. Condition.Make gets xDocDate as the lower bound and an empty upper
        /// bound. The {0} left in outerCnd is for GetList to fill with its own alias, and
        /// xCustomerCnd is merged into the same condition.
        /// </summary>
        public IList RptCustomerWithoutInvoiceData(string xCustomerCnd, string xDocDate) {
            string xCnd = Condition.Make("i.GenericDoc.DocDate", xDocDate, "");
            xCnd = Condition.Merge(xCnd, Solvorio.AccessControl.AccessMgr.Instance().GetDocKindCondition("i.GenericDoc.DocKind"), true);
            // The subquery lists the customer IDs on qualifying invoices, so a customer with even
            // one such invoice drops out of the result.
            string innerCnd = "Select i.Customer.ID from CInvoice i Where " + xCnd;
            string outerCnd = "{0}.ID not in (" + innerCnd + ")";
            outerCnd = Condition.Merge(outerCnd, xCustomerCnd, true);
            // GetFactory<ICustomer>().BizType supplies the concrete customer class that is listed.
            IList customers = CPersistable.GetList(CPersonMgr.GetFactory<ICustomer>().BizType, outerCnd, false);
            return customers;
        }

        /// <summary>
        /// Builds the idle-customers report. xData lets a caller pass rows already fetched by
        /// RptCustomerWithoutInvoiceData; otherwise the query runs here. Unlike the other builders,
        /// this one has no empty check and returns a report for an empty list.
        /// </summary>
        public CReport2 RptCustomerWithoutInvoice(string xCustomerCnd, string xCustomerCndTitle, string xDocDate, IList xData = null) {
            xData = xData ?? RptCustomerWithoutInvoiceData(xCustomerCnd, xDocDate);
                        
            CReport2 r = new CReport2() { Alignment = EAlignment.Center, ReportTitle = "گزارش مشتريان راكد".Translate() };
            int col = 0;
            // The period shown runs from xDocDate to today's Shamsi date, which matches the open
            // upper bound of the data query.
            string strInvTime = "از تاريخ ".Translate() + xDocDate + " ";
            strInvTime += " تا تاريخ ".Translate()+ CalrenorDateTime.ShamsiToday();
            // col counts header rows, and each line pre-increments it. The date line always takes
            // row 1, and the optional customer title takes row 2 only when it is present.
            r.AddText("columnHeader", EReportCellType.Text, strInvTime, 0, ++col, r.PageWidth, ETextAnchor.Center);
            if (!xCustomerCndTitle.Empty()) {
                r.AddText("columnHeader", EReportCellType.Text, xCustomerCndTitle,
                    0, ++col, r.PageWidth, ETextAnchor.Center);
            }
            r.AddColumn(EReportCellType.LineNumber, "", "رديف".Translate(), 10, false, "LineNumber", ContentAlignment.TopRight);
            r.AddColumn(EReportCellType.Text, "", "نام".Translate(), 35, false, "Name", ContentAlignment.TopRight);
            r.AddColumn(EReportCellType.Text, "", "كد اقتصادي".Translate(), 22, false, "EconomicalCode", ContentAlignment.TopRight);
            r.AddColumn(EReportCellType.Text, "", "كد ملي".Translate(), 22, false, "SSN", ContentAlignment.TopRight);
            r.AddColumn(EReportCellType.Text, "", "تلفن".Translate(), 22, false, "Tel", ContentAlignment.TopRight);
            r.AddColumn(EReportCellType.Text, "", "همراه".Translate(), 22, false, "Mobile", ContentAlignment.TopRight);
            r.AddColumn(EReportCellType.Text, "", "شهر".Translate(), 15, false, "City", ContentAlignment.TopRight);
            r.AddColumn(EReportCellType.Text, "", "نشاني".Translate(), 90, false, "Address", ContentAlignment.TopRight);
            // This is called once all columns exist, so it sees the full set of widths, which add
            // up to 238 here.
            r.SetPageOrientationByColumnsSize();
            r.DataSource = xData;
            return r;            
        }

		/// <summary>
		/// Totals invoice item amounts by the parent node of each good's tree leaf. It totals
		/// either per group alone (xIsSummary) or per customer and group. Every filter is merged
		/// into one condition placed inside the query, so passed-in conditions must use the query's
		/// aliases: i, good, saleDoc, customer or agent.
		/// </summary>
		public IList RptSaleGoodGroupData(string xGoodCnd, string xCustomerCnd, string xAgentCnd, string xDocKindCnd, string xDocStatusCnd, string xStartDocDate, string xEndDocDate, int xStartDocNo, int xEndDocNo, bool xIsSummary = false) {
            Type saleDocItemType = SaleDocTypeFactory.SaleDocItemType;
            // A document-number bound of 0 becomes an empty string, which leaves that side open.
            // For example, 0 and 150 select documents numbered up to 150.
            string xDocCnd = Condition.Merge(Condition.GetActiveCondition("saleDoc"),
                CAbstractSaleDoc.UserCondition("saleDoc"),
                Solvorio.AccessControl.AccessMgr.Instance().GetDocKindCondition("saleDoc.GenericDoc.DocKind"),
                Condition.Make("saleDoc.GenericDoc.DocDate", xStartDocDate, xEndDocDate),
                xCustomerCnd,
                xAgentCnd,
                xGoodCnd,
                xDocKindCnd,
                xDocStatusCnd,
                Condition.Make("saleDoc.GenericDoc.DocNo", xStartDocNo != 0 ? string.Format("{0}", xStartDocNo) : "", xEndDocNo != 0 ? string.Format("{0}", xEndDocNo) : ""));
            string strSql = null;
            string selectTxt = null;
            if (xIsSummary) {
                // Amount is the price after discount. The tax column adds tax and toll only for
                // documents whose HasTax is not 0, and a null tax or toll counts as 0.
                selectTxt = @"parent.Name as GoodNodeName,
                            Sum(i.PureAmount-i.DiscountAmount) As Amount,
                            Sum(Case saleDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount,0.0)+IsNull(i.TollAmount,0.0) End) As TaxAndTollAmount
                           ";
                // Items join their good, document, customer and agent. The leaf entity is
                // cross-joined and tied to the good through leaf.BizRef.ID, and its Parent
                // supplies the group name. Only documents of the invoice class are counted.
                strSql = string.Format(@"Select {0} From {1} i  
                         left join i.Good good 
                         left join i.SaleDoc saleDoc 
                         left join saleDoc.Customer customer 
                         left join saleDoc.Agent agent, {2} leaf 
                         left join leaf.Parent parent 
                         Where (saleDoc.class={3}) And leaf.BizRef.ID = good.ID And {4}
                         Group by parent.Name
                         Order by parent.Name
                        ", selectTxt, saleDocItemType, GoodFactory.LeafType, SaleDocTypeFactory.InvoiceType, xDocCnd);
            } else {
                // When EconomicalCode is null or empty and IsReal is 1, the SSN is shown instead.
                // For example, a real person with no economic code shows their SSN in this column.
                selectTxt = @"customer.Name As CustomerName,
                            customer.FullAddress,
                            Case When IsNull(customer.EconomicalCode, '')='' And customer.IsReal=1 Then customer.SSN Else customer.EconomicalCode End As EconomicalCodeSSN,
                            parent.Name as GoodNodeName,
                            Sum(i.PureAmount-i.DiscountAmount) As Amount,
                            Sum(Case saleDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount,0.0)+IsNull(i.TollAmount,0.0) End) As TaxAndTollAmount
                           ";
                // Grouping also takes City, Address, EconomicalCode, SSN and PersonType. One
                // customer name can therefore give several rows for a group if these fields
                // differ.
                strSql = string.Format(@"Select {0} From {1} i  
                         left join i.Good good 
                         left join i.SaleDoc saleDoc 
                         left join saleDoc.Customer customer 
                         left join saleDoc.Agent agent, {2} leaf 
                         left join leaf.Parent parent 
                         Where (saleDoc.class={3}) And leaf.BizRef.ID = good.ID And {4}
                         Group by parent.Name, customer.Name, customer.City, customer.Address, customer.EconomicalCode, customer.SSN, customer.PersonType
                         Order by customer.Name, parent.Name 
                        ", selectTxt, saleDocItemType, GoodFactory.LeafType, SaleDocTypeFactory.InvoiceType, xDocCnd);
            }
            // The session is closed straight after the query, because the rows are already held in
            // the returned list.
            DBSession dbSession = new DBSession(readOnly: false);
            IList result = (IList)dbSession.GetList(strSql);
            dbSession.Close();
            // An empty result is returned as it is, without being reshaped.
            if (result.Count == 0) {
                return result;
            }
            ArrayList arr = new ArrayList();


            // Rows are read by position, so the order in selectTxt must match these indexes. In
            // the summary, 0 is the group name, 1 the amount and 2 the tax and toll.
            if (xIsSummary) {
                foreach (object[] entity in result) {
                    arr.Add(new {
                        GoodNodeName = Convert.ToString(entity[0]),
                        Amount = Convert.ToDouble(entity[1]),
                        TaxAndTollAmount = Convert.ToDouble(entity[2]),
                        TotalAmount = Convert.ToDouble(entity[1]) + Convert.ToDouble(entity[2])
                    });
                }
            } else {
                // Here indexes 0–2 are customer fields, 3 is the group, and 4–5 are the amounts.
                // TotalAmount is Amount plus TaxAndTollAmount, so 1,000 and 90 give 1,090.
                foreach (object[] entity in result) {
                    arr.Add(new {
                        CustomerName = Convert.ToString(entity[0]),
                        FullAddress = Convert.ToString(entity[1]),
                        EconomicalCodeSSN = Convert.ToString(entity[2]),
                        GoodNodeName = Convert.ToString(entity[3]),
                        Amount = Convert.ToDouble(entity[4]),
                        TaxAndTollAmount = Convert.ToDouble(entity[5]),
                        TotalAmount = Convert.ToDouble(entity[4]) + Convert.ToDouble(entity[5])
                    });
                }
            }
            return arr;
        }

        /// <summary>
        /// Builds the group sales report; passing xData skips the query. Either way, a null or
        /// empty list shows a not-found alert and returns null, so callers must handle a null
        /// report.
        /// </summary>
        public CReport2 RptSaleGoodGroup(string xGoodCnd, string xGoodCndTitle, string xCustomerCnd, string xCustomerCndTitle, string xAgentCnd, string xAgentCndTitle, string xDocKindCnd, string xDocStatusCnd, string xDocStatusTitle, string xStartDocDate, string xEndDocDate, int xStartDocNo, int xEndDocNo, bool xIsSummary = false, IList xData = null) {
            
            xData = xData ?? RptSaleGoodGroupData(xGoodCnd, xCustomerCnd, xAgentCnd, xDocKindCnd, xDocStatusCnd, xStartDocDate, xEndDocDate, xStartDocNo, xEndDocNo, xIsSummary);
            if (xData == null || xData.Count == 0) {
                CMessengerMgr.Instance().ShowAlert(" موردي يافت نشد ".Translate());
                return null;
            }
            string reportTitle = "گزارش فروش به تفكيك گروه كالا".Translate();
            // The detailed layout adds three customer columns, including a 100-wide address, so it
            // is landscape while the summary is portrait.
            CReport2 r = new CReport2() {
                Orientation = xIsSummary ? StiPageOrientation.Portrait : StiPageOrientation.Landscape,
                Alignment = EAlignment.Center,
                ReportTitle = reportTitle,
            };
            r.SetHeaderFont(size: FontSize.Smallest);
            r.SetBodyFont(size: FontSize.Smallest);
            
            int col = 0;
            // FromToStr builds the range text, and the text is printed only when it is non-empty.
            // Each printed line pre-increments col, so the header rows stay consecutive whichever
            // filters are present.
            string strInvTime = CalrenorString.FromToStr("تاريخ".Translate(), xStartDocDate, xEndDocDate);
            if (!strInvTime.Empty()) {
                r.AddText("columnHeader", EReportCellType.Text, strInvTime, 0, ++col, r.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false);
            }
            // The int bounds go to FromToStr unchanged; the data query is the part that treats 0
            // as open.
            string strInvNo = CalrenorString.FromToStr("شماره".Translate(), xStartDocNo, xEndDocNo);
            if (!strInvNo.Empty()) {
                r.AddText("columnHeader", EReportCellType.Text, strInvNo, 0, ++col, r.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false);
            }

            string strDocStatus = xDocStatusTitle;
            if (!strDocStatus.Empty()) {
                r.AddText("columnHeader", EReportCellType.Text, "وضعيت : ".Translate() + xDocStatusTitle,
                    0, ++col, r.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false);
            }

			// strOthers starts as null, and only the good condition title is appended. The last
			// header line therefore shows that title alone, when it is present.
			string strOthers = null;
            string strCustomers = xCustomerCndTitle;
            if (!strCustomers.Empty()) {
                r.AddText("columnHeader", EReportCellType.Text, strCustomers,
                0, ++col, r.PageWidth, ETextAnchor.Right);
            }
            strOthers += xGoodCndTitle;
            if (!strOthers.Empty()) {
                r.AddText("columnHeader", EReportCellType.Text, strOthers,
                        0, ++col, r.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false);
            }
            
            // width is shared by the three amount columns. The trailing true is passed only to
            // these value columns.
            int width = 28;
            r.AddColumn(EReportCellType.LineNumber, "", "رديف".Translate(), 12, false, "LineNumber", ContentAlignment.TopRight);
            if (!xIsSummary) {
                r.AddColumn(EReportCellType.Text, "", "مشتري".Translate(), 45, false, "CustomerName", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text, "", "نشاني".Translate(), 100, true, "FullAddress", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text, "", "كد اقتصادي".Translate(), 24, false, "EconomicalCodeSSN", ContentAlignment.TopRight);
            }
            // The group column widens with the longest good code: 10 + 2.5 × CodeMaxLen, so a
            // CodeMaxLen of 12 gives 40.
            r.AddColumn(EReportCellType.Text, "", "گروه كالا".Translate(), 10 + 2.5 * GoodFactory.CodeMaxLen, false, "GoodNodeName", ContentAlignment.TopRight);
            r.AddColumn(EReportCellType.Value, "", "مبلغ با تخفيف".Translate(), width, false, "Amount", ContentAlignment.TopRight, false, true);
            r.AddColumn(EReportCellType.Value, "", "ماليات".Translate(), width, false, "TaxAndTollAmount", ContentAlignment.TopRight, false, true);
            r.AddColumn(EReportCellType.Value, "", "جمع مبلغ".Translate(), width, false, "TotalAmount", ContentAlignment.TopRight, false, true);
            r.DataSource = xData;
            return r;
        }

        /// <summary>
        /// Lists sale documents of type xSaleDocType that have a non-zero amount of one kind.
        /// xItemTypeOrApxRefID picks the amount. 0 takes the document's Discount, and -1 takes its
        /// TaxAndTollAmount. Any other value takes the Amount of CSaleDocApx rows whose ApxRef
        /// equals it.
        /// </summary>
        public IList RptApxData(string xStartDocDate, string xEndDocDate, int xStartDocNo, int xEndDocNo, Type xSaleDocType, int xItemTypeOrApxRefID = 0)
        {
			// {0} is a placeholder for the entity alias. It is filled by String.Format only after
			// the condition is complete: with d for the document queries and with x.SaleDoc for
			// the CSaleDocApx query.
			string cndStr = "{0}.class=" + xSaleDocType.ToString();
            cndStr = Condition.Merge(cndStr, Condition.Make("{0}.GenericDoc.DocDate", xStartDocDate, xEndDocDate), true);
            cndStr = Condition.Merge(cndStr, AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind"), true);
            DBSession dbSession = new DBSession(readOnly: true);
            // The document number range is added only when at least one bound is non-zero. A 0
            // bound on its own is passed on as empty, which gives an open range on that side.
            if (xStartDocNo != 0 || xEndDocNo != 0) {
                cndStr = Condition.Merge(cndStr, Condition.Make("{0}.GenericDoc.DocNo", xStartDocNo != 0 ? string.Format("{0}", xStartDocNo) : "", xEndDocNo != 0 ? string.Format("{0}", xEndDocNo) : ""), true);
            }
			// Documents flagged idle are left out, and a null flag counts as not idle.
			cndStr = Condition.Merge(cndStr, "isnull({0}.IsIdle, 0) = 0", true);
			IList rows = null;
            bool isCountOfAll = xItemTypeOrApxRefID == 0;
            bool isSumOfInvTaxTollAll = xItemTypeOrApxRefID == -1;
            if (isCountOfAll) {
                rows = dbSession.GetList("Select d.GenericDoc.DocNo, d.GenericDoc.DocDate, d.GenericDoc.Comments, d.Discount From CSaleDocBase d Where " + String.Format(cndStr, "d") + " order by d.GenericDoc.DocNo, d.GenericDoc.DocDate");
            } else if (isSumOfInvTaxTollAll) {
                rows = dbSession.GetList("Select d.GenericDoc.DocNo, d.GenericDoc.DocDate, d.GenericDoc.Comments, d.TaxAndTollAmount From CSaleDocBase d Where " + String.Format(cndStr, "d") + " order by d.GenericDoc.DocNo, d.GenericDoc.DocDate");
            } else {
				rows = dbSession.GetList("Select x.SaleDoc.GenericDoc.DocNo, x.SaleDoc.GenericDoc.DocDate, x.SaleDoc.GenericDoc.Comments, x.Amount From CSaleDocApx x Where x.ApxRef = " + xItemTypeOrApxRefID.ToString()
                    +" and " + String.Format(cndStr, "x.SaleDoc") + " order by x.SaleDoc.GenericDoc.DocNo, x.SaleDoc.GenericDoc.DocDate");
            }
			ArrayList arr = new ArrayList();
            // Column 3 holds the chosen amount in every branch. Rows where it is 0 are dropped, so
            // in mode 0 a document without discount is not listed.
            foreach (object[] row in rows) {
                double apxAmount = Convert.ToDouble(row[3]);
                if (apxAmount != 0) {
                    arr.Add(new {
                            No = Convert.ToInt32(row[0]),
                            Date = Convert.ToString(row[1]),
                            Descriptions = Convert.ToString(row[2]),
                            Amount = apxAmount
                    });
                }
            }
			return arr;
        }
        
        #endregion
        
    }
}
