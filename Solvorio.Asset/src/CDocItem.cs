/*
 * Holds one aggregated posting row keyed by asset group and dimensions, with amount slots whose
 * meaning is set by the document that fills them.
 */
using Kernel=Solvorio.Kernel;
using Common=Solvorio.Common;

namespace Solvorio.Asset
{
    public class CDocItem
    {
        public CDocItem(CAssetGroup xGroup, Kernel.CPlace xPlace, Kernel.CCenter xCenter, Kernel.CProject xProject, Kernel.CSubSb xSubSb)
        {
            Group = xGroup;
            Place = xPlace;
            Center = xCenter;
            Project = xProject;
            SubSb = xSubSb;
        }
        public Solvorio.Kernel.CSubSb SubSb { get; set; }
        public CAssetGroup GroupLeaf { get; set; }
        public double Amount2 { get; set; }
        public double Amount3 { get; set; }
        public double Amount4 { get; set; }
        /// <summary>
        /// In the sale and waste documents, Amount holds accumulated depreciation and Amount2 cost;
        /// sale adds price in Amount3 and tax in Amount4. In depreciation, Amount and Amount2 hold
        /// monthly and re-evaluation depreciation.
        /// </summary>
        public double Amount { get; set; }
        public Kernel.CAccount Account { get; set; }
        public Kernel.CCenter Center { get; set; }
        public Kernel.CPlace Place { get; set; }
        public Kernel.CProject Project { get; set; }
        public CAssetGroup Group { get; set; }
    }
}
