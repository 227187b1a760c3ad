namespace Solvorio.TaxBook
{
    using System;

    /// <summary>Sale document type factory that supplies the tax-book invoice and reject invoice types.</summary>
    public class CSaleDocTypeFactory : Solvorio.Sale.CSaleDocTypeFactory
    {
        /// <summary>Get the tax-book invoice system type.</summary>
        public override Type InvoiceType
        {
            get
            {
                // Overrides the base sale factory, so code asking it for an invoice type gets the
                // tax-book class.
                return typeof(Solvorio.Sale.CTaxBookInvoice);
            }
        }

        /// <summary>Get the tax-book reject invoice system type.</summary>
        public override Type RejectInvoiceType
        {
            get
            {
                // Must stay paired with the invoice type above so sale returns use the tax-book
                // format.
                return typeof(Solvorio.Sale.CTaxBookRejectInvoice);
            }
        }
    }
}
