/*
 * Exposes read-only system, document title, date, number and description values for logging.
 */
namespace Solvorio.Common
{
    public interface ILoggable
    {
        string LogSystem { get; }
        string LogDocTitle { get; }
        string LogDocDate { get; }
        long LogDocNo { get; }
        string LogDescription { get; }
    }
}
