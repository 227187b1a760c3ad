// Receiver forms of the tree factories' queries that the book calls by other parameters.
using System.Collections.Generic;
using System.Linq;
using Solvorio.Tree;

namespace Solvorio.Common
{
    public static class TreeFactoryExtensions
    {
        /// <summary>
        /// The whole tree, ordered by name when sortByName, otherwise as GetTreeList gives it.
        /// </summary>
        public static IList<TNode> GetTreeList<TNode>(this ITreeFactory<TNode> factory, bool sortByName) where TNode : ITreeNode
        {
            var list = factory.GetTreeList();
            return sortByName ? list.OrderBy(n => n.Name).ToList() : list;
        }

        /// <summary>
        /// The nodes the current user may see (GetTreeListForUser) matching nodeCnd, idle ones only with xIsIdle, and only
        /// the node of that ID when xId is given.
        /// </summary>
        public static List<TNode> GetUserTreeList<TNode>(this ITreeFactory<TNode> factory, string nodeCnd = null, bool xIsIdle = true, int xId = 0) where TNode : ITreeNode
        {
            nodeCnd = Condition.Merge(nodeCnd, xId > 0 ? Condition.MakeNumeric("{0}.ID", xId) : null, xIsIdle ? null : "{0}.IsIdle = 0");
            return factory.GetTreeListForUser(null, nodeCnd).Cast<TNode>().ToList();
        }

        /// <summary>
        /// The user's condition on alias; it checks the leaves only (GetUserCondition), so with ignoreAbstractPermission
        /// the rights given on abstract nodes count only through the leaves under them.
        /// </summary>
        public static string GetUserCondition(this ITreeFactory factory, string alias, IUser usr, bool ignoreAbstractPermission)
        {
            return factory.GetUserCondition(alias, usr);
        }
    }
}
