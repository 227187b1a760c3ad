using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Asset
{
    /// <summary>
    /// The items of an asset document, one for each combination of group, place, center, project and sub-ledger.
    /// </summary>
    public class CDocItemList
    {
        public List<CDocItem> Items { get; } = new List<CDocItem>();

        /// <summary>
        /// The item of the combination, added when there is none yet.
        /// </summary>
        public CDocItem AddUnique(CAssetGroup xGroup, CPlace xPlace, CCenter xCenter, CProject xProject, CSubSb xSubSb)
        {
            var item = Items.FirstOrDefault(x => same(x.Group, xGroup) && same(x.Place, xPlace) && same(x.Center, xCenter)
                && same(x.Project, xProject) && same(x.SubSb, xSubSb));
            if (item == null)
                Items.Add(item = new CDocItem(xGroup, xPlace, xCenter, xProject, xSubSb));
            return item;
        }

        private static bool same(IPersistable a, IPersistable b) => (a?.ID ?? 0) == (b?.ID ?? 0);
    }
}
