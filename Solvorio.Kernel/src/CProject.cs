/*
 * Creates project accounts as leaves or nodes under a parent. New opens and closes its own
 * DBSession unless one is passed in, and the OnNewLeaf and OnNewNode hooks send tree creation
 * through New.
 */
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
	public class CProject : CAccount<CProject>
	{
		public static CProject New(CProject parent, bool isLeaf)
		{
			DBSession dbs = new DBSession(false, true);
			var res = New(parent, isLeaf, dbs);
			dbs.Close();
			return res;
		}

		public static CProject New(CProject parent, bool isLeaf, DBSession dbs)
		{
			var n = new CProject() { IsLeaf = isLeaf };
			n.Init(parent, dbs);
			return n;

		}

		public override string Title
		{
			get { return "پروژه".Translate(); }
		}

		protected override CProject OnNewLeaf(object param)
		{
			return CProject.New((CProject)param, true);
		}

		protected override CProject OnNewNode(object param)
		{
			return CProject.New((CProject)param, false);
		}
	}
}
