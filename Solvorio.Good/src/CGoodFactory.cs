// The goods tree factory (GoodBizHandler's export, GoodExcelHandler's import
// through IGoodFactory); CGoodMgr registers it for the tag IGood.
using System;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Good
{
    public class CGoodFactory : CTreeFactory<IGoodNode, IGoodLeaf, IGood>, IGoodFactory
    {
        public override string System => "GOOD";

        public override string BizTitle => "كالا".Translate();

        public override Type BizType => typeof(CGood);

        public override Type NodeType => typeof(CGoodNode);

        public override Type LeafType => typeof(CGoodLeaf);

        public override IGoodNode NewRoot(object param, DBSession dbs)
        {
            return CGoodNode.New(null, dbs);
        }

        public override IGoodNode NewNode(object param, DBSession dbs)
        {
            return CGoodNode.New((IGoodNode)(param ?? RootNode), dbs);
        }

        public override IGoodLeaf NewLeaf(object param, DBSession dbs)
        {
            var result = CGoodLeaf.New((IGoodNode)(param ?? RootNode), dbs);
            result.BizRef = NewBiz(result, dbs);
            return result;
        }

        /// <summary>
        /// A good made for a leaf takes the leaf's code.
        /// </summary>
        public override IGood NewBiz(object param, DBSession dbs)
        {
            var result = CGood.New(param, dbs);
            result.Leaf = param as IGoodLeaf;
            result.Code = (param as IGoodLeaf)?.Code ?? 0;
            return result;
        }

        public IGood GetXGood(int xID) => CPersistable.GetX<IGood>(xID);

        public IGood GetXGood(DBSession dbs, int xID) => CPersistable.GetX<IGood>(dbs, xID);

        public ITreeNode GetXNode(int xID) => CPersistable.GetX<IGoodNode>(xID);

        public ITreeNode GetXNode(DBSession dbs, int xID) => CPersistable.GetX<IGoodNode>(dbs, xID);

        public override object GetView(object param, EViewAction action)
        {
            return null;
        }

        public override void Test()
        {
        }
    }
}
