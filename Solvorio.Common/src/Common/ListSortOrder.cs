/*
 * Sort direction for lists; None is 0, so it is the enum's default.
 */
namespace Solvorio.Common
{
    public enum ListSortOrder
    {
        None = 0,
        Ascending = 1,
        Descending = 2,
    }
}
