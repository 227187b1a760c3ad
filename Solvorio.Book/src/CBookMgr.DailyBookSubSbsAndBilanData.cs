/*
 * Builds the data and the layouts for three accounting books: a daily journal of ledger items, a
 * short per-subsidiary turnover summary, and a balance view model. Each report method takes an
 * optional list of rows already fetched and otherwise calls its matching data method with the same
 * filters. The data methods build a query condition string step by step with Condition.Merge, then
 * run it through a DBSession or CPersistable.GetList. The balance method fetches two sorted
 * turnover lists, one for the current span and one for the earlier span, and merge-joins them by
 * account key into one row per account. It then filters and regroups the rows and totals them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Resource;
using Stimulsoft.Report.Components;

namespace Solvorio.Book
{
    public partial class CBookMgr
    {
		/// <summary>
		/// Returns the general-ledger items that match the date range, document-number range,
		/// status bits, place and document-kind filters. Each filter is ANDed in (the true
		/// argument) only when it is given. The order by date, then document ID, then row number
		/// keeps each document's rows together and in sequence.
		/// </summary>
		public System.Collections.IList RptDailyGenLdItemData(int xFromDocNo, int xToDocNo, string xFromDocDate,
                                                           string xToDocDate, int xDocStatus,
                                                           string xPlaceCnd, string xDocKindCondition)
		{
            var userCnd = CGenLdItem.GetUserCondition("genLdItem");
            var dateCnd = Condition.Make("genLdItem.ItemDate",
                                                           xFromDocDate, xToDocDate);
			String cnd = Condition.Merge( userCnd,
                                        dateCnd, true);
            // When both numbers are zero, no document-number filter is applied.
            if ((xFromDocNo != 0) || (xToDocNo != 0))
				cnd = Condition.Merge(cnd, Condition.MakeNumeric("genLdItem.GenericDoc.GenNo",
				                                                    xFromDocNo.ToString(), xToDocNo.ToString()), true);

			// DocStatus is tested bitwise, so xDocStatus can carry several status bits and a
			// document matches if it has any of them; for example 3 matches a document with bit 1
			// or bit 2 set.
			if (xDocStatus > 0)
				cnd = Condition.Merge( cnd , "genLdItem.GenericDoc.DocStatus & " + xDocStatus.ToString() + " >0" , true );

			if (!CalrenorOther.Empty(xPlaceCnd))
				cnd = Condition.Merge( cnd , xPlaceCnd , true );

			// The access manager's document-kind restriction is merged on every call, whatever
			// xDocKindCondition holds.
			cnd = Condition.Merge(cnd, AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind"), true);

			// xDocKindCondition is a format string, and its {0} receives the document-kind path of
			// this query.
			if (!CalrenorOther.Empty(xDocKindCondition))
				cnd = Condition.Merge( cnd, String.Format(xDocKindCondition, "genLdItem.GenericDoc.DocKind"), true);

			var dbs = new DBSession(true, true);

            // The Where keyword is added only when some condition exists, so with no filters at
            // all the query is unfiltered.
            if (cnd != "")
				cnd = " Where " + cnd;
			String orderString = " order by genLdItem.ItemDate , genLdItem.GenericDoc.ID, genLdItem.RowNo";
			String queryString = "from CGenLdItem genLdItem";
			queryString += cnd;
			queryString += orderString;

			var list = dbs.GetList(queryString);
			dbs.Close();
			return list;
		}

        /// <summary>
        /// Lays out the daily journal report. It adds one or two centred header lines, then columns
        /// picked by the flags and by the account level, and ends with debit and credit money
        /// columns. When xData is null, the rows come from RptDailyGenLdItemData with the same
        /// filters.
        /// </summary>
        public CReport2 RptDailyGenLdItem(
            string xTitle, int xFromDocNo, int xToDocNo, string xFromDocDate, string xToDocDate,
            int xDocStatus,
            bool xShowSubSb, bool xShowCenter, bool xShowPlace, bool xShowDocRefNo,
            bool xGrouped, int xAccountLevel,
            string xPlaceCnd, string xPlaceTitle, bool xShowProject, StiPageOrientation xOrientation,
            string xDocKindCondition = null, System.Collections.IList xData = null)
        {
            if (xData == null)
                xData = RptDailyGenLdItemData(xFromDocNo, xToDocNo, xFromDocDate, xToDocDate, xDocStatus, xPlaceCnd, xDocKindCondition);

            String HeaderText = CalrenorString.ConcatNonEmpty(" ", 
                CalrenorString.FromToStr("تاريخ".Translate(), xFromDocDate, xToDocDate),
                CalrenorString.FromToStr("سند".Translate(), xFromDocNo, xToDocNo));
            String HeaderText2 = CalrenorString.ConcatNonEmpty(" ",
                xDocStatus>0 ? "وضعيت : ".Translate() + xDocStatus.GetFarsiBitwiseStatus() : null, xPlaceTitle);
			// A positive UseGenNo makes the document column read GenericDoc.GenNo instead of
			// GenLd.GenLdNo.
			var numFixedDigits = CKernelMgr.Instance().UseGenNo>0;

            var report = new CReport2("RptBooks") { ReportTitle = xTitle, Orientation = xOrientation };
            report.SetHeaderFont(FontSize.Fixed, null);
            report.SetBodyFont(FontSize.ExtraSmall);

            int creditDebitColumnWidth = 27;
            creditDebitColumnWidth = 25;
            report.SetHeaderFont(FontSize.ExtraSmall);
            report.SetBodyFont(FontSize.Tiny);
            // Grouping by date happens only for a span of more than one day with xGrouped set. The
            // group also becomes the paging group, and the check on Groups.Count below then leaves
            // out the separate date column.
            if ((xFromDocDate != xToDocDate) & xGrouped)
            {
                report.AddGroup("ItemDate", "ItemDate");
                report.PagingGroupIndex = 0;
            }
            report.AddText("columnHeader", EReportCellType.Text, HeaderText,
                           0, 1, report.PageWidth , ETextAnchor.PageWidth, ContentAlignment.TopCenter);
            if (!CalrenorOther.Empty(HeaderText2))
                report.AddText("columnHeader", EReportCellType.Text, HeaderText2,
                               0, 2, report.PageWidth, ETextAnchor.PageWidth, ContentAlignment.TopCenter);

            report.AddColumn(EReportCellType.LineNo, "", "رديف".Translate(), 10, false, "LineNumber");
			if (report.Groups.Count == 0)
				report.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 17, false, "ItemDate");
			if ( CKernelMgr.Instance().PrintGenLdNo )
                report.AddColumn(EReportCellType.LineNo, "", "سند".Translate(), 13, false, numFixedDigits ? "GenericDoc.GenNo" : "GenLd.GenLdNo");
			report.AddColumn(EReportCellType.LineNo, "", "رويداد".Translate(), 12, false, "GenericDoc.DocNo");
			// xAccountLevel is a set of flags. The ledger and account columns are tested
			// separately, so both, one or neither may appear.
			if (CalrenorOther.HasEnum(EAccountLevel.Ledger, xAccountLevel))
				report.AddColumn(EReportCellType.Text, "", "كل".Translate(), 32, false, "Account.Ledger.AccountCodeName");
			if (CalrenorOther.HasEnum(EAccountLevel.Acc, xAccountLevel))
				report.AddColumn(EReportCellType.Text, "", "معين".Translate(), 32, false, "AccountCodeName");
            if (xShowSubSb)
                report.AddColumn(EReportCellType.Text, "", "تفصيلي".Translate(), 32, false, "SubSbCodeName");
            if (xShowCenter)
                report.AddColumn(EReportCellType.LineNo, "", "م.ه".Translate(), 10, false, "CenterCode");
            if (xShowProject)
                report.AddColumn(EReportCellType.LineNo, "", "پروژه".Translate(), 10, false, "ProjectCode");
            if (xShowPlace)
                report.AddColumn(EReportCellType.LineNo, "", "محل".Translate(), 10, false, "PlaceCode");

			report.AddColumn(EReportCellType.Text, "", "شرح".Translate(), 50, true, "Dsc");
			if (xShowDocRefNo)
                report.AddColumn(EReportCellType.Text, "", "عطف".Translate(), 10, false, "DocRefNo");

			report.AddColumn(EReportCellType.Money, "", "بدهكار".Translate(), creditDebitColumnWidth,
                             false, "Debit", ContentAlignment.TopRight, true, true );
			report.AddColumn(EReportCellType.Money, "", "بستانكار".Translate(), creditDebitColumnWidth,
                             false, "Credit", ContentAlignment.TopRight, true, true);

            report.DataSource = xData;
            return report;
        }

        /// <summary>
        /// Totals debit and credit per subsidiary up to xToDate, grouped by subsidiary code and
        /// name, and then filters rows by the sign of the remain. Every {0} in the select,
        /// condition and grouping stands for the alias of the queried item.
        /// </summary>
        public System.Collections.IList RptBriefSubSbsData(string xToDate, bool xHasDebits, bool xHasCredits, bool xHasNoRemains,
                                                           string xSubSbCnd, string xPlaceCnd, string xExtraCnd, string xDocKindCnd)
		{
            // An empty xToDate drops the date bound. Otherwise the date is quoted through
            // HqlDateLiteral.
            var cnd = Condition.Merge(
                        CalrenorOther.Empty(xToDate) ? "" : "{0}.ItemDate <= " + HqlDateLiteral(xToDate),
						xSubSbCnd, xPlaceCnd, xExtraCnd,
							CGenLdItem.GetUserCondition("{0}"),
							CalrenorOther.Format(xDocKindCnd, "{0}.GenericDoc.DocKind")
						);
			var array = 
				CPersistable.GetList<object[], CGenLdItem>(new QueryParam() {
					Select = "{0}.SubSb.Code, {0}.SubSb.Name, sum({0}.Debit), sum({0}.Credit)",
					Condition = (cnd + " group by {0}.SubSb.Code, {0}.SubSb.Name order by ltrim({0}.SubSb.Code)"), // sub sb name for avoiding groupping by significant zeros
				}, false);

            // Each result row is an object array holding code, name, debit sum and credit sum, in
            // select order.
            System.Collections.IList list = new System.Collections.ArrayList();
			for(int i=0; i<array.Count; ++i){
				var turnItem = new CBriefTurnItem();
				turnItem.AccountCode1 = ((System.Array) array[i]).GetLongArrayValue(0);
				turnItem.AccountName1 = ((System.Array) array[i]).GetStringArrayValue(1);
				turnItem.Debit = ((System.Array) array[i]).GetDoubleArrayValue(2);
				turnItem.Credit = ((System.Array) array[i]).GetDoubleArrayValue(3);
				turnItem.Remain = turnItem.Debit - turnItem.Credit;
				// The remain is rounded before the sign tests, so a residue such as 0.3 becomes 0
				// and counts as no remain.
				turnItem.Remain = Math.Round(turnItem.Remain);
				// A debtor row (remain above 0) needs xHasDebits, a creditor row needs
				// xHasCredits, and a zero row needs xHasNoRemains. For example, Debit 500 and
				// Credit 200 give Remain 300: the first test needs xHasDebits, and the other two
				// pass because 300 >= 0 and 300 != 0.
				if (xHasDebits || turnItem.Remain <= 0)
					if (xHasCredits || turnItem.Remain >= 0)
						if (xHasNoRemains || turnItem.Remain != 0)
						{
                                list.Add(turnItem);
						}
            }
			return list;
		}

        /// <summary>
        /// Lays out the brief subsidiary report, fetching the rows through RptBriefSubSbsData when
        /// xData is null. The column indexes that AddColumn returns are stored in the report's Inc,
        /// Dec and plain remain index properties for the debit, credit and remain columns.
        /// </summary>
        public CReport2 RptBriefSubSbs(string xTitle, string xDate,
                                       bool xHasDebits, bool xHasCredits, bool xHasNoRemains,
                                       string xSubSbCnd, string xSubSbTitle, string xPlaceCnd, string xPlaceTitle,
                                       string xExtraCnd, string xDocKindCnd,
                                       System.Collections.IList xData )
        {
            if (xData == null)
                xData = RptBriefSubSbsData(xDate, xHasDebits, xHasCredits, xHasNoRemains, xSubSbCnd, xPlaceCnd, xExtraCnd, xDocKindCnd);

            // The subsidiary and place titles are joined with no separator, and each is added only
            // when its condition is non-empty.
            string sub = "";
            if (!CalrenorOther.Empty(xSubSbCnd))
				sub += xSubSbTitle;
			if (!CalrenorOther.Empty(xPlaceCnd))
				sub += xPlaceTitle;

			var rep = new CReport2("RptBooks") { ReportTitle = xTitle };
			if (!CalrenorOther.Empty(sub))
                rep.AddText("pageHeader", EReportCellType.Text, sub, 0, 1, rep.PageWidth, ETextAnchor.PageWidth, ContentAlignment.TopCenter);
            rep.AddText("columnHeader", EReportCellType.Text, "در تاريخ ".Translate() + xDate, 0, 1, rep.PageWidth, ETextAnchor.PageWidth, ContentAlignment.TopCenter);
            rep.AddColumn(EReportCellType.LineNo, "", "رديف".Translate(), 10, false, "LineNumber");
            rep.AddColumn(EReportCellType.LineNo, "", "شماره".Translate(), 18, false, "AccountCode1");
            rep.AddColumn(EReportCellType.Text, "", "شرح حساب".Translate(), 50, true, "AccountName1");
            rep.IncRemainColumnIndex = rep.AddColumn(EReportCellType.Money, "", "گردش بدهكار".Translate(), 30, false, "Debit", ContentAlignment.TopRight, true, true);
            rep.DecRemainColumnIndex = rep.AddColumn(EReportCellType.Money, "", "گردش بستانكار".Translate(), 30, false, "Credit", ContentAlignment.TopRight, true, true);
            rep.RemainColumnIndex = rep.AddColumn(EReportCellType.Money, "", "مانده".Translate(), 30, false, "Remain", ContentAlignment.TopRight, true, true);

			rep.DataSource = xData;
			return rep;
		}

        /// <summary>
        /// Wraps a date in single quotes and doubles any quote inside it, so x'y becomes 'x''y'. A
        /// null date gives ''.
        /// </summary>
        private static string HqlDateLiteral(string xDate)
        {
            return "'" + (xDate ?? "").Replace("'", "''") + "'";
        }

         /// <summary>
         /// Builds the balance view model. It fetches the turnovers inside the requested range and
         /// those before it at the same account level, sorted by code or by name. It merges the two
         /// lists into CBilanItem rows, decides which rows to show, and optionally rebuilds ledger
         /// rows from their visible accounts. It returns the rows, fourteen totals and the last
         /// merge keys.
         /// </summary>
         public ViewModel RptBilanData(
							int xStartGenNo, int xEndGenNo,
							string xDocKindCnd,
							string xStartDocDate, string xEndDocDate,
							bool xCurrentYearOnly,
							EBilanSize xBilanSize,
							int xAccountLevel,
							string xAccountCnd,
							int xDocStatus,
							string xAccDetailCnd,
							int? xExcludeJournalTypes,
							bool xOrderByCode,
							bool xNonZeroRemain)
        {
            var list = new List<CBilanItem>();
			// In sizes up to Sum4Column, this flag makes visibility depend on Debit and Credit
			// instead of CurDebit and CurCredit.
			bool addOldRemainTo4ColumnBilan = CKernelMgr.Instance().AddOldRemainTo4ColumnBilan;
			
			var curAccountCnd = xAccountCnd;
			curAccountCnd = xAccountCnd;
			var curCnd = Condition.Make("g.ItemDate", xStartDocDate, xEndDocDate);
			var oldCnd = "";

			// With a document-number range, the old span is the same date range with numbers below
			// xStartGenNo. For example, numbers 100 to 200 make old mean GenNo < 100. Without a
			// number range, old means dated before xStartDocDate.
			if ((xStartGenNo != 0) || (xEndGenNo != 0)) {
				oldCnd = Condition.Merge(curCnd, "d.GenNo < " + xStartGenNo.ToString(), true);
				curCnd = Condition.Merge(curCnd, Condition.MakeNumeric("d.GenNo", xStartGenNo, xEndGenNo), true);
            } else {
				oldCnd = "g.ItemDate < " + HqlDateLiteral(xStartDocDate);
			}
			
			// Old turnovers are further limited to dates on or after the current year's start
			// date.
			if (xCurrentYearOnly) {
				oldCnd = oldCnd + " and g.ItemDate >='" + CKernelMgr.Instance().CurrentYear.StartDate + "'";
			}
			
			// The same detail and journal-type condition is passed to both fetches, so old and
			// current turnovers are filtered alike.
			var accDetailCnd = Condition.Merge(xAccDetailCnd, 
			                                   CKernelMgr.Instance().GetJournalTypeCondition(xExcludeJournalTypes, xStartDocDate, xEndDocDate, "g.DocID", true), true);
			List<CAccTurn> curAccTurns =
				CKernelMgr.Instance().GetAccTurnsWithSubSb(xAccountLevel,
				                                            curCnd, xDocStatus, curAccountCnd, false,
				                                            accDetailCnd, xDocKindCnd, xOrderByCode);
			List<CAccTurn> oldAccTurns =
				CKernelMgr.Instance().GetAccTurnsWithSubSb(xAccountLevel,
				                                            oldCnd, xDocStatus, xAccountCnd, false,
				                                            accDetailCnd, xDocKindCnd, xOrderByCode);

			double SumOldRemainDebit = 0, SumOldRemainCredit = 0;
            double SumOldDebit = 0, SumOldCredit = 0,
                   SumDebit = 0, SumCredit = 0,
			       SumCurDebit = 0, SumCurCredit = 0,
			       SumRemainDebit = 0, SumRemainCredit = 0,
			       SumCurRemainDebit = 0, SumCurRemainCredit = 0,
			       SumFinDebit = 0, SumFinCredit = 0;
			string Level1Key = "";
			string Level2Key = "";
			string OldListLevel1Key = "";
			string OldListLevel2Key = "";
			
				int j = 0, i = 0;
				// Merge-join over the two lists. Both must be sorted by the same composite key
				// built below. Each pass advances the side whose key is smaller, or both sides on
				// a tie, and handles one account.
				while (i < curAccTurns.Count || j < oldAccTurns.Count) {
					// An exhausted list is padded with its last element so the key code below
					// still runs; the cmp override ensures that element's amounts are not used
					// again; an empty list gives an empty turn.
					var curAccTurn = i < curAccTurns.Count ? curAccTurns[i] : curAccTurns.LastOrDefault() ?? new CAccTurn();
					var oldAccTurn = j < oldAccTurns.Count ? oldAccTurns[j] : oldAccTurns.LastOrDefault() ?? new CAccTurn();
					// A level-1 row resets the level-2 key, so a ledger's key is "11///" and its
					// account's key is "11///1101", and the ledger sorts before its children.
					if (curAccTurn.Level == 1) {
						Level1Key = xOrderByCode ? (curAccTurn.AccCode).ToString() : curAccTurn.AccName;
						Level2Key = "";
					}
					else {
						Level2Key = xOrderByCode ? (curAccTurn.AccCode).ToString() : curAccTurn.AccName;
					}

					if (oldAccTurn.Level == 1)
					{
						OldListLevel1Key = xOrderByCode ? (oldAccTurn.AccCode).ToString() : oldAccTurn.AccName;
						OldListLevel2Key = "";
					}
					else
					{
						OldListLevel2Key = xOrderByCode ? (oldAccTurn.AccCode).ToString() : oldAccTurn.AccName;
					}

					// cmp < 0 marks an account that exists only in the old list, and cmp > 0 one
					// only in the current list. Once one list is used up, cmp is forced so that
					// the rest of the other list is consumed.
					int cmp;
					if (j >= oldAccTurns.Count)
						cmp = 1;
					else if (i >= curAccTurns.Count)
						cmp = -1;
					else
						cmp = (OldListLevel1Key + "///" + OldListLevel2Key).CompareTo(Level1Key + "///" + Level2Key);
					if (cmp < 0)
						++j;
					else if (cmp > 0)
						++i;
					else {
						++i;
						++j;
					}

					// Codes and names come from the side that supplied the key. The side not
					// consumed in this pass contributes zero amounts.
					var turn = cmp<0 ? oldAccTurn : curAccTurn;
					// Level-2 turns are skipped when xAccountLevel is 2, and level-1 turns are
					// skipped when it is 4.
					if (((xAccountLevel != 2) || (turn.Level != 2)) && ((xAccountLevel != 4) || (turn.Level != 1))) {
						
						var ti = new CBilanItem() {
							LedgerCode = turn.LedgerCode,
							LedgerName = turn.LedgerName,
							AccountCode = turn.AccCode,
							AccountName = turn.AccName,
							
							CurDebit = cmp >= 0 ? curAccTurn.Debit : 0,
							CurCredit = cmp >= 0 ? curAccTurn.Credit : 0,
							OldDebit = cmp <= 0 ? oldAccTurn.Debit : 0,
							OldCredit = cmp <= 0 ? oldAccTurn.Credit : 0,
						};
						// The visibility test reads the remain and Fin fields, so they are derived
						// from the four amounts before it runs.
						ti.CalcRemains();
						
						// Acc shows rows with a nonzero final figure. Sum4Column also shows rows
						// with old amounts or old remains. Every size up to Sum4Column shows rows
						// with current or total movement, depending on the flag. FinalRemain shows
						// any current or old figure. The <= tests rely on the order of the enum
						// values.
						ti.ShouldShow = ((xBilanSize == EBilanSize.Acc) && ((ti.FinDebit != 0) || (ti.FinCredit != 0)))
                                        || ((xBilanSize == EBilanSize.Sum4Column) && ((ti.OldDebit != 0) || (ti.OldCredit != 0) ||
							(ti.OldRemainDebit != 0) || (ti.OldRemainCredit != 0)))
							|| ((xBilanSize <= EBilanSize.Sum4Column) && !addOldRemainTo4ColumnBilan
							&& ((ti.CurDebit != 0) || (ti.CurCredit != 0)))
							|| ((xBilanSize<= EBilanSize.Sum4Column) && addOldRemainTo4ColumnBilan
							&& ((ti.Debit != 0) || (ti.Credit != 0))
							)
							|| ((xBilanSize == EBilanSize.FinalRemain)
							&& ((ti.CurDebit != 0) || (ti.CurCredit != 0) || (ti.OldDebit != 0)
							|| (ti.OldCredit != 0) || (ti.OldRemainCredit != 0) || (ti.OldRemainDebit != 0))
							);
						// Rows whose debit and credit remains are equal are hidden. Sizes below
						// FinalRemain compare the current remains, and later sizes compare the
						// overall remains.
						if (xNonZeroRemain) {
							if ((xBilanSize < EBilanSize.FinalRemain)
								&& (ti.CurRemainDebit == ti.CurRemainCredit))
									ti.ShouldShow = false;
							
							if ((xBilanSize >= EBilanSize.FinalRemain)
								&&  (ti.RemainDebit == ti.RemainCredit) )
								ti.ShouldShow = false;
						}
						
						// A row is tagged only when it is level 1 and the ledger level is
						// requested.
						ti.Taged = CalrenorOther.HasEnum(EAccountLevel.Ledger, xAccountLevel) && (turn.Level == 1);
						list.Add(ti);
					}
				}

                // A hidden tagged row becomes visible if any untagged row after it, up to the next
                // tagged row, is visible, so the parent of a shown account is kept. Hidden
                // untagged rows are dropped.
                var beforeShowingItems = list.ToList();
                list.Clear();
                for (int k = 0; k < beforeShowingItems.Count; k++) {
                    var item = beforeShowingItems[k];
					if (item.Taged && !item.ShouldShow)
						for(int m= k+1; m<beforeShowingItems.Count && !beforeShowingItems[m].Taged; ++m){
							item.ShouldShow |= beforeShowingItems[m].ShouldShow;
						}
					if (item.ShouldShow)
						list.Add(item);
				}
				
				// Each tagged row is cleared and then rebuilt as the sum of the visible rows that
				// follow it, so its figures match exactly the accounts shown. Untagged rows that
				// come before any tagged row are not added anywhere.
				if (xNonZeroRemain) {
					CBilanItem super = null;
					foreach (var item in list) {
						if (item.Taged) {
							super = item;
	                        super.OldDebit = 0;
							super.OldCredit = 0;
	                        super.OldRemainDebit = 0;
							super.OldRemainCredit = 0;
						
	                        super.Debit = 0;
							super.Credit = 0;
	                        super.CurDebit = 0;
							super.CurCredit = 0;
	                        super.RemainDebit = 0;
							super.RemainCredit = 0;
	                        super.CurRemainDebit = 0;
							super.CurRemainCredit = 0;
	                        super.FinDebit = 0;
							super.FinCredit = 0;
						}
						else if (super != null) {
							super.OldDebit += item.OldDebit;
							super.OldCredit += item.OldCredit;
							super.OldRemainDebit += item.OldRemainDebit;
							super.OldRemainCredit += item.OldRemainCredit;
						
							super.Debit += item.Debit;
							super.Credit += item.Credit;
							super.CurDebit += item.CurDebit;
							super.CurCredit += item.CurCredit;
							super.RemainDebit += item.RemainDebit;
							super.RemainCredit += item.RemainCredit;
							super.CurRemainDebit += item.CurRemainDebit;
							super.CurRemainCredit += item.CurRemainCredit;
							super.FinDebit += item.FinDebit;
							super.FinCredit += item.FinCredit;
						}
					}
					
					foreach (var item in list) {
						// Only the rebuilt tagged rows get their remains recomputed from the new
						// sums.
						if (item.Taged) item.CalcRemains();
					}
				}

                // With the ledger level, only tagged ledger rows are numbered and summed. Without
                // it, every row is untagged and counted. Either way, a ledger row and its accounts
                // never both add to the totals.
                int rowno = 0;
				foreach (var ti in list) {
					if (CalrenorOther.HasEnum(EAccountLevel.Ledger, xAccountLevel) == ti.Taged ) // only calc for lines that are not printed twice
					{
						ti.RowNo = ++rowno;
						if (ti.ShouldShow) {
							SumOldDebit += ti.OldDebit;
							SumOldCredit += ti.OldCredit;
							SumOldRemainDebit += ti.OldRemainDebit;
							SumOldRemainCredit += ti.OldRemainCredit;
						
							SumDebit += ti.Debit;
							SumCredit += ti.Credit;
							SumCurDebit += ti.CurDebit;
							SumCurCredit += ti.CurCredit;
							SumRemainDebit += ti.RemainDebit;
							SumRemainCredit += ti.RemainCredit;
							SumCurRemainDebit += ti.CurRemainDebit;
							SumCurRemainCredit += ti.CurRemainCredit;
							SumFinDebit += ti.FinDebit;
							SumFinCredit += ti.FinCredit;
						}
					}
				}
            // The four key entries hold whatever the merge loop set last.
            return new ViewModel()
                       {
					{"DataSource", list},
					{"SumOldRemainDebit", SumOldRemainDebit},
					{"SumOldRemainCredit", SumOldRemainCredit},
					{"SumOldDebit", SumOldDebit},
					{"SumOldCredit", SumOldCredit},
					{"SumDebit", SumDebit},
					{"SumCredit", SumCredit},
					{"SumCurDebit", SumCurDebit},
					{"SumCurCredit", SumCurCredit},
					{"SumRemainDebit", SumRemainDebit},
					{"SumRemainCredit", SumRemainCredit},
					{"SumCurRemainDebit", SumCurRemainDebit},
					{"SumCurRemainCredit", SumCurRemainCredit},
					{"SumFinDebit", SumFinDebit},
					{"SumFinCredit", SumFinCredit},
					{"Level1Key", Level1Key},
					{"Level2Key", Level2Key},
					{"OldListLevel1Key", OldListLevel1Key},
					{"OldListLevel2Key", OldListLevel2Key}
			};
        }
    }
}
