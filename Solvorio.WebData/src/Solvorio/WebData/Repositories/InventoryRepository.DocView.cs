/*
 * Turns an inventory document into a nested ViewModel for a line-entry view. The header goes in as
 * flat fields plus small sub-models for each linked entity, followed by a read-only flag, extra
 * totals and reference fields for documents that already exist, one sub-model per line item, and
 * optionally the referenced source document. The inventory manager singleton must have a current
 * stock before the call, and its adjustment flag feeds the read-only rule. The good manager's
 * batch, barcode and packing settings decide whether each line carries filled or empty batch and
 * packing sub-models.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Sale;
using Solvorio.Tree;
using NHibernate;
using System.Text.Json;

namespace Solvorio.WebData.Repositories
{
    public partial class InventoryRepository : IInventoryRepository
    {
        /// <summary>
        /// xPricedDoc switches both the read-only rule and the supply text to the pricing view,
        /// xIsNew skips the fields that only an existing document has, and xGetRefDocs asks for the
        /// referenced document list; the result is never null on return.
        /// </summary>
        public async Task<ViewModel?> CreateLineView(CInvDoc xInvDoc, bool xGetRefDocs, bool xPricedDoc, bool xIsNew)
        {
            // Fails with a fixed message before any model is built, because the adjustment flag
            // below is read from this current stock.
            if (CInventoryMgr.Instance().CurrentStock == null)
                throw new Exception("انبار جاری نامشخص است");
            // The adjustment state comes from the manager's current stock, not from the document's
            // own stock, which is reported separately under Stock.
            bool bInAdjust = CInventoryMgr.Instance().CurrentStock.InAdjust;
            IGood? xGood = null;
            // Only existing documents get a good, taken from the first item, and it is used solely
            // for the Supply text; new documents leave it null, so Supply is never computed for
            // them.
            if (!xIsNew)
                xGood = xInvDoc?.Items?.FirstOrDefault()?.Good;
            ViewModel model = new ViewModel();
            model.Add("ID", xInvDoc.ID);
            // True only when the repository's ErrorReport has a title containing the fixed text; a
            // missing report or title gives false.
            model.Add("HasReport", ErrorReport?.ReportTitle?.Contains("سفارش كالا") ?? false);
            model.Add("InvDocStatusTitle", xInvDoc?.InvDocStatusTitle ?? "");
            model.Add("UserAllowQtyConfirm", xInvDoc?.UserAllowQtyConfirm() ?? false);
            model.Add("UserAllowConfirm", xInvDoc?.UserAllowConfirm() ?? false);
            model.Add("SubSbDsc", xInvDoc?.SubSb?.DisplayName ?? "");
            // Each linked entity is sent as a sub-model of single-property anonymous objects, and
            // casting IDs to int? lets a missing entity come out as null instead of failing.
            model.Add("SubSb", new ViewModel{
                            new { ID = (int?) xInvDoc?.SubSbID},
                            new { Code = xInvDoc?.SubSbCode},
                            new { Name = xInvDoc?.SubSb?.Name},
                            new { CodeName = xInvDoc?.SubSb?.CodeName},
            });
            model.Add("CenterDsc", xInvDoc?.Center?.DisplayName ?? "");
            model.Add("Center", new ViewModel{
                            new { ID = (int?) xInvDoc?.Center?.ID},
                            new { Code = xInvDoc?.CenterCode},
                            new { Name = xInvDoc?.Center?.Name},
                            new { CodeName = xInvDoc?.Center?.CodeName},
            });
            model.Add("PlaceDsc", xInvDoc?.Place?.DisplayName ?? "");
            model.Add("Place", new ViewModel{
                            new { ID = (int?) xInvDoc?.Place?.ID},
                            new { Code = xInvDoc?.PlaceCode},
                            new { Name = xInvDoc?.Place?.Name},
                            new { CodeName = xInvDoc?.Place?.CodeName},
            });
            model.Add("ProjectDsc", xInvDoc?.Project?.DisplayName ?? "");
            model.Add("Project", new ViewModel{
                            new { ID = (int?) xInvDoc?.Project?.ID},
                            new { Code = xInvDoc?.ProjectCode},
                            new { Name = xInvDoc?.Project?.Name},
                            new { CodeName = xInvDoc?.Project?.CodeName},
            });
            model.Add("ReceiverDsc", xInvDoc?.Receiver?.DisplayName ?? "");
            model.Add("Receiver", new ViewModel{
                            new { ID = (int?) xInvDoc?.Receiver?.ID},
                            new { Code = xInvDoc?.Receiver?.Code},
                            new { Name = xInvDoc?.Receiver?.Name},
                            new { CodeName = xInvDoc?.Receiver?.CodeName},
            });
            model.Add("DocDate", xInvDoc?.DocDate ?? "");
            model.Add("DocNo", xInvDoc?.DocNo ?? 0);
            model.Add("ObjVer", xInvDoc?.ObjVer ?? 0);
            model.Add("DocType", xInvDoc?.DocType ?? "");
            model.Add("DocTypeKindTitle", xInvDoc?.DocTypeKindTitle ?? "");
            model.Add("CreatorName", xInvDoc?.CreatorName ?? "" );
            model.Add("DocKindTitle", xInvDoc?.DocKindTitle ?? "");
            // Missing enum values fall back to their default member so the field is always
            // present.
            model.Add("DocKind", xInvDoc?.DocKind ?? default(EDocKind));
            model.Add("DocStatus", xInvDoc?.DocStatus ?? default(EDocStatus));
            model.Add("DocStatusTitle", xInvDoc?.DocStatusTitle ?? "");
            model.Add("InvDocType", xInvDoc?.InvDocType ?? default(EInvDocType));
            model.Add("InvDocKindTitle", xInvDoc?.InvDocKindTitle ?? "");
            model.Add("InvDocKind", new ViewModel{
                            new { ID = (int?) xInvDoc?.InvDocKindID},
                            new { Name = xInvDoc?.InvDocKind?.Name},
                            new { Title = xInvDoc?.InvDocKindTitle ?? ""},
                            new { EffectInPricing = xInvDoc?.InvDocKind?.EffectInPricing ?? false},
                            new { EffectInSupply = xInvDoc?.InvDocKind?.EffectInSupply ?? false},
            });
            model.Add("DirectGoodOutInvDocKind", new ViewModel{
                            new { ID = (int?) xInvDoc?.DirectGoodOutInvDocKindID},
                            new { Name = xInvDoc?.DirectGoodOutInvDocKindTitle },
            });
            model.Add("IsSystemObj", xInvDoc?.IsSystemObj ?? false);
            model.Add("QtyStatus", xInvDoc?.QtyStatus ?? default(EQtyStatus));
            model.Add("QtyComments", xInvDoc?.QtyComments ?? "");
            model.Add("StockName", xInvDoc.StockName);
            // A missing stock gives ID 0 and an empty name, and its own InAdjust, AdjustDate and
            // PricingDate are passed through for display.
            model.Add("Stock", new ViewModel{
                            new { ID = (int?) xInvDoc?.StockID ?? 0 },
                            new { Name = xInvDoc?.StockName ?? ""},
                            new { InAdjust = xInvDoc?.Stock?.InAdjust ?? false},
                            new { AdjustDate = xInvDoc?.Stock?.AdjustDate ?? ""},
                            new { PricingDate = xInvDoc?.Stock?.PricingDate ?? ""}
            });
            // Priced view: read-only unless the stock is not adjusting and the document is
            // Confirmed, and always read-only if its kind has no pricing effect. Quantity view:
            // read-only if adjusting, a system object, or QtyStatus is not Normal. Example:
            // priced, not adjusting, Confirmed, EffectInPricing true gives !(true) || false =
            // false, so the document is editable.
            model.Add("Readonly", xPricedDoc
                         ? !(!bInAdjust && xInvDoc.DocStatus == EDocStatus.Confirmed) || !xInvDoc.InvDocKind.EffectInPricing
                         : !(!bInAdjust && !xInvDoc.IsSystemObj) || xInvDoc.QtyStatus != EQtyStatus.Normal);
            // Totals, reference and price fields exist only for saved documents, so the view must
            // tolerate their absence when xIsNew is true.
            if (!xIsNew)
            {
                model.Add("PriceComments", xInvDoc?.PriceComments ?? "");
                model.Add("RefDocNo", xInvDoc?.RefDocNo ?? 0);
                model.Add("IsDirect", xInvDoc?.IsDirect ?? false);
                model.Add("IsDirectText", xInvDoc?.IsDirectText ?? "");
                // A missing reference, or a non-positive reference ID, is sent as -1.
                model.Add("RefDocID", xInvDoc?.RefDoc?.ID > 0 ? xInvDoc.RefDoc.ID : -1);
                model.Add("RefDocDescription", xInvDoc?.RefDocDescription ?? "");
                model.Add("AttachmentCount", xInvDoc?.AttachmentCount ?? 0);
                // Type and title both become empty whenever CalrenorOther.Empty treats the type as
                // empty, so the title never appears without its type.
                model.Add("RefDocType", CalrenorOther.Empty(xInvDoc?.RefDocType) ? "" : xInvDoc.RefDocType);
                model.Add("RefDocTypeTitle", CalrenorOther.Empty(xInvDoc?.RefDocType) ? "" : xInvDoc?.RefDocTypeTitle);
                model.Add("Amount", xInvDoc?.Amount ?? 0.0);
                model.Add("AmountSum", xInvDoc?.AmountSum ?? 0.0);
                model.Add("TaxAmount", xInvDoc?.TaxAmount ?? 0.0);
                model.Add("TaxAndTollAmount", xInvDoc?.TaxAndTollAmount ?? 0.0);
                model.Add("TotalAmountWithTax", xInvDoc?.TotalAmountWithTax ?? 0.0);
                model.Add("TotalQty", xInvDoc?.TotalQty ?? 0.0);
	            model.Add("PersistTotalQty", xInvDoc?.PersistTotalQty ?? 0.0);
                model.Add("TaxEffectiveDate", xInvDoc?.TaxEffectiveDate ?? "");
                model.Add("ConfirmerName", xInvDoc?.ConfirmerName ?? "");
                // Shown only in the quantity view for an existing document with a good: the
                // stock's supply quantity rounded to two decimals, then a space, then the good's
                // unit name. A null supply gives 0. Example: 12.347 with unit "kg" becomes "12.35
                // kg".
                model.Add("Supply", xPricedDoc ? "" : ( xGood == null ? "" :
                   ( Math.Round( CInventoryMgr.Instance().GetSupply((IInvGood)xGood, null, null, xInvDoc.Stock, false, false)?.Qty ?? 0, 2).ToString() + " " + xGood?.Unit?.Name) ));
            }

            // The array is sized from Items, and a null Items gives an empty array. The loop
            // condition compares against a null count, which is false, so the loop body never runs
            // in that case.
            var lines = new ViewModel[xInvDoc.Items?.Count ?? 0];
            for (int inx = 0; inx < xInvDoc.Items?.Count; inx++)
            {
                // Items is read by position through a fresh list on each pass, so line order
                // follows the collection's enumeration order.
                var line = xInvDoc.Items?.ToList()[inx];
                // Each line mirrors the header layout: flat values plus Good, SubSb, Account,
                // Account2, Unit, Batch and Packing sub-models; the Good sub-model always marks
                // IsLeaf true.
                lines[inx] = new ViewModel
                {
                    new { ID = line.ID },
                    new { RowNo = line.RowNo },
                    new { Dsc = line.Dsc },
                    new { GoodID = line.GoodID },
                    new { GoodName = line.GoodName},
                    new { TaxAndTollPercent = line.TaxAndTollPercent},
                    new { TaxPercent = line.TaxPercent},
                    new { Good = new ViewModel{
                        new {ID = line.GoodID},
                        new {Code = line?.Good?.Code.ToString()},
                        new {CodeName = line?.Good?.CodeName},
                        new {DefaultUnitOrPackingID = line?.Good?.DefaultUnitOrPackingID},
                        new {Name = line?.Good?.Name},
                        new {IsLeaf = true},
                        new {Unit = new ViewModel{
                            new { ID = line?.Good?.UnitID ?? 0 },
                            new { Name = line?.Good?.UnitName },
                        }},
                    }},
                    new { AccountDsc = line?.Account?.DisplayName ?? "" },
                    new { SubSbDsc = line?.SubSb?.DisplayName ?? "" },
                    new { SubSb = new ViewModel{
                        new { ID = line?.SubSbID},
                        new { Code = line?.SubSb?.Code },
                        new { CodeName = line?.SubSb?.CodeName ?? "" },
                        new { Name = line?.SubSbName },
                    }},
                    new { Account = new ViewModel{
                        new { ID = line?.Account?.ID ?? 0 },
                        new { Code = line?.Account?.Code },
                        new { CodeName = line?.Account?.CodeName },
                        new { Name = line?.Account?.Name ?? "" },
                    }},
                    new { Account2 = new ViewModel{
                        new { ID = line?.Account2?.ID },
                        new { Code = line?.Account2?.Code },
                        new { CodeName = line?.Account2?.CodeName ?? "" },
                        new { Name = line?.Account2?.Name ?? "" },
                    }},
                    new { UnitID = line.UnitID > 0 ? line.UnitID : line?.Good?.UnitID ?? 0 },
                    new { UnitName = line.UnitName ?? line?.Good?.UnitName },
                    new { Unit = new ViewModel{
                        new { ID = line.UnitID > 0 ? line.UnitID : line?.Good?.UnitID ?? 0 },
                        new { Name = line.UnitName ?? line?.Good?.UnitName },
                    }},
                    new { UnitAmount = line.UnitAmount },
                    new { Amount = line.Amount},
                    new { TaxAndTollAmount = line.TaxAndTollAmount },
                    new { AmountWithTax = line.AmountWithTax },
                    new { VaseCount = line?.VaseCount ?? 0},
                    new { PackCount = line?.PackCount ?? 0},
                    new { BarcodeText = line.BarcodeText},
                    new { BatchNo = line.BatchNo },
                    new { Batch = ((CGoodMgr.Instance().UseBatch) || (CGoodMgr.Instance().UseBarcode)) ?  new ViewModel
                    {
                        new { ID = line.Batch?.ID},
                        new { BatchNo = line.Batch?.BatchNo ?? "" },
                        new { Barcode = line.Batch?.Barcode ?? "" },
                    } : new ViewModel(){}},
                    new {Packing = CGoodMgr.Instance().UsePacking ? new ViewModel{
                        new { ID = line.PackingID },
                        new { VaseInPack = line.Packing?.VaseInPack ?? 0.0 },
                        new { QtyInVase = line.Packing?.QtyInVase ?? 0.0 },
                        new { Qty = line.Packing?.Qty ?? 0.0 },
                        new { Name = line.Packing?.Name ?? "" },
                        new { PackingGoodName = line.Packing?.PackingGood?.Name ?? "" },
                        new { PackingGoodID = line.Packing?.PackingGood?.ID ?? 0 },
                    } : new ViewModel(){} },
                    new { InputQty = line.InputQty },
                    new { Qty = line.Qty},
                };
            }
            // Set after all lines are built, so Items is always present, as an empty array when
            // the document has none.
            model["Items"] = lines;
            // The reference list is added only on request and only when the referenced document
            // has a positive ID; otherwise the RefDocs key is absent rather than empty.
            if (xGetRefDocs && (xInvDoc.RefDoc?.ID > 0))
            {
                model["RefDocs"] = new List<ViewModel>
                {
                    new ViewModel
                    {
                        // The single entry carries a display title built from the reference number
                        // and date, and its comments go through Convert.ToString so a null becomes
                        // empty text.
                        new{
                                ID = xInvDoc.RefDocID,
                                DocDate = xInvDoc.RefDocDate,
                                DocNo = xInvDoc.RefDocNo,
                                DocKindTitle = "شماره " + xInvDoc.RefDocNo + " - تاريخ " + xInvDoc.RefDocDate,
                                Comments = Convert.ToString(xInvDoc.RefDoc?.Comments)
                            }
                    }
                };
            }
            // The caller receives the header fields, Items, and RefDocs when it was requested and
            // present.
            return model;
        }
    }
}
