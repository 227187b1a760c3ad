/*
 * Wraps sale-document export data produced by the customization handler
 * CAbstractSaleDoc.SaleDocListForExport. A null or empty document list returns null before the
 * handler is called. Otherwise the documents are passed directly and the appendix list goes in a
 * ViewModel under SaleApxList. The result gives a main grid and an appendix grid, each with row
 * and column counts that default to 0.
 */
using Solvorio.Common;
using System.Collections.Generic;

namespace Solvorio.Kernel
{
    public class SaleToExcelData
    {
        public object[,] Data { get; set; }
        public int RowCount { get; set; }
        public int ColCount { get; set; }
        public object[,] ApxData { get; set; }
        public int ApxRowCount { get; set; }
        public int ApxColCount { get; set; }
        public static SaleToExcelData CreateSaleDocsExcelData(List<IDictionary<string, object>> xSaleDocList, List<IDictionary<string, object>> xSaleApxList, bool xIsRejectInvoice = false)
        {
            if (xSaleDocList == null || xSaleDocList.Count == 0)
                return null;

            dynamic result = CKernelMgr.HandleBizCustomization.Handle(null, "CAbstractSaleDoc.SaleDocListForExport", xSaleDocList, null, new ViewModel { { "SaleApxList", xSaleApxList } });
            return new SaleToExcelData { Data = result["data"] ?? null, RowCount = result["rowCount"] ?? 0, ColCount = result["colCount"] ?? 0, ApxData = result["apxData"] ?? null, ApxRowCount = result["apxRowCount"] ?? 0, ApxColCount = result["apxColCount"] ?? 0 };
        }
    }
}
