// The ledgers' numbers and the
// documents' general numbers of the current year laid out again in date order.
using System.Linq;
using Solvorio.Common;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        /// <summary>
        /// The current year's ledgers numbered 1, 2, ... by their date (then ID).
        /// </summary>
        public void ReArrangeGenLdNos()
        {
            var year = CurrentYear;
            CalrenorOther.RunWithDBSession(dbs =>
            {
                var ledgers = dbs.Session.CreateQuery("from CGenLd g where g.FYear = :year order by g.Date, g.ID")
                    .SetEntity("year", year).List<CGenLd>();
                for (var i = 0; i < ledgers.Count; i++)
                    ledgers[i].GenLdNo = i + 1;
            }, true);
        }

        /// <summary>
        /// The current year's documents that have a general number numbered again 1, 2, ... by their date (then number).
        /// </summary>
        public void ReArrangeGenNo45()
        {
            var year = CurrentYear;
            CalrenorOther.RunWithDBSession(dbs =>
            {
                var docs = dbs.Session.CreateQuery("from CGenericDoc d where d.GenNo > 0 and d.DocDate between :from and :to order by d.DocDate, d.GenNo, d.ID")
                    .SetString("from", year.StartDate).SetString("to", year.EndDate).List<CGenericDoc>();
                for (var i = 0; i < docs.Count; i++)
                    docs[i].GenNo = i + 1;
            }, true);
        }
    }
}
