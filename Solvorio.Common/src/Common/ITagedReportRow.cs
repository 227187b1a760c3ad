/*
 * Gives a report row a single settable Taged flag.
 */
namespace Solvorio.Common
{
    public interface ITagedReportRow
    {
        bool Taged { get; set; }
    }
}
