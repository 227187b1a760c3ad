// CommonEventArgs: event data that carries one value of any type.
using System;

namespace Solvorio.Common
{
    public class CommonEventArgs : EventArgs
    {
        public CommonEventArgs(object param)
        {
            Param = param;
        }

        public object Param { get; }
    }
}
