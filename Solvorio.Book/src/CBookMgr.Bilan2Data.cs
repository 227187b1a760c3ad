/*
 * Builds the rows and column totals of a balance report from two lists of account turnovers: one
 * for the requested period and one for the period before it. The two lists are merged by ledger
 * and account key into CBilanItem rows. Each row's visibility is decided from the report size and
 * the nonzero-remain options, and a hidden level-1 row is shown again when one of the rows after
 * it is shown. When rows are taggable and nonzero remains are requested, each parent's amounts are
 * rebuilt from its kept children before the grand totals are summed, and everything is returned in
 * one ViewModel keyed by name.
 */
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Book
{
	public partial class CBookMgr
	{
		#region Reports

		public ViewModel RptBilan2Data(int xStartGenNo, int xEndGenNo, string xDocKindCnd, string xStartDocDate, string xEndDocDate,
			bool xCurrentYearOnly, EBilanSize xBilanSize, int xAccountLevel, string xAccountCnd, int xDocStatus, string xAccDetailCnd,
			int? xExcludeJournalTypes, bool xNonZeroRemain, bool xWithTurn, bool xAccIsLevel3)
		{
			bool aAddOldRemainTo4ColumnBilan = CKernelMgr.Instance().AddOldRemainTo4ColumnBilan;
			string aOldAccCnd = xAccountCnd;
			string aAccCnd = xAccountCnd;
			// The current-period filter starts as a date range on g.ItemDate, and the prior-period
			// filter is derived from it below.
			var aCurDocDateCnd = Condition.Make("g.ItemDate", xStartDocDate, xEndDocDate);
			string aOldDocDateCnd;
			// With a GenNo range, the prior period keeps the date range but takes GenNo below
			// xStartGenNo, and the current period adds the range; for example, 5..9 puts GenNo
			// 1..4 in the prior list and 5..9 in the current one. Otherwise the prior period is
			// every date before xStartDocDate, with single quotes doubled so the date stays one
			// SQL literal.
			if (xStartGenNo != 0 || xEndGenNo != 0)
			{
				aOldDocDateCnd = Condition.Merge(aCurDocDateCnd, "d.GenNo < " + xStartGenNo, true);
				aCurDocDateCnd = Condition.Merge(aCurDocDateCnd, Condition.MakeNumeric("d.GenNo", xStartGenNo.ToString(), xEndGenNo.ToString()), true);
			}
			else
			{
				aOldDocDateCnd = "g.ItemDate < '" + (xStartDocDate ?? "").Replace("'", "''") + "'";
			}
			if (xCurrentYearOnly) // do not include the last year(s)' data
				aOldDocDateCnd = aOldDocDateCnd + " and g.ItemDate >='" + CKernelMgr.Instance().CurrentYear.StartDate + "'";
			// The same detail, journal-type and document-kind filters go to both queries, so the
			// two lists cover the same accounts and documents.
			var aAccDetCnd = Condition.Merge(xAccDetailCnd, CKernelMgr.Instance().GetJournalTypeCondition(xExcludeJournalTypes, xStartDocDate, xEndDocDate, "g.DocID"), true);
			EAccountLevel aStartLevel = CalrenorOther.HasEnum(EAccountLevel.Level23, xAccountLevel) ? EAccountLevel.Level23 : EAccountLevel.Level45;
			// When rows are taggable, level-1 rows act as group headers, and this flag decides the
			// row numbering, the parent re-summing and which rows enter the totals.
			bool aTaggable = (int)CKernelMgr.AccountLevelToAccountType(xAccountLevel) > 0 || aStartLevel == EAccountLevel.Level23 && xAccountLevel > (int)EAccountLevel.Level23;
			var aCurAccTurns = CKernelMgr.Instance().GetAccTurnsWithSubSb(xAccountLevel, aCurDocDateCnd, xDocStatus, aAccCnd, xAccIsLevel3, aAccDetCnd, xDocKindCnd);
			var aOldAccTurns = CKernelMgr.Instance().GetAccTurnsWithSubSb(xAccountLevel, aOldDocDateCnd, xDocStatus, aOldAccCnd, xAccIsLevel3, aAccDetCnd, xDocKindCnd);
			double aSumOldRemainDebit = 0, aSumOldRemainCredit = 0, aSumOldDebit = 0, aSumOldCredit = 0, aSumDebit = 0, aSumCredit = 0,
				aSumCurDebit = 0, aSumCurCredit = 0, aSumRemainDebit = 0, aSumRemainCredit = 0, aSumCurRemainDebit = 0, aSumCurRemainCredit = 0, aSumFinDebit = 0, aSumFinCredit = 0;
			string aLevel1Key = "", aLevel2Key = "", aOldLedgerKey = "", aOldAccountKey = "";
			var aBilanItems = new List<CBilanItem>();
			int i = 0, j = 0;
			// This is a sorted merge of the two lists, and rows only pair up if both lists arrive
			// sorted by ledger then account in the order this string comparison gives. Once a list
			// runs out, its last row, or an empty CAccTurn, stands in, and the comparer below is
			// forced so that only the other list advances.
			while (i < aCurAccTurns.Count || j < aOldAccTurns.Count)
			{
				var aCur = i < aCurAccTurns.Count ? aCurAccTurns[i] : aCurAccTurns.LastOrDefault() ?? new CAccTurn();
				var aOld = j < aOldAccTurns.Count ? aOldAccTurns[j] : aOldAccTurns.LastOrDefault() ?? new CAccTurn();
				// A level-1 row starts a new ledger and clears the account key, so its key "L///"
				// sorts before its own accounts "L///A".
				if (aCur.Level == 1)
				{
					aLevel1Key = aCur.AccCode.ToString();  // use ToString to avoid leading zeros removed
					aLevel2Key = "";
				}
				else
				{
					aLevel2Key = aCur.AccCode.ToString();  // use ToString to avoid leading zeros removed
				}
				if (aOld.Level == 1)
				{
					aOldLedgerKey = aOld.AccCode.ToString();  // use ToString to avoid leading zeros removed
					aOldAccountKey = "";
				}
				else
				{
					aOldAccountKey = aOld.AccCode.ToString();  // use ToString to avoid leading zeros removed
				}
				// A negative comparer means the prior row comes first and is emitted alone, a
				// positive one means the current row alone, and zero means both together. For
				// example, old "10///101" against current "10///102" is negative, so only j
				// advances and the row carries only old amounts.
				int aComparer;
				if (j >= aOldAccTurns.Count)
					aComparer = 1;
				else if (i >= aCurAccTurns.Count)
					aComparer = -1;
				else
					aComparer = (aOldLedgerKey + "///" + aOldAccountKey).CompareTo(aLevel1Key + "///" + aLevel2Key);
				if (aComparer <= 0) j++;
				if (aComparer >= 0) i++;
				var aItem = aComparer < 0 ? aOld : aCur;
				// Rows are skipped only after the indices have advanced, so the loop still ends.
				if (xAccountLevel == (int)EAccountLevel.Level23 && aItem.Level == 2) continue;
				if (xAccountLevel == (int)EAccountLevel.Level45 && aItem.Level == 1) continue;
				var aBilanItem = new CBilanItem
				{
					LedgerCode = aItem.LedgerCode,
					LedgerName = aItem.LedgerName,
					AccountCode = aItem.AccCode,
					AccountName = aItem.AccName,
					CurDebit = aComparer >= 0 ? aCur.Debit : 0.0,
					CurCredit = aComparer >= 0 ? aCur.Credit : 0.0,
					OldDebit = aComparer <= 0 ? aOld.Debit : 0.0,
					OldCredit = aComparer <= 0 ? aOld.Credit : 0.0
				};
				// CalcRemains runs before the visibility test, which reads fields such as
				// FinDebit, OldRemainDebit and RemainDebit.
				aBilanItem.CalcRemains();
				// Each clause compares xBilanSize with an EBilanSize value and checks that size's
				// columns for any nonzero amount. When AddOldRemainTo4ColumnBilan is set, the
				// smaller sizes test Debit and Credit instead of CurDebit and CurCredit.
				aBilanItem.ShouldShow = xBilanSize == EBilanSize.Level5 && (aBilanItem.FinDebit != 0 || aBilanItem.FinCredit != 0)
					|| xBilanSize == EBilanSize.Level4ButLevel5Nonzero && (aBilanItem.OldDebit != 0 || aBilanItem.OldCredit != 0 || aBilanItem.OldRemainDebit != 0 || aBilanItem.OldRemainCredit != 0)
									|| xBilanSize <= EBilanSize.Level4ButLevel5Nonzero && !aAddOldRemainTo4ColumnBilan && (aBilanItem.CurDebit != 0 || aBilanItem.CurCredit != 0)
										|| xBilanSize <= EBilanSize.Level4ButLevel5Nonzero && aAddOldRemainTo4ColumnBilan && (aBilanItem.Debit != 0 || aBilanItem.Credit != 0)
											|| xBilanSize == EBilanSize.Level3ButAllLevel4 && (aBilanItem.CurDebit != 0 || aBilanItem.CurCredit != 0 || aBilanItem.OldDebit != 0 || aBilanItem.OldCredit != 0 || aBilanItem.OldRemainCredit != 0 || aBilanItem.OldRemainDebit != 0);
				// A row whose remain debit equals its remain credit is hidden. CurRemain is used
				// for sizes below Level3ButAllLevel4 and Remain otherwise, and xWithTurn brings
				// such a row back if its current debit or credit is not zero by
				// CKernelMgr.IsEqual.
				if (xNonZeroRemain)
				{
					if (xBilanSize < EBilanSize.Level3ButAllLevel4 && aBilanItem.CurRemainDebit == aBilanItem.CurRemainCredit)
						aBilanItem.ShouldShow = false;
					if (xBilanSize >= EBilanSize.Level3ButAllLevel4 && aBilanItem.RemainDebit == aBilanItem.RemainCredit)
						aBilanItem.ShouldShow = false;
					if (xWithTurn && !aBilanItem.ShouldShow)
					{
						if (CKernelMgr.IsEqual(aBilanItem.CurDebit, 0) && CKernelMgr.IsEqual(aBilanItem.CurCredit, 0))
						{ }
						else
							aBilanItem.ShouldShow = true;
					}
				}
				aBilanItem.Taged = aTaggable && aItem.Level == 1;
				aBilanItems.Add(aBilanItem);
			}
			// The list is rebuilt with only the visible rows. A hidden tagged row becomes visible
			// if any untagged row after it, up to the next tagged row, is visible, and RowNo
			// counts only tagged rows when taggable, otherwise every kept row.
			var aBilanItems2 = aBilanItems.ToList();
			aBilanItems.Clear();
			int aRowNo = 0;
			for (i = 0; i < aBilanItems2.Count; i++)
			{
				var aBilanItem = aBilanItems2[i];
				if (aBilanItem.Taged && !aBilanItem.ShouldShow)
				{
					for (j = i + 1; j < aBilanItems2.Count && !aBilanItems2[j].Taged; j++)
						aBilanItem.ShouldShow = aBilanItem.ShouldShow || aBilanItems2[j].ShouldShow;
				}
				if (aBilanItem.ShouldShow)
				{
					if (!aTaggable || aBilanItem.Taged)
						aBilanItem.RowNo = ++aRowNo;
					aBilanItems.Add(aBilanItem);
				}
			}
			// Each parent is reset and summed again from the kept children that follow it, so
			// hidden children no longer count toward it, and untagged rows before the first tagged
			// row belong to no parent. CalcRemains is then called again on each parent.
			if (aTaggable && xNonZeroRemain)
			{
				CBilanItem aParent = null;
				foreach (var xBilanItem in aBilanItems)
				{
					if (xBilanItem.Taged)
					{
						aParent = xBilanItem;
						aParent.OldDebit = 0;
						aParent.OldCredit = 0;
						aParent.OldRemainDebit = 0;
						aParent.OldRemainCredit = 0;
						aParent.Debit = 0;
						aParent.Credit = 0;
						aParent.CurDebit = 0;
						aParent.CurCredit = 0;
						aParent.RemainDebit = 0;
						aParent.RemainCredit = 0;
						aParent.CurRemainDebit = 0;
						aParent.CurRemainCredit = 0;
						aParent.FinDebit = 0;
						aParent.FinCredit = 0;
					}
					else if (aParent != null)
					{
						aParent.OldDebit += xBilanItem.OldDebit;
						aParent.OldCredit += xBilanItem.OldCredit;
						aParent.OldRemainDebit += xBilanItem.OldRemainDebit;
						aParent.OldRemainCredit += xBilanItem.OldRemainCredit;
						aParent.Debit += xBilanItem.Debit;
						aParent.Credit += xBilanItem.Credit;
						aParent.CurDebit += xBilanItem.CurDebit;
						aParent.CurCredit += xBilanItem.CurCredit;
						aParent.RemainDebit += xBilanItem.RemainDebit;
						aParent.RemainCredit += xBilanItem.RemainCredit;
						aParent.CurRemainDebit += xBilanItem.CurRemainDebit;
						aParent.CurRemainCredit += xBilanItem.CurRemainCredit;
						aParent.FinDebit += xBilanItem.FinDebit;
						aParent.FinCredit += xBilanItem.FinCredit;
					}
				}
				foreach (var xBilanItem in aBilanItems)
				{
					if (xBilanItem.Taged)
						xBilanItem.CalcRemains();
				}
			}
			// When taggable, only tagged rows are summed, since each parent already carries its
			// children's amounts; otherwise every kept row is summed.
			foreach (var xBilanItem in aBilanItems)
			{
				if (!aTaggable || xBilanItem.Taged)
				{
					aSumOldDebit += xBilanItem.OldDebit;
					aSumOldCredit += xBilanItem.OldCredit;
					aSumOldRemainDebit += xBilanItem.OldRemainDebit;
					aSumOldRemainCredit += xBilanItem.OldRemainCredit;
					aSumDebit += xBilanItem.Debit;
					aSumCredit += xBilanItem.Credit;
					aSumCurDebit += xBilanItem.CurDebit;
					aSumCurCredit += xBilanItem.CurCredit;
					aSumRemainDebit += xBilanItem.RemainDebit;
					aSumRemainCredit += xBilanItem.RemainCredit;
					aSumCurRemainDebit += xBilanItem.CurRemainDebit;
					aSumCurRemainCredit += xBilanItem.CurRemainCredit;
					aSumFinDebit += xBilanItem.FinDebit;
					aSumFinCredit += xBilanItem.FinCredit;
				}
			}
			var aResult = new ViewModel();
			aResult.Add("DataSource", aBilanItems);
			aResult.Add("SumOldRemainDebit", aSumOldRemainDebit);
			aResult.Add("SumOldRemainCredit", aSumOldRemainCredit);
			aResult.Add("SumOldDebit", aSumOldDebit);
			aResult.Add("SumOldCredit", aSumOldCredit);
			aResult.Add("SumDebit", aSumDebit);
			aResult.Add("SumCredit", aSumCredit);
			aResult.Add("SumCurDebit", aSumCurDebit);
			aResult.Add("SumCurCredit", aSumCurCredit);
			aResult.Add("SumRemainDebit", aSumRemainDebit);
			aResult.Add("SumRemainCredit", aSumRemainCredit);
			aResult.Add("SumCurRemainDebit", aSumCurRemainDebit);
			aResult.Add("SumCurRemainCredit", aSumCurRemainCredit);
			aResult.Add("SumFinDebit", aSumFinDebit);
			aResult.Add("SumFinCredit", aSumFinCredit);
			aResult.Add("Level1Key", aLevel1Key);  // cur level1 and level2 keys
			aResult.Add("Level2Key", aLevel2Key);
			// These hold the last prior-list keys that the merge reached.
			aResult.Add("OldListLevel1Key", aOldLedgerKey);
			aResult.Add("OldListLevel2Key", aOldAccountKey);
			return aResult;
		}

		#endregion Reports
	}
}
