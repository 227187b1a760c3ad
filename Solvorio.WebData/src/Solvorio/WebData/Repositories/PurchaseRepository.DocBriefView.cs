/*
 * Turns a purchase document brief into a dynamic ViewModel by copying its scalar fields and
 * expanding the place and SubSb references into nested ViewModels looked up through CTree.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Purchase;
using Solvorio.Tree;

namespace Solvorio.WebData.Repositories
{
    public partial class PurchaseRepository : IPurchaseRepository
    {
        public static ViewModel PurchaseDocBriefToViewModel(CPurchaseDocBrief doc)
        {
            // Declared dynamic so fields can be set by name at run time; the nested models below
            // use string-keyed initializers instead.
            dynamic model = new ViewModel();

            model.ID = doc.ID;

            model.IsIdle = doc.IsIdle;
            model.IsActive = doc.IsActive;

            model.DocNo = doc.DocNo;
            model.DocKind = doc.DocKind;
            model.DocDate = doc.DocDate;
            model.Comments = doc.Comments;

            // If the lookup returns null, the nested model still gets every key, filled with 0, 0L
            // or an empty string.
            var place = CTree<CPlace>.Get(doc.PlaceID);
            model.Place = new ViewModel
            {
                { "ID", place?.ID ?? 0 },
                { "Code", place?.Code ?? 0L },
                { "Name", place?.Name ?? "" },
                { "CodeName", place?.CodeName ?? "" }
            };
            // Copied from the brief itself, not from the looked-up place.
            model.PlaceName = doc.PlaceName;

            model.VendorID = doc.VendorID;
            model.VendorName = doc.VendorName;

            model.PurchaseAgentID = doc.PurchaseAgentID;
            model.PurchaseAgentName = doc.PurchaseAgentName;

            model.SubSbID = doc.SubSbID;
            model.SubSbName = doc.SubSbName;

            // Uses the same null fallback as the place lookup above.
            var subSb = CTree<CSubSb>.Get(doc.SubSbID);
            model.SubSb = new ViewModel
            {
                { "ID", subSb?.ID ?? 0 },
                { "Name", subSb?.Name ?? "" },
                { "Code", subSb?.Code ?? 0L },
                { "CodeName", subSb?.CodeName ?? "" }
            };

            model.CreditPayable = doc.CreditPayable;
            model.Paid = doc.Paid;

            model.CurrentCurrency = doc.CurrentCurrency;
            model.CurrentCurrencySymbol = doc.CurrentCurrencySymbol;

            model.Remained = doc.Remained;
            // Always 0.0 here, not taken from the brief.
            model.Amount = 0.0;

            return model;
        }
    }
}
