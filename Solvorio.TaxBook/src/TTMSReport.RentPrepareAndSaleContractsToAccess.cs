/*
 * Prepares rent rows for the tax report and writes contract-payment, sale and contract-receipt
 * rows into tables of an Access database over OleDb. RptRentPrepare works on the list in place: it
 * flags rows with person problems or zero amounts, negates adjustment amounts, optionally titles
 * large rows and folds the rest into one row per counterparty, then records the Rent chapter in
 * the error totals. Each export method builds one parameterised INSERT, opens the given
 * connection, reuses the command for every row with new values, and closes the connection in a
 * finally block. The connection must be closed when an export is called, and the contract exports
 * negate some amounts on the caller's objects, so exporting the same list twice flips those signs
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Stimulsoft.Report;

using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;

using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data;

using Solvorio.Treasury;
using Solvorio.Resource;
using Solvorio.AccessControl;



namespace Solvorio.TaxBook
{
    public partial class TTMSReport 
    {
        /// <summary>
        /// Needs ref because grouping by person replaces rentList with a new list; the error flags
        /// and sign changes also act on the caller's row objects. On return every row has a
        /// ReportSegmentTitle.
        /// </summary>
        void RptRentPrepare(bool IsAggregateByPerson, bool IsAggregateLargeAmounts,
            FileInfo ttmsSrcFile, ref List<CTTMSRent> rentList)
        {
            // Each flag is set by any one row and is reported once after the loop, however many
            // rows are affected.
            bool personError = false, inComplateError = false;
            foreach (CTTMSRent Rent in rentList)
            {
                if (DetectRentPersonErrors(Rent.Rental))
                    personError = true;
                // A zero Amount marks the data as incomplete, but the row stays in the list.
                if (Rent.Amount == 0.0)
                    inComplateError = true;
                //Convert to Negative Amount for adjustments
                if (Rent.PaymentSubject == ECTTMSPaymentSubject.AdjustmentOfPrev ||
                    Rent.PaymentSubject == ECTTMSPaymentSubject.AdjustmentOfCurr)
                {
                    // Negation is done in place on the row objects, so running this twice over the
                    // same rows would flip adjustments back to positive. OtherToll keeps its sign.
                    Rent.Amount *= -1;
                    Rent.Tax *= -1;
                    Rent.Toll *= -1;
                }
            }
            if (IsAggregateLargeAmounts)
            {
                // Only rows already flagged IsLargeAmount get the per-invoice title; nothing here
                // decides which rows are large.
                foreach (CTTMSRent eachRent in rentList.Where(c => c.IsLargeAmount))
                {
                    eachRent.ReportSegmentTitle = "مبالغ بزرگتر از حد نصاب معاملات كوچك به تفكيك فاكتور";
                    eachRent.IsLargeAmount = true;
                }
            }
            if (IsAggregateByPerson)
            {

                // With large amounts kept apart, large rows are taken out before grouping so they
                // are never folded into a counterparty sum.
                List<CTTMSRent> LargeRentList = rentList.Where(c => c.IsLargeAmount).ToList();
                // Rows are grouped by a valid SSN, else a valid economic code, else "ID=" plus the
                // person's ID, so rows with no Person share the group keyed "ID=". Each group
                // becomes one new row: Rental comes from the first row with the largest Amount,
                // and Amount, Tax, Toll and OtherToll are sums. Example: two rows for one SSN with
                // 100 and an adjustment already negated to -30 give Amount 70 and the Rental of
                // the 100 row. Fields not listed stay at their defaults; the source IDs are kept
                // in SubAggregatedTTMS.
                rentList = rentList.Where(c => !IsAggregateLargeAmounts || c.IsLargeAmount == false).GroupBy(c => c.Person?.ValidateSSN() == true ? c.Person.SSN : c.Person?.ValidateEconomyCode() == true ? c.Person.EconomicalCode : String.Format("ID={0}", c.Person?.ID)).Select(x => new CTTMSRent
                {
                    Rental = x.First(c => c.Amount == x.Max(m => m.Amount)).Rental,
                    Amount = x.Sum(c => c.Amount),
                    Tax = x.Sum(c => c.Tax),
                    Toll = x.Sum(c => c.Toll),
                    OtherToll = x.Sum(c => c.OtherToll),
                    ReportSegmentTitle = "معاملات تجميع شده بر اساس طرف معامله",
                    SubAggregatedTTMS = x.Select(c => c.ID).ToList<int>()
                }).ToList();
                // Large rows are appended after the grouped rows only when kept apart; when
                // IsAggregateLargeAmounts is false the filter above passes every row, so large
                // rows were already summed into their groups.
                if (IsAggregateLargeAmounts && LargeRentList != null)
                    rentList.AddRange(LargeRentList);
            }
            // Only rows still without a title get the default title.
            // Grouped and large rows keep the titles set above.
            rentList.ForEach(c =>
            {
                // don't overwrite earlier assigned title
                if (c.ReportSegmentTitle == null)
                {
                    // Without either aggregation every row not titled earlier lands here, for
                    // example all rows when both flags are false.
                    c.ReportSegmentTitle = "ساير معاملات – افزايش داراي";
                }
            });

            // report inconsistancies
            if (personError)
                ChapterWithPersonError += (int)ETTMSChapter.Rent;
            // The Rent chapter value is added with +=, once per call for each kind of error; a
            // second call adds it again.
            if (inComplateError)
                ChapterWithIncomplateError += (int)ETTMSChapter.Rent;
        }

        void RptpishForooshtPrepare(FileInfo ttmsSrcFile, ref List<CTTMSEstateActivity> pishForooshList)
        {
            bool personError = false, inComplateError = false;
            pishForooshList.ForEach(c =>
            {
            });

            // report inconsistancies
            if (personError)
                ChapterWithPersonError += (int)ETTMSChapter.EstateActivity;
            if (inComplateError)
                ChapterWithIncomplateError += (int)ETTMSChapter.EstateActivity;
        }

        /// <summary>
        /// Export of payment contract items
        /// </summary>
        /// <param name="ttmsSrcFile"></param>
        public void RptContractOutToAccessFile(
            FileInfo ttmsSrcFile, OleDbConnection con, List<CTTMSContractOut> contractOutList)
        {
            // Declared outside the try so the finally block can reach the command's connection.
            OleDbCommand cmdInvoice = null;
            try
            {
                   
                // ArzBarabari_NaKhales is written as null and GharardadActivityTypeCode as 20 in
                // the SQL itself; the other 27 columns come from parameters.
                cmdInvoice = new OleDbCommand(@" INSERT INTO Pardakht_Detail
                            ([P_TypeCode], [GharardadNumber], [GharardadDate], [GharardadSubject],
                            [TotalPrice], [SuratVaziatNumber] , [SuratVaziatDate] , [PardakhtDate],
                            [MaliatMaksooreh] , [KhalesPrice], [Nakhales],
                            [MaliatArzeshAfzoodeh], [AvarezArzeshAfzoodeh] ,[SayerAvarez],[P_Tabeiat] , [P_Name] , [P_LastNameSherkatName] , [P_EconomicNO],
                            [P_NationalCode] ,[SanadNO],[SanadDate],
                            [P_Tell],[CityCode],[StateCode],[P_Address],[P_PostCode],[BargashtType],
                            [ArzBarabari_NaKhales], [GharardadActivityTypeCode]
                            ) VALUES
                            (@P_TypeCode, @GharardadNumber, @GharardadDate,@GharardadSubject,
                                @TotalPrice ,@SuratVaziatNumber , @SuratVaziatDate , @PardakhtDate,
                                @MaliatMaksooreh ,@KhalesPrice , @Nakhales, 
                                @MaliatArzeshAfzoodeh , @AvarezArzeshAfzoodeh , @SayerAvarez, @P_Tabeiat, @P_Name , @P_LastNameSherkatName ,
                                @P_EconomicNO , @P_NationalCode , @SanadNO , @SanadDate,
                                @P_Tell, @CityCode ,@StateCode, @P_Address , @P_PostCode, @BargashtType ,
                                null, 20
                                )", con);

                // Each parameter is created once with a null value and overwritten per row below.
                // OleDb binds parameters by position, not by name, so this order must match the
                // placeholder order in the SQL; the names only serve to find a parameter for
                // assignment.
                cmdInvoice.Parameters.AddWithValue("@P_TypeCode", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadNumber", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadDate", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadSubject", null);
                cmdInvoice.Parameters.AddWithValue("@TotalPrice", null);
                cmdInvoice.Parameters.AddWithValue("@SuratVaziatNumber", null);
                cmdInvoice.Parameters.AddWithValue("@SuratVaziatDate", null);
                cmdInvoice.Parameters.AddWithValue("@PardakhtDate", null);
                cmdInvoice.Parameters.AddWithValue("@MaliatMaksooreh", null);
                cmdInvoice.Parameters.AddWithValue("@KhalesPrice", null);
                cmdInvoice.Parameters.AddWithValue("@Nakhales", null);
                cmdInvoice.Parameters.AddWithValue("@MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@SayerAvarez", null);
                cmdInvoice.Parameters.AddWithValue("@P_Tabeiat", null);
                cmdInvoice.Parameters.AddWithValue("@P_Name", null);
                cmdInvoice.Parameters.AddWithValue("@P_LastNameSherkatName", null);
                cmdInvoice.Parameters.AddWithValue("@P_EconomicNO", null);
                cmdInvoice.Parameters.AddWithValue("@P_NationalCode", null);
                cmdInvoice.Parameters.AddWithValue("@SanadNO", null);
                cmdInvoice.Parameters.AddWithValue("@SanadDate", null);
                cmdInvoice.Parameters.AddWithValue("@P_Tell", null);
                cmdInvoice.Parameters.AddWithValue("@CityCode", null);
                cmdInvoice.Parameters.AddWithValue("@StateCode", null);
                cmdInvoice.Parameters.AddWithValue("@P_Address", null);
                cmdInvoice.Parameters.AddWithValue("@P_PostCode", null);
                cmdInvoice.Parameters.AddWithValue("@BargashtType", null);

           
                // Opening here means con must arrive closed, since Open on an already open
                // connection throws InvalidOperationException. The finally block closes it again.
                con.Open();

                // PaymentSubject values 3 and 4 would be written negated; a bill has neither, as
                // RptContractOutPrepare has negated a return.
                contractOutList.ForEach(iterInvoice =>
                {

                    // Cash Amounts are negative for recovery
                    if ((int)iterInvoice.PaymentSubject == 3 || (int)iterInvoice.PaymentSubject == 4)
                    {
                        // The sign change is written back into the caller's objects, so the list
                        // holds negated values after the export.
                        iterInvoice.Amount *= -1;
                        iterInvoice.Tax *= -1;
                        iterInvoice.Toll *= -1;
                    }
                    // add the item to access        

                    cmdInvoice.Parameters["@P_TypeCode"].Value = iterInvoice.TTMSGoodType;
                    // Text fields fall back to empty strings when null; numeric fields such as
                    // ContractFee, VatSpecialTax and the amounts are passed as they are.
                    cmdInvoice.Parameters["@GharardadNumber"].Value = iterInvoice.ContractNo ?? "";
                    cmdInvoice.Parameters["@GharardadDate"].Value = iterInvoice.ContractDate??"";
                    cmdInvoice.Parameters["@GharardadSubject"].Value = iterInvoice.ContractSubject??"";
                    cmdInvoice.Parameters["@TotalPrice"].Value = iterInvoice.ContractFee;
                    cmdInvoice.Parameters["@SuratVaziatNumber"].Value = iterInvoice.BillNo??"";
                    cmdInvoice.Parameters["@SuratVaziatDate"].Value = iterInvoice.BillDate??"";
                    // The bill date is written both as the bill date and as the payment date.
                    cmdInvoice.Parameters["@PardakhtDate"].Value = iterInvoice.BillDate??"";
                    cmdInvoice.Parameters["@MaliatMaksooreh"].Value = iterInvoice.VatSpecialTax;
                    cmdInvoice.Parameters["@KhalesPrice"].Value = iterInvoice.Amount;
                    // KhalesPrice and Nakhales both receive the same Amount, already sign-adjusted
                    // above.
                    cmdInvoice.Parameters["@Nakhales"].Value = iterInvoice.Amount;
                    cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = iterInvoice.Tax;
                    cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value = iterInvoice.Toll;
                    cmdInvoice.Parameters["@SayerAvarez"].Value = iterInvoice.OtherToll;

                    // A missing Person counts as an individual, so 1 is written, as it is when
                    // the person is real. A legal entity gives 0.
                    cmdInvoice.Parameters["@P_Tabeiat"].Value = iterInvoice.Person == null || iterInvoice.Person.PersonType == EPersonType.Real ? 1 : 0; 
                    cmdInvoice.Parameters["@P_Name"].Value = iterInvoice.Person?.FName ?? "";
                    cmdInvoice.Parameters["@P_LastNameSherkatName"].Value = iterInvoice.Person?.LName ?? "";
                    cmdInvoice.Parameters["@P_EconomicNO"].Value = iterInvoice.Person?.EconomicalCode ?? "";
                    cmdInvoice.Parameters["@P_NationalCode"].Value = iterInvoice.Person?.SSN ?? "";
                    cmdInvoice.Parameters["@SanadNO"].Value = iterInvoice.DocNo;
                    cmdInvoice.Parameters["@SanadDate"].Value = iterInvoice.DocDate??"";
                    cmdInvoice.Parameters["@P_Tell"].Value = iterInvoice.Person?.Tel ?? "";

                    // City and state codes are fixed at 1 for every contract row, whatever the
                    // person's address.
                    cmdInvoice.Parameters["@CityCode"].Value = 1;
                    cmdInvoice.Parameters["@StateCode"].Value = 1;
                    cmdInvoice.Parameters["@P_Address"].Value = iterInvoice.Person?.Address ?? "";
                    cmdInvoice.Parameters["@P_PostCode"].Value = iterInvoice.Person?.PostalCode ?? "";
                    cmdInvoice.Parameters["@BargashtType"].Value = iterInvoice.IsReturned;
                    // Each row is inserted at once and no transaction wraps the loop, so rows
                    // inserted before a failing row stay in the table while the exception leaves
                    // the method.
                    cmdInvoice.ExecuteNonQuery();
                });
            }
            finally
            {
                // Closes the connection opened above whether the loop finished or threw.
                cmdInvoice.Connection.Close();
            }
        }  

        /// <summary>
        /// Export of sale items
        /// </summary>
        /// <param name="ttmsSrcFile"></param>
        public void RptSaleToAccessFile(
            FileInfo ttmsSrcFile, OleDbConnection con, IList<CTTMSSale> SaleList)
        {
            OleDbCommand cmdInvoice = null;
            try
            {
                // MaliatMaksoore is fixed at 0 and ArzBarabari_Price with the five Arz_ columns at
                // null in the SQL; 26 parameters supply the rest.
                cmdInvoice = new OleDbCommand(@" INSERT INTO Foroush_Detail
                            ([Sarjam],[IsHagholAmalKari],[KalaKhadamatName], [Price], [MaliatArzeshAfzoodeh], [AvarezArzeshAfzoodeh],
                            [HCKharidarTypeCode], [KharidarLastNameSherkatName],
                            [StateCode], [CityCode], [KalaCode], [KalaType], [KharidarPostCode], 
                            [KharidarTell], [KharidarAddress], [KharidarName], 
                            [KharidarEconomicNO], [KharidarNationalCode],[HCKharidarType1Code],
                            [BargashtType],[TakhfifPrice],[MaliatMaksoore],
                            [FactorNo],[FactorDate],[SanadNO],[SanadDate],[SayerAvarez],
                            [ArzBarabari_Price],[Arz_MaliatArzeshAfzoodeh],[Arz_AvarezArzeshAfzoodeh],[Arz_SayerAvarez],[Arz_TakhfifPrice],[Arz_MaliatMaksoore]
                            ) VALUES
                            (@Sarjam , @IsHagholAmalKari ,@KalaKhadamatName, @Price, @MaliatArzeshAfzoodeh,@AvarezArzeshAfzoodeh,
                                @HCKharidarTypeCode , @KharidarLastNameSherkatName ,
                                @StateCode , @CityCode, @KalaCode, @KalaType, @KharidarPostCode , 
                                @KharidarTell , @KharidarAddress , @KharidarName ,
                                @KharidarEconomicNO , @KharidarNationalCode , @HCKharidarType1Code ,
                                @BargashtType, @TakhfifPrice, 0,
                                @FactorNo, @FactorDate, @SanadNO, @SanadDate, @SayerAvarez,
                                null,null,null,null,null,null
                                )", con);

                // Same positional binding as the other exports: the add order matches the
                // placeholder order in the SQL.
                cmdInvoice.Parameters.AddWithValue("@Sarjam", null);
                cmdInvoice.Parameters.AddWithValue("@IsHagholAmalKari", null);
                cmdInvoice.Parameters.AddWithValue("@KalaKhadamatName", null);
                cmdInvoice.Parameters.AddWithValue("@Price", null);
                cmdInvoice.Parameters.AddWithValue("@MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@HCKharidarTypeCode", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarLastNameSherkatName", null);
                cmdInvoice.Parameters.AddWithValue("@StateCode", null);
                cmdInvoice.Parameters.AddWithValue("@CityCode", null);
                cmdInvoice.Parameters.AddWithValue("@KalaCode", null);
                cmdInvoice.Parameters.AddWithValue("@KalaType", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarPostCode", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarTell", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarAddress", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarName", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarEconomicNO", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarNationalCode", null);
                cmdInvoice.Parameters.AddWithValue("@HCKharidarType1Code", null);
                cmdInvoice.Parameters.AddWithValue("@BargashtType", null);
                cmdInvoice.Parameters.AddWithValue("@TakhfifPrice", null);
                cmdInvoice.Parameters.AddWithValue("@FactorNo", null);
                cmdInvoice.Parameters.AddWithValue("@FactorDate", null);
                cmdInvoice.Parameters.AddWithValue("@SanadNo", null);
                cmdInvoice.Parameters.AddWithValue("@SanadDate", null);
                cmdInvoice.Parameters.AddWithValue("@SayerAvarez", null);

                // As in the other exports, con must be closed on entry and is closed again in
                // finally.
                con.Open();

                // SaleList is only read; unlike the contract exports, no amounts are negated here.
                foreach (CTTMSSale iterSale in SaleList)
                {
                    // The try covers one row: any failure sets ExportTTMSError and rethrows, so
                    // the loop stops at the first bad row with the earlier rows already inserted.
                    try
                    {
                        // Returns Are Added As negative Amount: RptSalePrepare has negated them
                        // The command is reused for every row: every value left over from the
                        // previous row must be overwritten in both branches.
                        if (!iterSale.IsSumTotal)
                        {
                            cmdInvoice.Parameters["@KalaKhadamatName"].Value = iterSale.TTMSGoodTitle ?? "";
                            // HCPerson gives 2; any other type, or no Person, gives 1.
                            cmdInvoice.Parameters["@HCKharidarTypeCode"].Value = iterSale.Person?.PersonType == EPersonType.HCPerson ? 2 : 1;
                            // Only a Person-type buyer gets a first name and others get ""; a
                            // Person whose FName is null gets a single space.
                            cmdInvoice.Parameters["@KharidarName"].Value = (iterSale.Person?.PersonType == EPersonType.Person ? iterSale.Person?.FName : "") ?? " ";
                            // Person-type buyers use LName and all others CompanyName; a null
                            // result, including no Person at all, becomes a single space.
                            cmdInvoice.Parameters["@KharidarLastNameSherkatName"].Value = (iterSale.Person?.PersonType == EPersonType.Person ? iterSale.Person?.LName : iterSale.Person?.CompanyName) ?? " ";
                            // GetTTMSCityCode returns the city code and fills strProvince through
                            // ref; strProvince starts as "" before the call.
                            var strProvince = ""; var CityCode = CPersonMgr.GetTTMSCityCode(iterSale.Person?.State, iterSale.Person?.City, ref strProvince);
                            // DBNull is written only for a buyer marked WantNotReceiveInvoice with
                            // no city code. For any other buyer Convert.ToDecimal is used, which
                            // gives 0 for null and throws on a non-numeric string; the catch below
                            // turns that into the row error.
                            if (iterSale.Person?.HCKharidarType1Code == EHCKharidarType1Code.WantNotReceiveInvoice && CityCode == null)
                                cmdInvoice.Parameters["@CityCode"].Value = DBNull.Value;
                            else
                                cmdInvoice.Parameters["@CityCode"].Value = Convert.ToDecimal(CityCode);

                            // The province follows the same rule; because strProvince starts as
                            // "", it is null only if the lookup set it so.
                            if (iterSale.Person?.HCKharidarType1Code == EHCKharidarType1Code.WantNotReceiveInvoice && strProvince == null)
                                cmdInvoice.Parameters["@StateCode"].Value = DBNull.Value;
                            else
                                cmdInvoice.Parameters["@StateCode"].Value = Convert.ToDecimal(strProvince);
                            
                            // A code for which Val64 gives 0 is replaced by "1"; otherwise the
                            // code is written as it stands.
                            cmdInvoice.Parameters["@KalaCode"].Value = iterSale.TTMSGoodCode.Val64() == 0 ? "1" : iterSale.TTMSGoodCode;
                            // A GoodType whose numeric value is 0 is written as
                            // ECTTMSGoodType.SIMPLE.
                            cmdInvoice.Parameters["@KalaType"].Value = Convert.ToInt32(iterSale.GoodType) == 0 ? ECTTMSGoodType.SIMPLE : iterSale.GoodType; //Import Of No KalaType
                            cmdInvoice.Parameters["@KharidarPostCode"].Value = iterSale.Person?.PostalCode??"";
                            cmdInvoice.Parameters["@KharidarTell"].Value = iterSale.Person?.Tel ?? ""; //شماره تلفن خريدار		
                            cmdInvoice.Parameters["@KharidarAddress"].Value = iterSale.Person?.Address ?? ""; //نشاني خريدار		
                            cmdInvoice.Parameters["@KharidarEconomicNO"].Value = iterSale.Person?.EconomicalCode ?? "";
                            cmdInvoice.Parameters["@KharidarNationalCode"].Value = iterSale.Person?.SSN ?? "";//مشخصات خريدار	شماره ملي خريدار
                            // With no Person the buyer type code defaults to 5.
                            cmdInvoice.Parameters["@HCKharidarType1Code"].Value = (int?)iterSale.Person?.HCKharidarType1Code ?? 5; //نوع مشخصات خريدار	K
                            cmdInvoice.Parameters["@FactorNo"].Value = iterSale.BillNo??"";
                            cmdInvoice.Parameters["@FactorDate"].Value = iterSale.BillDate??"";
                            cmdInvoice.Parameters["@SanadNO"].Value = iterSale.DocNo;
                            cmdInvoice.Parameters["@SanadDate"].Value = iterSale.DocDate??"";

                        }
                        else
                        {
                            // Sum-total rows carry no buyer, goods or invoice data: text columns
                            // get "" and code and number columns DBNull, overwriting whatever the
                            // previous detail row left.
                            cmdInvoice.Parameters["@KalaKhadamatName"].Value = "";
                            cmdInvoice.Parameters["@HCKharidarTypeCode"].Value = DBNull.Value;
                            cmdInvoice.Parameters["@KharidarLastNameSherkatName"].Value = "";
                            cmdInvoice.Parameters["@CityCode"].Value = DBNull.Value;
                            cmdInvoice.Parameters["@StateCode"].Value = DBNull.Value;
                                
                            cmdInvoice.Parameters["@KalaCode"].Value = DBNull.Value;
                            cmdInvoice.Parameters["@KalaType"].Value = DBNull.Value;
                            cmdInvoice.Parameters["@KharidarPostCode"].Value = "";
                            cmdInvoice.Parameters["@KharidarTell"].Value = ""; //شماره تلفن خريدار		
                            cmdInvoice.Parameters["@KharidarAddress"].Value = ""; //نشاني خريدار		
                            cmdInvoice.Parameters["@KharidarName"].Value = "";
                            cmdInvoice.Parameters["@KharidarEconomicNO"].Value = "";
                            cmdInvoice.Parameters["@KharidarNationalCode"].Value = "";//مشخصات خريدار	شماره ملي خريدار
                            cmdInvoice.Parameters["@HCKharidarType1Code"].Value = DBNull.Value; //نوع مشخصات خريدار	K
                            cmdInvoice.Parameters["@FactorNo"].Value = DBNull.Value;
                            cmdInvoice.Parameters["@FactorDate"].Value = "";
                            cmdInvoice.Parameters["@SanadNO"].Value = DBNull.Value;
                            cmdInvoice.Parameters["@SanadDate"].Value = "";
                        }

                        // Set for both kinds of row: -1 marks a sum-total row, 0 a detail row.
                        cmdInvoice.Parameters["@Sarjam"].Value =
                          iterSale.IsSumTotal ? -1 : 0;    //  سرجمع سند				

                        cmdInvoice.Parameters["@IsHagholAmalKari"].Value = iterSale.IsViaAgent;//حق العمل کاري	Boolean
                        // Price is written as the Amount's default string form, with no rounding.
                        cmdInvoice.Parameters["@Price"].Value = iterSale.Amount.ToString() ?? "";
                        cmdInvoice.Parameters["@BargashtType"].Value = iterSale.IsReturned; //برگشت از فروش

                        // The long cast truncates toward zero, so 12.7 is written as "12" and -12.7
                        // as "-12".
                        cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = ((long)iterSale.Tax).ToString();
                        // Toll is also truncated by the int cast, and a truncated 0 becomes an
                        // empty string: 0.6 is written as "" and 15.9 as "15".
                        cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value = ((int)iterSale.Toll == 0) ? "" : ((int)iterSale.Toll).ToString();
                        // OtherToll and the discount are passed without conversion to text.
                        cmdInvoice.Parameters["@SayerAvarez"].Value = iterSale.OtherToll;

                        cmdInvoice.Parameters["@TakhfifPrice"].Value = iterSale.AmountOfDiscount;
                        cmdInvoice.ExecuteNonQuery();
                    }


                    catch (Exception ex)
                    {
                        //Generate Severe ERROR
                        ExportTTMSError = true;
                        // The new message puts the sale's PersonName before the inner message and
                        // keeps the original exception as InnerException.
                        throw new
                            Exception("اطلاعات در فايل اكسس ثبت نشد : "
                            + iterSale.PersonName + ": " + ex.Message, ex);
                    }
                }
            }
            finally
            {
                // Closes the connection opened above whether the loop finished or threw.
                cmdInvoice.Connection.Close();
            }
        }

        /// <summary>
        /// Export of receipt contract items
        /// </summary>
        /// <param name="ttmsSrcFile"></param>
        public void RptContractInToAccessFile(
            FileInfo ttmsSrcFile, OleDbConnection con, List<CTTMSContractIn> contractInList)
        {
            OleDbCommand cmdInvoice = null;
            try
            {
                // Same layout as the payment export with K_ columns, plus ReportType taken from
                // DocTypeCode; ArzBarabari_NaKhales is null and GharardadActivityTypeCode 20 in
                // the SQL.
                cmdInvoice = new OleDbCommand(@" INSERT INTO Daryaft_Detail
                            ([K_TypeCode], [ReportType], [GharardadNumber], [GharardadDate], [GharardadSubject],
                            [TotalPrice], [SuratVaziatNumber] , [SuratVaziatDate] , [DaryaftDate],
                            [MaliatMaksooreh] , [KhalesPrice], [Nakhales],
                            [MaliatArzeshAfzoodeh], [AvarezArzeshAfzoodeh] ,[SayerAvarez],[K_Tabeiat] , [K_Name] , [K_LastNameSherkatName] , [K_EconomicNO],
                            [K_NationalCode] ,[SanadNO],[SanadDate],
                            [K_Tell],[CityCode],[StateCode],[K_Address],[K_PostCode],[BargashtType],
                            [ArzBarabari_NaKhales], [GharardadActivityTypeCode]
                            ) VALUES
                            (@K_TypeCode, @ReportType , @GharardadNumber, @GharardadDate,@GharardadSubject,
                                @TotalPrice ,@SuratVaziatNumber , @SuratVaziatDate , @DaryaftDate,
                                @MaliatMaksooreh ,@KhalesPrice , @Nakhales, 
                                @MaliatArzeshAfzoodeh , @AvarezArzeshAfzoodeh , @SayerAvarez, @K_Tabeiat, @K_Name , @K_LastNameSherkatName ,
                                @K_EconomicNO , @K_NationalCode , @SanadNO , @SanadDate,
                                @K_Tell, @CityCode ,@StateCode, @K_Address , @K_PostCode , @BargashtType,
                                null, 20
                                )", con);


                // 28 parameters, added in placeholder order because OleDb binds them by position.
                cmdInvoice.Parameters.AddWithValue("@K_TypeCode", null);
                cmdInvoice.Parameters.AddWithValue("@ReportType", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadNumber", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadDate", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadSubject", null);
                cmdInvoice.Parameters.AddWithValue("@TotalPrice", null);
                cmdInvoice.Parameters.AddWithValue("@SuratVaziatNumber", null);
                cmdInvoice.Parameters.AddWithValue("@SuratVaziatDate", null);
                cmdInvoice.Parameters.AddWithValue("@DaryaftDate", null);
                cmdInvoice.Parameters.AddWithValue("@MaliatMaksooreh", null);
                cmdInvoice.Parameters.AddWithValue("@KhalesPrice", null);
                cmdInvoice.Parameters.AddWithValue("@Nakhales", null);
                cmdInvoice.Parameters.AddWithValue("@MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@SayerAvarez", null);
                cmdInvoice.Parameters.AddWithValue("@K_Tabeiat", null);
                cmdInvoice.Parameters.AddWithValue("@K_Name", null);
                cmdInvoice.Parameters.AddWithValue("@K_LastNameSherkatName", null);
                cmdInvoice.Parameters.AddWithValue("@K_EconomicNO", null);
                cmdInvoice.Parameters.AddWithValue("@K_NationalCode", null);
                cmdInvoice.Parameters.AddWithValue("@SanadNO", null);
                cmdInvoice.Parameters.AddWithValue("@SanadDate", null);
                cmdInvoice.Parameters.AddWithValue("@K_Tell", null);
                cmdInvoice.Parameters.AddWithValue("@CityCode", null);
                cmdInvoice.Parameters.AddWithValue("@StateCode", null);
                cmdInvoice.Parameters.AddWithValue("@K_Address", null);
                cmdInvoice.Parameters.AddWithValue("@K_PostCode", null);
                cmdInvoice.Parameters.AddWithValue("@BargashtType", null);

                // con must arrive closed; the finally block closes it again.
                con.Open();

                contractInList.ForEach(iterInvoice =>
                {
                    // ایقائی
                    if ((int)iterInvoice.PaymentSubject == 3 || (int)iterInvoice.PaymentSubject == 4)
                    {
                        // PaymentSubject values 3 and 4 would be written negated; a bill has
                        // neither, as RptContractInPrepare has negated a return.
                        iterInvoice.Amount *= -1;
                        // Tax and Toll flip with Amount while OtherToll keeps its sign, and the
                        // change stays on the caller's objects.
                        iterInvoice.Tax *= -1;
                        iterInvoice.Toll *= -1;
                    }

                    // add the item to access
                    cmdInvoice.Parameters["@K_TypeCode"].Value = iterInvoice.TTMSGoodType;
                    cmdInvoice.Parameters["@ReportType"].Value = iterInvoice.DocTypeCode;
                    cmdInvoice.Parameters["@GharardadNumber"].Value = iterInvoice.ContractNo ?? "";
                    cmdInvoice.Parameters["@GharardadDate"].Value = iterInvoice.ContractDate??"";
                    cmdInvoice.Parameters["@GharardadSubject"].Value = iterInvoice.ContractSubject ?? "";
                    cmdInvoice.Parameters["@TotalPrice"].Value = iterInvoice.ContractFee;
                    cmdInvoice.Parameters["@SuratVaziatNumber"].Value = iterInvoice.BillNo??"";
                    cmdInvoice.Parameters["@SuratVaziatDate"].Value = iterInvoice.BillDate??"";
                    // DaryaftDate repeats BillDate.
                    cmdInvoice.Parameters["@DaryaftDate"].Value = iterInvoice.BillDate??"";
                    cmdInvoice.Parameters["@MaliatMaksooreh"].Value = iterInvoice.VatSpecialTax;
                    cmdInvoice.Parameters["@KhalesPrice"].Value = iterInvoice.Amount;
                    cmdInvoice.Parameters["@Nakhales"].Value = iterInvoice.Amount;
                    cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = iterInvoice.Tax;
                    cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value = iterInvoice.Toll;
                    cmdInvoice.Parameters["@SayerAvarez"].Value = iterInvoice.OtherToll;

                    // A missing Person or a Real person gives 1, any other type 0.
                    cmdInvoice.Parameters["@K_Tabeiat"].Value = (iterInvoice.Person == null || iterInvoice.Person.PersonType == EPersonType.Real) ? 1 : 0;
                    cmdInvoice.Parameters["@K_Name"].Value = iterInvoice.Person?.FName ?? "";
                    cmdInvoice.Parameters["@K_LastNameSherkatName"].Value = iterInvoice.Person?.LName ?? "";
                    cmdInvoice.Parameters["@K_EconomicNO"].Value = iterInvoice.Person?.EconomicalCode ?? "";
                    cmdInvoice.Parameters["@K_NationalCode"].Value = iterInvoice.Person?.SSN ?? "";
                    cmdInvoice.Parameters["@SanadNO"].Value = iterInvoice.DocNo;
                    cmdInvoice.Parameters["@SanadDate"].Value = iterInvoice.DocDate??"";
                    cmdInvoice.Parameters["@K_Tell"].Value = iterInvoice.Person?.Tel ?? "";

                    // Fixed city and state codes, as in the payment export.
                    cmdInvoice.Parameters["@CityCode"].Value = 1;
                    cmdInvoice.Parameters["@StateCode"].Value = 1;

                    cmdInvoice.Parameters["@K_Address"].Value = iterInvoice.Person?.Address ?? "";
                    cmdInvoice.Parameters["@K_PostCode"].Value = iterInvoice.Person?.PostalCode ?? "";
                    cmdInvoice.Parameters["@BargashtType"].Value = iterInvoice.IsReturned;
                    // Rows are inserted one by one with no per-row catch; an exception leaves
                    // earlier rows in the table.
                    cmdInvoice.ExecuteNonQuery();
                });

            }
            finally
            {
                // Closes the connection opened above whether the loop finished or threw.
                cmdInvoice.Connection.Close();
            }
        }
    }
}
