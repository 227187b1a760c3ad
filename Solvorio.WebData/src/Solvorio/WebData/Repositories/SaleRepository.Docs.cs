/*
 * Turns a brief sale document into a dynamic ViewModel for the web layer by copying its fields one
 * by one. The place and the sub-sb are looked up by ID through CTree and nested as small key/value
 * view models.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.Tree;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Http.Features;
using Newtonsoft.Json;
using static System.Net.WebRequestMethods;

namespace Solvorio.WebData.Repositories;
public partial class SaleRepository : ISaleRepository
{
    public ViewModel SaleDocBriefToViewModel(CSaleDocBrief doc)
    {
        dynamic model = new ViewModel();
        model.ID = doc.ID;
        model.IsIdle = doc.IsIdle;
        model.IsActive = doc.IsActive;
        model.DocNo = doc.DocNo;
        model.DocKind = doc.DocKind;
        model.DocDate = doc.DocDate;
        model.Comments = doc.Comments;
        // If Get yields null, the null-conditional fallbacks still fill all four keys, with 0, 0L
        // or "", so the nested object keeps the same shape.
        var place = CTree<CPlace>.Get(doc.PlaceID);
        model.Place = new ViewModel()
        {
            { "ID", place?.ID ?? 0 },
            { "Code", place?.Code ?? 0L },
            { "Name", place?.Name ?? "" },
            { "CodeName", place?.CodeName ?? "" },
        };
        model.PlaceName = doc.PlaceName;
        model.CustomerID = doc.CustomerID;
        model.CustomerName = doc.CustomerName;
        model.AgentID = doc.AgentID;
        model.AgentName = doc.AgentName;
        model.SubSbID = doc.SubSbID;
        model.SubSbName = doc.SubSbName;
        // Same pattern as the place: a missing sub-sb gives zero codes and empty names instead of
        // a null nested object.
        var subSb = CTree<CSubSb>.Get(doc.SubSbID);
        model.SubSb = new ViewModel()
        {
            { "ID", subSb?.ID ?? 0 },
            { "Name", subSb?.Name ?? "" },
            { "Code", subSb?.Code ?? 0L },
            { "CodeName", subSb?.CodeName ?? "" },
        };
        model.DebitPayable = doc.DebitPayable;
        model.Paid = doc.Paid;
        model.CurrentCurrency = doc.CurrentCurrency;
        model.CurrentCurrencySymbol = doc.CurrentCurrencySymbol;
        model.Remained = doc.Remained;
        // Amount is not taken from the document. It always starts at 0.0, a double.
        model.Amount = 0.0;

        return model;

    }
}
