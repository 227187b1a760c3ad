using System.ComponentModel;

namespace Solvorio.Market
{
    /// <summary>
    /// The values are powers of two, so they could serve as separate flags.
    /// </summary>
    public enum ESaleOrderType
    {
        [Description("حضوري")]
        InPlace = 1,

        [Description("تلفني")]
        Tel = 2,

        [Description("اينترنتي")]
        Internet = 4,

        // The names 014 gives a new sale document's and a cash register sale's order: made at the counter
        Sale = InPlace,
        Cash = InPlace,
    }

}
