// The groups and goods of the sale's goods tree (table SaleGoodTree), which
// CSaleGoodFactory makes. A group or a good's leaf names the accounts its sales and returns post to
// (CSaleMgr.GetSaleAcconutFor takes the nearest group's), whether its goods bear value added tax and the distributor's
// percent.
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.Tree;

namespace Solvorio.SibGood
{
    public class CSaleGoodNode : CTree<ISaleGoodNode, ISaleGoodLeaf, IGood>, ISaleGoodNode
    {
        public static CSaleGoodNode New(ISaleGoodNode xParent, DBSession dbs)
        {
            var r = new CSaleGoodNode();
            r.Init(xParent, dbs);
            return r;
        }

        public virtual EGoodType GoodType { get; set; }
        public virtual CAccount SaleAccount { get; set; }
        public virtual CAccount SaleRejectAccount { get; set; }
        public virtual CSubSb SaleSubSb { get; set; }
        public virtual bool HasTax { get; set; }
        public virtual double DistribPercent { get; set; }
        public virtual bool GoodContainName { get; set; }

        /// <summary>
        /// A child takes its parent's good type and tax.
        /// </summary>
        public override void Init(ITreeNode xParent, DBSession dbs)
        {
            base.Init(xParent, dbs);
            GoodType = (xParent as IGoodNode)?.GoodType ?? EGoodType.Both;
            HasTax = (xParent as ISaleGoodNode)?.HasTax ?? false;
        }

        protected override ISaleGoodNode OnNewNode(object param)
            => CalrenorOther.RunWithDBSession(dbs => New(this, dbs));

        protected override ISaleGoodNode OnNewLeaf(object param)
            => CalrenorOther.RunWithDBSession(dbs => CSaleGoodLeaf.New(this, dbs));

        public override string LogSystem => "SALE";

        public override string LogDocTitle => "گروه كالاي فروش".Translate();
    }

    public class CSaleGoodLeaf : CSaleGoodNode, ISaleGoodLeaf
    {
        public static new CSaleGoodLeaf New(ISaleGoodNode xParent, DBSession dbs)
        {
            var r = new CSaleGoodLeaf();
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
