/*
 * Declares a binding-set type whose elements are CRcvPayDoc, adding no members.
 */
using Solvorio.Common;

namespace Solvorio.Kernel
{
    public class CDocItemType : BindingSetType<CRcvPayDoc>
    {
    }
}
