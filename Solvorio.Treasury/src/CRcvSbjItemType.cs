using Solvorio.Common;

namespace Solvorio.Treasury
{
    /// <summary>
    /// Binding-set type for CRcvSbjItem; it adds nothing beyond the base type.
    /// </summary>
    public class CRcvSbjItemType : BindingSetType<CRcvSbjItem>
    {
        public CRcvSbjItemType() { }
    }
}
