/*
 * Writes rent contracts, pre-sale contracts and purchases as rows into three tables of an Access
 * database through OleDb. Each method builds one parameterized INSERT on the caller's connection
 * and registers its parameters once, in the same order as the placeholders. It then opens the
 * connection, and for each list item it sets every parameter and executes once. The connection is
 * closed in a finally block. City and state codes for the property and for the other party are
 * looked up through CPersonMgr.GetTTMSCityCode, which returns the city code and writes the state
 * code into a ref argument. No transaction wraps the inserts, so rows already written stay in the
 * database when a later row fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;
using Solvorio.Person;
using Solvorio.Kernel;
using Solvorio.Common;
#pragma warning disable IDE0063,IDE0007,IDE1006,IDE0041,IDE0090,IDE0025,IDE0037,IDE0063,IDE0059
namespace Solvorio.TaxBook
{
    /// <summary>
    /// High Level Function to Generation of XMls to be sent to Tax Organization.
    /// </summary>
    public partial class TTMSReport
    {
        /// <summary>
        /// Inserts one Ejare_Detail row per CTTMSRent. The method opens con itself, so the caller
        /// must pass a connection that is not yet open; OleDbConnection.Open throws if it already
        /// is. The connection is closed on exit, whether the loop finishes or throws. An empty list
        /// only opens and closes the connection.
        /// </summary>
        public void RptRentToAccessFile(FileInfo ttmsSrcFile, OleDbConnection con
            , List<CTTMSRent> rentList)
        {
            // Declared outside the try so that the finally block can reach the command's
            // connection.
            OleDbCommand cmdInvoice = null;
            try {
                // There are 37 columns but 36 placeholders, because ArzBarabari_NaKhales is always
                // written as a literal null.
                cmdInvoice = new OleDbCommand(@" INSERT INTO Ejare_Detail
                            ([TarafeGharardadType], [TedadShoraka], [GharardadNumber], [GharardadDate], [GharardadTypeCode],
                            [EjariType], [Vasile] , [KarbariType] , [Melk_Tell],
                            [Melk_TellPishCode], [PelakSabtiAsli] ,[BakhshSabti] , [ShenaseMelk] ,[PelakSabtiFari] , [Melk_StateCode], [Melk_CityCode],
                            [Melk_Address],
                            [MozuType] ,[NaKhales], [MaliatArzeshAfzoodeh], [AvarezArzeshAfzoodeh] , [MaliatMaksoore] ,[T_TypeCode],[T_Tabeiat] , [T_Name] , [T_LastNameSherkatName] , [T_EconomicNO],
                            [T_NationalCode] ,[SanadNO],[SanadDate],
                            [T_Tell],[T_StateCode],[T_CityCode],[T_Address],[T_PostCode],[Tozih],
                            [ArzBarabari_NaKhales]
                            ) VALUES
                            (@TarafeGharardadType, @TedadShoraka , @GharardadNumber, @GharardadDate,@GharardadTypeCode,
                                @EjariType ,@Vasile , @KarbariType , @Melk_Tell,
                                @Melk_TellPishCode, @PelakSabtiAsli , @BakhshSabti , @ShenaseMelk , @PelakSabtiFari ,@Melk_StateCode , @Melk_CityCode, 
                                @Melk_Address , @MozuType , @NaKhales, @MaliatArzeshAfzoodeh , @AvarezArzeshAfzoodeh, @MaliatMaksoore , @T_TypeCode, @T_Tabeiat, @T_Name , @T_LastNameSherkatName ,
                                @T_EconomicNO , @T_NationalCode , @SanadNO , @SanadDate,
                                @T_Tell, @T_StateCode ,@T_CityCode, @T_Address , @T_PostCode,@Tozih,
                                null
                                )", con);

                // OleDb binds parameters by their position in the collection, not by name. The 36
                // AddWithValue calls must therefore stay in exactly the order of the placeholders
                // in the VALUES list. The null values are placeholders until each row assigns its
                // own. Inserting, removing or reordering a parameter here without the same change
                // in the SQL would shift every later value into the wrong column.
                cmdInvoice.Parameters.AddWithValue("@TarafeGharardadType", null);
                cmdInvoice.Parameters.AddWithValue("@TedadShoraka", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadNumber", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadDate", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadTypeCode", null);
                cmdInvoice.Parameters.AddWithValue("@EjariType", null);
                cmdInvoice.Parameters.AddWithValue("@Vasile", null);
                cmdInvoice.Parameters.AddWithValue("@KarbariType", null);
                cmdInvoice.Parameters.AddWithValue("@Melk_Tell", null);
                cmdInvoice.Parameters.AddWithValue("@Melk_TellPishCode", null);
                cmdInvoice.Parameters.AddWithValue("@PelakSabtiAsli", null);
                cmdInvoice.Parameters.AddWithValue("@BakhshSabti", null);
                cmdInvoice.Parameters.AddWithValue("@ShenaseMelk", null);
                cmdInvoice.Parameters.AddWithValue("@PelakSabtiFari", null);
                cmdInvoice.Parameters.AddWithValue("@Melk_StateCode", null);
                cmdInvoice.Parameters.AddWithValue("@Melk_CityCode", null);
                cmdInvoice.Parameters.AddWithValue("@Melk_Address", null);
                cmdInvoice.Parameters.AddWithValue("@MozuType", null);
                cmdInvoice.Parameters.AddWithValue("@NaKhales", null);
                cmdInvoice.Parameters.AddWithValue("@MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@MaliatMaksoore", null);
                cmdInvoice.Parameters.AddWithValue("@T_TypeCode", null);
                cmdInvoice.Parameters.AddWithValue("@T_Tabeiat", null);
                cmdInvoice.Parameters.AddWithValue("@T_Name", null);
                cmdInvoice.Parameters.AddWithValue("@T_LastNameSherkatName", null);
                cmdInvoice.Parameters.AddWithValue("@T_EconomicNO", null);
                cmdInvoice.Parameters.AddWithValue("@T_NationalCode", null);
                cmdInvoice.Parameters.AddWithValue("@SanadNO", null);
                cmdInvoice.Parameters.AddWithValue("@SanadDate", null);
                cmdInvoice.Parameters.AddWithValue("@T_Tell", null);
                cmdInvoice.Parameters.AddWithValue("@T_StateCode", null);
                cmdInvoice.Parameters.AddWithValue("@T_CityCode", null);
                cmdInvoice.Parameters.AddWithValue("@T_Address", null);
                cmdInvoice.Parameters.AddWithValue("@T_PostCode", null);
                cmdInvoice.Parameters.AddWithValue("@Tozih", null);


                // Opened only after the command is fully built. It stays open for the whole loop
                // so that every row reuses one connection.
                con.Open();
                // Every parameter is reassigned on each pass, so no value from the previous rent
                // carries over into the next row.
                rentList.ForEach(delegate (CTTMSRent rent) {


                    // The parameters are looked up by name here, so the order of these assignments
                    // does not affect binding. Only the order in which they were added does.
                    cmdInvoice.Parameters["@TarafeGharardadType"].Value = rent.TarafeGharardadType;
                    cmdInvoice.Parameters["@TedadShoraka"].Value = rent.TedadShoraka;
                    cmdInvoice.Parameters["@GharardadNumber"].Value = rent.GharardadNumber;
                    cmdInvoice.Parameters["@GharardadDate"].Value = rent.GharardadDate;
                    cmdInvoice.Parameters["@GharardadTypeCode"].Value = rent.GharardadTypeCode;
                    cmdInvoice.Parameters["@EjariType"].Value = rent.EjariType;
                    cmdInvoice.Parameters["@Vasile"].Value = rent.Vasile;
                    cmdInvoice.Parameters["@KarbariType"].Value = rent.KarbariType;
                    cmdInvoice.Parameters["@Melk_Tell"].Value = rent.Melk_Tell;
                    cmdInvoice.Parameters["@Melk_TellPishCode"].Value = rent.Melk_TellPishCode;
                    cmdInvoice.Parameters["@PelakSabtiAsli"].Value = rent.PelakSabtiAsli;
                    cmdInvoice.Parameters["@BakhshSabti"].Value = rent.BakhshSabti;
                    cmdInvoice.Parameters["@ShenaseMelk"].Value = rent.ShenaseMelk;
                    cmdInvoice.Parameters["@PelakSabtiFari"].Value = rent.PelakSabtiFari;
                    // Reset to null for each rent so that a state code from the previous item
                    // cannot be reused if the lookup leaves it unset.
                    string melkState = null;
                    // The lookup returns the city code and fills melkState through the ref
                    // argument. For that reason the state code on the next line must be converted
                    // after this call. Convert.ToDecimal turns a null string into 0, and it throws
                    // FormatException on a non-numeric string, which ends the whole loop.
                    cmdInvoice.Parameters["@Melk_CityCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(rent.State, rent.City, ref melkState));
                    // The state code is read from melkState, which the lookup on the line above
                    // has just set.
                    cmdInvoice.Parameters["@Melk_StateCode"].Value = Convert.ToDecimal(melkState);
                    cmdInvoice.Parameters["@Melk_Address"].Value = rent.Melk_Address;
                    cmdInvoice.Parameters["@MozuType"].Value = rent.MozuType;
                    cmdInvoice.Parameters["@NaKhales"].Value = rent.NaKhales;
                    cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = rent.MaliatArzeshAfzoodeh;
                    cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value = rent.AvarezArzeshAfzoodeh;
                    cmdInvoice.Parameters["@MaliatMaksoore"].Value = rent.MaliatMaksoore;
                    cmdInvoice.Parameters["@T_TypeCode"].Value = rent.T_TypeCode;
                    cmdInvoice.Parameters["@T_Tabeiat"].Value = rent.T_Tabeiat;
                    cmdInvoice.Parameters["@T_Name"].Value = rent.T_Name;
                    cmdInvoice.Parameters["@T_LastNameSherkatName"].Value = rent.T_LastNameSherkatName;
                    cmdInvoice.Parameters["@T_EconomicNO"].Value = rent.T_EconomicNO;
                    cmdInvoice.Parameters["@T_NationalCode"].Value = rent.T_NationalCode;
                    cmdInvoice.Parameters["@SanadNO"].Value = rent.SanadNO;
                    cmdInvoice.Parameters["@SanadDate"].Value = rent.SanadDate;
                    cmdInvoice.Parameters["@T_Tell"].Value = rent.T_Tell;
                    // Kept separate from melkState so that the counterparty's state cannot take
                    // the property's value.
                    string tState = null;
                    // The null-conditional chain means a rent with no Rental or no Person passes
                    // null state and city to the lookup instead of throwing here.
                    cmdInvoice.Parameters["@T_CityCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(rent.Rental?.Person?.State, rent.Rental?.Person?.City, ref tState));
                    cmdInvoice.Parameters["@T_StateCode"].Value = Convert.ToDecimal(tState);
                    cmdInvoice.Parameters["@T_Address"].Value = rent.T_Address;
                    cmdInvoice.Parameters["@T_PostCode"].Value = rent.T_PostCode;
                    cmdInvoice.Parameters["@Tozih"].Value = rent.Tozih;
                    // The row is inserted at once. A later failure does not remove it.
                    cmdInvoice.ExecuteNonQuery();

                });

            }
            finally { cmdInvoice.Connection.Close(); }
        }


        /// <summary>
        /// Inserts one PishForoush_Detail row per CTTMSEstateActivity. It follows the same pattern
        /// as the rent export: one command, parameters registered once in placeholder order,
        /// connection opened here and closed in finally. ArzBarabari_Price is always written as
        /// null.
        /// </summary>
        public void RptPishForooshListToAccessFile(FileInfo ttmsSrcFile, OleDbConnection con
           , List<CTTMSEstateActivity> pishForooshList)
        {
            OleDbCommand cmdInvoice = null;
            try {
                // There are 27 columns and 26 placeholders. The last column is filled by the
                // literal null.
                cmdInvoice = new OleDbCommand(@" INSERT INTO PishForoush_Detail
                            ([TarafeGharardadType], [GharardadNumber], [GharardadDate], [GharardadTypeCode],
                            [KarbariType], [PelakSabti],
                            [BargashtType], [PardakhtDate], [Melk_StateCode], [Melk_CityCode],
                            [Melk_Address],
                            [Price],[T_TypeCode],[T_Tabeiat] , [T_Name] , [T_LastNameSherkatName] , [T_EconomicNO],
                            [T_NationalCode] ,[SanadNO],[SanadDate],
                            [T_Tell],[T_StateCode],[T_CityCode],[T_Address],[T_PostCode],[Tozih],
                            [ArzBarabari_Price]
                            ) VALUES
                            (@TarafeGharardadType, @GharardadNumber, @GharardadDate,@GharardadTypeCode,
                                @KarbariType , @PelakSabti,
                                @BargashtType, @PardakhtDate ,@Melk_StateCode , @Melk_CityCode, 
                                @Melk_Address , @Price,@T_TypeCode, @T_Tabeiat, @T_Name , @T_LastNameSherkatName ,
                                @T_EconomicNO , @T_NationalCode , @SanadNO , @SanadDate,
                                @T_Tell, @T_StateCode ,@T_CityCode, @T_Address , @T_PostCode,@Tozih,
                                null
                                )", con);
                // The 26 parameters must follow the placeholder order exactly, because OleDb
                // matches them by position.
                cmdInvoice.Parameters.AddWithValue("@TarafeGharardadType", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadNumber", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadDate", null);
                cmdInvoice.Parameters.AddWithValue("@GharardadTypeCode", null);
                cmdInvoice.Parameters.AddWithValue("@KarbariType", null);
                cmdInvoice.Parameters.AddWithValue("@PelakSabti", null);
                cmdInvoice.Parameters.AddWithValue("@BargashtType", null);
                cmdInvoice.Parameters.AddWithValue("@PardakhtDate", null);
                cmdInvoice.Parameters.AddWithValue("@Melk_StateCode", null);
                cmdInvoice.Parameters.AddWithValue("@Melk_CityCode", null);
                cmdInvoice.Parameters.AddWithValue("@Melk_Address", null);
                cmdInvoice.Parameters.AddWithValue("@Price", null);
                cmdInvoice.Parameters.AddWithValue("@T_TypeCode", null);
                cmdInvoice.Parameters.AddWithValue("@T_Tabeiat", null);
                cmdInvoice.Parameters.AddWithValue("@T_Name", null);
                cmdInvoice.Parameters.AddWithValue("@T_LastNameSherkatName", null);
                cmdInvoice.Parameters.AddWithValue("@T_EconomicNO", null);
                cmdInvoice.Parameters.AddWithValue("@T_NationalCode", null);
                cmdInvoice.Parameters.AddWithValue("@SanadNO", null);
                cmdInvoice.Parameters.AddWithValue("@SanadDate", null);
                cmdInvoice.Parameters.AddWithValue("@T_Tell", null);
                cmdInvoice.Parameters.AddWithValue("@T_StateCode", null);
                cmdInvoice.Parameters.AddWithValue("@T_CityCode", null);
                cmdInvoice.Parameters.AddWithValue("@T_Address", null);
                cmdInvoice.Parameters.AddWithValue("@T_PostCode", null);
                cmdInvoice.Parameters.AddWithValue("@Tozih", null);


                // The caller's connection must not be open yet.
                con.Open();
                // Each pass overwrites all 26 parameters before executing, so rows never share
                // values.
                pishForooshList.ForEach(delegate (CTTMSEstateActivity sp) {


                    cmdInvoice.Parameters["@TarafeGharardadType"].Value = sp.TarafeGharardadType;
                    cmdInvoice.Parameters["@GharardadNumber"].Value = sp.GharardadNumber;
                    cmdInvoice.Parameters["@GharardadDate"].Value = sp.GharardadDate;
                    cmdInvoice.Parameters["@GharardadTypeCode"].Value = sp.GharardadTypeCode;
                    cmdInvoice.Parameters["@KarbariType"].Value = sp.KarbariType;
                    cmdInvoice.Parameters["@PelakSabti"].Value = sp.PelakSabti;
                    cmdInvoice.Parameters["@BargashtType"].Value = sp.BargashtType;
                    cmdInvoice.Parameters["@PardakhtDate"].Value = sp.PardakhtDate;
                    // Reset for each item before being passed by ref to the property lookup.
                    string melkState = null;
                    // The property location comes from sp.State and sp.City. The call fills
                    // melkState, which the next line converts, so the two lines must stay in this
                    // order.
                    cmdInvoice.Parameters["@Melk_CityCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(sp.State, sp.City, ref melkState));
                    cmdInvoice.Parameters["@Melk_StateCode"].Value = Convert.ToDecimal(melkState);
                    cmdInvoice.Parameters["@Melk_Address"].Value = sp.Melk_Address;
                    cmdInvoice.Parameters["@Price"].Value = sp.Price;
                    cmdInvoice.Parameters["@T_TypeCode"].Value = sp.T_TypeCode;
                    cmdInvoice.Parameters["@T_Tabeiat"].Value = sp.T_Tabeiat;
                    cmdInvoice.Parameters["@T_Name"].Value = sp.T_Name;
                    cmdInvoice.Parameters["@T_LastNameSherkatName"].Value = sp.T_LastNameSherkatName;
                    cmdInvoice.Parameters["@T_EconomicNO"].Value = sp.T_EconomicNO;
                    cmdInvoice.Parameters["@T_NationalCode"].Value = sp.T_NationalCode;
                    cmdInvoice.Parameters["@SanadNO"].Value = sp.SanadNO;
                    cmdInvoice.Parameters["@SanadDate"].Value = sp.SanadDate;
                    cmdInvoice.Parameters["@T_Tell"].Value = sp.T_Tell;
                    string tState = null;
                    // The counterparty location comes from sp.Person. A missing Person sends null
                    // state and city to the lookup.
                    cmdInvoice.Parameters["@T_CityCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(sp.Person?.State, sp.Person?.City, ref tState));
                    cmdInvoice.Parameters["@T_StateCode"].Value = Convert.ToDecimal(tState);
                    cmdInvoice.Parameters["@T_Address"].Value = sp.T_Address;
                    cmdInvoice.Parameters["@T_PostCode"].Value = sp.T_PostCode;
                    cmdInvoice.Parameters["@Tozih"].Value = sp.Tozih;
                    // Each activity is inserted as soon as its parameters are set.
                    cmdInvoice.ExecuteNonQuery();

                });

            }
            finally { cmdInvoice.Connection.Close(); }
        }

        /// <summary>
        /// Inserts one Kharid_Detail row per CTTMSPurchase. It handles detail rows and summary rows
        /// (IsSumTotal) differently. Unlike the other two exports, a failing row sets
        /// ExportTTMSError and rethrows with the buyer's name added.
        /// </summary>
        public void RptPurchaseToAccessFile(FileInfo ttmsSrcFile, OleDbConnection con
            , List<CTTMSPurchase> PurchaseList)
        {
            OleDbCommand cmdInvoice = null;
            try {
                // MaliatMaksoore is always written as the literal 0, and the six Arz_ columns are
                // always null. This leaves 26 placeholders for 33 columns.
                cmdInvoice = new OleDbCommand(@" INSERT INTO Kharid_Detail
                            ([Sarjam],[IsHagholAmalKari],[KalaKhadamatName], [Price], [MaliatArzeshAfzoodeh], [AvarezArzeshAfzoodeh],
                            [HCForoushandeTypeCode], [ForoushandeLastNameSherkatName],
                            [StateCode], [CityCode], [KalaCode], [KalaType], [ForoushandePostCode], 
                            [ForoushandeTell], [ForoushandeAddress], [ForoushandeName], 
                            [ForoushandeEconomicNO], [ForoushandeNationalCode],[HCForoushandeType1Code],
                            [BargashtType],[TakhfifPrice],[MaliatMaksoore],
                            [FactorNo],[FactorDate],[SanadNO],[SanadDate],[SayerAvarez],
                            [ArzBarabari_Price],[Arz_MaliatArzeshAfzoodeh],[Arz_AvarezArzeshAfzoodeh],[Arz_SayerAvarez],[Arz_TakhfifPrice],[Arz_MaliatMaksoore]
                            ) VALUES
                            (@Sarjam ,@IsHagholAmalKari ,@KalaKhadamatName, @Price, @MaliatArzeshAfzoodeh,@AvarezArzeshAfzoodeh,
                                @HCForoushandeTypeCode , @ForoushandeLastNameSherkatName ,
                                @StateCode , @CityCode, @KalaCode, @KalaType,
                                @ForoushandePostCode , @ForoushandeTell , @ForoushandeAddress ,
                                @ForoushandeName ,@ForoushandeEconomicNO , @ForoushandeNationalCode ,
                                @HCForoushandeType1Code ,@BargashtType,@TakhfifPrice, 0,
                                @FactorNo, @FactorDate,@SanadNO , @SanadDate , @SayerAvarez,
                                null,null,null,null,null,null
                                )", con);

                // Registered in the order of the VALUES placeholders, skipping the literals.
                // Because OleDb binds by position, this list and the SQL must change together.
                cmdInvoice.Parameters.AddWithValue("@Sarjam", null);
                cmdInvoice.Parameters.AddWithValue("@IsHagholAmalKari", null);
                cmdInvoice.Parameters.AddWithValue("@KalaKhadamatName", null);
                cmdInvoice.Parameters.AddWithValue("@Price", null);
                cmdInvoice.Parameters.AddWithValue("@MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@HCForoushandeTypeCode", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeLastNameSherkatName", null);
                cmdInvoice.Parameters.AddWithValue("@StateCode", null);
                cmdInvoice.Parameters.AddWithValue("@CityCode", null);
                cmdInvoice.Parameters.AddWithValue("@KalaCode", null);
                cmdInvoice.Parameters.AddWithValue("@KalaType", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandePostCode", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeTell", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeAddress", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeName", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeEconomicNO", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeNationalCode", null);
                cmdInvoice.Parameters.AddWithValue("@HCForoushandeType1Code", null);
                cmdInvoice.Parameters.AddWithValue("@BargashtType", null);
                cmdInvoice.Parameters.AddWithValue("@TakhfifPrice", null);
                cmdInvoice.Parameters.AddWithValue("@FactorNo", null);
                cmdInvoice.Parameters.AddWithValue("@FactorDate", null);
                cmdInvoice.Parameters.AddWithValue("@SanadNO", null);
                cmdInvoice.Parameters.AddWithValue("@SanadDate", null);
                cmdInvoice.Parameters.AddWithValue("@SayerAvarez", null);

                // The caller must pass a connection that is not open yet. It is closed in the
                // outer finally.
                con.Open();
                // A plain foreach is used here so that the catch below can name the failing
                // purchase.
                foreach (CTTMSPurchase PurchaseData in PurchaseList)
                {
                    try
                    {
                        // Returned purchases are written negative: RptPurchasePrepare has negated them.
                        // Only non-summary rows carry seller and document details. A summary row
                        // takes the else branch and clears them, so values from the previous row
                        // never leak into it.
                        if (!PurchaseData.IsSumTotal)
                        {
                            // A missing good title is written as an empty string, not as a
                            // database null.
                            cmdInvoice.Parameters["@KalaKhadamatName"].Value = PurchaseData.TTMSGoodTitle ??
                                "";

                            // Only a legal person gets 2. A natural person, any other type and a
                            // missing Person all get 1.
                            cmdInvoice.Parameters["@HCForoushandeTypeCode"].Value =
                                PurchaseData.Person?.PersonType == EPersonType.LegalPerson ? 2 : 1;
                            // A natural person's first name is written, or a single space if that
                            // name is null. Any other person type, including a missing Person,
                            // gets an empty string, because the conditional returns "" before ??
                            // can apply.
                            cmdInvoice.Parameters["@ForoushandeName"].Value =
                                (PurchaseData.Person?.PersonType == EPersonType.NaturalPerson ? PurchaseData.Person?.FName : "") ?? " ";
                            // A natural person gets the last name and anyone else gets
                            // CompanyName. A null result from either, including a missing Person,
                            // becomes a single space.
                            cmdInvoice.Parameters["@ForoushandeLastNameSherkatName"].Value =
                                (PurchaseData.Person?.PersonType == EPersonType.NaturalPerson ? PurchaseData.Person?.LName : PurchaseData.Person?.CompanyName) ?? " ";
                            // Filled by the lookup through ref. Its value after the call decides
                            // the StateCode column below.
                            string StateCode = "";
                            string CityCode = CPersonMgr.GetTTMSCityCode(
                                PurchaseData.Person?.State, PurchaseData.Person?.City, ref StateCode);

                            // A null city code is stored as DBNull. Otherwise the code string is
                            // converted to decimal.
                            if (CityCode == null)
                            {
                                cmdInvoice.Parameters["@CityCode"].Value = System.DBNull.Value;
                            }
                            else
                            {
                                cmdInvoice.Parameters["@CityCode"].Value = Convert.ToDecimal(CityCode);
                            }
                            // A null state code after the lookup is stored as DBNull, mirroring
                            // the city code.
                            if (StateCode == null)
                            {
                                cmdInvoice.Parameters["@StateCode"].Value = System.DBNull.Value;
                            }
                            else
                            {
                                cmdInvoice.Parameters["@StateCode"].Value = Convert.ToDecimal(StateCode);
                            }
                            // When Val64 of the good code returns 0, the code "1" is written.
                            // Otherwise the original code string is written unchanged.
                            cmdInvoice.Parameters["@KalaCode"].Value = CalrenorOther.Val64(
                                PurchaseData.TTMSGoodCode, true) == 0 ? "1" : PurchaseData.TTMSGoodCode;
                            // The good type is compared as an integer. A zero value is replaced by
                            // ECTTMSGoodType.Nothing, and any other value is written as it is.
                            cmdInvoice.Parameters["@KalaType"].Value =
                                 Convert.ToInt32(PurchaseData.GoodType) == 0 ? ECTTMSGoodType.Nothing :
                                 PurchaseData.GoodType;
                            // Missing postal code, phone, address, economic code or national code
                            // values, or a missing Person, become empty strings rather than
                            // database nulls.
                            cmdInvoice.Parameters["@ForoushandePostCode"].Value = PurchaseData.Person?.PostalCode ?? "";
                            cmdInvoice.Parameters["@ForoushandeTell"].Value = PurchaseData.Person?.Tel ?? "";
                            cmdInvoice.Parameters["@ForoushandeAddress"].Value = PurchaseData.Person?.Address ?? "";
                            cmdInvoice.Parameters["@ForoushandeEconomicNO"].Value = PurchaseData.Person?.EconomicalCode ?? "";
                            cmdInvoice.Parameters["@ForoushandeNationalCode"].Value = PurchaseData.Person?.SSN ?? "";
                            // The cast to int? lets ?? supply 5 when Person is null. Otherwise the
                            // person's HCForoushandeType1Code is written as an int.
                            cmdInvoice.Parameters["@HCForoushandeType1Code"].Value = (int?)PurchaseData.Person
                                ?.HCForoushandeType1Code ?? 5;
                            cmdInvoice.Parameters["@FactorNo"].Value = PurchaseData.BillNo ?? "";
                            cmdInvoice.Parameters["@FactorDate"].Value = PurchaseData.BillDate ?? "";
                            // DocNo is assigned without a fallback, unlike BillNo, BillDate and
                            // DocDate.
                            cmdInvoice.Parameters["@SanadNO"].Value = PurchaseData.DocNo;
                            cmdInvoice.Parameters["@SanadDate"].Value = PurchaseData.DocDate ?? "";
                        }
                        else
                        {
                            // A summary row assigns every seller and document parameter again.
                            // Some get empty strings and some get DBNull, matching how each column
                            // is left empty.
                            cmdInvoice.Parameters["@KalaKhadamatName"].Value = "";
                            cmdInvoice.Parameters["@HCForoushandeTypeCode"].Value = System.DBNull.Value;
                            cmdInvoice.Parameters["@ForoushandeLastNameSherkatName"].Value = "";
                            cmdInvoice.Parameters["@CityCode"].Value = System.DBNull.Value;
                            cmdInvoice.Parameters["@StateCode"].Value = System.DBNull.Value;
                            cmdInvoice.Parameters["@KalaCode"].Value = System.DBNull.Value;
                            cmdInvoice.Parameters["@KalaType"].Value = System.DBNull.Value;
                            cmdInvoice.Parameters["@ForoushandePostCode"].Value = "";
                            cmdInvoice.Parameters["@ForoushandeTell"].Value = "";
                            cmdInvoice.Parameters["@ForoushandeAddress"].Value = "";
                            cmdInvoice.Parameters["@ForoushandeName"].Value = "";
                            cmdInvoice.Parameters["@ForoushandeEconomicNO"].Value = "";
                            cmdInvoice.Parameters["@ForoushandeNationalCode"].Value = "";
                            cmdInvoice.Parameters["@HCForoushandeType1Code"].Value = System.DBNull.Value;
                            cmdInvoice.Parameters["@FactorNo"].Value = System.DBNull.Value;
                            cmdInvoice.Parameters["@FactorDate"].Value = "";
                            cmdInvoice.Parameters["@SanadNO"].Value = System.DBNull.Value;
                            cmdInvoice.Parameters["@SanadDate"].Value = "";
                        }


                        // Summary rows are marked -1 in Sarjam, and detail rows are marked 0.
                        cmdInvoice.Parameters["@Sarjam"].Value = PurchaseData.IsSumTotal ? -1 : 0;
                        // These fields are set after the branch because detail rows and summary
                        // rows fill them the same way.
                        cmdInvoice.Parameters["@IsHagholAmalKari"].Value = PurchaseData.IsViaAgent;
                        // RptPurchasePrepare has flipped Amount's sign, so a returned purchase
                        // writes a negative price string.
                        cmdInvoice.Parameters["@Price"].Value = PurchaseData.Amount.ToString() ?? "";
                        // IsReturned is written directly as the return flag.
                        cmdInvoice.Parameters["@BargashtType"].Value = PurchaseData.IsReturned;
                        // The cast to long drops any fraction toward zero. For example, 1234.7
                        // becomes "1234" and -1234.7 becomes "-1234". A zero tax is still written
                        // as "0".
                        cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value =
                            ((long)PurchaseData.Tax).ToString();
                        // The toll is truncated to an int. A zero result is written as an empty
                        // string rather than "0". For example, 0.6 becomes (int)0, which gives "",
                        // and 12.9 gives "12".
                        cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value =
                            (int)PurchaseData.Toll == 0 ? "" : ((int)PurchaseData.Toll).ToString();
                        // OtherToll is passed without conversion, unlike Tax and Toll, which are
                        // written as strings.
                        cmdInvoice.Parameters["@SayerAvarez"].Value = PurchaseData.OtherToll;

                        // The discount amount is written as it is, for detail rows and summary
                        // rows alike.
                        cmdInvoice.Parameters["@TakhfifPrice"].Value = PurchaseData.AmountOfDiscount;
                        // Each purchase is committed on its own. A failure on a later row leaves
                        // the earlier rows in Kharid_Detail.
                        cmdInvoice.ExecuteNonQuery();
                    }
                    catch (Exception exp)
                    {
                        // Sets the class's export error flag before rethrowing, so that callers
                        // can see that the purchase export failed.
                        ExportTTMSError = true;
                        // Rethrowing stops the loop, so no later purchase is inserted. The new
                        // exception keeps the original as its inner exception and adds the
                        // purchase's PersonName and the original message.
                        throw new Exception("اطلاعات در فايل اكسس ثبت نشد : " + PurchaseData.PersonName + ": " + exp.Message, exp);

                    }
                }
            }

            finally { cmdInvoice.Connection.Close(); }
        }


    }

}
