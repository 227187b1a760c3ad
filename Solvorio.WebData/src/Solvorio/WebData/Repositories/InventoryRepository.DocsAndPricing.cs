/*
 * Provides the repository's operations for inventory documents, stock pricing runs and stock-count
 * adjustments, mostly by delegating to the domain managers and persistence helpers. SaveInvDoc
 * validates a document's lines, saves it and applies any status change in one DBSession, then
 * commits and closes that session. Several checks read the current stock from the CInventoryMgr
 * singleton, so their outcome depends on that shared state. The ViewModel converters flatten
 * pricing and adjustment entities into nested key/value models, with defaults in place of null
 * members.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Good;
using Solvorio.Resource;
using Solvorio.SibGood;
using NHibernate.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.WebData.Repositories;

public partial class InventoryRepository : IInventoryRepository
{
    /// <summary>
    /// Explicit interface property that forwards to the class's own ErrorReport, so interface
    /// callers and the class read and write the same report.
    /// </summary>
    CReport2 IInventoryRepository.ErrorReport
    {
        get => ErrorReport;
        set => ErrorReport = value;
    }

    /**** InvDoc ***/
    public async Task<CInvDoc> SaveInvDoc(EInvDocType xInvDocType, CInvDoc xInvDoc, bool xIsChangeStatus, bool xPricedDoc, EDocStatus xOldDocStatus, EQtyStatus xOldQtyStatus)
    {
        DBSession dbs = new DBSession(false, true);
        try
        {
            // The two nested conditions skip validation and saving for two status changes:
            // Unverified to Unprocessed, and Verified to Unverified. For those, only
            // ChangeStatusInvDoc below runs. Any other call, or any other pair of statuses, goes
            // through the full save path.
            if (!xIsChangeStatus || xOldQtyStatus != EQtyStatus.Unverified || xInvDoc.QtyStatus != EQtyStatus.Unprocessed)
            {
                if (!xIsChangeStatus || xOldQtyStatus != EQtyStatus.Verified || xInvDoc.QtyStatus != EQtyStatus.Unverified)
                {
                    // Priced documents skip line validation, the stock check and the duplicate
                    // check, and are saved as they are.
                    if (!xPricedDoc)
                    {
                        xInvDoc.Items?.ForEach(item =>
                        {
                            item.ValidateQty(true, true);

                        });

                        // A null result becomes an empty list, so no line is rejected for stock
                        // when the manager returns nothing.
                        IList<int> notInStock = CInventoryMgr.Instance().GetGoodIDsNotInStock(xInvDoc.Items, xInvDoc.Stock) ?? new List<int>();
                        foreach (CInvDocItem item in xInvDoc.Items)
                        {
                            item.ValidateQty(true, true);

                            // Any line whose good is in the not-in-stock list aborts the whole
                            // save with a translated error, before anything is written.
                            if (notInStock?.Any(x => x == item.GoodID) ?? false)
                                throw new CException("كالا در انبار نيست".Translate());
                        }

                        // Validates quantities for the document as a whole once each line has been
                        // checked.
                        xInvDoc.ValidateQty(false);

                        // Groups lines by a key made of the good ID and the batch ID, each
                        // formatted with StrZero(15). Lines with the same good and batch share a
                        // key, and only groups with more than one line are kept.
                        IEnumerable<IGrouping<string, DocLineKey<string, int, string>>>? dups = ((IEnumerable<CInvDocItem>?)xInvDoc.Items)
                            ?.OfType<CInvDocItem>()
                            .Select(x => new DocLineKey<string, int, string>(x.Good.ID.StrZero(15) + x.BatchID.StrZero(15), x.RowNo, x.GoodName))
                            .GroupBy(x => x.Key)
                            .Where(x => x.Count() > 1);
                        if (dups?.Any() ?? false)
                        {
                            // Each duplicate group becomes one message built from its row numbers
                            // joined with ", " and its first line's good name. For example, rows 3
                            // and 7 give "3, 7".
                            IEnumerable<string> dupMsgs = dups.Select(x => "سطرهاي {0} كالاي '{1}'".Translate(x.Select(y => y.RowNo.ToString()).Aggregate((p,q) => p + ", " + q), x.First().GoodName));
                            // The user is asked whether to save anyway. If they decline, the save
                            // stops with an exception that lists the duplicated rows.
                            if (!CMessengerMgr.Instance().ShowConfirm("{0} تکرار شده است آيا {1} ثبت شود؟".Translate(dupMsgs.Aggregate((p, q) => p + ", " + q), xInvDoc.DocTypeTitle)))
                                throw new Exception(dupMsgs.Aggregate((p, q) => p + ", " + q) + " تکرار شده است");
                        }
                    }

                    // Saves into the shared session so that the save and the status change below
                    // are committed together at CommitAsync.
                    xInvDoc?.Save(dbs);
                }
 
            }

            if (xIsChangeStatus)
            {
                // Uses the same session as the save. The old document and quantity statuses passed
                // in let it tell which transition is being made.
                ChangeStatusInvDoc(xPricedDoc, xInvDoc, dbs.Session, xOldDocStatus, xOldQtyStatus);
            }

            await dbs.CommitAsync();

            return xInvDoc;
        }
        catch (Exception e)
        {
            // Callers receive a new exception that carries only the original message text.
            throw new Exception(e.Message);
        }

        finally
        {
            // The session is closed on every path, whether the commit succeeded or an exception
            // was thrown.
            await dbs.CloseAsync();
        }
    }

    public async Task<string> GetSupplyForGood(int xGoodID, int xStockID, int xPackingID)
    {
        // The synchronous lookups run on a thread-pool task, which this method then awaits.
        Task<string> result = Task.Run(() =>
        {
            CSibGood? good = CPersistable.Get<CSibGood>(xGoodID);
            CStock? stock = CPersistable.Get<CStock>(xStockID);
            // An unknown good or stock gives an empty string instead of an error.
            if (good == null || stock == null)
                return "";

            // Packing is loaded only when the goods manager has packing enabled. Otherwise it
            // stays null even for a non-zero xPackingID.
            CPacking? packing = CGoodMgr.Instance().UsePacking ? CPersistable.Get<CPacking>(xPackingID) : null;

            // The supply condition is built only when a packing was found. Otherwise the supply is
            // not filtered by packing.
            string cond = packing != null ? Condition.MakeNumeric("IsNull({0}.ID)", xPackingID, false) : "";

            CGoodSupply supply = CInventoryMgr.Instance().GetSupply(good, null, null, stock, false, false, false, false, cond);
            // Uses PackCount when xPackingID is positive, otherwise Qty. The value is rounded to
            // the kernel's quantity digits, then formatted with "#,##0", which shows no decimals:
            // 1234.567 with 2 digits becomes 1234.57, shown as "1,235". The label is the packing
            // name if a packing was loaded, otherwise the good's unit name.
            return Math.Round(xPackingID > 0 ? supply.PackCount : supply.Qty, CKernelMgr.Instance().QtyDecimalDigits).ToString("#,##0") + " " + (packing != null ? packing.Name : good.Unit.Name);
        });

        return await result;
    }

    public async Task<string> CheckForRefQty(CInvDoc xInvDoc)
    {
        // Runs the reference-quantity check with no session and returns only the fifth element of
        // its result, or null when the check returns nothing.
        var refQtyControl = CGoodMgr.CheckForRefQty((NHibernate.ISession)null, xInvDoc, null, true);
        return refQtyControl?.Item5;
    }

    public async Task<CInvDoc> GetInvDoc(EInvDocType xInvDocType, int xID = 0)
    {
        // ID 0 means a new unsaved document of the given type, with no stock and no extra string
        // argument.
        return xID == 0 ? CInvDoc.New(xInvDocType, (CStock)null, (string)null) : await CPersistable.GetXAsync<CInvDoc>(xID);
    }

    public async Task<CInvDoc> SetInvDocRefDoc(CInvDoc xInvDoc, int xRefDocID = 0)
    {
        return await CalrenorOther.RunAsync<CInvDoc>(() =>
        {
            // Returns null if the referenced document cannot be loaded.
            IGoodDocRef refDoc = (IGoodDocRef)CKernelMgr.Instance().LoadDoc(xRefDocID, true);
            if (refDoc == null)
                return null;

            var gdRefDoc = xInvDoc.RefDoc?.ParentDoc as IGoodDocRef;
            // A document that already has a reference whose parent is not a goods document is
            // returned unchanged, so its existing reference is kept.
            if (xInvDoc.RefDoc != null && gdRefDoc is null)
                return xInvDoc;

            // The referenced document's goods are copied before RefDoc is replaced with the
            // generic document of the new reference.
            CInventoryMgr.CopyGoodDoc(refDoc, xInvDoc, true);

            xInvDoc.RefDoc = ((IDoc)refDoc).GenericDoc;

            return xInvDoc;
        });
    }

    public async Task<bool> DeleteInvDoc(EInvDocType xInvDocType, int xID)
    {
        // Deleting is refused with a translated error while the current stock is being counted.
        if (CInventoryMgr.Instance().CurrentStock.InAdjust)
        {
            throw new Exception("انبار جاري در حال انبارگرداني است".Translate());
        }

        CInvDoc? invDoc = await CPersistable.GetAsync<CInvDoc>(xID);

        // A missing document reports false rather than throwing.
        if (invDoc == null)
            return false;

        invDoc?.Delete();


        return true;
    }


    /*** InvPricing ***/
    public async Task<IList<CInvPricing>> GetGoodOutInvPricing()
    {
        CStock? stock = null;
        // Pricing runs are filtered by the current stock only when pricing is kept per stock.
        // Otherwise a null stock is passed.
        if (CInventoryMgr.Instance().PricingByStock)
            stock = CInventoryMgr.Instance().CurrentStock;

        // A null list becomes an empty list.
        return (await CInvPricing.GetListAsync(stock))?.Cast<CInvPricing>()?.ToList() ?? new List<CInvPricing>();
    }

    public async Task<CInvPricing?> GetLastInvPricing(int xStockID = 0, bool xWithItems = false)
    {
        CStock? stock = await CPersistable.GetAsync<CStock>(xStockID);

        // The stock looked up by xStockID is passed through, including when the lookup returns
        // null.
        return await CInvPricing.GetLastInvPricingAsync(stock, xWithItems);
    }

    public async Task<bool> UndoPricing(int xID)
    {
        CInvPricing? invPricing = await CPersistable.GetAsync<CInvPricing>(xID);

        if (invPricing == null)
            return false;

        // Validation failures inside IsUndoPricing throw instead of returning false. False here
        // means only that the pricing run was not found.
        return IsUndoPricing(invPricing);
    }

    public async Task<bool> GenerateGenLdPricing(int xID)
    {
        CInvPricing? invPricing = await CPersistable.GetXAsync<CInvPricing>(xID);

        if (invPricing == null)
            return false;

        // Builds the pricing run's GenLd items. The result is always true once the pricing run is
        // found.
        invPricing.GenerateGenLdItems();

        return true;
    }

    public async Task<bool> DeleteGenLdPricing(int xID)
    {
        DBSession dbs = new DBSession(false, true);
        try
        {
        CInvPricing? pricing = (CInvPricing?)dbs.Get(typeof(CInvPricing), xID);
        // GenLdItems is cleared before DownToDraft, and both changes are committed in one session.
        // The session is always closed when the method ends.
        pricing?.GenLdItems?.Clear();
        pricing.DownToDraft(dbs);

        await dbs.CommitAsync();

        return true;
        }
        finally
        {
            await dbs.CloseAsync();
        }
    }

    public bool IsUndoPricing(CInvPricing? xInvPricing)
    {
        CStock? stock = CInventoryMgr.Instance().CurrentStock;

        // The pricing argument is checked first, then the current stock. Each failure throws a
        // translated error.
        if (xInvPricing == null)
            throw new Exception("قيمت گذاري انتخاب نشده است".Translate());
        if (stock == null)
            throw new Exception("انبار جاري نامشخص است".Translate());

        // When pricing produces a goods-out document, undo is blocked once the pricing run is
        // Registered or in a later status.
        if (CInventoryMgr.Instance().InvPricingGoodOutDoc && xInvPricing.DocStatus >= EDocStatus.Registered)
            throw new Exception("سند قيمت گذاري صادر شده و قابل برگشت نيست. قبل از برگشت قيمت گذاري بايد سند حذف شود".Translate());

                CInventoryMgr.Instance().UndoPricing(xInvPricing);

        return true;
    }

    public async Task<double> GetAverageGoodInUnitAmount(DBSession xDbs, string xFromDate = "", string xToDate = "", bool xOverwriteAmount = false, bool xCurrentStockOnly = false, CStock xStock = null, int xGoodID = 0)
    {
        IGood good = CInventoryMgr.GoodFactory.GetXGood(xGoodID);
        // xStock is passed only when xCurrentStockOnly is set, otherwise null. The good is cast to
        // IInvGood.
        return CInventoryMgr.Instance().GetAverageGoodInUnitAmount(xDbs, xCurrentStockOnly ? xStock : null, xFromDate, xToDate, (IInvGood)good);
    }


    public ViewModel ConvertInvPricingToViewModel(CInvPricing xInvPricing)
    {
        // Every value is read with null-conditional access, so a null pricing run yields a model
        // of defaults (0, "" or false) instead of throwing.
        ViewModel ret = new ViewModel
        {
            { "ID", xInvPricing?.ID ?? 0 },
            { "DocDate", xInvPricing?.DocDate ?? "" },
            { "DocNo", xInvPricing?.DocNo ?? 0 },
            { "DocType", xInvPricing?.DocType },
            { "DocStatus", xInvPricing?.DocStatus ?? 0 },
            { "DocStatusTitle", xInvPricing?.DocStatusTitle ?? "" },
            { "Comments", xInvPricing?.Comments ?? "" },
            { "RefDocNo", xInvPricing?.RefDocNo ?? 0 },
            { "DocKindTitle", xInvPricing?.DocKindTitle ?? "" },
            { "DocKind", xInvPricing?.DocKind ?? 0 },
            { "PricingDate", xInvPricing?.PricingDate ?? "" },
            { "IncompleteTitle", xInvPricing?.IncompleteTitle ?? "" },
            { "Incomplete", xInvPricing?.Incomplete ?? false },
            { "StockName", xInvPricing?.StockName ?? "" },
            { "Stock", new ViewModel
                {
                    { "ID", xInvPricing?.Stock?.ID },
                    { "Name", xInvPricing?.StockName },
                    { "PricingDate", xInvPricing?.Stock?.PricingDate }
                }
            }
        };

        return ret;
    }

    /*** InvAdjust ***/
    public async Task<CInvAdjust> GetInvAdjust(int xID = 0)
    {
        // ID 0 gives a new, unsaved adjustment.
        return xID == 0 ? new CInvAdjust() : await CPersistable.GetXAsync<CInvAdjust>(xID);
    }

    public async Task<IList<CInvAdjustItem>> GetInvAdjustItems(int xID = 0, int xLevel = 0)
    {
        CInvAdjust invAdjust = xID == 0 ? new CInvAdjust() : await CPersistable.GetXAsync<CInvAdjust>(xID);

        // Items are read at the requested count level with false as the second argument. A null
        // adjustment gives an empty list.
        return invAdjust?.GetItems(xLevel, false) ?? new List<CInvAdjustItem>();
    }

    public async Task<IList<CInvAdjustItem>> GetInvAdjustItems(CInvAdjust invAdjust, int xLevel = 0)
    {
        return invAdjust?.GetItems(xLevel, false) ?? new List<CInvAdjustItem>();
    }

    public ViewModel ConvertInvAdjustItemToViewModel(CInvAdjustItem xInvAdjustItem)
    {
        // Nested models mirror the batch, goods, adjustment and stock relations. A missing
        // relation yields 0, "" or false for its fields instead of omitting the key.
        ViewModel ret = new ViewModel
            {
                { "ID", xInvAdjustItem.ID },
                { "Batch", new ViewModel
                    {
                        { "ID", xInvAdjustItem.Batch?.ID ?? 0 },
                        { "GoodID", xInvAdjustItem.Batch?.GoodID ?? 0 },
                        { "BatchNo", xInvAdjustItem.Batch?.BatchNo ?? "" },
                        { "GoodName", xInvAdjustItem.Batch?.GoodName ?? "" },
                    }
                },
                { "ParentGoodName", xInvAdjustItem?.ParentGoodName ?? "" },
                { "ParentGoodID", xInvAdjustItem.Good?.ID ?? 0 },
                { "ParentGood", new ViewModel
                    {
                        { "ID", xInvAdjustItem.ParentGood?.ID ?? 0 },
                        { "CodeName", xInvAdjustItem.ParentGood?.CodeName ?? "" },
                        { "Code", xInvAdjustItem.ParentGood?.Code ?? 0 },
                        { "Name", xInvAdjustItem.ParentGood?.Name ?? "" },
                    }
                },
                { "GoodName", xInvAdjustItem?.GoodName ?? "" },
                { "GoodLocation", xInvAdjustItem?.GoodLocation ?? "" },
                { "GoodCode", xInvAdjustItem?.GoodCode ?? 0 },
                { "GoodID", xInvAdjustItem.Good?.ID ?? 0 },
                { "Good", new ViewModel
                    {
                        { "ID", xInvAdjustItem.Good?.ID ?? 0 },
                        { "CodeName", xInvAdjustItem.Good?.CodeName ?? "" },
                        { "Code", xInvAdjustItem.Good?.Code ?? 0 },
                        { "Name", xInvAdjustItem.Good?.Name ?? "" },
                    }
                },

                { "Amount", xInvAdjustItem?.Amount ?? 0 },

                { "Counting1", xInvAdjustItem.Counting1 },
                { "Counting2", xInvAdjustItem.Counting2 },
                { "Counting3", xInvAdjustItem.Counting3 },
                { "Difference", xInvAdjustItem.Difference },
                { "Difference1", xInvAdjustItem.Difference1 },
                { "Difference2", xInvAdjustItem.Difference2 },
                { "Difference3", xInvAdjustItem.Difference3 },
                { "GoodUnitName", xInvAdjustItem.GoodUnitName ?? "" },
                { "SystemCount", xInvAdjustItem.SystemCount },
                { "IsSystemObj", xInvAdjustItem.IsSystemObj },
                { "InvAdjust", new ViewModel
                    {
                        { "ID", xInvAdjustItem.InvAdjust?.ID ?? 0 },
                        { "Comments", xInvAdjustItem.InvAdjust?.Comments ?? "" },
                        { "Date", xInvAdjustItem.InvAdjust?.Date ?? "" },
                        { "Stock", new ViewModel
                            {
                                { "ID", xInvAdjustItem?.InvAdjust?.Stock?.ID ?? 0 },
                                { "Name", xInvAdjustItem?.InvAdjust?.Stock?.Name ?? "" },
                                { "AdjustDate", xInvAdjustItem?.InvAdjust?.Stock?.AdjustDate ?? "" },
                                { "InAdjust", xInvAdjustItem?.InvAdjust?.Stock?.InAdjust ?? false },
                            }
                        },
                        { "StatusText", xInvAdjustItem?.InvAdjust?.StatusText ?? "" },
                        { "Status", xInvAdjustItem?.InvAdjust?.Status ?? 0 }
                    }
                }
            };

        return ret;
    }

    public async Task<CInvAdjust> SaveInvAdjust(CInvAdjust xInvAdjust)
    {
        // Returns a new adjustment created from the given one's stock, date and comments, not the
        // instance that was passed in.
        return CInvAdjust.New(xInvAdjust.Stock, xInvAdjust.Date, xInvAdjust.Comments);
    }

    public async Task<bool> CheckAdjusts4Edit(CInvAdjust xInvAdjust, int xLevel)
    {
        CStock? stock = CInventoryMgr.Instance().CurrentStock;
        // The current stock must exist and be in adjustment mode before the adjustment's own edit
        // check runs at the given level.
        if(stock == null)
            throw new Exception("انبار جاري نامشخص است");

        if (!stock.InAdjust)
            throw new Exception("انبار جاري در وضعيت انبار گرداني نيست".Translate());

        xInvAdjust.CheckAdjusts4Edit(xLevel);

        return true;
    }

    public async Task<bool> UndoAdjust(int xID, int xNextLastID)
    {
        CInvAdjust? curAdjust = await CPersistable.GetXAsync<CInvAdjust>(xID);

        if (curAdjust == null)
            return false;

        // A next-last ID of 0 passes null to DoBack.
        CInvAdjust? nextLast = xNextLastID == 0 ? null : await CPersistable.GetAsync<CInvAdjust>(xNextLastID);

        CInvAdjust.DoBack(curAdjust, nextLast);

        return true;
    }
}
