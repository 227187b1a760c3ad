/*
 * Resolves a sale document name to a Type from SaleDocTypeFactory, using the SaleDocType constants
 * as case labels so the accepted names are exactly those constants. Any other name, including null
 * or a different casing, falls back to the invoice type. The chosen type must derive from
 * CSaleDocBase, or an exception is thrown.
 */
using Solvorio.Sale;
using static Solvorio.Sale.CSaleMgr;
using System;

namespace Solvorio.WebData.Factories
{
    public  class WebSaleDocTypeFactory: IWebSaleDocTypeFactory
    {
        public Type GetSaleDocType(string xSaleDocTypeName)
        {
            Type aType = null;
            switch(xSaleDocTypeName)
            {
                case SaleDocType.CProforma:
                    aType = SaleDocTypeFactory.ProformaType;
                    break;
                case SaleDocType.CSaleOrder:
                    aType = SaleDocTypeFactory.SaleOrderType;
                    break;
                case SaleDocType.CInvoice:
                    aType = SaleDocTypeFactory.InvoiceType;
                    break;
                case SaleDocType.CRejectInvoice:
                    aType = SaleDocTypeFactory.RejectInvoiceType;
                    break;
                // The item type goes through the same CSaleDocBase check below as the document
                // types.
                case SaleDocType.CSaleDocItem:
                    aType = SaleDocTypeFactory.SaleDocItemType;
                    break;
                case SaleDocType.CDeliveryPermit:
                    aType = SaleDocTypeFactory.DeliveryPermitType;
                    break;
                case SaleDocType.CDeliverySheet:
                    aType = SaleDocTypeFactory.DeliverySheetType;
                    break;
                default:
                    aType=SaleDocTypeFactory.InvoiceType; 
                    break;
            }
            // IsAssignableFrom returns false for a null Type, so an unset factory property also
            // throws.
            if (typeof(CSaleDocBase).IsAssignableFrom(aType) == false)
                throw new Exception("SaleDocType اشتباه است");
            return aType;
        }
    }
}
