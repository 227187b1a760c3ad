/*
 * Sender-plus-arguments event signature carrying OperationEventArgs.
 */
namespace Solvorio.Common
{
    public delegate void OperationEventHandler(object sender, OperationEventArgs e);
}
