/*
 * Adds a round amount, a landing discount and a forced drop to draft within a DBSession.
 */
using Solvorio.Common;

namespace Solvorio.Distrib
{
    public interface IDistribInvoice : IDistribSaleDoc
    {
        double RoundAmount { get; set; }
        double LandingDiscount { get; set; }
        void ForcedDownToDraft(DBSession dbs);
    }
}
