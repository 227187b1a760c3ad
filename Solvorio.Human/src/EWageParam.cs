/*
 * Names the wage parameters, from payer and employee classification to payer identity and two
 * confirmers' details, numbered from zero.
 */
using Solvorio.Common;

namespace Solvorio.Human
{
    public enum EWageParam { PayerCharacterType, PayerLegalType, EmploymentType, StudyDegree, ServiceType, TaxExemption, InsureType,
        FileNo, InsureName, PayerFName, PayerLName, PayerSSN, PayerCompanyName, PayerEconomicalCode, Confirmer1SSN, Confirmer1FName,
        Confirmer1LName, Confirmer1Title, Confirmer2SSN, Confirmer2FName, Confirmer2LName, Confirmer2Title, WorkPlace, ContractType,
        /// <summary>
        /// Bank2 is last, so its value is 28.
        /// </summary>
        EmployeeStatus, Furniture, Vehicle, PaymentType, Bank2
    }
}
