/*
 * Exposes a tax formula's RowNo, PNo, Expression text and TempResult, all readable and writable.
 */
using Microsoft.Office.Interop.Excel;
using Solvorio.Common;
using Solvorio.Messenger;

namespace Solvorio.Human
{
    public interface ITaxFormula
    {
        int RowNo { get; set; }
        int PNo { get; set; }
        string Expression { get; set; }
        double TempResult { get; set; }
    }
}
