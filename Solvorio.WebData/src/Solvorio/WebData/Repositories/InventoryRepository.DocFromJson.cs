/*
 * Copies a posted inventory document, sent as a view model with JSON-encoded fields, onto an
 * existing or new document object. Header text, numbers, status and references such as stock,
 * place and project are read first, and each reference is loaded by its ID. Each JSON item is then
 * matched to an existing document item by ID, or a new item is created, and its good, quantity,
 * batch and optional pricing fields are filled. Last, saved items whose IDs were absent from the
 * payload are removed from the document.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using System.Globalization;
using System.Text.Json;
namespace Solvorio.WebData.Repositories;
public partial class InventoryRepository : IInventoryRepository
{
 /// <summary>
 /// Fills xInvDoc in place and returns that same instance. xPricedDoc decides whether price
 /// comments and per-item amounts and accounts are read.
 /// </summary>
 public async Task<CInvDoc> SaveInvDocFromJsonAsync(
 EInvDocType xInvDocType, CInvDoc xInvDoc, ViewModel xModel,
 bool xPricedDoc
 )
 {
 {
 xInvDoc.InvDocType = xInvDocType;
 // Free-text header fields go through the same character normalization as the item description,
 // batch number and barcode below.
 xInvDoc.DocDate = $"{xModel["DocDate"]}".CalrenorPersianCharNormalization();
 xInvDoc.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization();
 xInvDoc.QtyComments = $"{xModel["QtyComments"]}".CalrenorPersianCharNormalization();
 if(xPricedDoc)
 xInvDoc.PriceComments = $"{xModel["PriceComments"]}".CalrenorPersianCharNormalization();

 // ID is assigned only when the model carries a positive value, so a missing or zero ID leaves the
 // document's current ID as it is.
 if(Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0) xInvDoc.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0");
 // A missing or zero DocNo takes a fresh number from GetNewDocNo instead of storing zero.
 if(Convert.ToInt32(xModel["DocNo"]?.ToString() ?? "0") > 0) xInvDoc.DocNo = Convert.ToInt32(xModel["DocNo"]?.ToString() ?? "0"); else xInvDoc.DocNo = xInvDoc.GetNewDocNo();
 if(Convert.ToInt32(xModel["RefDocID"]?.ToString() ?? "0") > 0) xInvDoc.RefDocID = Convert.ToInt32(xModel["RefDocID"]?.ToString() ?? "0");

 // Each reference below follows one pattern: a missing key, or an empty ID property, gives 0, and
 // any ID of 0 or less sets the reference to null instead of loading it.
 var hStock = xModel["Stock"]==null ? (JsonElement?)null : JsonDocument.Parse($"{xModel["Stock"]}").RootElement;
 var HIDStock = hStock.HasValue && !$"{hStock.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{hStock.Value.GetProperty("ID")}") : 0;
 xInvDoc.Stock = HIDStock <= 0 ? null : await CStock.GetAsync<CStock>(HIDStock);

 var hPlace = xModel["Place"]==null ? (JsonElement?)null : JsonDocument.Parse($"{xModel["Place"]}").RootElement;
 var HIDPlace = hPlace.HasValue && !$"{hPlace.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{hPlace.Value.GetProperty("ID")}") : 0;
 xInvDoc.Place = HIDPlace <= 0 ? null : await CPlace.GetAsync<CPlace>(HIDPlace);

 var hSubSb = xModel["SubSb"]==null ? (JsonElement?)null : JsonDocument.Parse($"{xModel["SubSb"]}").RootElement;
 var HIDSubSb = hSubSb.HasValue && !$"{hSubSb.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{hSubSb.Value.GetProperty("ID")}") : 0;
 xInvDoc.SubSb = HIDSubSb <= 0 ? null : await CSubSb.GetAsync<CSubSb>(HIDSubSb);

 var hCenter = xModel["Center"]==null ? (JsonElement?)null : JsonDocument.Parse($"{xModel["Center"]}").RootElement;
 var HIDCenter = hCenter.HasValue && !$"{hCenter.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{hCenter.Value.GetProperty("ID")}") : 0;
 xInvDoc.Center = HIDCenter <= 0 ? null : await CCenter.GetAsync<CCenter>(HIDCenter);

 var hReceiver = xModel["Receiver"]==null ? (JsonElement?)null : JsonDocument.Parse($"{xModel["Receiver"]}").RootElement;
 var HIDReceiver = hReceiver.HasValue && !$"{hReceiver.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{hReceiver.Value.GetProperty("ID")}") : 0;
 // Receiver is loaded as a CSubSb, the same type as SubSb above.
 xInvDoc.Receiver = HIDReceiver <= 0 ? null : await CSubSb.GetAsync<CSubSb>(HIDReceiver);

 var hProject = xModel["Project"]==null ? (JsonElement?)null : JsonDocument.Parse($"{xModel["Project"]}").RootElement;
 var HIDProject = hProject.HasValue && !$"{hProject.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{hProject.Value.GetProperty("ID")}") : 0;
 xInvDoc.Project = HIDProject <= 0 ? null : await CProject.GetAsync<CProject>(HIDProject);

 var hInvDocKind = xModel["InvDocKind"]==null ? (JsonElement?)null : JsonDocument.Parse($"{xModel["InvDocKind"]}").RootElement;
 var HIDInvDocKind = hInvDocKind.HasValue && !$"{hInvDocKind.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{hInvDocKind.Value.GetProperty("ID")}") : 0;
 xInvDoc.InvDocKind = HIDInvDocKind <= 0 ? null : await CInvDocKind.GetAsync<CInvDocKind>(HIDInvDocKind);

 var hDirectGoodOutInvDocKind = xModel["DirectGoodOutInvDocKind"]==null ? (JsonElement?)null : JsonDocument.Parse($"{xModel["DirectGoodOutInvDocKind"]}").RootElement;
 var HIDDirectGoodOutInvDocKind = hDirectGoodOutInvDocKind.HasValue && !$"{hDirectGoodOutInvDocKind.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{hDirectGoodOutInvDocKind.Value.GetProperty("ID")}") : 0;
 xInvDoc.DirectGoodOutInvDocKind = HIDDirectGoodOutInvDocKind <= 0 ? null : await CInvDocKind.GetAsync<CInvDocKind>(HIDDirectGoodOutInvDocKind);

 // IsDirect is read from the posted value's text form.
 xInvDoc.IsDirect = Convert.ToBoolean(xModel["IsDirect"]?.ToString());

 // Status values are cast from their integers only when positive, so 0 or a missing key keeps the
 // current status.
 if(Convert.ToInt32(xModel["QtyStatus"]?.ToString() ?? "0") > 0) xInvDoc.QtyStatus = (EQtyStatus)Convert.ToInt32(xModel["QtyStatus"]?.ToString() ?? "0");
 if (Convert.ToInt32(xModel["DocStatus"]?.ToString() ?? "0") > 0) xInvDoc.DocStatus = (EDocStatus)Convert.ToInt32(xModel["DocStatus"]?.ToString() ?? "0");

 // A missing ObjVer becomes 0 before it is compared with the document's own version.
 var hObjVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
 CPersistable.ValidateObjectVersion(xInvDoc.ObjVer, hObjVer, xInvDoc.GenericDoc?.DocDescription??"");
 // A document still in status None after the model is read becomes Active.
 if(xInvDoc.DocStatus == EDocStatus.None) xInvDoc.DocStatus = EDocStatus.Active;
 var hItems = JsonDocument.Parse(xModel["Items"].ToString()).RootElement.EnumerateArray();
 // An empty item array returns before the removal pass at the end, so the document's existing
 // items stay untouched.
 if(hItems.Count()==0) return xInvDoc;
 List<int> docItemIDs = new();
 foreach (var i in hItems)
 {
 // Nonzero item IDs are collected so the final pass can tell which saved items the client still
 // sent.
 int hDocItemID = new { id = Convert.ToInt32(i.GetProperty("ID").ToString()) }.id; if (hDocItemID!=0) docItemIDs.Add(hDocItemID);
 // An existing item is reused only when the document is not new and the ID matches. Otherwise a
 // fresh item from NewItem is used.
 var hItem = (xInvDoc.IsNew || hDocItemID == 0 ? null : xInvDoc.Items.Where(o => o.ID == hDocItemID).FirstOrDefault()) ?? xInvDoc.NewItem();
 hItem.RowNo = Convert.ToInt32(i.GetProperty("RowNo").ToString());
 var hGood = i.GetProperty("Good");
 var GoodValue = JsonSerializer.Deserialize<ViewModel>(hGood);
 if (GoodValue != null)
 {
 var GoodID = Convert.ToInt32($"{GoodValue["ID"] ?? 0}");
 // A missing or empty code becomes "0". For example, Code "1203" parses to 1203 and GoodCodeText
 // becomes "1203".
 var GoodCode = $"{GoodValue["Code"] ?? 0}"; GoodCode = GoodCode.Empty() ? "0" : GoodCode;
 var HCode = Convert.ToDouble(GoodCode ?? "");
 if (HCode != 0)
 hItem.GoodCodeText = $"{HCode}";
 // When a good ID is given and the item has no good yet, the code stored on the loaded good
 // replaces the typed code.
 if (GoodID != 0 && hItem.GoodID == 0)
 {
 var LGood = await CPersistable.GetAsync<IGood>(GoodID);
 HCode = LGood?.Code ?? 0;
 hItem.GoodCodeText = $"{HCode}";
 LGood = null;
 }
 }
 // Rows whose good is still unresolved are skipped. A new row is then never added, but its ID was
 // already recorded above.
 if ((hItem.Good?.ID ?? 0) == 0) continue;
 hItem.Dsc = i.GetProperty("Dsc").ToString().CalrenorPersianCharNormalization();
 if (!i.GetProperty("UnitID").ToString().Empty()) hItem.UnitID = Convert.ToInt32(i.GetProperty("UnitID").ToString());

 if (CGoodMgr.Instance().UsePacking && !i.GetProperty("Packing").ToString().Empty()) hItem.PackingID = Convert.ToInt32(i.GetProperty("Packing").GetProperty("ID").ToString());
 // With packing on, the pack count is read; otherwise the input quantity is. InvariantCulture
 // makes "2.5" parse as 2.5 under any server culture.
 if (CGoodMgr.Instance().UsePacking)
 hItem.PackCountForBinding = Convert.ToDouble(i.GetProperty("PackCount").ToString(), CultureInfo.InvariantCulture);
 else
 hItem.InputQtyForBinding = Convert.ToDouble(i.GetProperty("InputQty").ToString(), CultureInfo.InvariantCulture);

 // The Batch object is read only when the batch or barcode feature is on, and each subfield only
 // when its own feature is on and the property exists.
 if (CGoodMgr.Instance().UseBatch || CGoodMgr.Instance().UseBarcode)
 {
 var hBatch = i.GetProperty("Batch");
 if (CGoodMgr.Instance().UseBatch && hBatch.TryGetProperty("BatchNo", out var hBatchNo))
 hItem.BatchNo = $"{hBatchNo}".CalrenorPersianCharNormalization() ?? "";
 if (CGoodMgr.Instance().UseBarcode && hBatch.TryGetProperty("Barcode", out var hBarcode))
 hItem.BarcodeText = $"{hBarcode}".CalrenorPersianCharNormalization() ?? "";
 }

 var hItemSubSb = i.GetProperty("SubSb");
 // An empty SubSb value sets the item's SubSb to null.
 var SubSbID = hItemSubSb.ToString().Empty() ? "" : hItemSubSb.GetProperty("ID").ToString();
 hItem.SubSb = SubSbID.Empty() ? null : await CPersistable.GetAsync<CSubSb>(Convert.ToInt32(hItemSubSb.GetProperty("ID").ToString() ?? ""));
 // Amounts and accounts are read for priced documents, or when the document kind prices by
 // reference.
 if (xPricedDoc || (xInvDoc.InvDocKind?.PricingByRef ?? false))
 {
 if (i.TryGetProperty("UnitAmount", out var hUnitAmount))
 hItem.UnitAmount = Convert.ToDouble(hUnitAmount.ToString(), CultureInfo.InvariantCulture);
 if (i.TryGetProperty("TaxAndTollAmount", out var hTaxAndTollAmount))
 hItem.TaxAndTollAmount = Convert.ToDouble(hTaxAndTollAmount.ToString(), CultureInfo.InvariantCulture);
 var hAccount = i.GetProperty("Account");
 var AccountID = hAccount.ToString().Empty() ? "" : hAccount.GetProperty("ID").ToString();
 hItem.Account = AccountID.Empty() ? null : await CPersistable.GetAsync<CAccount>(Convert.ToInt32(hAccount.GetProperty("ID").ToString() ?? ""));
 var hAccount2 = i.GetProperty("Account2");
 var Account2ID = hAccount2.ToString().Empty() ? "" : hAccount2.GetProperty("ID").ToString();
 hItem.Account2 = Account2ID.Empty() ? null : await CPersistable.GetAsync<CAccount>(Convert.ToInt32(hAccount2.GetProperty("ID").ToString() ?? ""));
 }
 // calcQty runs after the unit, packing and quantity fields above have been assigned.
 hItem.calcQty();
 // Reused items are already in the collection, so only new ones are added.
 if (hItem.IsNew) xInvDoc.Items.Add(hItem);
 }
 // ToList takes a copy, so removing items does not break the enumeration.
 foreach (var j in xInvDoc.Items.ToList())
 {
 // Only saved items (nonzero ID) are removed. Unsaved items with ID 0 always stay.
 if (j.ID != 0 && !docItemIDs.Contains(j.ID)) xInvDoc.Items.Remove(j);
 }
 return xInvDoc;
 }
 }
}
