/*
 * Builds two Stimulsoft-backed report definitions: a journal voucher printout and an account book
 * (ledger) with running balances. GetRptJournals reads the journal items, reshapes them according
 * to kernel print settings, and lays out one group per journal. GetRptAccountBookData queries
 * ledger items once per account: one aggregate query for the balance before the period and one
 * detail query for the period. It accumulates a running remain per account. GetRptAccountBook lays
 * out those rows grouped by account, computing them first unless the caller supplies them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using Stimulsoft.Report.Components;

namespace Solvorio.Book
{
  public partial class CBookMgr
  {
    public CReport2 GetRptJournals(string xCnd)
    {
      // When UseGenNo is 5, the caller's condition is wrapped in an Exists test over the journal's
      // GenericDoc, together with the user's document restrictions, and the generic ledger detail
      // report is returned instead. If that path throws, the exception is swallowed and the
      // journal layout below is built.
      if(CKernelMgr.Instance().UseGenNo == 5)
      {
        try
        {
          string tmpCnd = Condition.Exists<CJournal>("{0}.GenericDoc", Condition.Merge(CGenericDoc.UserCondition("{0}.GenericDoc"), xCnd), CGenLdItem.CGenericDocField);
          return CKernelMgr.Instance().RptGenLdDetail("چاپ سند حسابداري".Translate(), tmpCnd, null, true);
        }
        catch { }
      }

      // The condition is formatted against the "{0}.Journal" alias before querying. An empty
      // condition skips the query entirely, and the method returns null, as it does when the query
      // yields no items.
      xCnd = CalrenorOther.Format(xCnd, "{0}.Journal");
      IList<IGenLdItem> lstOutJournalItems = CalrenorOther.Empty(xCnd) ? null : Instance().GetRptJournalsData(xCnd);
      if(lstOutJournalItems == null || !lstOutJournalItems.Any())
      {
        return null;
      }
      bool tmpPrintTabularGenLd = CKernelMgr.Instance().PrintTabularGenLd;
      bool tmpPrintTabularGenLdSubSbName = CKernelMgr.Instance().PrintTabularGenLdSubSbName;
      bool tmpPrintDetailAmount = CKernelMgr.Instance().PrintDetailAmount;
      bool tmpPrintSummarizeItems = CKernelMgr.Instance().PrintSummarizeItems;
      bool tmpPrintPlace = CKernelMgr.Instance().UsePlace && CKernelMgr.Instance().PrintPlace;
      bool tmpPrintCenter = CKernelMgr.Instance().UseCenter && CKernelMgr.Instance().PrintCenter;
      bool tmpPrintProject = CKernelMgr.Instance().UseProject && CKernelMgr.Instance().PrintProject;
      bool tmpPrintDocRefNo = CKernelMgr.Instance().UseDocRefNo && CKernelMgr.Instance().PrintDocRefNo;
      bool tmpPrintSubSb = CKernelMgr.Instance().PrintSubSb;
      bool tmpPrintDateTime = CKernelMgr.Instance().GenLdPrintDateTime;
      bool tmpPrintOutlineAccounts = CKernelMgr.Instance().PrintOutlineAccounts;

      // Sub-account rows are stripped before summarizing, so the summarizing step and both
      // reshaping modes only ever see items without sub-accounts when PrintSubSb is off.
      if(!tmpPrintSubSb)
      {
        lstOutJournalItems = CKernelMgr.Instance().RemoveSubAccounts(lstOutJournalItems);
      }
      if(tmpPrintSummarizeItems)
      {
        lstOutJournalItems = Instance().BriefJournalItems(lstOutJournalItems, CKernelMgr.Instance().PrintIgnoreSummarizeSingleItems);
      }

      IList<IGenLdItem> lstViewJournalItems;
      // Three mutually exclusive views: tabular keeps the flat item list (copied into a new list),
      // detail-amount groups items down to sub-subsidiary or subsidiary level per
      // PrintDetailSubsi, and otherwise items are laid out in staired form.
      if(tmpPrintTabularGenLd)
      {
        lstViewJournalItems = new List<IGenLdItem>(lstOutJournalItems);
      }
      else
      {
        if(tmpPrintDetailAmount)
        {
          lstViewJournalItems = CKernelMgr.Instance().SetToGrouped(lstOutJournalItems, tmpPrintSubSb, tmpPrintPlace, tmpPrintCenter, tmpPrintOutlineAccounts, tmpPrintProject, CKernelMgr.Instance().PrintDetailSubsi ? EAccountLevel.SubSubsidiary : EAccountLevel.Subsidiary);
        }
        else
        {
          lstViewJournalItems = CKernelMgr.Instance().SetToStaired(lstOutJournalItems, tmpPrintSubSb, tmpPrintPlace, tmpPrintCenter, tmpPrintOutlineAccounts, tmpPrintProject);
        }
      }

      CReport2 result = new CReport2("RptJournal");
      result.ReportTitle = Instance().JournalTitle;
      // The form number is looked up as the parameter "IsoFormNo" followed by the DocType of the
      // first item's journal, so a batch of mixed document types still uses only the first item's
      // type.
      result.FormNo = Param.GetParam("IsoFormNo" + lstViewJournalItems.Cast<CJournalItem>().FirstOrDefault().Journal.DocType.ToString(), true);
      // Journal.ID is group 0 and also the paging group, so each journal is laid out as its own
      // group with its own page numbering.
      result.AddGroup("Journal.ID", "");
      result.PagingGroupIndex = 0;
      result.ResetGroupPageNumber = true;
      result.SetHeaderFont();
      // In the Farsi culture the detail font becomes bold and one point smaller than the value
      // font. Value cells then share that same font, so for a 9pt value font both end up 8pt bold.
      if(AppConfig.Instance().CultureIsFa)
      {
        result.DetailFont = new Font(result.ValueFont.FontFamily, result.ValueFont.Size - 1f, FontStyle.Bold);
        result.ValueFont = result.DetailFont;
      }
      result.HasDateTime = tmpPrintDateTime;
      // Header block: three rows of label/value pairs showing document number and kind, journal
      // type, date, status and comments, repeated for each journal group.
      result.AddText("columnHeader", EReportCellType.MixedRow, "شماره:".Translate(), 173, 1, 12);
      result.AddValue("columnHeader", EReportCellType.MixedRow, "Journal.DocNoKind", 145, 1, 28);
      result.AddText("columnHeader", EReportCellType.MixedRow, "نوع:".Translate(), 35, 1, 12);
      result.AddValue("columnHeader", EReportCellType.MixedRow, "Journal.JournalTypeTitle", 7, 1, 28);
      result.AddText("columnHeader", EReportCellType.MixedRow, "تاريخ:".Translate(), 173, 2, 12);
      result.AddValue("columnHeader", EReportCellType.MixedRow, "Journal.DocDate", 145, 2, 28);
      result.AddText("columnHeader", EReportCellType.MixedRow, "وضعيت:".Translate(), 35, 2, 12);
      result.AddValue("columnHeader", EReportCellType.MixedRow, "Journal.DocStatusTitle", 7, 2, 28);
      result.AddText("columnHeader", EReportCellType.MixedRow, "توضيح:".Translate(), 173, 3, 12);
      result.AddValue("columnHeader", EReportCellType.MixedRow, "Journal.Comments", 0, 3, 173);


      bool tmpUseMultiCurrency = CKernelMgr.Instance().UseMultiCurrency;

      // Tabular layout: one column per flat item field, with optional place, sub-subsidiary,
      // center, project, reference-number and currency columns gated by the settings read above.
      if(tmpPrintTabularGenLd)
      {
        result.AddColumn(EReportCellType.EntityRow, "", "رديف".Translate(), 8, false, "LineNumber");
        if(tmpPrintPlace)
          result.AddColumn(EReportCellType.EntityRow, "", "محل".Translate(), 15, false, "PlaceCode");
        result.AddColumn(EReportCellType.EntityRow, "", "معين".Translate(), 18, false, "AccountCode");
        if(tmpPrintSubSb)
        {
          result.AddColumn(EReportCellType.EntityRow, "", "تفصيلي".Translate(), 15, false, "SubSbCode");
          // Printing the sub-subsidiary name adds a wide wrapping column and switches the page to
          // landscape to make room.
          if(tmpPrintTabularGenLdSubSbName)
          {
            result.Orientation = StiPageOrientation.Landscape;
            result.AddColumn(EReportCellType.MixedRow, "", "شرح تفصيلي".Translate(), 30, true, "SubSbName");
          }
        }
        if(tmpPrintCenter)
        {
          result.AddColumn(EReportCellType.EntityRow, "", "مركزهزينه".Translate(), 15, false, "CenterCode");
        }
        if(tmpPrintProject)
        {
          result.AddColumn(EReportCellType.EntityRow, "", "پروژه".Translate(), 15, false, "ProjectCode");
        }
        result.AddColumn(EReportCellType.MixedRow, "", "شرح".Translate(), 50, true, "Dsc");
        if(tmpPrintDocRefNo)
          result.AddColumn(EReportCellType.MixedRow, "", "عطف".Translate(), 15, false, "DocRefNo");
        // The currency column appears only when at least one item's current currency is not the
        // base currency. A document entirely in base currency prints without it even when
        // multi-currency is enabled.
        if(tmpUseMultiCurrency)
        {
          if(!lstViewJournalItems.Cast<CJournalItem>().All(a => a.CurrentCurrency.IsBaseCurrency()))
            result.AddColumn(EReportCellType.MixedRow, "", "ارز".Translate(), 15, false, "CurrencyAmountSymbol");
        }

        // With multi-currency on, the debit and credit columns bind to the amounts converted to
        // base currency, so the column totals stay in one currency.
        result.AddColumn(EReportCellType.Value, "", "بدهكار".Translate(), 28, false, tmpUseMultiCurrency ? "DebitAsBaseCurrency" : "Debit", ContentAlignment.TopRight, true);
        result.AddColumn(EReportCellType.Value, "", "بستانكار".Translate(), 28, false, tmpUseMultiCurrency ? "CreditAsBaseCurrency" : "Credit", ContentAlignment.TopRight, true);

      }
      else
      {
        // Non-tabular layout binds to the staired code and description fields produced by
        // SetToGrouped or SetToStaired. The line number appears only in the staired view, not the
        // grouped one.
        if(!tmpPrintDetailAmount)
          result.AddColumn(EReportCellType.EntityRow, "", "رديف".Translate(), 8, false, "LineNumber");

        result.AddColumn(EReportCellType.MixedRow, "", "كد حساب".Translate(), 20, false, "StairedCode");
        result.AddColumn(EReportCellType.MixedRow, "", "شرح".Translate(), 50, true, "StairedDsc");
        if(tmpPrintDocRefNo)
          result.AddColumn(EReportCellType.MixedRow, "", "عطف".Translate(), 15, false, "DocRefNo");
        // Detail-amount mode adds a single-row Amount column for the per-item part amount beside
        // the debit and credit totals.
        if(tmpPrintDetailAmount)
          result.AddColumn(EReportCellType.SingleRow, "", "مبلغ جزء".Translate(), 28, false, "Amount");

        if(tmpUseMultiCurrency)
          if(lstViewJournalItems.Cast<CJournalItem>().Any(a => a.CurrentCurrency != null && !a.CurrentCurrency.IsBaseCurrency()))
            result.AddColumn(EReportCellType.MixedRow, "", "ارز".Translate(), 15, false, "CurrencyAmountSymbol");
        result.AddColumn(EReportCellType.Value, "", "بدهكار".Translate(), 28, false, tmpUseMultiCurrency ? "DebitAsBaseCurrency" : "Debit", ContentAlignment.TopRight, true);
        result.AddColumn(EReportCellType.Value, "", "بستانكار".Translate(), 28, false, tmpUseMultiCurrency ? "CreditAsBaseCurrency" : "Credit", ContentAlignment.TopRight, true);

        // In detail-amount mode each column gets a bold font for tagged rows. The staired
        // description uses the text font one point larger, and every other column uses the value
        // font at its own size.
        if(tmpPrintDetailAmount)
        {
          foreach(CReportColumn2 item in result.Columns)
          {
            if(item.Value == "StairedDsc")
            {
              item.TagedFont = new Font(result.TextFont.FontFamily, result.TextFont.Size + 1f, FontStyle.Bold);
            }
            else
            {
              item.TagedFont = new Font(result.ValueFont.FontFamily, result.ValueFont.Size, FontStyle.Bold);
            }
          }
        }
      }




      result.DataSource = lstViewJournalItems;
      return result;
    }




    /// <summary>
    /// Returns account book rows ordered account by account. For each account there is an optional
    /// opening-balance row followed by one row per ledger item in the period, each carrying the
    /// cumulative Remain (debit minus credit).
    /// </summary>
    public IList<CAccountBookItem> GetRptAccountBookData(EAccountLevel xBookType, int xStartGenNo, int xEndGenNo, string xStartDocDate, string xEndDocDate, int xDocStatus, string xAccountCnd, bool xShowOldRemain, string xPlaceCondition, string xDocKindCnd)
    {
      // Shared filter for both queries: user restrictions on ledger items, the document-status
      // bitmask, the caller's place condition, the document-kind condition, and the document kinds
      // the current user may access.
      string tmpGenLdItemCndAll = Condition.Merge(
        CGenLdItem.GetUserCondition("genLdItem"),
        Condition.MakeBitMask<EDocStatus>($"{CGenLdItem.CGenericDocField}.DocStatus", xDocStatus), xPlaceCondition,
        CalrenorOther.Format(xDocKindCnd, $"{CGenLdItem.CGenericDocField}.DocKind"),
        AccessMgr.Instance().GetDocKindCondition($"{CGenLdItem.CGenericDocField}.DocKind"));

      // Prior balance condition. With a starting document number it covers items dated on or
      // before the end date whose number is below xStartGenNo. Otherwise it covers items dated
      // strictly before the start date.
      string tmpGenLdItemCndLast = xStartGenNo > 0
        ? Condition.Merge(Condition.MakeLessThanOrEqual("genLdItem.ItemDate", xEndDocDate), Condition.MakeNumericLessThan($"{CGenLdItem.CGenericDocField}." + CGenericDoc.GenNoField, xStartGenNo), tmpGenLdItemCndAll)
        : Condition.Merge(Condition.MakeLessThan("genLdItem.ItemDate", xStartDocDate), tmpGenLdItemCndAll);
      // Period condition: items within the date range and within the document-number range, plus
      // the shared filter.
      string tmpGenLdItemCndCur = Condition.Merge(Condition.Make("genLdItem.ItemDate", xStartDocDate, xEndDocDate), Condition.MakeNumeric($"{CGenLdItem.CGenericDocField}." + CGenericDoc.GenNoField, xStartGenNo, xEndGenNo), tmpGenLdItemCndAll);
      List<CAccountBookItem> result = new List<CAccountBookItem>();
      DBSession tmpSession = new DBSession(false);
      try
      {
        xAccountCnd = CalrenorOther.Format(xAccountCnd, "acc");
        // For the sub-subsidiary book with no account filter, only leaf accounts are listed, so
        // each listed account has its own items. The condition is then prefixed with " where "
        // only when non-empty.
        xAccountCnd = xBookType == EAccountLevel.SubSubsidiary && CalrenorOther.Empty(xAccountCnd) ? "acc.IsLeaf = 1" : xAccountCnd;
        xAccountCnd = CalrenorOther.Empty(xAccountCnd) ? xAccountCnd : " where " + xAccountCnd;
        // Levels up to SubSubsidiary are read from CAccount. Higher levels use the entity named
        // "C" plus the level name, e.g. Project maps to CProject.
        string tmpAccountName = xBookType <= EAccountLevel.SubSubsidiary ? typeof(CAccount).Name : ("C" + xBookType.ToString().Trim());
        foreach(IGenericAccount acc in tmpSession.GetList("from " + tmpAccountName + " acc " + xAccountCnd + " order by ltrim(acc.Code)"))
        {
          double tmpPrev = 0.0;
          string tmpCurAcc = "";
          // Chooses the ledger item property that links to this account: Account for
          // sub-subsidiary accounts, or the level's own name for Public, Outline, Detailed and
          // Project. The account's cluster condition is built on that property.
          switch(xBookType)
          {
            case EAccountLevel.SubSubsidiary: tmpCurAcc = "Account"; break;
            case EAccountLevel.Public: tmpCurAcc = xBookType.ToString().Trim(); break;
            case EAccountLevel.Outline: tmpCurAcc = xBookType.ToString().Trim(); break;
            case EAccountLevel.Detailed: tmpCurAcc = xBookType.ToString().Trim(); break;
            case EAccountLevel.Project: tmpCurAcc = xBookType.ToString().Trim(); break;
          }
          string tmpClsCond = ((ITreeNode)acc).GetClusterCondition($"genLdItem.{tmpCurAcc}", false);

          string tmpWhrClur = " Where " + Condition.Merge(tmpGenLdItemCndCur, tmpClsCond);
          string tmpWhrLs = " Where " + Condition.Merge(tmpGenLdItemCndLast, tmpClsCond);
          // Aggregate query returning one row of summed Debit and Credit for this account before
          // the period.
          string tmpSQLPrev = "select sum(" + CGenLdItem.DebitField + "), sum(" + CGenLdItem.CreditField + ")";
          tmpSQLPrev += " from " + typeof(CGenLdItem).Name + "  genLdItem";
          tmpSQLPrev += tmpWhrLs;
          bool tmpHasGeNo = CKernelMgr.Instance().UseGenNo > 0;

          string tmpSQL = "select";
          tmpSQL += " genLdItem.GenericDoc.DocNo";
          tmpSQL += $" ,genLdItem.ItemDate";
          tmpSQL += $" ,genLdItem.Dsc";
          tmpSQL += $" ,genLdItem.Debit";
          tmpSQL += $" ,genLdItem.Credit";
          // Column 5 is the generic document number when UseGenNo is enabled, otherwise the ledger
          // number. Either value lands in GenLdNo below.
          if(tmpHasGeNo)
            tmpSQL += " ,genLdItem.GenericDoc.GenNo";
          else
            tmpSQL += " ,genLdItem.GenLd.GenLdNo";
          tmpSQL += $" from {typeof(CGenLdItem).Name} genLdItem";
          tmpSQL += tmpWhrClur;
          // Ordering by account, then date, then IsCredit fixes the sequence in which the running
          // remain is accumulated.
          tmpSQL += $" order by genLdItem.{tmpCurAcc}.{CGenLdItem.IDField}, genLdItem.ItemDate, genLdItem.IsCredit";

          IList tmpList = tmpSession.GetList(tmpSQL);
          IList tmpPrevList = tmpSession.GetList(tmpSQLPrev);
          // The opening row is added only when requested and the prior sums differ. Otherwise
          // tmpPrev stays 0, so running balances start from zero.
          if(xShowOldRemain && tmpPrevList != null && tmpPrevList.Count > 0 && tmpPrevList[0] != null)
          {
            Array tmpVals = (Array)tmpPrevList[0];
            double tmpPrevDeb = CalrenorOther.GetDoubleArrayValue(tmpVals, 0);
            double tmpPrevCre = CalrenorOther.GetDoubleArrayValue(tmpVals, 1);
            // Prior debit 1500 and credit 400 give an opening row with Debit 1100, Credit 0 and
            // Remain 1100. Equal sums produce no row.
            if(tmpPrevDeb != tmpPrevCre)
            {
              CAccountBookItem tmpItem = new CAccountBookItem();
              tmpItem.AccountID = ((IBizObject)acc).ID;
              tmpItem.AcountCodeName = acc.AccountCodeName;
              // The opening row's description names the starting document number when a number
              // range was given, otherwise the start date.
              if(xStartGenNo != 0 || xEndGenNo != 0)
              {
                tmpItem.Dsc = "مانده قبل از سند شماره ".Translate() + xStartGenNo.ToString();
              }
              else
              {
                tmpItem.Dsc = "مانده قبل از ".Translate() + xStartDocDate;
              }
              tmpItem.Debit = tmpPrevDeb > tmpPrevCre ? tmpPrevDeb - tmpPrevCre : 0;
              tmpItem.Credit = tmpPrevCre > tmpPrevDeb ? tmpPrevCre - tmpPrevDeb : 0;
              tmpPrev = tmpItem.Debit - tmpItem.Credit;
              tmpItem.Remain = tmpPrev;
              result.Add(tmpItem);
            }
          }
          foreach(Array tmpVals in tmpList)
          {
            CAccountBookItem tmpItem = new CAccountBookItem
            {
              AccountID = ((IBizObject)acc).ID,
              AcountCodeName = acc.AccountCodeName,
              DocNo = CalrenorOther.GetIntArrayValue(tmpVals, 0),
              DocDate = CalrenorOther.GetStringArrayValue(tmpVals, 1),
              Dsc = CalrenorOther.GetStringArrayValue(tmpVals, 2),
              Debit = CalrenorOther.GetDoubleArrayValue(tmpVals, 3),
              Credit = CalrenorOther.GetDoubleArrayValue(tmpVals, 4)
            };
            // Continuing the example, an item with Debit 0 and Credit 300 brings the running
            // Remain to 800.
            tmpPrev += tmpItem.Debit - tmpItem.Credit;
            tmpItem.Remain = tmpPrev;
            tmpItem.GenLdNo = CalrenorOther.GetIntArrayValue(tmpVals, 5);
            // Only CAccount rows with a Debitor or Creditor nature can be tagged. A row is tagged
            // when its running balance runs against that nature, e.g. Remain -200 on a Debitor
            // account.
            if(acc is CAccount)
            {
              if(((CAccount)acc).Nature != EAccountNature.Other)
              {
                tmpItem.Taged = (((CAccount)acc).Nature == EAccountNature.Debitor && tmpItem.Remain < 0 ||
                                 ((CAccount)acc).Nature == EAccountNature.Creditor && tmpItem.Remain > 0);
              }
            }
            result.Add(tmpItem);
          }
        }
      }
      finally
      {
        // The session is closed in the finally block even when a query fails, so no partial result
        // is returned.
        tmpSession.Close();
      }
      return result;
    }

    /// <summary>
    /// Lays out the account book report. Precomputed rows can be passed in xResultData to skip the
    /// query. Otherwise GetRptAccountBookData builds them from the same filters.
    /// </summary>
    public CReport2 GetRptAccountBook(string xTitle, EAccountLevel xBookType, int xStartGenNo, int xEndGenNo, string xStartDocDate, string xEndDocDate, int xDocStatus, string xAccountCnd, bool xShowOldRemain, string xPlaceCondition = null, string xPlaceConditionTitle = null, string xDocKindCnd = null, IList<CAccountBookItem> xResultData = null)
    {
      if(xResultData == null)
      {
        xResultData = this.GetRptAccountBookData(xBookType, xStartGenNo, xEndGenNo, xStartDocDate, xEndDocDate, xDocStatus, xAccountCnd, xShowOldRemain,
                                                 xPlaceCondition, xDocKindCnd);
      }

      string tmpStatusTitle = "";
      string tmpSubTitle = "از تاريخ ".Translate() + xStartDocDate + " تا ".Translate() + xEndDocDate;
      // The subtitle always shows the date range and appends the document-number bounds only for
      // the positive ends of a non-zero range.
      if(xStartGenNo != 0 || xEndGenNo != 0)
      {
        tmpSubTitle = tmpSubTitle + (xStartGenNo > 0 ? " از سند ".Translate() + xStartGenNo.ToString() : "") + (xEndGenNo > 0 ? " تا سند ".Translate() + xEndGenNo.ToString() : "");
      }
      if(xDocStatus > 0)
      {
        tmpStatusTitle = tmpStatusTitle + "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);
      }
      // The place title is appended only when a place condition was actually applied. The status
      // line is printed only when something was added to it.
      tmpStatusTitle += CalrenorOther.Empty(xPlaceCondition) ? "" : xPlaceConditionTitle;
      CReport2 result = new CReport2("RptBooks");
      result.ReportTitle = xTitle;
      // Rows are grouped and paged by AccountID, with AcountCodeName as the group caption. This
      // relies on the rows already being ordered account by account.
      result.AddGroup("AccountID", "AcountCodeName");
      result.PagingGroupIndex = 0;
      result.AddText("columnHeader", EReportCellType.MixedRow, tmpSubTitle, 0, 1, result.PageWidth, ETextAnchor.MiddleCenter, ContentAlignment.TopCenter);
      if(!CalrenorOther.Empty(tmpStatusTitle))
      {
        result.AddText("columnHeader", EReportCellType.MixedRow, tmpStatusTitle, 0, 2, result.PageWidth, ETextAnchor.MiddleCenter, ContentAlignment.TopCenter);
      }
      result.AddColumn(EReportCellType.EntityRow, "", "رديف".Translate(), 10, false, "LineNumber");
      result.AddColumn(EReportCellType.MixedRow, "", "تاريخ".Translate(), 20, false, "DocDate");
      if(CKernelMgr.Instance().PrintGenLdNo)
        result.AddColumn(EReportCellType.EntityRow, "", "سند".Translate(), 13, false, "GenLdNo");
      result.AddColumn(EReportCellType.EntityRow, "", "رويداد".Translate(), 12, false, "DocNo");
      result.AddColumn(EReportCellType.MixedRow, "", "شرح".Translate(), 50, true, "Dsc");
      // The indexes of the debit, credit and remain columns are stored on the report. Tagged rows
      // show their remain in red, marking balances that run against the account's nature.
      result.IncRemainColumnIndex = result.AddColumn(EReportCellType.Value, "", "بدهكار".Translate(), 30, false, "Debit", ContentAlignment.TopRight, true, true);
      result.DecRemainColumnIndex = result.AddColumn(EReportCellType.Value, "", "بستانكار".Translate(), 30, false, "Credit", ContentAlignment.TopRight, true, true);
      result.RemainColumnIndex = result.AddColumn(EReportCellType.Value, "", "مانده".Translate(), 30, false, "Remain", ContentAlignment.TopRight, true, true);
      result.Columns[result.RemainColumnIndex].TagedForeColor = Color.Red;
      result.DataSource = xResultData;
      return result;
    }
  }
}
