/*
 * Builds accounting report data from ledger items. Two methods run HQL queries over CGenLdItem,
 * filtered by optional date and document-number ranges. One returns one row per ledger item for a
 * journal book, and the other returns opening, period and closing totals for a single account. Two
 * more methods turn the sorted items of a journal or general ledger into a flat list of master
 * rows, each followed by its detail rows. Each query method opens its own DBSession and closes it
 * after copying the results into value structs. The grouping methods use GetParentAccount to
 * decide which neighbouring items share a master row.
 */
using Solvorio.Common;
using System;
using System.Collections;
using Solvorio.Resource;
using Solvorio.Kernel;
using NHibernate;

namespace Solvorio.Book
{
	public class CReportMethods
	{
		/// <summary>
		/// One journal book line, filled from the query columns in select order.
		/// </summary>
		public struct SJournalBookList
		{

			public Int32 DocNo;
			public String ItemDate;
			public Int64 AccountCode;
			public String AccountName;
			public String Dsc;
			public Double Debit;
			public Double Credit;
			public Double Remain;
			public String Reco;
		}


		/// <summary>
		/// Per-account totals: Old covers items before the start date, Cur covers items within the
		/// filters, and Fin is their sum.
		/// </summary>
		public struct SBilanList
		{
			public Double AccountCode;
			public String AccountName;
			public String Dsc;
			public Double SumOldDebit;
			public Double SumOldCredit;
			public Double SumCurDebit;
			public Double SumCurCredit;
			public Double SumFinDebit;
			public Double SumFinCredit;
			public Double RemainDebit;
			public Double RemainCredit;
			public String Reco;
		}


		/// <summary>
		/// A date bound applies only when its trimmed string is exactly 10 characters, and a
		/// document number of 0 turns that bound off. For example, ("", "", 0, 0) returns every
		/// item with id &gt; 0.
		/// </summary>
		public static IList GetJournalBookList1(String xStartDate, String xEndDate, int xStartDocNo, int xEndDocNo)
		{
			String xStartDateFilter = (xStartDate.Trim().Length == 10 ? " and g.ItemDate >= :startDate " : "");
			String xEndDateFilter = (xEndDate.Trim().Length == 10 ? " and g.ItemDate <= :endDate " : "");
			// Document numbers are concatenated into the query text as integers, while the dates
			// are bound as named parameters.
			String xStartDocNoFilter = (xStartDocNo != 0 ? " and g.GenLd.GenLdNo >= " + xStartDocNo + " " : "");
			String xEndDocNoFilter = (xEndDocNo != 0 ? " and g.GenLd.GenLdNo <= " + xEndDocNo + " " : "");


			DBSession xDBSession = new DBSession(false, true);
			IQuery xQuery = xDBSession.Session.CreateQuery(
																"select g.GenericDoc.DocNo,g.ItemDate,g.Account.Code,g.Account.Name,g.Dsc,g.Debit,g.Credit" +
																" from CGenLdItem g where g.id>0" +
																xStartDateFilter + xEndDateFilter + xStartDocNoFilter + xEndDocNoFilter);
			// Each parameter is bound only when its clause was added, because the query text has
			// no such parameter otherwise.
			if (xStartDateFilter.Length > 0)
				xQuery.SetParameter("startDate", xStartDate);
			if (xEndDateFilter.Length > 0)
				xQuery.SetParameter("endDate", xEndDate);
			IList xList = xQuery.List();

			IList bookList = new ArrayList();

			// Each result is an object array in select order: DocNo, ItemDate, Code, Name, Dsc,
			// Debit, Credit at indexes 0 to 6.
			foreach (Array objArr in xList)
			{
				SJournalBookList row = new SJournalBookList();

				row.DocNo = Convert.ToInt32(objArr.GetValue(0));
				row.ItemDate = objArr.GetValue(1).ToString();
				row.AccountCode = Convert.ToInt64(objArr.GetValue(2));
				row.AccountName = objArr.GetValue(3).ToString();
				row.Dsc = objArr.GetValue(4).ToString();
				row.Debit = Convert.ToDouble(objArr.GetValue(5));
				row.Credit = Convert.ToDouble(objArr.GetValue(6));

				bookList.Add(row);
			}

			xDBSession.Close();

			return bookList;
		}



		/// <summary>
		/// Runs two aggregate queries for one account, the opening sums and the period sums, then
		/// derives the closing sums and the remaining balance from them.
		/// </summary>
		public static SBilanList GetBilan1Account(Int32 accountID, String xStartDate, String xEndDate, int xStartDocNo, int xEndDocNo)
		{
			double xRemain = 0;

			SBilanList row = new SBilanList();

			DBSession xDBSession = new DBSession(false, true);


			String xStartDateFilter = (xStartDate.Trim().Length == 10 ? " and g.ItemDate >= :startDate " : "");
			String xEndDateFilter = (xEndDate.Trim().Length == 10 ? " and g.ItemDate <= :endDate " : "");
			String xStartDocNoFilter = (xStartDocNo != 0 ? " and g.GenLd.GenLdNo >= " + xStartDocNo + " " : "");
			String xEndDocNoFilter = (xEndDocNo != 0 ? " and g.GenLd.GenLdNo <= " + xEndDocNo + " " : "");


			// The opening sums cover items strictly before startDate and honour the
			// document-number bounds but not the end date. startDate is bound here even when it is
			// not 10 characters long.
			IQuery xQuery = xDBSession.Session.CreateQuery(
																  "select sum(g.Debit),sum(g.Credit)" +
																	  " from CGenLdItem g where g.Account.ID=" + accountID + " and g.ItemDate < :startDate "
																	  + xStartDocNoFilter + xEndDocNoFilter);
			xQuery.SetParameter("startDate", xStartDate);
			IList xList = xQuery.List();

			row.SumOldDebit = Convert.ToDouble(((Array)xList[0]).GetValue(0));
			row.SumOldCredit = Convert.ToDouble(((Array)xList[0]).GetValue(1));

			// The period sums use the same filter rules as GetJournalBookList1, restricted to this
			// account.
			xQuery = xDBSession.Session.CreateQuery(
																  "select sum(g.Debit),sum(g.Credit)" +
																	  " from CGenLdItem g where g.Account.ID=" + accountID + xStartDateFilter + xEndDateFilter
																	  + xStartDocNoFilter + xEndDocNoFilter);
			if (xStartDateFilter.Length > 0)
				xQuery.SetParameter("startDate", xStartDate);
			if (xEndDateFilter.Length > 0)
				xQuery.SetParameter("endDate", xEndDate);
			xList = xQuery.List();

			row.SumCurDebit = Convert.ToDouble(((Array)xList[0]).GetValue(0));
			row.SumCurCredit = Convert.ToDouble(((Array)xList[0]).GetValue(1));

			row.SumFinDebit = row.SumOldDebit + row.SumCurDebit;
			row.SumFinCredit = row.SumOldCredit + row.SumCurCredit;

			// Only one side gets the difference. For example, FinDebit 500 and FinCredit 300 give
			// RemainDebit 200 and RemainCredit 0. Equal totals leave both at 0.
			if (row.SumFinDebit > row.SumFinCredit)
				row.RemainDebit = row.SumFinDebit - row.SumFinCredit;
			else
				row.RemainCredit = row.SumFinCredit - row.SumFinDebit;


			// xRemain starts at 0, so the label depends only on the opening balance, not on the
			// closing one. A zero balance takes the first label.
			xRemain += row.SumOldDebit - row.SumOldCredit;
			row.Reco = (xRemain >= 0 ? "بد".Translate() : "بس".Translate());

			xDBSession.Close();

			return row;
		}



		/// <summary>
		/// Debit and Credit mark master rows, and Normal marks detail rows.
		/// </summary>
		public enum EJournalRowKind
		{
			Normal,
			Debit,
			Credit
		}

		public struct SJournalRow
		{
			public EJournalRowKind Kind;

			public String RowNo;

			public Int64 AccountCode;
			public String Dsc;

			public String SubSb;
			public String Place;
			public String Center;
			public String Project;
			public String Contract;
			public String CheckFish;
			public Double DetailDebit;
			public Double DetailCredit;
			public Double MasterDebit;
			public Double MasterCredit;
			public CAccount MasterAccount;
		}

		public enum EGenLdRowKind
		{
			Normal,
			Debit,
			Credit
		}

		public struct SGenLdRow
		{
			public EGenLdRowKind Kind;

			public String RowNo;

			public Int64 AccountCode;
			public String Dsc;

			public String SubSb;
			public String Place;
			public String Center;
			public String Project;
			public String Contract;
			public String CheckFish;
			public Double DetailDebit;
			public Double DetailCredit;
			public Double MasterDebit;
			public Double MasterCredit;
			public CAccount MasterAccount;
		}
		/// <summary>
		/// Groups neighbouring items that share a parent account and a side. Each master row
		/// carries the parent's name, code and summed amounts, and its detail rows follow it. For
		/// example, two debit items under parent P followed by one credit item under Q give rows
		/// "1", "1-1", "2-1", "2", "1-2".
		/// </summary>
		public static IList GetJournalRows(CJournal xJournal)
		{
			Int32 MasterRowNo = 0;

			IList xList = new ArrayList();
			IList xArticleList = xJournal.GetSortedItems();

			if (xArticleList.Count < 1)
				return xList;

			for (int i = 0; i < xArticleList.Count; i++)
			{
				CJournalItem xArticle = (CJournalItem)xArticleList[i];

				SJournalRow xNewRow = new SJournalRow();
				// An item with Debit 0 counts as a credit, including one where both amounts are
				// zero.
				xNewRow.Kind = xArticle.Debit > 0 ? EJournalRowKind.Debit : EJournalRowKind.Credit;
				xNewRow.MasterAccount = GetParentAccount(xArticle.Account, 1);
				xNewRow.Dsc = xNewRow.MasterAccount.Name;
				xNewRow.AccountCode = xNewRow.MasterAccount.Code;
				xNewRow.RowNo = (MasterRowNo += 1).ToString();


				IList xArticleList2 = new ArrayList();
				Int32 DetailRowNo = 0;

				// The inner loop starts at i and stops at the first item whose parent account or
				// debit/credit side differs, so only consecutive matching items land in this
				// group; i is left at the last merged index.
				for (int j = i; j < xArticleList.Count; j++)
				{
					CJournalItem xArticle2 = (CJournalItem)xArticleList[j];

					SJournalRow xDetailRow2 = new SJournalRow();
					xDetailRow2.Kind = xArticle2.Debit > 0 ? EJournalRowKind.Debit : EJournalRowKind.Credit;

					if (GetParentAccount(xArticle2.Account, 1) != xNewRow.MasterAccount ||
						xDetailRow2.Kind != xNewRow.Kind)
						break;

					xDetailRow2.Kind = EJournalRowKind.Normal;
					xNewRow.MasterDebit += xArticle2.Debit;
					xNewRow.MasterCredit += xArticle2.Credit;
					xDetailRow2.DetailDebit = xArticle2.Debit;
					xDetailRow2.DetailCredit = xArticle2.Credit;
					xDetailRow2.Dsc = xArticle2.Account.Name + " - " + xArticle2.Dsc;
					xDetailRow2.AccountCode = xArticle2.Account.Code;
					// A detail row number is the detail count followed by the master number, so
					// the third detail of master 2 is "3-2".
					xDetailRow2.RowNo = (DetailRowNo += 1).ToString() + "-" + MasterRowNo.ToString();

					xArticleList2.Add(xDetailRow2);

					// Setting i here lets the outer loop's i++ resume at the item that ended the
					// group.
					i = j;
				}

				// The master row is added only after its totals have been summed, and its details
				// are added after it.
				xList.Add(xNewRow);

				foreach (SJournalRow xDetailRow2 in xArticleList2)
				{
					xList.Add(xDetailRow2);
				}
			}

			return xList;
		}

		/// <summary>
		/// Produces the same master-and-detail layout as GetJournalRows, using general ledger items
		/// and SGenLdRow.
		/// </summary>
		public static IList GetGenLdRows(CGenLd xGenLd)
		{
			Int32 MasterRowNo = 0;

			IList xList = new ArrayList();
			IList xArticleList = xGenLd.GetSortedItems();

			if (xArticleList.Count < 1)
				return xList;

			for (int i = 0; i < xArticleList.Count; i++)
			{
				CGenLdItem xArticle = (CGenLdItem)xArticleList[i];

				SGenLdRow xNewRow = new SGenLdRow();
				xNewRow.Kind = xArticle.Debit > 0 ? EGenLdRowKind.Debit : EGenLdRowKind.Credit;
				xNewRow.MasterAccount = GetParentAccount(xArticle.Account, 1);
				xNewRow.Dsc = xNewRow.MasterAccount.Name;
				xNewRow.AccountCode = xNewRow.MasterAccount.Code;
				xNewRow.RowNo = (MasterRowNo += 1).ToString();


				IList xArticleList2 = new ArrayList();
				Int32 DetailRowNo = 0;

				// The group ends at the first item whose parent account or side differs from the
				// master row's.
				for (int j = i; j < xArticleList.Count; j++)
				{
					CGenLdItem xArticle2 = (CGenLdItem)xArticleList[j];

					SGenLdRow xDetailRow2 = new SGenLdRow();
					xDetailRow2.Kind = xArticle2.Debit > 0 ? EGenLdRowKind.Debit : EGenLdRowKind.Credit;

					if (GetParentAccount(xArticle2.Account, 1) != xNewRow.MasterAccount ||
						xDetailRow2.Kind != xNewRow.Kind)
						break;

					xDetailRow2.Kind = EGenLdRowKind.Normal;
					xNewRow.MasterDebit += xArticle2.Debit;
					xNewRow.MasterCredit += xArticle2.Credit;
					xDetailRow2.DetailDebit = xArticle2.Debit;
					xDetailRow2.DetailCredit = xArticle2.Credit;
					xDetailRow2.Dsc = xArticle2.Account.Name + " - " + xArticle2.Dsc;
					xDetailRow2.AccountCode = xArticle2.Account.Code;
					xDetailRow2.RowNo = (DetailRowNo += 1).ToString() + "-" + MasterRowNo.ToString();

					xArticleList2.Add(xDetailRow2);

					i = j;
				}

				xList.Add(xNewRow);

				foreach (SGenLdRow xDetailRow2 in xArticleList2)
				{
					xList.Add(xDetailRow2);
				}
			}

			return xList;
		}

		/// <summary>
		/// Returns the account's direct Parent, which is the account the master rows group by.
		/// </summary>
		public static CAccount GetParentAccount(CAccount xAccount, int xLevel)
		{
			return ((CAccount)xAccount).Parent;
		}
	}
}
