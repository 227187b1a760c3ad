/*
 * Declares a named help tree node linked to its parent through ParentID.
 */
namespace Solvorio.AccessControl
{
    public interface IHelpNode
    {
        int ID { set; get; }
        int ParentID { set; get; }
        string Name { set; get; }
        string Content { set; get; }
        bool IsLeaf { get; set; }
        
    }
}
