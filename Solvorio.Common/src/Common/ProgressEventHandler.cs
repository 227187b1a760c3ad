/*
 * Sender-plus-arguments event signature carrying ProgressEventArgs.
 */
namespace Solvorio.Common
{
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
