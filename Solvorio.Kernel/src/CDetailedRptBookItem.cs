/*
 * Plain row of a detailed book report: document identity and date, party, description, quantity
 * with unit and unit amount, and debit, credit and remaining balance, all set by callers with no
 * logic here.
 */
namespace Solvorio.Kernel
{
    public class CDetailedRptBookItem
    {
        public string Detect { get; set; }
        public CSubSb SubSb { get; set; }
        public int DocNo { get; set; }
        public string DocNoSt { get; set; }

        public string DocDate { get; set; }
        public string DocTitle { get; set; }
        public string Dsc { get; set; }
        public double InputQty { get; set; }
        public string Unit { get; set; }
        public double UnitAmount { get; set; }
        public double Debit { get; set; }
        public double Credit { get; set; }
        public double Remain { get; set; }
    }
}
