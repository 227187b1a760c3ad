/*
 * Names the tax parameter lists; values run from zero in declaration order, so inserting or
 * reordering members shifts every later value.
 */
namespace Solvorio.Human
{
    public enum ETaxParam { PayerCharacterTypes, PayerLegalTypes, EmploymentTypes, StudyDegrees, ServiceTypes, TaxExemptions,
        /// <summary>
        /// TaxParam17 has value 8 because eight members precede it, so the number in its name is
        /// not its value.
        /// </summary>
        InsureTypes, Banks, TaxParam17, TaxParam18, TaxParam19, TaxParam20, TaxParam21, TaxParam22, TaxParam23, TaxParam24, TaxParam25,
        TaxParam26, TaxParam27, TaxParam28, TaxParam29, TaxParam30, TaxParam31, TaxParam32, TaxParam33, TaxParam34,
        Degrees, InsuranceTypes, EmploymentTypes2, WorkPlaces, ContractTypes, EmployeeStatuses, Furnitures, Vehicles,
        PaymentTypes, Banks2, ExemptionType, ServiceTypes2, EmploymentTypes3, WorkPlaces2, Exceptions, Countries }
}
