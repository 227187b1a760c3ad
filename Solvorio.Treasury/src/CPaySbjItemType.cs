/*
 * Binding-set type for CPaySbjItem, with only an empty constructor.
 */
using Solvorio.Common;

namespace Solvorio.Treasury
{
    public class CPaySbjItemType : BindingSetType<CPaySbjItem>
    {
        public CPaySbjItemType() { }
    }
}
