/*
 * Combines the list and tree view contracts and adds AutoCheck and an ESelectionMode setting.
 */
namespace Solvorio.Common
{
    public interface ITreeListView : IListView, ITreeView
    {
        bool AutoCheck { get; set; }
        ESelectionMode SelectionMode { get; set; }
    }
}
