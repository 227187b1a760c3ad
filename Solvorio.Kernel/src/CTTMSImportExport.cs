/*
 * Holds the currency-aware money fields and foreign-trade details shared by import and export tax
 * records, where each amount can be held in rials and as a foreign-currency figure with its own
 * rate. CurrencyState picks which side is live: the GetRial methods return the rial field, the
 * currency figure times its rate, or the sum of both. PreSave zeroes the side and the customs or
 * address fields that the state and the export or import kind leave unused. Validate throws on the
 * first missing required field, and calcTax and calcToll fill the currency tax and toll instead
 * of, or alongside, the base rial calculation.
 */
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    public abstract partial class CTTMSImportExport : CTTMSBase
    {
        public ECurrency Currency { get; set; }
        public string CurrencyTitle { get { return CurrencyUtility.CurrencyTitle(this.Currency); } }

        public double AmountCurrency { get; set; }
        public double AmountCurrencyRate { get; set; }
        /// <summary>
        /// Derived on each read, never stored: 10 currency units at a rate of 50 give 500, and a
        /// zero rate gives 0. The discount, tax, toll and other toll rial figures below follow the
        /// same rule.
        /// </summary>
        public double AmountCurrencyRial
        {
            get { return this.AmountCurrency * this.AmountCurrencyRate; }
        }
        public double AmountOfDiscountCurrency { get; set; }
        public double AmountOfDiscountCurrencyRate { get; set; }
        public double AmountOfDiscountCurrencyRial
        {
            get { return this.AmountOfDiscountCurrency * this.AmountOfDiscountCurrencyRate; }
        }
        public double TaxCurrency { get; set; }
        public double TaxCurrencyRate { get; set; }
        public double TaxCurrencyRial
        {
            get { return this.TaxCurrency * this.TaxCurrencyRate; }
        }
        public double TollCurrency { get; set; }
        public double TollCurrencyRate { get; set; }
        public double TollCurrencyRial
        {
            get { return this.TollCurrency * this.TollCurrencyRate; }
        }
        public double OtherTollCurrency { get; set; }
        public double OtherTollCurrencyRate { get; set; }
        public double OtherTollCurrencyRial
        {
            get { return this.OtherTollCurrency * this.OtherTollCurrencyRate; }
        }
        public virtual double TotalCurrency { get; }
        public virtual double TotalCurrencyRial { get; }

        /// <summary>
        /// This group is an alias over Amount, AmountCurrency and AmountCurrencyRate, so writing
        /// AmountAccordingOffice changes Amount itself; assignments to
        /// AmountAccordingOfficeCurrencyRial are ignored.
        /// </summary>
        public double AmountAccordingOffice { get { return Amount; } set { this.Amount = value; } }
        public double AmountAccordingOfficeCurrency { get { return AmountCurrency; } set { AmountCurrency = value; } }
        public double AmountAccordingOfficeCurrencyRate { get { return AmountCurrencyRate; } set { AmountCurrencyRate = value; } }
        public double AmountAccordingOfficeCurrencyRial { get { return AmountCurrencyRial; } set { } }

        /// <summary>
        /// Licence amounts are stored apart from the office amounts; PreSave keeps them only for
        /// export sales and import purchases.
        /// </summary>
        public double AmountAccordingLicence { get; set; }
        public double AmountAccordingLicenceCurrency { get; set; }
        public double AmountAccordingLicenceCurrencyRate { get; set; }
        public double AmountAccordingLicenceCurrencyRial
        {
            get { return AmountAccordingLicenceCurrency * AmountAccordingLicenceCurrencyRate; }
        }

        /// <summary>
        /// Rial state returns Amount, Currency state returns AmountCurrency times its rate, and any
        /// other state adds both: Amount 1000 plus 10 units at rate 50 gives 1500. The four methods
        /// below apply the same rule to discount, tax, toll and other toll.
        /// </summary>
        public double GetRialAmount()
        {
            if (this.CurrencyState == ETTMSCurrencyState.Rial)
                return this.Amount;
            else if (this.CurrencyState == ETTMSCurrencyState.Currency)
                return this.AmountCurrencyRial;
            else
                return this.Amount + this.AmountCurrencyRial;
        }
        public double GetRialDiscount()
        {
            if (this.CurrencyState == ETTMSCurrencyState.Rial)
                return this.AmountOfDiscount;
            else if (this.CurrencyState == ETTMSCurrencyState.Currency)
                return this.AmountOfDiscountCurrencyRial;
            else
                return this.AmountOfDiscount + this.AmountOfDiscountCurrencyRial;
        }
        public double GetRialTax()
        {
            if (this.CurrencyState == ETTMSCurrencyState.Rial)
                return this.Tax;
            else if (this.CurrencyState == ETTMSCurrencyState.Currency)
                return this.TaxCurrencyRial;
            else
                return this.Tax + this.TaxCurrencyRial;
        }
        public double GetRialToll()
        {
            if (this.CurrencyState == ETTMSCurrencyState.Rial)
                return this.Toll;
            else if (this.CurrencyState == ETTMSCurrencyState.Currency)
                return this.TollCurrencyRial;
            else
                return this.Toll + this.TollCurrencyRial;
        }
        public double GetRialOtherToll()
        {
            if (this.CurrencyState == ETTMSCurrencyState.Rial)
                return this.OtherToll;
            else if (this.CurrencyState == ETTMSCurrencyState.Currency)
                return this.OtherTollCurrencyRial;
            else
                return this.OtherToll + this.OtherTollCurrencyRial;
        }
        /// <summary>
        /// Clears fields the current state does not use, so values typed before a state switch are
        /// not saved. Rial state clears every currency figure and rate and sets Currency to None;
        /// Currency state clears the rial figures, which through the office alias also sets Amount
        /// to 0; any other state keeps both sides.
        /// </summary>
        protected void PreSave()
        {
            if (this.CurrencyState == ETTMSCurrencyState.Rial)
            {
                this.Currency = ECurrency.None;
                this.AmountAccordingLicenceCurrency = 0;
                this.AmountAccordingLicenceCurrencyRate = 0;
                this.AmountAccordingOfficeCurrency = 0;
                this.AmountAccordingOfficeCurrencyRate = 0;
                this.AmountOfDiscountCurrency = 0;
                this.AmountOfDiscountCurrencyRate = 0;
                this.TaxCurrency = 0;
                this.TaxCurrencyRate = 0;
                this.TollCurrency = 0;
                this.TollCurrencyRate = 0;
                this.OtherTollCurrency = 0;
                this.OtherTollCurrencyRate = 0;
            }
            else if (this.CurrencyState == ETTMSCurrencyState.Currency)
            {
                this.AmountAccordingLicence = 0;
                this.AmountAccordingOffice = 0;
                this.AmountOfDiscount = 0;
                this.Tax = 0;
                this.Toll = 0;
                this.OtherToll = 0;
            }
            // Export sales and import purchases drop all discounts, and with no country code they
            // also lose the domestic delivery fields. Every other record loses licence amounts,
            // customs declaration number and date, letter of credit number and date, and both
            // customs codes.
            var ttms = this as CTTMSExport;
            if ((ttms != null && ttms.ExportSaleType == ECTTMSExportSaleType.Export) || ((this as CTTMSImport)?.ImportPurchaseType == ECTTMSImportPurchaseType.Import))
            {
                this.AmountOfDiscount = 0;
                this.AmountOfDiscountCurrency = 0;
                this.AmountOfDiscountCurrencyRate = 0;
                if (CalrenorOther.Empty(this.CountryCode))
                {
                    this.City = null;
                    this.State = null;
                    this.DeliverAddress = null;
                }
            }
            else
            {
                this.AmountAccordingLicence = 0;
                this.AmountAccordingLicenceCurrency = 0;
                this.AmountAccordingLicenceCurrencyRate = 0;
                this.CuretageDate = null;
                this.CuretageNO = 0;
                this.LCDate = null;
                this.LCNO = 0;
                this.EvaluationCustomsCode = 0;
                this.InputOutputCustomsCode = 0;
            }
        }
        /// <summary>
        /// Throws a CException with a translated message at the first failed check, so only one
        /// problem is reported per call. Checks run in order: document date, counterparty, good
        /// title, then the foreign-trade or domestic rules, then currency type and amounts.
        /// </summary>
        public void Validate()
        {
            if (!CalrenorDateTime.ValidDate(this.DocDate))
                throw new CException("تاريخ سند را وارد كنيد".Translate());
            if (this.Person == null)
                throw new CException("طرف معامله را وارد كنيد".Translate());
            if (CalrenorOther.Empty(this.TTMSGoodTitle))
                throw new CException("نام كالا را وارد كنيد".Translate());
            var ttms = this as CTTMSExport;
            // Foreign trade needs a country, customs declaration number and date, and both customs
            // codes; a zero number counts as missing.
            if ((ttms != null && ttms.ExportSaleType == ECTTMSExportSaleType.Export) || (this as CTTMSImport)?.ImportPurchaseType == ECTTMSImportPurchaseType.Import)
            {
                if (CalrenorOther.Empty(this.CountryCode))
                    throw new CException("نام كشور را وارد كنيد".Translate());
                if(this.CuretageNO == 0)
                    throw new CException("شماره كوتاژ اظهارنامه گمركي را وارد كنيد".Translate());
                if (!CalrenorDateTime.ValidDate(this.CuretageDate))
                    throw new CException("تاريخ كوتاژ اظهارنامه گمركي را وارد كنيد".Translate());
                if (this.EvaluationCustomsCode == 0)
                    throw new CException("كد گمرك محل ارزيابي را وارد كنيد".Translate());
                if (this.InputOutputCustomsCode == 0)
                    throw new CException("كد گمرك را وارد كنيد".Translate());
            }
            else
            {
                // Province, city and delivery address are required only when no country code is
                // set.
                if (CalrenorOther.Empty(this.CountryCode))
                {
                    if (CalrenorOther.Empty(this.State))
                        throw new CException("نام استان را وارد كنيد".Translate());
                    if (CalrenorOther.Empty(this.City))
                        throw new CException("نام شهر را وارد كنيد".Translate());
                    if (CalrenorOther.Empty(this.DeliverAddress))
                        throw new CException("آدرس محل تحويل را وارد كنيد".Translate());
                }
            }

            // Any state other than Rial needs a currency type chosen.
            if (this.CurrencyState != ETTMSCurrencyState.Rial && this.Currency == ECurrency.None)
                throw new CException("نوع ارز را مشخص كنيد".Translate());

            if (this.CurrencyState == ETTMSCurrencyState.Rial && this.AmountAccordingOffice == 0)
                throw new CException("مبلغ كالا مطابق دفاتر را وارد كنيد".Translate());
            if (this.CurrencyState == ETTMSCurrencyState.Currency && this.AmountAccordingOfficeCurrencyRial == 0)
                throw new CException("مبلغ ارزي كالا را وارد كنيد".Translate());
            // Covers the mixed state: it fails only when both the rial amount and the converted
            // currency amount are zero.
            if (this.GetRialAmount() == 0)
                throw new CException("مبلغ ريالي يا ارزي كالا را وارد كنيد".Translate());
        }
        /// <summary>
        /// Rial state leaves the work to the base class. Currency state sets only TaxCurrency, from
        /// CTaxTollRate.GetTaxValue with BillDate and the net currency amount AmountCurrency minus
        /// AmountOfDiscountCurrency, or 0 when PayTaxToll is false; any other state does both.
        /// TaxCurrencyRate is left as it is.
        /// </summary>
        public override void calcTax()
        {
            if (this.CurrencyState == ETTMSCurrencyState.Rial)
            {
                base.calcTax();
            }
            else if (this.CurrencyState == ETTMSCurrencyState.Currency)
            {
                TaxCurrency = this.PayTaxToll ? CTaxTollRate.GetTaxValue(this.BillDate, this.AmountCurrency - this.AmountOfDiscountCurrency) : 0;
            }
            else
            {
                TaxCurrency = this.PayTaxToll ? CTaxTollRate.GetTaxValue(this.BillDate, this.AmountCurrency - this.AmountOfDiscountCurrency) : 0;
                base.calcTax();
            }
        }
        /// <summary>
        /// Same pattern as calcTax, using CTaxTollRate.GetTollValue and TollCurrency.
        /// </summary>
        public override void calcToll()
        {
            if (this.CurrencyState == ETTMSCurrencyState.Rial)
            {
                base.calcToll();
            }
            else if (this.CurrencyState == ETTMSCurrencyState.Currency)
            {
                TollCurrency = this.PayTaxToll ? CTaxTollRate.GetTollValue(this.BillDate, this.AmountCurrency - this.AmountOfDiscountCurrency) : 0;
            }
            else
            {
                TollCurrency = this.PayTaxToll ? CTaxTollRate.GetTollValue(this.BillDate, this.AmountCurrency - this.AmountOfDiscountCurrency) : 0;
                base.calcToll();
            }
        }
        public string DeliverAddress { get; set; }//آدرس محل تحويل كالا
        public string City { get; set; }//نام شهر
        public string State { get; set; }//نام در ايالت- تگزاس
        public string CountryCode { get; set; }//نام كشور
        /// <summary>
        /// A null code gives null; any other value, an empty string included, goes to
        /// CKernelMgr.GetTTMSCountryName.
        /// </summary>
        public string CountryTitle { get { return this.CountryCode == null ? null : CKernelMgr.GetTTMSCountryName(this.CountryCode); } }
        public double CuretageNO { get; set; }// شماره كوتاژ اظهارنامه گمركي
        public string CuretageDate { get; set; }// تاريخ كوتاژ اظهارنامه گمركي
        public double LCNO { get; set; }// شماره اعتبار اسنادي
        public string LCDate { get; set; }// تاريخ اعتبار اسنادي
        public double EvaluationCustomsCode { get; set; }// کد گمرک محل ارزیابی
        public double InputOutputCustomsCode { get; set; }// کد گمرک 
        /// <summary>
        /// New records start in Rial state, so currency fields play no part until the state
        /// changes.
        /// </summary>
        public ETTMSCurrencyState CurrencyState { get; set; } = ETTMSCurrencyState.Rial;
    }
}
