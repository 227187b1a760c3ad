/*
 * Builds the TTMS tax report one chapter at a time and can also write each chapter into an Access
 * database file. For each chapter the caller asks for, the rows are fetched through the database
 * session and prepared. They are then handed back to the caller with yield, and are written to the
 * file and marked as reported only after the caller resumes. All chapters share one OleDb
 * connection, the info message list, the error counters and flags, and one variable holding the
 * current chapter's IDs. Chapters run in a fixed order: Sale, Purchase, Export, Import,
 * PishForoosht, Rent, ContractIn, ContractOut.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Purchase;
using Solvorio.Sale;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;

namespace Solvorio.TaxBook
{
	public partial class TTMSReport
	{
		/// <summary>
		/// This is an iterator method, so nothing runs until the result is enumerated. Each
		/// chapter's prepared list comes back as one object. Chapters not in TTMSChapters are
		/// skipped, and a chapter with no rows adds a message to infoList instead of yielding
		/// anything.
		/// </summary>
		public IEnumerable<object> DoExport(DBSession dbs, string xBaseDirectory,
			bool ExportTTMS, FileInfo AccessFile, ETTMSChapter[] TTMSChapters,
			bool IsAggregateSmallAmounts, bool IsAggregateByPerson, bool IsNotAggregateLargeAmounts,
			Func<string, bool> UserConfrim, bool ExportSaleError,
			bool MarkReported, bool ExportPurchaseError, bool ExportExportError,
			bool ExportImportError, bool ExportEstateActivityError,
			bool ExportRentError,
			bool ExportContractInError,
			bool ExportContractOutError)
		{
			OleDbConnection olCon = null;
			IEnumerable<int> salesIds = null;
			// Set from the tax and toll rate in force on StartDate and kept for the rest of the
			// run; it becomes 0 when no rate is found.
			LargeAmountAggregate = CTaxTollRate.GetForDate(dbs, StartDate, "")?.AggrigateAmount ?? 0;
			// An empty directory falls back to the application's base directory, and fiAccess then
			// points to TTMS.mdb inside that folder.
			if (CalrenorOther.Empty(xBaseDirectory))
				xBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
			string url = Path.Combine(xBaseDirectory, "TTMS.mdb");
			FileInfo fiAccess = new FileInfo(url);
			// Error counters and info messages belong to a single run, so clearing them here keeps
			// results from an earlier export out of this one.
			ChapterWithIncomplateError = ChapterWithDateError = ChapterWithPersonError = 0;
			infoList.Clear();
			try
			{
				// The connection is opened only when the file is to be written; otherwise olCon
				// stays null, and the same ExportTTMS check skips every ToAccessFile call below.
				if (ExportTTMS)
					olCon = MakeAccessConnection(AccessFile, fiAccess);
				/*************************** فروش*************************/
				if (TTMSChapters.Contains(ETTMSChapter.Sale))
				{
					// Set before fetching, so the current chapter is already recorded even if
					// fetching or preparation throws.
					lastChapter = ETTMSChapter.Sale;
					var saleList = GetListTTMS<CTTMSSale>(dbs);
					if (saleList?.Any() == true)
					{
						// Select is deferred but bound to the list object fetched here, so the IDs
						// come from that object even if the prepare step below assigns a different
						// list through ref.
						salesIds = saleList.Select(i => i.ID);
						RptSalePrepare(IsAggregateSmallAmounts, IsAggregateByPerson, IsNotAggregateLargeAmounts, fiAccess, ref saleList);
						// The caller gets the prepared list here, and the file write and marking
						// below run only when enumeration continues. A caller that stops after
						// this item leaves the chapter unwritten and unmarked.
						yield return saleList;
						// The chapter is written when it has no error; otherwise UserConfrim
						// decides whether to save the incomplete data, and without a callback
						// ExportSaleError decides. Example: errors present, UserConfrim null and
						// ExportSaleError true, so the rows are written anyway.
						if (ExportTTMS && (chapterHasError(ETTMSChapter.Sale) == false || (UserConfrim?.Invoke("اطلاعات فروش ناقص است ايا ميخواهيد " +
							" در فايل ذخيره شود؟") ?? ExportSaleError)))
							RptSaleToAccessFile(fiAccess, olCon, saleList);
						// Rows are marked as reported only when both the incomplete-data and
						// person error flags are clear, whether or not the file was written.
						if (MarkReported && (!InComplateError && !PersonError))
							MarkAsReported(dbs, salesIds);
						salesIds = null;
					}
					else infoList.Add("موردي از فروش يافت نشد");
				}
				/*************************** خرید*************************/
				if (TTMSChapters.Contains(ETTMSChapter.Purchase))
				{
					lastChapter = ETTMSChapter.Purchase;
					var purchaseList = GetListTTMS<CTTMSPurchase>(dbs);
					// Same steps as the sale chapter; this null check is equivalent to the ?.Any()
					// == true form used there.
					if (purchaseList != null && purchaseList.Any() == true)
					{
						salesIds = purchaseList.Select(i => i.ID);
						RptPurchasePrepare(IsAggregateSmallAmounts, IsAggregateByPerson, IsNotAggregateLargeAmounts, fiAccess, ref purchaseList);
						yield return purchaseList;
						if (ExportTTMS && (chapterHasError(ETTMSChapter.Purchase) == false || (UserConfrim?.Invoke("اطلاعات خريد ناقص است ايا ميخواهيد " +
							" در فايل ذخيره شود؟") ?? ExportPurchaseError)))
							RptPurchaseToAccessFile(fiAccess, olCon, purchaseList);
						if (MarkReported && (!InComplateError && !PersonError))
							MarkAsReported(dbs, salesIds);
						salesIds = null;

					}
					else infoList.Add("موردي از خريد يافت نشد");
				}
				/************************ صادرات *************************/
				if (TTMSChapters.Contains(ETTMSChapter.Export))
				{
					lastChapter = ETTMSChapter.Export;
					var exportList = GetListTTMS<CTTMSExport>(dbs);
					if (exportList != null && exportList.Any() == true)
					{
						salesIds = exportList.Select(i => i.ID);
						// Export and the chapters after it pass no small-amount aggregation flag
						// to their prepare step.
						RptExportPrepare(IsAggregateByPerson, IsNotAggregateLargeAmounts, fiAccess, ref exportList);
						yield return exportList;
						if (ExportTTMS && (chapterHasError(ETTMSChapter.Export) == false || (UserConfrim?.Invoke("اطلاعات صادرات ناقص است ايا ميخواهيد " +
							" در فايل ذخيره شود؟") ?? ExportExportError)))
							RptExportToAccessFile(fiAccess, olCon, exportList);
						if (MarkReported && (!InComplateError && !PersonError))
							MarkAsReported(dbs, salesIds);
						salesIds = null;
					}
					else infoList.Add("موردي از صادرات يافت نشد");
				}
				/************************ واردات *************************/
				if (TTMSChapters.Contains(ETTMSChapter.Import))
				{
					lastChapter = ETTMSChapter.Import;
					var importList = GetListTTMS<CTTMSImport>(dbs);
					if (importList != null && importList.Any() == true)
					{
						salesIds = importList.Select(i => i.ID);
						RptImportPrepare(IsAggregateByPerson, IsNotAggregateLargeAmounts, fiAccess, ref importList);
						yield return importList;
						if (ExportTTMS && (chapterHasError(ETTMSChapter.Import) == false || (UserConfrim?.Invoke("اطلاعات واردات ناقص است ايا ميخواهيد " +
							" در فايل ذخيره شود؟") ?? ExportImportError)))
							RptImportToAccessFile(fiAccess, olCon, importList);
						if (MarkReported && (!InComplateError && !PersonError))
							MarkAsReported(dbs, salesIds);
						salesIds = null;
					}
					else infoList.Add("موردي از واردات يافت نشد");
				}
				/***********************پیش فروش *************************/
				if (TTMSChapters.Contains(ETTMSChapter.PishForoosht))
				{
					lastChapter = ETTMSChapter.PishForoosht;
					var pishForooshtList = GetListTTMS<CTTMSEstateActivity>(dbs);
					if (pishForooshtList != null && pishForooshtList.Any() == true)
					{
						salesIds = pishForooshtList.Select(i => i.ID);
						// PishForoosht is prepared without any aggregation flag.
						RptpishForooshtPrepare(fiAccess, ref pishForooshtList);
						yield return pishForooshtList;
						if (ExportTTMS && (chapterHasError(ETTMSChapter.PishForoosht) == false || (UserConfrim?.Invoke("اطلاعات  پيش فروش ساختمان ناقص است ايا ميخواهيد " +
							" در فايل ذخيره شود؟") ?? ExportEstateActivityError)))
							RptPishForooshListToAccessFile(fiAccess, olCon, pishForooshtList);
						if (MarkReported && (!InComplateError && !PersonError))
							MarkAsReported(dbs, salesIds);
						salesIds = null;
					}
					else infoList.Add("موردي از پيش فروش ساختمان يافت نشد");
				}

				/***********************اجاره *************************/
				if (TTMSChapters.Contains(ETTMSChapter.Rent))
				{
					lastChapter = ETTMSChapter.Rent;
					var rentList = GetListTTMS<CTTMSRent>(dbs);
					if (rentList != null && rentList.Any() == true)
					{
						salesIds = rentList.Select(i => i.ID);
						RptRentPrepare(IsAggregateByPerson, IsNotAggregateLargeAmounts, fiAccess, ref rentList);
						yield return rentList;
						if (ExportTTMS && (chapterHasError(ETTMSChapter.Rent) == false || (UserConfrim?.Invoke("اطلاعات  اجاره ناقص است ايا ميخواهيد " +
							" در فايل ذخيره شود؟") ?? ExportRentError)))
							RptRentToAccessFile(fiAccess, olCon, rentList);
						if (MarkReported && (!InComplateError && !PersonError))
							MarkAsReported(dbs, salesIds);
						salesIds = null;
					}
					else infoList.Add("موردي از اجاره يافت نشد");
				}
				/********************ContractIn************************/
				if (TTMSChapters.Contains(ETTMSChapter.ContractIn))
				{
					lastChapter = ETTMSChapter.ContractIn;
					var contractInList = GetListTTMS<CTTMSContractIn>(dbs);
					if (contractInList != null && contractInList.Any() == true)
					{
						salesIds = contractInList.Select(i => i.ID);
						RptContractInPrepare(IsAggregateByPerson, IsNotAggregateLargeAmounts, fiAccess, ref contractInList);
						yield return contractInList;
						if (ExportTTMS && (chapterHasError(ETTMSChapter.ContractIn) == false || (UserConfrim?.Invoke("اطلاعات  صورت وضعيت پيمانکاري ناقص است ايا ميخواهيد " +
							" در فايل ذخيره شود؟") ?? ExportContractInError)))
							RptContractInToAccessFile(fiAccess, olCon, contractInList);
						if (MarkReported && (!InComplateError && !PersonError))
							MarkAsReported(dbs, salesIds);
						salesIds = null;
					}
					else infoList.Add("موردي از صورت وضعيت پيمانکاري يافت نشد");
				}
				/**************************Contractout*********************/
				if (TTMSChapters.Contains(ETTMSChapter.ContractOut))
				{
					lastChapter = ETTMSChapter.ContractOut;
					var contractOutList = GetListTTMS<CTTMSContractOut>(dbs);
					if (contractOutList != null && contractOutList.Any() == true)
					{
						salesIds = contractOutList.Select(i => i.ID);
						RptContractOutPrepare(IsAggregateByPerson, IsNotAggregateLargeAmounts, fiAccess, ref contractOutList);
						yield return contractOutList;
						if (ExportTTMS && (chapterHasError(ETTMSChapter.ContractOut) == false || (UserConfrim?.Invoke("اطلاعات  صورت وضعيت کارفرمايي ناقص است ايا ميخواهيد " +
							" در فايل ذخيره شود؟") ?? ExportContractOutError)))
							RptContractOutToAccessFile(fiAccess, olCon, contractOutList);
						// ContractOut also needs DateError clear before marking, unlike every
						// earlier chapter.
						if (MarkReported && (!InComplateError && !PersonError && !DateError))
							MarkAsReported(dbs, salesIds);
						salesIds = null;
					}
					else infoList.Add("موردي از صورت وضعيت کارفرمايي يافت نشد");
				}
			}
			finally
			{
				// Runs when enumeration finishes, throws, or the enumerator is disposed early, so
				// the connection is closed in each case; olCon is null when ExportTTMS was false.
				olCon?.Close();
			}
		}
	}
}
