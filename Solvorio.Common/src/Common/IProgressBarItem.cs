/*
 * Exposes an integer progress value, cancel and error flags, and a Cancel event.
 */
using System;

namespace Solvorio.Common
{
    public interface IProgressBarItem
    {
        int Value { get; set; }
        bool Cancelable { get; set; }
        bool Error { get; set; }

        event EventHandler Cancel;
    }
}
