/*
 * Maps a tree key string to the ITreeFactory for that tree, drawing on the manager classes of the
 * kernel, person, treasury, sale, purchase, inventory and human modules. Person-like trees come
 * from CPersonMgr.GetFactory with the role interface as type argument, while the others read a
 * factory property. Unlike the document type factories, it has no fallback: an unknown key throws.
 */
using Solvorio.Human;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Purchase;
using static Solvorio.Purchase.CPurchaseMgr;
using Solvorio.Sale;
using static Solvorio.Sale.CSaleMgr;
using Solvorio.Treasury;
using Solvorio.Inventory;
using System;
using Solvorio.Tree;

namespace Solvorio.WebData.Factories
{
    public class WebTreeTypeFactory: IWebTreeTypeFactory
    {
        public ITreeFactory GetTreeType(string xKey)
        {
            ITreeFactory aTreeFactory = null;
            // Keys match exactly and case-sensitively; a null key matches no case and reaches the
            // throw below.
            switch (xKey)
            {
                case "SubSb":
                    aTreeFactory = CKernelMgr.SubSbFactory;
                    break;
                case "Place":
                    aTreeFactory = CKernelMgr.PlaceFactory;
                    break;
                case "Project":
                    aTreeFactory = CKernelMgr.ProjectFactory;
                    break;
                case "Center":
                    aTreeFactory = CKernelMgr.CenterFactory;
                    break;
                case "Account":
                    aTreeFactory = CKernelMgr.AccountFactory;
                    break;
                case "Customer":
                    aTreeFactory = CPersonMgr.GetFactory<ICustomer>();
                    break;
                case "SaleAgent":
                    aTreeFactory = CPersonMgr.GetFactory<ISaleAgent>();
                    break;
                case "PurchaseAgent":
                    aTreeFactory = CPersonMgr.GetFactory<IPurchaseAgent>();
                    break;
                case "Person":
                    aTreeFactory = CPersonMgr.GetFactory<IPerson>();
                    break;
                case "Vendor":
                    aTreeFactory = CPersonMgr.GetFactory<IVendor>();
                    break;
                case "PaySbj":
                    aTreeFactory = CTreasuryMgr.PaySbjFactory;
                    break;
                case "RcvSbj":
                    aTreeFactory = CTreasuryMgr.RcvSbjFactory;
                    break;
                // Sale, purchase and inventory goods are three separate keys, each served by its
                // own manager's GoodFactory, so the key decides which module's goods tree comes
                // back.
                case "SaleGood":
                    aTreeFactory = CSaleMgr.GoodFactory;
                    break;
                case "PurchaseGood":
                    aTreeFactory = CPurchaseMgr.GoodFactory;
                    break;
                case "InventoryGood":
                    aTreeFactory = CInventoryMgr.GoodFactory;
                    break;
                case "EmployeePlace":
                    aTreeFactory = CHumanMgr.EmployeePlaceFactory;
                    break;
            }
            // Also throws when a matched manager property itself returns null, so callers never
            // receive null.
            if (aTreeFactory == null)
                throw new Exception("نوع درخت يافت نشد");
            return aTreeFactory;
        }
    }
}
