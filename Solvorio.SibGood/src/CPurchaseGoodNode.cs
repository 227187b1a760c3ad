// The groups and goods of the purchase goods tree (table PurchaseGoodTree),
// which CPurchaseGoodFactory makes. A group or a good's leaf may name the purchase and return accounts
// (CPurchaseMgr.GetPurchaseAcconutFor takes the nearest one up the tree).
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.SibGood
{
    public class CPurchaseGoodNode : CTree<IPurchaseGoodNode, IPurchaseGoodLeaf, IGood>, IPurchaseGoodNode
    {
        public static CPurchaseGoodNode New(IPurchaseGoodNode xParent, DBSession dbs)
        {
            var r = new CPurchaseGoodNode();
            r.Init(xParent, dbs);
            return r;
        }

        public virtual EGoodType GoodType { get; set; }
        public CAccount PurchaseAccount { get; set; }
        public CAccount PurchaseRejectAccount { get; set; }
        public bool HasTax { get; set; }
        public bool GoodContainName { get; set; }

        /// <summary>
        /// A child takes its parent's good type.
        /// </summary>
        public override void Init(ITreeNode xParent, DBSession dbs)
        {
            base.Init(xParent, dbs);
            GoodType = (xParent as IGoodNode)?.GoodType ?? EGoodType.Both;
        }

        protected override IPurchaseGoodNode OnNewNode(object param) => CalrenorOther.RunWithDBSession(dbs => New(this, dbs));

        protected override IPurchaseGoodNode OnNewLeaf(object param) => CalrenorOther.RunWithDBSession(dbs => CPurchaseGoodLeaf.New(this, dbs));

        public override string LogSystem => CPurchaseMgr.SUBSYSTEM;

        public override string LogDocTitle => "گروه كالاي خريد".Translate();
    }

    public class CPurchaseGoodLeaf : CPurchaseGoodNode, IPurchaseGoodLeaf
    {
        public static new CPurchaseGoodLeaf New(IPurchaseGoodNode xParent, DBSession dbs)
        {
            var r = new CPurchaseGoodLeaf();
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
