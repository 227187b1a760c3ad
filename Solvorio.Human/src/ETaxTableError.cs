/*
 * Error codes for a tax table entry, with zero meaning no error.
 */
namespace Solvorio.Human
{
    public enum ETaxTableError { None = 0, InvalidToSalary = 1, InvalidTaxPercent = 2 }
}
