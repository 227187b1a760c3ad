/*
 * Message kinds numbered from 1, so default(MsgKind), 0, matches no named member.
 */
namespace Solvorio.Common
{
    public enum MsgKind
    {
        information = 1,
        delete = 2,
        warning = 3,
        error = 4,
        Confirm = 5
    }
}
