// A good's place in the goods tree (IGoodLeaf); the good itself is its BizRef.
using Solvorio.Common;

namespace Solvorio.Good
{
    public class CGoodLeaf : CGoodNode, IGoodLeaf
    {
        public static new CGoodLeaf New(IGoodNode xParent, DBSession dbs)
        {
            var r = new CGoodLeaf();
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
