// The groups and goods of the inventory's goods tree (table InvGoodTree),
// which CInvGoodFactory makes. A group names the stocks that keep its goods and how they are priced; a good's leaf
// names the accounts its receipts and issues post to (a group the defaults of its goods), and the unit, sub-ledger and
// inventory and return accounts that the web's goods form sets on it.
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.SibGood
{
    public class CInvGoodNode : CTree<IInvGoodNode, IInvGoodLeaf, IGood>, IInvGoodNode
    {
        public static CInvGoodNode New(IInvGoodNode xParent, DBSession dbs)
        {
            var r = new CInvGoodNode();
            r.Init(xParent, dbs);
            return r;
        }

        public virtual EGoodType GoodType { get; set; }
        public virtual EPricingMethod PricingMethod { get; set; }
        public virtual ISet<CStock> Stocks { get; set; } = new BindingSet<CStock>();
        public string PricingMethodTitle => PricingMethod.GetEnumDescription();
        public bool HasTax { get; set; }
        public bool GoodContainName { get; set; }
        public CAccount SupplyAccount { get; set; }
        public CAccount ExpenseAccount { get; set; }
        public CGoodUnit InventoryMeasurementUnit { get; set; }
        public CSubSb InventorySubSb { get; set; }
        public CAccount InventoryAccount { get; set; }
        public CAccount InventoryRejectAccount { get; set; }

        /// <summary>
        /// Names the stock (by ID) among the node's stocks.
        /// </summary>
        public void AddStock(int xStockID)
        {
            if (Stocks.All(st => st.ID != xStockID))
                Stocks.Add(CPersistable.GetX<CStock>(xStockID));
        }

        /// <summary>
        /// The same for a node of the single goods tree or of the inventory's tree.
        /// </summary>
        public static void AddStockToGood(object xGoodNode, int xStockID)
        {
            if (xGoodNode is CInvGoodNode node) node.AddStock(xStockID);
            else if (xGoodNode is CSibGoodNode sib && sib.Stocks.All(st => st.ID != xStockID)) sib.Stocks.Add(CPersistable.GetX<CStock>(xStockID));
        }

        /// <summary>
        /// Kept in the stock when the node or one of its parents names it.
        /// </summary>
        public bool InStock(int xStockID)
            => Stocks.Any(st => st.ID == xStockID) || Parent?.InStock(xStockID) == true;

        /// <summary>
        /// A child takes its parent's good type.
        /// </summary>
        public override void Init(ITreeNode xParent, DBSession dbs)
        {
            base.Init(xParent, dbs);
            GoodType = (xParent as IGoodNode)?.GoodType ?? EGoodType.Both;
        }

        protected override IInvGoodNode OnNewNode(object param)
            => CalrenorOther.RunWithDBSession(dbs => New(this, dbs));

        protected override IInvGoodNode OnNewLeaf(object param)
            => CalrenorOther.RunWithDBSession(dbs => CInvGoodLeaf.New(this, dbs));

        public override string LogSystem => CInvDoc.LOG_SYSTEM;

        public override string LogDocTitle => "گروه كالاي انبار".Translate();
    }

    public class CInvGoodLeaf : CInvGoodNode, IInvGoodLeaf
    {
        public static new CInvGoodLeaf New(IInvGoodNode xParent, DBSession dbs)
        {
            var r = new CInvGoodLeaf();
            r.Init(xParent, dbs);
            return r;
        }

        public virtual new IGood BizRef
        {
            get { return base.BizRef as IGood; }
            set { base.BizRef = value; }
        }

        /// <summary>
        /// The leaf shows its good's name and comments; what is written to them here is dropped.
        /// </summary>
        public override string Name
        {
            get { return BizRef?.Name; }
            set { }
        }

        public override string Comments
        {
            get { return BizRef?.Comments; }
            set { }
        }

        public string TechnicalCode => BizRef?.TechnicalCode;
        public string Brand => BizRef?.Brand;
        public string MadeIn => BizRef?.MadeIn;
    }
}
