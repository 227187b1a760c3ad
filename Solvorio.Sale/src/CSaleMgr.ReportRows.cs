/*
 * Declares two small types nested in CSaleMgr: a report row that carries one tagged line of text,
 * and a holder that passes three related lists as one object.
 */
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Treasury;
using Solvorio.Market;
using Solvorio.Resource;

namespace Solvorio.Sale
{
    public partial class CSaleMgr
    {
        /// <summary>
        /// One line of text, plus the Taged flag that ITagedReportRow requires.
        /// </summary>
        public class CRptGoodComments:ITagedReportRow
        {
            public string  Text { get; set; }
            public bool Taged { get; set; }
        }

        public class RptAccountDemand
        {
            /// <summary>
            /// Keeps references to the given lists, not copies. Null is accepted and stored as is.
            /// </summary>
            public RptAccountDemand(IList xRptData, IList xCustomerList, IList xAvgList)
            {
                RptData = xRptData;
                CustomerList = xCustomerList;
                AvgList = xAvgList;
            }

            public IList RptData { get; set; }
            public IList CustomerList { get; set; }
            public IList AvgList { get; set; }
        }
    }
}
