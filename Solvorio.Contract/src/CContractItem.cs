/*
 * Contract line item whose Contract property is its ParentDoc cast to CContract.
 */
using Solvorio.Common;

namespace Solvorio.Contract
{
    [TagDescriptionAttribute("سطر قرارداد")]
    public class CContractItem : CAbstractContractItem
    {
        public CContract Contract { get => (CContract)ParentDoc; set => ParentDoc = value; }
    }
}
