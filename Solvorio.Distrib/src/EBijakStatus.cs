/*
 * Lists bijak statuses as single-bit values with display descriptions; Observing shares Observed's
 * value 32, so at runtime the two cannot be told apart.
 */
using System.ComponentModel;

namespace Solvorio.Distrib
{
    public enum EBijakStatus
    {
        [Description("پيش نويس")]
        Draft = 1 << 0,
        [Description("ارسال شد")]
        Confirm = 1 << 1,
        [Description("درحال بستن")]
        Closing = 1 << 2,
        [Description("بسته شد")]
        Close = 1 << 4,
        [Description("رسيدگي")]
        Observed = 1 << 5,
        // The return invoice's name
        Observing = Observed
    }
}
