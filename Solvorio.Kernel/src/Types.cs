using System.ComponentModel;
using Solvorio.Common;

namespace Solvorio.Kernel {
    #region Document
	/// <summary>
	/// Stored values start at 1, so 0 is not a valid column.
	/// </summary>
	public enum EColumnNo {
		[Description("ستون اول")]
		First = 1,
		[Description("ستون دوم")]
		Second = 2,
		[Description("ستون سوم")]
		Third = 3,
	}
    #endregion

    #region SubSb

    /// <summary>
    /// NaN = 0 with an empty description marks an unset person type.
    /// </summary>
    public enum ESubSbPersonType {
        [Description("")]
        NaN = 0,
        [Description("حقيقي")]
        Real = 1,
        [Description("حقوقي")]
        Legal = 2,

        LegalPerson = Legal,
        None = NaN,
        // The web part's name
        اشخاصحقيقي = Real,
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1720:Identifier contains type name", MessageId = "int")]
    public enum ESubsbTaxType {

        [Description("")]
        NaN = 0,

        /// <summary>
        /// Values 5 to 8 line up with EHCKharidarType1Code, so casting between the two keeps the
        /// meaning; values 1 to 4 are not defined.
        /// </summary>
        [Description("مودي مشمول ثبت نام در نظام مالياتي/ساير موديان")]
        IncludedTax = 5,

        [Description("مشمولين حقيقي ماده 81 ق.م.م")]
        Matter81 = 6,

        [Description("اشخاصي كه مشمول ثبت نام در نظام مالياتي نيستند")]
        NoIncludedTax = 7,

        [Description("مصرف كننده نهايي")]
        FinalConsumer = 8,
        // Names the tax book uses
        ForeignPerson = 9, LegalExemption = 10, IncludedCapitalGains = 11, JointStock = 12
    }

    public enum EHCKharidarType1Code
    {
        [Description("مودي مشمول ثبت نام در نظام مالياتي")]
        Taxable = 5,
        [Description("مشمولين حقيقي ماده 81")]
        Taxable81 = 6,
        [Description("اشخاصي كه مشمول ثبت نام در نظام مالياتي نيستند")]
        Untaxable = 7,
        [Description("مصرف كننده نهايي")]
        FinalConsumer = 8,
        // Names the tax book uses
        None = 0, HaqiqiH = None, EndUser = FinalConsumer, NoGharea = Untaxable, ForeignPerson = 9, Foreign = ForeignPerson, PublicOrganisations = 10, IndraghNoskhehaSayer = 11, JointStock = 12, FreeZone = 13, CIF = 14, FOB = 15, WantNotReceiveInvoice = 16
    }

    /// <summary>
    /// Same codes as the buyer types minus 8, since a seller cannot be a final consumer.
    /// </summary>
    public enum EHCForoushandeType1Code
    {
        [Description("مودي مشمول ثبت نام در نظام مالياتي")]
        Taxable = 5,
        [Description("مشمولين حقيقي ماده 81")]
        Taxable81 = 6,
        [Description("اشخاصي كه مشمول ثبت نام در نظام مالياتي نيستند")]
        Untaxable = 7,
        // Names the tax book uses
        None = 0, HaqiqiH = None, const_5 = Taxable, AtbaeKhaareji = 9, PublicOrganisations = 10, IndraghNoskhehaSayer = 11, JointStock = 12
    }
    #endregion


    #region BankAccount
	/// <summary>
	/// Single-bit values, so several account types can be OR-ed into one mask, e.g. Current|Saving
	/// = 3.
	/// </summary>
	public enum EBankAccountType {

		[Description("جاري")]
		Current = 1 << 0,

		[Description("پس انداز")]
		Saving = 1 << 1,

		[Description("كوتاه مدت")]
		ShortTerm = 1 << 2,

		[Description("بلند مدت")]
		LongTerm = 1 << 3,

		[Description("پس انداز ارزي")]
		SavingCurrency = 1 << 4,
		// Names the treasury part uses
		Cheque = Current
	}
    /// <summary>
    /// The numeric value is what ConvertListToString persists, so renumbering corrupts saved
    /// transaction lists.
    /// </summary>
    public enum EBankTransactionType
    {
        [Description("نامشخص")]
        Unspecified=0,

        [Description("تجاری")]
        Commercial=1,

        [Description("کارمزد")]
        Fee=2,

        [Description("سود سپرده")]
        DepositInterest=3,

        [Description("غیر تجاری")]
        NonCommercial=4,

        [Description("جابجایی بین حساب خود")]
        SelfTransfer=5,

        [Description("جابجایی با نزدیکان")]
        FamilyTransfer=6,

        [Description("عودت وجه")]
        Refund=7,

        [Description("مغایرت بانکی")]
        BankDiffrence=8,
        // Names the sale part uses
        DEBIT = Commercial
    }
	#endregion


	#region AccountGroup
	// همانند  AccountType
	public enum EAccountLevel {

		/// <summary>
		/// Powers of two allow level masks; these differ from EAccountType, where the same names
		/// count from 0, so values cannot be cast across.
		/// </summary>
		[Description("گروه")]
		Group = 1,

		[Description("كل")]
		Ledger = 2,

		[Description("معين")]
		Account = 4,

		[Description("تفصيلي")]
		SubSb = 8,

		[Description("محل")]
		Place = 16,

		[Description("مركزهزينه")]
		Center = 32,

		[Description("پروژه")]
		Project = 64,

		Subsidiary = Account,
		SubSubsidiary = Account,
		SubSubSb = SubSb,
		// The account book's kinds (one a tree, books by "C" + name) and the trial balance's ledger and account levels.
		Acc = Account, Detailed = SubSb, Public = Place, Outline = Center, Level23 = Ledger, Level45 = Account,
	}

	// همانند  AccountLevel
	public enum EAccountType {

		/// <summary>
		/// Sequential, not flags; Account is 0, so default(EAccountType) means Account.
		/// </summary>
		[Description("معين")]
		Account = 0,

		[Description("تفصيلي")]
		SubSb = 1,

		[Description("محل")]
		Place = 2,

		[Description("مركزهزينه")]
		Center = 3,

		[Description("پروژه")]
		Project = 4,

		// The ledger-level turnovers of the accounts (GetAccTurns, GetAccRemains).
		NORMAL = Account,
		General = Account,
		GeneralLedgerLevel = Account,
		None = Account,
		// The purchase part's name for the place a document is of
		Cost = Place
	}

    public enum EAccountNature {

        [Description("")]
        None = 0,

        [Description("بدهكار")]
        Debit = 1,

        [Description("بستانكار")]
        Credit = 2,

        // No nature: either balance is allowed.
        Both = None,
        Other = None, Debitor = Debit, Creditor = Credit,
        // The payroll web screen's: a voucher row that is receivable
        Receivable = Debit,
    }

	/// <summary>
	/// Flags; Debit|Credit|Remain = 7 selects all turn columns.
	/// </summary>
	public enum EAccountTurnType {
		Debit = 1 << 0,
		Credit = 1 << 1,
		Remain = 1 << 2,
	}

	#endregion

	#region  Center
	/// <summary>
	/// Unknown = 0 is the empty mask; other values combine as bits.
	/// </summary>
	public enum ECenterType {
		Unknown = 0,
		Support = 1 << 0,
		Official = 1 << 1,
		Productive = 1 << 2,
		Sale = 1 << 3,
	}
	#endregion

	#region Currency
	// استاندارد ISO4217
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1720:Identifier contains type name", MessageId = "int")]
	public enum ECurrency {

		/// <summary>
		/// None = 0 with an empty symbol is the default before a currency is picked.
		/// </summary>
		[Symbol("")]
		[Description("")]
		None = 0,

		/// <summary>
		/// IRR and IRT use 1 and 2; the other members use the ISO 4217 numeric code as their value.
		/// </summary>
		[Symbol("IRR")]
		[Description("ريال")]
		IRR = 1,

		[Symbol("IRT")]
		[Description("تومان")]
		IRT = 2,

		[Symbol("USD")]
		[Description("دلار")]
		USD = 840,

		[Symbol("EUR")]
		[Description("يورو")]
		EUR = 978,

		[Symbol("CNY")]
		[Description("يوان چين")]
		CNY = 156,

		[Symbol("IQD")]
		[Description("دينار عراق")]
		IQD = 368,

		[Symbol("AED")]
		[Description("درهم امارات")]
		AED = 784,

		[Symbol("OMR")]
		[Description("ريال عمان")]
		OMR = 512,

		[Symbol("GBP")]
		[Description("پوند انگليس")]
		GBP = 826,

		[Symbol("TRY")]
		[Description("لير تركيه")]
		TRY = 949,

		[Symbol("JPY")]
		[Description("ين ژاپن")]
		JPY = 392,

		[Symbol("SEK")]
		[Description("كرون سوئد")]
		SEK = 752,

		[Symbol("CHF")]
		[Description("فرانك سوئيس")]
		CHF = 756,

		[Symbol("CAD")]
		[Description("دلار كانادا")]
		CAD = 124,

		/// <summary>
		/// A leading zero is decimal in C#, so this value is 36.
		/// </summary>
		[Symbol("AUD")]
		[Description("دلار استراليا")]
		AUD = 036,

		[Symbol("QAR")]
		[Description("ريال قطر")]
		QAR = 634,

		[Symbol("SAR")]
		[Description("ريال عربستان")]
		SAR = 682,

		[Symbol("RUB")]
		[Description("روبل روسيه")]
		RUB = 643,

		[Symbol("INR")]
		[Description("روپيه هند")]
		INR = 356,

		/// <summary>
		/// This symbol is the numeric code "400", not a letter code, so a lookup by "JOD" does not
		/// match this member.
		/// </summary>
		[Symbol("400")]
		[Description("دينار اردن")]
		JOD = 400,

		[Symbol("KRW")]
		[Description("وون كره جنوبي")]
		KRW = 410,

		[Symbol("KWD")]
		[Description("دينار كويت")]
		KWD = 414,

		[Symbol("MYR")]
		[Description("رينگت مالزي")]
		MYR = 458,

		[Symbol("NOK")]
		[Description("كرون نروژ")]
		NOK = 578,

		[Symbol("SGD")]
		[Description("دلار سنگاپور")]
		SGD = 702,

		[Symbol("BGN")]
		[Description("لو بلغارستان")]
		BGN = 975,

		[Symbol("BHD")]
		[Description("دينار بحرين")]
		BHD = 048,

		[Symbol("AMD")]
		[Description("دام ارمنستان")]
		AMD = 051,

		[Symbol("HKD")]
		[Description("دلار هنگ كنگ")]
		HKD = 344,

		[Symbol("KZT")]
		[Description("تنگه قزاقستان")]
		KZT = 398,

		[Symbol("KPW")]
		[Description("وون كره شمالي")]
		KPW = 408,

		[Symbol("KGS")]
		[Description("صوم قرقيزستان")]
		KGS = 417,


		[Symbol("LBP")]
		[Description("پوند لبنان")]
		LBP = 422,

		[Symbol("MNT")]
		[Description("توگريك مغولستان")]
		MNT = 496,

		[Symbol("PKR")]
		[Description("روپيه پاكستان")]
		PKR = 586,

		[Symbol("SYP")]
		[Description("پوند سوريه")]
		SYP = 760,

		[Symbol("UZS")]
		[Description("صوم ازبكستان")]
		UZS = 860,

		[Symbol("BYR")]
		[Description("روبل بلاروس")]
		BYR = 933,

		[Symbol("TMT")]
		[Description("منات تركمنستان")]
		TMT = 934,

		[Symbol("AZN")]
		[Description("منات آذربايجان")]
		AZN = 944,

		[Symbol("AFN")]
		[Description("افغاني افغانستان")]
		AFN = 971,

		[Symbol("TJS")]
		[Description("ساماني تاجيكستان")]
		TJS = 972,

		[Symbol("GEL")]
		[Description("لاري گرجستان")]
		GEL = 981,

	}

	#endregion

	#region Document

	/// <summary>
	/// Flags, so a filter may combine statuses, e.g. Confirm|Approved = 10.
	/// </summary>
	public enum EDocStatus {

		[Description("پيش نويس")]
		Draft = 1 << 0,

		[Description("تاييد")]
		Confirm = 1 << 1,

		[Description("رسيدگي")]
		Observed = 1 << 2,

		[Description("قطعي")]
		Approved = 1 << 3,

		// Old names: the draft a new journal starts in; the confirmed status, also the last one a document may be
		// deleted in.
		Initial = Draft, Unconfirmed = Draft, Preliminary = Draft, Confirmed = Confirm, Check = Confirm,
		// The book's: the status of the journals it builds to round and adjust remains; documents below Ended are
		// unconfirmed, below Spam not yet observed.
		Accepted = Confirm, Reconciled = Confirm, Ended = Confirm, Spam = Observed,
		// Names the treasury part uses
		Register = Draft, Balanced = Draft, Post = Confirm, Final = Confirm,
		// The payroll's: a wage cycle is placed (draft) until it is closed.
		Placed = Draft,
		// The inventory's: a document made or put back before pricing, and one that pricing has observed.
		Pending = Draft, Ready = Draft, Registered = Observed,
		// Names the sale part uses
		Enabled = Draft, Deleted = Draft, OPRegistered = Confirm,
		// The contract part's: a bill confirmed and waiting to be checked, a document on its way to deletion, and an idle
		// document's status, which no status means.
		ToBeChecked = Confirm, DELETED = Draft,
		// The distribution's: a return invoice issued
		Issued = Confirm,
		// The web part's: a document with no status yet
		Unknown = 0,
		// The web repositories': a new, editable or sent document is a draft; a document with no status yet is 0.
		NotDetermined = Unknown, Active = Draft, ConfirmReady = Draft, Temporary = Draft, temporary = Draft, Editable = Draft, New = Draft,
		mdsNew = Draft, Sent = Draft,
		// The web treasury's: a receipt, permit or event toggled between draft (ApprovedReady, Verify, dsDraft) and
		// confirmed (final, UpConfirm, dsConfirmed); above InProcess a document is under review.
		None = 0, ApprovedReady = Draft, Verify = Draft, dsDraft = Draft, final = Confirm, UpConfirm = Confirm, dsConfirmed = Confirm, InProcess = Confirm,
		[Description("باطل")]
		Idle = 1 << 4
	}
    #region JournalDoc
    public enum EJournalType {

		[Description("عادي")]
		Regular = 1 << 0,

		[Description("طبقه بندي")]
		Classifier = 1 << 1,

		// سند باطل شده
		[Description("اصلاحي")]
		Reform = 1 << 2,

		[Description("بستن دائم")]
		Ending = 1 << 3,

		[Description("بستن موقت")]
		TempEnding = 1 << 4,

		[Description("افتتاحيه")]
		Opening = 1 << 5,

		[Description("اختتاميه")]
		Closing = 1 << 6,

		[Description("انتقالي")]
		Transfered = 1 << 7,

        /// <summary>
        /// Used when the wanted items are absent from the material posting settings.
        /// </summary>
        [Description("بستن سایر")]
        EtcEnding = 1 << 8,  // اگر ایتم های مورد نظر در تنظیمات ثبت مواد وجود نداشت

		// The book's names
		Normal = Regular, GeneralJournal = Regular, ClosingJournal = Closing, JournCloseEntry = Closing,
		JournOpenEntry = Opening, EndingTempAccounts = TempEnding, TemporaryClosing = TempEnding, Other = EtcEnding,
	}
	#endregion JournalDoc

	#region RcvPayDoc

	/// <summary>
	/// Transfer is 4, not 3, so the values act as bits: Rcv|Pay = 3 stays distinct from Transfer.
	/// </summary>
	public enum ERcvPayType {

		Rcv = 1,

		Pay = 2,

		Transfer = 4,
		// Names the treasury part uses
		rcv = Rcv, Receive = Rcv, pay = Pay

	}

	/// <summary>
	/// No explicit values: Error = 0, Warrning = 1, None = 2, so reordering changes stored values.
	/// </summary>
	public enum ERcvPayDocNoCtrl {
		Error,
		Warrning,
		None,
	}
	#region ERcvPayDocDueableStatus

	public enum ERcvPayDocDueableStatus {

		[Description("نزد صندوق")]
		InCash = 1 << 0,

		[Description("واگذار شد")]
		Transfer = 1 << 1,

		[Description("وصول شد")]
		Collect = 1 << 2,

		[Description("برگشت شد")]
		Reject = 1 << 3,

		/// <summary>
		/// Bits 4 and 5 are skipped; CashCollect is 64.
		/// </summary>
		[Description("وصول نقدي")]
		CashCollect = 1 << 6,

		[Description("خرج شد")]
		Spend = 1 << 7,

        [Description("عودت شد")]
        Return = 1 << 8,

        [Description("استرداد شد")]
        Refund = 1 << 9,

        [Description("ابطال")]
        Cancel = 1 << 10,
		// Names the treasury part uses
		Transferred = Transfer, Endorsed = Transfer, Changed = Transfer, refer = Transfer, Collected = Collect, Drawed = Collect, Cashed = Collect, CollectedInCash = CashCollect, Rejected = Reject, Bounced = Reject, Returned = Return, Canceled = Cancel, DeletedF = Cancel, Stored = InCash, undelivered = InCash,
		// Names the sale part uses
		NewDoc = InCash, Rev = Return,
		// The contract part's: a new bond, held
		Idle = InCash,
		// The web treasury's: a cheque held (Active), collected, cancelled, assigned to another party, given back to us
		// from that party (RetToMe) or returned to its payer (SignReturned)
		Active = InCash, collected = Collect, canceled = Cancel, Assigned = Transfer, RetToMe = Refund, SignReturned = Return
	}

	#endregion

	#region ERcvPayMethodType

	public enum ERcvPayMethodSide {
		[Description("دريافتي")]
		Rcv = 1 << 0,

		[Description("پرداختي")]
		Pay = 1 << 1,
		// Names the treasury part uses
		rcv = Rcv, Receive = Rcv, payment = Pay, Cheque = Pay,
		// The distribution's: what a customer pays on an invoice, and a cash receipt
		Payable = Rcv, Net = Rcv,
		// The web part's names
		pays = Pay, rcvs = Rcv
	}

	public enum ERcvPayMethodType {

		[Description("نقد، نقد بانك و ساير")]
		General = 1 << 0,

		[Description("چك")]
		Chq = 1 << 1,

		[Description("واگذاري چك دريافتي")]
		SpentChq = 1 << 2,

		[Description("تضامين : چك")]
		ChqNote = 1 << 3,

		[Description("تضامين : سفته")]
		PromissoryNote = 1 << 4,

		[Description("تضامين : ضمانت بانكي")]
		BankNote = 1 << 5,
		// Names the treasury part uses
		cheque = Chq, bankCash = General, OriDoc = General, BankRcvOrder = BankNote,
		// The distribution's names
		Cheque = Chq, Cash = General,
		// The web part's name for a bank transfer
		TransferMoney = General,
		// The web treasury's name for a received cheque
		CashnChq = Chq

	}
	#endregion ERcvPayMethodType

	#endregion RcvPayDoc

	#region RemainNature
	public enum ERemainNature {

		[Description("افزاينده")]
		Increaser = 1,

		[Description("كاهنده")]
		Decreaser = 2,
	}

	public enum ECtrlRemainType {
		EndPeriod = 1,
		DuringPeriod = 2,
	}

    #endregion RemainNature

    #region Objects
    // حذف خودکار اشیا هنگام حذف یک شیئ - در slave یا نحوه اضافه شدن هم یکسان است
    public enum EObjectOpr {
        Insert = 1 << 0,
        Update = 1 << 1,
        Delete = 1 << 2,
    }
    #endregion
    #region Person 
    /// <summary>
    /// Private = 0 is the default.
    /// </summary>
    public enum EOrgType {
		Private,
		Govermental,
	}

	public enum EGender {

		[Description("زن")]
		Female,

		[Description("مرد")]
		Male,
	}

	/// <summary>
	/// Both = -1 has every bit set, so it cannot serve as an ordinary flag alongside Real (0) and
	/// Legal (1).
	/// </summary>
	public enum EPersonType {
		[Description("حقيقي")]
		Real,

		[Description("حقوقي")]
		Legal,

		[Description("همه")]
		Both = -1,

		Person = Real, Customer = Real,
	    // Names the tax book uses
	    Physical = Real, NaturalPerson = Real, Natural = Real, RealPerson = Real, const_1 = Real, LegalPerson = Legal, JuridicalPerson = Legal, HCPerson = Legal, const_2 = Legal, Nan = Both, None = Both, Unknown = Both
	}
	#endregion
	#region عمومی
	public enum ELineStyle {

		[Description("بدون خط")]
		None = 0,

		[Description("يك خطي")]
		Single = 1,

		[Description("دو خطي")]
		Double = 2,
	}
	#endregion

	#region Printing
	public enum EPrintOrder {
		Account = 1,
		RowNo = 2,
		Document = RowNo,
		BySerial = RowNo,
	}

	public enum ERptJournalType {
		Normal = 1,
		LandScape = 2,
		Detail = 3,
		Staired = 4,
	}

	public enum ESubSbReviewType {
		None = 0,
		Person = 1,
		BankAccount = 2
	}
    public enum EBankTransactionDiffrenceStatus {
        [Description("رفع مغايرت نشده")]
        NotPassed =1,
        [Description("رفع مغايرت سيستمي")]
        AutoPassed =2,
        [Description("رفع مغايرت دستي")]
        ManulPassed =3,
        [Description("اصلاح اشتباه داخلي بانكي")]
        EditBankWrong =4,
        [Description("موجودي ابتداي سال بانك")]
        StartYearInventory =5,
        // Names the treasury part uses
        NotSet = NotPassed, Open = NotPassed, ClearedDiffrence = AutoPassed, ManualDisrifence = ManulPassed, MyBankRefuse = EditBankWrong,
        // The web treasury's: cleared, and mapped by hand to other items (admixture: several lines together); and two
        // states the reconciliation screen lists nothing for
        DiffrenceClored = AutoPassed, MapedToAnotherItem = ManulPassed, admixture = ManulPassed, DiffrenceAllCorrespMoney = 6, UnkownRelation = 7

    }
   
    #endregion 

    #region BilanParam
    /// <summary>
    /// Values are ordinals; the trailing comments give the column count, e.g.
    /// FourColumnWithOldRemain = 3 means four columns plus two.
    /// </summary>
    public enum EBilanSize {
        TwoColumn = 1, // 2
        FourColumn = 2, // 4
        FourColumnWithOldRemain = 3, // 4+2
        SixColumn = 4, // 6
        EightColumn = 5, // 8

        // Names the book reports use: the trial balance of sub-ledgers (RptDtlBilan), the trial balances of accounts
        // (RptBilan, RptBilan2) and their data, which compare the sizes in this order.
        Normal = TwoColumn, Jeryan = FourColumn, Turnover = SixColumn, Kol = EightColumn,
        Small = FourColumn, بزرگ = FourColumn, Medium = FourColumnWithOldRemain, کوچک = FourColumnWithOldRemain,
        BigFinancial = SixColumn, مانده = SixColumn, BigFinancialWithoutRemainDebit = EightColumn, با_جمع = EightColumn,
        Sum4Column = FourColumnWithOldRemain, Level4ButLevel5Nonzero = FourColumnWithOldRemain,
        FinalRemain = SixColumn, Level3ButAllLevel4 = SixColumn, Acc = EightColumn, Level5 = EightColumn,
    }
    #endregion
    #region AccessControl
    /// <summary>
    /// Flags, unlike ERcvPayDocNoCtrl: None is 1 here, not 2.
    /// </summary>
    public enum EPayChqCtrl {
        None=1<< 0,
        Warrning = 1 << 1,
        Error = 1 << 2,

    }
    #endregion
    #region TTMS 
    public enum ECTTMSExportSaleType
    {
        [Description("صادرات")]
        Export = 1,
        [Description("فروش به شخص خارجي بدون نياز به اظهارنامه گمركي")]
        SaleWithoutCustomsDeclaration = 2,
        [Description("برگشت از فروش به شخص خارجي بدون نياز به اظهارنامه گمركي")]
        BackSaleWithoutCustomsDeclaration = 3,
        // Names the treasury part uses
        BuyToExport = Export, Return = BackSaleWithoutCustomsDeclaration,
        // Names the sale part uses
        Direct = Export,
        // Names the tax book uses
        Dclared = Export, Other = SaleWithoutCustomsDeclaration, Iranian = 4
    }
    public enum ECTTMSImportPurchaseType
    {
        [Description("واردات")]
        Import = 1,
        [Description("خريد از شخص خارجي بدون نياز به اظهارنامه گمركي")]
        PurchaseWithoutCustomsDeclaration = 2,
        [Description("برگشت از خريد از شخص خارجي بدون نياز به اظهارنامه گمركي")]
        BackPurchaseWithoutCustomsDeclaration = 3,
        Purchase = PurchaseWithoutCustomsDeclaration, PurchaseReturn = BackPurchaseWithoutCustomsDeclaration,
        // Names the treasury part uses
        PurchaseToImport = Import, Return = BackPurchaseWithoutCustomsDeclaration,
        // The purchase part's name for an import for trade
        Commercial = Import,
	    // Names the tax book uses
	    Curetage = Import, OverseasPurchase = PurchaseWithoutCustomsDeclaration, LocalPurchase = 4
	}

    public enum ETTMSCurrencyState
    {
        [Description("ريالي")]
        Rial = 1,
        [Description("ارزي")]
        Currency =2,
        [Description("ارزي-ريالي")]
        RialCurrency = 3,
        // Names the tax book uses
        const_1 = Rial, const_2 = Currency
    }
    public enum ECTTMSCommissionReceiptFrom
    {
        [Description("فروشده")]
        Saler=1,
        [Description("خريدار")]
        Purchaser=2,
        [Description("كارفرما(مديريت پيمان)")]
        ContractOwner=3,
    }
    public enum ECTTMSGoodType
    {
        Undefined = 0,
        [Description("دارو")]
        Drug=1,
        [Description("دخانيات")]
        Tobacco=2,
        [Description("موبايل")]
        Mobile=3,
        [Description("لوازم خانگي برقي")]
        Appliance=4,
        [Description("قطعات مصرفي و يدكي وسايل نقليه")]
        SparePartsOfMachines=5,
        [Description("فراورده ها و مشتقات نفتي و گازي و پتروشيميايي")]
        PetroleumProducts=6,
        [Description("طلا اعم از شمش ،مسكوكات و مصنوعات زينتي")]
        Gold=7,
        [Description("منسوجات و پوشاك")]
        TextilesClothing=8,
        [Description("اسباب بازي")]
        Toy=9,
        [Description("دام زنده، گوشت سفيد و قرمز")]
        LivestockandMeat=10,
        [Description("محصولات اساسي كشاورزي")]
        BasicAgriculturalProducts=11,
        [Description("ساير كالا ها")]
        OtherGoods=12,
        Other = OtherGoods,
        // Names the treasury part uses
        None = Undefined, Service = OtherGoods,
        // Names the tax book uses
        NONE = Undefined, Nothing = OtherGoods, SIMPLE = OtherGoods, const_12 = OtherGoods
    }

    /// <summary>
    /// Values 8 and 23 are unused; 129 and 130 mark items the user or tax tooling excludes, sitting
    /// above 128 to keep them apart from reporting codes.
    /// </summary>
    public enum ETTMSJournalItemsUseType
    {
        TaxToll = 1,
        Tax =2,
        Toll=3,
        OtherToll=4,
        TaxDeduction=5,
        Purchase=6,
        PurchaseDiscount=7,
        Sale=9,
        SaleDiscount=10,
        ContractIn=11,
        ContractOut=12,
        ContractInsure=13,
        ContractPerformance=14,
        ContractPreRcv=15,
        ContractPrePay=16,
        ContractMergeTax=17,
        ContractMergeToll=18,
        ContractPureToBank=19,
        Alalhesab=20,
        OtherDeductions=21,
        Rent=22,
        EstateActivity=24,
        DepositToBank=25,
        DepositToOtherAccount=26,

        [Description("تشخيص كاربر")]
        NoTTMSByUser = 129,
        [Description("ابزار در موديان")]
        NoTTMSTaxGovExists = 130,
        
        // A journal line of no TTMS record, and the names the book's TTMS lines use (exports are sales, imports purchases).
        None = 0,
        TaxTall = TaxToll, TaxAndToll = TaxToll, TaxDeductin = TaxDeduction, Insure = ContractInsure,
        PerformanceDeposit = ContractPerformance, PreReceive = ContractPreRcv, PrePay = ContractPrePay,
        Export = Sale, ExportDiscount = SaleDiscount, Import = Purchase, ImportDiscount = PurchaseDiscount,
        // Names the tax book uses
        CTTMSContractIn = ContractIn, CTTMSContractOut = ContractOut, CTTMSRent = Rent, CTTMSSeasonActivity = EstateActivity
    }
    public enum ECTTMSCommissionReportType
    {
        [Description("اطلاعات كارمزد دريافتي")]
        ReceiptInfo =1,
        [Description("اطلاعات معاملات انجام شده به نمايندگي از طرف آمر")]
        AgentInfo=2,
    }
    public enum ECTTMSPaymentSubject
    {
        [Description("اجاره")]
        Rent=1,
        [Description("وديعه اجاره نامه")]
        Deposit=2,
        [Description("استرداد اجاره")]
        RentBack=3,
        [Description("استرداد وديعه")]
        DepositBack=4,

        Rental = Rent, PartialRefund = RentBack, PartialDepositRefund = DepositBack,
        // Names the treasury part uses
        RentCreditor = Rent, RentDepositCreditor = Deposit, RefundRentDebtor = RentBack, RefundRentDepositDebtor = DepositBack,
        // Names the tax book uses
        NotSupported = 0, EjareMaskani = Rent, EjareGheyreMaskani = Rent, EjareGheyreMaskaniAshkhasHoghoghi = Rent, DaryafteVadieh = Deposit, BargashtAjare = RentBack, BargashtVadieh = DepositBack, AdjustmentOfPrev = 5, AdjustmentOfCurr = 6
    }
    public enum ETTMSSeason
    {
        [Description("بهار")]
        Spring =1,
        [Description("تابستان")]
        Summer =2,
        [Description("پاييز")]
        Fall =3,
        [Description("زمستان")]
        Winter =4,
    }
    public enum EContractReportType
    {
        NoType = 0,
        [Description("قرارداد پيمانكاري")]
        ContracIn=1,
        [Description("صادرات خدمات پيمانكاري")]
        ContractExportOut=2,
        // The contract part's name
        Contracting = ContracIn,
    }
    public enum ECTTMSPersonSideType
    {
        [Description("فروشنده")]
        Saler=1,

        [Description("خريدار")]
        Purchaser=2,
        // The book's names: the seller's income is credited, the purchaser's cost debited.
        Debtor = Saler, Creditor = Purchaser,
        // Names the treasury part uses
        Provider = Saler, Receptor = Purchaser
    }
    public enum ECTTMSRentSideType
    {
        [Description("موجر")]
        Landlord = 1,

        [Description("مستاجر")]
        Renter=2,
        // The book's names: the landlord's rent is income (credited), the renter's an expense (debited).
        Debit = Landlord, Credit = Renter,
        // Names the treasury part uses
        Lessor = Landlord, Lessee = Renter
    }
    public enum ECTTMSRentContractType
    {
        [Description("عادي")]
        Normal=1,

        [Description("رسمي")]
        Official=2,
        // Names the tax book uses
        None = 0
    }
    public enum ECTTMSRentKarbariType
    {
        [Description("مسكوني")]
        Maskoni=1,

        [Description("تجاري")]
        Business=2,

        [Description("اداري")]
        Office=3,

        [Description("كشاورزي")]
        Agriculture=4,

        [Description("آموزشي")]
        Education=5,

        [Description("خدماتي")]
        Service=6,

        [Description("ساير اماكن")]
        OtherPlaces=7,

        [Description("ماشين الات")]
        Machinery=8,

        [Description("وسايل نقليه")]
        VasaielNaghlie=9,
        // Names the tax book uses
        None = 0, Commercial = Business, TejarideSayer = Business, TejarideDafater = Office, Educational = Education, Culture = Education, Health = Service, Other = OtherPlaces, Melk = OtherPlaces, MaskankarbariManteghe = Maskoni, MaskankarbariTola = Maskoni, Mashin = Machinery, Vasile = VasaielNaghlie, Industrial = 10, BakhshSanati = Industrial, KarbariTaarife = 11
    }

    public enum ECTTMSEstateActivityContractType
    {
        [Description("عادي")]
        Normal = 1,

        [Description("رسمي")]
        Official = 2,
        // Names the treasury part uses
        Sell = Normal,
        // Names the tax book uses
        AmlakMoameleh = 3
    }
    public enum ECTTMSEstateActivityKarbariType
    {
        [Description("مسكوني")]
        Maskoni = 1,

        [Description("تجاري")]
        Business = 2,

        [Description("اداري")]
        Office = 3,

        [Description("كشاورزي")]
        Agriculture = 4,

        [Description("آموزشي")]
        Education = 5,

        [Description("خدماتي")]
        Service = 6,

        [Description("ساير اماكن")]
        OtherPlaces = 7,
        // Names the treasury part uses
        Aria = Maskoni
    }
    #endregion TTMS
    #region Chapter
    /// <summary>
    /// NaN = 0 is the empty mask; chapters combine as bits, e.g. Purchase|Sale = 12.
    /// </summary>
    public enum ETTMSChapter {

        [Description("")]
        NaN = 0,

        [Description("صورت وضعيت پيمانكاري")]
        ContractIn_LongTime = 1 << 0,

        [Description("صورت وضعيت كارفرمايي")]
        ContractOut_LongTime = 1 << 1,

        [Description("خريد")]
        Purchase =  1 << 2,

        [Description("فروش")]
        Sale=  1 << 3,

        [Description("صادرات")]
        Export=  1 << 4,

        [Description("واردات")]
        Import=  1 << 5,

        [Description("حق العمل كاري")]
        Commissioning  = 1 << 6,

        [Description("اجاره")]
        Rent  = 1 << 7,

        [Description("پيش فروش املاك")]
        EstateActivity  = 1 << 8,
        // Names the sale part uses
        CExport = Export,
        // The web part's names for no chapter (any chapter)
        Unknown = NaN, NotSet = NaN,


        // Names the tax book uses
        ContractIn = ContractIn_LongTime, ContractOut = ContractOut_LongTime, Contractor = ContractIn_LongTime, Employer = ContractOut_LongTime, Estate = EstateActivity, PishForoosht = EstateActivity
    }

    /// <summary>
    /// Numbering is swapped relative to ETTMSChapter: ContractOut is 1 here.
    /// </summary>
    public enum ETTMSContractType {

        [Description("كارفرمايي")]
        ContractOut = 1,

        [Description("پيمانكاري")]
        ContractIn = 2



    }
    #endregion Chapter

 



    #region CheckDeck
    /// <summary>
    /// The value is the number of leaves in a deck, e.g. Hndrd = 100.
    /// </summary>
    public enum EChqDeckIssue {
        Ten = 10,
        Fifteen = 15,
        Twenty = 20,
        Twentyfive = 25,
        Thirty = 30,
        Thirtyfive = 35,
        Fourty = 40,
        Fourtyfive = 45,
        Fifty = 50,
        Hndrd = 100
    }

    /// <summary>
    /// Idle is 1 and Active is 2, then Finished jumps to 4 and Closed to 8, so statuses combine as
    /// bits.
    /// </summary>
    public enum EChqDeckStatus {

        [Description("معلق")]
        Idle = 1,

        [Description("فعال")]
        Active = 2,

        [Description("اتمام")]
        Finished = 1 << 2,

        [Description("بسته")]
        Closed = 1 << 3,
    }

    #endregion

    #endregion
}
