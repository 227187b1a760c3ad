/*
 * Builds the printable treasury reports for receipts, payments and payment permits, and creates
 * status-change events for paid cheques and bank notes. Each report method fills a new CReport2 in
 * a fixed order: page settings and fonts, then header texts, then columns, then footers, then
 * column sizing, and sets DataSource last. The event factories come in pairs. The overload without
 * a DBSession runs the session-taking overload inside its own session. The session overload finds
 * the last pay event for the document, picks the event class from the requested status, reloads
 * the document in that session, copies the reference document and kind, and assigns a document
 * number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Stimulsoft.Report.Components;
using static Solvorio.Kernel.CurrencyUtility;
using static Solvorio.Kernel.CKernelMgr;

namespace Solvorio.Treasury
{
	public partial class CTreasuryMgr
	{
		#region Report Generation Methods

		/// <summary>
		/// Builds one confirmation layout for both receipts and payments. The runtime type (CRcv or
		/// CPay) picks the wording, the number setting and the footer total path. The rows come
		/// from xRcvPay.DocItems.
		/// </summary>
		public CReport2 RptRcvConfirmation(CRcvPay xRcvPay, long xCode)
		{
			CReport2 r = new CReport2
			             {
				             ReportName = "RptRcvConfirmation",
				             ReportTitle = "تاييديه دريافت".Translate(),
				             PaperKind = PaperKind.A4,
				             Orientation = StiPageOrientation.Portrait
			             };
			r.SetHeaderFont(FontSize.Medium);
			r.SetBodyFont(FontSize.Medium);

			// i counts header rows. Each ++i opens a new row, and the call after it reuses i to
			// put the value on the same row. For example, the date is on row 1, the code is on row
			// 2 when xCode is non-zero, and the document number is on row 2 or 3.
			int i = 0;
			r.AddText("columnHeader", EReportCellType.Value, "تاريخ:".Translate(), 35, ++i, 15, ETextAnchor.ColumnStart, ContentAlignment.MiddleRight);
			((StiText)r.AddText("columnHeader", EReportCellType.Value, CalrenorDateTime.ShamsiToday(), 0, i, 35, ETextAnchor.ColumnStart, ContentAlignment.MiddleLeft)).Font = r.ValueFont;
			// A zero xCode means there is no confirmation code, so the code is neither stored nor
			// printed.
			if (xCode != 0)
			{
				// Building the report also stores the code as a parameter, under a different key
				// for receipts and payments.
				Param.SetParam(xRcvPay is CRcv ? "RcvConfirmCodeRcv" : "RcvConfirmCodePay", xCode.ToString());
				r.AddText("columnHeader", EReportCellType.Value, "شماره:".Translate(), 35, ++i, 15, ETextAnchor.ColumnStart, ContentAlignment.MiddleRight);
				r.AddValue("columnHeader", EReportCellType.Value, xCode.ToString(), 0, i, 35, ETextAnchor.ColumnStart, ContentAlignment.MiddleLeft, false, true);
			}
			// && binds tighter than ||, so this reads: a receipt whose number is not suppressed,
			// or a payment whose number is not suppressed.
			if (xRcvPay is CRcv && !Instance().IgnorePrintRcvNo || xRcvPay is CPay && !Instance().IgnorePrintPayNo)
			{
				r.AddText("columnHeader", EReportCellType.Value, "شماره {0}:".Translate(xRcvPay.DocTypeTitle), 15, ++i, 35, ETextAnchor.ColumnStart, ContentAlignment.MiddleRight);
				r.AddValue("columnHeader", EReportCellType.Value, xRcvPay.DocNo.ToString(), 0, i, 35, ETextAnchor.ColumnStart, ContentAlignment.MiddleLeft, false, true);
			}

			// The sentence is built from pieces. The preposition and verb are chosen by receipt or
			// payment, the counterparty name SubSbName goes in the middle, and the text spans the
			// full page width.
			r.AddText("columnHeader", EReportCellType.Value, "مبالغ زير".Translate() + (xRcvPay is CRcv ? " از ".Translate() : " به ".Translate()) + xRcvPay.SubSbName + (xRcvPay is CRcv ? " دريافت ".Translate() : " پرداخت ".Translate()) + "گرديد".Translate(), 0, ++i,
			          r.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleRight);

			r.AddColumn(EReportCellType.Running, "", "رديف".Translate(), 10, false, "dataBand.LineNumber", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.Value, "", "روش".Translate(), 30, false, "MethodDsc", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.Value, "", "شرح".Translate(), 50, true, "Comments", ContentAlignment.TopRight);
			// The due-date column appears only when at least one item is a cheque. If DocItems is
			// null, ?. gives null, and == true turns that into false.
			if (xRcvPay.DocItems?.Any(x => x is CChq || x is CPayChq) == true)
				r.AddColumn(EReportCellType.Value, "", "سررسيد".Translate(), 18, true, "DueDate", ContentAlignment.TopRight);
			// With multi-currency on, a currency symbol column is added and the amount column
			// binds AmountAsBaseCurrency, so every row shows the base-currency value. Otherwise it
			// binds Amount.
			bool useMulti = CKernelMgr.Instance().UseMultiCurrency;
			if (useMulti)
				r.AddColumn(EReportCellType.Value, "", "ارز".Translate(), 10, true, "CurrencyAmountSymbol", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.ValueAmount, "", "مبلغ".Translate(), 30, false, useMulti ? "AmountAsBaseCurrency" : "Amount", ContentAlignment.TopRight);

			// The total in words comes from SumDocs on the object passed in, while the numeric
			// footer binds a data path resolved at render time.
			string baseCurrencyText = xRcvPay.SumDocs.Number2Alpha() + BaseCurrencyTitle;
			// Footer layout from the right: the label takes the last 10 units, the words fill x=30
			// up to PageWidth-10, and the number takes 0..30. With PageWidth 190, the words span
			// 30..180.
			r.AddText("columnFooter", EReportCellType.Value, "جمع".Translate(), r.PageWidth - 10, 1, 10, ETextAnchor.Center, ContentAlignment.MiddleRight, true).TextFont = r.ValueFont;
			r.AddText("columnFooter", EReportCellType.Value, baseCurrencyText, 30, 1, r.PageWidth - 30 - 10, ETextAnchor.Center, ContentAlignment.MiddleRight, true).TextFont = r.ValueFont;
			r.AddValue("columnFooter", EReportCellType.ValueAmount, xRcvPay is CRcv ? "GenericDoc.ParentDoc.SumRcvDocAmount" : "GenericDoc.ParentDoc.SumPayDocAmount", 0, 1, 30, ETextAnchor.Center, ContentAlignment.MiddleRight, true, true);
			r.AddText("reportFooter", EReportCellType.Value, "امضاء دريافت كننده".Translate(), 0, 2, r.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleRight);

			// Called after every column is added, so the sizing sees the full column set.
			r.SetColumnsSizeByPageSize();

			r.DataSource = xRcvPay.DocItems;
			return r;
		}

		/// <summary>
		/// Lists the subject items of a payment with the recipient fields bound through SubSb. The
		/// header values bind RcvPay.* paths from the data; xPay itself is read only for its title,
		/// its comments check and its item list.
		/// </summary>
		public CReport2 RptPayPrintSbj(CPay xPay)
		{
			CReport2 r = new CReport2
			             {
				             ReportName = "PaySbj",
				             ReportTitle = xPay.DocTypeTitle,
				             Orientation = StiPageOrientation.Landscape
			             };
			r.AddText("columnHeader", EReportCellType.Value, "تاريخ:".Translate(), 35, 2, 12, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("columnHeader", EReportCellType.Value, "RcvPay.DocDate", 7, 2, 28, ETextAnchor.Center, ContentAlignment.MiddleRight, false, true);

			r.AddText("columnHeader", EReportCellType.Value, "شماره:".Translate(), r.PageWidth - 12, 2, 12, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("columnHeader", EReportCellType.Value, "RcvPay.DocNo", r.PageWidth - 12 - 28, 2, 28, ETextAnchor.Center, ContentAlignment.MiddleRight, false, true);

			// The comment row (row 3) is added only when the payment has comments, so row 3 may be
			// absent.
			if (!xPay.Comments.Empty())
			{
				r.AddText("columnHeader", EReportCellType.Value, "توضيح:".Translate(), r.PageWidth - 12, 3, 12, ETextAnchor.Center, ContentAlignment.MiddleRight);
				r.AddValue("columnHeader", EReportCellType.Value, "RcvPay.Comments", 0, 3, r.PageWidth - 12, ETextAnchor.Center, ContentAlignment.MiddleRight, false, true);
			}

			r.AddColumn(EReportCellType.Running, "", "رديف".Translate(), 9, false, "ItemNo", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.Value, "", "كد".Translate(), 20, false, "SubSb.Code", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.Value, "", "نام".Translate(), 40, false, "SubSb.Name", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.Value, "", "شرح".Translate(), 90, false, "Comments", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.Value, "", "شناسه/كد ملي".Translate(), 30, false, "SubSb.SSN", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.Value, "", "شبا".Translate(), 40, false, "SubSb.IBNO", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.ValueAmount, "", "مبلغ".Translate(), 35, false, "Amount", ContentAlignment.TopRight);
			// Called after all columns are added, so it works from their total width.
			r.SetPageOrientationByColumnsSize();

			r.DataSource = xPay.PaySbjItems;

			return r;
		}

		/// <summary>
		/// Loads the permits by ID, flattens their items into one list, and groups the rows by
		/// permit document number. A null or empty ID list returns a configured report with no data
		/// source.
		/// </summary>
		public CReport2 PrintPayPermit(IEnumerable<int> xPayPermitIDs, bool isPortrate)
		{
			CReport2 r = new CReport2
			             {
				             ReportName = "PayPermit",
				             HasOwnerName = true,
				             ReportTitle = "مجوز پرداخت".Translate(),
				             Alignment = EAlignment.Center,
				             Orientation = isPortrate ? StiPageOrientation.Portrait : StiPageOrientation.Landscape
			             };
			// Count() enumerates the sequence once here, and the query below enumerates it again.
			if (xPayPermitIDs == null || xPayPermitIDs.Count() == 0)
			{
				return r;
			}

			// The ID filter is combined with ordering by document number, so the permits, and
			// therefore the groups, come out in DocNo order.
			IList<CPayPermit> payPermits = CPersistable.GetXList<CPayPermit>(Condition.MakeInNumeric("{0}", xPayPermitIDs) + " Order by {0}.GenericDoc.DocNo");
			if (payPermits == null)
				return r;

			bool useMulti = CKernelMgr.Instance().UseMultiCurrency;
			bool usePlace = CKernelMgr.Instance().UsePlace;
			bool useProject = CKernelMgr.Instance().UseProject;

			var data = new ArrayList();
			// Within each permit, items are ordered by ItemNo. The anonymous objects keep the
			// source property names, so bindings such as "ItemNo" and "PayPermit.DocNoKind"
			// resolve against them.
			foreach (CPayPermitItem item in payPermits.SelectMany(c => c.Items.OrderBy(i => i.ItemNo)))
			{
				data.Add(new
				         {
					         item.PayPermit,
					         item.DocNo,
					         item.ItemNo,
					         item.SubSbCodeName,
					         item.SbjName,
					         item.PlaceName,
					         item.CenterName,
					         item.ProjectName,
					         item.Comments,
					         item.Amount,
					         item.PaidAmount,
					         item.RemainedAmount,
					         item.CurrentCurrencyTitle
				         });
			}

			r.SetHeaderFont(FontSize.Small);
			r.SetBodyFont(FontSize.Small);

			// Groups the rows by DocNo and makes that first group (index 0) the paging group.
			r.AddGroup("DocNo");
			r.PagingGroupIndex = 0;

			// HeaderCol2X is the x position of the right-hand label column: 173 in portrait and
			// 260 in landscape. The other header fields sit at fixed offsets to its left. In
			// portrait the number value is at 163, the reference label at 148 and the reference
			// value at 118..148.
			int HeaderCol2X = isPortrate ? 173 : 260;
			const int Header2Width = 30;
			int headerY;

			headerY = 0;

			// ++headerY sets the row to 1. The number, reference and date fields below reuse
			// headerY without incrementing, so they share row 1 with this empty full-width text.
			r.AddText("PageHeader", EReportCellType.Value, "", 0, ++headerY, r.PageWidth, ETextAnchor.ColumnEnd, ContentAlignment.MiddleCenter, true).GrowToBottom = true;


			r.AddText("PageHeader", EReportCellType.Value, "شماره :".Translate(), HeaderCol2X, headerY, 15, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("PageHeader", EReportCellType.Value, "PayPermit.DocNoKind", HeaderCol2X - 10, headerY, 10, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddText("PageHeader", EReportCellType.Value, "عطف :".Translate(), HeaderCol2X - 25, headerY, 15, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("PageHeader", EReportCellType.Value, "PayPermit.DocRefNo", HeaderCol2X - 55, headerY, 30, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddText("PageHeader", EReportCellType.Value, "تاريخ :".Translate(), 20, headerY, 15, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("PageHeader", EReportCellType.Value, "PayPermit.DocDate", 0, headerY, 20, ETextAnchor.Center, ContentAlignment.MiddleRight);
			headerY++;


			r.AddText("PageHeader", EReportCellType.Value, "گيرنده :".Translate(), HeaderCol2X, headerY, 15, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("PageHeader", EReportCellType.Value, "PayPermit.SubSbCodeName", HeaderCol2X - 80, headerY, 80, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddText("PageHeader", EReportCellType.Value, "وضعيت :".Translate(), 20, headerY, 15, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("PageHeader", EReportCellType.Value, "PayPermit.DocStatusTitle",0, headerY, 20, ETextAnchor.Center, ContentAlignment.MiddleRight);
			headerY++;

			r.AddText("PageHeader", EReportCellType.Value, "مبلغ :".Translate(), HeaderCol2X, headerY, 15, ETextAnchor.Center, ContentAlignment.MiddleRight);
			// The value sits just left of the label, 30 units wide, and the amount in words fills
			// 0..HeaderCol2X-30.
			r.AddValue("PageHeader", EReportCellType.ValueAmount, "PayPermit.SaveAmount", HeaderCol2X - Header2Width, headerY, 30, ETextAnchor.Center, ContentAlignment.MiddleRight);
			// The words are computed inside a report expression at render time. GetData reads the
			// row's permit amount, Convert.ToInt64 makes it a whole number, and the base currency
			// title is appended.
			r.AddValue("PageHeader", EReportCellType.Value, "Solvorio.Common.CalrenorOther.Number2Alpha(System.Convert.ToInt64(GetData(\"PayPermit.SaveAmount\"))) + \" \"+ Solvorio.Kernel.CurrencyUtility.BaseCurrencyTitle", 0, headerY,
			           HeaderCol2X - Header2Width, ETextAnchor.Center, ContentAlignment.MiddleRight);
			headerY++;

			r.AddText("PageHeader", EReportCellType.Value, "پرداختي :".Translate(), HeaderCol2X, headerY, 15, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("PageHeader", EReportCellType.ValueAmount, "PayPermit.SavePaidAmount", HeaderCol2X - Header2Width, headerY, 30, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("PageHeader", EReportCellType.Value, "Solvorio.Common.CalrenorOther.Number2Alpha(System.Convert.ToInt64(GetData(\"PayPermit.SavePaidAmount\"))) + \" \"+ Solvorio.Kernel.CurrencyUtility.BaseCurrencyTitle", 0, headerY,
			           HeaderCol2X - Header2Width,
			           ETextAnchor.Center, ContentAlignment.MiddleRight);
			headerY++;

			r.AddText("PageHeader", EReportCellType.Value, "مانده :".Translate(), HeaderCol2X, headerY, 15, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("PageHeader", EReportCellType.ValueAmount, "PayPermit.RemainedAmount", HeaderCol2X - Header2Width, headerY, 30, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("PageHeader", EReportCellType.Value, "Solvorio.Common.CalrenorOther.Number2Alpha(System.Convert.ToInt64(GetData(\"PayPermit.RemainedAmount\"))) + \" \"+ Solvorio.Kernel.CurrencyUtility.BaseCurrencyTitle", 0, headerY,
			           HeaderCol2X - Header2Width,
			           ETextAnchor.Center, ContentAlignment.MiddleRight);
			headerY++;

			// The comments value spans from 0 up to the label column, using the full width left of
			// it.
			r.AddText("PageHeader", EReportCellType.Value, "توضيحات :".Translate(), HeaderCol2X, headerY, 15, ETextAnchor.Center, ContentAlignment.MiddleRight);
			r.AddValue("PageHeader", EReportCellType.Value, "PayPermit.Comments", 0, headerY, HeaderCol2X, ETextAnchor.Center, ContentAlignment.MiddleRight);

			r.AddColumn(EReportCellType.Value, "", "رديف".Translate(), 10, false, "ItemNo", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.Value, "", "گيرنده".Translate(), isPortrate ? 40 : 50, false, "SubSbCodeName", ContentAlignment.TopRight);
			// With place shown, the subject and description columns each give up width to make
			// room for it. Portrait with place gives 10+40+35+25+50+25 = 185 before project and
			// currency, and portrait without place gives 10+40+45+60+25 = 180.
			// SetColumnsSizeByPageSize rescales these later.
			r.AddColumn(EReportCellType.Value, "", "موضوع".Translate(), usePlace ? 35 : 45, false, "SbjName", ContentAlignment.TopRight);
			if (usePlace)
				r.AddColumn(EReportCellType.Value, "", "محل".Translate(), isPortrate ? 25 : 30, false, "PlaceName", ContentAlignment.TopRight);
			if (useProject)
				r.AddColumn(EReportCellType.Value, "", "پروژه".Translate(), isPortrate ? 25 : 30, false, "ProjectName", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.Value, "", "شرح".Translate(), isPortrate ? (usePlace ? 50 : 60) : (usePlace ? 70 : 90), false, "Comments", ContentAlignment.TopRight);
			if (useMulti)
				r.AddColumn(EReportCellType.Value, "", "ارز".Translate(), 8, false, "CurrentCurrencyTitle", ContentAlignment.TopRight);
			r.AddColumn(EReportCellType.ValueAmount, "", "مبلغ".Translate(), 25, false, "Amount", ContentAlignment.TopRight, true);
			// The paid and remaining columns exist only in landscape, where the wider page holds
			// them.
			if (!isPortrate)
			{
				r.AddColumn(EReportCellType.ValueAmount, "", "پرداختي".Translate(), 25, false, "PaidAmount", ContentAlignment.TopRight, true);
				r.AddColumn(EReportCellType.ValueAmount, "", "مانده".Translate(), 25, false, "RemainedAmount", ContentAlignment.TopRight, true);
			}

			r.SetColumnsSizeByPageSize();

			r.DataSource = data;

			return r;
		}
		#endregion

		#region Isolate from Payment Exentions

		/// <summary>
		/// Opens a session for a single call and closes it in finally, even when the inner factory
		/// throws.
		/// </summary>
		public CPayChqEvent PayChqEventFactory(ERcvPayDocDueableStatus xStatus, CPayChq chq, string docdate = "")
		{
			DBSession dbs = new DBSession();
			try
			{
				return PayChqEventFactory(dbs, xStatus, chq, docdate);
			}
			finally
			{
				dbs.Close();
			}
		}

		/// <summary>
		/// Returns null when the cheque has no earlier pay event. Otherwise it returns a new,
		/// unsaved event: CPayChqDraw for Drawed, and CPayChqCancel for Returned or Endorsed. Any
		/// other status throws.
		/// </summary>
		public CPayChqEvent PayChqEventFactory(DBSession dbs, ERcvPayDocDueableStatus xStatus, CPayChq chq,
		                                       string docdate = "")
		{
			// The last pay event supplies RefDoc and DocKind for the new event.
			IFinDoc payEvent = CKernelMgr.Instance().GetLastPayEvent(chq, dbs);
			if (payEvent == null)
			{
				return null;
			}

			CPayChqEvent newChqEvent;
			switch (xStatus)
			{
				case ERcvPayDocDueableStatus.Drawed:
					///وصول شده
					newChqEvent = new CPayChqDraw
					              {
						              DocDate = CalrenorDateTime.ShamsiToday()
					              };
					break;
				case ERcvPayDocDueableStatus.Returned:
				case ERcvPayDocDueableStatus.Endorsed:
					///برگشت خورده/واگذار شده
					newChqEvent = new CPayChqCancel
					              {
						              DocDate = CalrenorDateTime.ShamsiToday()
					              };
					break;
				default:
					throw new Exception("Invalid Type");
			}

			// Need this due to a NHibernate bug in Session.Contains(instance)
			chq = CPersistable.GetX<CPayChq>(dbs, chq.ID);

			newChqEvent.Chq = chq;
			newChqEvent.DocStatus = EDocStatus.Approved;
			// The date defaults to today and is replaced by docdate only when docdate is
			// non-empty.
			newChqEvent.DocDate = CalrenorDateTime.ShamsiToday();
			newChqEvent.RefDoc = payEvent.GenericDoc;
			newChqEvent.DocKind = payEvent.DocKind;
			if (!docdate.Empty())
			{
				newChqEvent.DocDate = docdate;
			}
			// Called last, after Chq, RefDoc, DocKind and the final DocDate are set.
			newChqEvent.SetDocNoDocDate(dbs);

			return newChqEvent;
		}

		/// <summary>
		/// Same contract as the session overload, run inside a session that RunWithDBSession
		/// provides.
		/// </summary>
		public CBankNoteEvent BankNoteEventFactory(ERcvPayDocDueableStatus xStatus, CRcvPayDocDueable xRcvPayDoc, string docdate = "")
		{
			return CalrenorOther.RunWithDBSession(dbs => BankNoteEventFactory(dbs, xStatus, xRcvPayDoc, docdate));
		}

		/// <summary>
		/// Only Returned and Endorsed are accepted here, both mapped to CBankNoteCancel. Drawed
		/// falls to the default branch and throws. Returns null when there is no earlier pay event.
		/// </summary>
		public CBankNoteEvent BankNoteEventFactory(DBSession dbs, ERcvPayDocDueableStatus xStatus, CRcvPayDocDueable xRcvPayDoc, string docdate = "")
		{
			IFinDoc payEvent = Instance().GetLastPayBankNoteEvent(xRcvPayDoc, dbs);
			if (payEvent == null)
				return null;

			CBankNoteEvent newEvent;
			switch (xStatus)
			{
				case ERcvPayDocDueableStatus.Returned:
				case ERcvPayDocDueableStatus.Endorsed:
					///برگشت خورده
					newEvent = new CBankNoteCancel
								  {
									  DocDate = CalrenorDateTime.ShamsiToday()
							  };
					break;
				default:
					throw new Exception("Invalid Type");
			}

			// Need this due to a NHibernate bug in Session.Contains(instance)
			xRcvPayDoc = CPersistable.GetX<CRcvPayDocDueable>(dbs, xRcvPayDoc.ID);

			newEvent.Chq = xRcvPayDoc;
			// Unlike the cheque factory, DocDate is not reset here, so it keeps today's date from
			// the initializer unless docdate overrides it.
			newEvent.DocStatus = EDocStatus.Approved;
			newEvent.RefDoc = payEvent.GenericDoc;
			newEvent.DocKind = payEvent.DocKind;
			if (!docdate.Empty())
			{
				newEvent.DocDate = docdate;
			}
			newEvent.SetDocNoDocDate(dbs);

			return newEvent;
		}

		public IFinDoc GetLastPayBankNoteEvent(CRcvPayDocDueable xRcvPayDoc, bool excludeFinDoc = false)
		{
			return CalrenorOther.RunWithDBSession(dbs => GetLastPayBankNoteEvent(xRcvPayDoc, dbs, excludeFinDoc));
		}

		/// <summary>
		/// For a null or unsaved document, no query runs. Otherwise it takes the latest
		/// CBankNoteEvent for that document by highest ID.
		/// </summary>
		public IFinDoc GetLastPayBankNoteEvent(CRcvPayDocDueable xRcvPayDoc, DBSession xDbs, bool excludeFinDoc = false)
		{
			IFinDoc chqEvent = xRcvPayDoc == null || xRcvPayDoc.IsNew
							? null
							: CPersistable.GetX<CBankNoteEvent>(xDbs, $"{{0}}.Chq={xRcvPayDoc.ID} order by {{0}}.ID Desc");

			// When no bank note event is found, it falls back to loading the parent document of
			// the item's GenericDoc. With excludeFinDoc set, it returns null instead.
			return chqEvent ?? (excludeFinDoc ? null : xRcvPayDoc.GenericDoc.LoadParentDoc(xDbs, false, true));
		}

		#endregion

	}
}
