/*
 * Delegate for computing a unit amount for a good and batch.
 */
using NHibernate;

namespace Solvorio.Good
{
    public delegate double CalcUnitAmount(ISession s, string date, int goodID, int batchID);
}
