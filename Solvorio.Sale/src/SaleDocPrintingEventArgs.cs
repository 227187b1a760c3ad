/*
 * Event data for printing sale documents. It carries the documents and the report, both
 * replaceable by handlers. Cancel comes from CancelEventArgs.
 */
using Solvorio.Common;
using System.Collections.Generic;
using System.ComponentModel;

namespace Solvorio.Sale
{
    public class SaleDocPrintingEventArgs: CancelEventArgs
    {
        private IList<CAbstractSaleDoc> saleDocList;
        private CReport2 report;
        public SaleDocPrintingEventArgs(IList<CAbstractSaleDoc> list, CReport2 rpt)
        {
            saleDocList = list;
            report = rpt;
        }
        public IList<CAbstractSaleDoc> SaleDocList
        {
            get { return saleDocList; }
            set { saleDocList = value; }
        }
        public CReport2 Report
        {
            get { return report; }
            set { report = value; }
        }
    }
}
