/*
 * Turns a sale document into a dynamic view model for payment entry, lists the distinct hints
 * stored for a sale document type, and loads or creates a sale document. The hint and document
 * calls hand a delegate to CalrenorOther.RunAsync and return the resulting Task instead of
 * blocking the caller.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Distrib;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Sale;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Solvorio.WebData.Repositories
{
    public partial class SaleRepository : ISaleRepository
    {
        public ViewModel SaleDocToViewModelForPriceRemained(CAbstractSaleDoc doc)
        {
            dynamic vm = new ViewModel();

            vm.ID = doc.ID;
            vm.IsIdle = doc.IsIdle;
            vm.IsActive = doc.IsActive;
            vm.DocNo = doc.DocNo;
            vm.DocKind = doc.DocKind;
            vm.DocDate = doc.DocDate;
            vm.Comments = doc.Comments;

            var xPlace = doc.Place ?? null;
            // With no Place, the nested model still gets all four keys, with ID and Code set to 0
            // and the names set to empty strings; PlaceName on the next line is null in that case.
            vm.Place = new ViewModel() {
                { "ID", xPlace != null ? xPlace.ID : 0 },
                { "Code", xPlace != null ? xPlace.Code : 0 },
                { "Name", xPlace != null ? xPlace.Name ?? "" : "" },
                { "CodeName", xPlace != null ? xPlace.CodeName ?? "" : "" }
            };
            vm.PlaceName = doc.Place?.Name;

            vm.CustomerID = doc.CustomerID;
            vm.CustomerName = doc.CustomerName;
            vm.AgentID = doc.AgentID;
            vm.AgentName = doc.AgentName;

            vm.SubSbID = doc.SubSbID;
            vm.SubSbName = doc.SubSbName;
            var xSubSb = doc.SubSb ?? null;
            vm.SubSb = new ViewModel()
            {
                { "ID", xSubSb != null ? xSubSb.ID : 0 },
                { "Name", xSubSb != null ? xSubSb.Name ?? "" : "" },
                { "Code", xSubSb != null ? xSubSb.Code : 0 },
                { "CodeName", xSubSb != null ? xSubSb.CodeName ?? "" : "" }
            };

            // The document's PayableAmount is exposed under the different key DebitPayable.
            vm.DebitPayable = doc.PayableAmount;
            vm.Paid = doc.Paid;
            vm.CurrentCurrency = doc.CurrentCurrency;
            vm.CurrentCurrencySymbol = doc.CurrentCurrencySymbol;

            vm.Remained = doc.Remained;
            // Amount is not read from the document; it starts at 0.00 whatever Remained holds.
            vm.Amount = 0.00;

            return vm;
        }


        public Task<IList<string>> GetHints(Type xSaleDocType)
        {
            return CalrenorOther.RunAsync(delegate ()
            {
                // Checked before any session opens, so a type outside the sale document hierarchy
                // never reaches the query text.
                if (!typeof(CAbstractSaleDoc).IsAssignableFrom(xSaleDocType))
                    throw new Exception("SaleDocType is not assignable to CAbstractSaleDoc");

                DBSession ss = new DBSession(false, true);
                // The query takes the type's full name through interpolation, and distinct plus
                // Order by yields each non-null hint once, sorted.
                var r = ss.GetList<string>($"Select distinct sd.Hint From {xSaleDocType} sd Where sd.Hint is not Null Order by sd.Hint");
                ss.Close();
                return r;
            });
        }


        public Task<CAbstractSaleDoc> GetSaleDoc(Type xSaleDocType, int xID = 0, ETaxGovDocInp? TaxGovInp = null)
        {
            return CalrenorOther.RunAsync(delegate ()
            {
                // An xID of 0 builds a new document using TaxGovInp, so GetSaleDoc(t) creates one;
                // GetSaleDoc(t, 15) loads ID 15 and ignores TaxGovInp.
                CAbstractSaleDoc objDoc = (xID == 0) ?
                    CAbstractSaleDoc.NewSaleDoc(xSaleDocType, null, TaxGovInp) :
                    CAbstractSaleDoc.GetSaleDocByID(xSaleDocType, xID);
            return objDoc;
            });
        }
    }
}
