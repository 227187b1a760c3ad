/*
 * Represents one line of a ledger document: its parent CGenLd and CGenericDoc, the account,
 * sub-account, place, center and project it is booked to, and its debit and credit amounts in base
 * and foreign currency. Most members are read-only projections of these links for reports. They
 * return 0 or an empty string when a link is null. CorrectDebitCredit turns signed or two-sided
 * amounts into one non-negative side, and Reverse swaps the sides. Document numbers, dates and the
 * active currency are chosen from CKernelMgr settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Description of a permament financial document: Bookkeeping.
    /// </summary>
    [GetOrNew("", "")]
    public partial class CGenLdItem : CPersistable, IGenLdItem, ITagedReportRow, ICurrencyable
    {
        #region variables
        private string docRefNo;
        private bool taged;
        private bool _isCredit;
        private ECurrency currentCurrency;
        public string currentCurrencySymbol;
        #endregion
        #region public properties
        /// <summary>
        /// Item serial number in the parent document.
        /// </summary>
        public int RowNo { get; set; }

        /// <summary>
        /// Item date in shamsi as a 8-characters string.
        /// </summary>
        public string ItemDate { get; set; }

        /// <summary>
        /// By default, it contains name of item trackee.
        /// </summary>
        public string Dsc { get; set; }

        /// <summary>
        /// Tracking code of the item.
        /// </summary>
        public string DocRefNo { get { return docRefNo ?? ""; } set { docRefNo = value; } }

        /// <summary>
        /// We can access to items of the parent via this property.
        /// </summary>
        [Exportable(false)]
        public CGenLd GenLd { get; set; }

        /// <summary>
        /// Accounting account associated with the item.
        /// </summary>
        public CAccount Account { get; set; }

        /// <summary>
        /// Sub-account associated with the item.
        /// </summary>
        public CSubSb SubSb { get; set; }

        /// <summary>
        /// Location associated with the item.
        /// </summary>
        public CPlace Place { get; set; }

        /// <summary>
        /// Cost center associated with the item.
        /// </summary>
        public CCenter Center { get; set; }

        /// <summary>
        /// Project associated with the item.
        /// </summary>
        public CProject Project { get; set; }

        
        public int SubjectID { get; set; }

        /// <summary>
        /// Parent generic document (permanent or temporary).
        /// </summary>
        public CGenericDoc GenericDoc { get; set; }

        /// <summary>
        /// Determines either debit or credit item.
        /// </summary>
        public bool IsCredit { get { return Credit - Debit > 0; } set { _isCredit = value; } }

        
        #region Staired
        public string StairedCode { get; set; }
        public string StairedDsc { get; set; }
        #endregion
        #region BaseValue
        /// <summary>
        /// Base-currency amounts. After CorrectDebitCredit at most one of them is non-zero.
        /// </summary>
        public double Debit { get; set; }
        public double Credit { get; set; }
        #endregion

        public void CorrectDebitCredit()
        {
            // Amounts that are already one non-negative side are left alone, currency amounts
            // included.
            if ((Debit >= 0 && Credit == 0) || (Debit == 0 && Credit >= 0))
                return;
            // A lone negative credit becomes a positive debit, with the currency amount moved the
            // same way. For example, Credit −50 becomes Debit 50 and Credit 0.
            if (Credit < 0 && Debit == 0)
            {
                Debit = Math.Abs(Credit);
                DebitCurrencyAmount = Math.Abs(CreditCurrencyAmount);
                Credit = 0;
                CreditCurrencyAmount = 0;
            }
            else
                if (Debit < 0 && Credit == 0)
                {
                    // A lone negative debit likewise becomes a positive credit.
                    Credit = Math.Abs(Debit);
                    CreditCurrencyAmount = Math.Abs(DebitCurrencyAmount);
                    Debit = 0;
                    DebitCurrencyAmount = 0;
                }
                else
                {
                    // When both sides hold values, only the net is kept. Debit 100 and Credit 30
                    // give Debit 70. Debit 30 and Credit 100 give Credit 70.
                    double totalSum = Debit - Credit;
                    totalSum = Math.Round(totalSum, CKernelMgr.Instance().DecimalDigits);

                    double totalCurrencySum = this.DebitCurrencyAmount - this.CreditCurrencyAmount;
                    // The currency net is rounded to its own precision, separate from the base
                    // amounts.
                    totalCurrencySum = Math.Round(this.DebitCurrencyAmount - this.CreditCurrencyAmount, CKernelMgr.Instance().CurrencyDecimalDigits);

                    // All four amounts are cleared first, so only the winning side is written
                    // back. A zero net leaves every amount, currency included, at zero.
                    Debit = 0;
                    DebitCurrencyAmount = 0;
                    Credit = 0;
                    CreditCurrencyAmount = 0;
                    // The side is chosen by the base net alone, and the currency net follows it
                    // whatever its own sign.
                    if (totalSum > 0)
                    {
                        Debit = totalSum;
                        DebitCurrencyAmount = totalCurrencySum;
                    }
                    else if (totalSum < 0)
                    {
                        Credit = Math.Abs(totalSum);
                        CreditCurrencyAmount = Math.Abs(totalCurrencySum);
                    }
                }
        }
        #endregion

        #region public or overriden methods

        #region From CGenLdItem.BaseValue: No longer exist

        /// <summary>
        /// Name of account.
        /// </summary>
        public string AccountName { get { return this.Account?.Name ?? ""; } }

        /// <summary>
        /// Comments of parent generic ledger.
        /// </summary>
        public string Comments 
        { 
            get 
            { 
                // Unlike the other projections here, this returns null, not an empty string, when
                // there is no parent document.
                return this.GenLd?.Comments ;
            }
        }

        /// <summary>
        /// Date of parent generic ledger.
        /// </summary>
        public string GenLdDate { get { return this.GenLd?.Date ?? ""; } }

        /// <summary>
        /// Code of associated account.
        /// </summary>
        public long AccountCode
        {
            get
            {
                // A missing link yields code 0. The Code, Name and ID getters below follow the
                // same pattern, so they don't dereference a null link.
                return Account?.Code ?? 0;
            }
        }

        /// <summary>
        /// Code of associated sub-account.
        /// </summary>
        public long SubSbCode
        {
            get
            {
                return SubSb?.Code ?? 0;
            }
        }

        /// <summary>
		/// Name of sub-account.
		/// </summary>
		public string SubSbName { get { return this.SubSb?.Name ?? ""; } }

        /// <summary>
        /// Code of associated place.
        /// </summary>
        public long PlaceCode
        {
            get
            {
                return Place?.Code ?? 0;
            }
        }

        /// <summary>
        /// Name of place.
        /// </summary>
        public string PlaceName { get { return this.Place?.Name ?? ""; } }

        /// <summary>
        /// Code of associated cost center.
        /// </summary>
        public long CenterCode
        {
            get
            {
                return Center?.Code ?? 0;
            }
        }

        /// <summary>
        /// Name of cost center.
        /// </summary>
        public string CenterName { get { return this.Center?.Name ?? ""; } }

        /// <summary>
        /// Code of associated project.
        /// </summary>
        public long ProjectCode
        {
            get
            {
                return Project?.Code ?? 0;
            }
        }

        /// <summary>
        /// Name of project.
        /// </summary>
        public string ProjectName { get { return this.Project?.Name ?? ""; } }

        /// <summary>
        /// IDs are 0 for unlinked dimensions. Validate passes PlaceID, so 0 means no place there.
        /// </summary>
        public int AccountID { get { return Account?.ID ?? 0; } }
        public int SubSbID { get { return SubSb?.ID ?? 0; } }
        public int PlaceID { get { return Place?.ID ?? 0; } }
        public int CenterID { get { return Center?.ID ?? 0; } }
        public int ProjectID { get { return Project?.ID ?? 0; } }

        /// <summary>
        /// Gets code of acoount in the hierarchial structure.
        /// </summary>
        public string AccountCodeText
        {
            get
            {
                // All the *CodeText properties format their codes with the same account-code
                // routine. Code 0 is passed through when the link is missing.
                return AccountLib.GenAccountCodeText(this.AccountCode);
            }
        }

        public string SubSbCodeText
        {
            get
            {
                return AccountLib.GenAccountCodeText(this.SubSbCode);
            }
        }

        public string CenterCodeText
        {
            get
            {
                return AccountLib.GenAccountCodeText(this.CenterCode);
            }
        }

        public string ProjectCodeText
        {
            get
            {
                return AccountLib.GenAccountCodeText(this.ProjectCode);
            }
        }

        public string PlaceCodeText
        {
            get
            {
                return AccountLib.GenAccountCodeText(this.PlaceCode);
            }
        }

        public string AccountCodeName
        {
            get
            {
                // Empty when unlinked, otherwise "code text - name".
                return Account == null ? "" : AccountCodeText + " - " + Account.Name;
            }
        }
        public string SubSbCodeName
        {
            get
            {
                return SubSb == null ? "" : SubSbCodeText + " - " + SubSb.Name;
            }
        }
        public string PlaceCodeName
        {
            get
            {
                return Place == null ? "" : PlaceCodeText + " - " + Place.Name;
            }
        }
        public string CenterCodeName
        {
            get
            {
                return Center == null ? "" : CenterCodeText + " - " + Center.Name;
            }
        }
        public string ProjectCodeName
        {
            get
            {
                return Project == null ? "" : ProjectCodeText + " - " + Project.Name;
            }
        }

        /// <summary>
        /// Description of generic document.
        /// </summary>
        public string DocDescription
        {
            get
            {
                return this.GenericDoc?.DocDescription ?? "";
            }
        }

        public string DocTypeTitle
        {
            get
            {
                return this.GenericDoc?.DocTypeTitle ?? "";
            }
        }

        public string DocStatusTitle
        {
            get
            {
                return this.GenericDoc?.DocStatusTitle ?? "";
            }
        }

        public string DetailDsc
        {
            get
            {
                // The first line always holds Dsc. Each linked dimension then adds a line with its
                // translated label and code-name, so the text grows to at most six lines.
                string dsc = "شرح : " + Dsc;
                if (Account != null)
                    dsc += Environment.NewLine + "معين".Translate() + " : " + this.AccountCodeName;
                if (SubSb != null)
                    dsc += Environment.NewLine + "تفصيلي".Translate() + " : " + this.SubSbCodeName;
                if (Place != null)
                    dsc += Environment.NewLine + "محل".Translate() + " : " + this.PlaceCodeName;
                if (Center != null)
                    dsc += Environment.NewLine + "مركزهزينه".Translate() + " : " + this.CenterCodeName;
                if (Project != null)
                    dsc += Environment.NewLine + "پروژه".Translate() + " : " + this.ProjectCodeName;
                return dsc;
            }
        }
        #region Loggable Members

        public override string LogDescription
        {
            // Log entries reuse the multi-line detail text.
            get { return DetailDsc; }
        }

        public override string FullLogDescription
        {
            get
            {
                // GenericDoc must be set here; it is not null-guarded like the report getters.
                return GenericDoc.FullLogDescription + " » " + this.LogDescription;
            }
        }

        #endregion

        /// <summary>
        /// Swaps the sides of the base amounts and of the currency amounts.
        /// </summary>
        public void Reverse()
        {
            // Swapping both pairs keeps base and currency amounts on the same side. For example,
            // Debit 70 and Credit 0 become Debit 0 and Credit 70, which flips IsCredit.
            double tmp = Debit;
            Debit = Credit;
            Credit = tmp;
            tmp = DebitCurrencyAmount;
            DebitCurrencyAmount = CreditCurrencyAmount;
            CreditCurrencyAmount = tmp;
        }
        #endregion
        #endregion

        #region BizObject implementation

        public int DocID
        {
            // 0 when the item has no generic document.
            get { return this.GenericDoc?.ID ?? 0; }
        }

        public int ParentID
        {
            get { return this.GenLd?.ID ?? 0; }
        }

        public int GenLdRefNo
        {
            // Only reported when UseGenNo is non-zero; otherwise it is 0.
            get { return CKernelMgr.Instance().UseGenNo!=0 ? this.GenericDoc?.GenLdRefNo ?? 0 : 0; }
        }

        public int GenLdNo
        {
            get { return this.GenLd?.GenLdNo ?? 0; }
        }

        public int GenNo
        {
            // With UseGenNo set, this is the generic document's number. Otherwise it falls back to
            // the ledger serial number, so DocNo follows the same switch.
            get { return CKernelMgr.Instance().UseGenNo != 0 ? GenericDoc?.GenNo ?? 0 :  GenLdNo; }
        }
        public string GenDocDate
        {
            get
            {
                // The date source follows the same setting as GenNo. Either branch can return
                // null.
                if (CKernelMgr.Instance().UseGenNo != 0)
                    return GenericDoc?.DocDate;
                else
                    return GenLd?.Date;
            }
        }

        public int DocNo
        {
            get { return this.GenNo; }
        }

        public double Amount { get; set; }
        #endregion
        #region CPersistable implementation

        #region IBizObject Members
        public void Validate(NHibernate.ISession s)
        {
            // Skipped when there is no sub-account, because ?? true then passes. Otherwise the
            // sub-account decides whether PlaceID, which is 0 for no place, is allowed.
            if (!(SubSb?.CheckPlace(this.PlaceID) ?? true))
                throw new Exception("محل {0} جزو محلهاي تفصيلي {1} نمي باشد".Translate(this.Place.CodeName, this.SubSb.CodeName));
        }
        #endregion

        #endregion
        #region ITagedReportRow Members

        public bool Taged
        {
            get
            {
                return taged;
            }
            set
            {
                this.taged = value;
            }
        }

        #endregion

        #region ICurrencyable Members
        public bool ValidateCurrency()
        {
            // Currency checks always pass for ledger items.
            return true;
        }

        public bool HasMultiCurrency { get; set; }

        public string CurrencyType { get; set; }

        public ECurrency CurrentCurrency
        {
            get
            {
                // With multi-currency off, the stored value is ignored: Farsi culture gives IRR
                // and other cultures give None.
                if(!CKernelMgr.Instance().UseMultiCurrency)
                {
                    return AppConfig.Instance().CultureIsFa ? ECurrency.IRR : ECurrency.None;
                }
                // An unset or non-positive stored value falls back to the base currency.
                if (currentCurrency <= 0)
                {
                    return CKernelMgr.Instance().BaseCurrencyType;
                }
                return currentCurrency;
            }
            set
            {
                currentCurrency = value;   
            }
        }

        public string CurrentCurrencyTitle
        {
            get
            {
                return CurrencyUtility.CurrencyTitle(CurrentCurrency);
            }
        }

        public string CurrentCurrencySymbol
        {
            get
            {
                return CurrencyUtility.GetSymbolCurrency(CurrentCurrency);
            }
            set
            {
                // The stored symbol is not read by the getter, which derives the symbol from
                // CurrentCurrency. An empty symbol leaves the currency unchanged.
                currentCurrencySymbol = value;
                if (!currentCurrencySymbol.Empty())
                {
                    CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol);
                }
            }
        }
    
        public List<ECurrency> CurrencyTypeList
        {
            get
            {
                // The available currencies are parsed from the CurrencyType string.
                return CurrencyUtility.GetCurrenciesList(CurrencyType);
            }
        }

        public string CurrentCurrencyShowTitle
        {
            get
            {
                // Shows "symbol : title", or empty text when the currency has no title.
                return !this.CurrentCurrencyTitle.Empty() ? this.CurrentCurrencySymbol + " : " + this.CurrentCurrencyTitle : "";
            }
        }

        public string CurrencyAgreementRate { get; set; }

        public double DebitCurrencyAmount { get; set; }

        public double CreditCurrencyAmount { get; set; }

        public double CurrencyAmount
        {
            get
            {
                // Credit amounts come back negative. For example, a credit of 25 gives −25. The
                // side is taken from IsCredit, which compares base amounts, not currency amounts.
                return IsCredit ? -1 * CreditCurrencyAmount : DebitCurrencyAmount;
            }
        }

        public double CurrentCurrencyRate
        {
            get
            {
                // The rate depends on the agreement rate, the currency and the generic document's
                // date, so GenericDoc must be set.
                return CurrencyUtility.GetCurrencyRate(CurrencyAgreementRate, CurrentCurrency, GenericDoc.DocDate);
            }
        }
        #endregion

        /// <summary>
        /// Gets type title of document by its id.
        /// </summary>
        /// <param name="id">ID of the document.</param>
        /// <returns></returns>
        public static string GetDocTypeTitle(int id)
        {
            // Selects the generic document's type and kind for the item whose identity matches id.
            object[] row = Get<object[], CGenLdItem>(new QueryParam { Select = "{0}.GenericDoc.DocType, {0}.GenericDoc.DocKind",
                Condition = Condition.MakeNumeric("{0}", id) });
            // A title is produced only when the row has a string type and an EDocKind kind. A
            // missing row or a null type gives null.
            if (row?.ElementAtOrDefault(0) is string s && row?.ElementAtOrDefault(1) is EDocKind k) return CKernelMgr.Instance().GetDocTypeKindTitle(s, k);
            return null;
        }
    }
}
