/*
 * Holds flat row types for ledger reviews and reports. CGenLdReview is one ledger item line with
 * its document, dimension codes and names, and amounts in several currencies. It derives display
 * texts from the document type, the document kind and the kernel's multi-currency setting.
 * CRptGenLdAbstractItem and CRptControlGenNoItem are smaller report rows; the first reads GenNo
 * from its attached document.
 */
using System;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;


namespace Solvorio.Kernel
{
    public class CGenLdReview : IBizObject
    {
        public int ID { get; set; }
        public int GenNo { get; set; }       
        public int GenLdNo { get; set; }
        public int GenLdItemID { get; set; }

        public int DocNo { get; set; }
        public int DocID { get; set; }
        public EDocKind DocKind { get; set; }
        
        /// <summary>
        /// Type title "Invoice" with DocNo 7 gives "Invoice 7", and for Branch2 the translated kind
        /// title follows after a space. A DocNo of 0 drops the number. TrimEnd removes the lone
        /// space left when the kind title is empty.
        /// </summary>
        public string DocDescription
        {
            get { return DocTypeTitle + (DocNo > 0 ? (" " + DocNo.ToString()) : "") + (" " + DocKindTitle).TrimEnd(); }
        }
        public string DocType { get; set; }
        public string DocTypeTitle
        {
            // The title is looked up on the kernel manager for every read.
            get { return CKernelMgr.Instance().GetDocTypeTitle(this.DocType); }
        }
        public string DocKindTitle 
        {
            get { return DocKind == EDocKind.Branch2 ? "شعبه دو".Translate() : ""; }
        }
                
        public string ItemDate { get; set; }

        public long AccountCode { get; set; }
        public string AccountName { get; set; }
        public long SubSbCode { get; set; }
        public string SubSbName { get; set; }

        public long CenterCode { get; set; }
        public string CenterName { get; set; }

        public long ProjectCode { get; set; }
        public string ProjectName { get; set; }

        public long PlaceCode { get; set; }
        public string PlaceName { get; set; }

        public string DocRefNo { get; set; }
        public string Dsc { get; set; }

        public double Debit { get; set; }
        public double Credit { get; set; }

        public double DebitCurrencyAmount { get; set; }
        public double CreditCurrencyAmount { get; set; }

        public double DebitAsBaseCurrency { get; set; }
        public double CreditAsBaseCurrency { get; set; }

        public double remainAsBaseCurrency { get; set; }

        public double Remain { get; set; }

        public int GenLdRefNo { get; set; }


        /// <summary>
        /// Every new row starts in the base currency until CurrentCurrency is set.
        /// </summary>
        public ECurrency currentCurrency = CurrencyUtility.GetBaseCurrency();
        public ECurrency CurrentCurrency
        {
            get
            {
                return currentCurrency;
            }
            set
            {
                currentCurrency = value;
            }
        }

        public double CurrencyAmount { get; set; }

        /// <summary>
        /// Empty when the kernel is not set for multi-currency.
        /// </summary>
        public string CurrentCurrencyTitle
        {
            get
            {
                if (!(CKernelMgr.Instance()).UseMultiCurrency)
                    return "";
                else
                    return CurrencyUtility.CurrencyTitle(CurrentCurrency);
            }
        }

        /// <summary>
        /// HasNoCurrency suppresses the symbol regardless of the multi-currency setting.
        /// </summary>
        public string CurrentCurrencySymbol
        {
            get
            {
                if (HasNoCurrency)
                    return "";
                else
                    return CurrencyUtility.GetSymbolCurrency(CurrentCurrency);
            }
        }

        public bool HasNoCurrency = false;

        /// <summary>
        /// Through IBizObject the row reports DocID rather than its own ID, and assignments are
        /// ignored, so code handling it as a business object sees the document.
        /// </summary>
        int IBizObject.ID
        {
            get
            {
                return DocID;
            }
            set
            {
            }
        }

        public bool IsIdle { get; set; }

        public bool IsActive { get; set; }
    }


    #region "Ctrl group added to Gen"

    public class CRptGenLdAbstractItem
    {

        public CGenericDoc GenericDoc { get; set; }


        /// <summary>
        /// Reads through GenericDoc, which must be set first or a NullReferenceException is thrown.
        /// </summary>
        public int GenNo
        {
            get
            {
                return GenericDoc.GenNo;
            }
        }

        public string Comments { get; set; }
        public int GenLdNo { get; set; }
        public double Credit { get; set; }
        public double Debit { get; set; }

        public string DocDesc { get; set; }
        public int DocNo { get; set; }
        public string DocDate { get; set; }
    }

    public class CRptControlGenNoItem
    {
        public CRptControlGenNoItem() { }

        public CRptControlGenNoItem(string xIssueText, string xDsc)
        {
            IssueText = xIssueText;
            Dsc = xDsc;
        }

        public string IssueText { get; set; }
        public string Dsc { get; set; }
    }

    #endregion
}
