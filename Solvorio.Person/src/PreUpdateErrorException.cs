// A failed step of the schema upgrade, with its cause.
using System;

namespace Solvorio.Person
{
    public class PreUpdateErrorException : Exception
    {
        public PreUpdateErrorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
