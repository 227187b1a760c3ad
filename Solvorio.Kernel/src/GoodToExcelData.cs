/*
 * Gets goods export data from the customization handler CGoodTree.GoodListForExport, passing the
 * filter Cnd in a ViewModel. It wraps the returned data, rowCount and colCount entries, and null
 * counts become 0.
 */
using Solvorio.Common;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    public class GoodToExcelData
    {
        public object[,] Data { get; set; }
        public int RowCount { get; set; }
        public int ColCount { get; set; }
        public static GoodToExcelData CreateGoodsExcelData(ITreeFactory factory, string Cnd)
        {
            dynamic result = CKernelMgr.HandleBizCustomization.Handle(null, "CGoodTree.GoodListForExport", factory, null, new ViewModel { { "Cnd", Cnd } });
            return new GoodToExcelData { Data = result["data"] ?? null, RowCount = result["rowCount"] ?? 0, ColCount = result["colCount"] ?? 0 };
        }
    }
}
