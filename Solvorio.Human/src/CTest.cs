using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Human
{
    /// <summary>
    /// Summary description for CTest
    /// </summary>
    public class CTest : CPersistable
    {
        #region props
        /// <summary>
        /// Persisted amount held as decimal, unlike the double values in the report holders.
        /// </summary>
        public decimal Amount { get; set; }

        #endregion

    }
}
