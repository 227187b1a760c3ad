namespace Solvorio.Treasury
{
    /// <summary>
    /// A received cheque's state as the web's event factories test it, in ERcvPayDocDueableStatus's values (callers cast
    /// it to that): Assigned is a cheque still held after its receipt, whose next event is made new.
    /// </summary>
    public enum ERcvChqEventStatus
    {
        Assigned = Solvorio.Kernel.ERcvPayDocDueableStatus.InCash
    }
}
