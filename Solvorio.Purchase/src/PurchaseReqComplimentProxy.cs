/*
 * Adds a purchase request compliment status string to the inventory request proxy.
 */
using Solvorio.Inventory;

namespace Solvorio.Purchase
{
    public class PurchaseReqComplimentProxy : InvReqProxy
    {
        public string PurchaseReqComplimentStatus { get; set; }

    }
}
