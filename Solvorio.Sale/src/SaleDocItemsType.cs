/*
 * Binding-set type for sale document items, adding nothing to its base.
 */
using Solvorio.Common;

namespace Solvorio.Sale {
  public class SaleDocItemsType : BindingSetType<CSaleDocItem> {
  }

}
