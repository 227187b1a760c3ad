// The inventory's document types as the purchase part makes them (an inbound
// requisition is a purchase requisition); CPurchaseMgr installs it as CInventoryMgr.InvDocTypeFactory.
using System;

namespace Solvorio.Purchase
{
    public class CInvDocTypeFactory : Inventory.CInvDocTypeFactory
    {
        public override Type InvReqInType => typeof(CPurchaseReq);
        public virtual Type PurchaseReqComplimentType => CPurchaseMgr.PurchaseDocTypeFactory.PurchaseReqCompliment;
    }
}
