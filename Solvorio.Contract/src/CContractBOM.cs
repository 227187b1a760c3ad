using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;

namespace Solvorio.Contract
{
    /// <summary>
    /// A bill of materials issued on a contract (its document refers to the contract); revision 0 is the primary list.
    /// </summary>
    public class CContractBOM : CFinDoc
    {
        public override string DocTypeTitle => CContractMgr.Instance().ContractBOMTitle;
        public override string LogSystem => "CONTRACT";
        public int RevisionNo { get; set; }
        public ISet<CContractBOMItem> Items { get; set; }
    }

    /// <summary>
    /// A line of a contract's bill of materials (Contract) or of a BOM document (ContractBOM); as a registered goods
    /// document line it keeps the quantity entered beside the quantity (a good's unit change updates both).
    /// </summary>
    [TagDescription("فهرست مواد قرارداد")]
    public class CContractBOMItem : CPersistable
    {
        public CContract Contract { get; set; }
        public CContractBOM ContractBOM { get; set; }
        public int RowNo { get; set; }
        public IGood Good { get; set; }
        public CGoodUnit Unit { get; set; }
        public double Qty { get; set; }
        public double InputQty { get; set; }
        public string Dsc { get; set; }
        public string GoodName { get => Good?.Name ?? ""; }
        public string UnitName { get => Unit?.Name ?? Good?.Unit?.Name ?? ""; }
    }
}
