/*
 * Writes lists of import and export rows into two detail tables through an OLE DB connection, and
 * builds three landscape printed reports from CTTMSContractIn, CTTMSRent and CTTMSEstateActivity
 * lists. The two writers share one pattern. Each builds a single parameterized INSERT and
 * registers every parameter once with a null value. It then opens the caller's connection,
 * overwrites the parameter values and executes the command once per list item, and closes the
 * connection in a finally block. Both writers resolve the party's city and state codes for every
 * row through CPersonMgr.GetTTMSCityCode. The three print builders each configure a new CReport2
 * with a resource-based title formatted from the season and year text, add bound columns, attach
 * the list as data source, then prepare and render it before returning it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Data.OleDb;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Kernel;
using Solvorio.Sale;
using Solvorio.Purchase;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Contract;
using Solvorio.Person;
using Solvorio.Treasury;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        /// <summary>
        /// Inserts one Varedat_Detail row per CTTMSImport item through con. The connection must be
        /// closed on entry, because this method opens it itself and OleDbConnection.Open throws on
        /// a connection that is already open. An empty list still opens and closes the connection
        /// but inserts nothing. Rows are executed one by one with no transaction, so a failure
        /// partway leaves the earlier rows in the table.
        /// </summary>
        public void RptImportToAccessFile(FileInfo ttmsSrcFile, OleDbConnection con, List<CTTMSImport> ImportList)
        {
            // Declared outside the try so the finally block can reach the command and, through it,
            // the connection.
            OleDbCommand cmdInvoice = null;

            // The try covers command construction and the whole loop, so the finally block runs
            // whether the list finishes or an insert throws.
            try
            {
                // The OLE DB provider binds parameters by position, not by name. The placeholders
                // in VALUES must therefore follow the column list exactly, and so must the order
                // in which the parameters are added below. MaliatMaksoore gets the literal 0, so
                // it has a column but no parameter.
                cmdInvoice = new OleDbCommand(" INSERT INTO Varedat_Detail\r\n"
                    + "                            ([KharidType], [HCForoushandeTypeCode], [HCForoushandeType1Code], [ForoushandeName],\r\n"
                    + "                            [ForoushandeLastNameSherkatName], [FaragirCode],\r\n"
                    + "                            [KalaType], [KalaKhadamatName], [KalaCode], [KeshvarCode] , [ForoushandeStateCode], [ForoushandeCityCode], [ForoushandeAddress],\r\n"
                    + "                            [Price],[PriceParvane],[MaliatArzeshAfzoodeh] , [AvarezArzeshAfzoodeh] , [SayerAvarez] , [TakhfifPrice], [MaliatMaksoore],\r\n"
                    + "                            [ArzType],\r\n"
                    + "                            [Arz_Price],[Arz_PriceParvane], [Arz_MaliatArzeshAfzoodeh], [Arz_AvarezArzeshAfzoodeh] , [Arz_SayerAvarez], [Arz_TakhfifPrice], \r\n"
                    + "                            [ArzBarabari_Price], [ArzBarabari_PriceParvane], [ArzBarabari_TakhfifPrice], [ArzBarabari_MaliatArzeshAfzoodeh], [ArzBarabari_AvarezArzeshAfzoodeh] , [ArzBarabari_SayerAvarez],\r\n"
                    + "                            [MoadelRialiPrice],[MoadelRialiPriceParvane], [MoadelRialiTakhfifPrice], [MoadelRialiMaliatArzeshAfzoodeh], [MoadelRialiAvarezArzeshAfzoodeh] , [MoadelRialiSayerAvarez], \r\n"
                    + "                            [FactorNo],[FactorDate],[SanadNO],[SanadDate],\r\n"
                    + "                            [Kotaj_No],[Kotaj_Date],[LC_No],[LC_Date],[Gomrok_Arzyabi],[Gomrok_Vorud],[Tozih]\r\n"
                    + "                            ) VALUES\r\n"
                    + "                            (@KharidType, @HCForoushandeTypeCode, @HCForoushandeType1Code,@ForoushandeName,\r\n"
                    + "                                @ForoushandeLastNameSherkatName , @FaragirCode,\r\n"
                    + "                                @KalaType, @KalaKhadamatName ,@KalaCode, @KeshvarCode , @ForoushandeStateCode , @ForoushandeCityCode, @ForoushandeAddress ,\r\n"
                    + "                                @Price,@PriceParvane, @MaliatArzeshAfzoodeh, @AvarezArzeshAfzoodeh , @SayerAvarez ,@TakhfifPrice , 0,\r\n"
                    + "                                @ArzType,\r\n"
                    + "                                @Arz_Price,@Arz_PriceParvane, @Arz_MaliatArzeshAfzoodeh, @Arz_AvarezArzeshAfzoodeh , @Arz_SayerAvarez, @Arz_TakhfifPrice, \r\n"
                    + "                                @ArzBarabari_Price,@ArzBarabari_PriceParvane, @ArzBarabari_TakhfifPrice, @ArzBarabari_MaliatArzeshAfzoodeh, @ArzBarabari_AvarezArzeshAfzoodeh , @ArzBarabari_SayerAvarez, \r\n"
                    + "                                @MoadelRialiPrice,@MoadelRialiPriceParvane, @MoadelRialiTakhfifPrice, @MoadelRialiMaliatArzeshAfzoodeh, @MoadelRialiAvarezArzeshAfzoodeh , @MoadelRialiSayerAvarez, \r\n"
                    + "                                @FactorNo, @FactorDate, @SanadNO , @SanadDate,\r\n"
                    + "                                @Kotaj_No, @Kotaj_Date ,@LC_No, @LC_Date , @Gomrok_Arzyabi, @Gomrok_Vorud,@Tozih)", con);

                // Each parameter is registered once with a null value and later only has its Value
                // replaced, so the order fixed here is the binding order for every row. Adding,
                // dropping or moving one of these lines without the same change in the VALUES list
                // shifts every later value into the wrong column.
                cmdInvoice.Parameters.AddWithValue("@KharidType", null);
                cmdInvoice.Parameters.AddWithValue("@HCForoushandeTypeCode", null);
                cmdInvoice.Parameters.AddWithValue("@HCForoushandeType1Code", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeName", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeLastNameSherkatName", null);
                cmdInvoice.Parameters.AddWithValue("@FaragirCode", null);
                cmdInvoice.Parameters.AddWithValue("@KalaType", null);
                cmdInvoice.Parameters.AddWithValue("@KalaKhadamatName", null);
                cmdInvoice.Parameters.AddWithValue("@KalaCode", null);
                cmdInvoice.Parameters.AddWithValue("@KeshvarCode", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeStateCode", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeCityCode", null);
                cmdInvoice.Parameters.AddWithValue("@ForoushandeAddress", null);
                cmdInvoice.Parameters.AddWithValue("@Price", null);
                cmdInvoice.Parameters.AddWithValue("@PriceParvane", null);
                cmdInvoice.Parameters.AddWithValue("@MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@SayerAvarez", null);
                cmdInvoice.Parameters.AddWithValue("@TakhfifPrice", null);
                cmdInvoice.Parameters.AddWithValue("@ArzType", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_Price", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_PriceParvane", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_SayerAvarez", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_TakhfifPrice", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_Price", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_PriceParvane", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_TakhfifPrice", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_SayerAvarez", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiPrice", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiPriceParvane", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiTakhfifPrice", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiMaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiAvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiSayerAvarez", null);
                cmdInvoice.Parameters.AddWithValue("@FactorNo", null);
                cmdInvoice.Parameters.AddWithValue("@FactorDate", null);
                cmdInvoice.Parameters.AddWithValue("@SanadNO", null);
                cmdInvoice.Parameters.AddWithValue("@SanadDate", null);
                cmdInvoice.Parameters.AddWithValue("@Kotaj_No", null);
                cmdInvoice.Parameters.AddWithValue("@Kotaj_Date", null);
                cmdInvoice.Parameters.AddWithValue("@LC_No", null);
                cmdInvoice.Parameters.AddWithValue("@LC_Date", null);
                cmdInvoice.Parameters.AddWithValue("@Gomrok_Arzyabi", null);
                cmdInvoice.Parameters.AddWithValue("@Gomrok_Vorud", null);
                // This is the last parameter; it matches the final placeholder, @Tozih, in the
                // VALUES list.
                cmdInvoice.Parameters.AddWithValue("@Tozih", null);

                // Opened only after the command is fully set up, and kept open for the whole list
                // so that every row reuses the same connection.
                con.Open();
                // The same command object serves every item. All parameter values are overwritten
                // for each item before one INSERT runs, so the order of items in ImportList is the
                // order in which rows are inserted.
                ImportList.ForEach(item =>
                {
                    // Most values are copied straight from the item's properties; only the city
                    // and state codes are looked up and converted.
                    cmdInvoice.Parameters["@KharidType"].Value = item.KharidType;
                    cmdInvoice.Parameters["@HCForoushandeTypeCode"].Value = item.HCForoushandeTypeCode;
                    cmdInvoice.Parameters["@HCForoushandeType1Code"].Value = item.HCForoushandeType1Code;
                    cmdInvoice.Parameters["@ForoushandeName"].Value = item.ForoushandeName;
                    cmdInvoice.Parameters["@ForoushandeLastNameSherkatName"].Value = item.ForoushandeLastNameSherkatName;
                    cmdInvoice.Parameters["@FaragirCode"].Value = item.FaragirCode;
                    cmdInvoice.Parameters["@KalaType"].Value = item.KalaType;
                    cmdInvoice.Parameters["@KalaKhadamatName"].Value = item.KalaKhadamatName;
                    cmdInvoice.Parameters["@KalaCode"].Value = item.KalaCode;
                    cmdInvoice.Parameters["@KeshvarCode"].Value = item.KeshvarCode;
                    // A fresh local for each item, filled through the ref argument of
                    // GetTTMSCityCode, so one row's state cannot carry over into the next.
                    string foroushandeState = null;
                    // This call has to run before the state parameter is set, because it is the
                    // call that fills foroushandeState through ref. The city code it returns is
                    // converted to decimal before binding.
                    cmdInvoice.Parameters["@ForoushandeCityCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(item.State, item.City, ref foroushandeState));
                    // Convert.ToDecimal on a string gives 0 for null, so a lookup that leaves the
                    // state unset stores 0. Text that is not a number throws FormatException,
                    // which ends the loop and leaves rows already inserted in place.
                    cmdInvoice.Parameters["@ForoushandeStateCode"].Value = Convert.ToDecimal(foroushandeState);
                    cmdInvoice.Parameters["@ForoushandeAddress"].Value = item.ForoushandeAddress;
                    cmdInvoice.Parameters["@Price"].Value = item.Price;
                    cmdInvoice.Parameters["@PriceParvane"].Value = item.PriceParvane;
                    cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = item.MaliatArzeshAfzoodeh;
                    cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value = item.AvarezArzeshAfzoodeh;
                    cmdInvoice.Parameters["@SayerAvarez"].Value = item.SayerAvarez;
                    cmdInvoice.Parameters["@TakhfifPrice"].Value = item.TakhfifPrice;
                    cmdInvoice.Parameters["@ArzType"].Value = item.ArzType;
                    cmdInvoice.Parameters["@Arz_Price"].Value = item.Arz_Price;
                    cmdInvoice.Parameters["@Arz_PriceParvane"].Value = item.Arz_PriceParvane;
                    cmdInvoice.Parameters["@Arz_MaliatArzeshAfzoodeh"].Value = item.Arz_MaliatArzeshAfzoodeh;
                    cmdInvoice.Parameters["@Arz_AvarezArzeshAfzoodeh"].Value = item.Arz_AvarezArzeshAfzoodeh;
                    cmdInvoice.Parameters["@Arz_SayerAvarez"].Value = item.Arz_SayerAvarez;
                    cmdInvoice.Parameters["@Arz_TakhfifPrice"].Value = item.Arz_TakhfifPrice;
                    cmdInvoice.Parameters["@ArzBarabari_Price"].Value = item.ArzBarabari_Price;
                    cmdInvoice.Parameters["@ArzBarabari_PriceParvane"].Value = item.ArzBarabari_PriceParvane;
                    cmdInvoice.Parameters["@ArzBarabari_TakhfifPrice"].Value = item.ArzBarabari_TakhfifPrice;
                    cmdInvoice.Parameters["@ArzBarabari_MaliatArzeshAfzoodeh"].Value = item.ArzBarabari_MaliatArzeshAfzoodeh;
                    cmdInvoice.Parameters["@ArzBarabari_AvarezArzeshAfzoodeh"].Value = item.ArzBarabari_AvarezArzeshAfzoodeh;
                    cmdInvoice.Parameters["@ArzBarabari_SayerAvarez"].Value = item.ArzBarabari_SayerAvarez;
                    cmdInvoice.Parameters["@MoadelRialiPrice"].Value = item.MoadelRialiPrice;
                    cmdInvoice.Parameters["@MoadelRialiPriceParvane"].Value = item.MoadelRialiPriceParvane;
                    cmdInvoice.Parameters["@MoadelRialiTakhfifPrice"].Value = item.MoadelRialiTakhfifPrice;
                    cmdInvoice.Parameters["@MoadelRialiMaliatArzeshAfzoodeh"].Value = item.MoadelRialiMaliatArzeshAfzoodeh;
                    cmdInvoice.Parameters["@MoadelRialiAvarezArzeshAfzoodeh"].Value = item.MoadelRialiAvarezArzeshAfzoodeh;
                    cmdInvoice.Parameters["@MoadelRialiSayerAvarez"].Value = item.MoadelRialiSayerAvarez;
                    // The number and date fields are passed through exactly as the item holds
                    // them; any conversion to the column types is left to the provider.
                    cmdInvoice.Parameters["@FactorNo"].Value = item.FactorNo;
                    cmdInvoice.Parameters["@FactorDate"].Value = item.FactorDate;
                    cmdInvoice.Parameters["@SanadNO"].Value = item.SanadNO;
                    cmdInvoice.Parameters["@SanadDate"].Value = item.SanadDate;
                    cmdInvoice.Parameters["@Kotaj_No"].Value = item.Kotaj_No;
                    cmdInvoice.Parameters["@Kotaj_Date"].Value = item.Kotaj_Date;
                    cmdInvoice.Parameters["@LC_No"].Value = item.LC_No;
                    cmdInvoice.Parameters["@LC_Date"].Value = item.LC_Date;
                    cmdInvoice.Parameters["@Gomrok_Arzyabi"].Value = item.Gomrok_Arzyabi;
                    cmdInvoice.Parameters["@Gomrok_Vorud"].Value = item.Gomrok_Vorud;
                    cmdInvoice.Parameters["@Tozih"].Value = item.Tozih;

                    // Runs the INSERT for this item. An exception here leaves ForEach, so the
                    // remaining items are skipped, and control goes to the finally block.
                    cmdInvoice.ExecuteNonQuery();
                });
            }
            finally
            {
                // Closes through the command's Connection, which is the con that was passed in,
                // after the loop completes or an insert throws.
                cmdInvoice.Connection.Close();
            }
        }

        /// <summary>
        /// Mirrors RptImportToAccessFile for CTTMSExport items into Saderat_Detail. The column
        /// layout is the same, with Kharidar fields in place of Foroushande fields and
        /// Gomrok_khoruj in place of Gomrok_Vorud. The same rules hold: con must be closed on
        /// entry, an empty list inserts nothing, and rows are inserted one at a time with no
        /// transaction.
        /// </summary>
        private void RptExportToAccessFile(FileInfo ttmsSrcFile, OleDbConnection con, List<CTTMSExport> ExportList)
        {
            // Kept outside the try so the finally block can close the connection through it.
            OleDbCommand cmdInvoice = null;
            try
            {
                // Placeholders again bind by position. MaliatMaksoore is filled with the literal
                // 0, so the parameter list below has one entry fewer than the column list.
                cmdInvoice = new OleDbCommand(" INSERT INTO Saderat_Detail\r\n"
                    + "                            ([ForoushType], [HCKharidarTypeCode], [HCKharidarType1Code], [KharidarName],\r\n"
                    + "                            [KharidarLastNameSherkatName], [FaragirCode],\r\n"
                    + "                            [KalaType], [KalaKhadamatName], [KalaCode], [KeshvarCode] , [KharidarStateCode], [KharidarCityCode],\r\n"
                    + "                            [KharidarAddress],\r\n"
                    + "                            [Price],[PriceParvane],[MaliatArzeshAfzoodeh] , [AvarezArzeshAfzoodeh] , [SayerAvarez] , [TakhfifPrice],  [MaliatMaksoore],\r\n"
                    + "                            [ArzType],\r\n"
                    + "                            [Arz_Price],[Arz_PriceParvane], [Arz_MaliatArzeshAfzoodeh], [Arz_AvarezArzeshAfzoodeh] , [Arz_SayerAvarez], [Arz_TakhfifPrice], \r\n"
                    + "                            [ArzBarabari_Price], [ArzBarabari_PriceParvane], [ArzBarabari_TakhfifPrice], [ArzBarabari_MaliatArzeshAfzoodeh], [ArzBarabari_AvarezArzeshAfzoodeh] , [ArzBarabari_SayerAvarez], \r\n"
                    + "                            [MoadelRialiPrice],[MoadelRialiPriceParvane], [MoadelRialiTakhfifPrice], [MoadelRialiMaliatArzeshAfzoodeh], [MoadelRialiAvarezArzeshAfzoodeh] , [MoadelRialiSayerAvarez], \r\n"
                    + "                            [FactorNo],[FactorDate],[SanadNO],[SanadDate],\r\n"
                    + "                            [Kotaj_No],[Kotaj_Date],[LC_No],[LC_Date],[Gomrok_Arzyabi],[Gomrok_khoruj],[Tozih]\r\n"
                    + "                            ) VALUES\r\n"
                    + "                            (@ForoushType, @HCKharidarTypeCode, @HCKharidarType1Code,@KharidarName,\r\n"
                    + "                                @KharidarLastNameSherkatName , @FaragirCode,\r\n"
                    + "                                @KalaType, @KalaKhadamatName ,@KalaCode, @KeshvarCode , @KharidarStateCode , @KharidarCityCode, @KharidarAddress, \r\n"
                    + "                                @Price,@PriceParvane, @MaliatArzeshAfzoodeh, @AvarezArzeshAfzoodeh , @SayerAvarez, @TakhfifPrice, 0,\r\n"
                    + "                                @ArzType,\r\n"
                    + "                                @Arz_Price,@Arz_PriceParvane, @Arz_MaliatArzeshAfzoodeh, @Arz_AvarezArzeshAfzoodeh , @Arz_SayerAvarez, @Arz_TakhfifPrice, \r\n"
                    + "                                @ArzBarabari_Price,@ArzBarabari_PriceParvane, @ArzBarabari_TakhfifPrice, @ArzBarabari_MaliatArzeshAfzoodeh, @ArzBarabari_AvarezArzeshAfzoodeh , @ArzBarabari_SayerAvarez, \r\n"
                    + "                                @MoadelRialiPrice,@MoadelRialiPriceParvane, @MoadelRialiTakhfifPrice, @MoadelRialiMaliatArzeshAfzoodeh, @MoadelRialiAvarezArzeshAfzoodeh , @MoadelRialiSayerAvarez, \r\n"
                    + "                                @FactorNo, @FactorDate, @SanadNO , @SanadDate,\r\n"
                    + "                                @Kotaj_No, @Kotaj_Date ,@LC_No, @LC_Date , @Gomrok_Arzyabi, @Gomrok_khoruj,@Tozih)", con);

                // The order of these calls is the binding order and matches the VALUES list. This
                // includes KharidarStateCode before KharidarCityCode, even though the loop assigns
                // the city value first; the assignment order in the loop does not affect binding.
                cmdInvoice.Parameters.AddWithValue("@ForoushType", null);
                cmdInvoice.Parameters.AddWithValue("@HCKharidarTypeCode", null);
                cmdInvoice.Parameters.AddWithValue("@HCKharidarType1Code", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarName", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarLastNameSherkatName", null);
                cmdInvoice.Parameters.AddWithValue("@FaragirCode", null);
                cmdInvoice.Parameters.AddWithValue("@KalaType", null);
                cmdInvoice.Parameters.AddWithValue("@KalaKhadamatName", null);
                cmdInvoice.Parameters.AddWithValue("@KalaCode", null);
                cmdInvoice.Parameters.AddWithValue("@KeshvarCode", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarStateCode", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarCityCode", null);
                cmdInvoice.Parameters.AddWithValue("@KharidarAddress", null);
                cmdInvoice.Parameters.AddWithValue("@Price", null);
                cmdInvoice.Parameters.AddWithValue("@PriceParvane", null);
                cmdInvoice.Parameters.AddWithValue("@MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@SayerAvarez", null);
                cmdInvoice.Parameters.AddWithValue("@TakhfifPrice", null);
                cmdInvoice.Parameters.AddWithValue("@ArzType", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_Price", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_PriceParvane", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_SayerAvarez", null);
                cmdInvoice.Parameters.AddWithValue("@Arz_TakhfifPrice", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_Price", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_PriceParvane", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_TakhfifPrice", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_MaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_AvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@ArzBarabari_SayerAvarez", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiPrice", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiPriceParvane", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiTakhfifPrice", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiMaliatArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiAvarezArzeshAfzoodeh", null);
                cmdInvoice.Parameters.AddWithValue("@MoadelRialiSayerAvarez", null);
                cmdInvoice.Parameters.AddWithValue("@FactorNo", null);
                cmdInvoice.Parameters.AddWithValue("@FactorDate", null);
                cmdInvoice.Parameters.AddWithValue("@SanadNO", null);
                cmdInvoice.Parameters.AddWithValue("@SanadDate", null);
                cmdInvoice.Parameters.AddWithValue("@Kotaj_No", null);
                cmdInvoice.Parameters.AddWithValue("@Kotaj_Date", null);
                cmdInvoice.Parameters.AddWithValue("@LC_No", null);
                cmdInvoice.Parameters.AddWithValue("@LC_Date", null);
                cmdInvoice.Parameters.AddWithValue("@Gomrok_Arzyabi", null);
                cmdInvoice.Parameters.AddWithValue("@Gomrok_khoruj", null);
                cmdInvoice.Parameters.AddWithValue("@Tozih", null);

                // Opened once for the whole list; every row's ExecuteNonQuery uses this open
                // connection.
                con.Open();
                // Rows are written in ExportList order. Each pass replaces every parameter value
                // before executing, so no value is left over from the previous item.
                ExportList.ForEach(item =>
                {
                    cmdInvoice.Parameters["@ForoushType"].Value = item.ForoushType;
                    cmdInvoice.Parameters["@HCKharidarTypeCode"].Value = item.HCKharidarTypeCode;
                    cmdInvoice.Parameters["@HCKharidarType1Code"].Value = item.HCKharidarType1Code;
                    cmdInvoice.Parameters["@KharidarName"].Value = item.KharidarName;
                    cmdInvoice.Parameters["@KharidarLastNameSherkatName"].Value = item.KharidarLastNameSherkatName;
                    cmdInvoice.Parameters["@FaragirCode"].Value = item.FaragirCode;
                    cmdInvoice.Parameters["@KalaType"].Value = item.KalaType;
                    cmdInvoice.Parameters["@KalaKhadamatName"].Value = item.KalaKhadamatName;
                    cmdInvoice.Parameters["@KalaCode"].Value = item.KalaCode;
                    cmdInvoice.Parameters["@KeshvarCode"].Value = item.KeshvarCode;
                    // Filled by GetTTMSCityCode through ref. It is declared inside the lambda, so
                    // each item starts from null.
                    string kharidarState = null;
                    // Must run before the state line, since this call both returns the city code
                    // and sets kharidarState.
                    cmdInvoice.Parameters["@KharidarCityCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(item.State, item.City, ref kharidarState));
                    // A state left null becomes 0 through Convert.ToDecimal. Text that is not a
                    // number throws FormatException and ends the export, with the earlier rows
                    // already written.
                    cmdInvoice.Parameters["@KharidarStateCode"].Value = Convert.ToDecimal(kharidarState);
                    cmdInvoice.Parameters["@KharidarAddress"].Value = item.KharidarAddress;
                    cmdInvoice.Parameters["@Price"].Value = item.Price;
                    cmdInvoice.Parameters["@PriceParvane"].Value = item.PriceParvane;
                    cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = item.MaliatArzeshAfzoodeh;
                    cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value = item.AvarezArzeshAfzoodeh;
                    cmdInvoice.Parameters["@SayerAvarez"].Value = item.SayerAvarez;
                    cmdInvoice.Parameters["@TakhfifPrice"].Value = item.TakhfifPrice;
                    cmdInvoice.Parameters["@ArzType"].Value = item.ArzType;
                    cmdInvoice.Parameters["@Arz_Price"].Value = item.Arz_Price;
                    cmdInvoice.Parameters["@Arz_PriceParvane"].Value = item.Arz_PriceParvane;
                    cmdInvoice.Parameters["@Arz_MaliatArzeshAfzoodeh"].Value = item.Arz_MaliatArzeshAfzoodeh;
                    cmdInvoice.Parameters["@Arz_AvarezArzeshAfzoodeh"].Value = item.Arz_AvarezArzeshAfzoodeh;
                    cmdInvoice.Parameters["@Arz_SayerAvarez"].Value = item.Arz_SayerAvarez;
                    cmdInvoice.Parameters["@Arz_TakhfifPrice"].Value = item.Arz_TakhfifPrice;
                    cmdInvoice.Parameters["@ArzBarabari_Price"].Value = item.ArzBarabari_Price;
                    cmdInvoice.Parameters["@ArzBarabari_PriceParvane"].Value = item.ArzBarabari_PriceParvane;
                    cmdInvoice.Parameters["@ArzBarabari_TakhfifPrice"].Value = item.ArzBarabari_TakhfifPrice;
                    cmdInvoice.Parameters["@ArzBarabari_MaliatArzeshAfzoodeh"].Value = item.ArzBarabari_MaliatArzeshAfzoodeh;
                    cmdInvoice.Parameters["@ArzBarabari_AvarezArzeshAfzoodeh"].Value = item.ArzBarabari_AvarezArzeshAfzoodeh;
                    cmdInvoice.Parameters["@ArzBarabari_SayerAvarez"].Value = item.ArzBarabari_SayerAvarez;
                    cmdInvoice.Parameters["@MoadelRialiPrice"].Value = item.MoadelRialiPrice;
                    cmdInvoice.Parameters["@MoadelRialiPriceParvane"].Value = item.MoadelRialiPriceParvane;
                    cmdInvoice.Parameters["@MoadelRialiTakhfifPrice"].Value = item.MoadelRialiTakhfifPrice;
                    cmdInvoice.Parameters["@MoadelRialiMaliatArzeshAfzoodeh"].Value = item.MoadelRialiMaliatArzeshAfzoodeh;
                    cmdInvoice.Parameters["@MoadelRialiAvarezArzeshAfzoodeh"].Value = item.MoadelRialiAvarezArzeshAfzoodeh;
                    cmdInvoice.Parameters["@MoadelRialiSayerAvarez"].Value = item.MoadelRialiSayerAvarez;
                    cmdInvoice.Parameters["@FactorNo"].Value = item.FactorNo;
                    cmdInvoice.Parameters["@FactorDate"].Value = item.FactorDate;
                    cmdInvoice.Parameters["@SanadNO"].Value = item.SanadNO;
                    cmdInvoice.Parameters["@SanadDate"].Value = item.SanadDate;
                    cmdInvoice.Parameters["@Kotaj_No"].Value = item.Kotaj_No;
                    cmdInvoice.Parameters["@Kotaj_Date"].Value = item.Kotaj_Date;
                    cmdInvoice.Parameters["@LC_No"].Value = item.LC_No;
                    cmdInvoice.Parameters["@LC_Date"].Value = item.LC_Date;
                    cmdInvoice.Parameters["@Gomrok_Arzyabi"].Value = item.Gomrok_Arzyabi;
                    cmdInvoice.Parameters["@Gomrok_khoruj"].Value = item.Gomrok_khoruj;
                    cmdInvoice.Parameters["@Tozih"].Value = item.Tozih;

                    // One INSERT per item. An exception stops the remaining items and falls
                    // through to the finally block.
                    cmdInvoice.ExecuteNonQuery();
                });
            }
            finally
            {
                // Closes the caller's connection through the command after success or failure, so
                // the caller gets the connection back closed.
                cmdInvoice.Connection.Close();
            }
        }

        /// <summary>
        /// Builds and renders a landscape report of the rows in contractInList. When ShowAddress is
        /// true, an address column goes between the telephone and contract title columns. The title
        /// column's boolean argument is the opposite of ShowAddress. The string just before the
        /// alignment names a member path on the list items, such as ContractObj.PersonSide.Name,
        /// which reaches through the contract to its party.
        /// </summary>
        private static CReport2 RptContractInPrint(string SeasonText, string YearText, bool ShowAddress
            , List<CTTMSContractIn> contractInList)
        {

            // A new report for each call; nothing is shared between the three print builders.
            CReport2 report = new CReport2();

            // Landscape orientation and centre alignment are set before any columns are added, and
            // the two other builders use the same settings.
            report.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
            report.Alignment = EAlignment.Center;
            // The format string comes from the resource manager lookup, then string.Format puts
            // SeasonText in place of {0} and YearText in place of {1}.
            report.ReportTitle = string.Format(Solvorio.Resource.ResourceMgr.Instance().GetString("گزارش صورت وضعيت پيمانکاري {0} سال {1}"), SeasonText, YearText);
            report.SetHeaderFont(FontSize.Normal);
            report.SetBodyFont(FontSize.Normal);

            // The first three columns, bound to LineNumber, DocNo and DocDate, are set up the same
            // way in all three print builders.
            report.AddColumn(EReportCellType.Integer, "", Solvorio.Resource.ResourceMgr.Instance().GetString("رديف"), 9, false, "LineNumber", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.Integer, "", Solvorio.Resource.ResourceMgr.Instance().GetString("شماره"), 15, false, "DocNo", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("تاريخ"), 18, false, "DocDate", ContentAlignment.TopRight);

            // These party columns come from the related record reached through
            // ContractObj.PersonSide, not from fields on the item itself.
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("کارفرما"), 25, false, "ContractObj.PersonSide.Name", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("كد/ شناسه ملي"), 20, false, "ContractObj.PersonSide.SSN", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "ContractObj.PersonSide.EcoCode", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("تلفن"), 18, false, "ContractObj.PersonSide.Tel", ContentAlignment.TopRight);

            // The address column is optional. Leaving it out changes only which columns appear,
            // not the order of the others.
            if (ShowAddress)
            {
                report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("آدرس"), 30, false, "ContractObj.PersonSide.Address", ContentAlignment.TopRight);
            }

            // The fifth argument is !ShowAddress, so this column's flag is set only in the layout
            // where the address column was not added.
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("موضوع قرارداد"), 30, !ShowAddress, "ContractObj.Title", ContentAlignment.TopRight);

            // Currency columns pass two extra true arguments that the text columns leave out.
            // These two are bound to ConfimedBillAmount and ConfimedPureBillAmount on each item.
            report.AddColumn(EReportCellType.Currency, "", Solvorio.Resource.ResourceMgr.Instance().GetString("نا خالص صورت وضعيت"), 27, false, "ConfimedBillAmount", ContentAlignment.TopRight, true, true);
            report.AddColumn(EReportCellType.Currency, "", Solvorio.Resource.ResourceMgr.Instance().GetString("خالص صورت وضعيت"), 27, false, "ConfimedPureBillAmount", ContentAlignment.TopRight, true, true);

            // Tax and Toll close the layout; the rent report ends with the same two columns.
            report.AddColumn(EReportCellType.Currency, "", Solvorio.Resource.ResourceMgr.Instance().GetString("ماليات"), 20, false, "Tax", ContentAlignment.TopRight, true, true);
            report.AddColumn(EReportCellType.Currency, "", Solvorio.Resource.ResourceMgr.Instance().GetString("عوارض"), 20, false, "Toll", ContentAlignment.TopRight, true, true);
            

            // The list is attached before Prepare and Render, so both work on these items.
            report.DataSource = contractInList;
            // Prepare is called before Render on the underlying Report, so the CReport2 returned
            // to the caller is already rendered.
            report.Prepare();
            report.Report.Render();

            return report;
        }

        /// <summary>
        /// Builds the rent report in the same steps as RptContractInPrint. Here the party fields
        /// come from different paths: the name from PersonName on the item, the national and
        /// economic codes from Rental.Person, and the telephone and address from Person.
        /// ShowAddress only adds the address column; no other column's arguments depend on it.
        /// </summary>
        private static CReport2 RptRentPrint(string SeasonText, string YearText, bool ShowAddress
            , List<CTTMSRent> rentList)
        {

            // A fresh report object; the caller receives it already rendered.
            CReport2 report = new CReport2();

            report.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
            report.Alignment = EAlignment.Center;
            // Same title pattern as the other builders, with SeasonText as {0} and YearText as
            // {1}.
            report.ReportTitle = string.Format(Solvorio.Resource.ResourceMgr.Instance().GetString("گزارش اجاره {0} سال {1}"), SeasonText, YearText);
            report.SetHeaderFont(FontSize.Normal);
            report.SetBodyFont(FontSize.Normal);

            // The same three opening columns as the contract report, bound to LineNumber, DocNo
            // and DocDate.
            report.AddColumn(EReportCellType.Integer, "", Solvorio.Resource.ResourceMgr.Instance().GetString("رديف"), 9, false, "LineNumber", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.Integer, "", Solvorio.Resource.ResourceMgr.Instance().GetString("شماره"), 15, false, "DocNo", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("تاريخ"), 18, false, "DocDate", ContentAlignment.TopRight);

            // Bound to PersonName directly on the item rather than through a related object.
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("فروشنده"), 32, false, "PersonName", ContentAlignment.TopRight);
            // The national and economic code columns read through Rental.Person.
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("كد/ شناسه ملي"), 20, false, "Rental.Person.SSN", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "Rental.Person.EcoCode", ContentAlignment.TopRight);
            // The telephone, and the optional address below it, read Person directly, unlike the
            // two code columns above, which go through Rental.
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("تلفن"), 18, false, "Person.Tel", ContentAlignment.TopRight);

            // When ShowAddress is false, the layout runs straight from telephone to the
            // Rental.KarbariTypeTitle column.
            if (ShowAddress)
            {
                report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("آدرس"), 30, false, "Person.Address", ContentAlignment.TopRight);
            }

            // Bound to Rental.KarbariTypeTitle, reached through the item's Rental.
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("نوع كاربري"), 25, false, "Rental.KarbariTypeTitle", ContentAlignment.TopRight);

            // A single Amount currency column, followed by Tax and Toll with the same extra flags.
            report.AddColumn(EReportCellType.Currency, "", Solvorio.Resource.ResourceMgr.Instance().GetString("مبلغ"), 25, false, "Amount", ContentAlignment.TopRight, true, true);

            report.AddColumn(EReportCellType.Currency, "", Solvorio.Resource.ResourceMgr.Instance().GetString("ماليات"), 20, false, "Tax", ContentAlignment.TopRight, true, true);
            report.AddColumn(EReportCellType.Currency, "", Solvorio.Resource.ResourceMgr.Instance().GetString("عوارض"), 20, false, "Toll", ContentAlignment.TopRight, true, true);
            

            // The data source is set before Prepare and Render, in the same order as the other
            // builders.
            report.DataSource = rentList;
            report.Prepare();
            report.Report.Render();

            return report;
        }

        /// <summary>
        /// Builds a landscape report from pishForooshList. The identity columns read Person
        /// directly and take the name from PersonName. They are followed by contract number,
        /// contract date and the item's own Address. The report ends with a single Amount currency
        /// column and has no Tax or Toll columns.
        /// </summary>
        private static CReport2 RptPishForooshtPrint(string SeasonText, string YearText, bool ShowAddress
            , List<CTTMSEstateActivity> pishForooshList)
        {
            // Configured the same way as the other two reports: landscape, centred, with normal
            // header and body fonts.
            CReport2 report = new CReport2();

            report.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
            report.Alignment = EAlignment.Center;
            // SeasonText fills {0} and YearText fills {1} in the resource-based title.
            report.ReportTitle = string.Format(Solvorio.Resource.ResourceMgr.Instance().GetString("گزارش پيش فروش ساختمان {0} سال {1}"), SeasonText, YearText);
            report.SetHeaderFont(FontSize.Normal);
            report.SetBodyFont(FontSize.Normal);

            report.AddColumn(EReportCellType.Integer, "", Solvorio.Resource.ResourceMgr.Instance().GetString("رديف"), 9, false, "LineNumber", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.Integer, "", Solvorio.Resource.ResourceMgr.Instance().GetString("شماره"), 15, false, "DocNo", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("تاريخ"), 18, false, "DocDate", ContentAlignment.TopRight);

            // Bound to PersonName on the item; the following code and telephone columns read
            // Person directly.
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("طرف معامله"), 32, false, "PersonName", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("كد/ شناسه ملي"), 20, false, "Person.SSN", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "Person.EcoCode", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("تلفن"), 18, false, "Person.Tel", ContentAlignment.TopRight);

            // The optional Person.Address column goes before the contract columns when ShowAddress
            // is true.
            if (ShowAddress)
            {
                report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("آدرس"), 30, false, "Person.Address", ContentAlignment.TopRight);
            }

            // Contract number and date are bound to ContractNo and ContractDate on the item.
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("شماره قرارداد"), 15, false, "ContractNo", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("تاريخ قرارداد"), 18, false, "ContractDate", ContentAlignment.TopRight);
            // Bound to the item's own Address member, separate from the Person.Address used by the
            // optional column above.
            report.AddColumn(EReportCellType.String, "", Solvorio.Resource.ResourceMgr.Instance().GetString("آدرس ملك"), 30, false, "Address", ContentAlignment.TopRight);

            // The only currency column in this report, with the same two extra true arguments as
            // the currency columns elsewhere.
            report.AddColumn(EReportCellType.Currency, "", Solvorio.Resource.ResourceMgr.Instance().GetString("مبلغ"), 27, false, "Amount", ContentAlignment.TopRight, true, true);
            
            // Attached before Prepare and Render so the returned report holds these rows already
            // rendered.
            report.DataSource = pishForooshList;
            report.Prepare();
            report.Report.Render();

            return report;
        }
    }
}
