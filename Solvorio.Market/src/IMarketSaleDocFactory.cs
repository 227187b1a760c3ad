/*
 * Creates, loads, recognizes and lists sale invoices and reject invoices in two parallel method
 * families. Filters are passed as condition strings. InvoiceDocTypeCondition and
 * RejectInvoiceDocTypeCondition expose the document-type condition for each family. The extension
 * methods IsSale and IsReject call IsInvoice and IsRejectInvoice.
 */
using Solvorio.Common;
using System;
using System.Collections.Generic;

namespace Solvorio.Market
{

    public interface IMarketSaleDocFactory
    {
        System.Type SaleDocItemType { get; }

        bool IsInvoice(object obj);

        bool ExistsInvoice(string cnd);

        bool IsRejectInvoice(object obj);

        bool ExistsRejectInvoice(string cnd);

        string InvoiceDocTypeCondition { get; }

        string RejectInvoiceDocTypeCondition { get; }

        IMarketSaleDoc NewInvoice();

        IMarketSaleDoc NewRejectInvoice();

        IMarketSaleDoc NewRejectInvoice(IMarketSaleDoc invoice);

        IMarketSaleDoc GetInvoice(int id);

        IMarketSaleDoc GetRejectInvoice(int id);

        IList<ViewModel> GetInvoiceModels(string cnd);

        IList<ViewModel> GetRejectInvoiceModels(string cnd);

        IList<CViewModel> GetInvoiceModelsToPrepareTaxGovDoc(string cnd);

        IList<CViewModel> GetRejectInvoiceModelsToPrepareTaxGovDoc(string cnd);

    }

}
