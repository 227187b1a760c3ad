/*
 * Turns a sale document item into a nested ViewModel dictionary for the web layer, covering its
 * good with packings, batches and units, its chosen batch and packing, and its quantities and
 * amounts. It also handles edits to a confirmed sale document that the user may partly change. It
 * reads dirty flags on the items, the header and the generic document, and builds a joined list of
 * translated labels for the changed groups. When derived documents exist, it asks the user whether
 * to carry the changes over. It then sets the document's Propagate flags, or throws if the user
 * refuses a change to the good or its unit.
 */
using System;
using Solvorio.Sale;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Asset;
using System.Linq;
using Solvorio.Resource;
using Solvorio.Messenger;
using Solvorio.Market;

namespace Solvorio.WebData.Repositories {
  public partial class SaleRepository : ISaleRepository {
    #region ViewModel
    /// <summary>
    /// Copies item fields key by key into a new ViewModel. A null Good or Batch becomes a null
    /// entry. The top-level Unit object is always built from the item's own UnitID and UnitName,
    /// not from the good's unit.
    /// </summary>
    public ViewModel ConvertSaleDocItemToViewModel(CSaleDocItem xSaleDocItem) {
      // The good's IsLeaf is always reported as true. Packings and Batches are deferred LINQ
      // Select sequences that run when the result is enumerated, and they are null when the good
      // has no collection. In packing entries a missing PackingGood gives ID 0 and empty strings.
      // The good's Unit and SecondaryUnit objects are always present but may hold null ID and
      // Name.
      return new ViewModel() {
        { "ID", xSaleDocItem.ID },
        { "RefDocID", xSaleDocItem.RefDocID },
        { "RowNo", xSaleDocItem.RowNo },
        { "TollPercent", xSaleDocItem.TollPercent },
        { "TaxPercent", xSaleDocItem.TaxPercent },
        { "TaxAndTollPercent", xSaleDocItem.TaxAndTollPercent },

        { "Good", xSaleDocItem.Good==null?null:new ViewModel() {
            { "ID", xSaleDocItem.Good.ID },
            { "HasTax", xSaleDocItem.Good.HasTax },
            { "Code", xSaleDocItem.Good.Code },
            { "CodeName", xSaleDocItem.Good.CodeName },
            { "Name", xSaleDocItem.Good.Name },
            { "HasBatch", xSaleDocItem.Good.HasBatch },
            { "HasExpireDate", xSaleDocItem.Good.HasExpireDate },
            { "Comments", xSaleDocItem.Good.Comments },
            { "UnitRatio", xSaleDocItem.Good.UnitRatio },
            { "Weight", xSaleDocItem.Good.Weight },
            { "IsActive", xSaleDocItem.Good.IsActive },
            { "IsLeaf", true },
            { "Packings",
              xSaleDocItem.Good?.Packings?.Select(
                    s=>new ViewModel{
                      { "ID", s?.ID },
                      {"PackingGood", new ViewModel{
                          {"ID", s.PackingGood?.ID?? 0},
                          {"Code", s.PackingGood?.Code==null?"": s.PackingGood?.Code.ToString()},
                          {"CodeName", s.PackingGood?.CodeName??""},
                          {"Name", s.PackingGood?.Name??""}
                        }
                      },
                      {"Name", s.Name},
                      {"Qty", s.Qty },
                      {"QtyInVase", s.QtyInVase},
                      {"VaseInPack", s.VaseInPack}
                }
              )
            },
           { "Batches",
              xSaleDocItem.Good?.Batches?.Select(
                  s=>new ViewModel{
                      { "ID", s.ID },
                      { "Name", s.Name },
                      { "BatchNo", s.BatchNo },
                      { "Barcode", s.Barcode },
                      { "ExpireDate", s.ExpireDate },
                      { "ExpireMDate", s.ExpireMDate },
                      { "DisplayExpireDate", s.DisplayExpireDate }
                  }
              )
            },

            { "SecondaryUnit", new ViewModel{
              {"ID", xSaleDocItem.Good?.SecondaryUnit?.ID },
              {"Name", xSaleDocItem.Good?.SecondaryUnit?.Name }
            }
            },
            { "Unit",new ViewModel
              {{"ID", xSaleDocItem.Good?.Unit?.ID },
              {"Name", xSaleDocItem.Good?.Unit?.Name }
            }
            },
            { "DefaultUnitOrPackingID", xSaleDocItem.Good?.DefaultUnitOrPackingID }
          }
        },
        { "Batch",xSaleDocItem.Batch==null?null:new ViewModel {
            { "ID",xSaleDocItem.Batch.ID },
            { "Name", xSaleDocItem.Batch.Name },
            { "BatchNo", xSaleDocItem.Batch.BatchNo },
            { "Barcode", xSaleDocItem.Batch.Barcode },
            { "ExpireDate", xSaleDocItem.Batch.ExpireDate },
            { "ExpireMDate", xSaleDocItem.Batch.ExpireMDate },
            { "DisplayExpireDate", xSaleDocItem.Batch.DisplayExpireDate }
          }
        },

        { "Unit", new ViewModel
          {{"ID", xSaleDocItem.UnitID},
            {"Name", xSaleDocItem.UnitName}
          }
        },
        { "Packing", xSaleDocItem?.Packing==null?null: new ViewModel {
            { "ID", xSaleDocItem?.Packing?.ID},
            { "PackingGood", new ViewModel{
                {"ID", xSaleDocItem?.Packing?.PackingGood?.ID??0},
                {"Code", xSaleDocItem?.Packing?.PackingGood==null?"":xSaleDocItem?.Packing?.PackingGood?.Code.ToString()},
                {"CodeName", xSaleDocItem?.Packing?.PackingGood?.CodeName??""},
                {"Name", xSaleDocItem?.Packing?.PackingGood?.Name??""}
              }
            },
            {"Name", xSaleDocItem?.Packing?.Name},
            {"Qty", xSaleDocItem?.Packing?.Qty},
            {"QtyInVase", xSaleDocItem?.Packing?.QtyInVase},
            {"VaseInPack", xSaleDocItem?.Packing?.VaseInPack}
          }
        },
        { "PackCount", xSaleDocItem.PackCount },
        { "GoodCodeText", xSaleDocItem.GoodCodeText },
        { "GoodUnitName", xSaleDocItem.UnitName },
        { "GoodNameText", xSaleDocItem.GoodName },
        { "Qty", xSaleDocItem.Qty },
        { "InputQty", xSaleDocItem.InputQty },
        { "Volume", xSaleDocItem.Volume },
        { "Weight", xSaleDocItem.Weight },
        { "UnitAmount", xSaleDocItem.UnitAmount},

        { "DiscountType", xSaleDocItem.DiscountType },
        { "ItemDiscount", xSaleDocItem.ItemDiscount },
        { "ItemDiscount2", xSaleDocItem.ItemDiscount2 },

        { "TaxAmount", xSaleDocItem.TaxAmount },
        { "TollAmount", xSaleDocItem.TollAmount },

        { "Dsc", xSaleDocItem.Dsc },

        { "TotalWeight", xSaleDocItem.TotalWeight },
        { "QtyUnitAmount", xSaleDocItem.QtyUnitAmount },
        { "DiscountAmount", xSaleDocItem.DiscountAmount },
        { "Amount", xSaleDocItem.Amount },
        { "AmountWithTax", xSaleDocItem.AmountWithTax },
        { "PureAmount", xSaleDocItem.PureAmount },

        { "MakingAmount", xSaleDocItem.MakingAmount },
        { "BenefitAmount", xSaleDocItem.BenefitAmount },
        { "CommissionAmount", xSaleDocItem.CommissionAmount },

        { "Vald0", xSaleDocItem.Vald0}
      };
    }

    /// <summary>
    /// Returns at once unless the document type allows editing after confirmation and the current
    /// user has some edit right on a confirmed document.
    /// </summary>
    private void preConvertOnAllowConfirm(CAbstractSaleDoc xSaleDoc) {
      if (!CAbstractSaleDoc.AllowEditConfirmed(xSaleDoc.DocType) ||
        !xSaleDoc.UserAllowSomeEditOnConfirm())
        return;

      // For an invoice, the amount, tax, currency and discount checks below are all forced to
      // false. Only good, unit, packing, customer, agent and comments changes can count there.
      bool xIsInvoice = xSaleDoc.DocType == CInvoice.DOC_TYPE;
      bool xAmountIsModiied = !xIsInvoice &&
        xSaleDoc.Items.Any(x => x.IsDirty("UnitAmount", true));
      bool xHasTaxIsModified = !xIsInvoice &&
        xSaleDoc.IsDirty("HasTax", true);
      // A currency change counts only when multi-currency is enabled. It is read from the generic
      // document, not from the sale document itself.
      bool xGenericCurrencyIsModified = !xIsInvoice &&
        CKernelMgr.Instance().UseMultiCurrency &&
        xSaleDoc.GenericDoc.IsDirty("CurrentCurrency", true);
      bool xDiscountAmountIsModified = !xIsInvoice &&
        xSaleDoc.Items.Any(x => x.IsDirty("DiscountAmount", true));
      bool xDiscountTypeIsModified = !xIsInvoice &&
        xSaleDoc.Items.Any(x => x.IsDirty("DiscountType", true));
      bool xUnitIsModified = xSaleDoc.Items.Any(x => x.IsDirty("Unit", true));
      bool xPackingIsModified = xSaleDoc.Items.Any(x => x.IsDirty("Packing", true));
      // A good or customer change counts only when the new value is non-null.
      bool xGoodIsModified = xSaleDoc.Items.Any(x => x.Good != null && x.IsDirty("Good", false));
      bool xAgentIsModified = xSaleDoc.IsDirty("Agent", false);
      bool xAgentIsDebitedIsModified = xSaleDoc.IsDirty("AgentIsDebited", false);
      bool xCustomerIsModified = xSaleDoc.Customer != null && xSaleDoc.IsDirty("Customer", false);
      bool xCommentsIsModified = xSaleDoc.GenericDoc.IsDirty("Comments", false);

      // Joins a translated label for each changed group with an Arabic comma, skipping nulls. The
      // order is good, unit, price, customer, agent, currency, comments. For example, a changed
      // good plus a changed customer gives two labels. The price label has a longer wording when
      // the culture is Persian.
      var xModifyFieldsDesc = CalrenorString.ConcatNonEmpty("، ",
        (xGoodIsModified ? "كالا".Translate() : null),
        (xUnitIsModified || xPackingIsModified ? "واحد كالا".Translate() : null),
        (!xIsInvoice && (xAmountIsModiied ||
            xHasTaxIsModified ||
            xDiscountAmountIsModified ||
            xDiscountTypeIsModified) ? (AppConfig.Instance().CultureIsFa ? "قيمت يا ارزش افزوده".Translate() : "قيمت".Translate()) : null),
        (xCustomerIsModified ? "مشتري".Translate() : null),
        (xAgentIsModified || xAgentIsDebitedIsModified ? "عامل فروش".Translate() : null),
        (xGenericCurrencyIsModified ? "ارز".Translate() : null),
        (xCommentsIsModified ? "توضيح".Translate() : null)
      );

      // With no changed group there is nothing to ask about, so the Propagate flags keep whatever
      // values they already had.
      if (CalrenorOther.Empty(xModifyFieldsDesc))
        return;

      // The user is asked only when at least one document derives from this one. Otherwise the
      // method returns without touching the flags.
      var xExistsRelatedDocs = CKernelMgr.Instance().GetDerivedDocsCount(xSaleDoc.ID) > 0;
      if (!xExistsRelatedDocs)
        return;
      // The prompt wording differs between invoices and other document types. The first two
      // placeholders take the label list and the document description, and the third adds cargo
      // wording only when cargo use is configured.
      bool xPropagateUpdate = xIsInvoice ?
            CMessengerMgr.Instance().ShowConfirm("{0} مربوط به {1} تغيير كرده است. آيا {2} به روزرساني شوند؟"
              .Translate(xModifyFieldsDesc, xSaleDoc.DocDescription, AppConfig.Instance().UseCargo ? " محموله ها و ".Translate() : ""))
            :
            CMessengerMgr.Instance().ShowConfirm("{0} مربوط به {1} تغيير كرده است. آيا فاكتورها {2} به روزرساني شوند؟"
              .Translate(xModifyFieldsDesc, xSaleDoc.DocDescription,
                AppConfig.Instance().UseCargo ? " و محموله ها ".Translate() : ""));
      // On confirmation each Propagate flag mirrors its group, so a unit-only change sets only
      // PropagateUnitChanges. If the user declines while the good, unit or packing changed, an
      // exception stops the operation instead.
      if (xPropagateUpdate) {
        xSaleDoc.PropagateUnitChanges = xUnitIsModified || xPackingIsModified;
        xSaleDoc.PropagateGoodChanges = xGoodIsModified;
        xSaleDoc.PropagateAmountChanges = xAmountIsModiied || xHasTaxIsModified || xDiscountAmountIsModified || xDiscountTypeIsModified;
        xSaleDoc.PropagateCurrencyChanges = xGenericCurrencyIsModified;
        xSaleDoc.PropagateCustomerChanges = xCustomerIsModified;
        xSaleDoc.PropagateAgentChanges = xAgentIsModified || xAgentIsDebitedIsModified;
        xSaleDoc.PropagateCommentsChanges = xCommentsIsModified;
      }
      else if (!xPropagateUpdate && (xUnitIsModified || xPackingIsModified || xGoodIsModified))
        throw new Exception("تغيير كالا و واحد كالا در فاكتورها الزامي است!".Translate());
      else {
        // Reached when the user declines and only price, customer, agent, currency or comments
        // changed. Every flag is cleared, so none of these changes is marked for propagation.
        xSaleDoc.PropagateUnitChanges = false;
        xSaleDoc.PropagateGoodChanges = false;
        xSaleDoc.PropagateAmountChanges = false;
        xSaleDoc.PropagateCurrencyChanges = false;
        xSaleDoc.PropagateCustomerChanges = false;
        xSaleDoc.PropagateAgentChanges = false;
        xSaleDoc.PropagateCommentsChanges = false;
      }
    }

    #endregion ViewModel
  }
}
