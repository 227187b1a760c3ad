/*
 * Builds report definitions (CReport2) for general-ledger items: a detailed document report, a
 * per-document debit/credit summary, an account statement from a supplied list, and a printout of
 * chosen documents. The two query-based reports merge the caller's condition with the user's item
 * condition and the access manager's document-kind condition, then load the items through an
 * HQL-style query string. Settings read from Instance() decide how the items are reshaped and
 * which header texts and columns are laid out. Each method finishes by attaching the data source
 * to the report and returning it, without running it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Solvorio.Resource;
using Solvorio.Common;
using Solvorio.AccessControl;
using Stimulsoft.Report.Components;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        public CReport2 RptGenLdDetail(string xTitle, string xCond, string xConditionText, bool inDetail = true, bool summaryByAcc = false, bool landscape = false)
        {
            // Read once and used to pick the grouping field and the number shown in the header;
            // the later branch rereads Instance().UseGenNo directly.
            int useGenNo = Instance().UseGenNo;

            xCond = Condition.Merge(xCond,
            CGenLdItem.GetUserCondition("genLdItem"),
            AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind"));
            // The "genLdItem.ID > 0" term is always added, so the Where clause is never empty even
            // when no other condition applies.
            var s = " Where " + Condition.Merge(xCond, "genLdItem.ID > 0", true);
            var dbs = new DBSession();
            // Items are sorted by date, then document numbers, then ledger number, then IsCredit,
            // and finally the account code converted to a string with str().
            var st = " order by genLdItem.ItemDate, genLdItem.GenericDoc.GenNo,  " +
                        "genLdItem.GenericDoc.GenLdRefNo, genLdItem.GenLd.GenLdNo, genLdItem.IsCredit, str(genLdItem.Account.Code)";
            var sf = "from CGenLdItem genLdItem";
            sf += s;
            sf += st;
            var detailItems = dbs.GetList<IGenLdItem>(sf);
            dbs.Close();

            // An empty result throws a translated CException. RptGenLdSummaryByDoc returns null
            // instead, so callers must handle both outcomes.
            if (detailItems.Count <= 0)
            {
                throw new CException("موردي يافت نشد".Translate());
            }

            // Each dimension is printed only when it is both used and set to print. It is also
            // switched off when summaryByAcc is true and inDetail is false. Example:
            // inDetail=false, summaryByAcc=true makes usePlace, useCenter, useProject and
            // printSubSb all false, while printDocRefNo is unaffected.
            var usePlace = Instance().UsePlace && Instance().PrintPlace && (inDetail || !summaryByAcc);
            var useCenter = Instance().UseCenter && Instance().PrintCenter && (inDetail || !summaryByAcc);
            var useProject = Instance().UseProject && Instance().PrintProject && (inDetail || !summaryByAcc);
            var printSubSb = Instance().PrintSubSb && (inDetail || !summaryByAcc);
            var printDocRefNo = Instance().UseDocRefNo && Instance().PrintDocRefNo;
            var printAmount = Instance().PrintDetailAmount;
            var summarizeItems = Instance().PrintSummarizeItems;
            var printTabular = Instance().PrintTabularGenLd;
            var printTabularSubSbName = Instance().PrintTabularGenLdSubSbName;
            var hasDateTime = Instance().GenLdPrintDateTime;
            var outline = Instance().PrintOutlineAccounts;

            if (summaryByAcc)
            {
                // The negated flags are passed, so for each dimension that will not be printed the
                // call receives true.
                detailItems = Instance().RemoveSubAccounts(detailItems,
                !printSubSb,
                !useCenter,
                !usePlace,
                !useProject);
            }

            if (summarizeItems || !inDetail)
            {
                // Runs when the summarize setting is on or when a non-detailed report is asked
                // for. It replaces detailItems before the data-source shape is chosen.
                detailItems = Instance().BriefGenLdItems(detailItems, Instance().PrintIgnoreSummarizeSingleItems);
            }

            IList<IGenLdItem> dataSource;

            // There are three data shapes, chosen in order: the tabular setting wins and copies
            // the list as-is. Otherwise the amount setting selects the grouped form, and the
            // staired form is the fallback. The column layout further down follows the same split.
            if (printTabular)
            {
                dataSource = new List<IGenLdItem>(detailItems);
            }
            else if (printAmount)
            {
                // The grouping depth is the SubSubSb level when PrintDetailSubsi is set, otherwise
                // the SubSb level.
                dataSource = Instance().SetToGrouped(detailItems, printSubSb, usePlace, useCenter, outline, useProject,
                                Instance().PrintDetailSubsi ? EAccountLevel.SubSubSb : EAccountLevel.SubSb);
            }
            else
            {
                dataSource = Instance().SetToStaired(detailItems, printSubSb, usePlace, useCenter, outline, useProject);
            }

            var rpt = new CReport2("RptDoc")
            {
                ReportTitle = "سند حسابداري".Translate()
            };
            // Grouping field by useGenNo: 4 → GenericDoc.GenLdRefNo, any other positive value
            // (e.g. 2) → GenericDoc.GenNo, and 0 or negative → GenLd.ID. Group 0 drives paging,
            // and the page number restarts at each group.
            rpt.AddGroup(useGenNo == 4 ? "GenericDoc.GenLdRefNo" : (useGenNo > 0) ? "GenericDoc.GenNo" : "GenLd.ID", "", true, true);
            rpt.PagingGroupIndex = 0;
            rpt.ResetGroupPageNumber = true;
            rpt.SetHeaderFont();
            rpt.HasDateTime = hasDateTime;

            //printing header part -"
            rpt.Orientation = landscape ? StiPageOrientation.Landscape : StiPageOrientation.Portrait;
            if (!xConditionText.Empty())
            {
                // The condition text spans the full page width on header row 1 and is added only
                // when the text is non-empty.
                rpt.AddText("pageHeader", EReportCellType.Text, xConditionText, 0, 1, rpt.PageWidth, ETextAnchor.Column,
                    ContentAlignment.MiddleCenter, false);
            }

            // The number and date labels sit at x=173 on rows 1 and 2, with their values at x=145
            // beside them. The number value is GenericDoc.GenNoTxt when useGenNo > 0, otherwise
            // GenLd.GenLdNoTxt.
            rpt.AddText("columnHeader", EReportCellType.Text, "شماره:".Translate(), 173, 1, 12,
                    ETextAnchor.Column, ContentAlignment.MiddleRight);
            rpt.AddValue("columnHeader", EReportCellType.Text, (useGenNo > 0) ? "GenericDoc.GenNoTxt" : "GenLd.GenLdNoTxt",
                145, 1, 28, ETextAnchor.Column, ContentAlignment.MiddleRight);
            
            rpt.AddText("columnHeader", EReportCellType.Text, "تاريخ:".Translate(), 173, 2, 12,
                    ETextAnchor.Column, ContentAlignment.MiddleRight);
            rpt.AddValue("columnHeader", EReportCellType.Text, "ItemDate", 145, 2, 28, ETextAnchor.Column, ContentAlignment.MiddleRight);

            //printing group header -"
            if (useGenNo == 4 || useGenNo == 5)
            {
                // When useGenNo is 4 or 5, the reference number goes on row 1 at the left edge
                // (x=0..48).
                rpt.AddText("columnHeader", EReportCellType.Text, "عطف سند:".Translate(), 28, 1, 20,
                    ETextAnchor.Column, ContentAlignment.MiddleRight);
                rpt.AddValue("columnHeader", EReportCellType.Text, "GenericDoc.GenLdRefNo",
                    0, 1, 28, ETextAnchor.Column, ContentAlignment.MiddleRight);
            }
            else if (Instance().UseGenNo == 1)
            {
                // The else branch is reached only when UseGenNo is 1. It shows description and
                // status on rows 1–2 at the left, and the document comments on row 3 across
                // x=0..173.
                rpt.AddText("columnHeader", EReportCellType.Text, "رويداد:".Translate(), 28, 1, 12,
                        ETextAnchor.Column, ContentAlignment.MiddleRight);
                rpt.AddValue("columnHeader", EReportCellType.Text, "DocDescription", 0, 1, 28, ETextAnchor.Column,
                    ContentAlignment.MiddleRight);
                rpt.AddText("columnHeader", EReportCellType.Text, "وضعيت:".Translate(), 28, 2, 12,
                    ETextAnchor.Column, ContentAlignment.MiddleRight);
                rpt.AddValue("columnHeader", EReportCellType.Text, "DocStatusTitle", 0, 2, 28, ETextAnchor.Column,
                    ContentAlignment.MiddleRight);
                rpt.AddText("columnHeader", EReportCellType.Text, "توضيحات:".Translate(), 173, 3, 12,
                        ETextAnchor.Column, ContentAlignment.MiddleRight);
                rpt.AddValue("columnHeader", EReportCellType.Text, "GenericDoc.Comments", 0, 3, 173,
                    ETextAnchor.Column, ContentAlignment.MiddleRight);
            }

            if (printTabular)
            {
                //-col"رديف"
                rpt.AddColumn(EReportCellType.Integer, "", "رديف".Translate(), 8, false, "LineNumber");

                //-col"محل"
                if (usePlace)
                {
                    // The tabular layout binds flat code fields (PlaceCode, AccountCode,
                    // SubSbCode, ...). The grouped layout below uses StairedCode/StairedDsc
                    // instead.
                    rpt.AddColumn(EReportCellType.Integer, "", "محل".Translate(), 15, false, "PlaceCode");
                }

                //-col"كد حساب"
                rpt.AddColumn(EReportCellType.Integer, "", "معين".Translate(), 18, false, "AccountCode");

                if (printSubSb)
                {

                    //-col"تفصيلي"
                    rpt.AddColumn(EReportCellType.Integer, "", "تفصيلي".Translate(), 30, false, "SubSbCode");
                    // The subsidiary name column can appear only together with the subsidiary code
                    // column.
                    if (printTabularSubSbName)
                    {
                        rpt.AddColumn(EReportCellType.Text, "", "شرح تفصيلي".Translate(), 20, true, "SubSbName");
                    }
                }

                //-col"كد مركزهزينه"
                if (useCenter)
                {
                    rpt.AddColumn(EReportCellType.Integer, "", "مركزهزينه".Translate(), 15, false, "CenterCode");
                }

                //-col"پروژه"
                if (useProject)
                {
                    rpt.AddColumn(EReportCellType.Integer, "", "پروژه".Translate(), 15, false, "ProjectCode");
                }
                //-col"شرح"
                rpt.AddColumn(EReportCellType.Text, "", "شرح".Translate(), 50, true, "Dsc");
                //-- colعطف -"
                if (printDocRefNo)
                {
                    // Only the DocRefNo column depends on printDocRefNo. The tabular Debit and
                    // Credit columns are typed Double, while the grouped layout uses Money.
                    rpt.AddColumn(EReportCellType.Text, "", "عطف".Translate(), 15, false, "DocRefNo");
                }


                //-col"بدهكار"
                rpt.AddColumn(EReportCellType.Double, "", "بدهكار".Translate(), 28, false, "Debit",
                    ContentAlignment.TopRight, true);

                //-col"بستانكار"
                rpt.AddColumn(EReportCellType.Double, "", "بستانكار".Translate(), 28, false, "Credit",
                    ContentAlignment.TopRight, true);
            }
            else //output is a grouped table:
            {
                //-- printing part: main body "
                if (!printAmount)
                {
                    //-col"رديف"
                    rpt.AddColumn(EReportCellType.Integer, "", "رديف".Translate(), 8, false, "LineNumber");
                }

                //-col"كد حساب"
                rpt.AddColumn(EReportCellType.Text, "", "كد حساب".Translate(), 20, false, "StairedCode");

                //-col"شرح"
                rpt.AddColumn(EReportCellType.Text, "", "شرح".Translate(), 50, true, "StairedDsc");

                //-- Doc Ref No
                if (printDocRefNo)
                {
                    // In the grouped layout, LineNumber appears only when amounts are not printed.
                    // When they are, the Amount column is added before Debit and Credit.
                    rpt.AddColumn(EReportCellType.Text, "", "عطف".Translate(), 15, false, "DocRefNo");
                }
                if (printAmount)
                {
                    rpt.AddColumn(EReportCellType.Money, "", "مبلغ جزء".Translate(), 28, false, "Amount");
                }
                //-col"بدهكار"
                rpt.AddColumn(EReportCellType.Money, "", "بدهكار".Translate(), 28, false, "Debit",
                    ContentAlignment.TopRight, true);

                //-col"بستانكار"
                rpt.AddColumn(EReportCellType.Money, "", "بستانكار".Translate(), 28, false, "Credit",
                    ContentAlignment.TopRight, true);

                if (printAmount)
                {
                    // Runs after all grouped columns exist, so every column receives a TagedFont.
                    // StairedDsc gets the text font in bold and underlined, and every other column
                    // gets the value font in bold.
                    foreach (var col in rpt.Columns)
                    {
                        if (col.Value == "StairedDsc")
                        {
                            col.TagedFont = new Font(rpt.TextFont.Name, rpt.TextFont.Size,
                                FontStyle.Bold | FontStyle.Underline);
                        }
                        else
                        {
                            col.TagedFont = new Font(rpt.ValueFont.Name, rpt.ValueFont.Size, FontStyle.Bold);
                        }
                    }
                }
            }
            // The data source is whichever of the three shapes was built above.
            rpt.DataSource = dataSource;
            return rpt;
        }

        public CReport2 RptGenLdSummaryByDoc(string xTitle, string xCond, string xConditionText, bool landscape = false)
        {
            // Reduced to a flag: any positive UseGenNo counts as using the generic number.
            var useGenNo = Instance().UseGenNo > 0;

            var g = "genLdItem.GenLd.GenLdNo";
            xCond = Condition.Merge(xCond,
               CGenLdItem.GetUserCondition("genLdItem"),
               AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind"));
            var s = " Where " + Condition.Merge(xCond, "genLdItem.ID > 0", true);

            // Sums debit and credit per (ledger number, document ID) pair. Each row is an
            // object[]: [0] GenLdNo as int, [1] document ID as int, [2] and [3] the sums as
            // double.
            var hql = "select " + g + ", genLdItem.GenericDoc.ID, sum(genLdItem.Debit), sum(genLdItem.Credit) " + "from CGenLdItem genLdItem";
            hql += s;
            hql += " group by " + g + ", genLdItem.GenericDoc.ID";
            hql += " order by " + g + ", genLdItem.GenericDoc.ID";
            var query = CalrenorOther.RunWithDBSession((dbs) =>
                  dbs.GetList<object[]>(hql));

            // No matching rows gives null rather than an exception.
            if (query.Count <= 0)
            {
                return null;
            }

            // All referenced documents are loaded in one IN query built from column [1], instead
            // of one lookup per row.
            var docs = CPersistable.GetList<CGenericDoc>(Condition.MakeInNumeric("{0}", query.Select((x) => (int)x[1])));

            var dataSource = query.Select((x) =>
            {
                // Example: row [12, 305, 1500.0, 900.0] finds document 305 and yields GenLdNo 12,
                // Debit 1500, Credit 900. First throws if no loaded document has that ID.
                var doc = docs.First((d) => (d.ID == ((int)x[1])));
                return new CRptGenLdAbstractItem
                {
                    GenericDoc = doc,
                    DocNo = doc.DocNo,
                    DocDate = doc.DocDate,
                    DocDesc = doc.DocTypeTitle,
                    Debit = (double)x[2],
                    Credit = (double)x[3],
                    GenLdNo = ((int)x[0]),
                    Comments = doc.Comments,
                };

            }).ToList();
            var rpt = new CReport2("RptDoc")
            {
                ReportTitle = "خلاصه سند حسابداري".Translate()
            };
            rpt.SetHeaderFont();
            rpt.SetBodyFont();
            rpt.HasDateTime = Instance().GenLdPrintDateTime;

            if (!xConditionText.Empty())
            {
                rpt.AddText("pageHeader", EReportCellType.Text, xConditionText, 0, 1, rpt.PageWidth, ETextAnchor.Column,
                    ContentAlignment.MiddleCenter, false);
            }

            // Groups by GenLdNo and ties paging to that group, as the detail report does with its
            // own field.
            rpt.AddGroup("GenLdNo", "", true, true);
            rpt.PagingGroupIndex = 0;
            rpt.ResetGroupPageNumber = true;

            //printing header part -"
            rpt.Orientation = landscape ? StiPageOrientation.Landscape : StiPageOrientation.Portrait;
            // The ledger number is shown in the header only when the generic number is not used.
            // When it is used, a GenNo column is added to the body instead.
            if (!useGenNo)
            {
                rpt.AddText("columnHeader", EReportCellType.Text, "شماره:".Translate(), 173, 1, 12,
                    ETextAnchor.Column, ContentAlignment.MiddleRight);
                rpt.AddValue("columnHeader", EReportCellType.Text, "GenLdNo", 145, 1, 28,
                    ETextAnchor.Column, ContentAlignment.MiddleRight);
            }
            rpt.AddText("columnHeader", EReportCellType.Text, "تاريخ:".Translate(), 173, 2, 12,
                    ETextAnchor.Column, ContentAlignment.MiddleRight);
            rpt.AddValue("columnHeader", EReportCellType.Text, "DocDate",
                145, 2, 28, ETextAnchor.Column, ContentAlignment.MiddleRight);

            //-col"رديف"
            rpt.AddColumn(EReportCellType.Integer, "", "رديف".Translate(), 8, false, "LineNumber");

                        //-- coldesc-"
                rpt.AddColumn(EReportCellType.Text, "", "رويداد".Translate(), 17, false, "DocDesc");
                //-- colDocNo-"
                rpt.AddColumn(EReportCellType.Integer, "", "شماره".Translate(), 12, false, "DocNo");
                //-- colGenNo-"
                if (useGenNo)
                {
                    // This column exists only when UseGenNo is positive.
                    rpt.AddColumn(EReportCellType.Integer, "", "سند".Translate(), 15, false, "GenNo");
                }
                rpt.AddColumn(EReportCellType.Text, "", "شرح".Translate(), 50, true, "Comments");

            //-col"بدهكار"
            rpt.AddColumn(EReportCellType.Double, "", "بدهكار".Translate(), 28, false, "Debit", ContentAlignment.TopRight, true);

            //-col"بستانكار"
            rpt.AddColumn(EReportCellType.Double, "", "بستانكار".Translate(), 28, false, "Credit", ContentAlignment.TopRight, true);

            // The row list was materialized with ToList, so the report holds the projected items
            // rather than the query.
            rpt.DataSource = dataSource;
            return rpt;
        }

        public CReport2 RptGenLdStatement(List<CGenLdItem> xList, string xTitle, string xPlaceTitle, bool xShowPlaceColumn,
               string xDate, string xNo, string xRefNo)
        {
            // The fixed body sentence is translated once and placed on row 4 below.
            var bodyTxt = "احتراما بدينوسيله به اطلاع مي رساند مبالغ ذيل به بدهكار/ بستانكار حساب شما منظور گرديده است:".Translate();
            var rpt = new CReport2("RptBooks");
            rpt.ReportTitle = "اعلاميه حسابداري".Translate();
            // rowNo is a running header row counter. Texts using (rowNo) without ++ share the
            // previous row. Example with a reference number: number on row 1, reference on row 2,
            // name and date on row 3. Without one, name and date move to row 2.
            var rowNo = 0;

            //printing header part -"
            rpt.AddText("pageHeader", EReportCellType.Text, "شماره : ".Translate() + xNo, 0, (++rowNo), 40,
                ETextAnchor.Column, ContentAlignment.TopLeft);
            if (!xPlaceTitle.Empty())
            {
                // The place title shares row 1 with the number, occupying the width right of x=40.
                rpt.AddText("pageHeader", EReportCellType.Text, "محل : ".Translate() + xPlaceTitle, 40, (rowNo), rpt.PageWidth - 40,
                    ETextAnchor.Column, ContentAlignment.TopRight);
            }
            if (!xRefNo.Empty())
            {
                rpt.AddText("pageHeader", EReportCellType.Text, "شماره عطف : ".Translate() + xRefNo, 0, (++rowNo), 40,
                    ETextAnchor.Column, ContentAlignment.TopLeft);
            }
            rpt.AddText("pageHeader", EReportCellType.Text, "آقاي / خانم / شركت : ".Translate() + xTitle, 40, (++rowNo), rpt.PageWidth - 40, ETextAnchor.Row,
            ContentAlignment.TopRight);
            rpt.AddText("pageHeader", EReportCellType.Text, "تاريخ : ".Translate() + xDate, 0, (rowNo), 40,
                ETextAnchor.Column, ContentAlignment.TopLeft);
            // The body text is pinned to row 4 rather than taken from rowNo.
            rpt.AddText("pageHeader", EReportCellType.Text, bodyTxt, 0, 4, rpt.PageWidth, ETextAnchor.Row, ContentAlignment.TopRight);

            //-col"رديف"
            rpt.AddColumn(EReportCellType.Integer, "", "رديف".Translate(), 10, false, "LineNumber");

            //-col"تاريخ"
            rpt.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 20, false, "ItemDate");

            //-col"شماره سند"
            if (Instance().PrintGenLdNo)
            {
                // Added only when PrintGenLdNo is set. It binds GenNo when UseGenNo is positive,
                // otherwise GenLdNo.
                rpt.AddColumn(EReportCellType.Integer, "", "سند".Translate(), 10, false, (Instance().UseGenNo > 0) ? "GenNo" : "GenLdNo");
            }
            //-col"شماره محل"
            if (xShowPlaceColumn)
            {
                rpt.AddColumn(EReportCellType.Integer, "", "محل".Translate(), 12, false, "PlaceCode");
            }

            //-col"رويداد"
            rpt.AddColumn(EReportCellType.Integer, "", "رويداد".Translate(), 12, false, "GenericDoc.DocNo");

            //-col"شرح"
            rpt.AddColumn(EReportCellType.Text, "", "شرح".Translate(), 70, true, "Dsc");

            // This check reads the parameter store through Param.GetIntParam, unlike the detail
            // report, which uses Instance().UseDocRefNo.
            if (Param.GetIntParam("UseDocRefNo") > 0)
            {
                // The index returned by AddColumn for the DocRefNo column is stored in
                // IncRemainColumnIndex.
                rpt.IncRemainColumnIndex = rpt.AddColumn(EReportCellType.Text, "", "عطف".Translate(), 15, false, "DocRefNo");
            }

            //-col"بدهكار"
            rpt.AddColumn(EReportCellType.Double, "", "بدهكار".Translate(), 30, false, "Debit", ContentAlignment.TopRight, false, true);

            //-col"بستانكار"
            rpt.AddColumn(EReportCellType.Double, "", "بستانكار".Translate(), 30, false, "Credit", ContentAlignment.TopRight, false, true);

            // The caller's list is bound directly; no query, filtering or sorting happens here.
            rpt.DataSource = xList;
            return rpt;
        }

        public CReport2 PrintDoc(int docID, bool groupByDate = false)
        {
            // Wraps the single ID in an array so that the same null and zero handling in PrintDocs
            // applies.
            return PrintDocs(new int[] { docID }, groupByDate);
        }

        public CReport2 PrintDocs(IList<int> docIDs, bool groupByDate = false)
        {
            // Returns null for a null list, an empty list, or one holding only zeros.
            if (docIDs == null || docIDs.Count == 0 || docIDs.All(x => x == 0)) return null;

            var ids = "";
            // Only positive IDs are joined. Example: [0, 15, 22] gives "15,22".
            foreach (var docid in docIDs.Where(x => x > 0))
            {
                ids += (ids == "" ? "" : ",") + docid.ToString();
            }

            string p = Condition.MakeIn("{0}.GenericDoc", ids);
            // Items are ordered by document ID first. Within a document, the order is either RowNo
            // or IsCredit followed by the trimmed place, account, subsidiary, center and project
            // codes, depending on DocPrintOrder.
            p = p + " order by {0}.GenericDoc.ID," + (Instance().DocPrintOrder == EPrintOrder.RowNo ? " {0}.RowNo" :
                " {0}.IsCredit , ltrim(place.Code), ltrim(account.Code) , ltrim(subSb.Code), ltrim(center.Code), ltrim(project.Code)");

            // The left joins keep items that have no subsidiary, place, center or project. They
            // also supply the aliases that the ordering expression refers to.
            var itemList = CPersistable.GetList<IGenLdItem, CGenLdItem>(new QueryParam()
            {
                Join = @" left join {0}.Account as account
                    left join {0}.SubSb as subSb
                    left join {0}.Place as place
                    left join {0}.Center as center
                    left join {0}.Project as project",
                Condition = p
            });

            if (itemList == null || itemList.Count == 0) return null;

            // BriefPrint groups by item date when groupByDate is true, otherwise by generic
            // document ID.
            var field = groupByDate ? "ItemDate" : "GenericDoc.ID";
            return Instance().BriefPrint(itemList, field);
        }

    }
}
