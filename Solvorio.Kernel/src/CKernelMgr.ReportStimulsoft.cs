/*
 * Builds the rows of an account turnover (ledger detail) report from ledger items, grouped by two
 * chosen dimensions out of Account, SubSb, Place, Center and Project. One grouped query sums debit
 * and credit before the requested period to give opening balances. A second query lists the
 * period's items, sorted by the two group codes. The method walks the sorted items, puts an
 * opening-balance row before each new group and keeps a running remainder. Any opening balance
 * whose group has no period items is placed into the list afterwards, at the position its group
 * codes sort to.
 */
namespace Solvorio.Kernel {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Stimulsoft.Report;

    using Solvorio.Common;
    using Solvorio.Resource;
    using Solvorio.AccessControl;

    public partial class CKernelMgr {
        /// <summary>
        /// xGroupBy1, xGroupBy2 and xDisplay must be one of the join aliases Account, SubSb, Place,
        /// Center or Project, spelled exactly. They are inserted into the query text as given and
        /// also matched by the switch statements below. Returns null, not an empty list, when the
        /// period has no items and there are no opening totals.
        /// </summary>
        public IList<CTurningItem> RptAccountTurningDetailData(
            int xStartGenNo,
            int xEndGenNo,
            string xStartDocDate,
            string xEndDocDate,
            int xDocStatus,
            string xDocKindCnd,
            string xAccountCnd,
            string xSubSbCnd,
            string xCenterCnd,
            string xPlaceCnd,
            string xProjectCnd,
            string xDisplay,
            string xGroupBy1,
            string xGroupBy2,
            string xOrderBy,
            bool xShowOldRemain,
            string xtraCnd = ""
            ) {
            // Filters shared by both queries: document status bits, the per-dimension conditions,
            // the caller's extra condition and the user's row condition. When the document-kind
            // condition formats to empty, the access manager's allowed document kinds are used
            // instead.
            string fltrs = Condition.Merge(
                Condition.MakeBitMask<EDocStatus>("genLdItem.GenericDoc.DocStatus", xDocStatus, true),

                CalrenorOther.Format(xAccountCnd, new string[]{
                    "genLdItem.Account"
                }),
                CalrenorOther.Format(xSubSbCnd, new string[]{
                    "genLdItem.SubSb"
                }),
                CalrenorOther.Format(xPlaceCnd, new string[]{
                    "genLdItem.Place"
                }),
                CalrenorOther.Format(xCenterCnd, new string[]{
                    "genLdItem.Center"
                }),
                CalrenorOther.Format(xProjectCnd, new string[]{
                    "genLdItem.Project"
                }),
                xtraCnd,

                CGenLdItem.GetUserCondition("genLdItem", null),
                CalrenorOther.IfEmpty(CalrenorOther.Format(xDocKindCnd, new string[]{
                    "genLdItem.GenericDoc.DocKind"
                }), AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind")
            ));

            // fltrPeriod selects the report's own rows, and fltrLess selects the rows that make up
            // the opening balance.
            string fltrPeriod = Condition.Make("genLdItem.ItemDate", xStartDocDate, xEndDocDate);
            string fltrLess;
            // With a GenNo range, both filters stay inside the date period. The opening part takes
            // GenNo below xStartGenNo, and the report part takes GenNo from xStartGenNo to
            // xEndGenNo. For example, start 50 and end 80 give an opening balance from documents
            // below 50 in the period, and report rows for 50..80.
            if (xStartGenNo != 0 || xEndGenNo != 0) {
                fltrLess = Condition.Merge(fltrPeriod,
                    Condition.MakeNumericLessThan("genLdItem.GenericDoc.GenNo", xStartGenNo, true), true);
                fltrPeriod = Condition.Merge(fltrPeriod,
                    Condition.MakeNumeric("genLdItem.GenericDoc.GenNo", xStartGenNo, xEndGenNo, true), true);
            } else {
                // Without a GenNo range, the opening balance covers every item dated before
                // xStartDocDate, with no lower date bound.
                fltrLess = Condition.MakeLessThan("genLdItem.ItemDate", xStartDocDate);
            }
            // The shared filters are added to each part separately, so the opening totals and the
            // period rows obey the same account, status and access rules.
            fltrLess = Condition.Merge(fltrLess, fltrs, true);
            // The " where " prefix is added only when a condition exists, so an empty filter
            // yields a query with no where clause.
            fltrLess = CalrenorOther.Empty(fltrLess) ? "" : " where " + fltrLess;
            fltrPeriod = Condition.Merge(fltrPeriod, fltrs, true);
            fltrPeriod = CalrenorOther.Empty(fltrPeriod) ? "" : " where " + fltrPeriod;

            // Rows are sorted first by the two group codes as text, so all items of one group pair
            // come together. The walk below depends on that, because it detects a new group only
            // by a change in group IDs.
            string lOrderBy = " order by LTRIM(" + xGroupBy1.Trim() + ".Code), LTRIM(" + xGroupBy2.Trim() + ".Code)";
            if (!CalrenorOther.Empty(xOrderBy)) {
                lOrderBy = lOrderBy + " , " + xOrderBy;
            }
            // IsCredit and then ID settle the order inside a group, so debits come before credits
            // and repeated runs give the same order.
            lOrderBy += " , genLdItem.IsCredit, genLdItem.ID";

            // One session serves both queries and is closed before any rows are processed.
            DBSession sess = new DBSession(false, true);

            // Opening totals: one row per (group1 ID, group2 ID) pair, with sum of debit at index
            // 2 and sum of credit at index 3.
            string sqlOldTotal = "select " + xGroupBy1 + ".ID, " + xGroupBy2 + ".ID";
            sqlOldTotal += " ,sum(genLdItem.Debit), sum(genLdItem.Credit)";
            sqlOldTotal += " from CGenLdItem as genLdItem";
            sqlOldTotal += " left join genLdItem.Account as Account";
            sqlOldTotal += " left join genLdItem.SubSb as SubSb";
            sqlOldTotal += " left join genLdItem.Place as Place";
            sqlOldTotal += " left join genLdItem.Center as Center ";
            sqlOldTotal += " left join genLdItem.Project as Project ";
            sqlOldTotal += fltrLess;
            sqlOldTotal = sqlOldTotal + " group by " + xGroupBy1 + ".ID, " + xGroupBy2 + ".ID";
            IList oldTotals = new ArrayList();
            // The opening query runs only when xShowOldRemain is set. Otherwise oldTotals stays
            // empty, so no opening rows are produced and each group's remainder starts at zero.
            if (xShowOldRemain) {
                oldTotals = sess.GetList(sqlOldTotal);
            }

            // The column positions in this select are read by index in the loop below, so adding
            // or reordering columns must keep those indices in step.
            string sql = "select";
            sql += " genLdItem.GenericDoc.DocNo";
            sql += " ,genLdItem.ItemDate";
            sql += " ,genLdItem.Dsc";
            sql += " ,genLdItem.DocRefNo";
            sql += " ,genLdItem.Debit";
            sql += " ,genLdItem.Credit";
            sql += " ,Account.ID";
            sql += " ,Account.Code";
            sql += " ,Account.Name";
            sql += " ,SubSb.ID";
            sql += " ,SubSb.Code";
            sql += " ,SubSb.Name";
            sql += " ,Place.ID";
            sql += " ,Place.Code";
            sql += " ,Place.Name";
            sql += " ,Center.ID";
            sql += " ,Center.Code";
            sql += " ,Center.Name";
            sql += " ,genLdItem.GenLd.GenLdNo";
            sql += " ,genLdItem.GenericDoc.GenNo";
            sql += " ,Project.ID";
            sql += " ,Project.Code";
            sql += " ,Project.Name";
            sql += " ,genLdItem.GenericDoc.DocType";
            sql += " ,genLdItem.GenericDoc.DocKind";
            sql += " from CGenLdItem as genLdItem";
            sql += " left join genLdItem.Account as Account";
            sql += " left join genLdItem.SubSb as SubSb";
            sql += " left join genLdItem.Place as Place";
            sql += " left join genLdItem.Center as Center ";
            sql += " left join genLdItem.Project as Project ";
            sql += fltrPeriod;
            sql += lOrderBy;

            IList results = sess.GetList(sql);
            sess.Close();

            // Nothing to report at all; callers receive null.
            if (results.Count == 0 && oldTotals.Count == 0) {
                return null;
            }

            // newGroupId1 and newGroupId2 hold the Account and SubSb codes of the current row.
            // preGroupId1 and preGroupId2 hold the group IDs of the previous row, and they start
            // at 0. oldRemain is the running balance of the current group.
            List<CTurningItem> _result = new List<CTurningItem>();
            long newGroupId1 = 0, newGroupId2 = 0;
            int preGroupId1 = 0, preGroupId2 = 0;
            double oldRemain = 0D;

            // Description given to every opening-balance row, naming either the starting GenNo or
            // the starting date, whichever mode is active.
            string dscOldRemain = xStartGenNo != 0 || xEndGenNo != 0
                ? "مانده قبل از سند شماره  ".Translate() + xStartGenNo.ToString()
                : "مانده قبل از ".Translate() + xStartDocDate;


            foreach (System.Array r in results) {
                CTurningItem item = new CTurningItem();
                item.DocNo = CalrenorOther.GetIntArrayValue(r, 0);
                item.Date = CalrenorOther.GetStringArrayValue(r, 1);
                item.Dsc = CalrenorOther.GetStringArrayValue(r, 2);
                item.DocRefNo = CalrenorOther.GetStringArrayValue(r, 3);
                item.Debit = CalrenorOther.GetDoubleArrayValue(r, 4);
                item.Credit = CalrenorOther.GetDoubleArrayValue(r, 5);

                // GenLdNo and GenNo are at 18 and 19, between the Center and Project columns.
                item.GenLdNo = CalrenorOther.GetIntArrayValue(r, 18);
                item.GenNo = CalrenorOther.GetIntArrayValue(r, 19);

                // Each dimension takes three consecutive columns, ID, Code and Name. Account is at
                // 6..8, SubSb at 9..11, Place at 12..14 and Center at 15..17. Project is at 20..22
                // because GenLdNo and GenNo sit before it.
                const int accountIndx = 6, subSbIndx = accountIndx + 3, placeIndx = subSbIndx + 3, centerIndx = placeIndx + 3, projectIndx = 20;

                int accID = CalrenorOther.GetIntArrayValue(r, accountIndx + 0);
                int subSbID = CalrenorOther.GetIntArrayValue(r, subSbIndx + 0);
                int placeID = CalrenorOther.GetIntArrayValue(r, placeIndx + 0);
                int centerID = CalrenorOther.GetIntArrayValue(r, centerIndx + 0);
                int projectID = CalrenorOther.GetIntArrayValue(r, projectIndx + 0);

                // These values are the Code columns (index +1), not IDs. They become the GroupCode
                // fields and the leading number of each title.
                newGroupId1 = CalrenorOther.GetLongArrayValue(r, accountIndx + 1);
                newGroupId2 = CalrenorOther.GetLongArrayValue(r, subSbIndx + 1);
                long newPlaceID = CalrenorOther.GetLongArrayValue(r, placeIndx + 1);
                long newCenterID = CalrenorOther.GetLongArrayValue(r, centerIndx + 1);
                long newProjectID = CalrenorOther.GetLongArrayValue(r, projectIndx + 1);

                // Columns 23 and 24 carry the document type and kind used to build the row's type
                // title.
                item.DocTypeTitle = (Instance()).GetDocTypeKindTitle(CalrenorOther.GetStringArrayValue(r, 23), (EDocKind)CalrenorOther.GetIntArrayValue(r, 24));

                // A null Code means the left join found no entity for that dimension. The title
                // then falls back to the dimension's translated label followed by a translated
                // suffix, in place of "code - name".
                string genAccBalanceTitle = r.GetValue(accountIndx + 1) != null
                    ? newGroupId1.ToString() + " - " + CalrenorOther.GetStringArrayValue(r, accountIndx + 2)
                    : "معين".Translate() + ": " + "ندارد".Translate();
                string genSubSbTitle = r.GetValue(subSbIndx + 1) != null
                    ? newGroupId2.ToString() + " - " + CalrenorOther.GetStringArrayValue(r, subSbIndx + 2)
                    : "تفصيلي".Translate() + ": " + "ندارد".Translate();
                string genPlaceTitle = r.GetValue(placeIndx + 1) != null
                    ? newPlaceID.ToString() + " - " + CalrenorOther.GetStringArrayValue(r, placeIndx + 2)
                    : "محل".Translate() + ": " + "ندارد".Translate();
                string genCenterTitle = r.GetValue(centerIndx + 1) != null
                    ? newCenterID.ToString() + " - " + CalrenorOther.GetStringArrayValue(r, centerIndx + 2)
                    : "مركزهزينه".Translate() + ": " + "ندارد".Translate();
                string genProjectTitle = r.GetValue(projectIndx + 1) != null
                    ? newProjectID.ToString() + " - " + CalrenorOther.GetStringArrayValue(r, projectIndx + 2)
                    : "پروژه".Translate() + ": " + "ندارد".Translate();

                // xDisplay chooses which dimension labels the row. A missing entity shows "-" here
                // instead of the fallback text, and an unmatched xDisplay leaves GenAccountTitle
                // unset.
                switch (xDisplay) {
                    case "Account":
                        item.GenAccountTitle = r.GetValue(accountIndx + 1) != null ? genAccBalanceTitle : "-";
                        break;
                    case "SubSb":
                        item.GenAccountTitle = r.GetValue(subSbIndx + 1) != null ? genSubSbTitle : "-";
                        break;
                    case "Place":
                        item.GenAccountTitle = r.GetValue(placeIndx + 1) != null ? genPlaceTitle : "-";
                        break;
                    case "Center":
                        item.GenAccountTitle = r.GetValue(centerIndx + 1) != null ? genCenterTitle : "-";
                        break;
                    case "Project":
                        item.GenAccountTitle = r.GetValue(projectIndx + 1) != null ? genProjectTitle : "-";
                        break;

                }

                // The group fields are filled from the chosen dimension: the ID from column +0,
                // the code from column +1, and the title built above. An unmatched xGroupBy value
                // leaves these fields at their defaults.
                switch (xGroupBy1) {
                    case "Account":
                        item.GroupID1 = accID;
                        item.GroupTitle1 = genAccBalanceTitle;
                        item.GroupCode1 = newGroupId1; break;
                    case "SubSb":
                        item.GroupID1 = subSbID;
                        item.GroupTitle1 = genSubSbTitle;
                        item.GroupCode1 = newGroupId2; break;
                    case "Place":
                        item.GroupID1 = placeID;
                        item.GroupTitle1 = genPlaceTitle;
                        item.GroupCode1 = newPlaceID; break;
                    case "Center":
                        item.GroupID1 = centerID;
                        item.GroupTitle1 = genCenterTitle;
                        item.GroupCode1 = newCenterID; break;
                    case "Project":
                        item.GroupID1 = projectID;
                        item.GroupTitle1 = genProjectTitle;
                        item.GroupCode1 = newProjectID; break;
                }
                switch (xGroupBy2) {
                    case "Account":
                        item.GroupID2 = accID;
                        item.GroupTitle2 = genAccBalanceTitle;
                        item.GroupCode2 = newGroupId1; break;
                    case "SubSb":
                        item.GroupID2 = subSbID;
                        item.GroupTitle2 = genSubSbTitle;
                        item.GroupCode2 = newGroupId2; break;
                    case "Place":
                        item.GroupID2 = placeID;
                        item.GroupTitle2 = genPlaceTitle;
                        item.GroupCode2 = newPlaceID; break;
                    case "Center":
                        item.GroupID2 = centerID;
                        item.GroupTitle2 = genCenterTitle;
                        item.GroupCode2 = newCenterID; break;
                    case "Project":
                        item.GroupID2 = projectID;
                        item.GroupTitle2 = genProjectTitle;
                        item.GroupCode2 = newProjectID; break;
                }

                // A change in either group ID starts a new group. The running balance resets and
                // the group's opening total, if any, is looked for. Because preGroup IDs start at
                // 0, the first row with a non-zero group ID always starts a group.
                if (preGroupId1 != item.GroupID1 || preGroupId2 != item.GroupID2) {
                    oldRemain = 0;
                    preGroupId1 = item.GroupID1;
                    preGroupId2 = item.GroupID2;
                    // This is a linear search of the remaining opening totals for the matching
                    // (group1 ID, group2 ID) pair.
                    for (int i = 0; i < oldTotals.Count; i++) {
                        System.Array r2 = (System.Array)oldTotals[i];
                        int groupID1 = CalrenorOther.GetIntArrayValue(r2, 0);
                        int groupID2 = CalrenorOther.GetIntArrayValue(r2, 1);
                        if (item.GroupID1 == groupID1 && item.GroupID2 == groupID2) {
                            double oldDebit = CalrenorOther.GetDoubleArrayValue(r2, 2);
                            double oldCredit = CalrenorOther.GetDoubleArrayValue(r2, 3);
                            // A net-zero opening total adds no row, but it is still removed below
                            // so that the pass after the loop does not see it again.
                            if (oldDebit != oldCredit) {
                                CTurningItem _oldItem = new CTurningItem();
                                _oldItem.GroupID1 = item.GroupID1;
                                _oldItem.GroupID2 = item.GroupID2;
                                _oldItem.GroupTitle1 = item.GroupTitle1;
                                _oldItem.GroupTitle2 = item.GroupTitle2;
                                _oldItem.GroupCode1 = item.GroupCode1;
                                _oldItem.GroupCode2 = item.GroupCode2;
                                // Only the net amount is shown, on one side. For example, debit
                                // 500 and credit 200 give Debit 300, Credit 0 and Remain 300. The
                                // group's first item with debit 100 then carries Remain 400.
                                _oldItem.Debit = oldDebit > oldCredit ? oldDebit - oldCredit : 0;
                                _oldItem.Credit = oldCredit > oldDebit ? oldCredit - oldDebit : 0;
                                _oldItem.Remain = _oldItem.Debit - _oldItem.Credit;
                                oldRemain = oldRemain + _oldItem.Remain;
                                _oldItem.Dsc = dscOldRemain;
                                _result.Add(_oldItem);
                            }
                            // Removing the match leaves oldTotals holding only groups with an
                            // opening balance but no period items. Breaking right after the
                            // removal keeps the loop index valid.
                            oldTotals.RemoveAt(i);
                            break;
                        }

                    }
                }
                // Each item's Remain is the group's cumulative balance up to and including that
                // item.
                oldRemain = oldRemain + item.Debit - item.Credit;
                item.Remain = oldRemain;
                _result.Add(item);
            }
            // These groups had only an opening balance. Their titles and codes come from loading
            // each entity by ID, since there is no query row to read them from. A missing entity
            // gives the fallback title and code 0.
            foreach (System.Array r2 in oldTotals) {
                int groupID1 = CalrenorOther.GetIntArrayValue(r2, 0);
                int groupID2 = CalrenorOther.GetIntArrayValue(r2, 1);
                double oldDebit = CalrenorOther.GetDoubleArrayValue(r2, 2);
                double oldCredit = CalrenorOther.GetDoubleArrayValue(r2, 3);
                if (oldDebit != oldCredit) {
                    CTurningItem _oldItem = new CTurningItem() { GroupID1 = groupID1, GroupID2 = groupID2 };
                    _oldItem.Dsc = dscOldRemain;
                    _oldItem.Debit = oldDebit > oldCredit ? oldDebit - oldCredit : 0;
                    _oldItem.Credit = oldCredit > oldDebit ? oldCredit - oldDebit : 0;
                    _oldItem.Remain = _oldItem.Debit - _oldItem.Credit;
                    switch (xGroupBy1) {
                        case "Account":
                            CAccount _account = CPersistable.Get(typeof(Solvorio.Kernel.CAccount), _oldItem.GroupID1) as CAccount;
                            _oldItem.GroupTitle1 = _account != null ? _account.AccountCodeName : "معين".Translate() + ": " + "ندارد".Translate();
                            _oldItem.GroupCode1 = (_account != null) ? _account.Code : 0;
                            break;
                        case "SubSb":
                            CSubSb _subSb = CPersistable.Get(typeof(CSubSb), _oldItem.GroupID1) as CSubSb;
                            _oldItem.GroupTitle1 = _subSb != null ? _subSb.AccountCodeName : "تفصيلي".Translate() + ": " + "ندارد".Translate();
                            _oldItem.GroupCode1 = (_subSb != null) ? _subSb.Code : 0;
                            break;
                        case "Place":
                            CPlace _place = CPersistable.Get(typeof(CPlace), _oldItem.GroupID1) as CPlace;
                            _oldItem.GroupTitle1 = _place != null ? _place.AccountCodeName : "محل".Translate() + ": " + "ندارد".Translate();
                            _oldItem.GroupCode1 = (_place != null) ? _place.Code : 0;
                            break;
                        case "Center":
                            CCenter _center = CPersistable.Get(typeof(CCenter), _oldItem.GroupID1) as CCenter;
                            _oldItem.GroupTitle1 = _center != null ? _center.AccountCodeName : "مركزهزينه".Translate() + ": " + "ندارد".Translate();
                            _oldItem.GroupCode1 = (_center != null) ? _center.Code : 0;
                            break;
                        case "Project":
                            CProject _project = CPersistable.Get(typeof(CProject), _oldItem.GroupID1) as CProject;
                            _oldItem.GroupTitle1 = _project != null ? _project.AccountCodeName : "پروژه".Translate() + ": " + "ندارد".Translate();
                            _oldItem.GroupCode1 = (_project != null) ? _project.Code : 0;
                            break;
                    }
                    switch (xGroupBy2) {
                        case "Account":
                            CAccount _account = CPersistable.Get(typeof(Solvorio.Kernel.CAccount), _oldItem.GroupID2) as CAccount;
                            _oldItem.GroupTitle2 = _account != null ? _account.AccountCodeName : "معين".Translate() + ": " + "ندارد".Translate();
                            _oldItem.GroupCode2 = (_account != null) ? _account.Code : 0;
                            break;
                        case "SubSb":
                            CSubSb _subSb = CPersistable.Get(typeof(CSubSb), _oldItem.GroupID2) as CSubSb;
                            _oldItem.GroupTitle2 = _subSb != null ? _subSb.AccountCodeName : "تفصيلي".Translate() + ": " + "ندارد".Translate();
                            _oldItem.GroupCode2 = (_subSb != null) ? _subSb.Code : 0;
                            break;
                        case "Place":
                            CPlace _place = CPersistable.Get(typeof(CPlace), _oldItem.GroupID2) as CPlace;
                            _oldItem.GroupTitle2 = _place != null ? _place.AccountCodeName : "محل".Translate() + ": " + "ندارد".Translate();
                            _oldItem.GroupCode2 = (_place != null) ? _place.Code : 0;
                            break;
                        case "Center":
                            CCenter _center = CPersistable.Get(typeof(CCenter), _oldItem.GroupID2) as CCenter;
                            _oldItem.GroupTitle2 = _center != null ? _center.AccountCodeName : "مركزهزينه".Translate() + ": " + "ندارد".Translate();
                            _oldItem.GroupCode2 = (_center != null) ? _center.Code : 0;
                            break;
                        case "Project":
                            CProject _project = CPersistable.Get(typeof(CProject), _oldItem.GroupID2) as CProject;
                            _oldItem.GroupTitle2 = _project != null ? _project.AccountCodeName : "پروژه".Translate() + ": " + "ندارد".Translate();
                            _oldItem.GroupCode2 = (_project != null) ? _project.Code : 0;
                            break;
                    }

                    // The row goes in front of the first existing row whose group codes sort after
                    // it, comparing code1 first and then code2. If no row sorts after it, it is
                    // appended. Codes are compared as trimmed text, in line with the text ordering
                    // of the main query, so code 10 sorts before 9.
                    int _insertAfter = -1;
                    for (int i = 0; i < _result.Count; i++) {
                        var comp1 = _result[i].GroupCode1.ToString().Trim().CompareTo((_oldItem.GroupCode1).ToString().Trim());
                        var comp2 = _result[i].GroupCode2.ToString().Trim().CompareTo((_oldItem.GroupCode2).ToString().Trim());
                        if (comp1 == 0 && comp2 > 0 || comp1 > 0) {
                            _insertAfter = i;
                            break;
                        }
                    }
                    _insertAfter = _insertAfter == -1 ? _result.Count : _insertAfter;
                    _result.Insert(_insertAfter, _oldItem);
                }
            }
            // The result keeps the main query's order. Each group's opening row comes first, and
            // leftover opening rows sit at their code position.
            return _result;
        }
    }
}
