/*
 * Contract for mapping a purchase document name to its runtime Type.
 */
using System;

namespace Solvorio.WebData.Factories
{
    public interface IWebPurchaseDocTypeFactory
    {
        Type GetPurchaseDocType(string xSaleDocTypeName);
    }
}
