/*
 * Builds opening and legal-book reports and fills journals that round or close account balances,
 * all from general-ledger items (CGenLdItem). RptOpening takes the opening items from
 * GetOpenClosingList, fills in a missing place, center or project from caller defaults, and lays
 * them out in a CReport2. GetReportMonthLedgerTurn builds a query condition for one fiscal month,
 * the opening or closing document, or a date range, then lists each level-2 account's turns or
 * remains as debit and credit rows. RoundAccountsRemain and EndingAccounts sum ledger items
 * grouped by account, subsidiary, place, center and project, and add offsetting items to the
 * caller's journal. Each of these two methods calls GenerateGenLdItems only after all of its items
 * have been added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Resource;
using Solvorio.Tree;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
namespace Solvorio.Book
{
  public partial class CBookMgr
  {
    #region rptOpening

    /// <summary>
    /// Returns null when the user declines the unaccepted-documents prompt or GetOpenClosingList
    /// returns null. Otherwise it returns a report bound to the adjusted item list.
    /// </summary>
    public CReport2 RptOpening(string xTitle, bool xSeperatePlace = false, CPlace xDefaultPlace = null,
        bool xSeperateCenter = false, CCenter xDefaultCenter = null,
        bool xSeperateProject = false, CProject xDefaultProject = null,
        string xDocKindCnd = null)
    {
      // The year's start date is embedded as a quoted literal, so the check covers only ledger
      // items dated before the current fiscal year.
      string time_cnd = " g.ItemDate<'" + CKernelMgr.Instance().CurrentYear.StartDate + "'";
      string journal_cnd = "g.GenericDoc.DocStatus < " + ((int) EDocStatus.Ended);
      journal_cnd = Condition.Merge(journal_cnd, AccessMgr.Instance().GetDocKindCondition("g.GenericDoc.DocKind"));

      DBSession sess = new DBSession(false, true);
      // The IDs are only counted. Any match means an earlier document is not yet ended, which
      // triggers the confirmation below.
      IList ids = sess.GetList("select g.ID from CGenLdItem g where "+journal_cnd+" and "+time_cnd);
      sess.Close();
      if (ids.Count > 0)
      {
        // The prompt is advisory. If the user confirms, the report is built anyway from the same
        // data.
        if (!CMessengerMgr.Instance()
            .ShowConfirm(("در محدوده زماني مورد نظر اسناد تاييد نشده وجود دارد".Translate()) +
                         " آيا عمليات ادامه يابد؟".Translate()))
          return null;
      }

      List<COpenClosingItem> list = CBookMgr.Instance()
          .GetOpenClosingList(null, EJournalType.Opening, xSeperatePlace, xSeperateCenter, xSeperateProject,
              xDocKindCnd);
      if (list == null)
        return null;

      // Defaults fill only empty fields. Center and project also require the account to carry that
      // dimension, while place is filled for every account. For example, an item with no center on
      // an account where HasCenter is false keeps its empty center.
      foreach (COpenClosingItem item in list)
      {
        CAccount account = item.AccountID.Get<CAccount>();

        if (xDefaultCenter != null && account.HasCenter && item.Center == null)
        {
          // The default's code goes into the display text and its ID into the key, so the two stay
          // consistent.
          item.Center = $"{xDefaultCenter?.Code}";
          item.CenterID = xDefaultCenter?.ID ?? 0;
        }

        if (xDefaultPlace != null && item.Place == null)
        {
          item.Place = $"{xDefaultPlace?.Code}";
          item.PlaceID = xDefaultPlace?.ID ?? 0;
        }

        if (xDefaultProject != null && account.HasProject && item.Project == null)
        {
          item.Project = $"{xDefaultProject?.Code}";
          item.ProjectID = xDefaultProject?.ID ?? 0;
        }
      }

      string header = "براي سال مالي ".Translate() + CKernelMgr.Instance().CurrentYear.Title;

      CReport2 rpt = new CReport2("RptOpenClosing");
      rpt.ReportTitle = xTitle;
      rpt.SetHeaderFont(FontSize.Small);
      rpt.SetBodyFont(FontSize.Small);
      // The fiscal-year header sits in row 1 of the column header and spans the full page width.
      rpt.AddText("columnHeader", EReportCellType.Constant, header, 0, 1, rpt.PageWidth,
          ETextAnchor.HCenter, ContentAlignment.TopCenter);

      rpt.AddColumn(EReportCellType.Code, "", "رديف".Translate(), 10, false, "dataBand.LineNumber",
          ContentAlignment.TopRight);

      rpt.AddColumn(EReportCellType.Constant, "", "معين".Translate(), 35, true, "Account", ContentAlignment.TopRight);
      rpt.AddColumn(EReportCellType.Constant, "", "تفصيلي".Translate(), 40, true, "SubSb", ContentAlignment.TopRight);
      // Place and center columns appear only when enabled in the kernel settings. No project
      // column is added, although project defaults are filled above.
      if (CKernelMgr.Instance().UsePlace)
      {
        rpt.AddColumn(EReportCellType.Code, "", "محل".Translate(), 10, false, "Place",
            ContentAlignment.TopRight);
      }

      if (CKernelMgr.Instance().UseCenter)
      {
        rpt.AddColumn(EReportCellType.Code, "", "مركزهزينه".Translate(), 12, false, "Center",
            ContentAlignment.TopRight);
      }

      rpt.AddColumn(EReportCellType.Constant, "", "شرح".Translate(), 30, false, "Dsc", ContentAlignment.TopRight);

      rpt.AddColumn(EReportCellType.Number, "", "بدهكار".Translate(), 25, false, "Debit", ContentAlignment.TopRight,
          true, true);
      rpt.AddColumn(EReportCellType.Number, "", "بستانكار".Translate(), 25, false, "Credit", ContentAlignment.TopRight,
          true, true);

      rpt.DataSource = list;
      return rpt;
    }
    #endregion

    #region rptBooks

    /// <summary>
    /// With byMonth, month 0 selects the opening document, month 13 the closing document, and any
    /// other value a month of the fiscal year. Without byMonth, the from/to dates bound the range.
    /// Returns null when there are no turns or no rows match a level-2 account.
    /// </summary>
    public CReport2 GetReportMonthLedgerTurn(bool byMonth, int month, string xMonthName, string xFromDate,
        string xToDate, int docStatus, string accountCnd, bool remain = false,
        string xDocKindCond = null)
    {
      // The report title
      string message = "";
      if (byMonth)
      {
        message = " سند ".Translate() + xMonthName + " " + CKernelMgr.Instance().CurrentYear.Title;
      }
      else
      {
        message = " اسناد ".Translate();
        if (!xFromDate.Empty())
          message += " از ".Translate() + xFromDate;
        if (!xToDate.Empty())
          message += " تا ".Translate() + xToDate;
      }
      message += " جهت ثبت در دفاتر قانوني".Translate();

      string message2 = "";

      xDocKindCond = xDocKindCond ?? "";
      // xDocKindCond is a format string whose {0} receives a field path. Here it is formatted with
      // d.DocKind. For the journal lookups it is formatted so that {0} survives for the callee to
      // fill.
      string cnd = Condition.Merge(string.Format(xDocKindCond, "d.DocKind"), accountCnd);
      CFYear fyear = CKernelMgr.Instance().CurrentYear;
      // Both IDs are 0 when the current year has no such journal. The conditions below then
      // exclude nothing by ID.
      int openingID = GetOpeningJournalID(fyear.StartDate, fyear.EndDate,
          string.Format(xDocKindCond, "{0}.GenericDoc.DocKind"));
      int closingID = GetClosingJournalID(fyear.StartDate, fyear.EndDate,
          string.Format(xDocKindCond, "{0}.GenericDoc.DocKind"));
      if (byMonth)
      {
        //0 - Opening Docs
        if (month == 0)
        {
          // Without an opening journal, everything dated before the year start stands in for it,
          // minus the previous year's closing journal. That ID is 0 when there is no previous
          // year.
          if (openingID == 0)
          {
            CFYear pfyear = CKernelMgr.Instance().PreviousYear;
            int pclosingID = pfyear == null ? 0 : GetClosingJournalID(
                pfyear.StartDate, pfyear.EndDate, string.Format(xDocKindCond, "{0}.GenericDoc.DocKind"));

            cnd = Condition.Merge(cnd, Condition.MakeLessThan("g.ItemDate", fyear.StartDate),
                Condition.MakeNumericNotEqual("d.ID", pclosingID));
          }
          else
          {
            cnd = Condition.Merge(cnd, Condition.MakeNumeric("d.ID", openingID.ToString()));
          }
        }
        else if (month == 13)
        {
          if (closingID == 0)
          {
            // When there is no opening journal and remains are requested, the lower bound is left
            // empty so earlier balances are included. Otherwise the range starts at the year
            // start.
            string minDate = (openingID == 0 & remain) ? "" : fyear.StartDate;
            cnd = Condition.Merge(cnd, cnd = Condition.Make("g.ItemDate", minDate, fyear.EndDate));
          }
          else
          {
            cnd = Condition.Merge(cnd, Condition.MakeNumeric("d.ID", closingID.ToString()));
          }
        }
        else
        {
          // The fiscal month index becomes a calendar month number. Month 1 is the start month,
          // and month 3 is two months after it. SQL Substring is 1-based, so positions 6 and 7
          // hold the month digits of a date written as a four-digit year, a separator and a
          // two-digit month. Opening and closing documents are excluded.
          var eachMonth = CKernelMgr.Instance().CurrentYear.StartDate.AddMonth(month - 1).ToMonth();
          cnd = Condition.Merge(cnd,
              Condition.Make("d.DocDate", CKernelMgr.Instance().CurrentYear.StartDate,
                      CKernelMgr.Instance().CurrentYear.EndDate),
                  Condition.MakeNumeric("Convert(int, Substring(d.DocDate, 6, 2))", eachMonth),
                  Condition.MakeNotInNumeric("d.ID", new int[] { openingID, closingID }));
        }
      }
      else
      {
        // In range mode, both the opening and closing journals are left out, so only ordinary
        // documents count.
        cnd = Condition.Merge(cnd,
            Condition.MakeNumericNotEqual("d.ID", openingID),
            Condition.MakeNumericNotEqual("d.ID", closingID),
            Condition.Make("d.DocDate", xFromDate, xToDate));
      }

      List<CBilanItem> list = new List<CBilanItem>();
      // Only turns whose AccID matches one of these accounts produce rows. The rest are dropped
      // silently.
      var accs = GetAccountsLevel2();

      // The status filter is shown as a subtitle only for a positive status value.
      if (docStatus > 0)
      {
        message2 = "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(docStatus);
      }

      // remain chooses between accumulated balances and period turnover. Both use the same
      // condition and status.
      var turns = remain
          ? CKernelMgr.Instance().GetAccRemains(EAccountType.General, cnd, docStatus)
          : CKernelMgr.Instance().GetAccTurns(EAccountType.General, cnd, docStatus);
      if (turns == null || turns.Count == 0)
        return null;

      //تراز اختتامیه وجود ندارد: در تراز افتتاحیه بدهکار و بستانکار عوض شوند
      if (byMonth && month == 13 && closingID == 0)
      {
        // Swapping turns a debit balance of 500 into a credit of 500, so the computed remains read
        // as the reversing entries.
        foreach (var turn in turns)
        {
          var debit = turn.Debit;
          turn.Debit = turn.Credit;
          turn.Credit = debit;
        }
      }

      // All debit rows come first, then all credit rows. An account with both a debit and a credit
      // turn appears twice, once in each block.
      foreach (var t in turns.Where(t => t.Debit > 0))
      {
        CAccount acc = accs.FirstOrDefault(x => x.ID == t.AccID);
        if (acc != null)
        {
          CBilanItem i = new CBilanItem();
          i.CurDebit = t.Debit;
          i.CurCredit = 0;
          i.AccountCode = acc.Code;
          i.AccountName = acc.Name;
          list.Add(i);
        }
      }
      foreach (var t in turns.Where(t => t.Credit > 0))
      {
        CAccount acc = accs.FirstOrDefault(x => x.ID == t.AccID);
        if (acc != null)
        {
          CBilanItem i = new CBilanItem();
          i.CurDebit = 0;
          i.CurCredit = t.Credit;
          i.AccountCode = acc.Code;
          i.AccountName = acc.Name;
          list.Add(i);
        }
      }
      if (list.Count <= 0) return null;

      CReport2 rpt = new CReport2("RptBooks");
      rpt.ReportTitle = message;
      rpt.SetHeaderFont(FontSize.Tiny);
      rpt.Orientation = default(StiPageOrientation);
      rpt.SetHeaderFont(FontSize.Normal);
      rpt.SetBodyFont(FontSize.Normal);

      rpt.AddColumn(EReportCellType.Code, "", "رديف".Translate(), 9, false, "LineNumber",
          ContentAlignment.TopRight);
      rpt.AddColumn(EReportCellType.Code, "", "كد حساب".Translate(), 18, false, "AccountCode",
          ContentAlignment.TopRight);
      rpt.AddColumn(EReportCellType.Constant, "", "عنوان حساب".Translate(), 50, true, "AccountName",
          ContentAlignment.TopRight);
      rpt.AddColumn(EReportCellType.Number, "گردش طي دوره".Translate(), "بدهكار".Translate(), 35, false,
          "CurDebit",
          ContentAlignment.TopRight, false, true);
      rpt.AddColumn(EReportCellType.Number, "گردش طي دوره".Translate(), "بستانكار".Translate(), 35, false,
          "CurCredit",
          ContentAlignment.TopRight, false, true);

      int line = 0;

      // The status subtitle goes into row 1 of the column header, under the report title.
      if (!message2.Empty())
        rpt.AddText("columnHeader", EReportCellType.Constant, message2, 0,
            ++line, rpt.PageWidth, ETextAnchor.HCenter, ContentAlignment.TopCenter);
      //بایندینگ داده
      rpt.DataSource = list;
      return rpt;
    }
    #endregion

    #region RoundAccountsRemain

    /// <summary>
    /// Adds one rounding item per ledger group whose net balance up to the journal date has a
    /// fraction. A balancing item on the kernel's round account then evens out the journal.
    /// </summary>
    public void RoundAccountsRemain(ref CJournal xJournal, string xDocKindCnd = null)
    {
      xJournal.Comments = "روند مانده حسابها".Translate();
      xJournal.DocStatus = EDocStatus.Accepted;
      xJournal.JournalType = EJournalType.Normal;
      CAccount account = CKernelMgr.Instance().RoundAccount;

      // Items dated on or before the journal's own date are included, filtered by the given and
      // the permitted document kinds.
      string cnd = Condition.Merge(CalrenorOther.Format(xDocKindCnd, "g.GenericDoc.DocKind"), AccessMgr.Instance()
          .GetDocKindCondition("g.GenericDoc.DocKind"), Condition.MakeLessThanOrEqual("g.ItemDate", xJournal.DocDate));

      DBSession sess = new DBSession(false, true);
      // Each row holds five dimension IDs, then the debit sum at index 5 and the credit sum at
      // index 6.
      IList rows = sess.GetList("select " +
                               "g.Account.ID,g.SubSb.ID,g.Place.ID,g.Center.ID,g.Project.ID, sum(g.Debit),sum(g.Credit) " +
                               "from CGenLdItem g " + "where " + cnd + " group by g.Account.ID,g.SubSb.ID,"
                               + "g.Place.ID,g.Center.ID,g.Project.ID " +
                               "order by g.Account.ID,g.SubSb.ID,g.Place.ID,g.Center.ID,g.Project.ID");
      sess.Close();


      string dsc = "بابت روند مانده حساب".Translate();
      int i = 0;

      foreach (Array row in rows)
      {
        double diff = (double) row.GetValue(5) - (double) row.GetValue(6);
        // rem is the fractional part removed by rounding. A net of 100.4 gives 0.4, posted as
        // credit, which leaves 100. A net of -100.4 rounds to -100 and gives -0.4, posted as debit
        // 0.4. Math.Round rounds halves to even, so 100.5 also gives a credit of 0.5.
        double rem = diff - Math.Round(diff);
        if (rem != 0)
        {
          CJournalItem item = new CJournalItem();
          item.RowNo = ++i;
          // A null ID in the grouped row leaves that dimension empty on the item.
          item.Account = row.GetValue(0) != null ? ((int) row.GetValue(0)).Get<CAccount>() : null;
          item.SubSb = row.GetValue(1) != null ? ((int) row.GetValue(1)).Get<CSubSb>() : null;
          item.Place = row.GetValue(2) != null ? ((int) row.GetValue(2)).Get<CPlace>() : null;
          item.Center = row.GetValue(3) != null ? ((int) row.GetValue(3)).Get<CCenter>() : null;
          item.Project = row.GetValue(4) != null ? ((int) row.GetValue(4)).Get<CProject>() : null;
          item.Debit = rem < 0 ? Math.Abs(rem) : 0;
          item.Credit = rem > 0 ? rem : 0;
          item.Dsc = dsc;
          xJournal.AddItem(item);
        }
      }

      // The net of the rounding items is posted opposite on the round account. For example, items
      // totalling debit 0.3 and credit 0.7 give -0.4, which becomes a debit of 0.4.
      double toTransmit = xJournal.DebitAmount - xJournal.CreditAmount;
      if (toTransmit != 0)
      {
        CJournalItem item = new CJournalItem();

        item.RowNo = ++i;
        item.Account = account;
        item.Debit = toTransmit < 0 ? Math.Abs(toTransmit) : 0;
        item.Credit = toTransmit > 0 ? toTransmit : 0;
        item.Dsc = dsc;
        xJournal.AddItem(item);
      }

      xJournal.AddEpsilonItems = true;
      xJournal.GenerateGenLdItems();
    }
    #endregion

    #region EndingAccounts

    /// <summary>
    /// واگذاری مانده حسابها
    /// </summary>
    /// <param name="xJournal"></param>
    /// <param name="srcCnd"></param>
    /// <param name="dstAccount"></param>
    /// <param name="dstSubSb"></param>
    /// <param name="dstPlace"></param>
    /// <param name="dstCenter"></param>
    /// <param name="dstProject"></param>
    public void EndingAccounts(ref CJournal xJournal, string srcCnd,
        CAccount dstAccount, CSubSb dstSubSb, CPlace dstPlace, CCenter dstCenter, CProject dstProject)
    {
      // Moves the balance of each ledger group matching srcCnd to the destination account, as a
      // pair of items with equal amounts on opposite sides.
      xJournal.Comments = "بستن حسابها".Translate();
      xJournal.DocStatus = EDocStatus.Accepted;
      xJournal.JournalType = EJournalType.Normal;

      string cnd = Condition.Merge(AccessMgr.Instance().GetDocKindCondition("g.DocKind"), srcCnd);

      // {0} is the ledger-item alias and g its joined document. The min and max map DocKind 2 to 2
      // and every other kind to 1, and HAVING drops groups whose balance is within Epsilon.
      IList<object[]> rows = CGenLdItem.GetList<object[], CGenLdItem>
          (new QueryParam()
          {
            Select = "{0}.Account.ID,{0}.SubSb.ID,{0}.Place.ID,{0}.Center.ID,{0}.Project.ID,"
                     + "sum({0}.Debit), sum({0}.Credit),"
                     + @"min(case g.DocKind when 2 then 2 else 1 end), 
                    max(case g.DocKind when 2 then 2 else 1 end)",
            Join = "join {0}.GenericDoc g",
            Condition = cnd
                        + " group by {0}.Account.ID,{0}.SubSb.ID,{0}.Place.ID,{0}.Center.ID,{0}.Project.ID "
                        + @"having abs(sum({0}.Debit) - sum({0}.Credit)) > " + CKernelMgr.Epsilon +
                        " order by {0}.Account.ID,{0}.SubSb.ID,{0}.Place.ID,{0}.Center.ID,{0}.Project.ID"
          }, false);

      string dsc = "بابت بستن حساب".Translate();
      List<CJournalItem> items = new List<CJournalItem>();
      bool hasAutomatic = false;
      bool hasEntireTransferring = false;
      foreach (object[] o in rows)
      {
        // A positive amount is a debit balance. The source item gets it through SetCredit and the
        // destination through SetDebit.
        double amount = (double) o[5] - (double) o[6];
        //معادل صفر نیست
        if (!CKernelMgr.IsEqual(amount, 0))
        {
          // The flags collect whether any group's lowest mapped kind equals Automatic, or its
          // highest equals EntireTransferring.
          hasAutomatic |= ((int) o[7]) == (int) EDocKind.Automatic;
          hasEntireTransferring |= ((int) o[8]) == (int) EDocKind.EntireTransferring;

          CJournalItem item = new CJournalItem
          {
            Account = o[0].Get<CAccount>(),
            SubSb = o[1].Get<CSubSb>(),
            Place = o[2].Get<CPlace>(),
            Center = o[3].Get<CCenter>(),
            Project = o[4].Get<CProject>(),
            Dsc = dsc
          };
          item.SetCredit(amount);
          items.Add(item);
          // A null destination argument keeps the source value. Subsidiary, center and project are
          // kept only if the resulting account supports them, while place is copied with no
          // account check.
          item = new CJournalItem
          {
            Account = dstAccount ?? item.Account,
            SubSb = (dstAccount ?? item.Account).HasSubSb ? dstSubSb ?? item.SubSb : null,
            Place = dstPlace ?? item.Place,
            Center = (dstAccount ?? item.Account).HasCenter ? dstCenter ?? item.Center : null,
            Project = (dstAccount ?? item.Account).HasProject ? dstProject ?? item.Project : null,
            Dsc = dsc
          };
          item.SetDebit(amount);
          items.Add(item);
        }
      }

      // Items are added in order of net debit minus credit, then by account code and subsidiary
      // code, so credit-heavy items come first.
      foreach (var item in items.OrderBy(x => x.Debit - x.Credit).ThenBy(x => x.AccountCode)
          .ThenBy(x => x.SubSbCode))
      {
        xJournal.AddItem(item);
      }

      // The document kind changes only when some group came from an EntireTransferring document
      // and none from an Automatic one.
      if (hasEntireTransferring && !hasAutomatic)
        xJournal.SetDocKind(EDocKind.EntireTransferring);
      xJournal.GenerateGenLdItems();
    }
    #endregion
  }
}
