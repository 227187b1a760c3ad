using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Resource;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using EInvDocQtyStatus = Solvorio.Inventory.EQtyStatus;
namespace Solvorio.Inventory
{
  public partial class CInventoryMgr : IMgr
  {
    public void Pricing(string xDate, string xGoodCnd, System.Collections.Generic.List<CInvDocItem> xNegQtyItems, System.Collections.Generic.List<CInvDocItem> xNegPrcItems, out CReport2 errReport)
    {
      errReport = null;
      if (!PricingByStock && InAdjust) throw new CException("حداقل يك انبار در حال انبارگرداني است".Translate());
      if (CurrentStock == null) throw new CException("انبار جاري نامشخص است".Translate());
      if (PricingByStock && CurrentStock.InAdjust) throw new CException("انبار جاري در حال انبارگرداني است".Translate());
      if (xDate.CompareTo(CKernelMgr.Instance().CurrentYear.StartDate) < 0 || xDate.CompareTo(CKernelMgr.Instance().CurrentYear.EndDate) > 0) throw new CException("تاريخ قيمت گذاري بايد در محدوده سال مالي جاري باشد".Translate());
      CInvPricing LastInvPricing = CInvPricing.GetLastInvPricing(CurrentStock, false);
      if (LastInvPricing != null && LastInvPricing.Incomplete) throw new CException("قيمت گذاري قبلي تكميل نشده است".Translate());
      // Pricing continues the day after the last pricing of this stock. With no earlier pricing it
      // starts at the configured start date, or "" when none is set.
      var invStartPricingDate = LastInvPricing != null ? CalrenorDateTime.AddDay(LastInvPricing.PricingDate, 1) : (this.InvStartPricingDate ?? "");
      // When the debug parameter names a good code, the run is limited to that good. Because of
      // that the run also becomes Incomplete.
      long xDebugGoodCode = CalrenorOther.Val64(Param.GetParam("InvPricingDebugGoodCode"));
      xGoodCnd = Condition.Merge(xGoodCnd, Condition.MakeNumeric("{0}.Code", xDebugGoodCode));      

      IList<CInvPricingItem> invPricingItems = null;
      if (LastInvPricing != null)
      {
        string cndInvPricingItems = Condition.Merge(
                                                      Condition.MakeNumeric("{0}.InvPricing", LastInvPricing.ID),
                                                      xGoodCnd?.Replace("{0}", "{0}.Good"),
                                                      Condition.MakeNumeric("{0}.Good.Code", xDebugGoodCode)
                                                    ) + " order by ltrim({0}.Good.Code), {0}.DocDate, {0}.InvDocItemID";

        invPricingItems = CPersistable.GetList<CInvPricingItem>(cndInvPricingItems); //pricingItems of last pricing
      }
      // Checked only after reading the last pricing, because the lower bound depends on its date.
      if (xDate.CompareTo(invStartPricingDate) < 0 || xDate.CompareTo(this.InvClosingDate) <= 0) throw new CException("قيمت گذاري انبار بايد بعد از تاريخ قيمت گذاري قبلي انبار و بستن دوره باشد".Translate());

      var cndInvDoc = Condition.Merge(
                                      Condition.Make("{0}.GenericDoc.DocDate", invStartPricingDate, xDate),
                                      "{0}.InvDocKind.EffectInPricing = 1",
                                      PricingByStock ? Condition.MakeNumeric("{0}.Stock", CurrentStock.ID) : "",
                                      Condition.Exists<CInvDocItem>("{0}.InvDoc", string.Format(xGoodCnd, "{0}.Good"), "{0}", "")
                                     );

      // Issues in range that are not filled or already registered stop the run and come back as a
      // report, and nothing is written. errReport non-null means validation failed.
      var errInvDocs = CPersistable.GetList<CInvDoc>(
                                      Condition.Merge(
                                                      cndInvDoc,
                                                      Condition.MakeNumeric("{0}.InvDocType", (int)EInvDocType.GoodOut),
                                                      Condition.MergeOr(
                                                                        Condition.MakeNumericLessThan("{0}.QtyStatus", (double)EInvDocQtyStatus.FillQty),
                                                                        Condition.MakeNumericGreaterThanOrEqual("{0}.GenericDoc.DocStatus", (double)EDocStatus.Registered)
                                                                       )
                                                     )
                                    );
      if (errInvDocs.Count > 0)
      {
        errReport = RptInvDocs("حواله\u200Cهاي تاييد نشده و يا ريالي شده قبل از  تاريخ".Translate() + xDate, null, true, (IList)errInvDocs);
        return;
      }
      var allInvDocIns = CPersistable.GetList<CInvDoc>(
                                      Condition.Merge(
                                                      cndInvDoc,
                                                      Condition.MakeNumeric("{0}.InvDocType", (int)EInvDocType.GoodIn),
                                                      Condition.MakeNumericLessThan("{0}.GenericDoc.DocStatus", (double)EDocStatus.Registered)
                                                     )
                                    );

      var invDocInsWithRefOut = new System.Collections.ArrayList();
      var errInvDocIns = new System.Collections.ArrayList();
      foreach (CInvDoc d in allInvDocIns)
      {
        // Receipts are only accepted when they are filled, confirmed and reference an issue. Their
        // price comes from that issue. Any other unregistered receipt in range is reported as not
        // priced.
        if (d.QtyStatus >= EInvDocQtyStatus.FillQty && d.GenericDoc.RefDoc != null && d.GenericDoc.RefDoc.DocType == "GoodOut" && d.GenericDoc.DocStatus == EDocStatus.Confirmed)
        {
          invDocInsWithRefOut.Add(d);
        }
        else
        {
          errInvDocIns.Add(d);
        }
      }

      if (errInvDocIns.Count > 0)
      {
        errReport = RptInvDocs("رسيدهايي كه كار ريالي آنها انجام نشده است".Translate(), null, true, errInvDocIns);
        return;
      }

      if (invDocInsWithRefOut.Cast<CInvDoc>().Any(d => !d.InvDocKind.EffectInPricing))
      {
        var errOut = invDocInsWithRefOut.Cast<CInvDoc>().Where(d => !d.InvDocKind.EffectInPricing).ToList();
        errReport = RptInvDocs("رسيدهايي كه در قيمت گذاري شركت نميكنند".Translate(), null, true, errOut);
        return;
      }
      DBSession session = new DBSession(false, true);

      for (int i = 0; i < invDocInsWithRefOut.Count; i++)
      {
        invDocInsWithRefOut[i] = CPersistable.Get<CInvDoc>(session, ((CInvDoc)invDocInsWithRefOut[i]).ID);
        CInvDoc d = (CInvDoc)invDocInsWithRefOut[i];
        CInvDoc dOut = (CInvDoc)d.RefDoc.ParentDoc;
        // Each referenced receipt's quantities must agree with its issue before anything is saved.
        // The first mismatch aborts with its message.
        var result = CGoodMgr.CheckForRefQty(session, d);
        if (result != null)
        {
          session.Close();
          throw new Exception(result.Item5);
        }
      }

      CInvPricing invPricing = CInvPricing.New();
      invPricing.PricingDate = xDate;
      invPricing.DocDate = xDate;
      invPricing.DocNo = CKernelMgr.Instance().GetMaxDocNo(session, "CInvPricing") + 1;
      // A run restricted by a goods condition is saved as Incomplete.
      invPricing.Incomplete = !xGoodCnd.Empty();
      invPricing.Stock = PricingByStock ? CurrentStock : null;
      session.Save(invPricing);

      foreach (CInvDoc d in invDocInsWithRefOut)
      {
        CInvDoc dOut = CPersistable.GetX<CInvDoc>(session, d.RefDocID);
        // Receipts whose issue falls within the period and has a price already are priced up
        // front, but only items with no unit amount yet.
        if (dOut.DocDate.CompareTo(xDate) <= 0)
        {
          foreach (CInvDocItem didIn in d.Items)
          {
            foreach (CInvDocItem didOut in dOut.Items)
            {
              if (didIn.Good.ID == didOut.Good.ID && didIn.UnitAmount == 0)
              {
                setItemPrice(didOut, didIn, invPricing);
              }
            }
          }
        }
      }
      var pricingMethodStack = new Dictionary<int, EPricingMethod>();
      var goods_pm_path = CPersistable.GetList<object[]>(session, GoodFactory.NodeType, new QueryParam
                                                                                        {
                                                                                          Select = "{0}.BizRef.ID, {0}.PricingMethod, {0}.Path",
                                                                                          Condition = "order by {0}.Path"
                                                                                        });
      var pathStack = new Stack<string>();
      var pricingMethodLevelStack = new Stack<int>();
      foreach (object[] pm in goods_pm_path)
      {
        int id = Convert.ToInt32(pm[0]);
        int pricingMethodLevel = Convert.ToInt32(pm[1]);
        var path = Convert.ToString(pm[2]);

        if (path.Empty()) continue;
        // The goods tree is read in Path order, so the stack holds only ancestors of the current
        // node. Prefixes that no longer match are popped. This assumes a child's path starts with
        // its parent's path.
        while (pathStack.Count > 0 && !path.StartsWith(pathStack.Peek()))
        {
          pathStack.Pop();
          pricingMethodLevelStack.Pop();
        }
        
        // Nodes with a positive id are goods. They inherit the pricing method of the nearest
        // ancestor group that set one. Group nodes (id <= 0) with a method push a new level. A
        // good with no such ancestor stays out of pricingMethodStack, and pricing that good fails
        // further down.
        if (id > 0)
        {          
          if(pathStack.Any())
          {
            pricingMethodStack[id] = (EPricingMethod)pricingMethodLevelStack.Peek();
          }
        }
        else if (pricingMethodLevel > 0)
        {
          pathStack.Push(path);
          pricingMethodLevelStack.Push(pricingMethodLevel);
        }
      }


      var pricingItems = new List<CInvPricingItem>(); //_Remaining_ invpricingitems of last pricing + new pricingitems for all ingoods
      if (invPricingItems != null)
      {
        pricingItems.AddRange(invPricingItems); // add last rem. items.
      }
      var cndInvDocItems = Condition.Merge(
                                           "{0}.InvDoc.InvDocKind.EffectInPricing = 1",
                                           Condition.Make("{0}.InvDoc.GenericDoc.DocDate", invStartPricingDate.ValidDate() ? invStartPricingDate : "", xDate),  
                                           PricingByStock ? Condition.MakeNumeric("{0}.InvDoc.Stock", CurrentStock.ID) : "",  
                                           xGoodCnd?.Replace("{0}", "{0}.Good"),
                                           Condition.MakeNumeric("{0}.Good.Code", xDebugGoodCode)
                                          );

      cndInvDocItems += " order by ltrim({0}.Good.Code), {0}.InvDoc.GenericDoc.DocDate"; 
      cndInvDocItems += ",{0}.InvDoc.InvDocType, {0}.InvDoc.GenericDoc.DocNo";

      var sourceInvDocItems = CPersistable.GetList<CInvDocItem>(session, cndInvDocItems);

      int order = 0;
      foreach (var idi in sourceInvDocItems)
      {
        // Items already numbered, because a receipt ahead of them numbered its referenced issue,
        // keep that number. This stops them being renumbered after the receipt.
        if (idi.PricingOrder > 0) continue;
        if (idi.InvDoc.InvDocType == EInvDocType.GoodIn)
        {
          var bFind = false;
          foreach (var d in invDocInsWithRefOut)
          {
            if (((CInvDoc)d).ID == idi.InvDoc.ID)
            {
              bFind = true;
              break;
            }
          }
          if (bFind)
          {
            // When a receipt refers back to an issue, the items for the same good get the
            // next order numbers ahead of the receipt. The receipt item takes its own number on
            // the shared line below. Example: issue items get 5 and then the receipt gets 6.
            foreach (var tmpidi in sourceInvDocItems)
            {
              if (idi.Good.ID == tmpidi.Good.ID && idi.InvDoc.RefDocID == tmpidi.InvDoc.ID)
              {
                tmpidi.PricingOrder = ++order;
              }
            }
          }
        }
        idi.PricingOrder = ++order;
      }

      // The resort keeps goods grouped by code, then date, then PricingOrder. Within a day, a
      // receipt that references an issue therefore comes right after that issue, so its price is
      // set before it is consumed.
      sourceInvDocItems = sourceInvDocItems.OrderBy(i => i.Good.Code).ThenBy(i => i.DocDate).ThenBy(i => i.PricingOrder).ToList();
      foreach (var invDocItem in sourceInvDocItems)
      {
        if (invDocItem.InvDoc.InvDocType == EInvDocType.GoodIn)
        {
          var newPricingItem = new CInvPricingItem();
          newPricingItem.InvDocID = invDocItem.InvDoc.ID;
          newPricingItem.DocDate = invDocItem.InvDoc.DocDate;
          newPricingItem.Good = invDocItem.Good;
          newPricingItem.Qty = invDocItem.QtyIn;
          // QtyIn is assumed nonzero. A zero would give NaN or infinity as the unit amount.
          newPricingItem.UnitAmount = invDocItem.Amount / invDocItem.QtyIn;
          newPricingItem.InvDocItemID = invDocItem.ID;
          pricingItems.Add(newPricingItem);
        }
      }

      int badGId = 0;
      double badFinalQty = 0;
      double badFinalAmount = 0;
      int goodId = 0;
      double finalQty = 0;
      double finalAmount = 0;
      var searchItems = new List<CInvPricingItem>();
      CKernelMgr kernel = CKernelMgr.Instance();

      var pricingMethod = EPricingMethod.FIFO;
      int refid;
      foreach (var invDocItem in sourceInvDocItems)
      {
        refid = 0;
        if(invDocItem.InvDoc.InvDocKind.PricingByRef && invDocItem.InvDoc.GenericDoc.DocStatus == EDocStatus.Confirmed && invDocItem.InvDoc.GenericDoc.RefDoc != null)
        {
          if (invDocItem.InvDoc.GenericDoc.RefDoc.DocType == "GoodOut" || invDocItem.InvDoc.GenericDoc.RefDoc.DocType == "GoodIn")
          {
            refid = invDocItem.InvDoc.GenericDoc.RefDoc.ID;
          }

        }
        if (refid > 0)
        {
          searchItems = pricingItems.Where(i => i.Good.ID == invDocItem.Good.ID && i.InvDocID == refid).ToList();
        }
        else
        {
          searchItems = pricingItems.Where(i => i.Good.ID == invDocItem.Good.ID).OrderBy(i => i.DocDate).ThenBy(i => i.InvDocID).ToList();
        }
        
        // The first item of each good starts its running totals from the layers carried over from
        // the last pricing, the ones with InvPricing set. Those layers must come first, since they
        // were added to pricingItems first. The good's pricing method is looked up here as well.
        if (invDocItem.Good.ID != goodId)
        {
          goodId = invDocItem.Good.ID;
          finalQty = searchItems.Where(i => i.InvPricing != null).Sum(i => i.Qty);
          finalAmount = searchItems.Where(i => i.InvPricing != null).Sum(i => i.UnitAmount * i.Qty);
          pricingMethod = 0;
          if(!pricingMethodStack.TryGetValue(invDocItem.Good.ID, out pricingMethod) || pricingMethod == 0)
          {
            session.Close();
            throw new CException("روش قيمت گذاري براي كالاي ".Translate() + invDocItem.Good.CodeName + " نامشخص است".Translate());
          }
        }
        // LIFO walks the same dated list newest first. Reverse works in place on the per-item copy
        // that searchItems holds, so the order in pricingItems is untouched.
        if (pricingMethod == EPricingMethod.LIFO)
        {
          searchItems.Reverse();
        }
        
        if (invDocItem.InvDoc.InvDocType == EInvDocType.GoodIn)
        {
          finalQty = finalQty + invDocItem.Qty;
          finalAmount = finalAmount + invDocItem.Amount;
        }       
        else if(invDocItem.InvDoc.DocStatus <= EDocStatus.Confirmed)
        {
          double invDocItemValue = 0;
          double remOut = invDocItem.QtyOut;
          // An issue that references a document is always consumed from that document's layers in
          // list order, whatever the good's method is.
          if (refid > 0 || pricingMethod == EPricingMethod.LIFO || pricingMethod == EPricingMethod.FIFO)
          {
            foreach (var searchIP in searchItems)
            {
              // Only receipt layers dated on or before the issue's own date can feed it; later
              // receipts are skipped even if they have stock. A layer with zero quantity left is
              // passed over rather than removed.
              if (invDocItem.InvDoc.DocDate.CompareTo(searchIP.DocDate) >= 0 && searchIP.Qty > 0)
              {
                if (remOut < searchIP.Qty)
                {
                  invDocItemValue = invDocItemValue + (remOut * searchIP.UnitAmount);
                  searchIP.Qty = searchIP.Qty - remOut;
                  remOut = 0;
                  break;
                }
                else if (remOut >= searchIP.Qty)
                {
                  invDocItemValue = invDocItemValue + (searchIP.Qty * searchIP.UnitAmount);
                  remOut = remOut - searchIP.Qty;
                  searchIP.Qty = 0;
                }
              }
              if (remOut <= 0) break;
            }
          }
          else if (pricingMethod == EPricingMethod.MovingAverage)
          {
            // Moving average pools every eligible layer up to the issue date, draws the issue from
            // those layers, and then stamps the pooled unit price on the layers that still hold
            // stock. Example: 10 at 100 and 10 at 130 give 115; issuing 5 is valued at 575. The
            // later break assumes the layers are ordered by date.
            double sumQty = 0;
            double sumAmount = 0;
            foreach (var searchIP in searchItems)
            {
              if (searchIP.Qty > 0 && searchIP.UnitAmount > 0)
              {
                if (searchIP.DocDate.CompareTo(invDocItem.InvDoc.DocDate) > 0) break;
                var unitAmount = searchIP.MovingAverageUnitAmount != 0 ? searchIP.MovingAverageUnitAmount : searchIP.UnitAmount;
                sumQty = sumQty + searchIP.Qty;
                sumAmount = sumAmount + (searchIP.Qty * unitAmount);
                if (remOut < searchIP.Qty)
                {
                  searchIP.Qty = searchIP.Qty - remOut;
                  remOut = 0;                  
                }
                else if(remOut >= searchIP.Qty)
                {
                  remOut = remOut - searchIP.Qty;
                  searchIP.Qty = 0;
                }
                
              }
            }
            var newMovingAverageUnitAmount = sumQty == 0 ? 0 : sumAmount / sumQty; 
            foreach (var searchIP in searchItems)
            {
              if (searchIP.Qty > 0 && searchIP.UnitAmount > 0)
              {
                if (searchIP.DocDate.CompareTo(invDocItem.InvDoc.DocDate) > 0) break;
                searchIP.MovingAverageUnitAmount = newMovingAverageUnitAmount;
              }
            }

            // The issue is valued only when its whole quantity was covered. Otherwise it stays at
            // zero and ends up in xNegQtyItems.
            if (Math.Abs(remOut) < CKernelMgr.Epsilon)
            {
              invDocItemValue = invDocItem.QtyOut * newMovingAverageUnitAmount;
            }
          }                    
          else if (pricingMethod == EPricingMethod.SimpleAverage)
          {
            // Simple average computes the pool once per good, at that good's first issue. The same
            // average then values every later issue of that good in this run, even after receipts
            // arrive.
            if (invDocItem.Good.ID != badGId)
            {
              badGId = invDocItem.Good.ID;
              double sumQty = 0;
              double sumAmount = 0;
              foreach (var searchIP in searchItems)
              {
                if (searchIP.Qty > 0 && searchIP.UnitAmount > 0)
                {
                  sumQty = sumQty + searchIP.Qty;
                  sumAmount = sumAmount + (searchIP.Qty * searchIP.UnitAmount);
                }
              }
              badFinalQty = sumQty;
              badFinalAmount = sumAmount;
            }                        
            foreach (var searchIP in searchItems)
            {
              if (searchIP.SimpleAverageUnitAmount == 0)
              {
                searchIP.SimpleAverageUnitAmount = (badFinalQty == 0)? 0 :  (badFinalAmount / badFinalQty);
              }
              if(remOut > 0)
              {
                if (remOut < searchIP.Qty)
                {
                  searchIP.Qty = searchIP.Qty - remOut;
                  remOut = 0;
                }
                else if (remOut >= searchIP.Qty)
                {
                  remOut = remOut - searchIP.Qty;
                  searchIP.Qty = 0;
                }
              }
              
            }
            // Leftover quantity is rounded to 2 decimals here, not compared against Epsilon. A
            // small shortage can still be valued and then still be reported as negative quantity
            // below.
            if ((Math.Round(remOut, 2) == 0))
            {                            
              invDocItemValue = badFinalQty == 0 ? 0 : (invDocItem.QtyOut * badFinalAmount / badFinalQty);
            }
          }
          
          invDocItemValue = Math.Round(invDocItemValue, kernel.DecimalDigits);
          finalQty = finalQty - invDocItem.Qty;
          // When an issue brings the running quantity to zero, it takes the whole remaining
          // amount. This stops rounding residue from staying on a good whose stock is empty.
          // Simple average is excluded.
          if (pricingMethod != EPricingMethod.SimpleAverage && (Math.Round(finalQty, 8) == 0) && finalAmount > 0)
          {
            finalAmount = Math.Round(finalAmount, kernel.DecimalDigits);
            invDocItemValue = finalAmount;
          }
          finalAmount = finalAmount - invDocItemValue;
          if (remOut > CKernelMgr.Epsilon)
          {
            xNegQtyItems.Add(invDocItem);
          }
          else
          {
            invDocItem.Amount = invDocItemValue;
            invDocItem.InvDoc.InvPricing = invPricing;
            if (invDocItem.Amount == 0 && pricingMethod != EPricingMethod.SimpleAverage)
            {
              xNegPrcItems.Add(invDocItem);
            }
            // Receipts that reference this issue take their price from it now. Their open pricing
            // layers with no unit amount yet get the same price, so later issues in this run can
            // draw from them.
            foreach (CInvDoc d in invDocInsWithRefOut)
            {
              if (d.GenericDoc.RefDoc.ID == invDocItem.InvDoc.ID)
              {
                CInvDoc dIn = d;
                foreach (CInvDocItem didIn in dIn.Items)
                {
                  if (didIn.Good.ID == invDocItem.Good.ID && didIn.UnitAmount == 0)
                  {                    
                    setItemPrice(invDocItem, didIn, invPricing);
                    foreach (CInvPricingItem pIn in searchItems)
                    {
                      if (pIn.InvDocItemID > 0 && pIn.InvDocItemID == didIn.ID && pIn.UnitAmount == 0)
                      {
                        pIn.UnitAmount = didIn.UnitAmount;
                      }
                    }
                  }
                }
              }
            }
          }          
        }
      }

      // Any shortage or any zero-valued issue stops the run without a commit. The caller gets the
      // lists filled in; nothing is saved.
      if (xNegQtyItems.Count > 0 || xNegPrcItems.Count > 0)
      {
        session.Close();
        return;
      }

      // Remaining layers are saved as the new opening balance only when pricing covered all goods.
      // A run limited by xGoodCnd was already marked Incomplete, and that blocks the next run
      // until it is completed.
      if (xGoodCnd.Empty())
      {
        foreach (CInvPricingItem pi in pricingItems)
        {
          if (pi.Qty > 0)
          {
            // Saved layers carry the averaged price when one was set, so the next run continues
            // from the average and not from the receipt cost.
            if (pi.SimpleAverageUnitAmount != 0)
            {
              pi.UnitAmount = pi.SimpleAverageUnitAmount;
            }
            else if (pi.MovingAverageUnitAmount != 0)
            {
              pi.UnitAmount = pi.MovingAverageUnitAmount;
            }
            invPricing.AddNewItem(pi);
          }
        }
      }

      session.Commit();

      Log.AddLog("INVENTORY", null, null, null, "تاريخ {0} انبار جاري {1}".Translate(xDate, Instance().CurrentStock.Name), "قيمت گذاري".Translate(), Instance().CurrentStock.ID);

    }

    /// <summary>
    /// Lists the documents as a report. showRefDocs adds the referenced document's columns and
    /// switches the page to landscape. A null or empty cndTitle leaves out the header line.
    /// </summary>
    public CReport2 RptInvDocs(string title, string cndTitle, bool showRefDocs, IList invDocs)
    {
      CReport2 rpt = new CReport2();
      rpt.ReportTitle = title;
      if (!(cndTitle).Empty())
      {
        rpt.AddText("columnHeader", EReportCellType.HReportText, cndTitle, 0d, 1, rpt.PageWidth, ETextAnchor.TopLeft, ContentAlignment.MiddleCenter, false);
      }
      rpt.Orientation = showRefDocs ? Stimulsoft.Report.Components.StiPageOrientation.Landscape : Stimulsoft.Report.Components.StiPageOrientation.Portrait;
      rpt.AddColumn(EReportCellType.HLineNumber, "", "رديف".Translate(), 9.0, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.NA);
      rpt.AddColumn(EReportCellType.HReportText, "", "تاريخ".Translate(), 25.0, false, "DocDate", ContentAlignment.TopRight, false, false, EAggType.NA);
      rpt.AddColumn(EReportCellType.HLineNumber, "", "شماره".Translate(), 15.0, false, "DocNo", ContentAlignment.TopRight, false, false, EAggType.NA);
      rpt.AddColumn(EReportCellType.HReportText, "", "نوع".Translate(), 15.0, false, "DocTypeTitle", ContentAlignment.TopRight, false, false, EAggType.NA);
      rpt.AddColumn(EReportCellType.HReportText, "", "انبار".Translate(), 30.0, false, "Stock.Name", ContentAlignment.TopRight, false, false, EAggType.NA);
      rpt.AddColumn(EReportCellType.HReportText, "", "توضيحات".Translate(), 24.0, true, "Comments", ContentAlignment.TopRight, false, false, EAggType.NA);
      if (showRefDocs)
      {
        rpt.AddColumn(EReportCellType.HReportText, "", "تاريخ مرجع".Translate(), 20.0, false, "RefDoc.DocDate", ContentAlignment.TopRight, false, false, EAggType.NA);
        rpt.AddColumn(EReportCellType.HLineNumber, "", "ش. مرجع".Translate(), 17.0, false, "RefDoc.DocNo", ContentAlignment.TopRight, false, false, EAggType.NA);
        rpt.AddColumn(EReportCellType.HReportText, "", "نوع مرجع".Translate(), 15.0, false, "RefDoc.DocTypeTitle", ContentAlignment.TopRight, false, false, EAggType.NA);
        rpt.AddColumn(EReportCellType.HReportText, "", "توضيحات مرجع".Translate(), 24.0, true, "RefDoc.Comments", ContentAlignment.TopRight, false, false, EAggType.NA);
      }
      rpt.DataSource = invDocs;
      rpt.SetPageOrientationByColumnsSize();
      
      return rpt;
    }
  }
}
