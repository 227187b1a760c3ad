// ReviewRow: one row of a review (turnover) report, for a tree node or a detail record.
using Solvorio.Common;

namespace Solvorio.Tree
{
    /// <summary>
    /// Its figures are held by name, set as dynamic members or through the indexer; subclasses add
    /// typed ones. Setting TreeNode takes the row's ID, Code and Name from the node.
    /// </summary>
    public class ReviewRow : BViewModel, IReviewRow
    {
        private ITreeNode treeNode;

        public ITreeNode TreeNode
        {
            get { return treeNode; }
            set
            {
                treeNode = value;
                if (value == null)
                    return;
                ID = value.ID;
                Code = value.Code;
                Name = value.Name;
            }
        }

        public long Code { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The group the row's node sits in; null for a row without a node or for a root.
        /// </summary>
        public long? MasterCode => TreeNode?.Parent?.Code;
        public string MasterName => TreeNode?.Parent?.Name;
        public string MasterCodeName => TreeNode?.Parent?.CodeName;
    }
}
