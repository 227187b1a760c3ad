/*
 * Builds two printable accounting reports on the kernel manager: a side-by-side debit and credit
 * layout for chosen documents, and a general document print. RptBilanDocsData queries ledger items
 * for the given document IDs and, per document number, pairs the debit-side and credit-side
 * account totals row by row. RptBilanDocs lays out a CReport2 over those rows, computing them
 * itself when the caller passes none. BriefPrint reads its print settings from Instance(), shapes
 * the header by grouping key, then filters, optionally summarizes and orders the items before
 * picking columns. DefaultAccount loads the user's default account.
 */
using Solvorio.Common;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace Solvorio.Kernel
{
    using Tree;
    using Resource;

    public partial class CKernelMgr
    {
        //------------------------------------------------------------------------------
        public IList<ViewModel> RptBilanDocsData(IList<int> xDocIDs)
        {
            // Returns null rather than an empty list when no IDs are given; RptBilanDocs treats
            // both the same way and throws.
            if (xDocIDs == null || xDocIDs.Count == 0)
                return null;

            // Builds a comma-separated ID list for the IN condition and skips zero IDs, so {5, 0,
            // 7} becomes "5,7".
            var _strDocIDs = "";
            foreach (var DocID in xDocIDs.Where(x => x != 0))
                _strDocIDs += (_strDocIDs == "" ? "" : ",") + DocID.ToString();

            // The group by includes Debit and Credit, so the SQL sum merges only rows with equal
            // amounts for the same account, ledger and document; the per-account totals are
            // produced afterwards in memory.
            var _Data = CPersistable.GetList<ViewModel, CGenLdItem>(new QueryParam
            {
                Select = @"sum({0}.Debit) as Debit, sum({0}.Credit) as Credit, 
                           {0}.Account.ID as AccountID, {0}.Account.Code as AccountCode, 
                           {0}.Account.Name as AccountName, {0}.GenLd.ID as ID,
                           {0}.GenericDoc.DocNo as DocNo, {0}.GenericDoc.DocDate as DocDate, 
                           {0}.GenericDoc.Comments as Comments, {0}.GenericDoc.DocType as DocType",
                Condition = Condition.MakeIn("{0}.GenericDoc", _strDocIDs) + @" group by {0}.Account.ID, {0}.Account.Code, {0}.Account.Name, 
                                       {0}.Debit, {0}.Credit, {0}.GenLd.ID, {0}.GenericDoc.DocNo, 
                                       {0}.GenericDoc.DocDate, {0}.GenericDoc.Comments, {0}.GenericDoc.DocType",
                Sort = "{0}.Account.Code",
            }, true);

            // Collects one output row per debit/credit pair across all documents; the rows keep
            // the database order of document numbers.
            var _newData = new List<ViewModel>();
            // Grouping is by DocNo value alone, so documents that share a number are laid out as
            // one block.
            foreach (var _GroupedData in _Data?.GroupBy(g => g["DocNo"]))
            {
                // Debit side: rows with a non-zero Debit, summed per account. Header fields come
                // from the first row of each account group. Ordering converts AccountCode to
                // Int64, so codes must be numeric and sort by value, with "9" before "10".
                var _FirstData = _GroupedData?.Where(w => Convert.ToDouble(string.Format("{0}", w["Debit"])) != 0)?.GroupBy(g => g["AccountID"])
                                .Select(s => {
                                    var _w = s?.FirstOrDefault();
                                    return new ViewModel
                                    {
                                        { "Debit", s.Sum(sum => Convert.ToDouble(string.Format("{0}", sum["Debit"]))) },
                                        { "Credit", s.Sum(sum => Convert.ToDouble(string.Format("{0}", sum["Credit"]))) },
                                        { "AccountID", _w["AccountID"] },
                                        { "AccountCode", _w["AccountCode"] },
                                        { "AccountName", _w["AccountName"] },
                                        { "DocNo", _w["DocNo"] },
                                        { "DocDate", _w["DocDate"] },
                                        { "Comments", _w["Comments"] },
                                        { "DocType", _w["DocType"] },
                                    };
                                })?.OrderBy(o => Convert.ToInt64(string.Format("{0}", o["AccountCode"])))?.ToList();

                // Credit side, built the same way from rows with a non-zero Credit. A row carrying
                // both amounts appears on both sides.
                var _SecondData = 
                        _GroupedData?.Where(w => Convert.ToDouble(string.Format("{0}", w["Credit"])) != 0)?.GroupBy(g => g["AccountID"])
                                .Select(s => {
                                    var _w = s?.FirstOrDefault();
                                    return new ViewModel
                                    {
                                        { "Debit", s.Sum(sum => Convert.ToDouble(string.Format("{0}", sum["Debit"]))) },
                                        { "Credit", s.Sum(sum => Convert.ToDouble(string.Format("{0}", sum["Credit"]))) },
                                        { "AccountID", _w["AccountID"] },
                                        { "AccountCode", _w["AccountCode"] },
                                        { "AccountName", _w["AccountName"] },
                                        { "DocNo", _w["DocNo"] },
                                        { "DocDate", _w["DocDate"] },
                                        { "Comments", _w["Comments"] },
                                        { "DocType", _w["DocType"] },
                                    };
                                })?.OrderBy(o => Convert.ToInt64(string.Format("{0}", o["AccountCode"])))?.ToList();

                // Emits as many rows as the longer side. With 3 debit accounts and 1 credit
                // account, row 0 fills both sides and rows 1 and 2 show only debits.
                for (int _MAX = Math.Max(_FirstData?.Count() ?? 0, _SecondData?.Count() ?? 0), i = 0; i < _MAX; i++)
                {
                    // Document header values come from the credit list while the index is inside
                    // it, and from the debit list after that; both lists belong to the same DocNo
                    // group.
                    var _data = i < _SecondData.Count() ? _SecondData : _FirstData;
                    var _FirstItem = _data?.ElementAt(i);
                    // These flags tell whether the current index still has a debit or credit
                    // entry; once a side runs out, its name becomes "" and its amount null.
                    var _IsExists = i < _FirstData.Count();
                    var _SecondIsExists = i < _SecondData.Count();

                    // Account names print as "code - name", and the document type code is turned
                    // into a title through GetDocTypeTitle.
                    _newData.Add(new ViewModel
                    {
                        { "DocTypeTitle", GetDocTypeTitle($"{_FirstItem?.GetValue("DocType")}") },
                        { "DocDate", _FirstItem?.GetValue("DocDate") },
                        { "DocNo", _FirstItem?.GetValue("DocNo") },
                        { "Comments", _FirstItem?.GetValue("Comments") },
                        { "DebitAccountName", _IsExists ? _FirstData?.ElementAt(i) is var _h && _h != null ? $"{_h["AccountCode"]} - {_h["AccountName"]}" : null : "" },
                        { "Debit", !_IsExists ? null : _FirstData?.ElementAt(i)?.GetValue("Debit") },
                        { "CreditAccountName", _SecondIsExists ? _SecondData?.ElementAt(i) is var _c && _c != null ? $"{_c["AccountCode"]} - {_c["AccountName"]}" : null : "" },
                        { "Credit", !_SecondIsExists ? null : _SecondData?.ElementAt(i)?.GetValue("Credit") },
                    });
                }
            }

            return _newData;
        }
        //------------------------------------------------------------------------------
        public CReport2 RptBilanDocs(IList<int> xDocIDs, IList<ViewModel> xData = null)
        {
            // Rows passed in by the caller are used as they are; otherwise they are computed from
            // the IDs.
            xData = xData ?? RptBilanDocsData(xDocIDs);

            // Both null and empty data end here with a translated exception, so callers never get
            // an empty report.
            if (xData == null || xData.Count == 0)
                throw new Exception("موردي يافت نشد".Translate());

            CReport2 _Report = new CReport2
            {
                ReportName = "PrintBilanDocs",
                HasOwnerName = true,
            };
            _Report.SetHeaderFont(FontSize.Small);
            _Report.SetBodyFont(FontSize.Small);
            // Groups the output by document number, and PagingGroupIndex 0 refers to this first
            // group.
            _Report.AddGroup("DocNo", "", true, true);
            _Report.PagingGroupIndex = 0;

            // Horizontal positions are offsets from _xLoc. Labels sit at 173 and values to their
            // left. Each ++_yLoc starts a new header row, numbered 1 to 3.
            int _xLoc = 173;
            int _yLoc = 0;

            // Row 1: the title label starts at 97 (173 - 76), and the document type value fills 0
            // to 97.
            _Report.AddText("PageHeader", EReportCellType.Text, "گزارش تراز ".Translate(), _xLoc - 76, ++_yLoc, 15);
            _Report.AddValue("PageHeader", EReportCellType.Text, "DocTypeTitle", 0, _yLoc, _xLoc - 76);
            // Row 2 holds the number and the date. The date label is at 138 and its value at 113,
            // width 30.
            _Report.AddText("PageHeader", EReportCellType.Text, "شماره :".Translate(), _xLoc, ++_yLoc, 15);
            _Report.AddValue("PageHeader", EReportCellType.Text, "DocNo", _xLoc - 5, _yLoc, 10);
            _Report.AddText("PageHeader", EReportCellType.Text, "تاريخ :".Translate(), _xLoc - 35, _yLoc, 15);
            _Report.AddValue("PageHeader", EReportCellType.Text, "DocDate", _xLoc - 60, _yLoc, 30);
            // Row 3: the comments value runs from 0 across the full width up to the label.
            _Report.AddText("PageHeader", EReportCellType.Text, "توضيحات :".Translate(), _xLoc, ++_yLoc, 15);
            _Report.AddValue("PageHeader", EReportCellType.Text, "Comments", 0, _yLoc, _xLoc);

            // The four columns, debit account and amount followed by credit account and amount,
            // read the keys set in RptBilanDocsData.
            _Report.AddColumn(EReportCellType.Text, "", "عنوان حساب".Translate(), 50, true, "DebitAccountName");
            _Report.AddColumn(EReportCellType.MoneyText, "", "بدهكار".Translate(), 28, false, "Debit", ContentAlignment.TopRight, true);
            _Report.AddColumn(EReportCellType.Text, "", "عنوان حساب".Translate(), 50, true, "CreditAccountName");
            _Report.AddColumn(EReportCellType.MoneyText, "", "بستانكار".Translate(), 28, false, "Credit", ContentAlignment.TopRight, true);

            _Report.DataSource = xData;

            return _Report;
        }

        /// <summary>
        /// xGroup is used both as the grouping key and to pick the header layout. Only
        /// "GenericDoc.ID" gets the document header; any other key gets the ledger number and item
        /// date.
        /// </summary>
        public CReport2 BriefPrint(IList<IGenLdItem> xGenLdItems, string xGroup = "GenericDoc.ID")
        {
            CReport2 _Report = new CReport2("RptDoc");
            _Report.ReportTitle = Instance().DocPrintTitle;
            _Report.SetHeaderFont(FontSize.Large, FontStyle.Regular);
            _Report.SetBodyFont(FontSize.Large, FontStyle.Regular);
            _Report.AddGroup(xGroup, "", true, true);
            _Report.PagingGroupIndex = 0;
            _Report.ResetGroupPageNumber = true;

            // When UseGenNo is positive, the ledger number shown is GenericDoc.GenNo; otherwise it
            // is GenLd.GenLdNo.
            var _tagGenldNo = Instance().UseGenNo > 0 ? "GenericDoc.GenNo" : "GenLd.GenLdNo";

            if (xGroup == "GenericDoc.ID")
            {
                // With DocPrintDocGenldNo on, row 1 shows the document number and row 2 shows the
                // ledger number chosen above.
                if (Instance().DocPrintDocGenldNo)
                {
                    _Report.AddText("columnHeader", EReportCellType.Text, "رويداد:".Translate(), 173, 1, 12);
                    _Report.AddValue("columnHeader", EReportCellType.Text, "GenericDoc.DocNoKind", 145, 1, 28);

                    _Report.AddText("columnHeader", EReportCellType.Text, "سند:".Translate(), 173, 2, 12);
                    _Report.AddValue("columnHeader", EReportCellType.Text, _tagGenldNo, 155, 2, 18);
                    // A UseGenNo value of exactly 4 also prints GenericDoc.GenLdRefNo beside the
                    // ledger number on row 2.
                    if (Instance().UseGenNo == 4)
                    {
                        _Report.AddText("columnHeader", EReportCellType.Text, "عطف سند:".Translate(), 135, 2, 20);
                        _Report.AddValue("columnHeader", EReportCellType.Text, "GenericDoc.GenLdRefNo", 115, 2, 20);
                    }
                }
                else {
                    // Without the ledger number, row 1 shows only the document number, under a
                    // different label.
                    _Report.AddText("columnHeader", EReportCellType.Text, "شماره:".Translate(), 173, 1, 12);
                    _Report.AddValue("columnHeader", EReportCellType.Text, "GenericDoc.DocNoKind", 145, 1, 28);
                }

                // The left block, at x 7 to 49, carries the type, date and status on rows 2, 1 and
                // 3. Row 3 on the right holds the comments, from x 50 to 173.
                _Report.AddText("columnHeader", EReportCellType.Text, "نوع:".Translate(), 35, 2, 14);
                _Report.AddValue("columnHeader", EReportCellType.Text, "GenericDoc.DocTypeTitle", 7, 2, 28);

                _Report.AddText("columnHeader", EReportCellType.Text, "تاريخ:".Translate(), 35, 1, 14); 
                _Report.AddValue("columnHeader", EReportCellType.Text, "GenericDoc.DocDate", 7, 1, 28);

                _Report.AddText("columnHeader", EReportCellType.Text, "وضعيت:".Translate(), 35, 3, 14);
                _Report.AddValue("columnHeader", EReportCellType.Text, "GenericDoc.DocStatusTitle", 7, 3, 28);

                _Report.AddText("columnHeader", EReportCellType.Text, "توضيح:".Translate(), 173, 3, 12);
                _Report.AddValue("columnHeader", EReportCellType.Text, "GenericDoc.Comments", 50, 3, 123);
            }
            else {
                // For non-document grouping, the ledger number prints as a Number cell and the
                // date comes from ItemDate.
                _Report.AddText("columnHeader", EReportCellType.Text, "شماره:".Translate(), 173, 1, 12);
                _Report.AddValue("columnHeader", EReportCellType.Number, "GenLd.GenLdNo", 145, 1, 28);

                _Report.AddText("columnHeader", EReportCellType.Text, "تاريخ:".Translate(), 173, 2, 12);
                _Report.AddValue("columnHeader", EReportCellType.Text, "ItemDate", 145, 2, 28);
            }

            var _showDetail = Instance().DocPrintDetailAmount;
            var _summarizeFlag = Instance().DocPrintSummarizeItems;
            // Place, center, project and reference-number columns appear only when the feature is
            // in use and its print flag is on.
            var _showPlaceFlag = Instance().UsePlace && Instance().DocPrintPlace;
            var _showCenterFlag = Instance().UseCenter && Instance().DocPrintCenter;
            var _showProjectFlag = Instance().UseProject && Instance().DocPrintProject;
            var _showDocRefNoFlag = Instance().UseDocRefNo && Instance().DocPrintDocRefNo;
            var _showSubSbFlag = Instance().DocPrintSubSb;
            var _showTabularFlag = Instance().DocPrintTabularGenLd;
            var _showOutlineAccountsFlag = Instance().DocPrintOutlineAccounts;

            // Sub-account removal runs before summarizing and ordering, so those steps receive the
            // reduced list.
            if (!_showSubSbFlag)
            {
                xGenLdItems = Instance().RemoveSubAccounts(xGenLdItems, true, true, true, true);
            }

            // Summarizing replaces xGenLdItems, and DocPrintIgnoreSummarizeSingleItems is passed
            // through to BriefGenLdItems.
            if (_summarizeFlag)
            {
                xGenLdItems = Instance().BriefGenLdItems(xGenLdItems, Instance().DocPrintIgnoreSummarizeSingleItems);
            }

            // Exactly one ordering applies: tabular keeps the item order in a new list, detail
            // uses SetToGrouped, and anything else uses SetToStaired. Tabular wins even when
            // detail is on.
            IList<IGenLdItem> _sortedGenLdItems;
            if (_showTabularFlag)
                _sortedGenLdItems = new List<IGenLdItem>(xGenLdItems);
            else if (_showDetail)
                _sortedGenLdItems = Instance().SetToGrouped(xGenLdItems, _showSubSbFlag, _showPlaceFlag, _showCenterFlag, _showOutlineAccountsFlag, _showProjectFlag,
                    Instance().DocPrintDetailSubsi ? EAccountLevel.SubSb : EAccountLevel.Account);
            else
                _sortedGenLdItems = Instance().SetToStaired(xGenLdItems, _showSubSbFlag, _showPlaceFlag, _showCenterFlag, _showOutlineAccountsFlag, _showProjectFlag);

            // The tabular layout shows each code in its own column, with optional columns added
            // only when their flags are set.
            if (_showTabularFlag)
            {
                _Report.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 9, false, "LineNumber");
                if (_showPlaceFlag) _Report.AddColumn(EReportCellType.Number, "", "محل".Translate(), 15, false, "PlaceCode");
                _Report.AddColumn(EReportCellType.Number, "", "معين".Translate(), 18, false, "AccountCode");
                if (_showSubSbFlag) _Report.AddColumn(EReportCellType.Number, "", "تفصيلي".Translate(), 15, false, "SubSbCode");
                if (_showCenterFlag) _Report.AddColumn(EReportCellType.Number, "", "مركزهزينه".Translate(), 15, false, "CenterCode");
                if (_showProjectFlag) _Report.AddColumn(EReportCellType.Number, "", "پروژه".Translate(), 15, false, "ProjectCode");
                _Report.AddColumn(EReportCellType.Text, "", "شرح".Translate(), 50, true, "Dsc");
                if (_showDocRefNoFlag) _Report.AddColumn(EReportCellType.Text, "", "عطف".Translate(), 15, false, "DocRefNo");
                _Report.AddColumn(EReportCellType.MoneyText, "", "بدهكار".Translate(), 28, false, "Debit", ContentAlignment.TopRight, true);
                _Report.AddColumn(EReportCellType.MoneyText, "", "بستانكار".Translate(), 28, false, "Credit", ContentAlignment.TopRight, true);
            }
            else
            {
                // In the non-tabular layout, the row number appears only outside detail mode, and
                // the part-amount column only inside it. Both layouts read StairedCode and
                // StairedDsc.
                if (!_showDetail)
                    _Report.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 9, false, "LineNumber");
                _Report.AddColumn(EReportCellType.Text, "", "كد حساب".Translate(), 20, false, "StairedCode");
                _Report.AddColumn(EReportCellType.Text, "", "شرح".Translate(), 50, true, "StairedDsc");
                if (_showDocRefNoFlag) _Report.AddColumn(EReportCellType.Text, "", "عطف".Translate(), 15, false, "DocRefNo");
                if (_showDetail)
                    _Report.AddColumn(EReportCellType.AmountText, "", "مبلغ جزء".Translate(), 28, false, "Amount");

                _Report.AddColumn(EReportCellType.MoneyText, "", "بدهكار".Translate(), 28, false, "Debit", ContentAlignment.TopRight, true);
                _Report.AddColumn(EReportCellType.MoneyText, "", "بستانكار".Translate(), 28, false, "Credit", ContentAlignment.TopRight, true);

                // In detail mode, every column gets a bold TagedFont. The description column also
                // gets underline and uses the text font, while the others use the value font.
                if (_showDetail)
                {
                    foreach (var _rep in _Report.Columns)
                    {
                        if (_rep.Value == "StairedDsc")
                            _rep.TagedFont = new Font(_Report.TextFont.Name, _Report.TextFont.Size, FontStyle.Bold | FontStyle.Underline);
                        else
                            _rep.TagedFont = new Font(_Report.ValueFont.Name, _Report.ValueFont.Size, FontStyle.Bold);
                    }
                }

            }

            // The data source is the list ordered above, not the filtered xGenLdItems.
            _Report.DataSource = _sortedGenLdItems;

            return _Report;
        }

        /// <summary>
        /// The getter keeps no field, so each read repeats the default-ID lookup and the Get call.
        /// </summary>
        public CAccount DefaultAccount { get { return CPersistable.Get<CAccount>(CalrenorOther.Val(AccountFactory.GetUserDefaultID(null))); } }
    }
}
