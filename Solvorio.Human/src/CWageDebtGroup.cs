using System.Collections.Generic;
using Solvorio.Common;

namespace Solvorio.Human
{
    /// <summary>
    /// A group of loans.
    /// </summary>
    public class CWageDebtGroup : CPersistable
    {
        public string Title { get; set; }
        public bool IsActive { get; set; }
    }
}
