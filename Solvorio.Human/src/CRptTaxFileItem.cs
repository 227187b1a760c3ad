/*
 * Report row for one employee's tax file outcome, whose Result text is derived from Taged. Rows
 * start tagged and so read as failed until Taged is cleared.
 */
using Solvorio.Common;

namespace Solvorio.Human
{
    public class CRptTaxFileItem : ITagedReportRow
    {
        public CRptTaxFileItem()
        {
            // Starting tagged means a row counts as failed unless later code explicitly marks it
            // otherwise.
            Taged = true;
        }
        public int RowNo { get; set; }
        public string SSN { get; set; }
        public string FileName { get; set; }
        public string EmpName { get; set; }
        public double TaxValue { get; set; }

        public string Result
        {
            get
            {
                if (Taged)
                    return "ناموفق";
                else
                    return "موفق";
            }
        }

        public string Comments { get; set; }

        public bool Taged { get; set; }
    }
}
