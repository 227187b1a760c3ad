/*
 * Value type pairing an integer code with a message; its default has Code 0 and a null Msg.
 */
namespace Solvorio.Common
{
    public struct SValidationError
    {
        public int Code;
        public string Msg;
    }
}
