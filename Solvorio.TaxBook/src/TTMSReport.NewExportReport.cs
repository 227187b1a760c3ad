/*
 * Builds the TTMS tax export for one folder. DoReport checks its inputs, creates the Access
 * database and clears old .ttms.txt outputs. It then runs the sale, purchase, export, import,
 * estate-activity, rent, contract-in and contract-out sections in that fixed order, streaming
 * progress strings to the caller. Each section gets rows from an OnDoExport* call, filters them by
 * chapter and passes a non-empty list to a Do*Report writer. InsertExportRecord fills and runs one
 * insert for an export row, and the Collect*PersonErrors helpers gather failing persons into a
 * shared list and signal a CountdownEvent so several can run at once.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Sale;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Util;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Solvorio.Person;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        /// <summary>
        /// DoReport is an iterator, so none of its body runs, not even the argument checks, until
        /// the caller starts enumerating, and exceptions surface from MoveNext. The yielded objects
        /// are progress strings, and every section is written only if the caller enumerates to the
        /// end.
        /// </summary>
        public IEnumerable<object> DoReport(DBSession dbs, string xBaseDirectory, bool ExportTTMS, FileInfo AccessFile, ETTMSChapter[] TTMSChapters, bool IsAggregateSmallAmounts, bool IsAggregateByPerson, bool IsNotAggregateLargeAmounts, Func<string, bool> UserConfrim, bool ExportSaleError, bool MarkReported, bool ExportPurchaseError, bool ExportExportError, bool ExportImportError, bool ExportEstateActivityError, bool ExportRentError, bool ExportContractInError, bool ExportContractOutError)
        {
            // Only the four reference arguments are null-checked here; TTMSChapters is checked
            // separately below with its own message.
            if ((dbs == null) || (xBaseDirectory == null) || (AccessFile == null) || (UserConfrim == null))
                throw new Exception(
                    "پارامتر های ورودی متد  IEnumerable<object> DoReport");

            // A whitespace-only path passes the null check above but is rejected here, before
            // Directory.Exists is tried.
            if (string.IsNullOrWhiteSpace(xBaseDirectory))
                throw new Exception("پوشه مورد نظر وارد نشده است");

            if (!Directory.Exists(xBaseDirectory))
                throw new Exception($"پوشه مورد نظر :'{xBaseDirectory}' یافت نشد");

            if (!ExportTTMS)
                throw new Exception($"عدم درخواست ایجاد فایل تیتمس");

            if (TTMSChapters == null)
                throw new Exception($"فصل مالیتی انتخاب نشده است");

            // The options are kept on the instance; this method itself later reads ExportTTMS and
            // UserConfrim back from these fields.
            this.ExportTTMS = ExportTTMS;
            this.TTMSChapters = TTMSChapters;
            this.IsAggregateSmallAmounts = IsAggregateSmallAmounts;
            this.IsAggregateByPerson = IsAggregateByPerson;
            this.IsNotAggregateLargeAmounts = IsNotAggregateLargeAmounts;
            this.UserConfrim = UserConfrim;
             
            // When the Access file exists, ExportTTMSError becomes the negation of the user's
            // answer, so declining sets it true and the next check throws. When the file does not
            // exist, ExportTTMSError keeps whatever value the instance already held.
            if (AccessFile.Exists)
            {
                ExportTTMSError = !this.UserConfrim.Invoke($"فایل اکسس در مسیر '{xBaseDirectory}' وجود دارد آیا مایل به بازنویسی فایل می باشید؟");
            }

            if (ExportTTMSError)
                throw new Exception($"خطا در ایجاد فایل اکسس، فایل مورد نظر در مسیر {xBaseDirectory} خالی نیست");

            // CreateAccessDb runs before the text-file prompt below, so the database is created
            // even if the user then declines to overwrite the outputs.
            CreateAccessDb(AccessFile);

            // Four output files from earlier runs; ContractOut and ContractIn are handled
            // separately below, and the Sale and Purchase files are not part of this set.
            var SrcFiles = new[] {new FileInfo($@"{xBaseDirectory}\Export.ttms.txt"), new FileInfo($@"{xBaseDirectory}\Import.ttms.txt"), new FileInfo($@"{xBaseDirectory}\EstateActivity.ttms.txt"), new FileInfo($@"{xBaseDirectory}\Rent.ttms.txt")};

            // If any earlier output exists, a second confirmation is asked; a "no" ends the
            // enumeration quietly with no exception, leaving the newly created Access database in
            // place.
            if (SrcFiles.Any(srcFile => srcFile.Exists) || File.Exists($@"{xBaseDirectory}\ContractOut.ttms.txt") || File.Exists($@"{xBaseDirectory}\ContractIn.ttms.txt"))
                if (!this.UserConfrim.Invoke($"تعداد فایل های ایجاد شده در مسیر صدور فایل های مالیاتی بیش از 4 فایل می باشد و احتمال دارد این فایلها از تعداد واحدهایی دیگر باشد. آیا مایل به بازنویسی فایل می باشید؟"))
                    yield break;


            // FileInfo.Delete does nothing for a missing file, so all four are deleted without
            // checking Exists; each deletion is bracketed by start and end progress messages.
            foreach (FileInfo file in SrcFiles)
            {
                yield return $"حذف فایل : {file.Name}";
                file.Delete();
                yield return $"پایان حذف  : {file.Name}";
            }

            // The contract files are deleted only when present, with the same start and end
            // messages as above.
            if (File.Exists($@"{xBaseDirectory}\ContractOut.ttms.txt"))
            {
                yield return $"حذف فایل : ContractOut.ttms.txt";
                File.Delete($@"{xBaseDirectory}\ContractOut.ttms.txt");
                yield return $"پایان حذف  : ContractOut.ttms.txt";
            }

            if (File.Exists($@"{xBaseDirectory}\ContractIn.ttms.txt"))
            {
                yield return $"حذف فایل : ContractIn.ttms.txt";
                File.Delete($@"{xBaseDirectory}\ContractIn.ttms.txt");
                yield return $"پایان حذف  : ContractIn.ttms.txt";
            }

            // A using declaration inside an iterator keeps the connection open until enumeration
            // completes or the caller disposes the enumerator, so it spans all the sections below.
            using var connection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;" +
                                      $"Data Source={AccessFile.FullName};");
            connection.Open();

            yield return $"پایان بازنشانی پوشه صدور فایل های مالیاتی";

            var saleFile = new FileInfo($@"{xBaseDirectory}\Sale.ttms.txt");

            // A method with an out parameter cannot be an iterator, so OnDoExportSale assigns
            // saleItems during the call itself; the returned sequence is then drained only to
            // relay its progress.
            var saleProgress = OnDoExportSale(dbs, this.ExportTTMS, saleFile, out var saleItems);
            foreach (var item in saleProgress)
                yield return item;

            // A null list ends the whole enumeration here, so every later section is skipped, not
            // only sales; the same holds for each null check below.
            if (saleItems == null) yield break;

            // Keeps sale rows of chapters 1 to 3, plus any row whose ExportSaleType is Export
            // whatever its chapter. Example: a Chapter4 export-type row is kept, while a Chapter4
            // domestic row is dropped.
            var sales = new List<CTTMSSale>(from pbi in saleItems
                                      where pbi.SellChapter == ETTMSChapter.Chapter1 ||
                                            pbi.SellChapter == ETTMSChapter.Chapter2 ||
                                            pbi.SellChapter == ETTMSChapter.Chapter3 ||
                                            pbi.ExportSaleType == ECTTMSExportSaleType.Export
                                      select pbi);

            // Sales are written without the empty-list check used by the other sections, and
            // DoSaleReport also receives this instance.
            var saleResult = DoSaleReport(AccessFile.FullName, sales, saleFile, this);

            var purchaseFile = new FileInfo($@"{xBaseDirectory}\Purchase.ttms.txt");

            var purchaseProgress = OnDoExportPurchase(dbs, this.ExportTTMS, purchaseFile, out var purchaseItems);
            foreach (var item in purchaseProgress)
                yield return item;

            if (purchaseItems == null) yield break;

            // Purchases keep chapters 1 to 4, one more chapter than sales.
            var purchases = new List<CTTMSPurchase>(from pbi in purchaseItems
                                          where pbi.PurchaseChapter == ETTMSChapter.Chapter1 ||
                                                pbi.PurchaseChapter == ETTMSChapter.Chapter2 ||
                                                pbi.PurchaseChapter == ETTMSChapter.Chapter3 ||
                                                pbi.PurchaseChapter == ETTMSChapter.Chapter4
                                          select pbi);

            // Only two cases act: both lists empty reports one combined completion message, and a
            // non-empty purchase list is written. With no purchases but some sales, nothing
            // happens here.
            switch (purchases.Count)
            {
                case 0 when sales.Count == 0:
                    OnReportProgress("پایان ایجاد فایل فروش و خرید کالا و خدمات ");
                    break;
                case > 0:
                    DoPurchaseReport(AccessFile.FullName, purchases, purchaseFile);
                    break;
            }

            // Announces the start of the export and import sections before the export rows are
            // read.
            yield return "ایجاد فایل صادرات و واردات";
            var exportFile = new FileInfo($@"{xBaseDirectory}\Export.ttms.txt");
            var exportProgress = OnDoExportExport(dbs, this.ExportTTMS, exportFile, out var exportItems);
            foreach (var item in exportProgress)
                yield return item;

            if (exportItems == null) yield break;

            // Export rows keep chapters 1 to 3.
            var exports = new List<CTTMSExport>(from pbi in exportItems
                                        where pbi.ExportChapter == ETTMSChapter.Chapter1 ||
                                              pbi.ExportChapter == ETTMSChapter.Chapter2 ||
                                              pbi.ExportChapter == ETTMSChapter.Chapter3
                                        select pbi);
            // An empty list only reports completion; otherwise the writer runs. The same shape
            // repeats for every later section.
            switch (exports.Count)
            {
                case 0:
                    OnReportProgress("پایان ایجاد فایل صادرات");
                    break;
                case > 0:
                    DoExportReport(AccessFile.FullName, exports, exportFile);
                    break;
            }

            var importFile = new FileInfo($@"{xBaseDirectory}\Import.ttms.txt");

            var importProgress = OnDoExportImport(dbs, this.ExportTTMS, importFile, out var importItems);
            foreach (var item in importProgress)
                yield return item;

            if (importItems == null) yield break;

            // Import rows keep chapters 1, 2, 5 and 6, a different set from exports.
            var imports = new List<CTTMSImport>(from pbi in importItems
                                        where pbi.PaymentChapter == ETTMSChapter.Chapter1 ||
                                              pbi.PaymentChapter == ETTMSChapter.Chapter2 ||
                                              pbi.PaymentChapter == ETTMSChapter.Chapter5 ||
                                              pbi.PaymentChapter == ETTMSChapter.Chapter6
                                        select pbi);

            switch (imports.Count)
            {
                case 0:
                    OnReportProgress("پایان ایجاد فایل واردات");
                    break;
                case > 0:
                    DoImportReport(AccessFile.FullName, imports, importFile);
                    break;
            }

            var estateActivityFile = new FileInfo($@"{xBaseDirectory}\EstateActivity.ttms.txt");

            var estateActivityProgress = OnDoExportEstateActivity(dbs, this.ExportTTMS, estateActivityFile, out var estateActivityItems);
            foreach (var item in estateActivityProgress)
                yield return item;

            if (estateActivityItems == null) yield break;

            // Estate-activity rows keep chapters 3 and 4.
            var estateActivities = new List<CTTMSEstateActivity>(from pbi in estateActivityItems
                                                where pbi.EstateActivityChapter == ETTMSChapter.Chapter3 ||
                                                      pbi.EstateActivityChapter == ETTMSChapter.Chapter4
                                                select pbi);
            switch (estateActivities.Count)
            {
                case 0:
                    OnReportProgress("پایان ایجاد فایل اموال غیرمنقول");
                    break;
                case > 0:
                    DoEstateActivityReport(AccessFile.FullName, estateActivities, estateActivityFile);
                    break;
            }

            var rentFile = new FileInfo($@"{xBaseDirectory}\Rent.ttms.txt");

            var rentProgress = OnDoExportRent(dbs, this.ExportTTMS, rentFile, out var rentItems);
            foreach (var item in rentProgress)
                yield return item;

            if (rentItems == null) yield break;

            // Rent rows keep only Chapter3.
            var rents = new List<CTTMSRent>(from pbi in rentItems
                                      where pbi.Chapter == ETTMSChapter.Chapter3
                                      select pbi);
            switch (rents.Count)
            {
                case 0:
                    OnReportProgress("پایان ایجاد فایل اجاره اموال غیرمنقول");
                    break;
                case > 0:
                    DoRentReport(AccessFile.FullName, rents, rentFile);
                    break;
            }

            var contractInFile = new FileInfo($@"{xBaseDirectory}\ContractIn.ttms.txt");

            var contractInProgress = OnDoExportContractIn(dbs, this.ExportTTMS, contractInFile, out var contractInItems);
            foreach (var item in contractInProgress)
                yield return item;

            if (contractInItems == null) yield break;

            // Contract-in rows keep only Chapter3; DoContractReport is called for both contract
            // kinds with their own list types.
            var contractIns = new List<CTTMSContractIn>(from pbi in contractInItems
                                            where pbi.TTMSChapter == ETTMSChapter.Chapter3
                                            select pbi);
            switch (contractIns.Count)
            {
                case 0:
                    OnReportProgress("پایان ایجاد فایل عقود خرید");
                    break;
                case > 0:
                    DoContractReport(AccessFile.FullName, contractIns, contractInFile);
                    break;
            }

            var contractOutFile = new FileInfo($@"{xBaseDirectory}\ContractOut.ttms.txt");

            var contractOutProgress = OnDoExportContractOut(dbs, this.ExportTTMS, contractOutFile, out var contractOutItems);
            foreach (var item in contractOutProgress)
                yield return item;

            if (contractOutItems == null) yield break;

            // Contract-out rows keep only Chapter3, as for contract-in.
            var contractOuts = new List<CTTMSContractOut>(from pbi in contractOutItems
                                             where pbi.TTMSChapter == ETTMSChapter.Chapter3
                                             select pbi);
            switch (contractOuts.Count)
            {
                case 0:
                    OnReportProgress("پایان ایجاد فایل عقود فروش");
                    break;
                case > 0:
                    DoContractReport(AccessFile.FullName, contractOuts, contractOutFile);
                    break;
            }
        }

        /// <summary>
        /// Fills the parameters of cmdInvoice and executes it once for row x. The command must
        /// already hold every parameter name used below, because the indexer lookup of a missing
        /// name throws.
        /// </summary>
        private void InsertExportRecord(OleDbCommand cmdInvoice, CTTMSExport x)
        {
            try
            {
                // Returned rows are written with negated amounts. The object itself is changed, so
                // inserting the same row twice would flip the signs back. Example: an
                // AmountAccordingOffice of 2,500,000 on a returned row is written as -2,500,000.
                // Only these six rial amounts are negated; the currency amounts keep their sign.
                if (x.IsReturned)
                {
                    x.AmountAccordingLicence *= -1d;
                    x.AmountAccordingOffice *= -1d;
                    x.AmountOfDiscount *= -1d;
                    x.Tax *= -1d;
                    x.Toll *= -1d;
                    x.OtherToll *= -1d;
                }

                var parameters = cmdInvoice.Parameters;

                // Writes DBNull when the condition holds, otherwise the given value; the amount
                // columns below use it to blank out whole column groups.
                object NullIf(bool isNull, object value) => isNull ? DBNull.Value : value;

                parameters["@ForoushType"].Value = x.ExportSaleType;
                // 2 for a legal person, 1 for a real person or when Person is null.
                parameters["@HCKharidarTypeCode"].Value = x.Person != null && x.Person.PersonType == EPersonType.Legal ? 2 : 1;

                // A real person gets first and last names; anyone else gets "" as first name and
                // CompanyName as last. Only a null falls back to a single space: a real person
                // with a null FName gives " ", but a legal person's first name stays "" because ""
                // is not null.
                var isRealPerson = x.Person != null && x.Person.PersonType == EPersonType.Real;
                parameters["@KharidarName"].Value = (isRealPerson ? x.Person?.FName : "") ?? " ";
                parameters["@KharidarLastNameSherkatName"].Value = (isRealPerson ? x.Person?.LName : x.Person?.CompanyName) ?? " ";
                parameters["@FaragirCode"].Value = x.Person?.SSN ?? "";
                // When CalrenorOther.Val64 yields 0L for the code, "1" is written instead of the
                // code.
                parameters["@KalaCode"].Value = CalrenorOther.Val64(x.TTMSGoodCode, true) == 0L ? "1" : x.TTMSGoodCode;
                // A GoodType whose underlying value is 0 is written as ECTTMSGoodType.Other.
                parameters["@KalaType"].Value = Convert.ToInt32(x.GoodType) == 0 ? ECTTMSGoodType.Other : x.GoodType;
                parameters["@KalaKhadamatName"].Value = x.TTMSGoodTitle;
                parameters["@SanadNO"].Value = x.DocNo;
                parameters["@SanadDate"].Value = x.DocDate ?? "";
                parameters["@Tozih"].Value = x.Comment ?? "";

                var isExport = x.ExportSaleType == ECTTMSExportSaleType.Export;

                // Export rows fill customs, LC and declaration fields and blank the buyer location
                // and invoice fields; non-export rows do the reverse.
                if (isExport)
                {
                    parameters["@HCKharidarType1Code"].Value = DBNull.Value;
                    // An empty CountryCode becomes 0; a non-numeric code makes Convert.ToDecimal
                    // throw, and the catch below wraps that error.
                    parameters["@KeshvarCode"].Value = x.CountryCode == "" ? decimal.Zero : Convert.ToDecimal(x.CountryCode);
                    parameters["@KharidarCityCode"].Value = DBNull.Value;
                    parameters["@KharidarStateCode"].Value = DBNull.Value;
                    parameters["@KharidarAddress"].Value = DBNull.Value;
                    parameters["@Kotaj_No"].Value = x.CuretageNO.ToString();
                    parameters["@Kotaj_Date"].Value = x.CuretageDate ?? "";
                    parameters["@LC_No"].Value = x.LCNO.ToString();
                    parameters["@LC_Date"].Value = x.LCDate ?? "";
                    parameters["@Gomrok_Arzyabi"].Value = x.EvaluationCustomsCode.ToString();
                    parameters["@Gomrok_khoruj"].Value = x.InputOutputCustomsCode.ToString();
                    parameters["@FactorNo"].Value = DBNull.Value;
                    parameters["@FactorDate"].Value = "";
                }
                else
                {
                    // Free-zone buyers get 1; every other buyer, including a missing person, gets
                    // DBNull.
                    parameters["@HCKharidarType1Code"].Value = x.Person?.HCKharidarType1Code == EHCKharidarType1Code.FreeZone ? (object)1 : DBNull.Value;

                    // Without a country code the buyer is located by state and city:
                    // GetTTMSCityCode returns the city code and fills stateCode by ref.
                    // Convert.ToDecimal of a null string yields 0.
                    if (x.CountryCode == "")
                    {
                        parameters["@KeshvarCode"].Value = DBNull.Value;
                        string stateCode = null;
                        parameters["@KharidarCityCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(x.State, x.City, ref stateCode));
                        parameters["@KharidarStateCode"].Value = Convert.ToDecimal(stateCode);
                        parameters["@KharidarAddress"].Value = x.DeliverAddress ?? "";
                    }
                    else
                    {
                        parameters["@KeshvarCode"].Value = Convert.ToDecimal(x.CountryCode);
                        parameters["@KharidarCityCode"].Value = DBNull.Value;
                        parameters["@KharidarStateCode"].Value = DBNull.Value;
                        parameters["@KharidarAddress"].Value = "";
                    }

                    parameters["@Kotaj_No"].Value = DBNull.Value;
                    parameters["@Kotaj_Date"].Value = "";
                    parameters["@LC_No"].Value = "";
                    parameters["@LC_Date"].Value = "";
                    parameters["@Gomrok_Arzyabi"].Value = DBNull.Value;
                    parameters["@Gomrok_khoruj"].Value = DBNull.Value;
                    parameters["@FactorNo"].Value = x.BillNo ?? "";
                    parameters["@FactorDate"].Value = x.BillDate ?? "";
                }

                // CurrencyState decides which groups are nulled: Currency nulls the rial columns,
                // Rial nulls the currency, rate and rial-equivalent columns, and any other state
                // fills both. Licence columns are filled only for exports, discount columns only
                // for non-exports. Example: an export row in Rial state fills Price and
                // PriceParvane, leaves TakhfifPrice null and nulls every Arz, ArzBarabari and
                // MoadelRiali column.
                var isCurrencyOnly = x.CurrencyState == ETTMSCurrencyState.Currency;
                var isRialOnly = x.CurrencyState == ETTMSCurrencyState.Rial;

                parameters["@Price"].Value = NullIf(isCurrencyOnly, x.AmountAccordingOffice);
                parameters["@PriceParvane"].Value = NullIf(isCurrencyOnly || !isExport, x.AmountAccordingLicence);
                parameters["@TakhfifPrice"].Value = NullIf(isCurrencyOnly || isExport, x.AmountOfDiscount);
                parameters["@MaliatArzeshAfzoodeh"].Value = NullIf(isCurrencyOnly, x.Tax);
                parameters["@AvarezArzeshAfzoodeh"].Value = NullIf(isCurrencyOnly, x.Toll);
                parameters["@SayerAvarez"].Value = NullIf(isCurrencyOnly, x.OtherToll);

                parameters["@ArzType"].Value = NullIf(isRialOnly, x.Currency);
                parameters["@Arz_Price"].Value = NullIf(isRialOnly, x.AmountAccordingOfficeCurrency);
                parameters["@Arz_PriceParvane"].Value = NullIf(isRialOnly || !isExport, x.AmountAccordingLicenceCurrency);
                parameters["@Arz_TakhfifPrice"].Value = NullIf(isRialOnly || isExport, x.AmountOfDiscountCurrency);
                parameters["@Arz_MaliatArzeshAfzoodeh"].Value = NullIf(isRialOnly, x.TaxCurrency);
                parameters["@Arz_AvarezArzeshAfzoodeh"].Value = NullIf(isRialOnly, x.TollCurrency);
                parameters["@Arz_SayerAvarez"].Value = NullIf(isRialOnly, x.OtherTollCurrency);

                parameters["@ArzBarabari_Price"].Value = NullIf(isRialOnly, x.AmountAccordingOfficeCurrencyRate);
                parameters["@ArzBarabari_PriceParvane"].Value = NullIf(isRialOnly || !isExport, x.AmountAccordingLicenceCurrencyRate);
                parameters["@ArzBarabari_TakhfifPrice"].Value = NullIf(isRialOnly || isExport, x.AmountOfDiscountCurrencyRate);
                parameters["@ArzBarabari_MaliatArzeshAfzoodeh"].Value = NullIf(isRialOnly, x.TaxCurrencyRate);
                parameters["@ArzBarabari_AvarezArzeshAfzoodeh"].Value = NullIf(isRialOnly, x.TollCurrencyRate);
                parameters["@ArzBarabari_SayerAvarez"].Value = NullIf(isRialOnly, x.OtherTollCurrencyRate);

                parameters["@MoadelRialiPrice"].Value = NullIf(isRialOnly, x.AmountAccordingOfficeCurrencyRial);
                parameters["@MoadelRialiPriceParvane"].Value = NullIf(isRialOnly || !isExport, x.AmountAccordingLicenceCurrencyRial);
                parameters["@MoadelRialiTakhfifPrice"].Value = NullIf(isRialOnly || isExport, x.AmountOfDiscountCurrencyRial);
                parameters["@MoadelRialiMaliatArzeshAfzoodeh"].Value = NullIf(isRialOnly, x.TaxCurrencyRial);
                parameters["@MoadelRialiAvarezArzeshAfzoodeh"].Value = NullIf(isRialOnly, x.TollCurrencyRial);
                parameters["@MoadelRialiSayerAvarez"].Value = NullIf(isRialOnly, x.OtherTollCurrencyRial);

                // Inserts exactly one row; the sign changes above have already been applied to x
                // at this point.
                cmdInvoice.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Marks the instance as failed, then rethrows with PersonName and the original
                // message, keeping the original exception as inner.
                ExportTTMSError = true;
                throw new Exception("اطلاعات در فايل اكسس ثبت نشد : " + x.PersonName + ": " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Walks the list in order, adding x.Person for each row whose import check reports an
        /// error; the lock serialises writes with other Collect* methods sharing result. The
        /// finally signals exactly once whether the list is null, processed or throws, so a waiter
        /// on complete is released. A person with several failing rows is added once per row.
        /// </summary>
        private static void CollectImportPersonErrors(IList<CTTMSImport> list, FileInfo ttmsSrcFile, List<IPerson> result, CountdownEvent complete)
        {
            try
            {
                if (list == null)
                    return;

                list.ForEach(x =>
                {
                    if (DetectImportPersonErrors(x, ttmsSrcFile, ""))
                        lock (result)
                            result.Add(x.Person);
                });
            }
            finally
            {
                complete.Signal();
            }
        }

        /// <summary>
        /// Same pattern for export rows, using DetectExportPersonErrors with ttmsSrcFile and an
        /// empty string.
        /// </summary>
        private static void CollectExportPersonErrors(IList<CTTMSExport> list, FileInfo ttmsSrcFile, List<IPerson> result, CountdownEvent complete)
        {
            try
            {
                if (list == null)
                    return;

                list.ForEach(x =>
                {
                    if (DetectExportPersonErrors(x, ttmsSrcFile, ""))
                        lock (result)
                            result.Add(x.Person);
                });
            }
            finally
            {
                complete.Signal();
            }
        }

        /// <summary>
        /// Same pattern for rents, except the check looks at x.Rental and the person added is
        /// x.Rental.Person.
        /// </summary>
        private static void CollectRentPersonErrors(IList<CTTMSRent> list, List<IPerson> result, CountdownEvent complete)
        {
            try
            {
                if (list == null)
                    return;

                list.ForEach(x =>
                {
                    if (DetectRentPersonErrors(x.Rental))
                        lock (result)
                            result.Add(x.Rental.Person);
                });
            }
            finally
            {
                complete.Signal();
            }
        }

        /// <summary>
        /// Same pattern for estate-activity rows, checking the whole row and adding x.Person.
        /// </summary>
        private static void CollectEstateActivityPersonErrors(IList<CTTMSEstateActivity> list, List<IPerson> result, CountdownEvent complete)
        {
            try
            {
                if (list == null)
                    return;

                list.ForEach(x =>
                {
                    if (DetectEstateActivityPersonErrors(x))
                        lock (result)
                            result.Add(x.Person);
                });
            }
            finally
            {
                complete.Signal();
            }
        }

        /// <summary>
        /// Starts one task per row, so the lock also guards the tasks of this method against each
        /// other. WaitAll blocks until all finish and rethrows any task failure as an
        /// AggregateException before the finally signals. There is no null check: a null list
        /// throws at foreach, and the event is still signalled.
        /// </summary>
        private static void CollectSalePersonErrors(List<CTTMSSale> list, bool isAggregateSmallAmounts, List<IPerson> result, CountdownEvent complete)
        {
            try
            {
                var tasks = new List<Task>();
                foreach (var x in list)
                {
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        if (DetectSalePersonErrors(x, isAggregateSmallAmounts))
                            lock (result)
                                result.Add(x.Person);
                    }));
                }

                Task.WaitAll(tasks.ToArray());
            }
            finally
            {
                complete.Signal();
            }
        }

        /// <summary>
        /// Same task-per-row pattern for purchases, passing isAggregateSmallAmounts to each check.
        /// </summary>
        private static void CollectPurchasePersonErrors(IList<CTTMSPurchase> list, bool isAggregateSmallAmounts, List<IPerson> result, CountdownEvent complete)
        {
            try
            {
                var tasks = new List<Task>();
                foreach (var x in list)
                {
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        if (DetectPurchasePersonErrors(x, isAggregateSmallAmounts))
                            lock (result)
                                result.Add(x.Person);
                    }));
                }

                Task.WaitAll(tasks.ToArray());
            }
            finally
            {
                complete.Signal();
            }
        }

        /// <summary>
        /// Same task-per-row pattern for contract-in rows; each row's ContractObj is checked and
        /// its PersonSide added.
        /// </summary>
        private static void CollectContractInPersonErrors(IList<CTTMSContractIn> list, List<IPerson> result, CountdownEvent complete)
        {
            try
            {
                var tasks = new List<Task>();
                foreach (var x in list)
                {
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        if (DetectContractInPersonErrors(x.ContractObj))
                            lock (result)
                                result.Add(x.ContractObj.PersonSide);
                    }));
                }

                Task.WaitAll(tasks.ToArray());
            }
            finally
            {
                complete.Signal();
            }
        }

        /// <summary>
        /// Same task-per-row pattern for contract-out rows; each row's Contract is tested with
        /// DetectContractInPersonErrors and its PersonSide added.
        /// </summary>
        private static void CollectContractOutPersonErrors(IList<CTTMSContractOut> list, List<IPerson> result, CountdownEvent complete)
        {
            try
            {
                var tasks = new List<Task>();
                foreach (var x in list)
                {
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        if (DetectContractInPersonErrors(x.Contract))
                            lock (result)
                                result.Add(x.Contract.PersonSide);
                    }));
                }

                Task.WaitAll(tasks.ToArray());
            }
            finally
            {
                complete.Signal();
            }
        }
    }
}
