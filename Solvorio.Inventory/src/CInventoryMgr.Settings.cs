/*
 * Holds the inventory manager's settings plus one adjustment report. Most flag properties read a
 * named value through Param, treat a stored value above zero as on, and write back "1" or "0".
 * RefQtyControl and ShowFactorTotalQty follow their own rules. GoodFactory and InvDocViewFactory
 * find their implementations in other assemblies by reflection when none has been set, and
 * GoodFactory also feeds the report's query, parent lookup and column width. GenerateInvDocs
 * checks the raw setting text and GenerateInvDocsList turns it into resolved entries. CurrentStock
 * keeps the chosen stock in the AccessMgr session, falls back to the user's saved ID and then to
 * the first permitted stock, and the title and ID properties go through it.
 */
using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Person;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Good;
using Solvorio.Tree;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
/// <summary>
/// Builds the final count report for one adjustment, listing only items whose system count differs
/// from the first count, grouped by parent good. Returns null when no such item is found; otherwise
/// the report's data source is the filtered item list.
/// </summary>
public CReport2 RptFinalListInvAdjust(CInvAdjust xInvAdjust)
        {

            var rptTitle = "ليست نهايي انبار گرداني".Translate();
            var query = new DBSession(true, true);
            // The join to the goods tree leaf type from GoodFactory keeps only items whose good is
            // a leaf in the tree, and it gives the ordering access to the leaf's parent. The
            // adjustment ID is appended to the query as text.
            string qq = "Select i From CInvAdjustItem i, " 
                + GoodFactory.LeafType + " l " +
                "Where i.Good.ID=l.BizRef.ID And " +
                " i.InvAdjust.ID = " + xInvAdjust.ID;

            // Rows where SystemCount equals Counting1 are dropped: system 10 with a first count of
            // 10 is left out, and system 10 with a first count of 8 stays. Ordering by parent code
            // first keeps each parent's items together, matching the grouping added below. ltrim
            // makes codes with leading spaces sort by their first visible character.
            qq += " and i.SystemCount != i.Counting1 order by ltrim(l.Parent.Code), ltrim(i.Good.Code)";

            var xInvAdjustItemList = query.GetList<CInvAdjustItem>(qq);
            // The session is closed as soon as the list is loaded, because the parent lookup below
            // goes through GoodFactory rather than this session.
            query.Close();

            // An empty result returns null instead of an empty report, so callers must check for
            // null before showing it.
            if ((xInvAdjustItemList != null) && xInvAdjustItemList.Count <= 0)
                return null;

            // The whole leaf list is loaded once. Each item then scans it from the start, so the
            // cost grows with the item count times the leaf count.
            var goodTreeList = GoodFactory.GetLeafList(null, true);

            foreach (CInvAdjustItem xInvAdjusItem in xInvAdjustItemList)
            {
                foreach (var goodLeaf in goodTreeList)
                {
                    // Items are matched on the business object ID and the scan stops at the first
                    // matching leaf. An item with no matching leaf keeps whatever ParentGood it
                    // already had, and the grouping uses that value.
                    if (xInvAdjusItem.Good.ID == goodLeaf.BizRef.ID)
                    {
                        xInvAdjusItem.ParentGood = goodLeaf.Parent;
                        break;
                    }

                }
             
            }

            // The header line joins the stock name and the date, and adds the comments part only
            // when the comments are not empty. The null-conditional reads turn a missing stock
            // into empty text.
            var reportInfo = "";
            reportInfo += "انبار : ".Translate() + xInvAdjust?.Stock?.Name;
            reportInfo += " تاريخ : ".Translate() + xInvAdjust?.Date;
            if (!xInvAdjust.Comments.Empty())
                reportInfo += "  توضيحات : ".Translate() + xInvAdjust?.Comments;
            
            CReport2 xCReport = new CReport2();

            // Items are grouped on ParentGood.ID with ParentGood.CodeName as the caption, using
            // the values set in the loop above. PagingGroupIndex 0 ties paging to this first
            // group.
            xCReport.AddGroup("ParentGood.ID", "ParentGood.CodeName", true, true);
            xCReport.PagingGroupIndex = 0;

            // پارام تهای مشترک گزارش




            xCReport.SetHeaderFont(FontSize.Larger);
            xCReport.SetBodyFont(FontSize.Large);


            xCReport.ReportTitle = rptTitle;
            xCReport.Alignment = EAlignment.Center;

            // The information line spans the full PageWidth and is centred above the columns.
            xCReport.AddText("columnHeader"
                , EReportCellType.Text
                , reportInfo
                , 0, 1, xCReport.PageWidth
                , ETextAnchor.TOP_CENTER
                , System.Drawing.ContentAlignment.MiddleCenter
                , false);

           
            xCReport.AddColumn(
                 EReportCellType.Text, ""
                 , "رديف".Translate()
                 , 10, false
                 , "LineNumber"
                 , ContentAlignment.TopRight
                 , false
                 , false
                 , EAggType.USER);

            // The code column's width scales with the factory's longest code length: a CodeMaxLen
            // of 8 gives 2.5 × 8 = 20.
            xCReport.AddColumn(
                EReportCellType.DataText, ""
                , "شماره کالا".Translate()
                , 2.5 * GoodFactory.CodeMaxLen, false
                , "Good.Code"
                , ContentAlignment.TopRight
                , false
                , false
                , EAggType.USER);

            xCReport.AddColumn(
                 EReportCellType.Text, ""
                 , "شرح کالا".Translate()
                 , 60, true
                 , "Good.NameTechnicalCode"
                 , ContentAlignment.TopRight
                 , false
                 , false
                 , EAggType.USER);

            xCReport.AddColumn(
                 EReportCellType.Text, ""
                , "واحد".Translate()
                  , 20, false
                , "Good.Unit.Name"
                , ContentAlignment.TopRight
                , false
                , false
                , EAggType.USER);

            // The count columns bind to SystemCount and the three counting fields. Counting2 and
            // Counting3 are shown, but the filter above compares only SystemCount with Counting1.
            xCReport.AddColumn(
               EReportCellType.DataNumCommaDecimal, ""
                , "موجودي سيستم".Translate()
                , 20, false
               , "SystemCount"
                , ContentAlignment.TopRight
               , false
               , false
               , EAggType.USER);

            xCReport.AddColumn(
              EReportCellType.DataNumCommaDecimal, ""
              , "شمارش اول".Translate()
              , 20, false
              , "Counting1"
              , ContentAlignment.TopRight
              , false
              , false
              , EAggType.USER);

            xCReport.AddColumn(
              EReportCellType.DataNumCommaDecimal, ""
              , "شمارش دوم".Translate()
              , 20, false
              , "Counting2"
              , ContentAlignment.TopRight
              , false
              , false
              , EAggType.USER);

            xCReport.AddColumn(
              EReportCellType.DataNumCommaDecimal, ""
              , "شمارش سوم".Translate()
              , 20, false
              , "Counting3"
              , ContentAlignment.TopRight
              , false
              , false
              , EAggType.USER);

            // Difference is read from each item as stored; this method does not compute it.
            xCReport.AddColumn(
               EReportCellType.DataNumCommaDecimal, ""
               , "مغايرت".Translate()
               , 20, false
               , "Difference"
               , ContentAlignment.TopRight
               , false
               , false
               , EAggType.USER);



            xCReport.ReportTitle = rptTitle;
            xCReport.DataSource = xInvAdjustItemList;
            return xCReport;
        }

        #region Properties

        /// <summary>
        /// The getter loads CInvGoodFactory by reflection from the Solvorio.SibGood assembly and
        /// calls its static Instance method. The result is registered with the goods tree factory
        /// unless a single tree is used.
        /// </summary>
        public static IInvGoodFactory GoodFactory
        {
            // The getter returns the field when it is set. Otherwise it takes the reflection path
            // on every call, because that result is returned without being stored in goodFactory.
            // When separate trees are in use, the result is also registered with the tree factory
            // on each such call.
            get
            {
                if (goodFactory != null) return goodFactory;
                var type = Assembly.Load("Solvorio.SibGood").GetType("Solvorio.SibGood.CInvGoodFactory");
                // Instance is looked up as a method and called as a static with no arguments,
                // which is why both the target and the argument list are null.
                var prop = type.GetMethod("Instance");
                var fac  = (IInvGoodFactory) prop.Invoke(null, null);

                if (!CGoodMgr.UseSingleTree)
                {
                    // ReSharper disable once PossibleNullReferenceException
                    CTreeFactory<IGoodNode, IGoodLeaf, IGood>.RegisterBizFactory(fac);
                }

                return fac;
            }
            // A new factory is accepted only when value.CanInjectOn approves it against the
            // current factory. That current factory is read through the getter, so it may take the
            // reflection path first. A rejected value is ignored without an error.
            set
            {
                if (!value.CanInjectOn(GoodFactory)) return;
                goodFactory = value;
                if (!CGoodMgr.UseSingleTree)
                    // ReSharper disable once PossibleNullReferenceException
                    CTreeFactory<IGoodNode, IGoodLeaf, IGood>.RegisterBizFactory(goodFactory);
            }
        }

        public static IInvDocTypeFactory InvDocTypeFactory
        {
            // ReSharper disable once CSharpWarnings::CS0618
            get { return invDocTypeFactory ?? (invDocTypeFactory = new CInvDocTypeFactory()); }
            set
            {
                // The default factory is created lazily and stored on first read. A replacement is
                // kept only when its runtime type derives from the current factory's type. For
                // example, a subclass of CInvDocTypeFactory replaces the default, while an
                // instance of the very same type, or of an unrelated type, is ignored.
                if (value.GetType().IsSubclassOf(InvDocTypeFactory.GetType())) invDocTypeFactory = value;
            }
        }

        public static object InvDocViewFactory
        {
            get
            {
                // Without a registered factory, the value is read by reflection from
                // CInventoryWinMgr in Solvorio.InventoryWin on each call and is not stored.
                if (invDocViewFactory != null) return invDocViewFactory;
                var type = Assembly.Load("Solvorio.InventoryWin").GetType("Solvorio.InventoryWin.CInventoryWinMgr");
                var prop = type.GetProperty("InvDocViewFactory");
                return prop.GetValue(null, null);
            }
        }

        /// <summary>
        /// Once an object is registered here, the InvDocViewFactory getter returns it and skips the
        /// reflection lookup.
        /// </summary>
        public static void RegisterInvDocViewFactory(object fac) => invDocViewFactory = fac;

        #endregion

        /// <summary>
        /// Passes the integer to GetEnumDescription for EPricingMethod and returns the description
        /// text it gives.
        /// </summary>
        public string GetFarsiPricingMethod(int i) => CalrenorOther.GetEnumDescription<EPricingMethod>(i);

        #region Tax etc

        /// <summary>
        /// Every flag in this region is read-only and is on only when the stored integer is greater
        /// than zero, so 0 and negative values both read as off.
        /// </summary>
        public bool UseInvTax
        {
            get => Param.GetIntParam("UseInvTax", true) > 0;
        }

        public bool UseInvReceiver
        {
            get => Param.GetIntParam("UseInvReceiver", true) > 0;
        }
        
        public bool InvGoodInPrcSubSb
        {
            get=> Param.GetIntParam("InvGoodInPrcSubSb", true) > 0;
        }

        public bool DisableInvDocQtyAttachment
        {
            get => Param.GetIntParam("DisableInvDocQtyAttachment", true) > 0;
        }

        /// <summary>
        /// آیا قیمت گذاری بر حسب انبار استفاده شود؟ مثلا در مورد انبار مستقیم متفاوت می شود
        /// </summary>
        public bool PricingByStock {
            get => Param.GetIntParam("PricingByStock", true) > 0;
        }

        #endregion

        #region Input and Output Generator Bills

        /// <summary>
        /// The setters in this region store "1" for true and "0" for false, so the getter's
        /// greater-than-zero test reads back exactly what was written.
        /// </summary>
        public bool BriefGenLdsInvGoodIn
        {
            get => Param.GetIntParam("BriefGenLdsInvGoodIn", true) > 0;
            set => Param.SetParam("BriefGenLdsInvGoodIn", value ? "1" : "0");
        }
        public bool BriefGenLdsInvGoodOut
        {
            get => Param.GetIntParam("BriefGenLdsInvGoodOut", true) > 0;
            set => Param.SetParam("BriefGenLdsInvGoodOut", value ? "1" : "0");
        }

        /// <summary>
        /// This setting is stored inverted under the name IgnoreInvRefQtyControl, so the control is
        /// on only when that value is exactly 0. Setting true writes "0" and setting false writes
        /// "1". A stored 2 or -1 reads as control off.
        /// </summary>
        public bool RefQtyControl
        {
            get => Param.GetIntParam("IgnoreInvRefQtyControl", true) == 0;
            set => Param.SetParam("IgnoreInvRefQtyControl", value ? "0" : "1");
        }

        /// <summary>
        /// گرفتن پارام گزارش محل کالا
        /// </summary>
        public bool InvRptOrderHasLocation
        {
            // These getters pass the raw text through Val and compare the result with zero, rather
            // than using GetIntParam like the flags above.
            get => Val(Param.GetParam("InvRptOrderHasLocation", true)) > 0;
            set => Param.SetParam("InvRptOrderHasLocation", value ? "1" : "0");

        }

        public bool InvRptOrderHasComment
        {
            get => Val(Param.GetParam("InvRptOrderHasComment", true)) > 0;
            set => Param.SetParam("InvRptOrderHasComment", value ? "1" : "0");
        }

        public bool InvRptOrderHasTechnicalCode
        {
            get => Val(Param.GetParam("InvRptOrderHasTechnicalCode", true)) > 0;
            set => Param.SetParam("InvRptOrderHasTechnicalCode", value ? "1" : "0");
        }

        public bool InvRptOrderHasBrand
        {
            get => Val(Param.GetParam("InvRptOrderHasBrand", true)) > 0;
            set => Param.SetParam("InvRptOrderHasBrand", value ? "1" : "0");
        }

        public bool InvRptInvReqHasLocation
        {
            get => Val(Param.GetParam("InvRptInvReqHasLocation", true)) > 0;
            set => Param.SetParam("InvRptInvReqHasLocation", value ? "1" : "0");
        }

        public bool InvRptInvReqHasComment
        {
            get => Val(Param.GetParam("InvRptInvReqHasComment", true)) > 0;
            set => Param.SetParam("InvRptInvReqHasComment", value ? "1" : "0");
        }

        public bool InvRptInvReqHasTechnicalCode 
        {
            get => Val(Param.GetParam("InvRptInvReqHasTechnicalCode", true)) > 0;
            set => Param.SetParam("InvRptInvReqHasTechnicalCode", value ? "1" : "0");

        }

        public bool InvRptInvReqHasBrand
        {
            get => Val(Param.GetParam("InvRptInvReqHasBrand", true)) > 0;
            set => Param.SetParam("InvRptInvReqHasBrand", value ? "1" : "0");

        }

        /// <summary>
        /// This one reads through GetIntParam, unlike the Val-based report flags around it; its
        /// setter uses the same "1"/"0" pair.
        /// </summary>
        public bool InvRptSupplyHasLocation
        {
            get => Param.GetIntParam("InvRptSupplyHasLocation", true) > 0;
            set => Param.SetParam("InvRptSupplyHasLocation", value ? "1" : "0");
        }

        public bool InvReqPrintSupply
        {
            get => Param.GetIntParam("InvReqPrintSupply", true) > 0;
            set => Param.SetParam("InvReqPrintSupply", value ? "1" : "0");
        }


        public bool InvRptSupplyHasComment
        {
            get => Val(Param.GetParam("InvRptSupplyHasComment", true)) > 0;
            set => Param.SetParam("InvRptSupplyHasComment", value ? "1" : "0");
        }

        public bool InvRptSupplyHasTechnicalCode
        {
            get => Val(Param.GetParam("InvRptSupplyHasTechnicalCode", true)) > 0;
            set => Param.SetParam("InvRptSupplyHasTechnicalCode", value ? "1" : "0");
        }

        public bool InvRptSupplyHasBrand
        {
            get => Val(Param.GetParam("InvRptSupplyHasBrand", true)) > 0;
            set => Param.SetParam("InvRptSupplyHasBrand", value ? "1" : "0");
        }

        public bool InvRptGoodInOutHasLocation
        {
            get => Val(Param.GetParam("InvRptGoodInOutHasLocation", true)) > 0;
            set => Param.SetParam("InvRptGoodInOutHasLocation", value ? "1" : "0");
        }

        public bool InvRptGoodInOutHasComment
        {
            get => Val(Param.GetParam("InvRptGoodInOutHasComment", true)) > 0;
            set => Param.SetParam("InvRptGoodInOutHasComment", value ? "1" : "0");
        }

        public bool InvRptGoodInOutHasTechnicalCode
        {
            get => Val(Param.GetParam("InvRptGoodInOutHasTechnicalCode", true)) > 0;
            set => Param.SetParam("InvRptGoodInOutHasTechnicalCode", value ? "1" : "0");
        }

        public bool InvRptGoodInOutHasBrand
        {
            get => Val(Param.GetParam("InvRptGoodInOutHasBrand", true)) > 0;
            set => Param.SetParam("InvRptGoodInOutHasBrand", value ? "1" : "0");
        }

        public bool InvRptGoodTurnHasLocation 
        {
            get => Val(Param.GetParam("InvRptGoodTurnHasLocation", true)) > 0;
            set => Param.SetParam("InvRptGoodTurnHasLocation", value ? "1" : "0");
        }

        public bool InvRptGoodTurnHasComment
        {
            get => Val(Param.GetParam("InvRptGoodTurnHasComment", true)) > 0;
            set => Param.SetParam("InvRptGoodTurnHasComment", value ? "1" : "0");
        }

        public bool InvRptGoodTurnHasTechnicalCode 
        {
            get => Val(Param.GetParam("InvRptGoodTurnHasTechnicalCode", true)) > 0;
            set => Param.SetParam("InvRptGoodTurnHasTechnicalCode", value ? "1" : "0");
        }

        public  bool InvRptGoodTurnHasBrand
        {
            get => Val(Param.GetParam("InvRptGoodTurnHasBrand", true)) > 0;
            set => Param.SetParam("InvRptGoodTurnHasBrand", value ? "1" : "0");
        }

        public bool InvRptControlPrintItemDsc
        {
            get => Val(Param.GetParam("InvRptControlPrintItemDsc", true)) > 0;
            set => Param.SetParam("InvRptControlPrintItemDsc", value ? "1" : "0");
        }

        public bool AddInvItemDsc2GenLd
        {
            get => Val(Param.GetParam("AddInvItemDsc2GenLd", true)) > 0;
            set => Param.SetParam("AddInvItemDsc2GenLd", value ? "1" : "0");
        }

        #endregion


        #region ShowFactorTotalQty
        /// <summary>
        /// Unlike the other flags, this one is static and uses Convert.ToBoolean. Any non-zero
        /// stored integer, including a negative one, reads as true.
        /// </summary>
        public static bool ShowFactorTotalQty
        {
            get => Convert.ToBoolean(Param.GetIntParam("ShowFactorTotalQty", true));
            set => Param.SetParam("ShowFactorTotalQty", value?"1":"0");
        }
        #endregion

        /// <summary>
        /// The value is a list of entries separated by ';', each with comma-separated fields. The
        /// getter only checks the raw text; GenerateInvDocsList does the parsing.
        /// </summary>
        public string GenerateInvDocs
        {
            get
            {
                // DocType1,StockID2,InvDocKindID3,IsUsedBOM4; DocType2,StockID2,InvDocKindID3,IsUsedBOM4; DocType3,StockID2,InvDocKindID3,IsUsedBOM4;
                var _result = "";
                try
                {
                    _result = Param.GetParam("GenerateInvDocs", true);

                    // An empty value is returned unchanged. A non-empty value without both a ';'
                    // and a ',' throws, so even a single entry must carry a ';', as in "1,5,3,1;".
                    if (!_result.Empty())
                    {

                        if (!_result.ToString().Contains(";"))
                            throw new Exception("(; يافت نشد) فرمت پارامتر توليد رسيد و حواله انبار اتوماتيك، ناردست است ");

                        if (!_result.ToString().Contains(","))
                            throw new Exception("فرمت پارامتر توليد رسيد و حواله انبار اتوماتيك، ناردست است (, يافت نشد)");

                        if ((_result ?.Split(';')?.Count()).GetValueOrDefault() < 1)
                            throw new Exception(" پارامتر توليد رسيد و حواله انبار اتوماتيك ياقت نشد");

                    }

                    return _result;
                }
                catch (Exception ex)
                {
                    // Any failure, including the format errors above, reaches the caller as a
                    // plain Exception that carries only the original message.
                    throw new Exception(ex.Message);
                }
            }
            // The setter writes the text without running the checks, so they apply only on the
            // next read.
            set => Param.SetParam("GenerateInvDocs", value);
        }


        /// <summary>
        /// Parses GenerateInvDocs into one ViewModel per entry, holding DocType, the resolved stock
        /// and document kind with their IDs, and the BOM flag. Returns null when the setting is
        /// empty. For example, "1,5,3,1;2,6,4,0;" gives two entries: stock 5 with kind 3 and stock
        /// 6 with kind 4. IsUsedBOM is true only for the first, and only when BOM use is switched
        /// on.
        /// </summary>
        public IList<ViewModel> GenerateInvDocsList()
        {
            var _generateInvDocs = GenerateInvDocs;
            if (_generateInvDocs.Empty())
                return null;
            
            var _docType = _generateInvDocs?.Split(';');
            IList<ViewModel> _docList = new List<ViewModel>();

            foreach (var item in _docType)
            {
                // Parsing stops at the first empty segment rather than skipping it. The empty
                // piece after a trailing ';' ends the loop, and entries after an empty middle
                // segment, as in "a;;b", are never read.
                if (item.Empty())
                    break;

                var _docDetails = item?.Split(',');
                try
                {

                    // Fewer than four fields throws; fields beyond the fourth are ignored.
                    if (_docDetails.Length < 4)
                        throw new Exception("خطا در فرمت تنظيمات ست شده براي پارامتر GenerateInvDocs ، مربوط به توليد رسيد و حواله انبار اتوماتيك");




                    // An empty stock field becomes 0, which skips the lookup and leads to the
                    // not-found error below. A non-numeric field throws from Convert.ToInt32, and
                    // the catch rethrows it.
                    int _incommingStockId = (_docDetails[1].ToString().Empty() ? 0 : Convert.ToInt32(_docDetails[1].ToString() ?? ""));

                    CStock _incommingStock =
                        (_incommingStockId > 0) ? CStock.Get<CStock>(_incommingStockId) : null;
                    if (_incommingStock == null)
                        throw new Exception("خطا در تنظيمات،" +
                                            " باتوجه به شناسه" +
                                            " '" +
                                            _docDetails[1].ToString() +
                                            "' " +
                                            "وارد شده در" +
                                            " تنظيمات، براي رويداد" +
                                            " '" +
                                            _docDetails[0].ToString() +
                                            "' " +
                                            "در " +
                                            "'" +
                                            item +
                                            "' " +
                                            "، انباري يافت نشد");

                    // The document kind ID follows the same rule: an empty or non-positive ID, or
                    // an ID with no record, ends in the not-found error.
                    int _invDocKindID = (_docDetails[2].ToString().Empty() ? 0 : Convert.ToInt32(_docDetails[2].ToString() ?? ""));

                    CInvDocKind _invDocKind =
                        (_invDocKindID > 0) ? CInvDocKind.Get<CInvDocKind>(_invDocKindID) : null;
                    if (_invDocKind == null)
                        throw new Exception("خطا در تنظيمات،" +
                                            " باتوجه به شناسه" +
                                            " '" +
                                            _docDetails[2].ToString() +
                                            "' " +
                                            "وارد شده در" +
                                            " تنظيمات، براي رويداد" +
                                            " '" +
                                            _docDetails[0].ToString() +
                                            "' " +
                                            "در " +
                                            "'" +
                                            item +
                                            "' " +
                                            "، نوع رسيد و حواله يافت نشد");

                    // The fourth field counts only when CGoodMgr reports BOM use. In that case
                    // only a value equal to "1" under CalrenorEqual turns it on; any other value,
                    // or BOM use being off, gives false.
                    bool _isusedBOM = (CGoodMgr.Instance().UseBOM) ? (_docDetails[3].CalrenorEqual("1") ? true : false) : false;

                    _docList.Add(new ViewModel
                    {
                        {"DocType", _docDetails[0].ToString().Trim()},
                        {"StockID", _incommingStockId},
                        {"Stock", _incommingStock},
                        {"InvDocKindID", _invDocKindID},
                        {"InvDocKind", _invDocKind},
                        {"IsUsedBOM", _isusedBOM}
                    });

                }
                catch (Exception e)
                {
                    // An exception that has a message is passed on with that message; one without
                    // a message gets a generic text naming the failing entry. Either way, the
                    // first bad entry stops the whole list.
                    throw new Exception((e.Message.Empty())
                                            ? "خطا در فرمت تنظيمات ست شده براي پارامتر GenerateInvDocs" + "، در رويداد " + "'" +
                                              item + "'"
                                            : e.Message);
                }

            }

            return _docList;
        }






        #region CurrentStock

        public static event EventHandler CurrentStockChanged;
        // تصویح مشکل خطای ناپدید شدن حسابهای بالاکالا، بدلیل مدیریت ناصحیح حساب کالای جاری 
        // زمانی که کاربر در پنجره ای تغییر حساب کالای جاری می داده، این تغییر به همه 
        // پنجره هایی که از همان کاربر باز شده بودند اعمال می شد
        public CStock CurrentStock
        {
            get
            {
                
                // The session value set through AccessMgr is checked first, so a stock chosen in
                // this session wins over the user's saved setting.
                var _currentStock = AccessMgr.Instance().GetCurrent<CStock>("CurrentStock");
                if (_currentStock != null)
                    return _currentStock;

                // Without a logged-in user there is no saved setting to read, and null is
                // returned.
                if (AccessMgr.Instance().CurrentUser == null)
                    return null;

                // The saved ID is read per user. When it yields no stock, the permitted-list
                // fallback below applies.
                _currentStock = CStock.Get<CStock>(Val(UserParam.GetUserParam("CurrentStockID"
                                                                              , AccessMgr.Instance().CurrentUser)));
                if (_currentStock == null)
                {
                    // Current Stock not found, it may not yet be set or be set to invalid value
                    // so let's return the inceptive one generated for this class

                    var _items = CStock.GetPermitted2ItemsList();
                    // This falls back to the first permitted stock. The list's first row is an
                    // object array whose first element is cast to int and used as the stock ID.
                    if (_items != null && _items.Count > 0)
                    {
                        _currentStock = CStock.Get<CStock>((int) ((object[]) _items[0])[0]);
                    }
                }

                if (_currentStock == null)
                {
                    _currentStock = CStock.Get<CStock>((string)null);
                }

                if (_currentStock != null)
                {
                    // Whatever was found is cached in the session, so later reads skip the user
                    // parameter and fallback lookups. A null result is not cached, so the next
                    // read tries all the steps again.
                    AccessMgr.Instance().SetCurrent("CurrentStock", _currentStock);
                }

                return _currentStock;
            }
            set
            {
                // A null value is ignored, so the current stock cannot be cleared through this
                // setter.
                if (value == null)
                    return;

                // The value goes into the session and is saved as the user's CurrentStockID. That
                // makes it the stock the getter finds for the same user in a session that has not
                // yet chosen one.
                AccessMgr.Instance().SetCurrent("CurrentStock", value);
                // برای رفع مشکل مرتبط با تغییر حساب کالای جاری در پنجره هایی که تغییر حساب مشخص نشده 
                // ولی هر چک اوت کرده اند 
                UserParam.SetUserParam("CurrentStockID", value.ID.ToString(), AccessMgr.Instance().CurrentUser);

                // CurrentStockChanged is static, so its subscribers hear every change made through
                // this setter on any instance.
                CurrentStockChanged?.Invoke(this, new EventArgs());
            }
        }

        
        /// <summary>
        /// در گزارشها که با دیافالت کاربر اینسنس گرفته می شود و بصورت سراسری حساب کالای جاری تغییر می یابد
        /// این مسئله باگ است و فقط در گزارشها تغییر ساسیون حساب کالای جاری می دهيم
        /// جهت رفع باگ 
        /// </summary>
        public void SessionCurrentStock(CStock sessionStock)
        {
          
            // Only the session value is replaced. The saved user parameter stays as it was and no
            // change event is raised, so the choice does not carry beyond this session.
            AccessMgr.Instance().SetCurrent("CurrentStock", sessionStock);

        }

        public string CurrentStockTitle
        {
            get
            {
                var _stock = CurrentStock;
                // With no current stock, only the label is returned.
                return "انبار جاري : ".Translate() + ((_stock == null) ? "" : _stock.Name);
            }
        }

        public int CurrentStockID
        {
            get
            {
                var _stock = CurrentStock;
                // 0 stands for no current stock. Each read runs the full CurrentStock getter,
                // including its fallbacks when nothing is cached.
                return _stock?.ID ?? 0;
            }
        }

        public string InvClosingDate
        {
            // The closing date is kept as raw text; no parsing or checking happens here.
            get => Param.GetParam("InvClosingDate", true);
            set => Param.SetParam("InvClosingDate", value);
        }

        public string InvStartPricingDate
        {
            get => Param.GetParam("InvStartPricingDate", true);
        }

        public bool InvPricingGoodOutDoc
        {
            get => Param.GetIntParam("InvPricingGoodOutDoc", true) > 0;
        }

        public CInvDocKind AdjustGoodInKind
        {
            // The ID is read from AdjustGoodInKindID and looked up as a
            // CInvDocKind.
            get { return CInvDocKind.Get<CInvDocKind>(Val(Param.GetParam("AdjustGoodInKindID", true))); }
        }

        /// <summary>
        /// Returns 0 when the configured kind is not found. Each read repeats the parameter read
        /// and the lookup.
        /// </summary>
        public int AdjustGoodInKindID
        {
            get
            {
                CInvDocKind _myInvAdjustGoodInKind = AdjustGoodInKind;
                return _myInvAdjustGoodInKind?.ID ?? 0;
            }
        }

        public CInvDocKind AdjustGoodOutKind
        {
            // Works like AdjustGoodInKind, but reads its ID from AdjustGoodOutKindID.
            get { return CInvDocKind.Get<CInvDocKind>(Val(Param.GetParam("AdjustGoodOutKindID", true))); }
        }

        public int AdjustGoodOutKindID
        {
            get
            {
                // Returns 0 when the configured outgoing kind is missing or not found.
                CInvDocKind _myAdjustGoodOutKind = AdjustGoodOutKind;
                return _myAdjustGoodOutKind?.ID ?? 0;
            }
        }

        #endregion
    }

}
