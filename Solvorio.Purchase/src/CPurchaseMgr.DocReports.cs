/*
 * Builds three purchase reports as CReport2 objects: invoice payments (summary or per payment),
 * unpaid invoices, and ordered versus delivered quantities per good. Each method follows the same
 * path. It merges date, access and caller conditions into one HQL where clause, runs the query on
 * a DBSession it opens and closes itself, and maps each result row into a typed row object. It
 * then lays out title text, groups and columns on a new report and attaches the rows as its
 * DataSource. When nothing is found, RptPurchaseDocValue returns a message with a null report, and
 * the other two return null.
 */
using System;
using System.Collections;
using System.Drawing;
using Stimulsoft.Report.Components;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Person;
using Solvorio.Inventory;
using Solvorio.Treasury;
using Solvorio.AccessControl;
using Solvorio.Resource;
//====================================
namespace Solvorio.Purchase
{
	public partial class CPurchaseMgr
	{
	    /// <summary>
	    /// Returns the report paired with an empty string, or a null report paired with a message
	    /// explaining why nothing was found. xIsSummary selects one row per invoice rather than one
	    /// row per payment item, and it also changes which remaining-balance filter applies.
	    /// </summary>
	    public Tuple<CReport2, string> RptPurchaseDocValue (string xFromDocDate, string xToDocDate,
			string xVendorCnd, bool xIsSummary, bool xGroupByVendor, bool xHasRemain, bool xIsClosed)
	    {
		    string lTitle = "";
		    if (xIsSummary)
		    {
			    lTitle = "گزارش خلاصه پرداخت هاي".Translate()  + " " + PurchaseInvoiceTitle;
		    }
		    else
			{
			    lTitle = "گزارش تشريحي پرداخت هاي".Translate()  + " " + PurchaseInvoiceTitle;
		    }
		    string lSpanTitle = null;
		    // A date line is added to the report only when at least one bound is given, so a
		    // one-sided range such as only a start date produces just the "from" part.
		    if (xFromDocDate != "" || xToDocDate != "")
		    {
			    lSpanTitle = (CalrenorOther.Empty(xFromDocDate) ? "" : 
				    "از تاريخ ".Translate() + xFromDocDate);
			    lSpanTitle += (CalrenorOther.Empty(xToDocDate) ? "" : 
				    " تا تاريخ ".Translate() + xToDocDate);
		    }
			string lCond;
		    // Every condition refers to the invoice through the alias "i", which both queries
		    // below declare; xVendorCnd must use the same alias.
		    lCond = Condition.Make("i.GenericDoc.DocDate", xFromDocDate, xToDocDate);
			lCond = Condition.Merge(lCond, xVendorCnd, true);			
			lCond = Condition.Merge(lCond, AccessMgr.Instance().GetDocKindCondition("i.GenericDoc.DocKind"), true);
		    // The detailed report with xHasRemain keeps only invoices with an unpaid balance, and
		    // the summary without xHasRemain keeps only fully paid ones. The other two
		    // combinations add no balance filter.
		    if (xHasRemain && !xIsSummary)
		    {
			    lCond = Condition.Merge(lCond, " i.CreditPayable - i.Paid > 0 ", true);	
		    }
		    else if (!xHasRemain & xIsSummary)
		    {
			    lCond = Condition.Merge(lCond, " i.CreditPayable - i.Paid <= 0 ", true);	
		    }

		    // Idle invoices are excluded, and isnull treats a missing IsIdle as not idle.
		    lCond = Condition.Merge(lCond, "isnull(i.IsIdle, 0) = 0", true); 
		    
			DBSession lSession = new DBSession(false, true);
			
		    IList lList = null;			
		    IList lReportRowList = new ArrayList();
			if (xIsSummary)
			{
				// The left join keeps invoices without a vendor, with a null vendor ID and name.
				// xGroupByVendor moves the vendor ID to the front of the ordering so that rows for
				// one vendor are contiguous for the vendor group.
				lList = lSession.Session.CreateQuery(@"
                select i.ID,
                i.PersistPayableAmount,
                i.GenericDoc.DocNo,
                i.GenericDoc.DocDate,
                c.ID,
                c.Name,
                i.Paid
                from CPurchaseInvoice i  
                left join i.Vendor c " + (lCond.Equals("") ? "" : 
					" where " + lCond) + @"group by i.ID, i.PersistPayableAmount,
                i.GenericDoc.DocNo, i.GenericDoc.DocDate, c.ID, c.Name, i.Paid
                order by " + (xGroupByVendor ? "c.ID, i.GenericDoc.DocNo, i.GenericDoc.DocDate " : "i.GenericDoc.DocNo, i.GenericDoc.DocDate, c.ID ")).List();
				lSession.Close();
				
				foreach(object[] lRow in lList)
				{
				    // Result columns are reordered here: DocNo, payable amount, date, vendor ID,
				    // vendor name, paid. The last value is the remaining balance; for example,
				    // payable 1000 and paid 400 give 600.
				    SortableDataSource.Row4Report4<string, string, string, string,
					    string, string, double> lInvoiceRow = new SortableDataSource.
						    Row4Report4<string, string, string, string, string, string, double>
					    (Convert.ToString(lRow[2]), Convert.ToString(lRow[1]), Convert.ToString(lRow[3]),
						    Convert.ToString(lRow[4]), Convert.ToString(lRow[5]), Convert.ToString(lRow[6]),
						    (Convert.ToDouble(lRow[1]) - Convert.ToDouble(lRow[6])));
				    lReportRowList.Add(lInvoiceRow);
				}
			}
			else
			{
				// The payment items are joined by pay.SubjDocID = i.ID, so an invoice with no
				// payments yields no rows here. Each payment item gives one row that repeats its
				// invoice's fields, and the caller's condition is appended with "and" because a
				// where clause already exists.
				lList = lSession.Session.CreateQuery(@"
                select i.ID,
                i.PersistPayableAmount,
                i.GenericDoc.DocNo,
                i.GenericDoc.DocDate,
                pay.ID,
                pay.RcvPay.GenericDoc.DocDate,
                pay.RcvPay.GenericDoc.DocNo,
                pay.Amount,
                c.ID,
                c.Name,
                i.Paid
                from CPaySbjItem pay    ,CPurchaseInvoice i left join i.Vendor c
                                                where pay.SubjDocID = i.ID  " + (lCond.Equals("") ? "" : 
					" and " + lCond) + @"group by i.ID,i.PersistPayableAmount, i.GenericDoc.DocNo,
                i.GenericDoc.DocDate, pay.ID, pay.RcvPay.GenericDoc.DocDate,
                pay.RcvPay.GenericDoc.DocNo, pay.Amount, c.ID, c.Name, i.Paid
                order by " + (xGroupByVendor ? "c.ID, i.GenericDoc.DocNo, i.GenericDoc.DocDate," : "i.GenericDoc.DocNo, i.GenericDoc.DocDate, c.ID,") + @"
                pay.RcvPay.GenericDoc.DocNo, pay.RcvPay.GenericDoc.DocDate").List();
				lSession.Close();

				foreach(object[] lRow in lList)
				{
				    // Index 4 (pay.ID) is skipped. The row carries the invoice ID, payable amount,
				    // number and date, then the payment date, number and amount, the vendor ID and
				    // name, and the invoice's total Paid.
				    SortableDataSource.Row4Report9<string, string, string, string,
					    string, string, string, string, string, double> lPaymentRow = new SortableDataSource.
						    Row4Report9<string, string, string, string, string, string, string, string,
						    string, double>(
						    Convert.ToString(lRow[0]), Convert.ToString(lRow[1]), Convert.ToString(lRow[2]),
						    Convert.ToString(lRow[3]), Convert.ToString(lRow[5]), Convert.ToString(lRow[6]),
						    Convert.ToString(lRow[7]), Convert.ToString(lRow[8]), Convert.ToString(lRow[9]),
						    Convert.ToDouble(lRow[10]));
				    lReportRowList.Add(lPaymentRow);
				}
			}
			// For the detailed report, an empty result may only mean that matching invoices exist
			// without payments. Invoices are checked directly by rewriting the "i." alias to
			// "{0}." for CPersistable.Exist, and the more specific message is returned when they
			// exist.
			if (lList.Count == 0)
			{
				string lMsg = "موردي يافت نشد".Translate();
				if (!xIsSummary && CPersistable.Exist<CPurchaseInvoice>
					(lCond.Replace("i.", "{0}."), null))
				{
					lMsg = "براي فاكتورهاي موجود پرداختي وجود ندارد.".Translate();
				}
				return new Tuple<CReport2, string>(null, lMsg);
			}
			CReport2 rpt = new CReport2();

			int i1 = 0;
			if (lSpanTitle != null)
			    rpt.AddText("columnHeader", EReportCellType.CELL_TEXT, lSpanTitle, 0, ++i1, rpt.PageWidth
				     ,ETextAnchor.COLUMN_HEADER, 
				    System.Drawing.ContentAlignment.MiddleCenter, false);			
		    if(xIsSummary)
		    {
			    rpt.Orientation = StiPageOrientation.Landscape;
		    }
		    else
		    {
			    rpt.Orientation = StiPageOrientation.Portrait;
		    }
			rpt.Alignment =  EAlignment.RIGHT;			
			rpt.ReportTitle = lTitle;
			rpt.SetBodyFont(FontSize.LARGE);
			rpt.SetHeaderFont(FontSize.LARGE);
			// When grouped, each vendor's header shows its name, and the summary layout leaves out
			// the separate vendor column.
			if(xGroupByVendor)
			{
				rpt.AddGroup("VendorID", "\"" + "فروشنده: ".Translate() + "\" + GetData(\"VendorName\")", 
			     		true, true);			
			}
			// The last string argument of each AddColumn names the row field the column displays.
			// The two trailing true flags appear only on the paid and remaining columns.
			if(xIsSummary)
			{
				rpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", "رديف".Translate(), 10, false, "LineNumber",
					System.Drawing.ContentAlignment.TopRight); 
				rpt.AddColumn(EReportCellType.CELL_TEXT, "", "شماره فاكتور".Translate(), 20, false, "InvoiceNo", 	
					System.Drawing.ContentAlignment.TopRight);
				if(!xGroupByVendor)
				{
					rpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", "فروشنده".Translate(), 75, false, "VendorName",
						System.Drawing.ContentAlignment.TopRight);
				}
				rpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", "تاريخ ".Translate(), 25, false, "Date",
					System.Drawing.ContentAlignment.TopRight); 
				rpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", "مبلغ كل فاكتور ".Translate(), 35, false, "PayableAmount",
					System.Drawing.ContentAlignment.TopRight); 
				rpt.AddColumn(EReportCellType.CELL_DECIMAL, "", "پرداختي".Translate(), 35, false, "PayAmount",
					ContentAlignment.TopRight, true, true); 
				rpt.AddColumn(EReportCellType.CELL_DECIMAL, "", "مانده".Translate(), 35, false, "Remain",
					System.Drawing.ContentAlignment.TopRight, true, true);				
			}
			else
			{
				// The detailed layout stacks several group headers on the same InvoiceID key, one
				// each for the invoice number, date, vendor (only when not already grouped by
				// vendor), total amount and total paid. Each payment then appears once beneath its
				// invoice.
				rpt.AddGroup("InvoiceID", "\"" + "فاكتور: ".Translate() + "\" + GetData(\"InvoiceNo\")", 
					true, true);						
				rpt.AddGroup("InvoiceID", "\"" + "تاريخ: ".Translate() + "\" + GetData(\"InvoiceDate\")", 
					true, true);						
				if(!xGroupByVendor)
				{
					rpt.AddGroup("InvoiceID", "\"" + "فروشنده: ".Translate() + "\" + GetData(\"VendorName\")", 
						true, true);
				}
				rpt.AddGroup("InvoiceID", "\"" + "مبلغ كل فاكتور: ".Translate() + "\" + " + 
					"GetData(\"PayableAmount\")", true, true);						
				rpt.AddGroup("InvoiceID", "\"" + "جمع پرداختي: ".Translate() + "\" + GetData(\"Paid\")", 
					true, true);						
				
				rpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", "رديف".Translate(), 10, false, "LineNumber",
					System.Drawing.ContentAlignment.TopRight);
				rpt.AddColumn(EReportCellType.CELL_TEXT, "", "شماره رسيد".Translate(), 20, false, "PayNo",
					System.Drawing.ContentAlignment.TopRight); 
				rpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", "تاريخ رسيد ".Translate(), 25, false, "PayDate",	
					System.Drawing.ContentAlignment.TopRight);
				rpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", "مبلغ رسيد ".Translate(), 30, false, "PayAmount",
					System.Drawing.ContentAlignment.TopRight); 
			}
			rpt.DataSource = lReportRowList;
			return new Tuple<CReport2, string>(rpt, "");
	    }

		/// <summary>
		/// Lists purchase invoices whose CreditPayable still exceeds Paid, filtered by date range,
		/// document number or kind, vendor and an optional status mask. Returns null when no
		/// invoice matches.
		/// </summary>
		public CReport2 RptUnpaiedPurchaseDoc(string xFromDocDate, string xToDate,string xRangNoCndTitle, string xVendorCnd,
		    string xVendorCndTitle, int xDocStatusValue, string xDocStatusCndText,
			string xDocNoDocKindCnd, bool xIsGrouped, string xTitle)
		{
			string lSpanTitle = null;	
			// Unlike RptPurchaseDocValue, the date line is always built, even when both bounds are
			// empty.
			lSpanTitle = "از تاريخ ".Translate() + 
				xFromDocDate + " تا تاريخ ".Translate() + xToDate;
			DBSession lSession = new DBSession(false, true);
			// A xDocStatusValue of -1 disables the status filter. Any other value is tested as a
			// bit mask, so 6 matches a status with bit 2 or bit 4 set.
			string lCond = Condition.Merge("d.CreditPayable>d.Paid", Condition.Make("d.GenericDoc.DocDate", 
				     			xFromDocDate, xToDate),	xDocNoDocKindCnd, xVendorCnd, 
									(xDocStatusValue != -1? "(d.GenericDoc.DocStatus&" + xDocStatusValue.ToString() + ")<>0" : ""));
		    // Ordering by vendor name and then vendor ID keeps two vendors with the same name from
		    // interleaving, and each vendor's invoices are sorted by date.
		    string lOrder = "Vendor.Name, Vendor.ID, ";
			lOrder += "d.GenericDoc.DocDate";
			IList lList = lSession.GetList(@"Select d.GenericDoc.DocNo, d.GenericDoc.DocDate, Vendor.ID, Vendor.Name, d.PersistPayableAmount, d.CreditPayable, d.Paid From " 
								+ PurchaseDocTypeFactory.PurchaseInvoiceType.ToString() +
			    " d left join d.Vendor Vendor Where " + lCond + " order by " + lOrder);
		    ArrayList lRows = new ArrayList();		
		    foreach (object[] lRow in lList)
		    {
			    // DocNo and vendor ID are converted to int. The last value is CreditPayable minus
			    // Paid, for example 5000 − 3000 = 2000, and the where clause keeps it positive.
			    SortableDataSource.Row4Report7<int, string, int, string,
				    double, double, double, double> lRow4Report = 
					    new SortableDataSource.Row4Report7<int, string, int, string, 
						    double, double, double, double>
						    (Convert.ToInt32(lRow[0]), Convert.ToString(lRow[1]),
							    Convert.ToInt32(lRow[2]), Convert.ToString(lRow[3]), Convert.ToDouble(lRow[4]),
							    Convert.ToDouble(lRow[5]), Convert.ToDouble(lRow[6]),
							    (Convert.ToDouble(lRow[5]) - Convert.ToDouble(lRow[6])));
			    lRows.Add(lRow4Report);
		    }
			lSession.Close();
		    if(lRows.Count == 0)
		    {
			    return null;
		    }
			CReport2 lRpt = new CReport2();
			// Despite its name, lFontSize is used only as a base column width; each amount column
			// gets 22 + 1 = 23.
			int lFontSize = 22;
			lRpt.Alignment = EAlignment.RIGHT;
			lRpt.ReportTitle = xTitle;
			
			lRpt.SetHeaderFont(FontSize.SMALL);
			lRpt.SetBodyFont(FontSize.SMALLER);
			// Grouping by VendorID relies on the vendor-first ordering above. PagingGroupIndex is
			// set to 0 only in this case, and the vendor column is dropped because the group
			// header shows the name.
			if(xIsGrouped)
			{
				lRpt.AddGroup("VendorID", "VendorName", true, true);
				lRpt.PagingGroupIndex = 0;
			}
			int currentLine = 0;
			if (lSpanTitle != null)
			    lRpt.AddText("columnHeader", EReportCellType.CELL_TEXT, lSpanTitle, 0, ++currentLine, lRpt.PageWidth
				     ,ETextAnchor.BOTTOM_CENTER, 
				    System.Drawing.ContentAlignment.MiddleCenter, false);			
			if (xDocStatusValue != -1)
			    lRpt.AddText("columnHeader", EReportCellType.CELL_TEXT, 
					"وضعيت: ".Translate() + xDocStatusCndText, 0, ++currentLine, lRpt.PageWidth
				     ,ETextAnchor.COLUMN_HEADER, 
				    System.Drawing.ContentAlignment.MiddleCenter, false);			
		    if (!CalrenorOther.Empty(xVendorCndTitle))
			    lRpt.AddText("columnHeader", EReportCellType.CELL_TEXT, xVendorCndTitle, 0, ++currentLine, lRpt.PageWidth
				     ,ETextAnchor.BOTTOM_RIGHT, 
				    System.Drawing.ContentAlignment.MiddleCenter, false);			
		    lRpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", 
					"شماره".Translate(), 12, false, "DocNo",
				ContentAlignment.TopRight);
			lRpt.AddColumn(EReportCellType.CELL_TEXT, "", 
					"تاريخ".Translate(), 20, false, "DocDate",
				ContentAlignment.TopRight);
			if(!xIsGrouped)
			{
				lRpt.AddColumn(EReportCellType.CELL_TEXT, "", 
					"فروشنده".Translate(), 35, false, "VendorName",
				ContentAlignment.TopRight);
			}
			lRpt.AddColumn(EReportCellType.CELL_TEXT, "", 
					"توضيحات".Translate(), 50, true, "Comments",
				ContentAlignment.TopRight);
		    lRpt.AddColumn(EReportCellType.CELL_DECIMAL, "", 
					"مبلغ فاكتور".Translate(), lFontSize+1, false, "PersistPayableAmount",
				ContentAlignment.TopRight, true, true);
		    lRpt.AddColumn(EReportCellType.CELL_DECIMAL, "", 
					"قابل پرداخت".Translate(), lFontSize+1, false, "CreditPayable",
				ContentAlignment.TopRight, true, true);
		    lRpt.AddColumn(EReportCellType.CELL_DECIMAL, "", 
					"پرداختي".Translate(), lFontSize+1, false, "Paid",
				ContentAlignment.TopRight, true, true);
		    lRpt.AddColumn(EReportCellType.CELL_DECIMAL, "", 
					"مانده".Translate(), lFontSize + 1, false, "Remained",
				ContentAlignment.TopRight, true, true);
		    lRpt.DataSource = lRows;
		    return lRpt;
		}
	
		/// <summary>
		/// Shows, for each good, the quantity ordered in the date range next to the quantity
		/// invoiced in the same range. xHasRemain and xDelivered choose which goods are kept.
		/// </summary>
		public CReport2 RptGoodOrderStatus(string xFromDocDate, string xToDocDate,
	   	    bool xDelivered, bool xHasRemain)
		{
		    string lSpanTitle = "از تاريخ ".Translate() + 
			    xFromDocDate + " تا تاريخ ".Translate() + xToDocDate;
		    // Two conditions are needed because the order query and the invoice subquery use
		    // different aliases ("oi" and "d") for the document date and kind.
		    string lOrderCond =  Condition.Merge(Condition.Make("oi.PurchaseDoc.GenericDoc.DocDate", xFromDocDate, xToDocDate), 
			    AccessMgr.Instance().GetDocKindCondition("oi.PurchaseDoc.GenericDoc.DocKind"), true);
			string lInvoiceCond = Condition.Merge(Condition.Make("d.GenericDoc.DocDate", xFromDocDate, xToDocDate), 
					     AccessMgr.Instance().GetDocKindCondition("d.GenericDoc.DocKind"), true);
			DBSession lSession = new DBSession(false, true);
			IList lList = new ArrayList();
			IList lRows = new ArrayList();
		    try
		    {
			    // The correlated subquery sums the invoiced quantity of the same good over all
			    // purchase invoices in the range, not only those linked to these orders. When no
			    // invoice holds the good, the sum is null.
			    lList = lSession.GetList(@"Select
                oi.Good.ID,
                oi.Good.Code,
                oi.Good.Name,
                oi.Good.Unit.Name,
                sum(oi.Qty),
                ( 
                    select
                    sum(di.Qty)
                    from " + PurchaseDocTypeFactory.PurchaseInvoiceType.ToString() + @" d inner join d.Items di
                    Where di.Good.ID=oi.Good.ID and " + lInvoiceCond + @"
                )
                from " + PurchaseDocTypeFactory.PurchaseOrderType.ToString()
                + @" o left join o.Items oi
                Where " + lOrderCond + @"
                group by oi.Good.Code, oi.Good.ID, oi.Good.Name, oi.Good.Unit.Name
                order by oi.Good.Code
                ");

			    if (lList.Count == 0)
			    {
				    lSession.Close();
				    return null;
			    }

			    // Index 0 (the good ID) is read only for grouping and is not copied into the row.
			    foreach (System.Array lRow in lList)
			    {
				    CRptOrderStatus lRowToBeInserted = new CRptOrderStatus();
				    lRowToBeInserted.GoodCode = Convert.ToInt64(lRow.GetValue(1));
				    lRowToBeInserted.GoodName = Convert.ToString(lRow.GetValue(2));
				    lRowToBeInserted.UnitName = Convert.ToString(lRow.GetValue(3));
				    lRowToBeInserted.Qty = Convert.ToDouble(lRow.GetValue(4));
				    lRowToBeInserted.DeliveriedQty = Convert.ToDouble(lRow.GetValue(5));
				    // With xHasRemain, goods with ordered > delivered are kept (10 ordered, 7
				    // delivered is kept). With xDelivered, goods with ordered <= delivered are
				    // kept. With both flags set, every good is kept, and with neither set, every
				    // good is kept as well.
				    if (xHasRemain && lRowToBeInserted.Qty > lRowToBeInserted.DeliveriedQty 
				        || xDelivered && lRowToBeInserted.Qty <= lRowToBeInserted.DeliveriedQty
				        || (!xHasRemain && !xDelivered) )
				    {
					    lRows.Add(lRowToBeInserted);
				    }
			    }
			    lSession.Close();				
		    }
		    catch (Exception ex)
		    {
			    // Callers receive a plain Exception that carries only the original message,
			    // without its type or inner exception.
			    throw new Exception(ex.Message);
		    }
			// The report is still built and returned when the quantity filter removed every row,
			// because only an empty query result returns null.
			CReport2 lRpt = new CReport2();
			lRpt.Orientation = StiPageOrientation.Portrait;
			lRpt.Alignment = EAlignment.RIGHT;
			lRpt.ReportTitle = "گزارش وضعيت سفارش كالا ".Translate();
			lRpt.SetHeaderFont(FontSize.SMALL);
			lRpt.SetBodyFont(FontSize.SMALL);
			int currentLine = 0;

		    if (lSpanTitle != null)
			    lRpt.AddText("columnHeader", EReportCellType.CELL_TEXT, lSpanTitle, 0, ++currentLine, lRpt.PageWidth
				     ,ETextAnchor.BOTTOM_CENTER, 
				    System.Drawing.ContentAlignment.MiddleCenter, false);			

			lRpt.PagingGroupIndex = -1;

		    lRpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", 
				"رديف".Translate(), 12, false, "LineNumber",
				ContentAlignment.TopRight);
			// The code column width scales with GoodFactory.CodeMaxLen at 2.5 units per character.
			lRpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", 
				"كد كالا".Translate(),
				2.5 * GoodFactory.CodeMaxLen, false, "GoodCode",
				ContentAlignment.TopRight);
			lRpt.AddColumn(EReportCellType.CELL_TEXT, "", 
				"نام كالا".Translate(), 35, true, "GoodName",
				ContentAlignment.TopRight);
			lRpt.AddColumn(EReportCellType.CELL_TEXT, "", 
				"واحد".Translate(), 13, false, "UnitName", 
				ContentAlignment.TopRight);
			lRpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", 
				"مقدار سفارش".Translate(), 18, false, "Qty",	
				ContentAlignment.TopRight);
			lRpt.AddColumn(EReportCellType.CELL_ROW_NUMBER, "", 
				"مقدار تحويلي".Translate(), 18, false, "DeliveriedQty",	
				ContentAlignment.TopRight);
			lRpt.DataSource = lRows;
			return lRpt;
		}
	}
}
