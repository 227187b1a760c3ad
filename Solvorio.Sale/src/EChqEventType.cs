// The cheque statuses that the
// customer's rejected and not yet passed cheques are found by, and the chart codes of the receivable accounts.
using Solvorio.Kernel;

namespace Solvorio.Sale
{
    /// <summary>
    /// The statuses of received cheques that CKernelMgr.GetRcvChqWithLastEvent filters on (bits of
    /// ERcvPayDocDueableStatus): rejected, and still held or handed to the bank (not passed).
    /// </summary>
    public enum EChqEventType
    {
        ChqRejected = ERcvPayDocDueableStatus.Reject,
        ChqNotPassed = ERcvPayDocDueableStatus.InCash | ERcvPayDocDueableStatus.Transfer,
    }

    /// <summary>
    /// The codes of the receivable ledgers in the chart of accounts: trade receivables and the received cheques.
    /// </summary>
    public enum EAccountCode : long
    {
        ReceiveableAccount = 103,
        ReceiveableCheqesAccount = 104,
    }
}
