  /*
   * Builds the filter conditions that choose which tax-report records are processed, and prepares
   * the Access database that receives the output. GetContractCondition limits records to the
   * current ContractID. PersonAlias maps each record type to the path of the person who owns it,
   * and GetPersonCondition filters that person by type, by tax-registration flag and by a person
   * set. MakeAccessConnection copies a template Access file to the output location and opens it
   * with one of two OLE DB providers. It then writes one row of owner details from CKernelMgr into
   * Moshakhasat and returns the connection closed.
   */
  using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using NHibernate;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        /// <summary>
        /// Return condition to match TTMSType instances to be processed
        /// </summary>
        private string GetContractCondition(Type xTTMSType)
        {
            // Any type not matched below keeps this empty condition, which places no contract
            // restriction on it.
            var xCond = "";
            if (xTTMSType == typeof(CTTMSRent))
            {
                // Rent records reach their contract through Rental, so the ID is compared on that
                // path.
                xCond = Condition.MakeNumeric("{0}.Rental.ID", ContractID);
            }
            else if (xTTMSType == typeof(CTTMSContractOut))
            {
                xCond = Condition.MakeNumeric("{0}.Contract.ID", ContractID);
            }
            else if (xTTMSType == typeof(CTTMSContractIn))
            {
                // When useContract is set, CTTMSContractIn gets no contract filter and the empty
                // string is returned.
                if (!useContract)
                {
                    xCond = Condition.MakeNumeric("{0}.Contract.ID", ContractID);
                }
            }
            return xCond;
        }

        /// <summary>
        /// In most of the objects, the ProjectContract ownership is by Person,
        /// But when the ttmsType is CTTMSContractIn and USE_CONTRACT is enabled,
        /// The ProjectContract ownership is THROUGH ContractExternalSide AS Person
        /// </summary>
        private static string PersonAlias(Type xTTMSType, bool useContract, string alias = "{0}")
        {
            // The default alias "{0}" stays in the returned path, so the result is a template. For
            // example, CTTMSRent gives "{0}.Rental.Person".
            if (xTTMSType == typeof(CTTMSRent))
            {
                return alias + ".Rental.Person";
            }
            else if (xTTMSType == typeof(CTTMSContractOut))
            {
                return alias + ".Contract.PersonSide";
            }
            else if (xTTMSType == typeof(CTTMSContractIn) && !useContract)
            {
                return alias + ".Contract.PersonSide";
            }
            else
            {
                // This branch also covers CTTMSContractIn when useContract is true, so it gives
                // "{0}.Person" rather than "{0}.Contract.PersonSide".
                return alias + ".Person";
            }
        }

        /// <summary>
        /// It is either PersonSide in CRent, CContractOut or any side in CContractIn
        /// </summary>
        /// <returns>condition</returns>
        private string GetPersonCondition(Type xTTMSType, bool useContract)
        {
            // The same alias feeds all three filters, so each one tests the owner path chosen for
            // this record type.
            var personAlias = PersonAlias(xTTMSType, useContract);

            // A PersonType of Nan (-1) and a null PersonHasTaxGov each mean that filter is skipped, so
            // null is passed in its place. In the HasTaxGov filter, isnull makes a missing flag
            // count as 0 (false).
            return Condition.Merge(
                PersonType == EPersonType.Nan ? null : Condition.MakeNumeric(personAlias + ".PersonType", (int)PersonType, false),
                PersonHasTaxGov == null ? null : Condition.MakeNumeric("isnull(" + personAlias + ".HasTaxGov, 0)", (bool)PersonHasTaxGov ? 1 : 0, false),
                Condition.MakeIn(personAlias, PersonCnd)
            );
        }


        /// <summary>
        /// The returned connection points at the copied file, not at ttmsSrcFile. The template is
        /// left unchanged.
        /// </summary>
        private static OleDbConnection MakeAccessConnection(FileInfo AccessFile, FileInfo ttmsSrcFile)
        {
            OleDbConnection conx;
            OleDbCommand command = null;
            #region Copy TTMS Access file content to output directory
            try
            {
                // FileInfo.CopyTo without the overwrite flag throws if AccessFile already exists,
                // so each run needs a fresh target path.
                ttmsSrcFile.CopyTo(AccessFile.FullName);
                // The Jet 4.0 provider is tried first. Any exception from Open switches to the ACE
                // 12.0 provider below.
                conx = new OleDbConnection(
                    "Provider = Microsoft.Jet.OLEDB.4.0; Data Source = " + AccessFile.FullName);
                try
                {
                    conx?.Open();
                }
                catch (Exception)
                {
                    conx = new OleDbConnection(
                        "Provider=Microsoft.ACE.OLEDB.12.0;" +
                        " Data Source = " + AccessFile.FullName);
                    // If the ACE provider also fails, the exception leaves this method, and the
                    // copied file stays on disk.
                    conx?.Open();
                }
            #endregion
            }
            finally
            {
                command?.Connection?.Close();
            }

            #region " Load Moshakhasat Table "
            try
            {
                var query = @" INSERT INTO Moshakhasat
                            ([companyNameField], [oldEconomicNoField], [newEconomicNoField], [nationalCodeField],
                            [taxPayerTypeField], [postalCodeField], [telCodeField], [telNoField], [faxNoField], [registrationNoField], [Address], 
                            [ShahrCode], [EdareKolCode],[UserName], [SabteNam],[MoadyName], [Tabeiat],[MobileNo]
                            ) VALUES
                            (@companyNameField, @oldEconomicNoField, @newEconomicNoField,@nationalCodeField,
                                @taxPayerTypeField , @postalCodeField , @telCodeField , @telNoField, @faxNoField, @registrationNoField,
                                @Address , @ShahrCode , @EdareKolCode ,@UserName ,@SabteNam,@MoadyName,@Tabeiat, @MobileNo
                                )";

                // OLE DB matches parameters by position, not by name. The Add calls below must
                // therefore follow the VALUES list order exactly.
                command = new OleDbCommand(query, conx);
                // Every parameter is added with a null placeholder, and its value is set by name
                // afterwards. This keeps the positional order fixed no matter which value is
                // assigned first.
                command.Parameters.AddWithValue("@companyNameField", null);
                command.Parameters.AddWithValue("@oldEconomicNoField", null);
                command.Parameters.AddWithValue("@newEconomicNoField", null);
                command.Parameters.AddWithValue("@nationalCodeField", null);
                command.Parameters.AddWithValue("@taxPayerTypeField", null);
                command.Parameters.AddWithValue("@postalCodeField", null);
                command.Parameters.AddWithValue("@telCodeField", null);
                command.Parameters.AddWithValue("@telNoField", null);
                command.Parameters.AddWithValue("@faxNoField", null);
                command.Parameters.AddWithValue("@registrationNoField", null);
                command.Parameters.AddWithValue("@Address", null);
                command.Parameters.AddWithValue("@ShahrCode", null);
                command.Parameters.AddWithValue("@EdareKolCode", null);
                command.Parameters.AddWithValue("@UserName", null);
                command.Parameters.AddWithValue("@SabteNam", null);
                command.Parameters.AddWithValue("@MoadyName", null);
                command.Parameters.AddWithValue("@Tabeiat", null);
                command.Parameters.AddWithValue("@MobileNo", null);

                // Each text value is cut to its column width by MaxLen, and a missing value
                // becomes an empty string rather than a null.
                command.Parameters["@companyNameField"].Value = CKernelMgr.OwnerName?.MaxLen(255) ?? "";
                command.Parameters["@oldEconomicNoField"].Value = CKernelMgr.OwnerOldEconomicalCode?.MaxLen(12) ?? "";
                command.Parameters["@newEconomicNoField"].Value = CKernelMgr.OwnerEconomicalCode?.MaxLen(20) ?? "";
                command.Parameters["@nationalCodeField"].Value = CKernelMgr.OwnerSSN?.MaxLen(11) ?? "";
                command.Parameters["@taxPayerTypeField"].Value = Convert.ToString(CKernelMgr.OwnerType);
                command.Parameters["@postalCodeField"].Value = CKernelMgr.OwnerPostalCode?.MaxLen(10) ?? "";
                command.Parameters["@telCodeField"].Value = CKernelMgr.OwnerTelCode?.MaxLen(10) ?? "";
                // Separator characters are removed before truncation, so the 50-character limit
                // applies to the cleaned number.
                command.Parameters["@telNoField"].Value = CKernelMgr.OwnerTel?.RemoveSeperatorChars()?.MaxLen(50) ?? "";
                command.Parameters["@faxNoField"].Value = CKernelMgr.OwnerFax?.RemoveSeperatorChars()?.MaxLen(50) ?? "";
                command.Parameters["@registrationNoField"].Value = CKernelMgr.OwnerRegisterNo?.MaxLen(13) ?? "";
                command.Parameters["@Address"].Value = CKernelMgr.OwnerAddress?.MaxLen(70) ?? "";

                var taxOfficeCode = 36;
                // Falls back to 36 when the office text does not parse. For example, "12" gives 12
                // and "abc" gives 36.
                if (!int.TryParse(CKernelMgr.OwnerTaxOffice, out taxOfficeCode)) taxOfficeCode = 36;
                command.Parameters["@EdareKolCode"].Value = taxOfficeCode;

                string shahrCode = "";
                // Only the returned city code is stored, after conversion to decimal.
                command.Parameters["@ShahrCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(CKernelMgr.OwnerState,
CKernelMgr.OwnerCity, ref shahrCode));

                command.Parameters["@UserName"].Value = CKernelMgr.OwnerTaxCode?.MaxLen(25) ?? "";

                command.Parameters["@SabteNam"].Value = CKernelMgr.OwnerTaxSignStatus.Val32();

                command.Parameters["@MoadyName"].Value = CKernelMgr.OwnerChiefName?.MaxLen(250) ?? "";
                command.Parameters["@Tabeiat"].Value = CKernelMgr.OwnerNationality;
                command.Parameters["@MobileNo"].Value = CKernelMgr.OwnerMobile?.RemoveSeperatorChars()?.MaxLen(11) ?? "";

                // Inserts exactly one row. The statement does not check whether the table already
                // holds one.
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Any failure in the insert is rethrown with a fixed prefix before the original
                // message. The original exception is kept as the inner exception.
                throw new Exception("اطلاعات شرکت ثبت نشد " + ex.Message, ex);
            }
            #endregion
            // Handed back closed: each chapter's writer opens it (Open on an open connection throws).
            conx.Close();
            return conx;
        }
    }
}
