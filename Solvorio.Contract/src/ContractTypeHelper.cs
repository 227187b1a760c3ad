/*
 * Binding-set types for contract item and sale bond collections.
 */
using Solvorio.Common;

namespace Solvorio.Contract
{
    public class ContractItemsType : BindingSetType<CAbstractContractItem> { }
    public class SaleBondsType : BindingSetType<CContractBond> { }
}
