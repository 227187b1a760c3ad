/*
 * Tells sales from rejects by asking the shared CMarketMgr.SaleDocFactory, so that factory must be
 * set before either call.
 */
namespace Solvorio.Market
{
    public static class MarketSaleDocExtensions
    {

        public static bool IsSale(this IMarketSaleDoc doc)
        {
            return CMarketMgr.SaleDocFactory.IsInvoice(doc);
        }

        public static bool IsReject(this IMarketSaleDoc doc)
        {
            return CMarketMgr.SaleDocFactory.IsRejectInvoice(doc);
        }

    }

}
