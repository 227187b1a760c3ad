// CAction: a permission action, one node of the access tree that roles and users are granted (written for the build).
using System.Linq;
using Solvorio.Common;
using Solvorio.Tree;

namespace Solvorio.AccessControl
{
    /// <summary>
    /// An action a user may be permitted: grouping nodes hold leaf rights; Name is the key the code asks for.
    /// </summary>
    public class CAction : CTree<CAction>
    {
        public string Caption { get; set; }

        public string SubSystem { get; set; }

        /// <summary>
        /// Whether the Rank of a permission on this action counts (CBaseUser.Rank).
        /// </summary>
        public bool Rankable { get; set; }

        /// <summary>
        /// The action of that name; with a subsystem, only the one of that subsystem.
        /// </summary>
        public static CAction GetByName(string xName, string xSubSystem = null)
        {
            if (CalrenorOther.Empty(xName))
                return null;

            return CalrenorOther.RunWithDBSession(dbs =>
            {
                var q = dbs.Session.CreateQuery("From CAction a Where a.Name=:name" + (xSubSystem == null ? "" : " And a.SubSystem=:sub"))
                    .SetString("name", xName);
                if (xSubSystem != null)
                    q.SetString("sub", xSubSystem);
                return q.SetMaxResults(1).List<CAction>().FirstOrDefault();
            });
        }

        protected override CAction OnNewNode(object param) => new CAction { IsLeaf = false, Parent = param as CAction };
        protected override CAction OnNewLeaf(object param) => new CAction { IsLeaf = true, Parent = param as CAction };
    }
}
