/*
 * Gives distribution sale documents a CBijak link they can read and set.
 */
namespace Solvorio.Distrib
{
    public interface IDistribSaleDoc
    {
        CBijak Bijak { get; set; }
    }
}
