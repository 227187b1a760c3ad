/*
 * Delivery states valued as distinct bits 1 to 16; zero names no member.
 */
namespace Solvorio.Messenger
{
    public enum EMessageStatus
    {
        Waited = 1,

        Sending = 2,

        Retry = 4,

        Sent = 8,

        Failed = 16,
    }
}
