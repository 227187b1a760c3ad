/*
 * Two cash operation modes, numbered from 1.
 */
namespace Solvorio.Treasury
{
    public enum ECashOpr
    {
        SingleCash = 1,
        MultiCash = 2
    }
}
