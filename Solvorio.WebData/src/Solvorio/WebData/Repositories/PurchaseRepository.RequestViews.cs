/*
 * Flattens a purchase request and its line items into nested ViewModel dictionaries keyed by field
 * name. ConvertPurchaseRequestToViewModel copies header fields and related entities (place,
 * project, center, stock, agent, reference document) and runs every item through
 * ConvertInvReqItemToViewModel. When asked, it also queries stored "InvReqOut" documents, limited
 * to the current stock if one is set, and returns them as the list of reference documents to
 * choose from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Type;

namespace Solvorio.WebData.Repositories;

public partial class PurchaseRepository : IPurchaseRepository
{
    /// <summary>
    /// Builds the view of one request; with xGetRefDocs true it also adds a "RefDocs" array, which
    /// costs an extra database query.
    /// </summary>
    public ViewModel ConvertPurchaseRequestToViewModel(CPurchaseReq xPurchaseReq, bool xGetRefDocs = false)
    {
        ViewModel vResult = new ViewModel();
        vResult.Add("ID", xPurchaseReq?.ID);
        vResult.Add("DocType", xPurchaseReq?.DocType);
        vResult.Add("CanConvertToPurchaseOrder", xPurchaseReq?.CanConvertToPurchaseOrder);
        vResult.Add("CanConvertToPurchaseInvoice", xPurchaseReq?.CanConvertToPurchaseInvoice);
        vResult.Add("CanConvertToPurchaseInquiry", xPurchaseReq?.CanConvertToPurchaseInquiry);
        vResult.Add("CanConvertToPurchaseReqCompliment", xPurchaseReq?.CanConvertToPurchaseReqCompliment);

        // Place, Project, SubSb and Center each appear twice: as a display string, and as a nested
        // object whose ID and Code default to 0 and whose Name and CodeName default to an empty
        // string when the entity is absent.
        vResult.Add("PlaceDsc", xPurchaseReq?.Place?.DisplayName ?? "");
        vResult.Add("UserAllowConfirm", xPurchaseReq?.UserAllowConfirm() ?? false);
        vResult.Add("Place", new ViewModel()
        {
            {"ID", xPurchaseReq?.Place?.ID ?? 0 },
            {"Name", xPurchaseReq?.Place?.Name ?? "" },
            {"Code", xPurchaseReq?.Place?.Code ?? 0 },
            {"CodeName", xPurchaseReq?.Place?.CodeName ?? "" }
        }
        );

        vResult.Add("ProjectDsc", xPurchaseReq?.Project?.DisplayName ?? "");
        vResult.Add("Project", new ViewModel()
        {
            {"ID", xPurchaseReq?.Project?.ID ?? 0 },
            {"Name", xPurchaseReq?.Project?.Name ?? "" },
            {"Code", xPurchaseReq?.Project?.Code ?? 0 },
            {"CodeName", xPurchaseReq?.Project?.CodeName ?? "" }
        }
        );

        vResult.Add("SubSbDsc", xPurchaseReq?.SubSb?.DisplayName ?? "");
        vResult.Add("SubSb", new ViewModel()
        {
            {"ID",xPurchaseReq?.SubSb?.ID ?? 0 },
            {"Name", xPurchaseReq?.SubSb?.Name ?? "" },
            {"Code", xPurchaseReq?.SubSb?.Code ?? 0 },
            {"CodeName", xPurchaseReq?.SubSb?.CodeName ?? "" }
        }
        );

        vResult.Add("CenterDsc", xPurchaseReq?.Center?.DisplayName ?? "");
        vResult.Add("Center", new ViewModel()
        {
            {"ID", xPurchaseReq?.Center?.ID ?? 0 },
            {"Name", xPurchaseReq?.Center?.Name ?? "" },
            {"Code", xPurchaseReq?.Center?.Code ?? 0 },
            {"CodeName", xPurchaseReq?.Center?.CodeName ?? "" }
        }
        );

        // Missing scalar header fields fall back to an empty string or 0 rather than null.
        vResult.Add("DocDate", xPurchaseReq?.DocDate ?? "");

        vResult.Add("DocNo", xPurchaseReq?.DocNo ?? 0);

        vResult.Add("ObjVer", xPurchaseReq?.ObjVer ?? 0);

        vResult.Add("Comments", xPurchaseReq?.Comments ?? "");

        vResult.Add("DocStatus", xPurchaseReq.DocStatus);

        vResult.Add("DocStatusTitle", xPurchaseReq.DocStatusTitle);

        vResult.Add("DocTypeTitle", xPurchaseReq.DocTypeTitle);

        vResult.Add("StockName", xPurchaseReq.StockName);
        // StockID and StockName are read from the request itself, while the adjustment flags and
        // dates come from the loaded Stock entity.
        vResult.Add("Stock", new ViewModel()
        {
            { "ID",xPurchaseReq?.StockID ?? 0 },
            {"Name", xPurchaseReq?.StockName ?? "" },
            {"InAdjust", xPurchaseReq?.Stock?.InAdjust ?? false },
            {"AdjustDate", xPurchaseReq?.Stock?.AdjustDate ?? "" },
            {"PricingDate", xPurchaseReq?.Stock?.PricingDate ?? "" }
        });

        // A null RefDoc makes the comparison false, so the result is -1; for example, RefDoc with
        // ID 14 gives RefDocID, and RefDoc with ID 0 also gives -1.
        vResult.Add("RefDocID", xPurchaseReq?.RefDoc?.ID > 0 ? xPurchaseReq.RefDocID : -1);
        // Only a document still in mdsNew status is editable; every other status marks the view
        // read-only.
        vResult.Add("Readonly", !(xPurchaseReq.DocStatus == EDocStatus.mdsNew));
        // Contract features count as present if the contract type can be found by name or if the
        // application config turns them on.
        vResult.Add("ExistTypeContract", CSystem.ExistType("Solvorio.Contract.CContract") || AppConfig.Instance().UseContract);

        // DocTypeTitle is a localized caption built from the reference number and date, e.g.
        // number 7 and a date D yield the fixed prefix, then 7, then the date label, then D.
        vResult.Add("RefDoc", new ViewModel()
        {
            {"ID", xPurchaseReq?.RefDocID ?? -1 },
            {"DocDate", xPurchaseReq?.RefDocDate },
            {"DocNo", xPurchaseReq?.RefDocNo },
            {"DocTypeTitle", $"درخواست شماره {xPurchaseReq?.RefDocNo} - تاريخ {xPurchaseReq?.RefDocDate}" },
            {"Comments", xPurchaseReq?.RefDoc?.Comments ?? "" }
        }
        );

        vResult.Add("PurchaseInquiryCount", xPurchaseReq?.PurchaseInquiryCount);
        vResult.Add("PurchaseAgentName", xPurchaseReq?.PurchaseAgent?.Name);
        vResult.Add("DocDescription", xPurchaseReq?.DocDescription);


        // The agent and its SubSb are each emitted as null when absent, so the client must check
        // for null before reading their fields.
        vResult.Add("PurchaseAgent", xPurchaseReq.PurchaseAgent is null ? null : new ViewModel()
        {
            {"ID", xPurchaseReq.PurchaseAgent.ID },
            {"Name", xPurchaseReq.PurchaseAgent.Name },
            {"IsLeaf", true }, // Indicates end of recursive
            {"SubSb", xPurchaseReq.PurchaseAgent.SubSb is null ? null : new ViewModel()
                {
                    { "ID",xPurchaseReq.PurchaseAgent.SubSb.ID },
                    { "Code",xPurchaseReq.PurchaseAgent.SubSb.Code != 0 ? xPurchaseReq.PurchaseAgent.SubSb.Code.ToString() : "" },
                    { "CodeName",xPurchaseReq.PurchaseAgent.SubSb.CodeName },
                    { "Name",xPurchaseReq.PurchaseAgent?.SubSb?.Name },
                    { "IsLeaf",true} // Indicates end of recursive
                }
            }
        }
        );


        // The array is sized from Items.Count and filled in the order the item collection
        // enumerates, so "Items" keeps the same length and order as the request's items.
        ViewModel[] vItems = new ViewModel[xPurchaseReq.Items.Count];
        for (int i = 0; i < xPurchaseReq.Items.Count; i++)
        {
            var vItem = xPurchaseReq.Items.ToList()[i];
            vItems[i] = ConvertInvReqItemToViewModel(vItem);
        }
        vResult["Items"] = vItems;

        if (xGetRefDocs)
        {
            // The condition starts empty, so with no current stock the query returns every
            // InvReqOut document.
            string aCondition1 = "";
            IList vList = new ArrayList();
            if (xPurchaseReq is not null)
            {
                var vCurrStock = CInventoryMgr.Instance().CurrentStock;
                if (vCurrStock is not null)
                    aCondition1 = Condition.Merge(aCondition1, "{0}.Stock.ID=" + vCurrStock.ID, true);
                // The order of the selected columns fixes the positions read below: 0 is the ID, 1
                // the date, 2 the number and 3 the comments. Results are newest date first, then
                // highest number first within a date.
                vList = CGoodMgr.Instance().GetDocList2Array("InvReqOut", "{0}.ID, {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo, {0}.GenericDoc.Comments", aCondition1 + " Order By {0}.GenericDoc.DocDate Desc, {0}.GenericDoc.DocNo Desc");
            }

            // With a null request vList stays an empty ArrayList, so "RefDocs" becomes an empty
            // array rather than being omitted.
            ViewModel[] vRefs = new ViewModel[vList.Count];
            int i = 0;
            foreach (object[] item in vList)
            {
                string aDocDate = Convert.ToString(item[1]);
                int aDocNo = Convert.ToInt32(item[2]);
                // Each reference gets the same localized "request number – date" caption as the
                // single RefDoc entry above.
                ViewModel refDoc = new ViewModel()
                    {
                        { "ID", Convert.ToInt32(item[0])},
                        { "DocDate", Convert.ToString(item[1])},
                        { "DocNo", Convert.ToInt32(item[2])},
                        { "DocTypeTitle", "درخواست شماره " +aDocNo.ToString() + " - تاريخ " + aDocDate},
                        { "Comments ", Convert.ToString(item.GetValue(3))}
                    };
                    vRefs[i] = refDoc;
                    ++i;
                }

            vResult["RefDocs"] = vRefs;
        }

        return vResult;
    }


    /// <summary>
    /// Converts one request line; a null item yields null, which then sits in the caller's Items
    /// array at that index.
    /// </summary>
    public ViewModel ConvertInvReqItemToViewModel(CInvReqItem xModel)
    {
        if (xModel is null) return null;
        ViewModel vResult = new ViewModel();
        vResult.Add("ID", xModel?.ID);
        vResult.Add("RowNo", xModel?.RowNo);
        vResult.Add("Dsc", xModel?.Dsc);
        vResult.Add("GoodID", xModel?.GoodID);
        vResult.Add("Good", xModel.Good is null ? null : new ViewModel()
        {
            { "ID", xModel.GoodID },
            { "Code", xModel.Good.Code },
            { "CodeName", xModel.Good.CodeName },
            { "Name", xModel.Good.Name },
            { "UnitID", xModel.Good.UnitID },
            { "IsLeaf", true }, // Indicates end of recursive
        }
        );
        vResult.Add("UnitID", xModel?.UnitID);
        // The line's own unit name wins, and the good's unit name is used only when that is null.
        vResult.Add("UnitName", xModel?.UnitName ?? xModel?.Good?.UnitName);
        vResult.Add("Unit", new ViewModel()
        {
            {"ID", xModel?.UnitID <= 0 ? xModel?.Good?.UnitID ?? 0 : xModel.UnitID},
            {"Name", xModel?.UnitName ?? xModel?.Good?.UnitName},
        }
        );
        vResult.Add("InvReqID", xModel?.InvReqID);
        // The parent request is added only as a shallow summary, without its items, so the nesting
        // stops at this level.
        vResult.Add("InvReq", xModel.InvReq is null ? null : new ViewModel()
        {
            { "ID", xModel.InvReq.ID },
            { "DocDate", xModel.InvReq.DocDate },
            { "DocNo", xModel.InvReq.DocNo },
            { "DocStatus", xModel.InvReq.DocStatus },
            { "DocStatusTitle", xModel.InvReq.DocStatusTitle },
            { "DocType", xModel.InvReq.DocType },
            { "DocTypeTitle", xModel.InvReq.DocTypeTitle },
        }
        );
        vResult.Add("VaseCount", xModel?.VaseCount);
        vResult.Add("PackCount", xModel?.PackCount);
        vResult.Add("PackingID", xModel?.PackingID);
        // Packing describes how units are grouped, with vases per pack and quantity per vase; its
        // PackingGood name and ID default to an empty string and 0.
        vResult.Add("Packing", xModel.Packing is null ? null : new ViewModel()
        {
            {"ID",xModel.PackingID },
            {"VaseInPack",xModel.Packing.VaseInPack },
            {"QtyInVase",xModel.Packing.QtyInVase },
            {"Qty",xModel.Packing.Qty },
            {"Name",xModel.Packing.Name },
            {"PackingGoodName",xModel.Packing.PackingGood?.Name ?? "" },
            {"PackingGoodID",xModel.Packing?.PackingGood?.ID ?? 0 },
        }
        );
        // InputQty and Qty are both passed through as stored, with no conversion between them
        // here.
        vResult.Add("InputQty", xModel.InputQty);
        vResult.Add("Qty", xModel.Qty);
        return vResult;
    }

}
