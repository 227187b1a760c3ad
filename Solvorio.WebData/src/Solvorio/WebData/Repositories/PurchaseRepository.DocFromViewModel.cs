/*
 * Copies a posted ViewModel onto a purchase document: its header fields, its line items, its
 * appendix (apx) rows and its generic doc items. The item and apx converters each handle one array
 * entry and add every nonzero ID they meet to a list shared with the caller. After each pass, the
 * caller removes any stored entry whose nonzero ID is not in that list, so rows the client left
 * out are deleted. Settings on CKernelMgr, CPurchaseMgr, CGoodMgr and AppConfig decide which
 * optional fields are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Purchase;
using NHibernate;
using NHibernate.Type;
using ISession = NHibernate.ISession;

namespace Solvorio.WebData.Repositories;

public partial class PurchaseRepository : IPurchaseRepository
{
	/// <summary>
	/// Works on and returns the same document instance. With xSomeEditOnConfirm set, only comments,
	/// delivery address, tax flag and hint change; otherwise the whole document, including its
	/// collections, is rebuilt from the model.
	/// </summary>
	public CAbstractPurchaseDoc ConvertViewModelToPurchaseDoc(
		CAbstractPurchaseDoc xPurchaseDoc, ViewModel xModel, bool xSomeEditOnConfirm = false)
	{
		if (xSomeEditOnConfirm)
		{
			preConvertOnAllowConfirm(xPurchaseDoc);
			xPurchaseDoc.Comments = xModel["Comments"]?.ToString().CalrenorPersianCharNormalization(false, false);
			xPurchaseDoc.DeliveryAddress = xModel["DeliveryAddress"]?.ToString().CalrenorPersianCharNormalization(false, false);
			xPurchaseDoc.HasTax = Convert.ToBoolean($"{xModel["HasTax"] ?? false}");
			// Unlike the full path below, a missing Hint becomes an empty string here, not null.
			xPurchaseDoc.Hint = xModel["Hint"]?.ToString()?.CalrenorPersianCharNormalization(false, false) ?? "";
			
			
			// Tax and toll are recalculated because HasTax may just have changed.
			xPurchaseDoc.CalcStandardTaxAndTollAmount();
			return xPurchaseDoc;
		}
		
		// A missing or empty DocNo is written back to the model as 0, because Convert.ToInt32
		// rejects "". A resulting 0 keeps the document's current DocNo, so "" leads to 0 and no
		// change.
		if ((xModel["DocNo"]?.ToString() ?? "") == "") xModel["DocNo"] = 0;
		var docNo = Convert.ToInt32(xModel["DocNo"]?.ToString());
		if (docNo != 0) xPurchaseDoc.DocNo = docNo;
		xPurchaseDoc.DocDate = xModel["DocDate"].ToString();
		xPurchaseDoc.Comments = xModel["Comments"]?.ToString().CalrenorPersianCharNormalization(false, false);
		// A missing key interpolates to "", which Convert.ToInt32 rejects, so CurrentCurrency and
		// DocKind must be present in the model.
		xPurchaseDoc.CurrentCurrency = (ECurrency)Convert.ToInt32($"{xModel["CurrentCurrency"]}");
		if(CKernelMgr.Instance().UseMultiCurrency)
		{
			var currRate = xModel["CurrencyAgreementRate"]?.ToString() ?? "";
			// The rate is converted and stored only when it is non-empty and differs from the
			// stored string; otherwise the current rate stays.
			if(!currRate.Empty() && currRate != xPurchaseDoc.CurrencyAgreementRate)
				xPurchaseDoc.CurrencyAgreementRate = _kernelRepository.ConvertCurrencyRateToKeyValuePairJson(currRate);
		}
		xPurchaseDoc.DocKind = (EDocKind)Convert.ToInt32($"{xModel["DocKind"]}");
		xPurchaseDoc.Discount = Convert.ToDouble($"{xModel["Discount"] ?? 0}");
		
		// A missing ObjVer counts as 0. The check against the loaded version runs before the
		// status changes below.
		int tmpObjVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
		CPersistable.ValidateObjectVersion(xPurchaseDoc.ObjVer, tmpObjVer, xPurchaseDoc.GenericDoc?.DocDescription ?? "");
		// A document still marked New moves to Initial on its first conversion.
		if (xPurchaseDoc.DocStatus == EDocStatus.New) xPurchaseDoc.DocStatus = EDocStatus.Initial;
		
		
		// References arrive as nested JSON objects and only their ID is kept, with a missing ID
		// giving 0. A JSON null deserializes to null and skips the block, which leaves the stored
		// VendorID as it was.
		if (xModel["Vendor"] is JsonElement vendorJson &&
		    JsonSerializer.Deserialize<ViewModel>(vendorJson) is not null)
		{
			xPurchaseDoc.VendorID = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(vendorJson)?["ID"] ?? 0}");
		}
		if (xModel["PurchaseAgent"] is JsonElement purchaseAgentJson && 
		    JsonSerializer.Deserialize<ViewModel>(purchaseAgentJson) is not null)
		{
			xPurchaseDoc.PurchaseAgentID = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(purchaseAgentJson)?["ID"] ?? 0}");
		}
		if (xModel["GenericDoc"] is JsonElement genericDocJson &&
		    JsonSerializer.Deserialize<ViewModel>(genericDocJson) is not null)
		{
			xPurchaseDoc.RefDocID = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(genericDocJson)?["RefDocID"] ?? 0}");
		}
		
		xPurchaseDoc.DeliveryAddress = xModel["DeliveryAddress"]?.ToString().CalrenorPersianCharNormalization(false, false);
		xPurchaseDoc.IsImport = Convert.ToBoolean($"{xModel["IsImport"] ?? false}");
		xPurchaseDoc.HasTax = Convert.ToBoolean($"{xModel["HasTax"] ?? false}");
		
		xPurchaseDoc.Hint = xModel["Hint"]?.ToString().CalrenorPersianCharNormalization(false, false);
		
		// An ID of 0 or less sets CustomSubSb to null, so the client can clear it; Place, Project
		// and Center below follow the same rule under their own settings.
		if ((CPurchaseMgr.UsePurchaseAgent || CPurchaseMgr.Instance().ShowPurchaseDocSubSb) && xModel["CustomSubSb"] is JsonElement customSubSbJson &&
			JsonSerializer.Deserialize<ViewModel>(customSubSbJson) is not null
		)
		{
			var id = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(customSubSbJson)?["ID"] ?? 0}");
			var customSubSb = (id > 0) ? CPersistable.Get<CSubSb>(id) : null;
			xPurchaseDoc.CustomSubSb = customSubSb as CSubSb;
		}
		if (CKernelMgr.Instance().UsePlace && xModel["Place"] is JsonElement placeJson &&
			JsonSerializer.Deserialize<ViewModel>(placeJson) is not null
		)
		{
			var id = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(placeJson)?["ID"] ?? 0}");
			var place = (id > 0) ? CPersistable.Get<CPlace>(id) : null;
			xPurchaseDoc.Place = place as CPlace;
		}
		if (CKernelMgr.Instance().UseProject && xModel["Project"] is JsonElement projectJson &&
			JsonSerializer.Deserialize<ViewModel>(projectJson) is not null)
		{
			var id = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(projectJson)?["ID"] ?? 0}");
			var project = (id > 0) ? CPersistable.Get<CProject>(id) : null;
			xPurchaseDoc.Project = project as CProject;
		}
		if (CKernelMgr.Instance().UseCenter && xModel["Center"] is JsonElement centerJson &&
			JsonSerializer.Deserialize<ViewModel>(centerJson) is not null
		)
		{
			var id = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(centerJson)?["ID"] ?? 0}");
			var center = (id > 0) ? CPersistable.Get<CCenter>(id) : null;
			xPurchaseDoc.Center = center as CCenter;
		}
		
		// These fields exist only on invoice-type documents.
		if (xPurchaseDoc is CPurchaseInvoiceBase purchaseInvoiceBase)
		{
			purchaseInvoiceBase.InSeasonRpt = Convert.ToBoolean(
				$"{xModel["InSeasonRpt"] ?? false}");
			purchaseInvoiceBase.IsSumTotal = Convert.ToBoolean(
				$"{xModel["IsSumTotal"] ?? false}");
			purchaseInvoiceBase.SarfaslType = (ESarfaslType)Convert.ToInt32(
				$"{xModel["SarfaslType"]}");
			purchaseInvoiceBase.VajhType = (EVajhType)Convert.ToInt32(
				$"{xModel["VajhType"]}");
			
			// A missing key gives an empty string here, not an error.
			if(!AppConfig.Instance().UseChabok || AppConfig.Instance().UseTaxBook) {
				purchaseInvoiceBase.SaleInvoiceDate = $"{xModel["SaleInvoiceDate"]}";
				purchaseInvoiceBase.SaleInvoiceNo = $"{xModel["SaleInvoiceNo"]}";
			}
		}
		
		
		var items = JsonDocument.Parse(xModel["Items"].ToString()).Deserialize<ViewModel[]>();
		// An empty or null item set is replaced by a fresh BindingSet before the converter adds
		// rows to it.
		if ((xPurchaseDoc?.Items?.Count ?? 0) == 0) xPurchaseDoc.Items = new BindingSet<CPurchaseDocItem>();
		var editedItemIds = new List<int>();
		foreach (var item in items)
			ConvertViewModelToPurchaseDocItem(item, xPurchaseDoc, editedItemIds);
		// Iterates a ToList snapshot so removal is allowed. Rows with ID 0 are new and are kept.
		// For example, with stored IDs 5 and 7 and a payload holding 5 plus a new row, 7 is
		// removed.
		foreach (var item in xPurchaseDoc.Items?.ToList()!)
		{
			if (item.ID != 0 && !editedItemIds.Contains(item.ID))
				xPurchaseDoc.Items.Remove(item);
		}
		
		var apxes = JsonDocument.Parse(xModel["Apxes"].ToString()).Deserialize<ViewModel[]>();
		var editedApxIds = new List<int>();
		foreach (var apx in apxes)
			ConvertViewModelToPurchaseDocApx(apx, xPurchaseDoc, editedApxIds);
		// Apx rows are removed through RemoveApx by their ApxRef, not straight from the
		// collection.
		foreach (var apx in xPurchaseDoc.Apxes?.ToList()!)
		{
			if (apx.ID != 0 && !editedApxIds.Contains(apx.ID))
				xPurchaseDoc.RemoveApx(apx.ApxRef);
		}
		
		// ___ LOAD DOC ITEMS ___
		var jsonDocItems = JsonDocument.Parse(xModel["DocItems"].ToString()).RootElement.EnumerateArray();
		// Doc items are handled as raw JsonElements, using the same ID tracking and removal as
		// items and apxes.
		var editedDocItemIds = new List<int>();
		foreach (var jsonDocItem in jsonDocItems)
			ConvertJsonToDocItem(xPurchaseDoc, jsonDocItem, editedDocItemIds);
		foreach (var docItem in xPurchaseDoc.GenericDoc.DocItems?.ToList()!)
		{
			if (docItem.ID != 0 && !editedDocItemIds.Contains(docItem.ID))
				xPurchaseDoc.GenericDoc.DocItems.Remove(docItem);
		}
		// Renumbers ItemNo from 1 to n in the current order once removals are done.
		for (int i = 0; i < xPurchaseDoc.GenericDoc?.DocItems?.ToList()?.Count; ++i)
			xPurchaseDoc.GenericDoc.DocItems.ToList()[i].ItemNo = i + 1;

		// Runs last so tax and toll reflect the final set of items.
		xPurchaseDoc.CalcStandardTaxAndTollAmount();
		
		return xPurchaseDoc;
	}
	/// <summary>
	/// Looks up an existing row by ID only when the document is not new; otherwise it starts a row
	/// from NewItem. The row's ID goes into xEditedIds so the caller keeps it.
	/// </summary>
	public CPurchaseDocItem ConvertViewModelToPurchaseDocItem(
		ViewModel xInput, CAbstractPurchaseDoc xPurchaseDoc, List<int> xEditedIds)
	{
		var id = Convert.ToInt32($"{xInput["ID"]}");
		if (id != 0) xEditedIds.Add(id);
		var innerDocItem = (!xPurchaseDoc.IsNew && id != 0)
			? xPurchaseDoc.Items.Where(w => w.ID == id).FirstOrDefault()
			: null;
		var docItem = innerDocItem ?? xPurchaseDoc.NewItem() ;
		docItem.RowNo = Convert.ToInt32($"{xInput["RowNo"] ?? 0}");
		if (xInput["Good"] is JsonElement goodJson && JsonSerializer.Deserialize<ViewModel>(goodJson) is not null)
			docItem.GoodID = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(goodJson)?["ID"] ?? 0}");
		
		// UnitOrPackingID is reset to 0 first, so leaving Packing out clears it.
		if (CGoodMgr.Instance().UsePacking)
		{
			docItem.UnitOrPackingID = 0;
			if (xInput["Packing"] is JsonElement packingJson && JsonSerializer.Deserialize<ViewModel>(packingJson) is not null)
				docItem.UnitOrPackingID = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(packingJson)?["ID"] ?? 0}");
			if (xInput["Unit"] is JsonElement unitJson && JsonSerializer.Deserialize<ViewModel>(unitJson) is not null)
				docItem.UnitID = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(unitJson)?["ID"] ?? 0}");
		}
		else if (xInput["Unit"] is JsonElement unitJson && JsonSerializer.Deserialize<ViewModel>(unitJson) is not null)
				docItem.UnitID = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(unitJson)?["ID"] ?? 0}");
		
		if (AppConfig.Instance().UseSale)
			docItem.Dsc = $"{xInput["Dsc"]}".CalrenorPersianCharNormalization(false, false);
		// The quantity lands in PackCountForBinding under packing, and in InputQty otherwise.
		if(CGoodMgr.Instance().UsePacking)
			docItem.PackCountForBinding = Convert.ToDouble($"{xInput["PackCount"] ?? 0}");
		else
			docItem.InputQty = Convert.ToDouble($"{xInput["InputQty"] ?? 0}");

		// Row-level SubSb, Center and Project are read only when these settings allow it;
		// otherwise existing values stay.
		if(CPurchaseMgr.HasPurchaseDocGenld && CPurchaseMgr.Instance().ShowPurchaseDocItemAccounts && !AppConfig.Instance().UseChabok)
		{
			if (xInput["SubSb"] is JsonElement subSbJson && JsonSerializer.Deserialize<ViewModel>(subSbJson) is not null)
		        docItem.SubSbID = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(subSbJson)?["ID"] ?? 0}");
			if (CKernelMgr.Instance().UseCenter && xInput["Center"] is JsonElement centerJson && JsonSerializer.Deserialize<ViewModel>(centerJson) is not null)
		        docItem.CenterID = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(centerJson)?["ID"] ?? 0}");
			if (CKernelMgr.Instance().UseProject && xInput["Project"] is JsonElement projectJson && JsonSerializer.Deserialize<ViewModel>(projectJson) is not null)
		        docItem.ProjectID = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(projectJson)?["ID"] ?? 0}");
		}
		
		docItem.SaleUnitPrice = Convert.ToDouble($"{xInput["SaleUnitPrice"] ?? 0}");
		docItem.UnitAmount = Convert.ToDouble($"{xInput["PackOrUnitAmount"] ?? 0}");
		docItem.DiscountType = (EDiscountType)Convert.ToInt32($"{xInput["DiscountType"]}");
		docItem.PackOrUnitDiscount = Convert.ToDouble($"{xInput["PackOrUnitDiscount"] ?? 0}");
		
		// A missing RefDocID interpolates to "", which Convert.ToInt32 rejects, so the key must be
		// sent.
		docItem.RefDocID = Convert.ToInt32($"{xInput["RefDocID"]}");
		
		// Only rows still marked new are added, so existing rows are never added twice.
		if (docItem.IsNew)
			xPurchaseDoc.Items.Add(docItem);
		return docItem;
	}
	/// <summary>
	/// Finds an existing apx by ID. Failing that, it adds one for the posted ApxRef and takes the
	/// last apx in the list as the new one, which relies on AddApx appending.
	/// </summary>
	public CAbstractPurchaseDocApx ConvertViewModelToPurchaseDocApx(
		ViewModel xModel, CAbstractPurchaseDoc xPurchaseDoc, List<int> xEditedIds)
	{
		var id = Convert.ToInt32($"{xModel["ID"]}");
		if (id != 0) xEditedIds.Add(id);
		var innerDocApx = (!xPurchaseDoc.IsNew && id != 0)
			? xPurchaseDoc.Apxes.Where(w => w.ID == id).FirstOrDefault()
			: null;
		CAbstractPurchaseDocApx docApx = innerDocApx;
		
		if (docApx == null &&
		    xModel["ApxRef"] is JsonElement apxRefJson &&
		    JsonSerializer.Deserialize<ViewModel>(apxRefJson) is not null)
		{
			var apxRefId = Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(apxRefJson)?["ID"]}");
			var apxRef = CPersistable.Get<CPurchaseApxRef>(apxRefId);
			xPurchaseDoc.AddApx(apxRef);
			docApx = xPurchaseDoc?.Apxes?.LastOrDefault();
		}
		// Amount is set on the found or new apx alike, with a missing Amount giving 0.
		docApx.Amount = Convert.ToDouble($"{xModel["Amount"] ?? 0}");
		
		return docApx;
	}
	
}
