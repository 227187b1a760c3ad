/*
 * Flat read model for one Bijak document that is filled from outside with its status, distributor,
 * weight, invoice count and linked goods and basket document numbers. Only the status title and
 * the two fixed type labels are computed here.
 */
using Solvorio.Treasury;
using Solvorio.Kernel;
using Solvorio.Common;

namespace Solvorio.Distrib
{
    public class CBijakView
    {
        public int ID { get; set; }
        public int DocNo { get; set; }
        public string DocDate { get; set; }
        public EDocStatus DocStatus { get; set; }
        public EBijakStatus BijakStatus { get; set; }
        /// <summary>
        /// Looked up from the enum's description on every read, so it always follows the current
        /// BijakStatus.
        /// </summary>
        public string BijakStatusTitle { get => CalrenorOther.GetEnumDescription(typeof(EBijakStatus), BijakStatus); }
        public int InvoicesCount { get; set; }
        public int GoodOutNo { get; set; }
        public int GoodIn1No { get; set; }
        public int GoodIn2No { get; set; }
        public int BasketGoodOutNo { get; set; }
        public int BasketGoodInNo { get; set; }
        public string DistributorName { get; set; }
        public string Comments { get; set; }
        public string BizType { get => "Bijak"; }
        public string DocTypeTitle { get => "بيجک"; }
        public double TotalWeight { get; set; }
        public double Vald0 { get; set; }
    }
}
