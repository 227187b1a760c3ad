/*
 * Report row carrying one comment text and its tagged flag.
 */
using Solvorio.Common;

namespace Solvorio.Purchase
{
    public class CRptGoodComments : ITagedReportRow
    {
        public string Text { get; set; }
        public bool Taged { get; set; }
    }
}
