/*
 * Error codes 1, 2 and 4; DuplicateCode is an alias of RepetitiveCode.
 */
namespace Solvorio.Human
{
    public enum EWageDebtTitleError { None = 0, InvalidCode = 1, InvalidTitle = 2, RepetitiveCode = 4, DuplicateCode = RepetitiveCode }
}
