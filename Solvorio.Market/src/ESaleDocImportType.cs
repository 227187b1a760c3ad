/*
 * Sale or reject-sale; Sale is 0, so it is this enum's default value.
 */
namespace Solvorio.Market
{
    public enum ESaleDocImportType
    {
        Sale,

        RejectSale
    }
}
