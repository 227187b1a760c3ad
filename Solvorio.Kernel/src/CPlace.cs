
/*
 * A tree of places built as an account type. New nodes are created through New, and the tree's
 * leaf and group creation hooks call it with the parent passed as param.
 */
using Solvorio.Tree;
using Solvorio.Common;
using Solvorio.Resource;



namespace Solvorio.Kernel
{
    public class CPlace : CAccount<CPlace>
    {
        /// <summary>
        /// Opens its own DBSession for the initialization and closes it before returning the node.
        /// </summary>
        public static CPlace New(CPlace parent, bool isLeaf)
        {
            DBSession dbs = new DBSession(false, true);
            CPlace place = New(parent, isLeaf, dbs);
            dbs.Close();

            return place;
        }
        public static CPlace New(CPlace parent, bool isLeaf, DBSession dbs)
        {
            CPlace node = new CPlace();
            node.IsLeaf = isLeaf;
            node.Init(parent, dbs);

            return node;
        }

        /// <summary>
        /// param must be the parent CPlace or null; any other type throws InvalidCastException.
        /// </summary>
        protected override CPlace OnNewLeaf(object param)
        {
            return New((CPlace)param, true);
        }

        protected override CPlace OnNewNode(object param)
        {
            return New((CPlace)param, false);
        }


        public override string Title { get {return "محل".Translate(); } }

    }

}
