// The rows of the payment reports of CPurchaseMgr.DocReports.cs, one class a
// report, each a row's fields under the names that the report's columns and groups read.
namespace Solvorio.Purchase
{
    public static class SortableDataSource
    {
        /// <summary>
        /// A purchase invoice with what was paid on it (the summary of the invoice payments report).
        /// </summary>
        public class Row4Report4<TNo, TAmount, TDate, TVendorID, TVendorName, TPaid, TRemain>
        {
            public Row4Report4(TNo invoiceNo, TAmount payableAmount, TDate date, TVendorID vendorID, TVendorName vendorName, TPaid payAmount, TRemain remain)
            {
                InvoiceNo = invoiceNo; PayableAmount = payableAmount; Date = date; VendorID = vendorID; VendorName = vendorName;
                PayAmount = payAmount; Remain = remain;
            }
            public TNo InvoiceNo { get; }
            public TAmount PayableAmount { get; }
            public TDate Date { get; }
            public TVendorID VendorID { get; }
            public TVendorName VendorName { get; }
            public TPaid PayAmount { get; }
            public TRemain Remain { get; }
        }

        /// <summary>
        /// One payment of a purchase invoice (the detail of the invoice payments report).
        /// </summary>
        public class Row4Report9<TID, TAmount, TNo, TDate, TPayDate, TPayNo, TPayAmount, TVendorID, TVendorName, TPaid>
        {
            public Row4Report9(TID invoiceID, TAmount payableAmount, TNo invoiceNo, TDate invoiceDate, TPayDate payDate, TPayNo payNo,
                TPayAmount payAmount, TVendorID vendorID, TVendorName vendorName, TPaid paid)
            {
                InvoiceID = invoiceID; PayableAmount = payableAmount; InvoiceNo = invoiceNo; InvoiceDate = invoiceDate; PayDate = payDate;
                PayNo = payNo; PayAmount = payAmount; VendorID = vendorID; VendorName = vendorName; Paid = paid;
            }
            public TID InvoiceID { get; }
            public TAmount PayableAmount { get; }
            public TNo InvoiceNo { get; }
            public TDate InvoiceDate { get; }
            public TPayDate PayDate { get; }
            public TPayNo PayNo { get; }
            public TPayAmount PayAmount { get; }
            public TVendorID VendorID { get; }
            public TVendorName VendorName { get; }
            public TPaid Paid { get; }
        }

        /// <summary>
        /// A purchase invoice not fully paid (the unpaid invoices report).
        /// </summary>
        public class Row4Report7<TNo, TDate, TVendorID, TVendorName, TAmount, TCreditPayable, TPaid, TRemained>
        {
            public Row4Report7(TNo docNo, TDate docDate, TVendorID vendorID, TVendorName vendorName, TAmount persistPayableAmount,
                TCreditPayable creditPayable, TPaid paid, TRemained remained)
            {
                DocNo = docNo; DocDate = docDate; VendorID = vendorID; VendorName = vendorName; PersistPayableAmount = persistPayableAmount;
                CreditPayable = creditPayable; Paid = paid; Remained = remained;
            }
            public TNo DocNo { get; }
            public TDate DocDate { get; }
            public TVendorID VendorID { get; }
            public TVendorName VendorName { get; }
            public TAmount PersistPayableAmount { get; }
            public TCreditPayable CreditPayable { get; }
            public TPaid Paid { get; }
            public TRemained Remained { get; }
        }
    }
}
