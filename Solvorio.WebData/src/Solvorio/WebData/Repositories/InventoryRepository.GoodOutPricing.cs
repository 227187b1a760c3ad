/*
 * Runs inventory pricing for the current stock up to a date, optionally limited to a
 * comma-separated list of good ids, and turns the outcome into a status message.
 * SaveGoodOutPricing builds the id filter with FormatGoodIdList, hands it to the inventory
 * manager's Pricing, then reports any goods whose quantity or value went negative through the
 * shared ErrorReport.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Resource;
using Solvorio.Treasury;

namespace Solvorio.WebData.Repositories;

public partial class InventoryRepository : IInventoryRepository
{
    public async Task<string> SaveGoodOutPricing (string xToDate, string GoodIds, bool xUndoLastInvPricing)
    {
        CInventoryMgr invMgr = CInventoryMgr.Instance();
        var stock = invMgr.CurrentStock;
        if (stock == null)
            throw new Exception ("انبار جاري نامشخص است".Translate ());

        // Stays null past the undo check, since it is only kept when IsUndoPricing approves it.
        CInvPricing lastInvPricing = null;

        // undo CInvPricing 
        if (xUndoLastInvPricing) {

            lastInvPricing = CInvPricing.GetLastInvPricing (stock, false);
            // When undo is requested but IsUndoPricing rejects the last pricing, the method
            // returns null without pricing anything.
            if (IsUndoPricing (lastInvPricing))
                lastInvPricing = null;
            else
                return null;

        }

        List<CInvDocItem> negQtyItems = new List<CInvDocItem> ();
        List<CInvDocItem> negPrcItems = new List<CInvDocItem> ();
        // The "{0}" placeholder is left unformatted in the filter. Ids pass through
        // FormatGoodIdList first, so only parsed numbers reach the IN list.
        string selectIds = GoodIds.Empty () ? "" : "{0}.ID IN (" + FormatGoodIdList (GoodIds) + ") ";
        CInventoryMgr.Instance ().Pricing (xToDate, selectIds, negQtyItems, negPrcItems, out ErrorReport);
        // Pricing fills ErrorReport through its out parameter, and any non-null value stops the
        // method here.
        if (ErrorReport != null) {
            return "قيمت گذاري بدليل وجود اشکال انجام نشد".Translate ();
        }


        if (negQtyItems?.Count > 0 || negPrcItems?.Count > 0) {

            // Quantity is checked first, so if both lists have items, only the negative-quantity
            // goods are reported.
            if (negQtyItems?.Count > 0) {
                ErrorReport = invMgr.RptNegItems (negQtyItems, "گزارش موجودي منفي مقداري كالاها".Translate ());
                return "به دليل به منفي رسيدن موجودي مقداري كالا عمليات قيمت گذاري متوقف شد".Translate ();
            } else if (negPrcItems?.Count > 0) {
                ErrorReport = invMgr.RptNegItems (negPrcItems, "گزارش موجودي منفي ريالي كالاها".Translate ());
                return "به دليل به منفي رسيدن موجودي ريالي كالا عمليات قيمت گذاري متوقف شد".Translate ();
            }
        } else
            return "انجام شد";


        return "";
    }

    private static string FormatGoodIdList (string xGoodIds)
    {
        var ids = new List<string> ();
        // Each part is parsed as a long and written back in invariant form, so " 12, 007 ,,5"
        // becomes "12,7,5". A part that is not an integer throws ArgumentException.
        foreach (var part in xGoodIds.Split (',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)) {
            if (!long.TryParse (part, NumberStyles.Integer, CultureInfo.InvariantCulture, out long id))
                throw new ArgumentException ("Invalid good id list.", nameof (xGoodIds));
            ids.Add (id.ToString (CultureInfo.InvariantCulture));
        }
        return string.Join (",", ids);
    }
}
