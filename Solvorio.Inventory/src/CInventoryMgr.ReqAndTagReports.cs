/*
 * Builds CReport2 reports for the inventory manager: a list of requested goods, a list of document
 * items passed in by the caller, and printable tag cards for goods and for stock counts. The
 * request report builds an HQL condition and an ordering string step by step. It runs them in a
 * short-lived DBSession, then lays out header lines, groups and columns that follow the filters
 * and grouping flags. The tag reports load goods and format each one into a multi-line text block
 * with string.Format. Those rows go into a DataTable bound to one or three body columns. Each
 * method returns null when its input or query has nothing to print, so callers must handle a
 * missing report.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data;
using System.Drawing;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;
using Stimulsoft.Report.Components;
using Solvorio.Kernel;
using Solvorio.Good;
using NHibernate.Criterion;
using Solvorio.Report;
using Solvorio.Person;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr:IMgr
    {
        #region القاء کالا براي تعداد موجودي منفي
        /// <summary>
        /// Lists request items of the given request type in a date range, with an optional document
        /// number range, narrowed by stock, center, subsidiary and a good condition from the
        /// caller. The title uses the purchase wording when the type is assignable to CInvReqIn,
        /// and the stock-issue wording otherwise. xGoodCndTitle is only a header caption; filtering
        /// comes from xGoodCnd alone. The grouping flags drive ordering and groups only when
        /// xGrouped is true, but xGroupedByStock, xGroupedByGood and xGroupedBySubSb also hide
        /// columns whatever xGrouped is.
        /// </summary>
        public CReport2 RptInvGoodReqs(Type xInvReqType, string xFromDate, string xToDate,
            string xFromDocNo, string xToDocNo,
            int xStockID, string xStockName, CCenter xCenter, CSubSb xSubSb,
            bool xGrouped,
            bool xGroupedByStock, bool xGroupedByGood, bool xGroupedByCenter, bool xGroupedBySubSb,
            string xGoodCnd, string xGoodCndTitle)
        {
            string xCnd = null;
            string xText1 = null;
            string xText2 = null;

            string title = "گزارش " +
                           (typeof(CInvReqIn).IsAssignableFrom(xInvReqType)
                               ? "كالاهاي درخواست شده جهت خريد".Translate()
                               : "كالاهاي درخواست شده از انبار".Translate());
            // Compares the request's mapped class with the name produced by Type.ToString() for
            // xInvReqType.
            xCnd = "i.InvReq.class=" + xInvReqType.ToString();
            xText1 = "از تاريخ ".Translate() + xFromDate + " تا تاريخ ".Translate() + xToDate;
            // The header text in xText1 is built from the same raw date strings, even when either
            // bound is empty.
            xCnd = Condition.Merge(xCnd,
                Condition.Make("i.InvReq.GenericDoc.DocDate", xFromDate, xToDate),
                true);
            // xText2 is only a caption. If only xToDocNo is given, += on the null string yields
            // text that starts with the "to" part. With neither bound given, xText2 stays null and
            // no number line is printed.
            if (!xFromDocNo.Empty())
            {
                xText2 = "از شماره ".Translate() + xFromDocNo;
            }

            if (!xToDocNo.Empty())
            {
                xText2 += " تا شماره ".Translate() + xToDocNo;
            }
            // The number range is merged whatever the bounds are; MakeNumeric receives them
            // exactly as given.
            xCnd = Condition.Merge(xCnd,
                Condition.MakeNumeric("i.InvReq.GenericDoc.DocNo", xFromDocNo, xToDocNo, true),
                true);

            // A specific stock takes priority. With xStockID 0, rows are limited to the IDs from
            // CStock.GetPermittedIDs, so zero means all permitted stocks, not no filter.
            if (xStockID != 0)
            {
                xCnd = Condition.Merge(xCnd,
                    Condition.MakeNumeric("i.InvReq.Stock.ID", Convert.ToString(xStockID), true),
                    true);
            }
            else
            {
                xCnd = Condition.Merge(xCnd,
                    "i.InvReq.Stock.ID In (" + CStock.GetPermittedIDs() + ")",
                    true);
            }

            // An explicit center filter comes first. Otherwise, only when the center factory
            // reports the user as limited, a tree condition keeps requests under the user's root
            // IDs. Users who are not limited get no center clause.
            if (xCenter != null)
            {
                xCnd = Condition.Merge(xCnd,
                    Condition.MakeNumeric("i.InvReq.Center.ID", Convert.ToString(xCenter.ID), true),
                    true);
            }
            else if (CKernelMgr.CenterFactory.UserLimited(null))
            {
                xCnd = Condition.Merge(xCnd,
                    CKernelMgr.CenterFactory.GetTreeCondition(ETreePart.A, "i.InvReq.Center.ID", "{0} In (" + CKernelMgr.CenterFactory.GetUserRootIDs(null) + ")", false),
                    true);
            }

            // Same pattern for the subsidiary tree as for centers above.
            if (xSubSb != null)
            {
                xCnd = Condition.Merge(xCnd,
                    Condition.MakeNumeric("i.InvReq.SubSb.ID", Convert.ToString(xSubSb.ID), true),
                    true);
            }
            else if (CKernelMgr.SubSbFactory.UserLimited(null))
            {
                xCnd = Condition.Merge(xCnd,
                    CKernelMgr.SubSbFactory.GetTreeCondition(ETreePart.A, "i.InvReq.SubSb.ID", "{0} In (" + CKernelMgr.SubSbFactory.GetUserRootIDs(null) + ")", false),
                    true);
            }

            // The caller's good condition is merged last, as raw HQL text.
            xCnd = Condition.Merge(xCnd, xGoodCnd, true);

            // Grouped keys must lead the sort, in the same order as the AddGroup calls below, so
            // each group's rows arrive together. Example: grouping by stock and center gives "
            // Order By i.InvReq.Stock.ID, ltrim(Center.Code), i.InvReq.GenericDoc.DocDate,
            // i.InvReq.GenericDoc.DocNo".
            string xOrder = " Order By ";
            if (xGrouped)
            {
                if (xGroupedByStock)
                {
                    xOrder += "i.InvReq.Stock.ID, ";
                }

                if (xGroupedByGood)
                {
                    // ltrim sorts codes by their text without leading spaces. Center and SubSb
                    // below are the left-join aliases declared in the query.
                    xOrder += "ltrim(i.Good.Code), ";
                }

                if (xGroupedByCenter)
                {
                    xOrder += "ltrim(Center.Code), ";
                }

                if (xGroupedBySubSb)
                {
                    xOrder += "ltrim(SubSb.Code), ";
                }
                xOrder += "i.InvReq.GenericDoc.DocDate, i.InvReq.GenericDoc.DocNo";
            }
            else
            {
                // Ungrouped output is ordered by good code, then by document date and number.
                xOrder += "ltrim(i.Good.Code), i.InvReq.GenericDoc.DocDate, i.InvReq.GenericDoc.DocNo";
            }

            // Center and SubSb are left joined, so requests with no center or subsidiary still
            // appear and the aliases can be used in the ordering. The session is closed right
            // after the query, and the report reads the returned items afterwards.
            DBSession s = new DBSession(true, true);
            IList list = s.GetList("Select i From CInvReqItem i left join i.InvReq.Center as Center left join i.InvReq.SubSb as SubSb Where " + xCnd + xOrder);

            s.Close();
            // An empty result produces no report, and the caller receives null.
            if (list != null && list.Count == 0) return null;

            CReport2 _rpt = new CReport2();
            _rpt.Orientation = StiPageOrientation.Portrait;
            _rpt.Alignment = EAlignment.Center;
            _rpt.ReportTitle = title;
            _rpt.SetHeaderFont(FontSize.Medium, null);
            _rpt.SetBodyFont(FontSize.Medium, null);


            // Groups are added in the same order as the sort keys built above. PagingGroupIndex 0
            // refers to the first group added.
            if (xGrouped)
            {
                if (xGroupedByStock)
                {
                    _rpt.AddGroup("InvReq.StockID", "InvReq.StockName", true, true);
                }
                if (xGroupedByGood)
                {
                    _rpt.AddGroup("Good.Code", "Good.CodeName", true, true);
                }

                if (xGroupedByCenter)
                {
                    _rpt.AddGroup("InvReq.CenterCode", "InvReq.Center.CodeName", true, true);
                }
                if (xGroupedBySubSb)
                {
                    _rpt.AddGroup("InvReq.SubSbCode", "InvReq.SubSb.CodeName", true, true);
                }

                _rpt.PagingGroupIndex = 0;
            }

            // _height is pre-incremented, so header lines take rows 1, 2, 3 with no gaps for
            // skipped captions. Example: with dates and a stock but no number range, the dates
            // take row 1 and the stock takes row 2.
            int _height = 0;
            if (xText1 != null)
                _rpt.AddText("columnHeader", EReportCellType.Body, xText1, 0d, _height += 1, _rpt.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false);
            if (xText2 != null)

                _rpt.AddText("columnHeader", EReportCellType.Body, xText2, 0d, _height += 1, _rpt.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false);
            if (xStockID != 0)
                _rpt.AddText("columnHeader", EReportCellType.Body, "انبار : ".Translate() + xStockName, 0d, _height += 1, _rpt.PageWidth, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);

            if (!xGoodCndTitle.Empty())
                _rpt.AddText("columnHeader", EReportCellType.Body, xGoodCndTitle, 0d, _height += 1, _rpt.PageWidth, ETextAnchor.Right, ContentAlignment.MiddleCenter, false);

            if (xCenter != null)
                _rpt.AddText("columnHeader", EReportCellType.Body, "مركزهزينه".Translate() + " : " + xCenter.CodeName, 0d, _height += 1, _rpt.PageWidth, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);

            if (xSubSb != null)
                _rpt.AddText("columnHeader", EReportCellType.Body, "تفصيلي : ".Translate() + xSubSb.CodeName, 0d, _height += 1, _rpt.PageWidth, ETextAnchor.Left, ContentAlignment.MiddleCenter, false);

            _rpt.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 8, false, "LineNumber", ContentAlignment.TopRight, false, false);
            _rpt.AddColumn(EReportCellType.Body, "", "تاريخ درخواست".Translate(), 20, false, "InvReq.DocDate", ContentAlignment.TopRight, false, false);
            _rpt.AddColumn(EReportCellType.Number, "", "شماره".Translate(), 12, false, "InvReq.DocNo", ContentAlignment.TopRight, false, false);


            // Columns that would repeat a value fixed by a filter or shown in a group header are
            // left out. The stock column appears only when there is no stock grouping and no
            // single stock chosen.
            if (!xGroupedByStock && xStockID == 0)
            {
                _rpt.AddColumn(EReportCellType.Body, "", "انبار".Translate(), 25, false, "InvReq.Stock.Name", ContentAlignment.TopRight, false, false);
            }

            // The subsidiary column follows the same rule as the stock column, using the
            // subsidiary grouping flag and xSubSb.
            if (!xGroupedBySubSb && xSubSb == null)
            {
                _rpt.AddColumn(EReportCellType.Body, "", "تفصيلي".Translate(), 35, true, "InvReq.SubSbName", ContentAlignment.TopRight, false, false);
            }
            // Good details go on each row only when goods are not grouped. The extra columns
            // depend on manager settings, and any one of them switches the page to landscape. The
            // comment column shows the item's own description when InvRptControlPrintItemDsc is
            // set, and the good's comments otherwise.
            if (!xGroupedByGood)
            {
                // Code width scales with the maximum code length; a maximum of 10 gives a width of
                // 25.
                _rpt.AddColumn(EReportCellType.Body, "", "شماره كالا".Translate(), (2.5 * GoodFactory.CodeMaxLen), false, "Good.Code", ContentAlignment.TopRight, false, false);
                _rpt.AddColumn(EReportCellType.Body, "", "شرح كالا".Translate(), 50, true, "GoodName", ContentAlignment.TopRight, false, false);
                bool hasLocation = Instance().InvRptInvReqHasLocation;
                bool hasComment = Instance().InvRptInvReqHasComment;
                bool hasTechnicalCode = Instance().InvRptInvReqHasTechnicalCode;
                bool hasBrand = Instance().InvRptInvReqHasBrand;
                bool UseItemDesc = Instance().InvRptControlPrintItemDsc;

                if (hasLocation || hasComment || hasTechnicalCode || hasBrand)
                    _rpt.Orientation = StiPageOrientation.Landscape;

                if (hasLocation)
                {
                    _rpt.AddColumn(EReportCellType.Body, "", "محل كالا".Translate(), 20, true, "GoodLocationTitle", ContentAlignment.TopRight, false, false);
                }
                if (hasComment)
                {
                    _rpt.AddColumn(EReportCellType.Body, "", "توضيح".Translate(), 25, true,
                        UseItemDesc ? nameof(CInvReqItem.DscComments) : "Good.Comments", ContentAlignment.TopRight, false, false);
                }

                if (hasTechnicalCode)
                {
                    _rpt.AddColumn(EReportCellType.Body, "", "شماره فني".Translate(), 20, false, "Good.TechnicalCode", ContentAlignment.TopRight, false, false);
                }

                if (hasBrand)
                {
                    _rpt.AddColumn(EReportCellType.Body, "", "برند".Translate(), 20, false, "Good.Brand", ContentAlignment.TopRight, false, false);
                }
            }
            // With packing in use, the quantity comes from Qty and is shown with the packing name.
            // Otherwise it comes from InputQty and is shown with the unit name.
            if (CGoodMgr.Instance().UsePacking)
            {
                _rpt.AddColumn(EReportCellType.Price, "", "مقدار".Translate(), 15, false, "Qty", ContentAlignment.TopRight, true, false);
                _rpt.AddColumn(EReportCellType.Body, "", "بسته بندي".Translate(), 20, false, "PackingName", ContentAlignment.TopRight, false, false);
            }
            else
            {
                _rpt.AddColumn(EReportCellType.Price, "", "مقدار".Translate(), 15, false, "InputQty", ContentAlignment.TopRight, true, false);
                _rpt.AddColumn(EReportCellType.Body, "", "واحد".Translate(), 13, false, "Unit.Name", ContentAlignment.TopRight, false, false);
            }

            _rpt.AddColumn(EReportCellType.Body, "", "شرح".Translate(), 40, true, "Dsc", ContentAlignment.TopRight, false, false);
            _rpt.DataSource = list;
            return _rpt;
        }


        /// <summary>
        /// Lists the document items the caller passes in, one row each with stock, document and
        /// good details; an empty list returns null. The good description column switches between
        /// the item's GoodNameDsc and the plain good name, using the same InvRptControlPrintItemDsc
        /// setting as the request report.
        /// </summary>
        public CReport2 RptNegItems(List<CInvDocItem> xNegItems, string xTitle)
        {
            if (xNegItems.Count <= 0)
                return null;

            CReport2 _rpt = new CReport2()
            {
                ReportTitle = xTitle
            }
            ;
            _rpt.SetBodyFont(FontSize.XXS);
            _rpt.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 10, false, "LineNumber", ContentAlignment.TopRight, false, false);
            _rpt.AddColumn(EReportCellType.Body, "", "انبار".Translate(), 20, false, "InvDoc.StockName", ContentAlignment.TopRight, false, false);
            _rpt.AddColumn(EReportCellType.Number, "", "شماره".Translate(), 10, false, "InvDoc.DocNo", ContentAlignment.TopRight, false, false);
            _rpt.AddColumn(EReportCellType.Body, "", "تاريخ".Translate(), 20, false, "InvDoc.DocDate", ContentAlignment.TopRight, false, false);
            _rpt.AddColumn(EReportCellType.Body, "", "نوع".Translate(), 20, false, "InvDoc.InvDocKindTitle", ContentAlignment.TopRight, false, false);
            _rpt.AddColumn(EReportCellType.Number, "", "شماره كالا".Translate(), (2 * GoodFactory.CodeMaxLen), false, "Good.Code", ContentAlignment.TopRight, false, false);
            _rpt.AddColumn(EReportCellType.Body, "", "شرح كالا".Translate(), 20, true, Instance().InvRptControlPrintItemDsc ? nameof(CInvDocItem.GoodNameDsc) : "Good.Name", ContentAlignment.TopRight, false, false);
            _rpt.AddColumn(EReportCellType.Price, "", "مقدار".Translate(), 15, false, "InputQty", ContentAlignment.TopRight, true, false);
            _rpt.AddColumn(EReportCellType.Body, "", "واحد".Translate(), 18, false, "Unit.Name", ContentAlignment.TopRight, false, false);

            _rpt.DataSource = xNegItems;
            // Called only after every column is added, so all column widths are in place when the
            // orientation is chosen.
            _rpt.SetPageOrientationByColumnsSize();
            return _rpt;
        }


        /// <summary>
        /// Produces one identification card per good. Goods matching GoodCondition are loaded in
        /// OrderBy order, and each is formatted into a single text cell. Grouping by ID gives every
        /// card its own header with the owner logo, owner name and card title. When SortByLoacation
        /// is true and the current stock ID is positive, the list is re-sorted in memory by
        /// location title in that stock. LINQ OrderBy is stable, so goods sharing a location keep
        /// the SQL order.
        /// </summary>
        public CReport2 RptPrintTag(string GoodCondition, string OrderBy, bool SortByLoacation = false)
        {
            CReport2 _rpt = new CReport2();

            _rpt.HasReportTitle = false;
            _rpt.HasOwnerName = false;
            _rpt.HasDetailBorder = true;
            _rpt.HasAlternateRowBackColor = false;
            _rpt.HasDateTime = false;
            _rpt.HasHorizontalLines = true;
            _rpt.HasVerticalLines = true;
            _rpt.HasColumnHeader = false;
            // Grouping on ID, which is unique per good, gives each good its own group header, and
            // so its own card frame.
            _rpt.AddGroup("ID", "", false, false);
            _rpt.PagingGroupIndex = -1;
            _rpt.Orientation = StiPageOrientation.Portrait;
            // The logo is optional; the bordered 20-wide cell at the right edge is added either
            // way, so the frame is the same with or without an image.
            System.Drawing.Image img = Attachment.GetImage("OwnerLogo");
            if (img != null)
            {
                CPicture2 pic = _rpt.AddPicture(img, "groupHeader1", (_rpt.PageWidth - 20), 2, false);
                pic.Width = 20;
                pic.Height = 20;

            }
            // The first bordered cell spans the page width minus the logo cell. The owner name and
            // card title texts below use the same width and differ only in their last argument, 2
            // versus 11.
            CTextCell2 _owner = _rpt.AddText("groupHeader1", EReportCellType.Body, "", _rpt.PageWidth - 20, ETextAnchor.Right,
                            ContentAlignment.MiddleRight, false, 0, 2);
            _owner.Height = 20;
            _owner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.Gray, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid);

            CTextCell2 _img = _rpt.AddText("groupHeader1", EReportCellType.Body, "", 20, ETextAnchor.Right,
                            ContentAlignment.MiddleRight, false, (_rpt.PageWidth - 20), 2);
            _img.Height = 20;
            _img.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.Gray, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid);

            _rpt.AddText("groupHeader1", EReportCellType.Body, " " + CKernelMgr.OwnerName, _rpt.PageWidth - 20, ETextAnchor.Right,
                            ContentAlignment.MiddleRight, false, 0, 2);


            _rpt.AddText("groupHeader1", EReportCellType.Body, " کارت شناسايي کالا".Translate(), _rpt.PageWidth - 20, ETextAnchor.Right,
                            ContentAlignment.MiddleRight, false, 0, 11);

            // The single column has no visible header and is bound by name to Counting1 in the
            // DataTable. The ID column in the table feeds the group.
            int colIndex1 = _rpt.AddColumn(EReportCellType.Body, "", "", 20, true, "Counting1", ContentAlignment.TopRight, false, false);
            _rpt.Columns[colIndex1].HeaderVisible = false;

            DataTable _dataTable = new DataTable();
            _dataTable.Columns.Add("ID", typeof(int));
            _dataTable.Columns.Add("Counting1", typeof(string));


            string cndGood = null;
            cndGood = GoodCondition;
            List<IInvGood> list = GoodFactory.GetBizList(cndGood + " order by " + OrderBy, true).OfType<IInvGood>().ToList();
            // currStockID is null unless location sorting is requested. A null or non-positive
            // value skips the re-sort, and that same value is passed to GetLocationTitle when
            // filling each card.
            int? currStockID = SortByLoacation ? (int?)Instance().CurrentStockID : null;
            if (currStockID > 0)
                list = list.OrderBy(x => x.GetLocationTitle(currStockID)).ToList();

            if (list?.Count <= 0) return null;
            // Placeholders: {0} code, {1} unit, {2} name, {3} technical code, {4} location, {5}
            // order point, {6} order quantity, and {7}, which receives an empty string. The
            // trailing line breaks leave blank space at the bottom of the card.
            string strMain = "\r\n    کد کالا:{0}                           واحد کالا: {1}\r\n    شرح کالا: {2}" +
                            "\r\n    مشخصات فني: {3}\r\n    آدرس محل نگهداري: {4}" +
                            "\r\n    نقطه سفارش: {5} \r\n    ميزان سفارش: {6}\r\n    حداقل موجودي: {7}" +
                            "\r\n    محل مصرف: " +
                            "\r\n\r\n            ";
            foreach (IInvGood _good in list)
            {
                DataRow _dr = _dataTable.NewRow();
                _dr["ID"] = _good.ID;

                _dr["Counting1"] = string.Format(strMain,
                                         _good.Code, _good.Unit.Name,
                                         _good.Name, 
                                         _good.TechnicalCode, _good.GetLocationTitle(currStockID), _good.OrderPoint, _good.OrderQty,
                                         "");

                _dataTable.Rows.Add(_dr);
            }
            _rpt.DataSource = _dataTable;
            _rpt.ReportTitle = "چاپ تگ انبار گرداني".Translate();
            return _rpt;
        }

        /// <summary>
        /// Prints count tags for a stock adjustment document: three tags per good, labelled for the
        /// first, second and third count, side by side in landscape. Goods come from the
        /// adjustment's stock, filtered by cnd plus an existence check that the good has an item in
        /// this adjustment. When NonZeroRemain is set, only items with SystemCount above zero
        /// qualify. Returns null when the ID is not found or no goods match.
        /// </summary>
        public CReport2 PrintTagInvAdjust(bool NonZeroRemain,int ID, string cnd, string OrderBy)
        {
            CReport2 _rpt = new CReport2();

            _rpt.HasPageNumber = false;
            _rpt.HasReportTitle = false;
            _rpt.HasOwnerName = false;
            _rpt.HasDetailBorder = true;
            _rpt.HasAlternateRowBackColor = false;
            _rpt.HasDateTime = false;
            _rpt.HasHorizontalLines = true;
            _rpt.HasVerticalLines = true;
            _rpt.HasColumnHeader = false;
            _rpt.Orientation = StiPageOrientation.Landscape;

            // The three columns are bound by name, so they must match the Counting1 to Counting3
            // columns added to the DataTable.
            int colIndex1 = _rpt.AddColumn(EReportCellType.Body, "", "", 20, true, "Counting1", ContentAlignment.TopRight, false, false);
            int colIndex2 = _rpt.AddColumn(EReportCellType.Body, "", "", 20, true, "Counting2", ContentAlignment.TopRight, false, false);
            int colIndex3 = _rpt.AddColumn(EReportCellType.Body, "", "", 20, true, "Counting3", ContentAlignment.TopRight, false, false);

            DataTable _dataTable = new DataTable();
            _dataTable.Columns.Add("Counting1", typeof(string));
            _dataTable.Columns.Add("Counting2", typeof(string));
            _dataTable.Columns.Add("Counting3", typeof(string));

            CInvAdjust invAdjust = CPersistable.Get<CInvAdjust>(ID);
            if (invAdjust == null)
                return null;

            // The Exists subquery ties each good to items of this adjustment. With NonZeroRemain
            // false, an empty string is passed in place of the SystemCount clause.
            cnd = Condition.Merge(cnd, Condition.Exists<CInvAdjustItem>("{0}.Good", Condition.Merge(Condition.MakeNumeric("{0}.InvAdjust", invAdjust.ID, true), 
                NonZeroRemain ?"{0}.SystemCount > 0 ":"", true), "{0}", ""), true);


            IList<IGood> list = Instance().GetGoods(invAdjust.Stock, cnd + " order by " + OrderBy);

            if (list?.Count <= 0) return null;

            // {0} appears twice, so the count label fills both the heading and the quantity line.
            // {1} is the sequence number, {2} the code and name, {3} the location in the
            // adjustment's stock, and {4} the unit.
            string strMain = " " + CKernelMgr.OwnerName +
                    "\n  {0}                           شماره برگه: {1}" +
                    "\n  کالا: {2}\n محل: {3}  \n\n  مقدار {0}:                   " +
                    "واحد: {4}\n  امضاء اول:                           امضاء دوم:\n\n";

            // orderNo is incremented only while filling the first column, so all three tags of a
            // good share one number; the third good's tags all show 3.
            int orderNo = 0;

            foreach (IInvGood good in list)
            {
                DataRow _dr = _dataTable.NewRow();
                _dr["Counting1"] = string.Format(strMain,
                 "شمارش اول".Translate(), ++orderNo, $"{good.Code} -  {good.Name}", good.GetLocationTitle(invAdjust.Stock.ID), good.Unit.Name);
                _dr["Counting2"] = string.Format(strMain,
                 "شمارش دوم".Translate(), orderNo, $"{good.Code} -  {good.Name}", good.GetLocationTitle(invAdjust.Stock.ID), good.Unit.Name);
                _dr["Counting3"] = string.Format(strMain,
                    "شمارش سوم".Translate(), orderNo, $"{good.Code} -  {good.Name}", good.GetLocationTitle(invAdjust.Stock.ID), good.Unit.Name);
                _dataTable.Rows.Add(_dr);
            }
            _rpt.DataSource = _dataTable;
            _rpt.ReportTitle = "چاپ تگ انبار گرداني".Translate();
            return _rpt;
        }

        #endregion
    }
}
