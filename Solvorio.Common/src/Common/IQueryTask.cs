/*
 * Pairs a settable Func<DBSession, object> result function with Run, GetResult, Close, a name and
 * a Running flag.
 */
using System;

namespace Solvorio.Common
{
    public interface IQueryTask
    {
        string Name { get; }
        bool Running { get; }
        Func<DBSession, object> ResultFunc { get; set; }
        object GetResult();
        void Run();
        void Close();
    }
}
