/*
 * Resolves a purchase document name to a Type taken from PurchaseDocTypeFactory, falling back to
 * the purchase invoice type for any unmatched name, then checks that the result derives from
 * CAbstractPurchaseDoc before returning it.
 */
using Solvorio.Purchase;
using static Solvorio.Purchase.CPurchaseMgr;
using System;

namespace Solvorio.WebData.Factories
{
    public class WebPurchaseDocTypeFactory:IWebPurchaseDocTypeFactory
    {
        public Type GetPurchaseDocType(string xPurchaseDocTypeName)
        {
            Type? aType = null;
            // Matching is exact and case-sensitive; "cPurchaseOrder" or null falls to default and
            // yields the invoice type, not an error.
            switch (xPurchaseDocTypeName)
            {
                case "CPurchaseInquiry":
                    aType = PurchaseDocTypeFactory.PurchaseInquiryType;
                    break;
                case "CPurchaseOrder":
                    aType = PurchaseDocTypeFactory.PurchaseOrderType;
                    break;
                case "CPurchaseInvoice":
                    aType = PurchaseDocTypeFactory.PurchaseInvoiceType;
                    break;
                case "CPurchaseRejectInvoice":
                    aType =  PurchaseDocTypeFactory.PurchaseRejectInvoiceType;
                    break;
                default:
                    aType = PurchaseDocTypeFactory.PurchaseInvoiceType;
                    break;
            }
            // IsAssignableFrom is false for a null Type too, so an unset factory property also
            // throws here.
            if (typeof(CAbstractPurchaseDoc).IsAssignableFrom(aType) == false)
                throw new Exception("PurchaseDocTypeName اشتباه است");
            return aType;
        }
    }
}
