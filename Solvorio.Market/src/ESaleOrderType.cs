/*
 * Order kinds with descriptions; Sale and Cash alias InPlace, so ToString on that value may show
 * any of the three names.
 */
using System.ComponentModel;

namespace Solvorio.Market
{
    public enum ESaleOrderType
    {
        [Description("حضوري")]
        InPlace = 1,

        [Description("تلفني")]
        Tel = 2,

        [Description("اينترنتي")]
        Internet = 4,
        // Names the sale part uses
        Sale = InPlace, Cash = InPlace
    }

}
