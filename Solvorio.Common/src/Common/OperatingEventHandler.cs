/*
 * Sender-plus-arguments event signature carrying OperatingEventArgs.
 */
namespace Solvorio.Common
{
    public delegate void OperatingEventHandler(object sender, OperatingEventArgs e);
}
