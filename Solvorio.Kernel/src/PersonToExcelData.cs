/*
 * Gets person export data from the customization handler CPersonTree.PersonListForExport, passing
 * the filter Cnd in a ViewModel. The result holds three separate grids (legal, real and both),
 * each with its own row count, plus one shared column count. Null counts become 0 and null grids
 * stay null.
 */
using Solvorio.Common;
using Solvorio.Tree;
using NHibernate;

namespace Solvorio.Kernel
{
    public class PersonToExcelData
    {
        public object[,] DataLegal { get; set; }
        public int RowLegal { get; set; }
        public object[,] DataReal { get; set; }
        public int RowReal { get; set; }
        public object[,] DataBoth { get; set; }
        public int RowBoth { get; set; }
        public int ColCount { get; set; }

        public static PersonToExcelData CreatePeronsExcelData(ITreeFactory factory, string Cnd)
        {
            dynamic result = CKernelMgr.HandleBizCustomization.Handle(null, "CPersonTree.PersonListForExport", factory, null, new ViewModel { { "Cnd", Cnd } });
            return new PersonToExcelData
            {
                DataLegal = result["dataLegal"] ?? null,
                RowLegal = result["rowIdxLegal"] ?? 0,
                DataReal = result["dataReal"] ?? null,
                RowReal = result["rowIdxReal"] ?? 0,
                DataBoth = result["dataBoth"] ?? null,
                RowBoth = result["rowIdxBoth"] ?? 0,
                ColCount = result["colCount"] ?? 0
            };

        }
    }
}
