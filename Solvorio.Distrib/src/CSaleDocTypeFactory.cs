/*
 * Points the sale module's document type lookups at the distribution classes, so sale orders,
 * invoices and reject invoices resolve to the Distrib types.
 */
using System;

namespace Solvorio.Distrib
{
    public class CSaleDocTypeFactory : Solvorio.Sale.CSaleDocTypeFactory
    {
        public override Type SaleOrderType { get { return typeof(CDistribSaleOrder); } }

        public override Type InvoiceType
        {
            get
            {
                return typeof(CDistribInvoice);
            }
        }

        public override Type RejectInvoiceType
        {
            get
            {
                return typeof(CDistribRejectInvoice);
            }
        }
    }
}
