/*
 * Turns sale documents into ViewModel dictionaries for a web layer. GetSaleDocsBriefList builds a
 * filtered query string, runs it in a DBSession away from the calling thread, and maps each row to
 * a five-key ViewModel. GetSaleDocCustomerSubs loads the SubSb of a document's customer through a
 * nested select. ConvertSaleDocToViewModel flattens one loaded document, its related parties and
 * its collections into nested ViewModels. It hands price, item, doc item and appendix conversion
 * to _goodRepository, ConvertSaleDocItemToViewModel, _treasuryRepository and
 * ConvertApxToViewModel, and adds some fields only for the concrete document classes it
 * recognises.
 */
using Solvorio.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Sale;

namespace Solvorio.WebData.Repositories;
public partial class SaleRepository : ISaleRepository
{
    /// <summary>
    /// Lists the active, confirmed documents of one sale type that the current user's access rights
    /// allow, newest first, as brief rows; runs off the calling thread through CalrenorOther.RunAsync.
    /// </summary>
    public Task<IList<ViewModel>> GetSaleDocsBriefList(Type xSaleDocType)
    {
        return CalrenorOther.RunAsync<IList<ViewModel>>(() =>
        {
            // Keeps documents whose IsIdle is null or 0 and whose DocStatus is greater than 1.
            var xFilter = "isnull(d.IsIdle, 0) = 0 and d.GenericDoc.DocStatus >" + 1.ToString();
            // Combines the status filter with the doc-kind condition from AccessMgr, so the query
            // also applies the current user's doc-kind restriction.
            xFilter = Condition.Merge(xFilter, AccessMgr.Instance().GetDocKindCondition("d.GenericDoc.DocKind"), true);
            var xSession = new DBSession(false, true);
            var xResult = new List<ViewModel>();
            try
            {
                // The type's name is concatenated straight into the From clause. The column order
                // of the select list fixes the array positions read below. Sorting by DocNo as
                // well puts documents with the same date in descending number order.
                var xList = xSession.GetList("Select d.ID, d.GenericDoc.DocDate, d.GenericDoc.DocNo, d.GenericDoc.Comments, d.Customer.Name From " + xSaleDocType + " d where " + xFilter + " Order By d.GenericDoc.DocDate Desc, d.GenericDoc.DocNo Desc");
                // Each row arrives as an Array whose positions 0 to 4 follow the select list: ID,
                // DocDate, DocNo, Comments, Customer.Name.
                foreach (Array xArray in xList)
                {
                    xResult.Add(new ViewModel()
                    {
                        { "ID", xArray.GetValue(0) },
                        { "DocDate", xArray.GetValue(1) },
                        { "DocNo", xArray.GetValue(2) },
                        { "Comments", xArray.GetValue(3) },
                        { "CustomerName", xArray.GetValue(4) }
                    });
                }
            }
            finally
            {
                // Runs whether or not GetList throws, so the session is closed on every path.
                xSession.Close();
            }
            // Holds an empty list when no document matches.
            return xResult;
        });
    }

    public Task<CSubSb> GetSaleDocCustomerSubs(Type xSaleDocType, int xID = 0)
    {
        // Passing "{0}" as the first format argument puts a literal {0} back into the condition
        // for CPersistable.Get. For example, a type named X and ID 5 give "{0}.ID=(Select
        // sd.Customer.SubSb From X sd Where sd.ID=5)". With the default ID of 0, the inner select
        // looks for a document with ID 0.
        return CalrenorOther.RunAsync(() => CPersistable.Get<CSubSb>(string.Format("{0}.ID=(Select sd.Customer.SubSb From {1} sd Where sd.ID={2})", "{0}", xSaleDocType, xID)));
    }

    public ViewModel ConvertSaleDocToViewModel(CAbstractSaleDoc xSaleDoc)
    {
        var result = new ViewModel();
        // The null-forgiving operator does no check, so a null document throws here. Every later
        // access can therefore assume a non-null document.
        result.Add("ID", xSaleDoc!.ID);
        result.Add("CurrentCurrency", xSaleDoc?.CurrentCurrency);
        // An absent agreement rate is sent as an empty string rather than null.
        result.Add("CurrencyAgreementRate", xSaleDoc?.CurrencyAgreementRate ?? "");
        // A null symbol or title concatenates as empty text, so a document with neither gives " -
        // ".
        result.Add("CurrentCurrencyTitle", xSaleDoc?.CurrentCurrencySymbol + " - " + xSaleDoc?.CurrentCurrencyTitle);
        result.Add("DocNo", xSaleDoc!.DocNo);
        result.Add("DocType", xSaleDoc!.DocType);
        result.Add("ObjVer", xSaleDoc!.ObjVer);
        result.Add("IsIdle", xSaleDoc!.IsIdle);
        // The comparison with true turns a null or false result into false, so the key always
        // holds a plain bool.
        result.Add("UserAllowConfirm", xSaleDoc?.UserAllowConfirm() == true);
        result.Add("Comments", xSaleDoc!.Comments);
        result.Add("DocDate", xSaleDoc!.DocDate);
        result.Add("DocKind", xSaleDoc!.DocKind);
        result.Add("DocStatus", (int)xSaleDoc!.DocStatus);
        result.Add("DocStatusTitle", xSaleDoc!.DocStatusTitle);
        result.Add("DocDescription", xSaleDoc!.DocDescription);
        // Readonly is the inverse of CanEdit.
        result.Add("Readonly", !xSaleDoc!.CanEdit);
        // True as soon as GenLdItems holds at least one element.
        result.Add("HasGenLdItems", xSaleDoc!.GenLdItems.Any());
        result.Add("GenericDoc", new ViewModel()
        {
            {"GenLdRefNo", xSaleDoc!.GenericDoc.GenLdRefNo },
            {"RefDocID", xSaleDoc!.RefDocID },
            {"RefDocType", xSaleDoc!.RefDoc?.DocType  ?? "" }
        });
        result.Add("IsPrinted", xSaleDoc.IsPrinted);
        result.Add("OrderType", xSaleDoc.OrderType);
        result.Add("ReleaseDate", xSaleDoc.ReleaseDate);
        result.Add("SalePrice", xSaleDoc.SalePrice != null ? _goodRepository.ConvertSalePriceToViewModel(xSaleDoc.SalePrice) : null);
        // The customer is null when absent. Its SubSb Code 0 becomes an empty string and any other
        // code becomes its decimal text, such as 1203 giving "1203". IsLeaf is always true for
        // these nodes.
        result.Add("Customer", xSaleDoc.Customer != null ? new ViewModel()
        {
            {"ID", xSaleDoc.Customer.ID },
            {"Name", xSaleDoc.Customer.Name },
            {"IsLeaf", true },
            {"IsReal", xSaleDoc.Customer.IsReal },
            {"Address", xSaleDoc.Customer.Address },
            {"SubSb", xSaleDoc.Customer.SubSb != null ? new ViewModel()
            {
                {"ID", xSaleDoc.Customer.SubSb.ID },
                {"Code", xSaleDoc.Customer.SubSb.Code != 0 ? xSaleDoc.Customer.SubSb.Code.ToString() : "" },
                {"CodeName", xSaleDoc.Customer.SubSb.CodeName },
                {"Name", xSaleDoc.Customer.SubSb?.Name },
                {"IsLeaf", true }
            } : null }
        } : null);

        // The agent uses the customer's shape without IsReal and Address.
        result.Add("Agent", xSaleDoc.Agent != null ? new ViewModel()
        {
            {"ID", xSaleDoc.Agent.ID },
            {"Name", xSaleDoc.Agent.Name },
            {"IsLeaf", true },
            {"SubSb", xSaleDoc.Agent.SubSb != null ? new ViewModel()
            {
                {"ID", xSaleDoc.Agent.SubSb.ID },
                {"Code", xSaleDoc.Agent.SubSb.Code != 0 ? xSaleDoc.Agent.SubSb.Code.ToString() : "" },
                {"CodeName", xSaleDoc.Agent.SubSb.CodeName },
                {"Name", xSaleDoc.Agent.SubSb?.Name },
                {"IsLeaf", true }
            } : null }
        } : null);

        result.Add("AgentIsDebited", xSaleDoc.AgentIsDebited);
        result.Add("DeliveryAddress", xSaleDoc.DeliveryAddress);
        result.Add("IsExport", xSaleDoc.IsExport);
        result.Add("HasTax", xSaleDoc.HasTax);
        result.Add("Discount", xSaleDoc.Discount);
        result.Add("TotalDiscount", xSaleDoc.TotalDiscount);
        result.Add("PersistTotalQty", xSaleDoc.PersistTotalQty);
        result.Add("PersistTotalWeight", xSaleDoc.PersistTotalWeight);
        result.Add("PersistPayableAmount", xSaleDoc.PersistPayableAmount);
        result.Add("PayableAmount", xSaleDoc.PayableAmount);
        result.Add("IgnorePayableAmount", xSaleDoc.IgnorePayableAmount);
        result.Add("MainPayableAmount", xSaleDoc.MainPayableAmount);
        result.Add("Hint", xSaleDoc!.Hint);
        result.Add("AttachmentCount", xSaleDoc!.AttachmentCount);

        result.Add("Place", xSaleDoc.Place != null ? new ViewModel() {
            {"ID", xSaleDoc.Place.ID },
            {"Code", xSaleDoc.Place.Code != 0 ? xSaleDoc.Place.Code.ToString() : "" },
            {"CodeName", xSaleDoc.Place.CodeName },
            {"Name", xSaleDoc.Place.Name },
            {"IsLeaf",true }
        } : null);

        result.Add("Project", xSaleDoc.Project != null ? new ViewModel() {
            {"ID", xSaleDoc.Project.ID },
            {"Code", xSaleDoc.Project.Code != 0 ? xSaleDoc.Project.Code.ToString() : "" },
            {"CodeName", xSaleDoc.Project.CodeName },
            {"Name", xSaleDoc.Project.Name },
            {"IsLeaf",true }
        } : null);

        result.Add("PersistApxAmount", xSaleDoc.PersistApxAmount);
        result.Add("TaxAmount", xSaleDoc.TaxAmount);
        result.Add("TollAmount", xSaleDoc.TollAmount);
        result.Add("TaxAndTollAmount", xSaleDoc.TaxAndTollAmount);
        // The Cashier is exposed under the key PosDevice. Its SubSb node carries no Name.
        result.Add("PosDevice", xSaleDoc.Cashier != null ? new ViewModel()
        {
            {"ID", xSaleDoc.Cashier.ID },
            {"Name", xSaleDoc.Cashier.Name },
            {"IsLeaf", true },
            {"SubSb", xSaleDoc.Cashier.SubSb != null ? new ViewModel()
            {
                {"ID", xSaleDoc.Cashier.SubSb.ID },
                {"Code", xSaleDoc.Cashier.SubSb.Code != 0 ? xSaleDoc.Cashier.SubSb.Code.ToString() : "" },
                {"CodeName", xSaleDoc.Cashier.SubSb.CodeName },
                {"IsLeaf", true }
            } : null }
        } : null);

        result.Add("Vald0", xSaleDoc.Vald0);
        result.Add("Vald1", xSaleDoc.Vald1);
        result.Add("Valb0", xSaleDoc.Valb0);
        result.Add("TaxInp", xSaleDoc.TaxInp);

        // The type tests run in this order, and only the first match adds its keys. Every listed
        // type adds Paid. CProforma and CDeliveryPermit also add ExpirationDate, and CInvoice adds
        // DebitPayable. A document of any other type gets none of these keys.
        var proforma = xSaleDoc as CProforma;
        if (proforma != null)
        {
            result["ExpirationDate"] = proforma.ExpirationDate;
            result["Paid"] = proforma.Paid;
        }
        else
        {
            var saleOrder = xSaleDoc as CSaleOrder;
            if (saleOrder != null)
            {
                result["Paid"] = saleOrder.Paid;
            }
            else
            {
                var deliverySheet = xSaleDoc as CDeliverySheet;
                if (deliverySheet != null)
                {
                    result["Paid"] = deliverySheet.Paid;
                }
                else
                {
                    var deliveryPermit = xSaleDoc as CDeliveryPermit;
                    if (deliveryPermit != null)
                    {
                        result["ExpirationDate"] = deliveryPermit.ExpirationDate;
                        result["Paid"] = deliveryPermit.Paid;
                    }
                    else
                    {
                        var invoice = xSaleDoc as CInvoice;
                        if (invoice != null)
                        {
                            result["DebitPayable"] = invoice.DebitPayable;
                            result["Paid"] = invoice.Paid;
                        }
                        else
                        {
                            var invoiceReject = xSaleDoc as CRejectInvoice;
                            if (invoiceReject != null)
                            {
                                result["Paid"] = invoiceReject.Paid;
                            }
                        }
                    }
                }
            }
        }

        // This check is independent of the chain above, so a document that matched there and is
        // also a CInvoiceBase gets both sets of keys.
        var cInvoiceBase = xSaleDoc as CInvoiceBase;
        if (cInvoiceBase != null)
        {
            result["InSeasonRpt"] = cInvoiceBase.InSeasonRpt;
            result["IsSumTotal"] = cInvoiceBase.IsSumTotal;
            result["SarfaslType"] = cInvoiceBase.SarfaslType;
            result["VajhType"] = cInvoiceBase.VajhType;
            // The delivery agent follows the cashier's shape, with a nameless SubSb and empty text
            // for a zero code.
            result["DeliveryAgent"] = cInvoiceBase.DeliveryAgent != null ? new ViewModel()
            {
                {"ID", cInvoiceBase.DeliveryAgent.ID },
                {"Name", cInvoiceBase.DeliveryAgent.Name },
                {"IsLeaf", true },
                {"SubSb", cInvoiceBase.DeliveryAgent.SubSb != null ? new ViewModel()
                {
                    {"ID", cInvoiceBase.DeliveryAgent.SubSb.ID },
                    {"Code", cInvoiceBase.DeliveryAgent.SubSb.Code != 0 ? cInvoiceBase.DeliveryAgent.SubSb.Code.ToString() : "" },
                    {"CodeName", cInvoiceBase.DeliveryAgent.SubSb.CodeName },
                    {"IsLeaf", true }
                } : null }
            } : null;
            // The customs record is reduced to its ID, number, date and customs code, or null when
            // absent.
            result["TTMSExport"] = cInvoiceBase.TTMSExport != null ? new ViewModel() { 
                { "ID", cInvoiceBase.TTMSExport.ID },
                { "CuretageNO",cInvoiceBase.TTMSExport.CuretageNO },
                { "CuretageDate",cInvoiceBase.TTMSExport.CuretageDate },
                { "InputOutputCustomsCode",cInvoiceBase.TTMSExport.InputOutputCustomsCode } }
                : null;
        }

        // The array length comes from Count, and it is zero when the document has no Items
        // collection.
        var items = new ViewModel[xSaleDoc?.Items?.Count ?? 0];
        for (int i = 0; i < items.Length; i++)
        {
            // The collection is turned into a list on each pass, and element i is taken from it.
            // Output order therefore follows the collection's enumeration order.
            var item = xSaleDoc?.Items?.ToList()[i];
            items[i] = ConvertSaleDocItemToViewModel(item!);
        }

        result["Items"] = items;

        // Doc items of the generic document are converted by the treasury repository. The array
        // has zero length when the generic document or its DocItems is null.
        var docItems = new ViewModel[xSaleDoc?.GenericDoc?.DocItems?.Count ?? 0];
        for (int i = 0; i < docItems.Length; i++)
        {
            var item = xSaleDoc?.GenericDoc?.DocItems?.ToList()[i];
            docItems[i] = _treasuryRepository.ConvertDocItemToViewModel(item!);
        }

        result["DocItems"] = docItems;

        // Appendices are read by position with ElementAt, again sized from Count, and converted
        // one by one.
        var apxes = new ViewModel[xSaleDoc?.Apxes?.Count ?? 0];
        for (int i = 0; i < apxes.Length; i++)
        {
            var col = xSaleDoc?.Apxes?.ElementAt(i);
            apxes[i] = ConvertApxToViewModel(col!);
        }

        result["Apxes"] = apxes;

        // The result holds a fixed key set, plus the type-specific keys added above, and Items,
        // DocItems and Apxes are always arrays, possibly empty.
        return result;
    }
}
