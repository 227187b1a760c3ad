/*
 * Tree level kinds; None is declared first, so it is 0 and the default.
 */
namespace Solvorio.Tree
{
    public enum ETreeLevel
    {
        None,
        Two,
        Group,
        Leaf,
    }
}
