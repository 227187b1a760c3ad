/*
 * A help tree node that keeps its parent both as a Parent reference and as a numeric ParentID,
 * resolving the reference through HelpFactory's singleton list.
 */
using System.Linq;
using Solvorio.Tree;
using Solvorio.Common;

namespace Solvorio.AccessControl
{
    public class HelpNode : CTree<HelpNode>, IHelpNode
    {
        private int parentID;

        public string Path => PathName;
        public int ParentID 
        { 
            // Falls back to the stored number when no Parent was resolved, so the ID survives
            // serialization.
            get => Parent?.ID ?? parentID;
            set
            {
                // An ID with no match sets Parent to null but still keeps the number.
                Parent = HelpFactory.Instance().TreeList.FirstOrDefault(i => i.ID == value);
                parentID = value;
            }
        }
        public string Content { get; set; }

        protected override HelpNode OnNewNode(object param) => new HelpNode { IsLeaf = false, Parent = param as HelpNode };
        protected override HelpNode OnNewLeaf(object param) => new HelpNode { IsLeaf = true, Parent = param as HelpNode };
    }
}
