namespace Solvorio.TaxBook
{
    using System;
    using Solvorio.Purchase;

    /// <summary>Purchase document type factory that supplies the tax book purchase invoice and purchase reject invoice types.</summary>
    public class CPurchaseDocTypeFactory : Solvorio.Purchase.CPurchaseDocTypeFactory
    {
        /// <summary>Get the tax book purchase invoice system type.</summary>
        public override Type PurchaseInvoiceType
        {
            get
            {
                // Overrides the base purchase factory so callers asking for a purchase invoice
                // type get the tax-book class; the same type name exists in the base module's
                // namespace.
                return typeof(Solvorio.Purchase.CTaxBookPurchaseInvoice);
            }
        }

        /// <summary>Get the tax book purchase reject invoice system type.</summary>
        public override Type PurchaseRejectInvoiceType
        {
            get
            {
                // Kept paired with the invoice type above so returns are recorded in the same
                // tax-book format.
                return typeof(Solvorio.Purchase.CTaxBookPurchaseRejectInvoice);
            }
        }
    }
}
