using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;

namespace Solvorio.Asset
{
    /// <summary>
    /// The tree of asset groups. A group gives its assets the depreciation method and value (years for straight-line,
    /// the yearly percent for descending), the asset and depreciation accounts, and the properties whose values an
    /// asset keeps in Value0 to Value29.
    /// </summary>
    public class CAssetGroup : CTree<CAssetGroup>
    {
        public const int MaxPropertyCount = 30;

        public EDepreciationMethod DepreciationMethod { get; set; }
        public double DepreciationValue { get; set; }
        public CAccount AssetAccount { get; set; }
        public CAccount CumulativeDepreciationAccount { get; set; }
        public CAccount DepreciationCostAccount { get; set; }
        public ISet<CAssetProperty> Properties { get; set; }

        public IList<CAssetProperty> GetProperties(DBSession dbs)
            => GetList<CAssetProperty>(dbs, Condition.MakeNumeric("{0}.AssetGroup", ID, true) + " order by {0}.ValueIndex");

        public static CAssetGroup New(CAssetGroup xParent, bool xIsLeaf)
        {
            return CalrenorOther.RunWithDBSession(delegate(DBSession dbs) { return New(xParent, xIsLeaf, dbs); });
        }

        public static CAssetGroup New(CAssetGroup xParent, bool xIsLeaf, DBSession dbs)
        {
            CAssetGroup lAssetGroup = new CAssetGroup();
            lAssetGroup.IsLeaf = xIsLeaf;
            lAssetGroup.Init(xParent, dbs);
            return lAssetGroup;
        }

        public override void Init(ITreeNode xParent, DBSession dbs)
        {
            base.Init(xParent, dbs);
            Properties = new BindingSet<CAssetProperty>();
        }

        protected override CAssetGroup OnNewNode(object param)
        {
            return New((CAssetGroup)param, false);
        }

        protected override CAssetGroup OnNewLeaf(object param)
        {
            return New((CAssetGroup)param, true);
        }
    }
}
