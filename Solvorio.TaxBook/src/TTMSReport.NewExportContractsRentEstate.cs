/*
 * Checks, tidies and then exports four kinds of tax-report records (estate brokerage activities,
 * incoming contracts, outgoing contracts and rents) into a database file reached over OleDb. Each
 * FixAndValidate method walks a list, edits the records in place and raises two caller-owned error
 * flags, which it never lowers. In-place edits include clearing half-filled locations, truncating
 * text, stripping separators from phone and postal values, and flipping signs. The matching Export
 * method first hands the batch id to a named database routine, then inserts one row per record
 * through one reused parameterized command. It marks each record exported only after its insert
 * succeeds. A failing row sets ExportTTMSError and ends the batch, and the export methods read the
 * fields as the fix step leaves them.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using NHibernate.Linq;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Book;
using Solvorio.Person;
using System.Data.SqlClient;
using Solvorio.Resource;
using Solvorio.Treasury;
using NHibernate.Transform;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {

        /// <summary>
        /// Scans estate activity records and reports two kinds of trouble through the ref flags:
        /// person or location problems, and incomplete data. The flags start from the caller's
        /// values and are only ever set to true, so a true from an earlier check is kept. Records
        /// are repaired in place, so a later call to ExportEstateActivity on the same list sees the
        /// cleaned values.
        /// </summary>
        public void FixAndValidateEstateActivity(List<CTTMSEstateActivity> lstInvoices, ref bool personError,
            ref bool inComplateError)
        {
            // A lambda cannot capture ref parameters, so the flags are copied into locals here and
            // written back after the loop.
            bool hasPersonError = personError;
            bool hasInComplateError = inComplateError;
            lstInvoices.ForEach(x =>
            {
                // DetectEstateActivityPersonErrors decides the person-level problems; its result
                // can only raise the flag, never clear it.
                if (DetectEstateActivityPersonErrors(x))
                    hasPersonError = true;

                // The record is incomplete if any of these is missing: contract number, contract
                // date, state, city, address, main registered plaque or payment date. A
                // ContractType equal to AmlakMoameleh also counts as incomplete.
                if (x.ContractNo.Empty() ||
                    x.ContractDate.Empty() ||
                    x.ContractType == ECTTMSEstateActivityContractType.AmlakMoameleh ||
                    x.State.Empty() ||
                    x.City.Empty() ||
                    x.Address.Empty() ||
                    x.RegistedPlak.Empty() ||
                    x.PaymentDate.Empty())
                    hasInComplateError = true;

                // The city code is looked up only when both state and city are present. A lookup
                // result that converts to zero means the pair is not known and counts as a person
                // error.
                if ((!x.State.Empty()) && (!x.City.Empty()))
                {
                    string stateCode = "";
                    // stateCode is passed by ref only because GetTTMSCityCode requires it; this
                    // check ignores whatever it holds afterwards.
                    if (Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(x.State, x.City, ref stateCode)) == 0)
                        hasPersonError = true;
                }
                else
                {
                    // With only one of state and city present, both are blanked so the record
                    // carries neither half. The completeness check above has already flagged the
                    // missing one.
                    x.State = "";
                    x.City = "";
                }

                // Addresses are checked only when present. Under 10 characters is a person error,
                // over 80 is limited to 80 with MaxLen, and 10 to 80 characters pass unchanged.
                // For example, a 95-character address keeps its first 80 characters.
                if (!x.Address.Empty())
                {
                    if (x.Address.Length < 10)
                    {
                        hasPersonError = true;
                    }
                    else if (x.Address.Length > 80)
                    {
                        x.Address = x.Address.MaxLen(80);
                    }
                }

                // Person text fields are capped to fixed lengths, and null values become empty
                // strings: 80 for the address, 50 for company, first and last names. For example,
                // a 60-character LName is cut to 50.
                x.Person.Address = x.Person?.Address?.MaxLen(80) ?? "";
                x.Person.CompanyName = x.Person?.CompanyName?.MaxLen(50) ?? "";
                x.Person.FName = x.Person?.FName?.MaxLen(50) ?? "";
                x.Person.LName = x.Person?.LName?.MaxLen(50) ?? "";
                // Separator characters are removed from phone, mobile and postal code before the
                // cap, so the 20 or 10 character limit applies to the cleaned value.
                x.Person.Tel = x.Person?.Tel?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Person.Mobile = x.Person?.Mobile?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Person.PostalCode = x.Person?.PostalCode?.RemoveSeperatorChars().MaxLen(10) ?? "";
                // When no telephone remains after cleanup, the mobile number takes its place; Tel
                // can still end up empty if both are empty.
                if (x.Person?.Tel.Empty() == true)
                    x.Person.Tel = x.Person?.Mobile;

                // Returned items get a negative amount, so 5,000,000 becomes -5,000,000. Because
                // this edits the record itself, running the method twice on the same list would
                // restore the positive sign.
                if (x.IsReturned)
                    x.Amount *= -1;

                // The zero test comes after the sign flip; negation keeps zero at zero, so
                // returned records without an amount are flagged as well.
                if (x.Amount == 0)
                    hasInComplateError = true;
            });
            // Hand the accumulated flags back to the caller's variables.
            personError = hasPersonError;
            inComplateError = hasInComplateError;
        }

        /// <summary>
        /// Writes each estate activity as one row of tbl_InstituteSabt in the database named by
        /// accesssDbPath, which is used directly as the OleDb connection string. TTMSPID only goes
        /// to the UpdateTTMSPIDEstateActivity routine; no column of this table receives it. The
        /// first row that fails stops the export.
        /// </summary>
        public void ExportEstateActivity(List<CTTMSEstateActivity> lstInvoices, string accesssDbPath, ref int TTMSPID)
        {
            // Cleared at the start of each call, so the flag reports only this batch; the catch
            // block below is the only place that raises it.
            ExportTTMSError = false;
            // Runs before the connection is opened, so this routine is invoked even if opening the
            // file or any later insert fails.
            CSessionMgr.Run(
                    "UpdateTTMSPIDEstateActivity",
                    new CParameter("ExportEstateActivity_PID", TTMSPID)
                )
                .ExecScalar();

            // The using block disposes the connection; the finally below also closes it when an
            // insert throws.
            using (OleDbConnection cnn = new OleDbConnection(accesssDbPath))
            {
                // OleDb binds parameters by position, not by name, so the placeholders in VALUES
                // must stay in the same order as the Parameters.Add calls below. Placeholders also
                // pair with columns by position: for example @FileRelatedPID fills RelatedPID and
                // @BuildingID fills ShomareShenasaeee_Melk.
                CString sql =
                    "INSERT INTO tbl_InstituteSabt(AmlakMoameleh_TypeCode,ReportType,GharardadNumber,GharardadDate,AmlakMoaamelehType," +
                    "GharardadPrice,SabtiAmlak_CityCode,SabtiAmlak_StateCode,SabtiAmlak_Address,SabtiAmlak_PelakSabtiAsli," +
                    "SabtiAmlak_PelakSabtiFari,SabtiAmlak_BakhshSabti,GharardadAmount,MaliatArzeshAfzoodeh,MaliatMaksoore,SanadNO,SanadDate,PardakhtDate,RelatedPID," +
                    "ShomareShenasaeee_Melk,P_Type,P_TypeCode,P_Tabeiat,P_Name,P_LastNameSherkatName,P_Post,P_EconomicNO,P_NationalCode,P_Tell,P_Mobile,P_Address,P_PostCode," +
                    "SherkatName,P_FatherName,P_ShomarehShenasnameh,P_IssuePlace,AmlakMahal,AmlakCodePosti,AmlakAddress,BargashtType," +
                    "AmlakMoameleh_GharardadType,MozuType,GharardadSubject,GharardadExecuteDate,GharardadNaghdiPrice,TarikhePardakhtAghsat,GharardadMahanePrice) " +
                    "VALUES  (@InstituteSabt_TypeCode,@ReportType,@GharardadNumber,@GharardadDate,@InstituteSabt_Type,@InstituteSabt_PriceAmlak," +
                    "@CityCode,@StateCode,@SabtiAmlak_Address,@SabtiAmlak_PelakSabtiAsli,@SabtiAmlak_PelakSabtiFari,@SabtiAmlak_BakhshSabti,@GharardadAmount," +
                    "@MaliatArzeshAfzoodeh,@MaliatMaksoore,@SanadNO,@SanadDate,@DaryaftDate,@FileRelatedPID,@BuildingID,@InstituteSabt_P_Type,@InstituteSabt_P_TypeCode,@InstituteSabt_P_Tabeiat," +
                    "@InstituteSabt_P_Name,@InstituteSabt_P_LastNameSherkatName,@InstituteSabt_P_Post,@InstituteSabt_P_EconomicNO," +
                    "@InstituteSabt_P_NationalCode,@InstituteSabt_P_Tell,@InstituteSabt_P_Mobile,@InstituteSabt_P_Address,@InstituteSabt_P_PostCode,@BrokerCustomer_SherkatName,@BrokerCustomer_FatherName," +
                    "@BrokerCustomer_ShomarehShenasnameh,@BrokerCustomer_IssuePlace,@InstituteSabt_AmlakAddress,@InstituteSabt_AmlakCodePosti," +
                    "@InstituteSabt_AmlakPelaak,@BargashtType,@EstateActivity_Type,@EstateActivity_Subject,@EstateActivity_GharardadTitle," +
                    "@EstateActivity_ExecuteDate,@EstateActivity_AmountNaghdi,@EstateActivity_PayDate,@EstateActivity_Mahane)";
                // One command object serves every row; only the parameter values change from
                // record to record.
                OleDbCommand cmdInvoice = new OleDbCommand(sql, cnn);

                // Opened once for the whole batch rather than per record.
                cnn.Open();
                try
                {
                    cmdInvoice.Prepare();
                    // Each parameter is declared once with its OleDb type and, for text, its size.
                    // Examples are 100 characters for addresses, 50 for names and 10 for dates.
                    cmdInvoice.Parameters.Add("@InstituteSabt_TypeCode", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@ReportType", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@GharardadNumber", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@GharardadDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@InstituteSabt_Type", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@InstituteSabt_PriceAmlak", OleDbType.Currency);
                    cmdInvoice.Parameters.Add("@CityCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@StateCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@SabtiAmlak_Address", OleDbType.Char, 100);
                    cmdInvoice.Parameters.Add("@SabtiAmlak_PelakSabtiAsli", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@SabtiAmlak_PelakSabtiFari", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@SabtiAmlak_BakhshSabti", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@GharardadAmount", OleDbType.Double);
                    cmdInvoice.Parameters.Add("@MaliatArzeshAfzoodeh", OleDbType.Double);
                    cmdInvoice.Parameters.Add("@MaliatMaksoore", OleDbType.Single);
                    cmdInvoice.Parameters.Add("@SanadNO", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@SanadDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@DaryaftDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@FileRelatedPID", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@BuildingID", OleDbType.Char, 30);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_Type", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_TypeCode", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_Tabeiat", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_Name", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_LastNameSherkatName", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_Post", OleDbType.Char, 100);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_EconomicNO", OleDbType.Char, 20);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_NationalCode", OleDbType.Char, 15);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_Tell", OleDbType.Char, 20);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_Mobile", OleDbType.Char, 20);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_Address", OleDbType.Char, 100);
                    cmdInvoice.Parameters.Add("@InstituteSabt_P_PostCode", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@BrokerCustomer_SherkatName", OleDbType.Char, 100);
                    cmdInvoice.Parameters.Add("@BrokerCustomer_FatherName", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@BrokerCustomer_ShomarehShenasnameh", OleDbType.Char, 15);
                    cmdInvoice.Parameters.Add("@BrokerCustomer_IssuePlace", OleDbType.Char, 100);
                    cmdInvoice.Parameters.Add("@InstituteSabt_AmlakAddress", OleDbType.Char, 100);
                    cmdInvoice.Parameters.Add("@InstituteSabt_AmlakCodePosti", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@InstituteSabt_AmlakPelaak", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@BargashtType", OleDbType.Boolean);
                    cmdInvoice.Parameters.Add("@EstateActivity_Type", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@EstateActivity_Subject", OleDbType.Char, 30);
                    cmdInvoice.Parameters.Add("@EstateActivity_GharardadTitle", OleDbType.Char, 255);
                    cmdInvoice.Parameters.Add("@EstateActivity_ExecuteDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@EstateActivity_AmountNaghdi", OleDbType.Double);
                    cmdInvoice.Parameters.Add("@EstateActivity_PayDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@EstateActivity_Mahane", OleDbType.Double);

                    // Each record is inserted and then marked exported. An exception escapes
                    // ForEach, so the records after a failing one are neither written nor marked.
                    lstInvoices.ForEach(x =>
                    {
                        try
                        {
                            // The enum's integer value is shifted up by one, so a PersonType whose
                            // value is 0 is written as 1.
                            cmdInvoice.Parameters["@InstituteSabt_TypeCode"].Value =
                                (int)x.EstateActivity.Person.PersonType + 1;
                            cmdInvoice.Parameters["@ReportType"].Value = x.EstateActivityReportType;
                            cmdInvoice.Parameters["@GharardadNumber"].Value = x.EstateActivity.ContractNo;
                            cmdInvoice.Parameters["@GharardadDate"].Value = x.EstateActivity.ContractDate;
                            cmdInvoice.Parameters["@InstituteSabt_Type"].Value = x.EstateActivity.AgentType;
                            cmdInvoice.Parameters["@InstituteSabt_PriceAmlak"].Value = x.EstateActivity.BasePrice;
                            // Starts null and is passed by ref to the city lookup; whatever it
                            // holds afterwards is converted for the StateCode column.
                            string stateCode = null;

                            // Location codes come from the activity's state and city names. A pair
                            // the lookup cannot resolve gives zero, which
                            // FixAndValidateEstateActivity reports as a person error.
                            cmdInvoice.Parameters["@CityCode"].Value = Convert.ToDecimal(
                                CPersonMgr.GetTTMSCityCode(x.EstateActivity.State, x.EstateActivity.City,
                                    ref stateCode));
                            cmdInvoice.Parameters["@StateCode"].Value = Convert.ToDecimal(stateCode);
                            cmdInvoice.Parameters["@SabtiAmlak_Address"].Value = x.EstateActivity.Address;
                            cmdInvoice.Parameters["@SabtiAmlak_PelakSabtiAsli"].Value = x.EstateActivity.RegistedPlak;
                            cmdInvoice.Parameters["@SabtiAmlak_PelakSabtiFari"].Value =
                                x.EstateActivity.FarRegistedPlak;
                            cmdInvoice.Parameters["@SabtiAmlak_BakhshSabti"].Value =
                                x.EstateActivity.PartRegistration;
                            cmdInvoice.Parameters["@GharardadAmount"].Value = x.Amount;
                            cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = x.Tax;
                            cmdInvoice.Parameters["@MaliatMaksoore"].Value = x.TaxDeductionAmount;
                            cmdInvoice.Parameters["@SanadNO"].Value = x.DocNo;
                            cmdInvoice.Parameters["@SanadDate"].Value = x.DocDate;
                            cmdInvoice.Parameters["@DaryaftDate"].Value = x.PaymentDate;
                            cmdInvoice.Parameters["@FileRelatedPID"].Value = x.FileRelatedPID;
                            cmdInvoice.Parameters["@BuildingID"].Value = x.BuildingID;
                            // P_Type looks at the activity's own Person, while the fields after it
                            // use x.Person. Natural persons give 1 and every other type gives 3.
                            cmdInvoice.Parameters["@InstituteSabt_P_Type"].Value =
                                (x.EstateActivity.Person.PersonType == EPersonType.NaturalPerson) ? 1 : 3;
                            // For this code, natural persons give 1 and every other type gives 2.
                            cmdInvoice.Parameters["@InstituteSabt_P_TypeCode"].Value =
                                ((x.Person.PersonType == EPersonType.NaturalPerson) ? 1 : 2);
                            // Foreign persons are written as 2, all others as 1.
                            cmdInvoice.Parameters["@InstituteSabt_P_Tabeiat"].Value = x.Person.Foreign ? 2 : 1;
                            // Only natural persons get a first name; for any other type the
                            // first-name column is an empty string.
                            cmdInvoice.Parameters["@InstituteSabt_P_Name"].Value =
                                (x.Person.PersonType == EPersonType.NaturalPerson) ? x.Person?.FName : "";
                            // Natural persons supply LName and other types supply the full Name. A
                            // company record therefore writes its Name here and an empty first
                            // name above.
                            cmdInvoice.Parameters["@InstituteSabt_P_LastNameSherkatName"].Value =
                                (x.Person.PersonType == EPersonType.NaturalPerson)
                                    ? x.Person?.LName
                                    : x.Person?.Name;
                            // Written as an empty string for every row. The same holds for the
                            // four broker-customer fields and the plaque field further down.
                            cmdInvoice.Parameters["@InstituteSabt_P_Post"].Value = "";
                            cmdInvoice.Parameters["@InstituteSabt_P_EconomicNO"].Value = x.Person.EconomicalCode;
                            cmdInvoice.Parameters["@InstituteSabt_P_NationalCode"].Value = x.Person?.SSN;
                            cmdInvoice.Parameters["@InstituteSabt_P_Tell"].Value = x.Person.Tel;
                            cmdInvoice.Parameters["@InstituteSabt_P_Mobile"].Value = x.Person.Mobile;
                            cmdInvoice.Parameters["@InstituteSabt_P_Address"].Value = x.Person.Address;
                            cmdInvoice.Parameters["@InstituteSabt_P_PostCode"].Value = x.Person.PostalCode;
                            cmdInvoice.Parameters["@BrokerCustomer_SherkatName"].Value = "";
                            cmdInvoice.Parameters["@BrokerCustomer_FatherName"].Value = "";
                            cmdInvoice.Parameters["@BrokerCustomer_ShomarehShenasnameh"].Value = "";
                            cmdInvoice.Parameters["@BrokerCustomer_IssuePlace"].Value = "";
                            cmdInvoice.Parameters["@InstituteSabt_AmlakAddress"].Value = x.EstateActivity.Address;
                            cmdInvoice.Parameters["@InstituteSabt_AmlakCodePosti"].Value =
                                x.EstateActivity.PostalCode;
                            cmdInvoice.Parameters["@InstituteSabt_AmlakPelaak"].Value = "";
                            // BargashtType carries the returned flag, matching the negative Amount
                            // that FixAndValidateEstateActivity gave returned records.
                            cmdInvoice.Parameters["@BargashtType"].Value = x.IsReturned;
                            cmdInvoice.Parameters["@EstateActivity_Type"].Value = x.EstateActivity.ContractType;
                            // Fixed subject text, the same for every row.
                            cmdInvoice.Parameters["@EstateActivity_Subject"].Value = "مشاوره و مداخله";
                            cmdInvoice.Parameters["@EstateActivity_GharardadTitle"].Value =
                                x.EstateActivity.ContractTitle;
                            cmdInvoice.Parameters["@EstateActivity_ExecuteDate"].Value =
                                x.EstateActivity.ExecuteDate;
                            cmdInvoice.Parameters["@EstateActivity_AmountNaghdi"].Value =
                                x.EstateActivity.ConfimedBillAmount;
                            cmdInvoice.Parameters["@EstateActivity_PayDate"].Value = x.EstateActivity.PaymentDate;
                            cmdInvoice.Parameters["@EstateActivity_Mahane"].Value = x.EstateActivity.FixedFees;
                            // Runs the insert with the values just assigned; every parameter of
                            // this command is set for each record before it runs.
                            cmdInvoice.ExecuteNonQuery();
                        }
                        catch (Exception Error)
                        {
                            // Any failure while filling or inserting this row sets the error flag
                            // and rethrows. The new message is a fixed prefix, the record's
                            // PersonName and the inner message, and the original exception is kept
                            // as InnerException.
                            ExportTTMSError = true;
                            throw new Exception("اطلاعات در فايل اكسس ثبت نشد : " + x.PersonName + ": " + Error.Message, Error);
                        }

                        // Marking runs outside the try and only after a successful insert. A
                        // failure here is therefore not wrapped and does not set ExportTTMSError,
                        // and rows already inserted stay in the file either way.
                        CSessionMgr.Run(
                                "SetContractExported",
                                new CParameter("ActivityContract_PID", x.EstateActivity.PID)
                            )
                            .ExecScalar();
                    });
                }
                finally
                {
                    // Closes the connection whether the loop finished or threw.
                    cnn.Close();
                }
            }
        }

        /// <summary>
        /// Checks incoming contracts with the same pattern as the estate version: person or
        /// location problems and incomplete data raise the ref flags, and records are trimmed and
        /// adjusted in place. Location and address checks apply to the contract's PersonSide, while
        /// the length capping applies to x.Person.
        /// </summary>
        public void FixAndValidateContractIn(List<CTTMSContractIn> lstInvoices, ref bool personError,
            ref bool inComplateError)
        {
            // Locals stand in for the ref flags, which the lambda below cannot capture.
            bool hasPersonError = personError;
            bool hasInComplateError = inComplateError;
            lstInvoices.ForEach(x =>
            {
                // DetectContractInPersonErrors supplies the person-level result; it can only raise
                // the flag.
                if (DetectContractInPersonErrors(x))
                    hasPersonError = true;

                // A PersonSide whose ContractType is Construction always counts as incomplete
                // here.
                if (x.ContractObj.PersonSide.ContractType == EPersonSideContractType.Construction)
                    hasInComplateError = true;

                // Incomplete when contract number, date, title or confirmed bill date is missing,
                // or when ShortReportType is NotSupported. It is also incomplete when base price,
                // confirmed pure bill amount or deal value is zero, or when the counterparty lacks
                // city, state, address or postal code.
                if (x.ContractObj.ContractNo.Empty() ||
                    x.ContractObj.ContractDate.Empty() ||
                    x.ShortReportType == EShortReportType.NotSupported ||
                    x.ContractObj.Title.Empty() ||
                    x.ContractObj.PriceBase == 0 ||
                    x.ConfimedPureBillAmount == 0 ||
                    x.DealValue == 0 ||
                    x.ContractObj.PersonSide.City.Empty() ||
                    x.ContractObj.PersonSide.State.Empty() ||
                    x.ContractObj.PersonSide.Address.Empty() ||
                    x.ContractObj.PersonSide.PostalCode.Empty() ||
                    x.ContractObj.ConfirmedBillDate.Empty())
                    hasInComplateError = true;

                // Only a full state and city pair is resolved; a lookup result of zero marks a
                // person error.
                if (!x.ContractObj.PersonSide.City.Empty() && (!x.ContractObj.PersonSide.State.Empty()))
                {
                    string stateCode = "";
                    if (Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(x.ContractObj.PersonSide.State,
                        x.ContractObj.PersonSide.City, ref stateCode)) == 0)
                        hasPersonError = true;
                }
                else
                {
                    // A half-filled location is wiped so neither part reaches the export.
                    x.ContractObj.PersonSide.City = "";
                    x.ContractObj.PersonSide.State = "";
                }

                // Counterparty address rule: under 10 characters is a person error, over 80 is
                // limited to 80, and an empty address skips both.
                if (!x.ContractObj.PersonSide.Address.Empty())
                {
                    if (x.ContractObj.PersonSide.Address.Length < 10)
                    {
                        hasPersonError = true;
                    }
                    else if (x.ContractObj.PersonSide.Address.Length > 80)
                    {
                        x.ContractObj.PersonSide.Address = x.ContractObj.PersonSide.Address.MaxLen(80);
                    }
                }

                // Caps x.Person's address at 80, names at 50, phones at 20 and postal code at 10.
                // Phone and postal values have separators removed first.
                x.Person.Address = x.Person?.Address.MaxLen(80) ?? "";
                x.Person.CompanyName = x.Person?.CompanyName.MaxLen(50) ?? "";
                x.Person.FName = x.Person?.FName.MaxLen(50) ?? "";
                x.Person.LName = x.Person?.LName.MaxLen(50) ?? "";
                x.Person.Tel = x.Person?.Tel.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Person.Mobile = x.Person?.Mobile.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Person.PostalCode = x.Person?.PostalCode.RemoveSeperatorChars().MaxLen(10) ?? "";
                // Falls back to the mobile number when the telephone ends up empty.
                if (x.Person?.Tel.Empty() == true)
                    x.Person.Tel = x.Person?.Mobile;

                // Only Amount is negated here for returned contracts; ExportContractIn negates the
                // bill, deduction, tax and toll figures itself.
                if (x.IsReturned)
                    x.Amount *= -1;

                // Flagged only when both Amount and ConfimedPureBillAmount are zero.
                if ((x.Amount == 0) && (x.ConfimedPureBillAmount == 0))
                    hasInComplateError = true;
            });
            // Hand the accumulated flags back to the caller.
            personError = hasPersonError;
            inComplateError = hasInComplateError;
        }

        /// <summary>
        /// Inserts each incoming contract as a row of tbl_Gharardadha. Besides being passed to
        /// UpdateTTMSPIDContractIn, TTMSPID is written into each row's ENTRYPID column.
        /// </summary>
        public void ExportContractIn(List<CTTMSContractIn> lstInvoices, string accesssDbPath, ref int TTMSPID)
        {
            // Reset so the flag reports failures of this call only.
            ExportTTMSError = false;
            // Invoked before any work on the file, so it runs even when the file cannot be opened.
            CSessionMgr.Run(
                    "UpdateTTMSPIDContractIn",
                    new CParameter("ExportContractIn_PID", TTMSPID)
                )
                .ExecScalar();

            using (OleDbConnection objConn = new OleDbConnection(accesssDbPath))
            {
                // Placeholders bind by position. @CityCode and @StateCode fill K_CityCode and
                // K_StateCode, and @TTMSPID fills ENTRYPID, because they sit in those places in
                // the list.
                string strSql = "INSERT INTO tbl_Gharardadha" +
                                "(K_TypeCode, ReportType, GharardadNumber, GharardadDate, GharardadSubject, TotalPrice, " +
                                "SuratVaziatNumber, SuratVaziatDate, Nakhales, KhalesPrice, DaryaftDate, MaliatMaksooreh, " +
                                "MaliatArzeshAfzoodeh, AvarezArzeshAfzoodeh, SayerAvarez, K_Tabeiat, K_Name, K_LastNameSherkatName, " +
                                "K_EconomicNO, K_NationalCode, SanadNO, SanadDate, " +
                                "K_Tell, K_CityCode, K_StateCode, K_Address, K_PostCode, BargashtType,ENTRYPID) " +
                                "VALUES (@K_TypeCode, @ReportType, @GharardadNumber, @GharardadDate, @GharardadSubject, @TotalPrice, " +
                                "@SuratVaziatNumber, @SuratVaziatDate, @Nakhales, @KhalesPrice, @DaryaftDate, @MaliatMaksooreh, " +
                                "@MaliatArzeshAfzoodeh, @AvarezArzeshAfzoodeh, @SayerAvarez, @K_Tabeiat, @K_Name, @K_LastNameSherkatName, " +
                                "@K_EconomicNO, @K_NationalCode, @SanadNO, @SanadDate, " +
                                "@K_Tell, @CityCode, @StateCode, @K_Address, @K_PostCode, @BargashtType,@TTMSPID)";
                // A single command is reused for the whole batch.
                OleDbCommand cmdInvoice = new OleDbCommand(strSql, objConn);

                objConn.Open();
                try
                {
                    cmdInvoice.Prepare();
                    cmdInvoice.Parameters.Add("@K_TypeCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@ReportType", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@GharardadNumber", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@GharardadDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@GharardadSubject", OleDbType.Char, 255);
                    cmdInvoice.Parameters.Add("@TotalPrice", OleDbType.Currency);
                    cmdInvoice.Parameters.Add("@SuratVaziatNumber", OleDbType.Char, 30);
                    cmdInvoice.Parameters.Add("@SuratVaziatDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@Nakhales", OleDbType.Single);
                    cmdInvoice.Parameters.Add("@KhalesPrice", OleDbType.Single);
                    cmdInvoice.Parameters.Add("@DaryaftDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@MaliatMaksooreh", OleDbType.Currency);
                    cmdInvoice.Parameters.Add("@MaliatArzeshAfzoodeh", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@AvarezArzeshAfzoodeh", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@SayerAvarez", OleDbType.Currency);
                    cmdInvoice.Parameters.Add("@K_Tabeiat", OleDbType.UnsignedSmallInt);
                    cmdInvoice.Parameters.Add("@K_Name", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@K_LastNameSherkatName", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@K_EconomicNO", OleDbType.Char, 20);
                    cmdInvoice.Parameters.Add("@K_NationalCode", OleDbType.Char, 15);
                    cmdInvoice.Parameters.Add("@SanadNO", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@SanadDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@K_Tell", OleDbType.Char, 20);
                    cmdInvoice.Parameters.Add("@CityCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@StateCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@K_Address", OleDbType.Char, 100);
                    cmdInvoice.Parameters.Add("@K_PostCode", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@BargashtType", OleDbType.Boolean);
                    // The batch id is assigned once here; the loop never touches this parameter,
                    // so each inserted row carries the same ENTRYPID.
                    cmdInvoice.Parameters.Add("@TTMSPID", OleDbType.Integer).Value = TTMSPID;

                    // For each record: negate figures for returns, fill the parameters, insert,
                    // then mark exported. The first failure ends the loop.
                    lstInvoices.ForEach(x =>
                    {
                        try
                        {
                            // Returned contracts are written with negative bill, deduction, tax,
                            // toll and other-toll values, so a Tax of 900 is exported as -900.
                            // These are edits to the record, so exporting the same objects again
                            // would flip them back.
                            if (x.IsReturned)
                            {
                                x.ConfimedBillAmount *= -1;
                                x.Deductible *= -1;
                                x.Tax *= -1;
                                x.Toll *= -1;
                                x.OtherToll *= -1;
                            }

                            // Legal persons are coded 2 and every other type 1.
                            cmdInvoice.Parameters["@K_TypeCode"].Value =
                                (x.ContractObj.PersonSide.PersonType == EPersonType.LegalPerson) ? 2 : 1;
                            cmdInvoice.Parameters["@ReportType"].Value = x.ContractReportType;
                            cmdInvoice.Parameters["@GharardadNumber"].Value = x.ContractObj.ContractNo;
                            cmdInvoice.Parameters["@GharardadDate"].Value = x.ContractObj.ContractDate;
                            cmdInvoice.Parameters["@GharardadSubject"].Value = x.ContractObj.Title;
                            cmdInvoice.Parameters["@TotalPrice"].Value = x.ContractObj.ContractAmount;
                            // Null bill number, bill date and bill confirm date are sent as empty
                            // strings.
                            cmdInvoice.Parameters["@SuratVaziatNumber"].Value = x.BillNo ?? "";
                            cmdInvoice.Parameters["@SuratVaziatDate"].Value = x.BillDate ?? "";
                            // The amounts are passed in string form and left to the provider to
                            // convert to the declared Single or Currency type.
                            cmdInvoice.Parameters["@Nakhales"].Value = x.ConfimedBillAmount.ToString() ?? "";
                            cmdInvoice.Parameters["@KhalesPrice"].Value = x.ConfimedPureBillAmount.ToString() ?? "";
                            cmdInvoice.Parameters["@DaryaftDate"].Value = x.ContractBillConfrimDate ?? "";
                            cmdInvoice.Parameters["@MaliatMaksooreh"].Value = x.Deductible.ToString() ?? "";
                            // Tax is cast to int before formatting, which truncates toward zero:
                            // 900.75 becomes "900" and -900.75 becomes "-900".
                            cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = ((int)x.Tax).ToString();
                            // A toll whose integer part is zero is sent as an empty string,
                            // otherwise as its truncated integer. So 0.4 gives "" and 15.9 gives
                            // "15".
                            cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value =
                                (int)x.Toll == 0 ? "" : ((int)x.Toll).ToString();
                            cmdInvoice.Parameters["@SayerAvarez"].Value = x.OtherToll.ToString() ?? "";

                            // Foreign counterparties are 2, all others 1.
                            cmdInvoice.Parameters["@K_Tabeiat"].Value = x.ContractObj.PersonSide.Foreign ? 2 : 1;
                            // Natural persons give FName and other types an empty string; a null
                            // FName is sent as a single space rather than an empty string.
                            cmdInvoice.Parameters["@K_Name"].Value =
                                ((x.ContractObj.PersonSide.PersonType == EPersonType.NaturalPerson)
                                    ? x.ContractObj.PersonSide?.FName
                                    : "") ?? " ";
                            // Natural persons give LName, other types Name; a null result is sent
                            // as a single space.
                            cmdInvoice.Parameters["@K_LastNameSherkatName"].Value =
                                ((x.ContractObj.PersonSide.PersonType == EPersonType.NaturalPerson)
                                    ? x.ContractObj.PersonSide?.LName
                                    : x.ContractObj.PersonSide?.Name) ?? " ";
                            // A null economic code, like a null national code below, is sent as an
                            // empty string.
                            cmdInvoice.Parameters["@K_EconomicNO"].Value =
                                x.ContractObj.PersonSide.EconomicalCode ?? "";
                            cmdInvoice.Parameters["@K_NationalCode"].Value = x.ContractObj.PersonSide.SSN ?? "";
                            cmdInvoice.Parameters["@SanadNO"].Value = x.DocNo;
                            cmdInvoice.Parameters["@SanadDate"].Value = x.DocDate ?? "";
                            cmdInvoice.Parameters["@K_Tell"].Value = x.ContractObj.PersonSide.Tel;
                            string stateCode = null;

                            // City and state codes are looked up from the counterparty's names for
                            // every row. stateCode starts null and is read after the call.
                            cmdInvoice.Parameters["@CityCode"].Value = Convert.ToDecimal(
                                CPersonMgr.GetTTMSCityCode(x.ContractObj.PersonSide.State,
                                    x.ContractObj.PersonSide.City, ref stateCode));
                            cmdInvoice.Parameters["@StateCode"].Value = Convert.ToDecimal(stateCode);
                            cmdInvoice.Parameters["@K_Address"].Value = x.ContractObj.PersonSide.Address;
                            cmdInvoice.Parameters["@K_PostCode"].Value = x.ContractObj.PersonSide.PostalCode;
                            cmdInvoice.Parameters["@BargashtType"].Value = x.IsReturned;

                            // Insert the row; every parameter of this command is assigned for each
                            // record before this call.
                            cmdInvoice.ExecuteNonQuery();
                        }
                        catch (Exception Error)
                        {
                            // Failure: set the flag and rethrow with the person name added. This
                            // record is not marked exported.
                            ExportTTMSError = true;
                            throw new Exception("اطلاعات در فايل اكسس ثبت نشد : " + x.PersonName + ": " +
                                                Error.Message, Error);
                        }

                        // Marks the contract by ContractObj.PID through SetContractExported, and
                        // only after its row was inserted.
                        CSessionMgr.Run(
                                "SetContractExported",
                                new CParameter("ContractIn_PID", x.ContractObj.PID)
                            )
                            .ExecScalar();
                    });
                }
                finally
                {
                    // Close the connection on both success and failure.
                    objConn.Close();
                }
            }
        }

        /// <summary>
        /// Checks outgoing contracts the same way as incoming ones, with two differences. A
        /// PersonSide ContractType of Service, rather than Construction, counts as incomplete, and
        /// neither DealValue nor ShortReportType is checked.
        /// </summary>
        public void FixAndValidateContractOut(List<CTTMSContractOut> lstInvoices, ref bool personError,
            ref bool inComplateError)
        {
            // Locals replace the ref flags, which cannot be captured by the lambda.
            bool hasPersonError = personError;
            bool hasInComplateError = inComplateError;
            lstInvoices.ForEach(x =>
            {
                // DetectContractOutPersonErrors supplies the person-level result.
                if (DetectContractOutPersonErrors(x))
                    hasPersonError = true;

                // Service contracts are always counted as incomplete here.
                if (x.Contract.PersonSide.ContractType == EPersonSideContractType.Service)
                    hasInComplateError = true;

                // Incomplete when number, date, title, confirmed bill date, or any part of the
                // counterparty's state, city, address or postal code is missing. Also incomplete
                // when base price or confirmed pure bill amount is zero.
                if (x.Contract.ContractNo.Empty() || x.Contract.ContractDate.Empty() ||
                    x.Contract.Title.Empty() || x.Contract.PriceBase == 0 ||
                    x.ConfimedPureBillAmount == 0 ||
                    x.Contract.PersonSide.State.Empty() ||
                    x.Contract.PersonSide.City.Empty() || x.Contract.PersonSide.Address.Empty() ||
                    x.Contract.PersonSide.PostalCode.Empty() ||
                    x.Contract.ConfirmedBillDate.Empty())
                    hasInComplateError = true;

                // Resolve the counterparty's city only when both names are present; zero means an
                // unknown pair and a person error.
                if ((!x.Contract.PersonSide.City.Empty()) && (!x.Contract.PersonSide.State.Empty()))
                {
                    string stateCode = "";
                    if (Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(x.Contract.PersonSide.State,
                        x.Contract.PersonSide.City, ref stateCode)) == 0)
                        hasPersonError = true;
                }
                else
                {
                    // Clear both halves of a partial location.
                    x.Contract.PersonSide.City = "";
                    x.Contract.PersonSide.State = "";
                }

                // Addresses under 10 characters are person errors; those over 80 are limited to
                // 80.
                if (!x.Contract.PersonSide.Address.Empty())
                {
                    if (x.Contract.PersonSide.Address.Length < 10)
                    {
                        hasPersonError = true;
                    }
                    else if (x.Contract.PersonSide.Address.Length > 80)
                    {
                        x.Contract.PersonSide.Address = x.Contract.PersonSide.Address.MaxLen(80);
                    }
                }

                // Cap x.Person's text fields, cleaning separators from phone and postal values
                // first; null values become empty strings.
                x.Person.Address = x.Person?.Address.MaxLen(80) ?? "";
                x.Person.CompanyName = x.Person?.CompanyName.MaxLen(50) ?? "";
                x.Person.FName = x.Person?.FName.MaxLen(50) ?? "";
                x.Person.LName = x.Person?.LName.MaxLen(50) ?? "";
                x.Person.Tel = x.Person?.Tel.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Person.Mobile = x.Person?.Mobile.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Person.PostalCode = x.Person?.PostalCode.RemoveSeperatorChars().MaxLen(10) ?? "";
                // Use the mobile number when the telephone is empty after cleanup.
                if (x.Person?.Tel.Empty() == true)
                    x.Person.Tel = x.Person?.Mobile;

                // Returned contracts get a negative Amount; the other figures are negated during
                // export.
                if (x.IsReturned)
                    x.Amount *= -1;

                // Incomplete only when Amount and ConfimedPureBillAmount are both zero.
                if ((x.Amount == 0) && (x.ConfimedPureBillAmount == 0))
                    hasInComplateError = true;
            });
            // Copy the results back to the caller.
            personError = hasPersonError;
            inComplateError = hasInComplateError;
        }

        /// <summary>
        /// Inserts outgoing contracts into tbl_GharardadForoosh with the same flow as
        /// ExportContractIn. This table has no ReportType column, and the bill confirm date goes to
        /// PardakhtDate instead of DaryaftDate.
        /// </summary>
        public void ExportContractOut(List<CTTMSContractOut> lstInvoices, string accesssDbPath, ref int TTMSPID)
        {
            // Cleared per call; only the catch below sets it.
            ExportTTMSError = false;
            // Runs before the connection opens, so it is invoked even if the export then fails.
            CSessionMgr.Run(
                    "UpdateTTMSPIDContractOut",
                    new CParameter("ExportContractOut_PID", TTMSPID)
                )
                .ExecScalar();

            using (OleDbConnection cnn = new OleDbConnection(accesssDbPath))
            {
                // Placeholders pair with columns and parameters by position. @P_TypeCode fills
                // TypeCode, @P_Tabeiat fills Tabeiat, and @TTMSPID fills ENTRYPID.
                string strSql =
                    "INSERT INTO tbl_GharardadForoosh (TypeCode,GharardadNumber,GharardadDate,GharardadSubject,TotalPrice,SuratVaziatNumber,SuratVaziatDate,Nakhales,KhalesPrice,PardakhtDate,MaliatMaksooreh,MaliatArzeshAfzoodeh,AvarezArzeshAfzoodeh,SayerAvarez,Tabeiat,Name,LastNameSherkatName,EconomicNO,NationalCode,SanadNO,SanadDate,Tell,CityCode,StateCode,Address,PostCode,BargashtType,ENTRYPID) " +
                    "VALUES (@P_TypeCode,@GharardadNumber,@GharardadDate,@GharardadSubject,@TotalPrice,@SuratVaziatNumber,@SuratVaziatDate,@Nakhales,@KhalesPrice,@PardakhtDate,@MaliatMaksooreh,@MaliatArzeshAfzoodeh,@AvarezArzeshAfzoodeh,@SayerAvarez,@P_Tabeiat,@P_Name,@P_LastNameSherkatName,@P_EconomicNO,@P_NationalCode,@SanadNO,@SanadDate,@P_Tell,@CityCode,@StateCode,@P_Address,@P_PostCode,@BargashtType,@TTMSPID)";
                OleDbCommand cmdInvoice = new OleDbCommand(strSql, cnn);

                cnn.Open();
                try
                {
                    cmdInvoice.Prepare();
                    cmdInvoice.Parameters.Add("@P_TypeCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@GharardadNumber", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@GharardadDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@GharardadSubject", OleDbType.Char, 255);
                    cmdInvoice.Parameters.Add("@TotalPrice", OleDbType.Currency);
                    cmdInvoice.Parameters.Add("@SuratVaziatNumber", OleDbType.Char, 30);
                    cmdInvoice.Parameters.Add("@SuratVaziatDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@Nakhales", OleDbType.Single);
                    cmdInvoice.Parameters.Add("@KhalesPrice", OleDbType.Single);
                    cmdInvoice.Parameters.Add("@PardakhtDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@MaliatMaksooreh", OleDbType.Currency);
                    cmdInvoice.Parameters.Add("@MaliatArzeshAfzoodeh", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@AvarezArzeshAfzoodeh", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@SayerAvarez", OleDbType.Currency);
                    cmdInvoice.Parameters.Add("@P_Tabeiat", OleDbType.UnsignedSmallInt);
                    cmdInvoice.Parameters.Add("@P_Name", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@P_LastNameSherkatName", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@P_EconomicNO", OleDbType.Char, 20);
                    cmdInvoice.Parameters.Add("@P_NationalCode", OleDbType.Char, 15);
                    cmdInvoice.Parameters.Add("@SanadNO", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@SanadDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@P_Tell", OleDbType.Char, 20);
                    cmdInvoice.Parameters.Add("@CityCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@StateCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@P_Address", OleDbType.Char, 100);
                    cmdInvoice.Parameters.Add("@P_PostCode", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@BargashtType", OleDbType.Boolean);
                    // Set once for the batch; each row gets the same ENTRYPID.
                    cmdInvoice.Parameters.Add("@TTMSPID", OleDbType.Integer).Value = TTMSPID;

                    // Insert each record, then mark it exported; an exception ends the loop at
                    // that record.
                    lstInvoices.ForEach(x =>
                    {
                        try
                        {
                            // Returned contracts are exported with bill, deduction, tax, toll and
                            // other-toll values negated on the record itself, so 250 becomes -250.
                            if (x.IsReturned)
                            {
                                x.ConfimedBillAmount *= -1;
                                x.Deductible *= -1;
                                x.Tax *= -1;
                                x.Toll *= -1;
                                x.OtherToll *= -1;
                            }

                            // Legal persons are coded 2 and all other types 1.
                            cmdInvoice.Parameters["@P_TypeCode"].Value =
                                (x.Contract.PersonSide.PersonType == EPersonType.LegalPerson) ? 2 : 1;
                            cmdInvoice.Parameters["@GharardadNumber"].Value = x.Contract.ContractNo;
                            cmdInvoice.Parameters["@GharardadDate"].Value = x.Contract.ContractDate;
                            cmdInvoice.Parameters["@GharardadSubject"].Value = x.Contract.Title;
                            cmdInvoice.Parameters["@TotalPrice"].Value = x.Contract.ContractAmount;
                            cmdInvoice.Parameters["@SuratVaziatNumber"].Value = x.BillNo ?? "";
                            cmdInvoice.Parameters["@SuratVaziatDate"].Value = x.BillDate ?? "";
                            // Amounts are sent in string form for the provider to convert to the
                            // declared type.
                            cmdInvoice.Parameters["@Nakhales"].Value = x.ConfimedBillAmount.ToString() ?? "";
                            cmdInvoice.Parameters["@KhalesPrice"].Value = x.ConfimedPureBillAmount.ToString() ?? "";
                            // The bill confirm date fills PardakhtDate; null becomes an empty
                            // string.
                            cmdInvoice.Parameters["@PardakhtDate"].Value = x.ContractBillConfrimDate ?? "";
                            cmdInvoice.Parameters["@MaliatMaksooreh"].Value = x.Deductible.ToString() ?? "";
                            // Tax is truncated to an integer before formatting, so 120.9 gives
                            // "120".
                            cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = ((int)x.Tax).ToString();
                            // A toll with integer part zero is sent as an empty string, otherwise
                            // as its truncated integer text.
                            cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value =
                                (int)x.Toll == 0 ? "" : ((int)x.Toll).ToString();
                            cmdInvoice.Parameters["@SayerAvarez"].Value = x.OtherToll.ToString() ?? "";
                            cmdInvoice.Parameters["@P_Tabeiat"].Value = x.Contract.PersonSide.Foreign ? 2 : 1;
                            // Natural persons give FName, other types an empty string, and a null
                            // name a single space.
                            cmdInvoice.Parameters["@P_Name"].Value =
                                ((x.Contract.PersonSide.PersonType == EPersonType.NaturalPerson)
                                    ? x.Contract.PersonSide?.FName
                                    : "") ?? " ";
                            // Natural persons give LName, other types Name, and null a single
                            // space.
                            cmdInvoice.Parameters["@P_LastNameSherkatName"].Value =
                                ((x.Contract.PersonSide.PersonType == EPersonType.NaturalPerson)
                                    ? x.Contract.PersonSide?.LName
                                    : x.Contract.PersonSide?.Name) ?? " ";
                            cmdInvoice.Parameters["@P_EconomicNO"].Value = x.Contract.PersonSide.EconomicalCode ?? "";
                            cmdInvoice.Parameters["@P_NationalCode"].Value = x.Contract.PersonSide.SSN ?? "";
                            cmdInvoice.Parameters["@SanadNO"].Value = x.DocNo;
                            cmdInvoice.Parameters["@SanadDate"].Value = x.DocDate ?? "";
                            cmdInvoice.Parameters["@P_Tell"].Value = x.Contract.PersonSide.Tel;
                            string stateCode = null;

                            // The counterparty's state and city names are turned into codes for
                            // each row, with stateCode read after the lookup.
                            cmdInvoice.Parameters["@CityCode"].Value = Convert.ToDecimal(
                                CPersonMgr.GetTTMSCityCode(x.Contract.PersonSide.State, x.Contract.PersonSide.City,
                                    ref stateCode));
                            cmdInvoice.Parameters["@StateCode"].Value = Convert.ToDecimal(stateCode);
                            cmdInvoice.Parameters["@P_Address"].Value = x.Contract.PersonSide.Address;
                            cmdInvoice.Parameters["@P_PostCode"].Value = x.Contract.PersonSide.PostalCode;
                            cmdInvoice.Parameters["@BargashtType"].Value = x.IsReturned;

                            // Execute the insert for this record.
                            cmdInvoice.ExecuteNonQuery();
                        }
                        catch (Exception Error)
                        {
                            // Set the error flag and rethrow with the person name; the record
                            // stays unmarked.
                            ExportTTMSError = true;
                            throw new Exception("اطلاعات در فايل اكسس ثبت نشد : " + x.PersonName + ": " +
                                                Error.Message, Error);
                        }

                        // Mark the contract by Contract.PID once its row is in the file.
                        CSessionMgr.Run(
                                "SetContractExported",
                                new CParameter("ContractOut_PID", x.Contract.PID)
                            )
                            .ExecScalar();
                    });
                }
                finally
                {
                    // Close the connection in every case.
                    cnn.Close();
                }
            }
        }

        /// <summary>
        /// Checks rent records and prepares their amounts for export. Besides the shared person and
        /// address checks, it applies per-usage-type rules for required fields. It also rewrites
        /// TaxableAmount and Amount according to PaymentSubject and the returned flag. A null
        /// Rental.Person passes through the state, city and address checks without being
        /// dereferenced.
        /// </summary>
        public void FixAndValidateRent(List<CTTMSRent> lstInvoices, ref bool personError, ref bool inComplateError)
        {
            bool hasPersonError = personError;
            bool hasInComplateError = inComplateError;
            lstInvoices.ForEach(x =>
            {
                // DetectRentPersonErrors supplies the person-level result.
                if (DetectRentPersonErrors(x))
                    hasPersonError = true;

                // Incomplete when contract number, contract date or payment date is missing,
                // PaymentSubject is NotSupported, or the renter's state or city is empty. Usage
                // types Melk and Mashin, both Maskankarbari types, both Tejaride types and
                // BakhshSanati need neither MachineType nor Comment. KarbariTaarife needs
                // MachineType but not Comment, and any other type, such as Vasile, needs both. A
                // null Person makes the state and city tests false.
                if (x.Rental.ContractNo.Empty() ||
                    x.Rental.ContractDate.Empty() ||
                    x.PaymentSubject == ECTTMSPaymentSubject.NotSupported ||
                    x.Rental.Person?.State.Empty() == true ||
                    x.Rental.Person?.City.Empty() == true ||

                    (((x.Rental.KarbariType == ECTTMSRentKarbariType.Melk) ||
                      (x.Rental.KarbariType == ECTTMSRentKarbariType.Mashin) ||
                      (x.Rental.KarbariType == ECTTMSRentKarbariType.MaskankarbariManteghe) ||
                      (x.Rental.KarbariType == ECTTMSRentKarbariType.MaskankarbariTola) ||
                      (x.Rental.KarbariType == ECTTMSRentKarbariType.TejarideDafater) ||
                      (x.Rental.KarbariType == ECTTMSRentKarbariType.TejarideSayer) ||
                      (x.Rental.KarbariType == ECTTMSRentKarbariType.BakhshSanati))
                        ? false
                        : x.Rental.MachineType.Empty())

                    || (((x.Rental.KarbariType == ECTTMSRentKarbariType.Melk) ||
                         (x.Rental.KarbariType == ECTTMSRentKarbariType.Mashin) ||
                         (x.Rental.KarbariType == ECTTMSRentKarbariType.MaskankarbariManteghe) ||
                         (x.Rental.KarbariType == ECTTMSRentKarbariType.MaskankarbariTola) ||
                         (x.Rental.KarbariType == ECTTMSRentKarbariType.TejarideDafater) ||
                         (x.Rental.KarbariType == ECTTMSRentKarbariType.TejarideSayer) ||
                         (x.Rental.KarbariType == ECTTMSRentKarbariType.BakhshSanati) ||
                         (x.Rental.KarbariType == ECTTMSRentKarbariType.KarbariTaarife))
                        ? false
                        : x.Rental.Comment.Empty())
                    || x.PaymentDate.Empty())
                    hasInComplateError = true;

                // Both names must be present for the lookup; a city code that converts to zero is
                // a person error.
                if ((!x.Rental.Person?.State.Empty() == true) && (!x.Rental.Person?.City.Empty() == true))
                {
                    string stateCode = "";
                    if (Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(x.Rental.Person?.State, x.Rental.Person?.City,
                        ref stateCode)) == 0)
                        hasPersonError = true;
                }
                else if (x.Rental.Person != null)
                {
                    // Only a non-null Person with a partial location is blanked; a null Person
                    // falls through both branches untouched.
                    x.Rental.Person.City = "";
                    x.Rental.Person.State = "";
                }

                // Present addresses under 10 characters are person errors and those over 80 are
                // limited to 80. A null Person skips the block, because the comparison with true
                // is false.
                if (!x.Rental.Person?.Address.Empty() == true)
                {
                    if (x.Rental.Person?.Address.Length < 10)
                    {
                        hasPersonError = true;
                    }
                    else if (x.Rental.Person?.Address.Length > 80)
                    {
                        x.Rental.Person.Address = x.Rental.Person.Address.MaxLen(80);
                    }
                }

                // Cap x.Person's text fields and strip separators from phone and postal values;
                // null values become empty strings.
                x.Person.Address = x.Person?.Address.MaxLen(80) ?? "";
                x.Person.CompanyName = x.Person?.CompanyName.MaxLen(50) ?? "";
                x.Person.FName = x.Person?.FName.MaxLen(50) ?? "";
                x.Person.LName = x.Person?.LName.MaxLen(50) ?? "";
                x.Person.Tel = x.Person?.Tel.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Person.Mobile = x.Person?.Mobile.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Person.PostalCode = x.Person?.PostalCode.RemoveSeperatorChars().MaxLen(10) ?? "";
                // The ?? false means a null Person never takes the mobile fallback.
                if ((x.Person?.Tel.Empty() ?? false))
                    x.Person.Tel = x.Person?.Mobile;

                // Tariff-usage rentals have Rental.BuildingID cleared.
                if (x.Rental.KarbariType == ECTTMSRentKarbariType.KarbariTaarife)
                {
                    x.Rental.BuildingID = "";
                }

                // Deposit received: a returned record has TaxableAmount negated, otherwise
                // IncreasedAmount is added, so 1,000 plus 200 gives 1,200.
                if (x.PaymentSubject == ECTTMSPaymentSubject.DaryafteVadieh)
                {
                    if (x.IsReturned)
                        x.TaxableAmount *= -1;
                    else
                        x.TaxableAmount += x.IncreasedAmount;
                }

                // Deposit returned: the branches are swapped compared with a deposit received. A
                // returned record gets IncreasedAmount added, and a non-returned one has
                // TaxableAmount negated.
                if (x.PaymentSubject == ECTTMSPaymentSubject.BargashtVadieh)
                {
                    if (x.IsReturned)
                    {
                        x.TaxableAmount += x.IncreasedAmount;
                    }
                    else
                    {
                        // With a nonzero tax, Amount is recomputed from Tax and the fiscal-year
                        // value returned by CFiscalYearMgr.GetTax(), using Math.Round's default
                        // rounding.
                        if (x.Tax != 0)
                        {
                            double taxToll = x.Tax / CFiscalYearMgr.GetTax();
                            x.Amount = Math.Round(x.Tax - (taxToll * CFiscalYearMgr.GetTax()));
                        }

                        // A non-returned deposit return ends with a negative taxable amount, so
                        // 1,000 becomes -1,000.
                        x.TaxableAmount *= -1;
                    }
                }

                // For the three rent subjects, Amount is replaced by tax plus toll, so Tax 90 and
                // Toll 10 give 100. The record is incomplete only if that sum and TaxableAmount
                // are both zero.
                if ((x.PaymentSubject == ECTTMSPaymentSubject.EjareMaskani) ||
                    (x.PaymentSubject == ECTTMSPaymentSubject.EjareGheyreMaskani) ||
                    (x.PaymentSubject == ECTTMSPaymentSubject.EjareGheyreMaskaniAshkhasHoghoghi))
                {
                    x.Amount = x.Tax + x.Toll;
                    if ((x.Amount == 0) && (x.TaxableAmount == 0))
                        hasInComplateError = true;
                }
            });
            // Copy the flags back to the caller.
            personError = hasPersonError;
            inComplateError = hasInComplateError;
        }

        /// <summary>
        /// Writes rent records into tbl_EjareMelk. Property-like usage types fill the property
        /// columns from the record's own location, address and plaque fields and leave the tax
        /// columns null. Any other type does the reverse. Counterparty columns come from
        /// Rental.Person, and every row gets TTMSPID in ENTRYPID.
        /// </summary>
        public void ExportRent(List<CTTMSRent> lstInvoices, string accesssDbPath, ref int TTMSPID)
        {
            // Cleared per call; set only by the catch below.
            ExportTTMSError = false;
            // Invoked before the connection opens, so it runs even if the export later fails.
            CSessionMgr.Run(
                    "UpdateTTMSPIDRent",
                    new CParameter("ExportRent_PID", TTMSPID)
                )
                .ExecScalar();

            using (OleDbConnection cnn = new OleDbConnection(accesssDbPath))
            {
                // The VALUES list mirrors the column list one to one, and since OleDb binds by
                // position, its order must match the Parameters.Add order below.
                string strSql =
                    "INSERT INTO tbl_EjareMelk (EjariType,KarbariType,Vasile,Tozih,TarafeGharardadType,TedadShoraka,Melk_CityCode,Melk_StateCode,Melk_Address,Melk_Tell,Melk_TellPishCode," +
                    "PelakSabtiAsli,PelakSabtiFari,BakhshSabti,ShenaseMelk,GharardadNumber,GharardadDate,GharardadTypeCode,MozuType,NaKhales,MaliatArzeshAfzoodeh,AvarezArzeshAfzoodeh,MaliatMaksoore,T_TypeCode,T_Tabeiat,T_Name,T_LastNameSherkatName,T_EconomicNO,T_NationalCode,SanadNO,SanadDate,T_Tell,T_CityCode,T_StateCode,T_Address,T_PostCode,ENTRYPID)" +
                    "values  (@EjariType,@KarbariType,@Vasile,@Tozih,@TarafeGharardadType,@TedadShoraka,@Melk_CityCode,@Melk_StateCode,@Melk_Address,@Melk_Tell,@Melk_TellPishCode," +
                    "@PelakSabtiAsli,@PelakSabtiFari,@BakhshSabti,@ShenaseMelk,@GharardadNumber,@GharardadDate,@GharardadTypeCode,@MozuType,@NaKhales,@MaliatArzeshAfzoodeh,@AvarezArzeshAfzoodeh,@MaliatMaksoore,@T_TypeCode,@T_Tabeiat,@T_Name,@T_LastNameSherkatName,@T_EconomicNO,@T_NationalCode,@SanadNO,@SanadDate,@T_Tell,@T_CityCode,@T_StateCode,@T_Address,@T_PostCode,@TTMSPID)";
                OleDbCommand cmdInvoice = new OleDbCommand(strSql, cnn);

                cnn.Open();
                try
                {
                    cmdInvoice.Prepare();
                    cmdInvoice.Parameters.Add("@EjariType", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@KarbariType", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@Vasile", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@Tozih", OleDbType.Char, 200);
                    cmdInvoice.Parameters.Add("@TarafeGharardadType", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@TedadShoraka", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@Melk_CityCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@Melk_StateCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@Melk_Address", OleDbType.Char, 100);
                    cmdInvoice.Parameters.Add("@Melk_Tell", OleDbType.Char, 20);
                    cmdInvoice.Parameters.Add("@Melk_TellPishCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@PelakSabtiAsli", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@PelakSabtiFari", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@BakhshSabti", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@ShenaseMelk", OleDbType.Char, 30);
                    cmdInvoice.Parameters.Add("@GharardadNumber", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@GharardadDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@GharardadTypeCode", OleDbType.Char, 5);
                    cmdInvoice.Parameters.Add("@MozuType", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@NaKhales", OleDbType.Currency);
                    cmdInvoice.Parameters.Add("@MaliatArzeshAfzoodeh", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@AvarezArzeshAfzoodeh", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@MaliatMaksoore", OleDbType.Currency);
                    cmdInvoice.Parameters.Add("@T_TypeCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@T_Tabeiat", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@T_Name", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@T_LastNameSherkatName", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@T_EconomicNO", OleDbType.Char, 50);
                    cmdInvoice.Parameters.Add("@T_NationalCode", OleDbType.Char, 15);
                    cmdInvoice.Parameters.Add("@SanadNO", OleDbType.Integer);
                    cmdInvoice.Parameters.Add("@SanadDate", OleDbType.Char, 10);
                    cmdInvoice.Parameters.Add("@T_Tell", OleDbType.Char, 20);
                    cmdInvoice.Parameters.Add("@T_CityCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@T_StateCode", OleDbType.Numeric);
                    cmdInvoice.Parameters.Add("@T_Address", OleDbType.Char, 100);
                    cmdInvoice.Parameters.Add("@T_PostCode", OleDbType.Char, 10);
                    // Assigned once; the loop leaves it alone, so each row shares this ENTRYPID.
                    cmdInvoice.Parameters.Add("@TTMSPID", OleDbType.Integer).Value = TTMSPID;

                    // Fill, insert and mark each record; the first failure stops the loop.
                    lstInvoices.ForEach(x =>
                    {
                        try
                        {
                            // Deposit returns and rent returns are written negative: Amount, Tax
                            // and Toll are negated on the record, so an Amount of 500 becomes
                            // -500. This depends only on PaymentSubject, not on IsReturned, and
                            // changes the record itself.
                            if ((x.PaymentSubject == ECTTMSPaymentSubject.BargashtVadieh) ||
                                (x.PaymentSubject == ECTTMSPaymentSubject.BargashtAjare))
                            {
                                x.Amount *= -1;
                                x.Tax *= -1;
                                x.Toll *= -1;
                            }

                            // The usage type goes into EjariType; the KarbariType column gets a
                            // separate building-usage code below.
                            cmdInvoice.Parameters["@EjariType"].Value = x.Rental.KarbariType;

                            //اگر خودرو، ابزار يا ساير اموال نباشد، چون برروي اکسس فيلد وصيله و شرح ابزار تماما نال انجام مي شود
                            if ((x.Rental.KarbariType == ECTTMSRentKarbariType.Melk) ||
                                (x.Rental.KarbariType == ECTTMSRentKarbariType.MaskankarbariManteghe) ||
                                (x.Rental.KarbariType == ECTTMSRentKarbariType.MaskankarbariTola) ||
                                (x.Rental.KarbariType == ECTTMSRentKarbariType.TejarideDafater) ||
                                (x.Rental.KarbariType == ECTTMSRentKarbariType.TejarideSayer) ||
                                (x.Rental.KarbariType == ECTTMSRentKarbariType.BakhshSanati) ||
                                (x.Rental.KarbariType == ECTTMSRentKarbariType.Mashin))
                            {
                                // BuildingUsageType is parsed as an integer. Unparsable text
                                // leaves 0, and anything above 3 or below 0 is written as 3, so
                                // "2" gives 2, "7" gives 3 and "x" gives 0.
                                int intValue = 0;
                                int.TryParse(x.Rental.BuildingUsageType, out intValue);
                                if ((intValue > 3) || (intValue < 0))
                                    intValue = 3;
                                cmdInvoice.Parameters["@KarbariType"].Value = intValue;
                                // Property-like rentals send no vehicle code and no description.
                                cmdInvoice.Parameters["@Vasile"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@Tozih"].Value = DBNull.Value;

                                // The property location comes from the rent record's own State and
                                // City, separate from the renter's location used for the T_
                                // columns.
                                string melkStateCode = null;
                                cmdInvoice.Parameters["@Melk_CityCode"].Value =
                                    Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(x.State, x.City, ref melkStateCode));
                                cmdInvoice.Parameters["@Melk_StateCode"].Value = Convert.ToDecimal(melkStateCode);
                                cmdInvoice.Parameters["@Melk_Address"].Value = x.Address;
                                cmdInvoice.Parameters["@Melk_Tell"].Value = x.Tel;
                                cmdInvoice.Parameters["@Melk_TellPishCode"].Value = x.TelCode;
                                cmdInvoice.Parameters["@PelakSabtiAsli"].Value = x.MainRegistedPlak;
                                cmdInvoice.Parameters["@PelakSabtiFari"].Value = x.SubRegistedPlak;
                                cmdInvoice.Parameters["@BakhshSabti"].Value = x.PartRegistration;
                                cmdInvoice.Parameters["@ShenaseMelk"].Value = x.BuildingID;
                                // Tax columns stay null for property-like rentals, whatever Tax,
                                // Toll or TaxDeductionAmount hold.
                                cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@MaliatMaksoore"].Value = DBNull.Value;
                            }
                            else
                            {
                                // Non-property rentals send no building-usage code.
                                cmdInvoice.Parameters["@KarbariType"].Value = DBNull.Value;
                                if (x.Rental.KarbariType == ECTTMSRentKarbariType.Vasile)
                                {
                                    // Vehicle rentals parse MachineType. A failed parse gives 0
                                    // and values above 4 or below 0 become 4, so "9" gives 4.
                                    int intValue = 0;
                                    int.TryParse(x.Rental.MachineType, out intValue);
                                    if ((intValue > 4) || (intValue < 0))
                                        intValue = 4;
                                    cmdInvoice.Parameters["@Vasile"].Value = intValue;
                                }
                                else
                                {
                                    // KarbariTaarife sends a null vehicle code.
                                    if (x.Rental.KarbariType == ECTTMSRentKarbariType.KarbariTaarife)
                                    {
                                        cmdInvoice.Parameters["@Vasile"].Value = DBNull.Value;
                                    }
                                }

                                // The description comes from Rental.Comment, empty when null.
                                cmdInvoice.Parameters["@Tozih"].Value = x.Rental.Comment ?? "";


                                //در صورتي که خودرو، دستگاه و يا کسب سايري باشد فيلد هاي زير برابر نال ثبت مي شود
                                cmdInvoice.Parameters["@Melk_CityCode"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@Melk_StateCode"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@Melk_Address"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@Melk_Tell"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@Melk_TellPishCode"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@PelakSabtiAsli"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@PelakSabtiFari"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@BakhshSabti"].Value = DBNull.Value;
                                cmdInvoice.Parameters["@ShenaseMelk"].Value = DBNull.Value;
                                // Tax is truncated to integer text. A toll with zero integer part
                                // becomes an empty string, otherwise its truncated integer, so
                                // Toll 12.6 gives "12". Both already carry any sign flip applied
                                // above.
                                cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = ((int)x.Tax).ToString();
                                cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value =
                                    ((int)x.Toll == 0) ? "" : ((int)x.Toll).ToString();
                                // The withheld tax amount is sent in string form.
                                cmdInvoice.Parameters["@MaliatMaksoore"].Value =
                                    x.TaxDeductionAmount.ToString() ?? "";
                            }

                            // The fields from here on are filled the same way for every usage
                            // type.
                            cmdInvoice.Parameters["@TarafeGharardadType"].Value = x.Rental.RentSideType;
                            cmdInvoice.Parameters["@TedadShoraka"].Value = x.Rental.PartnersCount;
                            cmdInvoice.Parameters["@GharardadNumber"].Value = x.Rental.ContractNo;
                            cmdInvoice.Parameters["@GharardadDate"].Value = x.Rental.ContractDate;
                            cmdInvoice.Parameters["@GharardadTypeCode"].Value = x.Rental.ContractType;
                            // MozuType receives the PaymentSubject enum.
                            cmdInvoice.Parameters["@MozuType"].Value = x.PaymentSubject;
                            // NaKhales carries Amount as FixAndValidateRent left it, possibly
                            // negated above. For the three rent subjects that is Tax plus Toll.
                            cmdInvoice.Parameters["@NaKhales"].Value = x.Amount.ToString() ?? "";
                            // Legal persons are 2; anything else, including a null Person, is 1.
                            cmdInvoice.Parameters["@T_TypeCode"].Value =
                                (x.Rental?.Person?.PersonType == EPersonType.LegalPerson) ? 2 : 1;
                            // Only a non-null foreign Person is written as 2.
                            cmdInvoice.Parameters["@T_Tabeiat"].Value =
                                (x.Rental?.Person != null && x.Rental.Person.Foreign) ? 2 : 1;
                            // Natural persons give FName, other types an empty string; a null name
                            // becomes a single space.
                            cmdInvoice.Parameters["@T_Name"].Value =
                                ((x.Rental?.Person?.PersonType == EPersonType.NaturalPerson)
                                    ? x.Rental?.Person?.FName
                                    : "") ?? " ";
                            // Non-natural renters use CompanyName here, whereas the contract
                            // exports use Name.
                            cmdInvoice.Parameters["@T_LastNameSherkatName"].Value =
                                ((x.Rental?.Person?.PersonType == EPersonType.NaturalPerson)
                                    ? x.Rental?.Person?.LName
                                    : x.Rental?.Person?.CompanyName) ?? " ";
                            cmdInvoice.Parameters["@T_EconomicNO"].Value = x.Rental?.Person?.EconomicalCode ?? "";
                            cmdInvoice.Parameters["@T_NationalCode"].Value = x.Rental?.Person?.SSN ?? "";
                            cmdInvoice.Parameters["@SanadNO"].Value = x.DocNo;
                            cmdInvoice.Parameters["@SanadDate"].Value = x.DocDate ?? "";
                            cmdInvoice.Parameters["@T_Tell"].Value = x.Rental?.Person?.Tel;
                            // Renter city and state codes are resolved for every row; with a null
                            // Person, null names are passed to the lookup.
                            string stateCode = null;
                            cmdInvoice.Parameters["@T_CityCode"].Value = Convert.ToDecimal(
                                CPersonMgr.GetTTMSCityCode(x.Rental?.Person?.State, x.Rental?.Person?.City,
                                    ref stateCode));
                            cmdInvoice.Parameters["@T_StateCode"].Value = Convert.ToDecimal(stateCode);
                            cmdInvoice.Parameters["@T_Address"].Value = x.Rental?.Person?.Address;
                            cmdInvoice.Parameters["@T_PostCode"].Value = x.Rental?.Person?.PostalCode;

                            // Execute the insert for this rent record.
                            cmdInvoice.ExecuteNonQuery();
                        }
                        catch (Exception Error)
                        {
                            // Set the flag and rethrow with the person name; this record is not
                            // marked.
                            ExportTTMSError = true;
                            throw new Exception("اطلاعات در فايل اكسس ثبت نشد : " + x.PersonName + ": " + Error.Message,
                                Error);
                        }

                        // Mark the rent by Rental.PID after its row was inserted.
                        CSessionMgr.Run(
                                "SetContractExported",
                                new CParameter("Rent_PID", x.Rental.PID)
                            )
                            .ExecScalar();
                    });
                }
                finally
                {
                    // Close the connection whether the loop completed or threw.
                    cnn.Close();
                }
            }
        }
    }
}
