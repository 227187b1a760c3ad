/*
 * Flat data carrier for a receipt/payment item row. It holds settable document, currency, party
 * and bank fields, plus a few read-only values derived from them: side flags, status text,
 * bank-and-branch text, the document kind title and a combined document description.
 */
using System;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    public class RcvPayDocProxy : PersistableProxy
    {
        public ERcvPayMethodSide Side { get; set; }

        public bool IsRcv { get { return Side == ERcvPayMethodSide.Rcv; } }

        /// <summary>
        /// Any side other than Rcv counts as pay.
        /// </summary>
        public bool IsPay { get { return !IsRcv; } }

        public string AccountName { get; set; }

        public Double Amount { get; set; }

        public Double AmountAsBaseCurrency { get; set; }

        public Double BaseCurrencyAmount { get; set; }

        public string Comments { get; set; }

        public Double CreditCurrencyAmount { get; set; }

        public string CurrencyAgreementRate { get; set; }
        public string CurrencyAmountSymbol { get; set; }
        public string CurrencyDsc { get; set; }
        public string CurrencyType { get; set; }
        public ECurrency CurrentCurrency { get; set; }
        public double CurrentCurrencyRate { get; }

        public string CurrentCurrencySymbol { get; set; }

        public string CurrentCurrencyTitle { get; }

        public string CustomDsc { get; set; }
        public Double DebitCurrencyAmount { get; set; }
        public string DocNo { get; set; }
        public string DocTypeTitle { get; set; }
        public string Dsc { get; set; }
        public bool HasMultiCurrency { get; set; }
        public int ItemNo { get; set; }
        public int MethodAccountName { get; set; }
        public virtual string MethodDsc { get; set; }
        public string MethodName { get; set; }
        public double PayAmount { get; set; }
        public string PlaceName { get; set; }
        public Double RcvAmount { get; set; }
        public string RcvPayComments { get; set; }
        public string RcvPayDate { get; set; }
        public int RcvPayID { get; set; }
        public int RcvPayNo { get; set; }
        public string RcvPaySubSbName { get; set; }
        public string SubSbName { get; set; }
        public string DueDate { get; set; }
        public string DocDate { get; set; }
        public EDocStatus DocStatus { get; set; }

        public EDocKind DocKind { get; set; }

        public string DocKindTitle
        {
            // Only Kind2 documents get a title; all other kinds give an empty string.
            get => DocKind == EDocKind.Kind2 ?
                        "شعبه دو".Translate() : "";
        }

        public ERcvPayDocDueableStatus Status { get; set; }

        public string StatusText
        {
            // The text depends on the side, so the same status can read differently for received
            // and paid items.
            get => CRcvPayDoc.Status2Text(Status, IsRcv);
        }

        public string Bank { get; set; }
        public string Branch { get; set; }
        public string BankBranch
        {
            // Plain concatenation: Bank "X" and Branch "Y" give "X", the branch word, then "Y",
            // separated by single spaces; null parts leave only the spaces.
            get => Bank + " " + "شعبه".Translate() + " " + Branch;
        }

        public string SubSb2Name { get; set; }

        public string AccountNo { get; set; }

        public string Reciever { get; set; }

        public bool WasDelivered { get; set; }

        public string UsageTitle { get; set; }

        public int GenericDocID { get; set; }

        public string DocDescription
        {
            get
            {
                // TrimEnd drops the separator when the kind title is empty. DocTypeTitle "Receipt
                // " with DocNo "12" gives "Receipt 12", and a Kind2 document adds a space and its
                // title.
                return DocTypeTitle + DocNo + (" " + DocKindTitle).TrimEnd();
            }
        }
    }
}
