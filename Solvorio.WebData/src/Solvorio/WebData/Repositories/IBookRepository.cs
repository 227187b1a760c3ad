/*
 * Declares the journal and ledger operations that the web data layer calls on a book store. It
 * covers saving, loading and listing journals, converting journals, journal items and TTMS objects
 * to and from ViewModel, and Excel export and import. It also covers numbering of generic ledger
 * documents, bulk account changes, and closing, adjusting, rounding and approval steps. Members
 * returning Task are awaited, while list, numbering and approval members are synchronous.
 */
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.WebData.RestApiResult;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solvorio.AccessControl;

namespace Solvorio.WebData.Repositories
{
    public interface IBookRepository
    {
        /// <summary>
        /// Both flags default to false, so a plain call neither ignores warnings nor marks a state
        /// change, and the acting user is always passed in by the caller.
        /// </summary>
        Task<CalrenorOkResult> SaveJournal(CJournal xJournal, CAppUser xCurrentUser, bool xIgnoreWarning = false, bool xIsChangeState = false);
        Task<CJournal> GetJournal(int xDocId = 0);
        IFormFieldContainer GetJournalList(ViewModel xFiltersValue = null);
        Task<CJournal> ConvertViewModelToJournal(CJournal xJournal, ViewModel xModel);
        /// <summary>
        /// Besides the input ViewModel, this receives the parent journal and a list of edited item
        /// ids.
        /// </summary>
        Task<CJournalItem> ConvertJsonElementToJournalItem(ViewModel xInput, CJournal xJournal, List<int> xEditedIds);
        Task ConvertViewModelToTTMS(ViewModel xVmJItem, CJournalItem xJItem);
        /// <summary>
        /// Synchronous: returns a CTTMSBase chosen for the given item and chapter.
        /// </summary>
        CTTMSBase GetNewTTMSFactory(CJournalItem xItem, ETTMSChapter xChapter);
        ViewModel ConvertJournalToViewModel(CJournal journal);
        ViewModel ConvertJournalItemToViewModel(CJournalItem xjournalItem);
        ViewModel ConvertTTMSToViewModel(CTTMSBase xTTMS);

        IFormFieldContainer GetExportDataList(ViewModel xFiltersValue = null);
        /// <summary>
        /// The five boolean flags are passed alongside the exportable data, keyed first by string
        /// and then by a string-to-object dictionary. The document type and date filters default to
        /// an empty string or null.
        /// </summary>
        Task<List<ExcelFileData>> PrepareExcelFilesToConvert(bool xHasInvoice, bool xHasApx, bool xHasCustomer, bool xHasSubSb, bool xHasGeneralItem, IDictionary<string, IDictionary<string, object>> xExportableData,
                                      string JournalDocType = "", IList xDocType = null, string xDocDate = "");
        /// <summary>
        /// Account, subsidiary, place, center and project selections arrive as plain strings, and
        /// the result is typed only as object.
        /// </summary>
        Task<object> SaveJournalFromExcel(List<ViewModel> xModels, bool xHasDocNoComments, string Accounts,
            string SubSbs, string Places, string Centers, string Projects, List<ViewModel> xColumns);

        Task<IList<CGenLdItem>> GetGenericDocItems(int xID);
        Task<IList<CGenLdItem>> GetGenldItems(int xGenNo, string xDate, int xGenLdRefNo, EDocKind xDocKind);
        IFormFieldContainer GetGenldList(ViewModel xFiltersValue = null);
        IFormFieldContainer ViewGenldsDocs(ViewModel xFiltersValue = null);
        string ReArrangeGenLdNos();
        string ReArrangeGenNo45();
        IList<CRptControlGenNoItem> GenNo2Errors();
        /// <summary>
        /// UserSelectedNo is nullable and defaults to null; the result pairs a list of ints with a
        /// single int.
        /// </summary>
        Tuple<IList<int>, int> SetGenNo(IList<GenericDocProxy> xDocs, int? UserSelectedNo = null);
        Tuple<IList<int>, int> SetGenLdRefNo(IList<GenericDocProxy> xDocs, int? UserSelectedNo = null);
        /// <summary>
        /// Every source and destination id defaults to 0, dates and document numbers are strings,
        /// and xDraftOnly defaults to false.
        /// </summary>
        string ChangeGenldAccounts(string xFromDate, string xToDate, string xFromDocNo, string xToDocNo, int xDocKind,
            int xSrcAccountID = 0, int xSrcSubSbID = 0, int xSrcCenterID = 0, int xSrcProjectID = 0, int xSrcPlaceID = 0,
            int xDestAccountID = 0, int xDestSubSbID = 0, int xDestCenterID = 0, int xDestProjectID = 0, int xDestPlaceID = 0, bool xDraftOnly = false);

         Task<ViewModel> EndingTempAccounts(string xToDate, int xDocNo);
         /// <summary>
         /// Each source dimension is an int array, while each destination dimension is a single id.
         /// </summary>
         Task<ViewModel> ClosingAccounts(string xJournalDate, int xJournalDocNo,string xFromDate,string xToDate,int[] xSrcAccountIDs,int[] xSrcSubSbIDs, int[] xSrcPlaceIDs, int[] xSrcCenterIDs, int[] xSrcProjectIDs,
        int xDestAccountID, int xDestSubSbID, int xDestPlaceID, int xDestCenterID, int xDestProjectID);

        Task<ViewModel> AdjustAccounts(string xJournalDate,string xRemainDate, int xAccount1ID, int xAccount2ID, int[] xSrcSubSbIDs);

        Task<string> RoundAccounts(string xToDate, int xDocNo);

        List<AccountLockDate> GetAccountLockDates();

        /// <summary>
        /// Every argument is optional: lock and approve dates are strings defaulting to null, as is
        /// the lock-date list.
        /// </summary>
        string ApproveGenDocs(string xPreLockDate = null, string xNextLockDate = null, string xPreApproveDate = null, string xNextApproveDate = null, List<AccountLockDate> xAccountLockDate = null);

        /// <summary>
        /// Place, center and project each come as a separate-flag plus a default id, and xDocKind
        /// defaults to 0.
        /// </summary>
        Task<CJournal> CreateOpenClosingJournal(bool xWithSeperatePlace, int xDefaultPlaceID,
            bool xWithSeperateCenter, int xDefaultCenterID,
            bool xWithSeperateProject, int xDefaultProjectID, int xDocKind = 0);
        IFormFieldContainer GetElectronicBusinessBooks(ViewModel xFiltersValue = null);
    }
}
