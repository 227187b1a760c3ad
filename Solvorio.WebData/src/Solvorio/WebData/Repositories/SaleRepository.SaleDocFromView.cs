/*
 * Maps a posted ViewModel, keyed by field name, whose nested objects arrive as JsonElement values,
 * onto an existing sale document and its rows, annexes and receive/pay items.
 * ConvertViewModelToSaleDoc copies header fields and turns nested objects into IDs or loaded
 * entities. It then hands each posted row to ConvertViewModelToSaleDocItem, which records the
 * row's ID in a shared list, and afterwards removes persisted rows whose IDs were not recorded.
 * Annexes and document items follow the same collect-then-prune pattern, and the tax total is
 * recalculated last so it reflects the final rows. Global switches such as multi-currency, place,
 * project, packing and barcode decide which fields are read.
 */
using Solvorio.AccessControl;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.TaxGov;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Text.Json;

namespace Solvorio.WebData.Repositories
{
    public partial class SaleRepository : ISaleRepository
    {
        /// <summary>
        /// Mutates and returns the same instance it receives. When xSomeEditOnConfirm is set, only
        /// a narrow set of header fields is applied and rows are left untouched.
        /// </summary>
        public CAbstractSaleDoc ConvertViewModelToSaleDoc(CAbstractSaleDoc xSaleDoc, ViewModel xModel, bool xSomeEditOnConfirm = false)
        {
            // On the confirm-edit path only comments, delivery address, tax flag and hint change.
            // Here Hint falls back to an empty string, while the full path below can leave it
            // null.
            if (xSomeEditOnConfirm)    //EditOnConfirm
            {
                preConvertOnAllowConfirm(xSaleDoc);

                xSaleDoc.Comments = xModel["Comments"]?.ToString()?.CalrenorPersianCharNormalization();
                xSaleDoc.DeliveryAddress = xModel["DeliveryAddress"]?.ToString()?.CalrenorPersianCharNormalization();
                // A missing or null value is formatted as "False", so the flag becomes false
                // rather than failing.
                xSaleDoc.HasTax = Convert.ToBoolean($"{xModel["HasTax"] ?? false}");
                xSaleDoc.Hint = xModel["Hint"]?.ToString()?.CalrenorPersianCharNormalization() ?? "";

                xSaleDoc.CalcTotalTaxAmount();
                return xSaleDoc;
            }


            // An empty or missing number is written back as 0, and 0 keeps the stored DocNo. For
            // example, "" gives 0 and leaves DocNo as it was, while "15" sets DocNo to 15.
            if ((xModel["DocNo"]?.ToString() ?? "") == "") xModel["DocNo"] = 0;
            int docNo = Convert.ToInt32(xModel["DocNo"]?.ToString());
            if (docNo != 0) xSaleDoc.DocNo = docNo;
            xSaleDoc.DocDate = xModel["DocDate"]?.ToString();
            xSaleDoc.Comments = xModel["Comments"]?.ToString()?.CalrenorPersianCharNormalization();
            // The key must carry an integer; an empty value makes Convert.ToInt32 throw a
            // FormatException.
            xSaleDoc.CurrentCurrency = (ECurrency)Convert.ToInt32($"{xModel["CurrentCurrency"]}");
            if (CKernelMgr.Instance().UseMultiCurrency)
            {
                // The raw rate is converted only when it is non-empty and differs from the stored
                // string, so posting back the stored value unchanged skips reconversion.
                string currencyAgreementRateStr = xModel["CurrencyAgreementRate"]?.ToString() ?? "";
                if (!currencyAgreementRateStr.Empty() && currencyAgreementRateStr != xSaleDoc.CurrencyAgreementRate)
                    xSaleDoc.CurrencyAgreementRate = _kernelRepository.ConvertCurrencyRateToKeyValuePairJson(currencyAgreementRateStr);
            }
            xSaleDoc.DocKind = (EDocKind)Convert.ToInt32($"{xModel["DocKind"]}");
            xSaleDoc.Discount = Convert.ToDouble($"{xModel["Discount"] ?? 0}");

            int objVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");    //برای آگاهی از آنکه آیا سطرهایی به سند اضافه شده یا خیر
            // The posted version is checked against the loaded one before the status and rows are
            // touched. When there is no generic document, an empty description is passed.
            CPersistable.ValidateObjectVersion(xSaleDoc.ObjVer, objVer, xSaleDoc.GenericDoc?.DocDescription ?? "");

            // Editing a Ready document demotes it to Temporary; all other statuses are kept.
            if (xSaleDoc.DocStatus == EDocStatus.Ready) xSaleDoc.DocStatus = EDocStatus.Temporary;
            xSaleDoc.OrderType = (ESaleOrderType)Convert.ToInt32($"{xModel["OrderType"]}");
            xSaleDoc.ReleaseDate = xModel["ReleaseDate"]?.ToString();

            // Nested objects are read only when they arrive as a JsonElement. A missing key or
            // another type leaves the ID unchanged, while an object without an ID sets it to 0.
            if (xModel["SalePrice"] is JsonElement)
            {
                JsonElement salePriceJson = (JsonElement)xModel["SalePrice"];
                ViewModel salePriceModel = JsonSerializer.Deserialize<ViewModel>(salePriceJson);
                if (salePriceModel != null)
                    xSaleDoc.SalePriceID = Convert.ToInt32($"{salePriceModel["ID"] ?? 0}");
            }

            if (xModel["Customer"] is JsonElement)
            {
                JsonElement customerJson = (JsonElement)xModel["Customer"];
                ViewModel customerModel = JsonSerializer.Deserialize<ViewModel>(customerJson);
                if (customerModel != null)
                    xSaleDoc.CustomerID = Convert.ToInt32($"{customerModel["ID"] ?? 0}");
            }

            if (xModel["Agent"] is JsonElement)
            {
                JsonElement agentJson = (JsonElement)xModel["Agent"];
                ViewModel agentModel = JsonSerializer.Deserialize<ViewModel>(agentJson);
                // The agent ID is assigned only while UseMarketAsVasetUserIsTaxPayer is off;
                // otherwise the stored AgentID is kept.
                if (agentModel != null && !AccessMgr.UseMarketAsVasetUserIsTaxPayer)
                    xSaleDoc.AgentID = Convert.ToInt32($"{agentModel["ID"] ?? 0}");
            }

            if (xModel["GenericDoc"] is JsonElement)
            {
                JsonElement genericDocJson = (JsonElement)xModel["GenericDoc"];
                ViewModel genericDocModel = JsonSerializer.Deserialize<ViewModel>(genericDocJson);
                if (genericDocModel != null)
                    xSaleDoc.RefDocID = Convert.ToInt32($"{genericDocModel["RefDocID"] ?? 0}");
            }

            xSaleDoc.AgentIsDebited = Convert.ToBoolean($"{xModel["AgentIsDebited"] ?? false}");
            xSaleDoc.DeliveryAddress = xModel["DeliveryAddress"]?.ToString()?.CalrenorPersianCharNormalization();
            xSaleDoc.IsExport = Convert.ToBoolean($"{xModel["IsExport"] ?? false}");
            xSaleDoc.HasTax = Convert.ToBoolean($"{xModel["HasTax"] ?? false}");
            xSaleDoc.Hint = xModel["Hint"]?.ToString()?.CalrenorPersianCharNormalization();

            // When the place feature is on and an object is posted, an ID of 0 or a missing ID
            // clears Place to null, and a positive ID loads that entity.
            if (CKernelMgr.Instance().UsePlace && xModel["Place"] is JsonElement)
            {
                JsonElement placeJson = (JsonElement)xModel["Place"];
                ViewModel placeModel = JsonSerializer.Deserialize<ViewModel>(placeJson);
                if (placeModel != null)
                {
                    int auxItemID = Convert.ToInt32($"{placeModel["ID"] ?? 0}");
                    CPlace tempPlace = auxItemID > 0 ? CPersistable.Get<CPlace>(auxItemID) : null;
                    xSaleDoc.Place = tempPlace;
                }
            }

            if (CKernelMgr.Instance().UseProject && xModel["Project"] is JsonElement)
            {
                JsonElement projectJson = (JsonElement)xModel["Project"];
                ViewModel projectModel = JsonSerializer.Deserialize<ViewModel>(projectJson);
                if (projectModel != null)
                {
                    int auxID = Convert.ToInt32($"{projectModel["ID"] ?? 0}");
                    CProject tempProject = auxID > 0 ? CPersistable.Get<CProject>(auxID) : null;
                    xSaleDoc.Project = tempProject;
                }
            }

            // Proformas and delivery permits take an expiration date. The empty branch keeps
            // orders and delivery sheets from reaching the permit check.
            if (xSaleDoc is CProforma proforma)
                proforma.ExpirationDate = xModel["ExpirationDate"]?.ToString();
            else if (xSaleDoc is CSaleOrder || xSaleDoc is CDeliverySheet)
            { }
            else if (xSaleDoc is CDeliveryPermit deliveryPermit)
                deliveryPermit.ExpirationDate = xModel["ExpirationDate"]?.ToString();

            // This check stands apart from the chain above, so invoice fields are applied in
            // addition to any type-specific field set there.
            if (xSaleDoc is CInvoiceBase invoiceBase)
            {
                invoiceBase.InSeasonRpt = Convert.ToBoolean($"{xModel["InSeasonRpt"] ?? false}");
                invoiceBase.IsSumTotal = Convert.ToBoolean($"{xModel["IsSumTotal"] ?? false}");

                // When the key is missing, the null-conditional chain yields null and the
                // comparison with true fails, so only non-empty values overwrite the enum.
                if (!xModel["SarfaslType"]?.ToString().Empty() == true)
                    invoiceBase.SarfaslType = (ESarfaslType)Convert.ToInt32($"{xModel["SarfaslType"]}");
                if (!xModel["VajhType"]?.ToString().Empty() == true)
                    invoiceBase.VajhType = (EVajhType)Convert.ToInt32($"{xModel["VajhType"]}");


                if (xModel["DeliveryAgent"] is JsonElement)
                {
                    JsonElement deliveryAgentJson = (JsonElement)xModel["DeliveryAgent"];
                    ViewModel deliveryAgentModel = JsonSerializer.Deserialize<ViewModel>(deliveryAgentJson);
                    if (deliveryAgentModel != null)
                    {
                        int auxID = Convert.ToInt32($"{deliveryAgentModel["ID"] ?? 0}");
                        invoiceBase.DeliveryAgentID = auxID;
                    }
                }

                if (xModel["TTMSExport"] is JsonElement)
                {
                    JsonElement tTMSExportJson = (JsonElement)xModel["TTMSExport"];
                    ViewModel tTMSExportModel = JsonSerializer.Deserialize<ViewModel>(tTMSExportJson);
                    if (tTMSExportModel != null)
                    {
                        // These assignments overwrite fields on the invoice's existing TTMSExport
                        // object rather than replacing it.
                        invoiceBase.TTMSExport.ID = Convert.ToInt32($"{tTMSExportModel["ID"] ?? 0}");
                        invoiceBase.TTMSExport.CuretageNO = Convert.ToDouble($"{tTMSExportModel["CuretageNO"] ?? 0}");
                        invoiceBase.TTMSExport.CuretageDate = $"{tTMSExportModel["CuretageDate"] ?? ""}";
                        invoiceBase.TTMSExport.InputOutputCustomsCode = Convert.ToDouble($"{tTMSExportModel["InputOutputCustomsCode"] ?? 0}");
                    }
                }
            }

            //Items
            ViewModel[] sdis = Array.Empty<ViewModel>();
            // A missing, null or blank Items value yields an empty array. The pruning loop below
            // then removes every persisted row.
            if (xModel.TryGetValue("Items", out var itemsObj) && itemsObj != null)
            {
                // For a JsonElement array, ToString returns the raw JSON text, which is then
                // deserialized again.
                var txt = itemsObj.ToString();
                if (!string.IsNullOrWhiteSpace(txt))
                {
                    sdis = JsonSerializer.Deserialize<ViewModel[]>(txt) ?? Array.Empty<ViewModel>();
                }
            }
            // A null or empty collection is replaced by a fresh BindingSet before rows are added.
            if ((xSaleDoc?.Items?.Count ?? 0) == 0) xSaleDoc.Items = new BindingSet<CSaleDocItem>();
            List<int> sdiIDs = new List<int>();
            foreach (var sdi in sdis)
                ConvertViewModelToSaleDocItem(sdi, xSaleDoc, sdiIDs);

            // The loop iterates over a copy because rows are removed from the live collection
            // inside it. Unsaved rows (ID 0) are skipped. For example, with stored rows 5, 7 and 9
            // and posted IDs 5 and 9, row 7 is removed.
            foreach (CSaleDocItem sdiDb in xSaleDoc.Items?.ToList())
            {
                if (sdiDb.ID == 0) continue;
                if (!sdiIDs.Contains(sdiDb.ID)) xSaleDoc.Items.Remove(sdiDb);
            }


            // Apxes is parsed without the blank-value fallback used for Items, so the request must
            // carry a JSON array here.
            ViewModel[] apxes = JsonDocument.Parse(xModel["Apxes"].ToString()).RootElement.Deserialize<ViewModel[]>();
            List<int> apxIDs = new List<int>();
            foreach (var apx in apxes)
                ConvertViewModelToSaleDocApx(apx, xSaleDoc, apxIDs);

            // Annexes are removed through RemoveApx by their ApxRef, not by removing them from the
            // collection directly.
            foreach (CAbstractSaleDocApx apxDb in xSaleDoc?.Apxes?.ToList() ?? new List<CAbstractSaleDocApx>())
            {
                if (apxDb.ID == 0) continue;
                if (!apxIDs.Contains(apxDb.ID)) xSaleDoc.RemoveApx(apxDb.ApxRef);
            }

            //DocItems
            List<int> rpIDs = new List<int>();
            // DocItems is optional. When it is absent rpIDs stays empty, and every persisted item
            // is removed by the next loop.
            if (!Convert.ToString(xModel["DocItems"] ?? "").Empty())
            {
                var jsonDocumentInDocItems = JsonDocument.Parse(xModel["DocItems"]?.ToString());
                var docItemsArry = jsonDocumentInDocItems.RootElement.EnumerateArray();
                foreach (var docItemElement in docItemsArry)
                    ConvertJsonToDocItem(docItemElement, xSaleDoc, rpIDs);
            }

            foreach (CRcvPayDoc rpDocDB in xSaleDoc?.GenericDoc?.DocItems?.ToList())
                if (rpDocDB.ID != 0 && !rpIDs.Contains(rpDocDB.ID)) xSaleDoc.GenericDoc.DocItems.Remove(rpDocDB);

            // The remaining items are renumbered 1..n in their current order after pruning, so no
            // gaps remain. For example, items 1, 2 and 3 with the second removed become 1 and 2.
            for (int i = 0; i < xSaleDoc.GenericDoc?.DocItems?.ToList().Count; i++)
                xSaleDoc.GenericDoc.DocItems.ToList()[i].ItemNo = i + 1;

            // The total is computed last so it covers the rows added and removed above.
            xSaleDoc.CalcTotalTaxAmount();
            return xSaleDoc;
        }


        /// <summary>
        /// Reuses the persisted row with the posted ID, unless the document is new or the ID is 0;
        /// otherwise it creates one through NewItem. Every non-zero ID goes into xEditedIds, which
        /// the caller uses to prune rows. A non-zero ID that is not found in Items still produces a
        /// fresh row.
        /// </summary>
        public CSaleDocItem ConvertViewModelToSaleDocItem(ViewModel xInput, CAbstractSaleDoc xSaleDoc, List<int> xEditedIds)
        {
            // The ID key must hold an integer; an empty value makes the conversion throw.
            int id = Convert.ToInt32($"{xInput["ID"]}");
            if (id != 0)
                xEditedIds.Add(id);

            CSaleDocItem dbObj = xSaleDoc.IsNew || id == 0 ? null : xSaleDoc.Items.Where(w => w.ID == id).FirstOrDefault();
            CSaleDocItem sdi = dbObj ?? xSaleDoc.NewItem();

            sdi.RowNo = Convert.ToInt32($"{xInput["RowNo"] ?? 0}");

            if (xInput["Good"] is JsonElement)
            {
                JsonElement goodJson = (JsonElement)xInput["Good"];
                ViewModel goodModel = JsonSerializer.Deserialize<ViewModel>(goodJson);
                if (goodModel != null)
                    sdi.GoodID = Convert.ToInt32($"{goodModel["ID"] ?? 0}");
            }
            if (CGoodMgr.Instance().UsePacking)
            {
                // In packing mode UnitOrPackingID is reset to 0 before the packing and unit IDs
                // are applied.
                sdi.UnitOrPackingID = 0;
                if (xInput["Packing"] is JsonElement)
                {
                    JsonElement packingJson = (JsonElement)xInput["Packing"];
                    ViewModel packingModel = JsonSerializer.Deserialize<ViewModel>(packingJson);
                    if (packingModel != null)
                        sdi.PackingID = Convert.ToInt32($"{packingModel["ID"] ?? 0}");
                }
                if (xInput["Unit"] is JsonElement)
                {
                    JsonElement unitJson = (JsonElement)xInput["Unit"];
                    ViewModel unitModel = JsonSerializer.Deserialize<ViewModel>(unitJson);
                    if (unitModel != null)
                        sdi.UnitID = Convert.ToInt32($"{unitModel["ID"] ?? 0}");
                }
            }
            else
            {
                if (xInput["Unit"] is JsonElement)
                {
                    JsonElement unitJson = (JsonElement)xInput["Unit"];
                    ViewModel unitModel = JsonSerializer.Deserialize<ViewModel>(unitJson);
                    if (unitModel != null)
                        sdi.UnitID = Convert.ToInt32($"{unitModel["ID"] ?? 0}");
                }
            }

            // The row description is read only when sales are enabled in the application
            // configuration.
            if (AppConfig.Instance().UseSale)
                sdi.Dsc = $"{xInput["Dsc"]}".CalrenorPersianCharNormalization();

            // Quantities are parsed with the invariant culture, so "2.5" reads as 2.5 on any
            // server. The amounts below use the current culture instead.
            if (CGoodMgr.Instance().UsePacking)
                sdi.PackCountForBinding = Convert.ToDouble($"{xInput["PackCount"]}", CultureInfo.InvariantCulture);
            else
                sdi.InputQty = Convert.ToDouble($"{xInput["InputQty"] ?? 0}", CultureInfo.InvariantCulture);

            string packOrUnitAmountStr = $"{xInput["PackOrUnitAmount"]}";
            // PackOrUnitAmount is preferred, and UnitAmount is used when it is blank. For example,
            // an empty PackOrUnitAmount with UnitAmount "1200" gives 1200.
            sdi.PackOrUnitAmount = !packOrUnitAmountStr.Empty() ? Convert.ToDouble(packOrUnitAmountStr) : Convert.ToDouble($"{xInput["UnitAmount"]}");
            sdi.DiscountType = (EDiscountType)Convert.ToInt32($"{xInput["DiscountType"]}");
            string packOrUnitDiscountStr = $"{xInput["PackOrUnitDiscount"]}";
            // The discount follows the same pattern, falling back to ItemDiscount.
            sdi.PackOrUnitDiscount = !packOrUnitDiscountStr.Empty() ? Convert.ToDouble(packOrUnitDiscountStr) : Convert.ToDouble($"{xInput["ItemDiscount"]}");
            sdi.RefDocID = Convert.ToInt32($"{xInput["RefDocID"]}");

            if (CGoodMgr.Instance().UseBarcode)
            {
                // A posted batch sets the barcode text, and a missing Barcode key becomes "0".
                // Without a batch object, Batch is cleared.
                ViewModel batchModel = xInput["Batch"] is JsonElement batchJson ? JsonSerializer.Deserialize<ViewModel>(batchJson) : null;
                if (batchModel != null)
                    sdi.BarcodeText = $"{batchModel["Barcode"] ?? 0}".CalrenorPersianCharNormalization() ?? "";
                else sdi.Batch = null;
            }
            // Making, benefit and commission amounts are read only when the tax input mode is
            // Fill.
            if (xSaleDoc.TaxInp == ETaxGovDocInp.Fill)
            {
                sdi.MakingAmount = Convert.ToDouble($"{xInput["MakingAmount"]}");
                sdi.BenefitAmount = Convert.ToDouble($"{xInput["BenefitAmount"]}");
                sdi.CommissionAmount = Convert.ToDouble($"{xInput["CommissionAmount"]}");
            }

            // Only new rows are added, so a reused persisted row is not inserted twice.
            if (sdi.IsNew)
                xSaleDoc.AddItem(sdi);

            return sdi;
        }
    }
}
