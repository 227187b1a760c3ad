// OperatingEventArgs: lets an edit view's listeners cancel adding, editing, saving or deleting an item.
using System.ComponentModel;

namespace Solvorio.Common
{
    public class OperatingEventArgs : CancelEventArgs
    {
        public OperatingEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }
}
