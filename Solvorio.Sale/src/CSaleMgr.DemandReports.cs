/*
 * Builds three sale reports on CReport2 from HQL queries run through a DBSession. The first lists
 * invoices whose payable amount is still above what was paid. The second prints each item's good
 * name and comments as an attachment to one sale document. The third measures how long each
 * invoice took to be collected. RptAccDemandData turns invoice rows into delay figures, using
 * RcvPayList, RcvPayLastDateList and Avg. RptAccDemand lays those figures out, computing them
 * first when no data set is passed in.
 */
namespace Solvorio.Sale {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using Solvorio.Treasury;
	using Solvorio.AccessControl;
	using Solvorio.Common;
	using Solvorio.Good;
	using Solvorio.Inventory;
	using Solvorio.Kernel;
	using Solvorio.Market;
	using Solvorio.Person;
	using Solvorio.Report;
	using Solvorio.Resource;
	using NHibernate;
	using NHibernate.Criterion;
	using static Solvorio.Common.CalrenorOther;
	using Stimulsoft.Report.Components;
	using System.Linq;

	/// <summary>
	/// class for sale management.
	/// </summary>
	public partial class CSaleMgr {
		/// <summary>
		/// Returns null when no invoice matches, so callers must check before showing the report.
		/// The query session is closed before the layout is built.
		/// </summary>
		public CReport2 RptUnpaiedSaleDoc(string xFromDocDate, string xToDate, string xRangNoCndTitle, string xCustomerCnd, string xCustomerCndTitle, int xDocStatusValue, string xDocStatusCndText, string xDocNoDocKindCnd, bool xIsGrouped, string xTitle) {
			string fromDate = null;
			string toDate = "از تاريخ ".Translate() + xFromDocDate + " تا تاريخ ".Translate() + xToDate;

			DBSession session = new DBSession(false, true);

			// Keeps invoices that are not idle and whose DebitPayable is still above Paid. A
			// status value of -1 adds no status filter. Any other value is tested as a bit mask,
			// so 3 keeps documents with either of the two lowest bits set.
			var cnd = Condition.Merge("isnull(d.IsIdle, 0) = 0", "d.DebitPayable>d.Paid",
				Condition.Make("d.GenericDoc.DocDate", xFromDocDate, xToDate),
				xDocNoDocKindCnd, xCustomerCnd,
				xDocStatusValue != -1 ? "(d.GenericDoc.DocStatus&" + xDocStatusValue + ")<>0" : ""
			);

			// With grouping, sorting by customer name and then ID keeps each customer's invoices
			// contiguous, which the customer group added below relies on.
			string order = xIsGrouped ? "Customer.Name, Customer.ID, " : "";
			order += "d.GenericDoc.DocDate";
			// Selected columns arrive in this order: document number, date, customer ID, customer
			// name, persisted payable amount, debit payable, paid. The row mapping below reads
			// them by these indexes.
			var list = session.GetList(
				$"Select d.GenericDoc.DocNo, d.GenericDoc.DocDate, Customer.ID, Customer.Name, d.PersistPayableAmount, " +
				$"d.DebitPayable, d.Paid From {SaleDocTypeFactory.InvoiceType} d left join d.Customer Customer Where {cnd} order by {order}"
			);

			var dataSource = new ArrayList();
			foreach(object[] item in list) {
				dataSource.Add(new {
					DocNo = Convert.ToInt32(item[0]),
					DocDate = Convert.ToString(item[1]),
					CustomerID = Convert.ToInt32(item[2]),
					CustomerName = Convert.ToString(item[3]),
					PersistPayableAmount = Convert.ToDouble(item[4]),
					DebitPayable = Convert.ToDouble(item[5]),
					Paid = Convert.ToDouble(item[6]),
					Remained = Convert.ToDouble(item[5]) - Convert.ToDouble(item[6]),
				});
			}

			session.Close();

			if(dataSource.Count == 0) {
				return null;
			}

			CReport2 report = new CReport2();
			const int generalFloatTotalCharCountInColumn = 22;
			report.Alignment = EAlignment.Center;
			report.ReportTitle = xTitle;
			report.SetHeaderFont(FontSize.Small);
			report.SetBodyFont(FontSize.UltraSmall);
			if(xIsGrouped) {
				report.AddGroup("CustomerID", "CustomerName", true, true);
				report.PagingGroupIndex = 0;
			}
			// Each header text takes the next row through ++headerY, so the first one lands on row
			// 1 and skipped texts leave no gap.
			var headerY = 0;
			if(fromDate != null) {
				report.AddText("columnHeader", EReportCellType.DetailColumn, fromDate, 0, ++headerY, report.PageWidth, ETextAnchor.Middle, ContentAlignment.MiddleCenter, false);
			}
			if(toDate != null) {
				report.AddText("columnHeader", EReportCellType.DetailColumn, toDate, 0, ++headerY, report.PageWidth, ETextAnchor.Middle, ContentAlignment.MiddleCenter, false);
			}
			if(!CalrenorOther.Empty(xDocStatusCndText)) {
				report.AddText("columnHeader", EReportCellType.DetailColumn, "وضعيت: ".Translate() + xDocStatusCndText, 0, ++headerY, report.PageWidth, ETextAnchor.Start, ContentAlignment.MiddleCenter, false);
			}
			if(!CalrenorOther.Empty(xCustomerCndTitle)) {
				report.AddText("columnHeader", EReportCellType.DetailColumn, xCustomerCndTitle, 0, ++headerY, report.PageWidth, ETextAnchor.End, ContentAlignment.MiddleCenter, false);
			}
			report.AddColumn(EReportCellType.Count, "", "شماره".Translate(), 12, false, "DocNo", ContentAlignment.TopRight, false, false, EAggType.Sum);
			report.AddColumn(EReportCellType.DetailColumn, "", "تاريخ".Translate(), 20, false, "DocDate", ContentAlignment.TopRight, false, false, EAggType.Sum);
			// Grouped output shows the customer in the group header, so the customer column is
			// only added when ungrouped.
			if(!xIsGrouped) {
				report.AddColumn(EReportCellType.DetailColumn, "", "مشتري".Translate(), 35, false, "CustomerName", ContentAlignment.TopRight, false, false, EAggType.Sum);
			}
			report.AddColumn(EReportCellType.DetailColumn, "", "توضيحات".Translate(), 50, true, "Comments", ContentAlignment.TopRight, false, false, EAggType.Sum);
			// Each money column is one character wider than the shared constant, giving 23
			// characters.
			report.AddColumn(EReportCellType.FloatDetailColumn, "", "مبلغ فاكتور".Translate(), generalFloatTotalCharCountInColumn + 1, false, "PersistPayableAmount", ContentAlignment.TopRight, true, true, EAggType.Sum);
			report.AddColumn(EReportCellType.FloatDetailColumn, "", "قابل پرداخت".Translate(), generalFloatTotalCharCountInColumn + 1, false, "DebitPayable", ContentAlignment.TopRight, true, true, EAggType.Sum);
			report.AddColumn(EReportCellType.FloatDetailColumn, "", "پرداختي".Translate(), generalFloatTotalCharCountInColumn + 1, false, "Paid", ContentAlignment.TopRight, true, true, EAggType.Sum);
			report.AddColumn(EReportCellType.FloatDetailColumn, "", "مانده".Translate(), generalFloatTotalCharCountInColumn + 1, false, "Remained", ContentAlignment.TopRight, true, true, EAggType.Sum);
			report.DataSource = dataSource;
			return report;
		}

		public CReport2 RptPrintSaleDocDetail(CAbstractSaleDoc xSaleDoc) {
			CReport2 report = new CReport2();
			report.ReportTitle = "پيوست ".Translate() + xSaleDoc.DocDescription;
			report.Orientation = StiPageOrientation.Portrait;

			// The parameter is read as left;top;right;bottom. "10;20" sets left to 10 and top to
			// 20 and leaves the rest at 0. An empty value skips the whole block.
			var margins = Param.GetParam("SaleDocGoodDetailPrintMargins", true).Split(';');
			if(margins.Length != 0 && margins[0] != "") {
				var left = 0;
				var right = 0;
				var top = 0;
				var bottom = 0;
				left = Convert.ToInt32(margins[0]);
				if(margins.Length > 1) {
					top = Convert.ToInt32(margins[1]);
				}
				if(margins.Length > 2) {
					right = Convert.ToInt32(margins[2]);
				}
				if(margins.Length > 3) {
					bottom = Convert.ToInt32(margins[3]);
				}
				// Only positive values replace the report's margins; zero or negative ones keep
				// its defaults.
				if(left > 0) {
					report.LeftMargin = left;
				}
				if(top > 0) {
					report.TopMargin = top;
				}
				if(right > 0) {
					report.RightMargin = right;
				}
				if(bottom > 0) {
					report.BottomMargin = bottom;
				}
			}

			// Each item gives two rows: a tagged row holding the good's CodeName, then an untagged
			// row holding its Comments. The tagged rows take TagedFont below.
			var list = new List<CRptGoodComments>();
			foreach(CSaleDocItem saleDocItem in xSaleDoc.Items) {
				var row = new CRptGoodComments {
					Taged = true,
					Text = saleDocItem.Good.CodeName,
				};
				list.Add(row);
				row = new CRptGoodComments {
					Taged = false,
					Text = saleDocItem.Good.Comments,
				};
				list.Add(row);
			}

			var colNo = report.AddColumn(EReportCellType.DetailColumn, "", "شرح".Translate(), 50, true, "Text",
				ContentAlignment.TopRight, false, false, EAggType.Sum);
			// SaleDocPrintFont is read as name;size;style, where style must be a FontStyle member
			// name such as Bold. A missing part or an unparsable size or style throws here.
			var words = SaleDocPrintFont.Split(';');
			report.Columns[colNo].ValueFont = new Font(words[0].Trim(), float.Parse(words[1].Trim()), (FontStyle)Enum.Parse(typeof(FontStyle), words[2].Trim()));
			report.Columns[0].HeaderVisible = false;
			// Tagged rows use the value font's family one point larger in bold, so each good name
			// stands out above its comments.
			report.Columns[0].TagedFont = new Font(report.Columns[colNo].ValueFont.Name, report.Columns[colNo].ValueFont.Size + 1, FontStyle.Bold);
			report.HasAlternateRowBackColor = false;
			report.HasHorizontalLines = false;
			report.HasVerticalLines = false;
			report.HasDetailBorder = false;
			report.DoublePass = true;
			report.DataSource = list;
			return report;
		}

		/// <summary>
		/// Gathers one row per invoice with its collected amount, remaining amount and delay in
		/// days. It also returns the distinct customer names, and an (average delay, invoice
		/// amount) pair per invoice that RptAccDemand averages into a report total.
		/// </summary>
		public RptAccountDemand RptAccDemandData(string xCustomerCnd, string xAgentCnd, string xDocKindCnd, string xStartDocDate, string xEndDocDate, int xStartDocNo, int xEndDocNo, string xStartSaleOrderNo, string xEndSaleOrderNo, string xAvgType) {
			string docCnd = "";
			docCnd = Condition.Merge(docCnd, xCustomerCnd, true);
			if(UseSaleAgent) {
				docCnd = Condition.Merge(docCnd, xAgentCnd, true);
			}
			// A zero start or end document number is passed as an empty bound, which leaves that
			// side of the range open.
			docCnd = Condition.Merge(
				docCnd,
				Condition.Make("ci.GenericDoc.DocNo", xStartDocNo != 0 ? string.Format("{0}", xStartDocNo) : "", xEndDocNo != 0 ? string.Format("{0}", xEndDocNo) : ""),
				xDocKindCnd
			);
			// Sale order numbers are resolved to generic document IDs of type SaleOrder first.
			// Invoices then match when their own RefDoc or any of their items refers to one of
			// those IDs.
			var saleOrderCnd = Condition.MakeNumeric(
				"gd.DocNo",
				xStartSaleOrderNo ?? "",
				xEndSaleOrderNo ?? "",
				true
			);
			if(!CalrenorOther.Empty(saleOrderCnd)) {
				saleOrderCnd = Condition.Merge(
					saleOrderCnd,
					"gd.DocType='SaleOrder'",
					true
				);
				saleOrderCnd = $" where {saleOrderCnd}";
			}
			DBSession session = new DBSession(false, true);
			var refDocIDs = !CalrenorOther.Empty(saleOrderCnd)
				? string.Join(",", session.GetList($"select gd.ID from CGenericDoc gd {saleOrderCnd}").Cast<int>())
				: "";
			if(!CalrenorOther.Empty(refDocIDs)) {
				docCnd = Condition.Merge(
					docCnd,
					Condition.MergeOr($"ci.GenericDoc.RefDoc.ID IN({refDocIDs})", $" Exists(from CSaleDocItem si where si.SaleDoc.ID=ci.id and si.RefDocID IN({refDocIDs}))"),
					true
				);
			}
			string docCnd1 = Condition.Merge(docCnd, Condition.Make(" ci.GenericDoc.DocDate", xStartDocDate, xEndDocDate), true);
			string sqlQuery = " select ci.GenericDoc.DocNo, ci.GenericDoc.DocDate, Customer.Name,Customer.ID ,ci.PersistPayableAmount, ci.Paid,ci.id,Agent.Name,ci.DebitPayable,ci.PersistPayableAmount,ci.GenericDoc.DocStatus,Customer.SubSb.ID  from " + SaleDocTypeFactory.InvoiceType + " ci left join ci.Customer Customer left join ci.Agent Agent where " + docCnd1 + " order by Customer.Name,ci.GenericDoc.DocDate,ci.GenericDoc.DocNo ";
			// When a sale order range was given but matched no order, the invoice query is skipped
			// and the report comes out empty.
			IList list = !CalrenorOther.Empty(saleOrderCnd) && CalrenorOther.Empty(refDocIDs)
				? new List<object>()
				: session.GetList(sqlQuery);

			var data = new ArrayList();
			var avgList = new List<object>();
			var customerList = new ArrayList();
			// Row indexes: 0 number, 1 date, 2 customer name, 3 customer ID, 4 persisted payable
			// amount, 5 paid, 6 invoice ID, 7 agent name, 8 debit payable, 9 persisted amount
			// again, 10 status, 11 customer SubSb ID.
			foreach(Array x in list) {
				var pr = new ArrayList();
				string lstCashDate = "-";
				int delay = 0;
				int docId = GetIntArrayValue(x, 6);
				string docDate = GetStringArrayValue(x, 1);
				double factorPayment = GetDoubleArrayValue(x, 8);
				double persistAmount = GetDoubleArrayValue(x, 9);
				var docStatus = GetIntArrayValue(x, 10);
				var subsID = CPersistable.Get<CSubSb>(GetIntArrayValue(x, 11));
				var docPreRcvAmt = 0.0;
				// For DocStatus 1, the pre-receipt balance comes from the treasury's pre-receipt
				// account. It is the smaller of the sign-flipped balance up to the invoice date
				// and the one up to a fixed far end date. Otherwise it is the persisted amount
				// minus DebitPayable.
				if(docStatus == 1) {
					var preRcvAccount = CTreasuryMgr.Instance().PreRcvAccount;
					if(preRcvAccount != null) {
						var docPreRcvUsed = preRcvAccount.GetRemain(session, subsID, "1300/00/00", docDate, null) * -1;
						var docPreRcvRemain = preRcvAccount.GetRemain(session, subsID, "1300/00/00", "1999/99/99", null) * -1;
						docPreRcvAmt = Math.Min(docPreRcvUsed, docPreRcvRemain);
					}
				} else {
					docPreRcvAmt = persistAmount - factorPayment;
				}
				// Example: persisted 1000, debit payable 800, paid 300 and another status give a
				// pre-receipt of 200, collected 500 and remaining 500.
				double rcvAmtFact = GetDoubleArrayValue(x, 5) + docPreRcvAmt;
				double rcvAmtRemain = GetDoubleArrayValue(x, 4) - rcvAmtFact;
				if(rcvAmtFact != 0) {
					// The pre-receipt is counted as collected on the invoice date. The last
					// collection date is taken before the remaining amount is added as if due
					// today, so that open balance never becomes the last receipt date.
					var rcvPayList = RcvPayList(session, docId);
					rcvPayList.Add(new object[] { docPreRcvAmt, docDate });
					lstCashDate = RcvPayLastDateList(rcvPayList);
					var delayAmounts = new List<object>();
					if(rcvAmtRemain > 0) {
						rcvPayList.Add(new object[] { rcvAmtRemain, CalrenorDateTime.ShamsiToday() });
					}
					foreach(Array resultRcvPay in rcvPayList) {
						var cashDate = GetStringArrayValue(resultRcvPay, 1);
						// Delay is the BetwDate count minus one, so a count of 5 gives 4 days.
						// Each delay is paired with its amount for weighting.
						string daysText = CalrenorDateTime.BetwDate(docDate, cashDate, false).ToString();
						int days = int.Parse(daysText) - 1;

						pr.Add(days);
						delayAmounts.Add(new object[] { days, GetDoubleArrayValue(resultRcvPay, 0) });
					}
					double avg = Avg(xAvgType, delayAmounts);
					data.Add(
						new
						{
							DocNo = GetIntArrayValue(x, 0),
							DocDate = GetStringArrayValue(x, 1),
							CustomerName = GetStringArrayValue(x, 2),
							CustomerId = GetIntArrayValue(x, 3),
							FactorAmount = GetDoubleArrayValue(x, 4),
							RcvAmount = rcvAmtFact,
							Agent = GetStringArrayValue(x, 7),
							RcvLastDate = lstCashDate,
							Delay = avg,
							Remain = rcvAmtRemain
						}
					);
					// The invoice's own average delay is stored with the invoice amount, which is
					// the weight RptAccDemand uses for the report-wide average.
					avgList.Add(new object[] { avg, GetDoubleArrayValue(x, 4) });
				} else {
					// Nothing collected: the delay runs from the invoice date to today.
					string daysText = CalrenorDateTime.BetwDate(GetStringArrayValue(x, 1), CalrenorDateTime.ShamsiToday(), false).ToString();
					delay = int.Parse(daysText) - 1;
					avgList.Add(new object[] { delay, GetDoubleArrayValue(x, 4) });
					data.Add(
						new
						{
							DocNo = GetIntArrayValue(x, 0),
							DocDate = GetStringArrayValue(x, 1),
							CustomerName = GetStringArrayValue(x, 2),
							CustomerId = GetIntArrayValue(x, 3),
							FactorAmount = GetDoubleArrayValue(x, 4),
							RcvAmount = rcvAmtFact,
							Agent = GetStringArrayValue(x, 7),
							RcvLastDate = lstCashDate,
							Delay = delay,
							Remain = rcvAmtRemain
						}
					);
				}
				// A distinct list of names. RptAccDemand uses a count of one to switch to a
				// single-customer layout.
				if(!customerList.Contains(GetStringArrayValue(x, 2))) {
					customerList.Add(GetStringArrayValue(x, 2));
				}
			}
			session.Close();

			return new RptAccountDemand(data, customerList, avgList);
		}

		/// <summary>
		/// The receipts paid to the document (its treasury subject items), oldest first: one row {amount, date} each.
		/// </summary>
		private List<object[]> RcvPayList(DBSession session, int docId) {
			// The date is selected as the second column because RcvPayLastDateList and
			// RptAccDemandData read it from index 1 and the amount from index 0.
			return CPersistable.GetList<object[]>(session, typeof(CRcvSbjItem), new QueryParam {
				Select = "{0}.Amount, {0}.RcvPay.GenericDoc.DocDate",
				Condition = Condition.MakeNumeric("{0}.SubjDocID", docId, false) + " order by {0}.RcvPay.GenericDoc.DocDate"
			});
		}

		/// <summary>
		/// Dates are compared as strings, which orders them correctly only while every date has the
		/// same zero-padded year/month/day width. An empty list returns the starting value.
		/// </summary>
		private string RcvPayLastDateList(IList rcvPayList) {
			string lastDate = "1300/01/01";
			foreach(var objs in rcvPayList) {
				string cashDate = GetStringArrayValue((Array)objs, 1);
				if(lastDate.CompareTo(cashDate) < 0) {
					lastDate = cashDate;
				}
			}
			return lastDate;
		}

		/// <summary>
		/// Each entry holds a delay at index 0 and an amount at index 1. "arAvg" gives the plain
		/// mean, and any other type weights each delay by its amount. Delays 10 and 30 with amounts
		/// 100 and 300 give 20 plain and (1000+9000)/400 = 25 weighted. An empty list gives 0.
		/// </summary>
		private double Avg(string avgType, IList list) {
			double result = 0;
			double total = 0;
			double weight;
			double weightTotal = 0;
			if(list.Count != 0) {
				if(avgType == "arAvg") {
					foreach(object[] o in list) {
						total += double.Parse(o[0].ToString());
					}
					result = total / list.Count;
				} else {
					foreach(object[] s in list) {
						weight = GetDoubleArrayValue(s, 1);
						var delay = double.Parse(s[0].ToString());
						total += (delay * weight);
						weightTotal += weight;
					}
					result = total / weightTotal;
				}
			}
			return result;
		}

		public CReport2 RptAccDemand(string xCustomerCnd, string xAgentCnd, string xDocKindCnd, string xStartDocDate, string xEndDocDate, int xStartDocNo, int xEndDocNo, string xStartSaleOrderNo, string xEndSaleOrderNo, string xAvgType, RptAccountDemand xData = null) {
			// Data passed in with RptData set is reused as is. Otherwise it is queried again from
			// the same filters.
			if(xData?.RptData == null) {
				xData = RptAccDemandData(xCustomerCnd, xAgentCnd, xDocKindCnd, xStartDocDate, xEndDocDate, xStartDocNo, xEndDocNo, xStartSaleOrderNo, xEndSaleOrderNo, xAvgType);
			}
			string fromDate = "از تاريخ ".Translate() + xStartDocDate + " تا ".Translate() + xEndDocDate;
			string avrtype = (xAvgType == "arAvg" ? "ميانگين حسابي".Translate() : "ميانگين موزون".Translate()) + " تأخيرها ".Translate();
			var report = new CReport2();
			// With only one customer, that customer is shown in a group header instead of a
			// column.
			if(xData.CustomerList.Count == 1) {
				report.AddGroup("CustomerId", "\"" + "مشتري".Translate() + ": \" + GetData(\"CustomerName\") ", true, true);
			}

			// The footer figure averages the per-invoice delays in avgList with the same average
			// type. In weighted mode each invoice counts by its amount.
			var avg = Avg(xAvgType, xData.AvgList);

			// An agent column on a multi-customer report is laid out landscape.
			// SetPageOrientationByColumnsSize is called afterwards with the full column set.
			report.Orientation = UseSaleAgent && xData.CustomerList.Count != 1
				? StiPageOrientation.Landscape
				: StiPageOrientation.Portrait;
			report.SetBodyFont(FontSize.Small);
			report.ReportTitle = "گزارش دوره وصول مطالبات".Translate();
			report.AddText("columnHeader", EReportCellType.DetailColumn, fromDate, 0, 1, report.PageWidth, ETextAnchor.Start, ContentAlignment.MiddleCenter, false);
			report.AddColumn(EReportCellType.Count, "", "رديف".Translate(), 11, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Sum);
			if(xData.CustomerList.Count != 1) {
				report.AddColumn(EReportCellType.DetailColumn, "", "مشتري".Translate(), 40, true, "CustomerName", ContentAlignment.TopRight, false, false, EAggType.Sum);
			}

			if(UseSaleAgent) {
				report.AddColumn(EReportCellType.DetailColumn, "", "عامل فروش".Translate(), 40, true, "Agent", ContentAlignment.TopCenter, false, false, EAggType.Sum);
			}
			report.AddColumn(EReportCellType.Count, "فاكتور".Translate(), "شماره".Translate(), 15, false, "DocNo", ContentAlignment.TopCenter, false, false, EAggType.Sum);
			report.AddColumn(EReportCellType.DetailColumn, "فاكتور".Translate(), "تاريخ".Translate(), 18, false, "DocDate", ContentAlignment.TopCenter, false, false, EAggType.Sum);
			report.AddColumn(EReportCellType.FloatDetailColumn, "فاكتور".Translate(), "مبلغ".Translate(), 24, false, "FactorAmount", ContentAlignment.TopRight, true, true, EAggType.Sum);
			report.AddColumn(EReportCellType.DetailColumn, "وصول".Translate(), "آخرين".Translate(), 18, false, "RcvLastDate", ContentAlignment.TopCenter, false, false, EAggType.Sum);
			report.AddColumn(EReportCellType.FloatDetailColumn, "وصول".Translate(), "مبلغ".Translate(), 24, false, "RcvAmount", ContentAlignment.TopRight, true, true, EAggType.Sum);
			report.AddColumn(EReportCellType.FloatDetailColumn, "وصول".Translate(), "مانده".Translate(), 24, false, "Remain", ContentAlignment.TopRight, true, true, EAggType.Sum);
			report.AddColumn(EReportCellType.FloatDetailColumn, "وصول".Translate(), "تاخير".Translate(), 15, false, "Delay", ContentAlignment.TopRight, false, false, EAggType.Sum);
			// The footer label sits right of x 26 and the average value fills the 26 units before
			// it, both on row 2.
			report.AddText("reportfooter", EReportCellType.DetailColumn, "             =    " + avrtype, 26, 2, 50, ETextAnchor.Middle, ContentAlignment.TopLeft, false);
			report.AddText("reportfooter", EReportCellType.FloatDetailColumn, avg.ToString(), 0, 2, 26, ETextAnchor.Middle, ContentAlignment.TopLeft, false).TextFont = report.ValueFont;
			report.SetPageOrientationByColumnsSize();
			report.DataSource = xData.RptData;
			return report;
		}
	}
}
