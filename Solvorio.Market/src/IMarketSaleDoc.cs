/*
 * Contract for a market sale document that combines a financial, currency-bearing, loggable goods
 * document with several roles of people (owner, agent, cashier, customer, delivery agent). It also
 * carries money totals, tax settings, a set of line items, apx entries keyed by a reference id,
 * and linked receive/pay documents. Many totals have only getters, so the implementing class
 * supplies them. Changes are reported through PropertyChanged.
 */
using System;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using System.ComponentModel;

namespace Solvorio.Market
{

    public interface IMarketSaleDoc : IFinDoc, ICurrencyable, ILoggable, IGoodDocRef, INotifyPropertyChanged
    {

        event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Several ETaxGovDocInp names share one value, so compare by value rather than by name.
        /// </summary>
        ETaxGovDocInp TaxInp { get; set; }

        string Taxid { get; set; }

        IPerson Owner { get; }
        string ContractTaxId { get; set; }

        IPerson Agent { get; set; }

        Boolean AgentIsDebited { get; set; }

        Double Amount { get; set; }

        Double AmountWithTax { get; }

        Double ApxAmount { get; }

        Double CardAmount { get; }

        Double CashAmount { get; }

        IPerson Cashier { get; set; }

        IPerson Customer { get; set; }

        IPerson DeliveryAgent { get; set; }

        int DeliveryAgentID { get; set; }

        Double Discount { get; set; }

        String ClientID { get; set; }

        Boolean HasDefaultCustomer { get; }

        Boolean HasMarketCustomer { get; }

        Boolean HasTax { get; set; }

        String Hint { get; set; }

        Boolean IsPrinted { get; set; }

        string PagerNo { get; set; }

        IPerson MarketCustomer { get; }

        string MarketCustomerAddress { get; set; }

        /// <summary>
        /// Write-only member; code that reads the customer uses MarketCustomer instead.
        /// </summary>
        int MarketCustomerID { set; }

        Boolean MarketCustomerIsNew { get; }

        Boolean MarketCustomerIsNotNew { get; }

        Boolean MarketCustomerIsReadOnly { get; }

        string MarketCustomerMobile { get; set; }

        string MarketCustomerName { get; set; }

        string MarketCustomerNo { get; set; }

        ESaleOrderType OrderType { get; set; }

        Double PayableAmount { get; }

        Double RefundAmount { get; }

        String ReleaseDate { get; set; }

        Double Remained { get; }

        String SbjComments { get; set; }

        Double SumQty { get; }

        Double TaxAndTollAmount { get; }

        Double TotalDiscount { get; }

        Boolean UseApx { get; }

        Double SumRcvDocAmount { get; }

        Double SumPayDocAmount { get; }

        ISet<IMarketSaleDocItem> Items { get; }

        Double ItemsPureAmount { get; }

        /// <summary>
        /// Apx entries are addressed by apxRefID; GetApx takes the same id to read one back.
        /// </summary>
        void AddApx(int apxRefID, double amount);

        IMarketSaleDocApx GetApx(int apxRefID);

        /// <summary>
        /// The NewItem overloads create an item, either blank or from a good id and a barcode.
        /// </summary>
        IMarketSaleDocItem NewItem();

        IMarketSaleDocItem NewItem(int goodID, string Barcode);

        void AddItem(IMarketSaleDocItem item);

        void RemoveItem(IMarketSaleDocItem item);

        ISet<CRcvPayDoc> DocItems { get; }

        /// <summary>
        /// Both the document and IMarketSaleDocItem declare CalcTotalTaxAmount.
        /// </summary>
        void CalcTotalTaxAmount();

        Boolean AllowEdit { get; }

        Boolean AllowAddItem { get; }

        CTTMSExport TTMSExport { get; }

        double PersistTotalWeight { get; }

    }


}
