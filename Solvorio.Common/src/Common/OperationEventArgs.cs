// OperationEventArgs: tells an edit view's listeners which item was saved or deleted.
using System;

namespace Solvorio.Common
{
    public class OperationEventArgs : EventArgs
    {
        public OperationEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }
}
