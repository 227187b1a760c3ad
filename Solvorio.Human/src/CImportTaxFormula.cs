/*
 * Plain values for one imported tax formula: its expression and two integer positions.
 */
namespace Solvorio.Human
{
    public class CImportTaxFormula
    {
        public string Expression { get; set; }
        public int RowNo { get; set; }
        public int PNo { get; set; }
    }
}
