// Application exception: a message meant for the user, as opposed to a program fault.
using System;

namespace Solvorio.Common
{
    public class CException : Exception
    {
        public CException(string message) : base(message)
        {
        }
    }
}
