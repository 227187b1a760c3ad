namespace Solvorio.Messenger
{
    public enum UserMessageResult
    {
        /// <summary>
        /// Yes is the zero value, so an unset result reads as Yes.
        /// </summary>
        Yes,

        No,

        Ok,

        Cancel,
        // Names the purchase part uses
        YES = Yes, OK = Ok, CANCEL = Cancel
    }
}
