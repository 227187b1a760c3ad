// A group of the goods tree (IGoodNode), which CGoodFactory makes. It holds the
// flags that the web's goods form sets on every goods group, as the sale's and the purchase's groups do.
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Good
{
    public class CGoodNode : CTree<IGoodNode, IGoodLeaf, IGood>, IGoodNode
    {
        public static CGoodNode New(IGoodNode xParent, DBSession dbs)
        {
            var r = new CGoodNode();
            r.Init(xParent, dbs);
            return r;
        }

        public virtual EGoodType GoodType { get; set; }
        public virtual bool HasTax { get; set; }
        public virtual bool GoodContainName { get; set; }

        /// <summary>
        /// A child takes its parent's good type.
        /// </summary>
        public override void Init(ITreeNode xParent, DBSession dbs)
        {
            base.Init(xParent, dbs);
            GoodType = (xParent as IGoodNode)?.GoodType ?? EGoodType.Both;
        }

        protected override IGoodNode OnNewNode(object param)
        {
            return CalrenorOther.RunWithDBSession(dbs => New(this, dbs));
        }

        protected override IGoodNode OnNewLeaf(object param)
        {
            return CalrenorOther.RunWithDBSession(dbs => CGoodLeaf.New(this, dbs));
        }

        public override string LogSystem => "GOOD";

        public override string LogDocTitle => "گروه كالا".Translate();
    }
}
