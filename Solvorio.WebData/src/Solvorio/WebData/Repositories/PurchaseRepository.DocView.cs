/*
 * Copies a purchase document's header, place, sub-unit and payment figures into a dynamic
 * ViewModel property bag, so callers receive plain values rather than the document object.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Purchase;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Transform;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;

namespace Solvorio.WebData.Repositories
{
    public partial class PurchaseRepository : IPurchaseRepository
    {
        /// <summary>
        /// Reads only from doc and touches no repository state, so a null doc throws at the first
        /// property access.
        /// </summary>
        public static ViewModel PurchaseDocToViewModel(CAbstractPurchaseDoc doc)
        {
            // Declared dynamic so the property assignments below compile without ViewModel
            // declaring those members.
            dynamic result = new ViewModel();
            result.ID = doc.ID;
            result.IsIdle = doc.IsIdle;
            result.IsActive = doc.IsActive; 
            result.DocNo = doc.DocNo;
            result.DocType = doc.DocType;
            result.DocKind = doc.DocKind;
            result.DocDate = doc.DocDate;
            result.Comments = doc.Comments;
            var Place = doc.Place;
            // A missing Place still yields a nested object with ID 0, Code 0 and empty strings, so
            // the four keys are always present.
            result.Place = new ViewModel
            {
                { "ID", Place?.ID ?? 0},
                { "Code",Place?.Code ?? 0},
                { "Name", Place?.Name ?? ""},
                { "CodeName",Place?.CodeName ?? "" }
            };
            // Unlike the nested Place object, this stays null when the document has no Place.
            result.PlaceName = doc.Place?.Name;
            result.VendorID = doc.VendorID;
            result.VendorName = doc.VendorName;
            result.PurchaseAgentID = doc.PurchaseAgentID;
            result.PurchaseAgentName = doc.PurchaseAgentName;
            result.SubSbID = doc.SubSbID;
            result.SubSbName = doc.SubSbName;
            var SubSb = doc.SubSb;
            // Same defaults as Place: a missing SubSb gives ID 0, Code 0 and empty Name and
            // CodeName.
            result.SubSb = new ViewModel
            {
                { "ID", SubSb?.ID ?? 0},
                { "Name", SubSb?.Name ?? ""},
                { "Code",SubSb?.Code ?? 0 },
                { "CodeName", SubSb?.CodeName ?? ""}
            };
            // Published under a different name: CreditPayable carries the document's
            // PayableAmount.
            result.CreditPayable = doc.PayableAmount;
            result.Paid = doc.Paid;
            result.CurrentCurrency = doc.CurrentCurrency;
            result.CurrentCurrencySymbol = doc.CurrentCurrencySymbol;
            result.Remained = doc.Remained;
            // Always 0.0 here, whatever the document holds.
            result.Amount = 0.0;
            return result;            
        } 
    }
}
