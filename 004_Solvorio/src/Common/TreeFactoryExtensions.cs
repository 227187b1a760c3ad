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
        /// The user's condition on alias; it checks the leaves only (GetUserCondition), so with ignoreAbstractPermission
        /// the rights given on abstract nodes count only through the leaves under them.
        /// </summary>
        public static string GetUserCondition(this ITreeFactory factory, string alias, IUser usr, bool ignoreAbstractPermission)
        {
            return factory.GetUserCondition(alias, usr);
        }
    }
}
