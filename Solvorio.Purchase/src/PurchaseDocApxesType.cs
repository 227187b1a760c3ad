/*
 * A binding collection type for CAbstractPurchaseDocApx items that adds no members.
 */
using Solvorio.Common;

namespace Solvorio.Purchase {
    public class PurchaseDocApxesType : BindingSetType<CAbstractPurchaseDocApx>{ }
}
