/*
 * Callback type taking one popup argument typed as object, returning nothing.
 */
namespace Solvorio.Common
{
    public delegate void OpenedDelegate(object popup);
}
