/*
 * Builds three control reports over general-ledger items. Each is a data method that queries and
 * shapes rows, paired with a report method that lays out CReport2 columns and binds the rows.
 * RptAccountTurningBrief takes brief turnover items, fetched unless the caller passes them, and
 * shows them either as a list grouped by the first key or as a matrix of the second key against
 * the first. RptCtrlRemainData walks leaf accounts and collects balances on the side opposite the
 * account's nature, either as end balances or as per-item running balances, and RptCtrlRemain
 * renders them. RptCtrlRelationData lists ledger items whose detail account disagrees with the
 * account's settings. Filters are HQL condition strings combined with Condition.Merge, and each
 * data method adds the document-kind condition from AccessMgr.
 */
namespace Solvorio.Kernel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Windows.Forms;

    using Solvorio.Tree;
    using Solvorio.Common;
    using Solvorio.Resource;
    using Solvorio.AccessControl;

    public partial class CKernelMgr
    {
        /// <summary>
        /// Returns null when there are no rows, so callers must handle a missing report. When xData
        /// is supplied, the query is skipped and the filter arguments only shape header text;
        /// xNonZeroRemain still filters matrix rows.
        /// </summary>
        public CReport2 RptAccountTurningBrief(int xStartGenNo, int xEndGenNo, string xStartDocDate, string xEndDocDate, int xDocStatus, 
            string xDocKindCnd, string xAccountCnd, string xSubSbCnd, string xCenterCnd, string xPlaceCnd, string xProjectCnd, 
            string xAccountsCndTitle, string xGroupBy1, string xGroupByTitle1, string xGroupBy2, string xGroupByTitle2, bool xNonZeroRemain, 
            bool xShowOldRemain, string xtraCnd = "", bool xMatrix = false, IList<CBriefTurnItem> xData = null, bool xShortAmount = false)
        {
            if (xData == null)
            {
                xData = RptAccountTurningBriefData(xStartGenNo, xEndGenNo, xStartDocDate, xEndDocDate, xDocStatus, xDocKindCnd, xAccountCnd, 
                    xSubSbCnd, xCenterCnd, xPlaceCnd, xProjectCnd,
                    xGroupBy1, xGroupByTitle1, xGroupBy2, xGroupByTitle2, xNonZeroRemain, xShowOldRemain, xtraCnd, xMatrix);
            }
            // The null check covers both a failed fetch and a caller passing null through the
            // optional parameter.
            if (xData == null || xData.Count == 0)
            {
                return null;
            }

            // Scaling changes the items in place, so a list passed in through xData is changed for
            // the caller too. Math.Round uses banker's rounding by default: 12,345,678 becomes 12,
            // and 2,500,000 becomes 2, not 3.
            if (xShortAmount)
            {
                foreach (var d in xData)
                {
                    d.Debit = Math.Round(d.Debit / 1e6);
                    d.Credit = Math.Round(d.Credit / 1e6);
                    d.Remain = Math.Round(d.Remain / 1e6);
                    d.OldRemain = Math.Round(d.OldRemain / 1e6);
                }
            }
            // The title's placeholder is filled with the millions label when amounts are scaled,
            // otherwise with an empty string.
            string reportTitle = "گردش حساب  {0}".Translate(xShortAmount ? "مبالغ به ميليون ريال".Translate() : "");

            string dateRangeText = CalrenorString.FromToStr("تاريخ".Translate(), xStartDocDate, xEndDocDate);
            // The filter line joins the document-number range, a status phrase only when
            // xDocStatus is positive, and the caller's account-condition title.
            string filterText = CalrenorString.ConcatNonEmpty(" ", CalrenorString.FromToStr("سند", xStartGenNo, xEndGenNo), xDocStatus > 0 ? " وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus) : null, xAccountsCndTitle);

            CReport2 retVal = new CReport2("RptBooks") { ReportTitle = "خلاصه ".Translate() + reportTitle };
            retVal.SetHeaderFont();
            retVal.SetBodyFont();
            // Rows are grouped by the first grouping key, and that group, index 0, is the one
            // paging follows.
            retVal.AddGroup("AccountCode1", "AccountName1", true, true);
            retVal.PagingGroupIndex = 0;
            retVal.AddText("pageHeader", EReportCellType.Variable, dateRangeText, 0, 1, retVal.PageWidth, ETextAnchor.Top, ContentAlignment.TopCenter, false);
            // The filter text goes on header row 2, so it is added only when there is something to
            // show; the date range stays on row 1.
            if (!CalrenorOther.Empty(filterText))
            {
                retVal.AddText("pageHeader", EReportCellType.Variable, filterText, 0, 2, retVal.PageWidth, ETextAnchor.Top, ContentAlignment.TopCenter, false);
            }
            retVal.AddColumn(EReportCellType.SpecialVariable, "", "رديف".Translate(), 10, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Count);
            // List mode takes one row per item, with the second key's code and name as the leading
            // columns.
            if (!xMatrix)
            {
                retVal.AddColumn(EReportCellType.SpecialVariable, "", "كد".Translate() + xGroupByTitle2, 16, false, "AccountCode2", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.Variable, "", "شرح ".Translate() + xGroupByTitle2, 50, true, "AccountName2", ContentAlignment.TopRight, false, false, EAggType.Count);
                if (xShowOldRemain)
                {
                    // The previous-balance column appears only when xShowOldRemain is set, so
                    // later columns shift when it is off.
                    retVal.AddColumn(EReportCellType.SpecialNumeric, "", "مانده قبلي".Translate(), 27, false, "OldRemain", ContentAlignment.TopRight, true, true, EAggType.Count);
                }
                retVal.AddColumn(EReportCellType.SpecialNumeric, "", "گردش بدهكار".Translate(), 27, false, "Debit", ContentAlignment.TopRight, true, true, EAggType.Count);
                retVal.AddColumn(EReportCellType.SpecialNumeric, "", "گردش بستانكار".Translate(), 27, false, "Credit", ContentAlignment.TopRight, true, true, EAggType.Count);
                retVal.AddColumn(EReportCellType.SpecialNumeric, "", "مانده".Translate(), 27, false, "Remain", ContentAlignment.TopRight, true, true, EAggType.Count);
                retVal.DataSource = xData;
            }
            else //Matrix is true
            {
                // Distinct compares the anonymous type by value, so one code with two different
                // names becomes two rows. Ordering uses the code's string form, so code 10 sorts
                // before code 9.
                var matrixRows = xData.Select(x => new { Code = x.AccountCode2, Name = x.AccountName2 }).Distinct().OrderBy(x => x.Code.ToString()).ToList();
                // Matrix columns are the distinct first-key accounts, ordered the same way as the
                // rows.
                var matrixColumns = xData.Select(x => new { Code = x.AccountCode1, Name = x.AccountName1 }).Distinct().OrderBy(x => x.Code.ToString()).ToList();
                var matrixData = new List<ViewModel>();

                foreach (var row in matrixRows)
                {
                    var o = new ViewModel();
                    o["Acc"] = $"{row.Code} - {row.Name}";
                    double sum = 0;
                    for (int i = 0; i < matrixColumns.Count; i++)
                    {
                        var col = matrixColumns[i];
                        // Each cell is the Remain of the first item matching both codes. Missing
                        // pairs count as 0, and the search rescans all items for every cell.
                        var n = xData.FirstOrDefault(x => x.AccountCode2 == row.Code && x.AccountCode1 == col.Code);
                        o[$"Col{i}"] = n?.Remain ?? 0;
                        sum += n?.Remain ?? 0;
                    }
                    o["ColSum"] = sum;
                    // A row is dropped only when xNonZeroRemain is set and its cells sum to zero.
                    // A row with cells +5 and -5 is therefore dropped even though its cells are
                    // nonzero.
                    if (!(IsEqual(sum, 0) && xNonZeroRemain))
                    {
                        matrixData.Add(o);
                    }
                }
                // With more than 15 value columns the paper is A2, with 11 to 15 it is A3,
                // otherwise A4.
                retVal.PaperKind = matrixColumns.Count > 15 ? PaperKind.A2 : matrixColumns.Count > 10 ? PaperKind.A3 : PaperKind.A4;
                // Reserves 10 units for the first column plus 30 per value column, with one extra
                // column for the sum. For 4 columns that is 10 + 30 × 5 = 160.
                var wSum = 10 + 30 * (matrixColumns.Count + (matrixColumns.Count != 1 ? 1 : 0));
                // The account column gets whatever page width is left, but never less than 40.
                // With a page width of 200 and 4 columns, 200 − 160 gives exactly 40.
                var hIndex = retVal.AddColumn(EReportCellType.Variable, "", xGroupByTitle2, Math.Max(40, retVal.PageWidth - wSum), true, "Acc", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.Columns[hIndex].TagedBackColor = Color.Gray;
                for (int i = 0; i < matrixColumns.Count; i++)
                {
                    var col = matrixColumns[i];
                    // The column header puts the account code and name on separate lines.
                    retVal.AddColumn(EReportCellType.SpecialNumeric, "", $"{col.Code} {Environment.NewLine} {col.Name}", 30, false, $"Col{i}", ContentAlignment.TopRight, true, false, EAggType.Count);
                }
                // A sum column is added only when there are at least two value columns; with one
                // column it would just repeat the single cell.
                if (matrixColumns.Count > 1) //Sum of columns
                {
                    retVal.AddColumn(EReportCellType.SpecialNumeric, "", "جمع", 30, false, $"ColSum", ContentAlignment.TopRight, true, false, EAggType.Count);
                }
                // Orientation is set after every column is added, so the choice reflects the full
                // column widths.
                retVal.SetPageOrientationByColumnsSize();
                retVal.DataSource = matrixData;
            }

            return retVal;
        }

        /// <summary>
        /// Lists leaf accounts of nature 1 or 2 whose balance is on the side opposite their nature.
        /// With xIsRemainEnd it reports end balances, per account or per detail account. Otherwise
        /// it reports each ledger item after which the running balance turns to the wrong side.
        /// </summary>
        public IList RptCtrlRemainData(int xStartGenNo, int xEndGenNo, string xStartDocDate, string xEndDocDate, string xAccountCnd, Type xAccDtlType, bool xIsRemainEnd = true)
        {
            string cnd = Condition.Make("genLdItem.ItemDate", xStartDocDate, xEndDocDate);
            // Bounds of 0 and 0 mean no document-number range, so the range is added only when
            // either bound is nonzero.
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                cnd = Condition.Merge(cnd, Condition.MakeNumeric("genLdItem.GenericDoc.GenNo", (double)xStartGenNo, (double)xEndGenNo, true));
            }
            IList<CAccount> accs = CAccount.GetList<CAccount>(Condition.Merge("{0}.IsLeaf = 1", "{0}.Nature in (1, 2)", xAccountCnd) +
                " order by ltrim({0}.Code)");
            // An empty condition is replaced by a predicate that is always true, because the item
            // query below appends "and {cnd}" and needs a predicate there.
            cnd += cnd.Trim() == "" ? " genLdItem.ID > 0 " : "";
            cnd = Condition.Merge(cnd, AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind"));
            IList retVal = new ArrayList();
            // The dictionary exists only when a detail type is given; GetRemain then fills it with
            // a balance per detail-account id.
            Dictionary<int, double> remainDic = xAccDtlType == null ? null : new Dictionary<int, double>();
            // One session serves all detail-account and item lookups in the loop, and it is closed
            // before the list is returned.
            DBSession session = new DBSession(false);
            foreach (CAccount acc in accs)
            {
                if (xIsRemainEnd)
                {
                    // Clearing for each account keeps detail balances from the previous account
                    // out of this one.
                    remainDic?.Clear();
                    double rem = acc.GetRemain(cnd, remainDic, xAccDtlType, false);
                    if (xAccDtlType == null)
                    {
                        // A debit-nature account with balance -500 is reported, and so is a
                        // credit-nature account with +500. A zero balance is never reported.
                        if ((acc.Nature == EAccountNature.Debit && rem < 0) || (acc.Nature == EAccountNature.Credit && rem > 0))
                        {
                            CCtrlRemainItem ritem = new CCtrlRemainItem
                            {
                                AccountCode = acc.Code,
                                AccountTitle = acc.Name,
                                AccountNature = acc.NatureTitle,
                                Remain = rem
                            };
                            retVal.Add(ritem);
                        }
                    }
                    else
                    {
                        foreach (int key in remainDic.Keys)
                        {
                            rem = remainDic[key];
                            if ((acc.Nature == EAccountNature.Debit && rem < 0) || (acc.Nature == EAccountNature.Credit && rem > 0))
                            {
                                // Keys of zero or below have no detail entity, so the row shows
                                // code 0 and an empty title.
                                IGenericAccount dtlAcc = key > 0 ? session.Get(xAccDtlType, key) as IGenericAccount : null;
                                CCtrlRemainItem ritem = new CCtrlRemainItem
                                {
                                    AccountCode = acc.Code,
                                    AccountTitle = acc.Name,
                                    AccountNature = acc.NatureTitle,
                                    AccDtlCode = dtlAcc?.Code ?? 0,
                                    AccDtlTitle = dtlAcc?.Name ?? "",
                                    Remain = rem
                                };
                                retVal.Add(ritem);
                            }
                        }
                    }
                }
                else
                {
                    // Running-balance mode reads the account's items in order, and also selects
                    // the detail id when a detail type is given.
                    string dtlIdColumn = xAccDtlType == null ? "" : ", dt.ID";
                    // The join path is the type name without its first character, so
                    // typeof(CPlace) gives "left join genLdItem.Place dt".
                    string dtlJoin = xAccDtlType == null ? "" : " left join genLdItem." + xAccDtlType.Name.Substring(1) + " dt";

                    // Items are ordered by detail id, then date, then IsCredit. That is ascending
                    // for debit-nature accounts and descending for credit-nature ones, so on a
                    // given date the items that move the balance toward the account's nature are
                    // applied first.
                    IList ir = session.GetList($"select genLdItem.ID, genLdItem.Debit, genLdItem.Credit {dtlIdColumn}\r\n" +
                        $"                        from CGenLdItem genLdItem {dtlJoin}\r\n" +
                        $"                        where genLdItem.Account.ID = {acc.ID} and {cnd} \r\n" +
                        $"                        order by genLdItem.Account.ID {dtlIdColumn}, genLdItem.ItemDate, \r\n" +
                        $"                            genLdItem.IsCredit {(acc.Nature == EAccountNature.Debit ? "asc" : "desc")}");

                    double sumOfRemains = 0;
                    int lastDtlId = 0;
                    IGenericAccount lastDtlAcc = null;
                    foreach (object[] values in ir)
                    {
                        // Amount is signed, positive for debit and negative for credit.
                        double amount = (double)values[1] - (double)values[2];
                        // Without a detail type, or when the item has no detail, the id is 0. It
                        // then equals the initial lastDtlId, so no detail lookup happens.
                        int dtlId = xAccDtlType == null || values[3] == null ? 0 : (int)values[3];
                        // Relies on the ordering by detail id. Each new detail id starts a fresh
                        // running balance and loads that detail account for the rows that follow.
                        if (dtlId != lastDtlId)
                        {
                            lastDtlId = dtlId;
                            sumOfRemains = 0;
                            lastDtlAcc = session.Get(xAccDtlType, lastDtlId) as IGenericAccount;
                        }

                        // Tests the balance after this item. For a debit-nature account at 300, an
                        // item of -500 is reported with OldRemain 300, Amount -500 and Remain
                        // -200.
                        if ((acc.Nature == EAccountNature.Debit && sumOfRemains + amount < 0) || (acc.Nature == EAccountNature.Credit && sumOfRemains + amount > 0))
                        {
                            // The full item is loaded only for reported rows, to supply the date,
                            // description and document number.
                            CGenLdItem ed = CPersistable.Get<CGenLdItem>(session, (int)values[0]);
                            CCtrlRemainItem ritem = new CCtrlRemainItem
                            {
                                AccountCode = acc.Code,
                                AccountTitle = acc.Name,
                                AccountNature = acc.NatureTitle,
                                AccDtlCode = lastDtlAcc?.Code ?? 0,
                                AccDtlTitle = lastDtlAcc?.Name ?? "",
                                Amount = ed.Debit - ed.Credit,
                                DocDate = ed.ItemDate,
                                Dsc = ed.Dsc,
                                DocNo = ed.GenericDoc.DocNo,
                                OldRemain = sumOfRemains,
                                Remain = sumOfRemains + amount
                            };
                            retVal.Add(ritem);
                        }
                        // The running balance advances on every item, whether or not it was
                        // reported.
                        sumOfRemains += amount;
                    }
                }
            }
            session.Close();
            return retVal;
        }

        #region Reports
        /// <summary>
        /// Builds the report from RptCtrlRemainData unless rows are passed in. xIsRemainEnd must
        /// match the mode the rows were built in, because the two layouts bind different fields.
        /// </summary>
        public CReport2 RptCtrlRemain(string xTitle, int xStartGenNo, int xEndGenNo, string xStartDocDate, string xEndDocDate, string xAccountCnd, 
            string xAccountCndTitle, Type xAccDtlType, string xAccDtlTypeTitle, bool xIsRemainEnd = true, IList xData = null)
        {
            if (xData == null)
            {
                xData = this.RptCtrlRemainData(xStartGenNo, xEndGenNo, xStartDocDate, xEndDocDate, xAccountCnd, xAccDtlType, xIsRemainEnd);
            }
            string rangeText = "از تاريخ ".Translate() + xStartDocDate + " تا ".Translate() + xEndDocDate;
            // As in the data method, the document range appears in the header only when either
            // bound is nonzero.
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                rangeText = rangeText + " از سند ".Translate() + xStartGenNo.ToString() + " تا ".Translate() + xEndGenNo.ToString();
            }
            string accountsText = xAccountCndTitle;
            // An empty account-condition title is shown as the all-accounts label.
            if (CalrenorOther.Empty(accountsText))
            {
                accountsText = "همه حسابها".Translate();
            }

            CReport2 retVal = new CReport2();
            retVal.Alignment = EAlignment.Vertical;
            retVal.ReportTitle = xTitle;
            retVal.AddText("columnHeader", EReportCellType.Variable, rangeText, 0, 1, retVal.PageWidth, ETextAnchor.Top, ContentAlignment.TopCenter, false);
            retVal.AddText("columnHeader", EReportCellType.Variable, accountsText, 0, 2, retVal.PageWidth, ETextAnchor.Top, ContentAlignment.TopCenter, false);
            // End-balance layout: one row per account, or per account and detail account, with the
            // nature and balance.
            if (xIsRemainEnd)
            {
                retVal.AddColumn(EReportCellType.SpecialVariable, "", "رديف".Translate(), 12, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.SpecialVariable, "", "كد حساب".Translate(), 25, false, "AccountCode", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.Variable, "", "شرح حساب".Translate(), 50, true, "AccountTitle", ContentAlignment.TopRight, false, false, EAggType.Count);
                if (xAccDtlType != null)
                {
                    retVal.AddColumn(EReportCellType.SpecialVariable, "", "كد ".Translate() + xAccDtlTypeTitle, 25, false, "AccDtlCode", ContentAlignment.TopRight, false, false, EAggType.Count);
                    retVal.AddColumn(EReportCellType.Variable, "", "شرح ".Translate() + xAccDtlTypeTitle, 50, true, "AccDtlTitle", ContentAlignment.TopRight, false, false, EAggType.Count);
                }
                retVal.AddColumn(EReportCellType.Variable, "", "ماهيت مانده".Translate(), 32, false, "AccountNature", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.SpecialNumeric, "", "مانده حساب".Translate(), 32, false, "Remain", ContentAlignment.TopRight, false, false, EAggType.Count);
            }
            else
            {
                // Item layout: with a detail type, rows are grouped by detail code, so running
                // balances read per detail account.
                if (xAccDtlType != null)
                {
                    retVal.AddGroup("AccDtlCode", "AccDtlCodeTitle", true, true);
                }
                retVal.AddColumn(EReportCellType.SpecialVariable, "", "رديف".Translate(), 10, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.Variable, "", "تاريخ".Translate(), 20, false, "DocDate", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.SpecialVariable, "", "سند".Translate(), 12, false, "DocNo", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.SpecialVariable, "", "كد حساب".Translate(), 22, false, "AccountCode", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.Variable, "", "شرح حساب".Translate(), 50, true, "AccountTitle", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.Variable, "", "ماهيت مانده".Translate(), 18, false, "AccountNature", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.Variable, "", "شرح آرتيكل".Translate(), 60, true, "Dsc", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.SpecialNumeric, "", "مانده قبلي".Translate(), 32, false, "OldRemain", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.SpecialNumeric, "", "مبلغ آرتيكل".Translate(), 32, false, "Amount", ContentAlignment.TopRight, false, false, EAggType.Count);
                retVal.AddColumn(EReportCellType.SpecialNumeric, "", "مانده حساب".Translate(), 32, false, "Remain", ContentAlignment.TopRight, false, false, EAggType.Count);
            }
            retVal.SetPageOrientationByColumnsSize();
            retVal.DataSource = xData;
            return retVal;
        }

        /// <summary>
        /// Returns one CCtrlRelationItem per ledger item whose sub-ledger, place, center or project
        /// conflicts with its account's settings or the global settings. Any other xAccDtlType adds
        /// no conflict test, so every item matching the date, document and account filters is
        /// returned.
        /// </summary>
        public IList RptCtrlRelationData(string xStartDocDate, string xEndDocDate, int xStartGenNo, int xEndGenNo, string xAccountCnd, Type xAccDtlType)
        {
            string s = Condition.Make("{0}.ItemDate", xStartDocDate, xEndDocDate);
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                // Unlike RptCtrlRemainData, the number bounds are passed as strings here.
                s = Condition.Merge(s, Condition.MakeNumeric("{0}.GenericDoc.GenNo", xStartGenNo.ToString(), xEndGenNo.ToString(), true));
            }
            s = Condition.Merge(s, AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind"), xAccountCnd);

            // Sub-ledger conflicts: the account requires a sub-ledger and the item has none; the
            // account has none and the item has one; or the account lists allowed sub-ledgers and
            // the item's is not within their tree. The tree condition is written with "genlditem",
            // which Replace turns into the {0} placeholder.
            if (xAccDtlType == typeof(CSubSb))
            {
                s = Condition.Merge(s, Condition.MergeOr(
"({0}.Account.HasSubSb = 1 and {0}.SubSb is null)",
"({0}.Account.HasSubSb = 0 and {0}.SubSb is not null)",
"({0}.Account.HasSubSb = 1 and size({0}.Account.SubSbs)>0 and Not " +
         SubSbFactory.GetTreeCondition(ETreePart.Self, "genlditem.SubSb", "{0} in elements(genlditem.Account.SubSbs))").Replace("genlditem", "{0}")
    ));
            }
            else if (xAccDtlType == typeof(CPlace))
            {
                // When UsePlace is on, items without a place are listed; when it is off, items
                // with a place are listed.
                s = Condition.Merge(s, $"{{0}}.Place is {(Instance().UsePlace ? "" : " not ")} null");
            }
            else if (xAccDtlType == typeof(CCenter))
            {
                // Center conflicts are items missing a required center, or items carrying a center
                // their account does not use.
                s = Condition.Merge(s, Condition.MergeOr(
                    "({0}.Account.HasCenter = 1 and {0}.Center is null)",
                    "({0}.Account.HasCenter = 0 and {0}.Center is not null)"
                    )); 
            }
            else if (xAccDtlType == typeof(CProject))
            {
                // When projects are required globally, any item without a project is listed.
                // Otherwise the per-account test mirrors the center case.
                s = Condition.Merge(s, Instance().ProjectIsRequired ? "{0}.Project is null" : 
                    Condition.MergeOr(
                    "({0}.Account.HasProject = 1 and {0}.Project is null)",
                    "({0}.Account.HasProject = 0 and {0}.Project is not null)"
                    ));
            }
            // The ordering is appended after all merges, because Merge joins predicates and the
            // order clause must come last.
            s = s + " order by ltrim({0}.Account.Code)";
            IList<CGenLdItem> docs = CGenLdItem.GetList<CGenLdItem>(s);
            IList retVal = new ArrayList();
            // Each row copies the item's account and document fields, then fills the detail code,
            // title and has-flag text for the chosen type.
            foreach (CGenLdItem doc in docs)
            {
                CCtrlRelationItem cri = new CCtrlRelationItem
                {
                    AccountCode = doc.AccountCode,
                    AccountTitle = doc.AccountName,
                    DocDate = doc.ItemDate,
                    Dsc = doc.Dsc,
                    DocNo = doc.GenericDoc.DocNo
                };
                if (xAccDtlType == typeof(CSubSb))
                {
                    cri.GenAccountCode = doc.SubSbCode;
                    cri.GenAccountTitle = doc.SubSbName;
                    cri.HasGenAccount = doc.Account.HasSubSb ? "دارد".Translate() : "ندارد".Translate();
                }
                else if (xAccDtlType == typeof(CPlace))
                {
                    cri.GenAccountCode = doc.PlaceCode;
                    cri.GenAccountTitle = doc.PlaceName;
                    // For places, the has-flag text follows the global UsePlace setting, not a
                    // per-account flag.
                    cri.HasGenAccount = Instance().UsePlace ? "دارد".Translate() : "ندارد".Translate();
                }
                else if (xAccDtlType == typeof(CCenter))
                {
                    cri.GenAccountCode = doc.CenterCode;
                    cri.GenAccountTitle = doc.CenterName;
                    cri.HasGenAccount = doc.Account.HasCenter ? "دارد".Translate() : "ندارد".Translate();
                }
                else if (xAccDtlType == typeof(CProject))
                {
                    cri.GenAccountCode = doc.ProjectCode;
                    cri.GenAccountTitle = doc.ProjectName;
                    cri.HasGenAccount = doc.Account.HasProject ? "دارد".Translate() : "ندارد".Translate();
                }
                retVal.Add(cri);
            }
            return retVal;
        }
        #endregion
    }
}
