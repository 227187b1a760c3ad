/*
 * Fetches sale documents that still have a remaining amount and maps them to view models.
 * GetPriceRemained either loads one document by ID, or builds a filter from the date, number and
 * kind ranges. In the second case it picks the document type by matching the subject-class string
 * and keeps only rows whose Remained is above zero.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Distrib;
using Solvorio.SibGood;
using Solvorio.Sale;
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Inventory;
using Solvorio.Purchase;
using Solvorio.Contract;
using NHibernate.Linq;
using System.Threading.Tasks;
using NHibernate.Mapping;

namespace Solvorio.WebData.Repositories
{
    public partial class SaleRepository : ISaleRepository
    {
        public Task<IList<ViewModel>> GetPriceRemained(int xSubjDocID, string xFromDate = "",
                            string xToDate = "", int[] xSubsbs = null, IUser xCurrentUser = null, string xFromDocNo = "", string xToDocNo = "", int xDocKind = 0,
                            string xSubjectClass = "", bool xIsRcvSbjItem = false)
        {
            // All the work runs inside the delegate passed to RunAsync, so each return below ends
            // that delegate, not the outer method.
            return CalrenorOther.RunAsync<IList<ViewModel>>(() =>
            {
                string mCond = "";

                // A zero ID means search mode, which filters to documents with DocStatus above 1
                // inside the given date and number ranges; when xDocKind is 0, the allowed kinds
                // come from AccessMgr instead of the bit mask.
                if (xSubjDocID == 0)
                    mCond = Condition.Merge("{0}.GenericDoc.DocStatus > " + 1.ToString(),
                              Condition.Make("{0}.GenericDoc.DocDate", xFromDate, xToDate),
                              Condition.MakeNumeric("{0}.GenericDoc.DocNo", xFromDocNo, xToDocNo, true),
                              (xDocKind > 0 ? Condition.MakeBitMask<EDocKind>("{0}.GenericDoc.DocKind", xDocKind, true)
                                              : AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind")));
                else
                {
                    // Lookup by ID returns a one-element list whatever xSubjectClass is, and it
                    // skips the Remained filter.
                    mCond = Condition.MakeNumeric("{0}.ID", xSubjDocID, true);
                    CAbstractSaleDoc mDoc = CPersistable.GetX<CAbstractSaleDoc>(mCond);
                    List<ViewModel> result = new List<ViewModel>();
                    result.Add(SaleDocToViewModelForPriceRemained(mDoc));
                    return result;
                }

                // Classes are matched by substring in this order; an empty or unmatched class
                // falls through to return null rather than an empty list.
                if (xSubjectClass.Contains("SaleOrder"))
                {
                    var docs = CSaleMgr.Instance().GetPriceRemained<CSaleOrder>(mCond, Condition.MakeInNumeric("{0}", xSubsbs), false).Select(x => SaleDocBriefToViewModel(x)).ToList();

                    // Remained is read through dynamic, so it is bound at run time; documents with
                    // a Remained of 0 or less are dropped.
                    docs = docs != null ? docs.Cast<dynamic>().Where(x => x.Remained > 0).Cast<ViewModel>().ToList() : null;

                    return docs;
                }

                else if (xSubjectClass.Contains("CInvoice"))
                {
                    var docs = CSaleMgr.Instance().GetPriceRemained<CInvoice>(mCond, Condition.MakeInNumeric("{0}", xSubsbs), false).Select(x => SaleDocBriefToViewModel(x)).ToList();

                    docs = docs != null ? docs.Cast<dynamic>().Where(x => x.Remained > 0).Cast<ViewModel>().ToList() : null;

                    return docs;
                }

                else if (xSubjectClass.Contains("RejectInvoice"))
                {
                    // Only reject invoices forward xIsRcvSbjItem; the other two branches pass
                    // false.
                    var docs = CSaleMgr.Instance().GetPriceRemained<CRejectInvoice>(mCond, Condition.MakeInNumeric("{0}", xSubsbs), xIsRcvSbjItem).Select(x => SaleDocBriefToViewModel(x)).ToList();

                    docs = docs != null ? docs.Cast<dynamic>().Where(x => x.Remained > 0).Cast<ViewModel>().ToList() : null;

                    return docs;
                }

                return null;
            });

        }
    }
}
