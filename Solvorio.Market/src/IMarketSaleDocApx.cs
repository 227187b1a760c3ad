/*
 * An apx entry of a sale document; only its amount is exposed.
 */
namespace Solvorio.Market
{

    public interface IMarketSaleDocApx
    {
        double Amount { get; set; }
    }

}
