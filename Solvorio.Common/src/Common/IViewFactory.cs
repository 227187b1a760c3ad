/*
 * Returns a view, typed as object, for a parameter and an EViewAction.
 */
namespace Solvorio.Common
{
    public interface IViewFactory
    {
        object GetView(object param, EViewAction action);
    }
}
