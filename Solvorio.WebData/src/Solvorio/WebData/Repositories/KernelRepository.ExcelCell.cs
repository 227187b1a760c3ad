/*
 * Converts a 1-based column number into a view model key and returns that key's value as text.
 */
using System.Linq;
using Solvorio.Common;

namespace Solvorio.WebData.Repositories
{
    public partial class KernelRepository : IKernelRepository
    {
        #region Private methods for excel-importer

        internal static string GetCellValue(ViewModel vm, int colIndex)
        {
            // Column 1 reads the first key; positions outside the key range return an empty
            // string.
            if (colIndex - 1 < 0 || colIndex - 1 >= vm.Keys.Count) return "";
            return vm[vm.Keys.ElementAt(colIndex - 1)]?.ToString();
        }

        #endregion;
    }
}
