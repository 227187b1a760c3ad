/*
 * Event handler signature whose arguments are ViewActionEventArgs.
 */
namespace Solvorio.Common
{
    public delegate void ViewActionEventHandler(object sender, ViewActionEventArgs e);
}
