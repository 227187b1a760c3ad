/*
 * Concrete purchase document that creates initialized items and creates appendices already linked
 * to itself.
 */
using Solvorio.Resource;
using Solvorio.Person;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Purchase
{    
    public class CPurchaseDocBase : CAbstractPurchaseDoc
    {
        public override CPurchaseDocItem NewItem()
        {
            var ret =  new CPurchaseDocItem();
            InitializeNewPurchaseDocItem(ret);
            return ret;
        }

        protected override CAbstractPurchaseDocApx NewApx() 
        {
            // PurchaseDoc is set at creation, so a new appendix refers to this document before it
            // is added.
            return new CPurchaseDocApx() {PurchaseDoc = this};
        }
    }
}
