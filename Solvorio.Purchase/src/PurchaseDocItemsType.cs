/*
 * A binding collection type for CPurchaseDocItem rows that adds no members.
 */
using Solvorio.Common;

namespace Solvorio.Purchase {
    public class PurchaseDocItemsType : BindingSetType<CPurchaseDocItem> { }
}
