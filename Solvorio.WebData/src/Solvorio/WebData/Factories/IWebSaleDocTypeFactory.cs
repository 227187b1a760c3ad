/*
 * Contract for mapping a sale document name to its runtime Type.
 */
using System;

namespace Solvorio.WebData.Factories
{
    public  interface IWebSaleDocTypeFactory
    {
        Type GetSaleDocType(string xSaleDocTypeName);
    }
}
