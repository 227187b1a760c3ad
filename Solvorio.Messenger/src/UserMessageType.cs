/*
 * Alert is the zero and default value; Confirm is one.
 */
namespace Solvorio.Messenger
{
    public enum UserMessageType
    {
        Alert,

        Confirm
    }
}
