/*
 * Builds two printable reports for the inventory manager: a form listing inventory document items,
 * and a list of stock-taking adjustment items. RptInvDocForm loads CInvDocItem rows with a query
 * that takes a caller-supplied condition and an optional sort. It returns null when nothing
 * matches. Otherwise it lays out a report grouped per document: a header band of document fields
 * arranged in rows, then item columns chosen by the pricing, packing and configuration flags.
 * RptAdjust takes a CInvAdjust's items for one level and shows base, edited and difference values
 * grouped by parent good. Both return a report whose data source is the fetched list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Solvorio.Common;
using Solvorio.Good;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Kernel;
using Stimulsoft.Report.Components;
using Solvorio.AccessControl;
using Solvorio.Resource;


namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        /// <summary>
        /// xCnd is placed verbatim after "where" and OrderBy after "order by". Both must use the
        /// aliases declared in the join below (invDocItem, invDoc, gDoc, good, unt, packing,
        /// account, subsb, rv and so on). Callers must handle a null result, which is returned when
        /// no item matches.
        /// </summary>
        public CReport2 RptInvDocForm(EInvDocType xInvDocType, bool xPricedDoc, string xFooterName,
            System.Drawing.Printing.PaperKind xPaperKind, bool xLandscape, string xCnd, string xReportName,
            bool xIsItemAccount = false, bool xIsItemSubSb = false, string OrderBy = "", bool isReport = false)
        {
            // The title joins an optional report prefix, the document type name from CInvDoc, and
            // a priced or quantity-only word chosen by xPricedDoc.
            string lReportTitle = (isReport ? "گزارش ".Translate() : "") + CInvDoc.GetFarsiInvDocType((int) xInvDocType) +
                                  (xPricedDoc ? " ريالي".Translate() : " مقداري".Translate()) + " انبار".Translate();

            var lReport = new CReport2
            {
                ResetGroupPageNumber = true,
                ReportName = xReportName,
                FooterName = xFooterName,
                PaperKind = xPaperKind,
            };
            // In report mode the orientation follows the paper, and xLandscape is ignored. A4
            // prints portrait and every other paper kind prints landscape. Outside report mode,
            // xLandscape alone decides.
            if (isReport)
            {
                lReport.Orientation = xPaperKind == System.Drawing.Printing.PaperKind.A4
                    ? StiPageOrientation.Portrait
                    : StiPageOrientation.Landscape;
            }
            else
            {
                lReport.Orientation = xLandscape ? StiPageOrientation.Landscape : StiPageOrientation.Portrait;
            }

            // A translated word is removed from the finished title, so a document type name that
            // contains it prints without it.
            lReport.ReportTitle = lReportTitle.Replace("چاپ".Translate(), "");


            var lQuery = new QueryParam();



            lQuery.Select = "invDocItem";
            lQuery.From = "CInvDocItem invDocItem ";
            // Every join is a left join, so an item whose good, unit, packing, account,
            // subsidiary, receiver, place, center or project is missing still appears.
            // xIsItemAccount picks which item account is bound to the alias account. xIsItemSubSb
            // picks the item-level or document-level subsidiary for the alias subsb. Conditions
            // that use those aliases change meaning with these flags.
            lQuery.Join = " left join invDocItem.InvDoc invDoc \r\n" +
                          "                        left join invDoc.GenericDoc gDoc\r\n" +
                          "                        left join invDoc.InvDocKind invDocKind \r\n" +
                          "                        left join invDoc.Stock stock \r\n" +
                          "                        left join gDoc.RefDoc refDoc \r\n" +
                          "                        left join invDocItem.Good good\r\n" +
                          "                        left join invDocItem.Unit unt\r\n" +
                          "                        left join invDocItem.Packing packing\r\n" +
                          "                        left join " + (xIsItemAccount ? "invDocItem.Account" : "invDocItem.Account2") + " account \r\n" +
                          "                        left join " + (xIsItemSubSb ? "invDocItem.SubSb" : "invDoc.SubSb") + " subsb \r\n" +
                          "                        left join invDoc.Receiver rv\r\n" +
                          "                        left join invDoc.Place place\r\n" +
                          "                        left join invDoc.Center center\r\n" +
                          "                        left join invDoc.Project project";


            // The order by clause is appended only when OrderBy holds a sort expression.
            lQuery.Condition = (CalrenorOther.Empty(xCnd) ? "" : " where " + xCnd) + (CalrenorOther.Empty(OrderBy) ? "" : @" order by " + OrderBy);

            IList<CInvDocItem> lList = CInvDocItem.GetList<CInvDocItem>(lQuery, false);

            
            // When no item matches, the report object built above is discarded and the caller gets
            // null instead of an empty form.
            if (lList.Count == 0)
                return null;


            //به دلیل موجودیبسته بندی در گزرش های انبار
            //در مواردی که استفاده اما موردی خالی باشد
            //قسمت های مربوط به بسته بندی حذف شود.

            bool lUsePacking = CGoodMgr.Instance().UsePacking &&
                               (lList != null && lList.Any(Item => Item.PackingID > 0 ));
            

            // The packing layout is used only when packing is enabled for goods and at least one
            // loaded item has a packing. In that case, items without a packing get PackCount set
            // to 0 on the loaded objects themselves, so their rows show zero in the pack count
            // column.
            if (lUsePacking & lList != null && lList.Any())
            {
                foreach (var item in lList.Where(item => item.PackingID <= 0))
                {
                    item.PackCount = 0;
                }
            }
            //----------------پایان

           
            lReport.FormNo = Param.GetParam("IsoFormNo" + lList?.FirstOrDefault()?.InvDoc?.DocType, true);
           
            lReport.SetBodyFont(FontSize._1, null);
            // Grouping on InvDoc.ID starts a new group for each document. With
            // ResetGroupPageNumber set and PagingGroupIndex 0, page numbers restart for every
            // document.
            lReport.AddGroup("InvDoc.ID");

            lReport.PagingGroupIndex = 0;


            // This full-width label at row 1 is the header band. Its height is set after all
            // header rows are counted, from lHeaderRowCounter.
            var lHeader = lReport.AddText("columnHeader", EReportCellType.Label, "", 0, 1, lReport.PageWidth,
                ETextAnchor.TopRight, ContentAlignment.TopRight, true);
            int lHeaderRowCounter = 1;
            // Row 1 cells are placed right to left, each from the previous cell's Left. With a
            // PageWidth of 190, the label spans 178 to 190 and DocNo spans 150 to 178. The kind
            // label starts at 150 - 20 = 130 with width 12, leaving an 8-unit gap, and the kind
            // title spans 80 to 130.
            var lHeaderCell = lReport.AddText("columnHeader", EReportCellType.Label, "شماره:".Translate(), lReport.PageWidth - 12, lHeaderRowCounter, 12,
                ETextAnchor.TopRight);
            lHeaderCell = lReport.AddValue("columnHeader", EReportCellType.Text, "InvDoc.DocNo", lHeaderCell.Left - 28, lHeaderRowCounter, 28,
                ETextAnchor.TopRight);
            lHeaderCell = lReport.AddText("columnHeader", EReportCellType.Label, "نوع:".Translate(), lHeaderCell.Left - 20, lHeaderRowCounter, 12,
                ETextAnchor.TopRight);
            lHeaderCell = lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.InvDocKindTitle", lHeaderCell.Left - 50, lHeaderRowCounter, 50,
                ETextAnchor.TopRight);
            // CanGrow is off so a long kind title stays within its row.
            lHeaderCell.CanGrow = false;

            // The stock label and name are pinned to the left edge, with the value at 0 to 36 and
            // the label at 36 to 48.
            lReport.AddText("columnHeader", EReportCellType.Label, "انبار:".Translate(), 36, lHeaderRowCounter, 12,
                ETextAnchor.TopLeft);
            lHeaderCell = lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.StockName", 0, lHeaderRowCounter, 36,
                ETextAnchor.TopLeft);
            lHeaderCell.CanGrow = false;

            lHeaderRowCounter++;

            lHeaderCell = lReport.AddText("columnHeader", EReportCellType.Label, "تاريخ:".Translate(), lReport.PageWidth - 12, lHeaderRowCounter, 12,
                ETextAnchor.TopRight);
            lHeaderCell = lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.DocDate", lHeaderCell.Left - 28, lHeaderRowCounter, 28,
                ETextAnchor.TopRight);


            // Row 2 repeats the right-to-left chaining: the reference label is 20 left of the date
            // value and the reference text is 50 wide, but these cells use TopLeft anchoring. The
            // status pair is pinned at the left edge like the stock pair.
            lHeaderCell = lReport.AddText("columnHeader", EReportCellType.Label, "مرجع:".Translate(), lHeaderCell.Left - 20, lHeaderRowCounter, 12,
                ETextAnchor.TopLeft);
            lHeaderCell = lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.RefDocDesc", lHeaderCell.Left - 50, lHeaderRowCounter, 50,
                ETextAnchor.TopLeft);

            lHeaderCell = lReport.AddText("columnHeader", EReportCellType.Label, "وضعيت:".Translate(), 36, lHeaderRowCounter, 13,
              ETextAnchor.TopLeft);
            lHeaderCell = lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.InvDocStatusTitle", 0, lHeaderRowCounter, 36,
                ETextAnchor.TopLeft);


            // isDetailed is true when any item carries a subsidiary whose code differs from its
            // document's subsidiary code. Each item is expected to have an InvDoc.
            bool isDetailed = lList.Any(x => x.SubSb != null && x.SubSbCode != x.InvDoc.SubSbCode);



            // عرض و طول سرصفحه

            bool showRight = true;
            // The optional fields below are placed two per row. showRight says whether the next
            // field opens a new row on the right half, and each placed field flips it. If all four
            // are shown: subsidiary goes to row 3 right, project to row 3 left, place to row 4
            // right, and center to row 4 left.
            double pageWidth = lReport.PageWidth;

            // The subsidiary field is shown for detailed items, priced forms, goods-out documents,
            // or when InvGoodInPrcSubSb is off.
            if (isDetailed || xPricedDoc || xInvDocType == EInvDocType.GoodOut || !Instance().InvGoodInPrcSubSb)
            {
                if (showRight)
                {
                    lHeaderRowCounter++;
                }
                // On the right half the label ends at pageWidth and its value fills from pageWidth
                // / 2. On the left half the label ends at pageWidth / 2 and its value starts at 0.
                // Each value is pageWidth / 2 minus the label width.
                lReport.AddText("columnHeader", EReportCellType.Label, "تفصيلي:".Translate(),
                    (showRight ? pageWidth : pageWidth / 2) - 14,
                    lHeaderRowCounter,
                    14, ETextAnchor.TopRight);
                lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.SubSbName", showRight ? pageWidth / 2 : 0,
                    lHeaderRowCounter,
                    pageWidth / 2 - 14, ETextAnchor.TopRight);
                showRight = !showRight;
            }

            if (CKernelMgr.Instance().UseProject)
            {
                if (showRight)
                {
                    lHeaderRowCounter++;
                }
                lReport.AddText("columnHeader", EReportCellType.Label, "پروژه:".Translate(),
                    (showRight ? pageWidth : pageWidth / 2) - 14,
                    lHeaderRowCounter,
                    14, ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.ProjectName",
                    showRight ? pageWidth / 2 : 0,
                    lHeaderRowCounter,
                    pageWidth / 2 - 14, ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                showRight = !showRight;
            }


            if (CKernelMgr.Instance().UsePlace)
            {
                if (showRight)
                {
                    lHeaderRowCounter++;
                }
                lReport.AddText("columnHeader", EReportCellType.Label, "محل:".Translate(),
                    (showRight ? pageWidth : pageWidth / 2) - 14,
                    lHeaderRowCounter,
                    14, ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.PlaceName", showRight ? pageWidth / 2 : 0,
                    lHeaderRowCounter,
                    pageWidth / 2 - 14, ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                showRight = !showRight;
            }


            if (CKernelMgr.Instance().UseCenter)
            {
                if (showRight)
                {
                    lHeaderRowCounter++;
                }

                // The center label is 16 wide instead of 14, so its value shrinks by the same
                // amount.
                lReport.AddText("columnHeader", EReportCellType.Label, "مركزهزينه:".Translate(),
                    (showRight ? pageWidth : pageWidth / 2) - 16, lHeaderRowCounter, 16, ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.CenterName",
                    showRight ? pageWidth / 2 : 0,
                    lHeaderRowCounter,
                    pageWidth / 2 - 16, ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                showRight = !showRight;
            }

            // A priced form adds two full-width comment rows, one for general comments and one for
            // price comments, and switches body and header fonts to size _2. An unpriced form adds
            // only the general comments row. Each branch always opens a new row, so the comments
            // never share a row with a left-half field.
            if (xPricedDoc)
            {
                lHeaderRowCounter++;

                lReport.AddText("columnHeader", EReportCellType.Label, "توضيحات:".Translate(), lReport.PageWidth - 16, lHeaderRowCounter, 16,
                    ETextAnchor.TopRight);
                lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.Comments", 0, lHeaderRowCounter, lReport.PageWidth - 16,
                    ETextAnchor.TopRight);

                lHeaderRowCounter++;

                lReport.AddText("columnHeader", EReportCellType.Label, "توضيحات ريالي:".Translate(), lReport.PageWidth - 22
                    , lHeaderRowCounter, 22,
                    ETextAnchor.TopRight);
                lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.PriceComments", 0, lHeaderRowCounter,
                    lReport.PageWidth - 22,
                    ETextAnchor.TopRight);
                lReport.SetBodyFont(FontSize._2, null);
                lReport.SetHeaderFont(FontSize._2, null);

                lHeaderRowCounter++;
            }
            else
            {
                lHeaderRowCounter++;

                lReport.AddText("columnHeader", EReportCellType.Label, "توضيحات:".Translate(), lReport.PageWidth - 16, lHeaderRowCounter, 16,
                    ETextAnchor.TopRight);
                lReport.AddValue("columnHeader", EReportCellType.Label, "InvDoc.Comments", 0, lHeaderRowCounter, lReport.PageWidth - 16,
                    ETextAnchor.TopRight);
                lHeaderRowCounter++;
            }
            // The band height is one cell more than the last row index. For an unpriced form with
            // no optional fields, the counter goes 1, 2, 3, 4, so the height is 5 *
            // DefaultCellHeight.
            lHeader.Height = (lHeaderRowCounter + 1) * lReport.DefaultCellHeight;

            //ستونها

            lReport.AddColumn(EReportCellType.Text, "", "رديف".Translate(), 9, false, "RowNo",
                ContentAlignment.TopRight, false, false, EAggType.None);

            // The code column width scales with the longest good code at 2.5 units per character;
            // a CodeMaxLen of 10 gives 25.
            lReport.AddColumn(EReportCellType.Text, "", "شماره كالا".Translate(),
                2.5 * GoodFactory.CodeMaxLen, false,
                "Good.Code", ContentAlignment.TopRight, false, false, EAggType.None);

            lReport.AddColumn(EReportCellType.Label, "", "شرح كالا".Translate(), 30, true, "GoodName",
                ContentAlignment.TopRight);


            // With packing, quantity prints as the text QtyTitle next to the packing name. Without
            // packing, it prints as the numeric InputQty next to the unit name.
            if (lUsePacking)
                 {
                lReport.AddColumn(EReportCellType.Label, "", "مقدار".Translate(),
                    15, false, "QtyTitle"
                    , ContentAlignment.TopRight);
                lReport.AddColumn(EReportCellType.Label, "", "بسته بندي".Translate(),
                     20, false, "PackingName", ContentAlignment.TopRight);
                 }
            else
            {
                lReport.AddColumn(EReportCellType.Value, "", "مقدار".Translate(), 15,
                false, "InputQty",
                ContentAlignment.TopRight, true);
                lReport.AddColumn(EReportCellType.Label, "", "واحد".Translate(), 13,
                false, "Unit.Name",
                ContentAlignment.TopRight);
            }

            if (xPricedDoc)
            {
                lReport.AddColumn(EReportCellType.Number, "", "بهاي واحد".Translate(), 15, false, "UnitAmount", ContentAlignment.TopRight);

                // The tax column appears only for goods-in documents when inventory tax is
                // enabled. The total column is always present on priced forms.
                if (Instance().UseInvTax && xInvDocType == EInvDocType.GoodIn)
                    lReport.AddColumn(EReportCellType.Number, "", "ماليات".Translate(), 20, false, "TaxAndTollAmount", ContentAlignment.TopRight,true);
                lReport.AddColumn(EReportCellType.Number, "", "بهاي كل".Translate(), 20, false, "AmountWithTax", ContentAlignment.TopRight,true);

                // The two account columns swap their bindings by type: goods-in binds AccountCode
                // first and Account2Code second, and every other type binds them the other way
                // round.
                if (xInvDocType == EInvDocType.GoodIn)
                {
                    lReport.AddColumn(EReportCellType.Label, "", "بدهكار".Translate(), 14, false, "AccountCode",
                        ContentAlignment.TopRight);
                    lReport.AddColumn(EReportCellType.Label, "", "بستانكار".Translate(), 14, false, "Account2Code",
                        ContentAlignment.TopRight);
                }
                else
                {
                    lReport.AddColumn(EReportCellType.Label, "", "بدهكار".Translate(), 14, false, "Account2Code",
                        ContentAlignment.TopRight);
                    lReport.AddColumn(EReportCellType.Label, "", "بستانكار".Translate(), 14, false, "AccountCode",
                        ContentAlignment.TopRight);
                }
               lReport.AddColumn(EReportCellType.Label, "", "تفصيلي".Translate(), 14, false, "SubSbCode", ContentAlignment.TopRight);
            }

           else if (lUsePacking)
                {
                            
                            // The pack count column is added only for unpriced forms that use
                            // packing.
                            lReport.AddColumn(EReportCellType.Number, "", "بسته".Translate(), 9
                                , false, "PackCount"
                                , ContentAlignment.TopRight, true);
                           
                }




            if (CGoodMgr.Instance().UseBatch)
                lReport.AddColumn(EReportCellType.Label, "", "سري ساخت".Translate(), 20, false, "BatchNo");

            if (CGoodMgr.Instance().UseBarcode)
                lReport.AddColumn(EReportCellType.Label, "", "باركد".Translate(), 18, false, "Barcode", ContentAlignment.TopRight);

            // These report settings are read once and used only to choose the optional trailing
            // columns.
            bool lInvRptInOutHasLocation = Instance().InvRptGoodInOutHasLocation;
            bool lInvRptGoodInOutHasComment = Instance().InvRptGoodInOutHasComment;
            bool lInvRptGoodInOutHasTechnicalCode = Instance().InvRptGoodInOutHasTechnicalCode;
            bool lInvRptGoodInOutHasBrand = Instance().InvRptGoodInOutHasBrand;
            bool lInvRptControlPrintItemDsc = Instance().InvRptControlPrintItemDsc;
            if (lInvRptInOutHasLocation)
                lReport.AddColumn(EReportCellType.Label, "", "محل كالا".Translate(), 20, true, "GoodLocationTitle",
                    ContentAlignment.TopRight);

            // When the comment setting is on, the column binds DscComments if item descriptions
            // are controlled, or Good.Comments otherwise. When the comment setting is off but
            // description control is on, it binds Dsc alone.
            if (lInvRptGoodInOutHasComment)
                lReport.AddColumn(EReportCellType.Label, "", "توضيح".Translate(), 25, true,
                    lInvRptControlPrintItemDsc ? "DscComments" : "Good.Comments",
                    ContentAlignment.TopRight);

            else if (lInvRptControlPrintItemDsc)
                lReport.AddColumn(EReportCellType.Label, "", "توضيح".Translate(), 25, true,
                    "Dsc",
                    ContentAlignment.TopRight);

            if (lInvRptGoodInOutHasTechnicalCode)
                lReport.AddColumn(EReportCellType.Label, "", "شماره فني".Translate(), 20, false, "Good.TechnicalCode",
                    ContentAlignment.TopRight);

            if (lInvRptGoodInOutHasBrand)
                lReport.AddColumn(EReportCellType.Label, "", "برند".Translate(), 20, false, "Good.Brand",
                    ContentAlignment.TopRight);


            // Rows print in the order the query returned them, which is the OrderBy order when one
            // is given.
            lReport.DataSource = lList;
            return lReport;
        }

        /// <summary>
        /// xLevel selects the base, edit and difference properties shown, and nonZeroOnly is passed
        /// to the item query. The method returns null when the adjustment has no items for that
        /// level.
        /// </summary>
        public CReport2 RptAdjust(int xLevel, bool nonZeroOnly, CInvAdjust InvAdjust)
        {

            // The current stock is used only for its name in the title.
            CStock lCurrentStock = Instance().CurrentStock;

            var lList = InvAdjust.GetItems(xLevel, nonZeroOnly);

            if (lList.Count == 0)
                return null;

            var lReport = new CReport2();
            lReport.ReportTitle = "ليست {0} انبار گرداني - انبار : {1}".Translate(CInvAdjustItem.GetFarsiLevel(xLevel), lCurrentStock.Name);

            // The title is extended when the list is limited to nonzero system stock.
            if (nonZeroOnly)
                lReport.ReportTitle += " - " + "موجودي سيستم غير صفر".Translate();

            // Items are grouped by parent good ID, and page numbering follows that group.
            lReport.AddGroup("ParentGood.ID", "ParentGood.CodeName");
            lReport.PagingGroupIndex = 0;
            lReport.AddColumn(EReportCellType.Text, "", "رديف".Translate(), 10, false, "LineNumber",
              ContentAlignment.TopRight, false, false, EAggType.None);

            lReport.AddColumn(EReportCellType.Text, "", "شماره کالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "Good.Code",
                 ContentAlignment.TopRight, false, false, EAggType.None);
            lReport.AddColumn(EReportCellType.Label, "", "نام کالا".Translate(), 50, true, "Good.Name",
             ContentAlignment.TopRight, false, false, EAggType.None);
            lReport.AddColumn(EReportCellType.Label, "", "واحد".Translate(), 25, false, "Good.Unit.Name",
          ContentAlignment.TopRight, false, false, EAggType.None);

            // The titles and bound property names of the base and edit columns both come from
            // CInvAdjustItem for the given level.
            lReport.AddColumn(EReportCellType.Value, "", CInvAdjustItem.GetBasePropertyTitle(xLevel), 25, false, CInvAdjustItem.GetBaseProperty(xLevel), ContentAlignment.TopRight);


            lReport.AddColumn(EReportCellType.Value, "", CInvAdjustItem.GetEditPropertyTitle(xLevel), 25, false, CInvAdjustItem.GetEditProperty(xLevel), ContentAlignment.TopRight);
            // The difference property name is built from the level, so level 2 binds
            // "Difference2". CInvAdjustItem needs one such property for each level used.
            lReport.AddColumn(EReportCellType.Number, "", "مغايرت".Translate(), 25, false, "Difference" + xLevel, ContentAlignment.TopRight);

            // The report binds directly to the list returned by GetItems.
            lReport.DataSource = lList;
            return lReport;
        }
    }
}
