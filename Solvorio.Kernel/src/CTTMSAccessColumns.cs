using Solvorio.Common;

namespace Solvorio.Kernel
{
    // The columns of the tax office's Access file (TTMS.mdb) under the names the tax book's export writes them
    // (TTMSReport.RptXToAccessFile), read from the records' own members. The city and state codes are the tax book's
    // (CPersonMgr.GetTTMSCityCode). Not stored: get-only.
    public abstract partial class CTTMSImportExport
    {
        public string KalaCode => CalrenorOther.Val64(TTMSGoodCode, true) == 0L ? "1" : TTMSGoodCode;
        public ECTTMSGoodType KalaType => GoodType == ECTTMSGoodType.Undefined ? ECTTMSGoodType.Other : GoodType;
        public string KalaKhadamatName => TTMSGoodTitle;
        public string FaragirCode => Person?.SSN ?? "";
        public decimal KeshvarCode => CalrenorOther.Empty(CountryCode) ? decimal.Zero : System.Convert.ToDecimal(CountryCode);
        public string Kotaj_No => CuretageNO.ToString();
        public string Kotaj_Date => CuretageDate ?? "";
        public string LC_No => LCNO.ToString();
        public string LC_Date => LCDate ?? "";
        public string Gomrok_Arzyabi => EvaluationCustomsCode.ToString();
        public string FactorNo => BillNo ?? "";
        public string FactorDate => BillDate ?? "";
        public int SanadNO => DocNo;
        public string SanadDate => DocDate ?? "";
        public string Tozih => Comment ?? "";
        public double Price => AmountAccordingOffice;
        public double PriceParvane => AmountAccordingLicence;
        public double TakhfifPrice => AmountOfDiscount;
        public double MaliatArzeshAfzoodeh => Tax;
        public double AvarezArzeshAfzoodeh => Toll;
        public double SayerAvarez => OtherToll;
        public ECurrency ArzType => Currency;
        public double Arz_Price => AmountAccordingOfficeCurrency;
        public double Arz_PriceParvane => AmountAccordingLicenceCurrency;
        public double Arz_TakhfifPrice => AmountOfDiscountCurrency;
        public double Arz_MaliatArzeshAfzoodeh => TaxCurrency;
        public double Arz_AvarezArzeshAfzoodeh => TollCurrency;
        public double Arz_SayerAvarez => OtherTollCurrency;
        public double ArzBarabari_Price => AmountAccordingOfficeCurrencyRate;
        public double ArzBarabari_PriceParvane => AmountAccordingLicenceCurrencyRate;
        public double ArzBarabari_TakhfifPrice => AmountOfDiscountCurrencyRate;
        public double ArzBarabari_MaliatArzeshAfzoodeh => TaxCurrencyRate;
        public double ArzBarabari_AvarezArzeshAfzoodeh => TollCurrencyRate;
        public double ArzBarabari_SayerAvarez => OtherTollCurrencyRate;
        public double MoadelRialiPrice => AmountAccordingOfficeCurrencyRial;
        public double MoadelRialiPriceParvane => AmountAccordingLicenceCurrencyRial;
        public double MoadelRialiTakhfifPrice => AmountOfDiscountCurrencyRial;
        public double MoadelRialiMaliatArzeshAfzoodeh => TaxCurrencyRial;
        public double MoadelRialiAvarezArzeshAfzoodeh => TollCurrencyRial;
        public double MoadelRialiSayerAvarez => OtherTollCurrencyRial;
        protected bool IsRealPerson => Person?.PersonType == EPersonType.Real;
        protected string PartyName => (IsRealPerson ? Person?.FName : "") ?? " ";
        protected string PartyLastName => (IsRealPerson ? Person?.LName : Person?.CompanyName) ?? " ";
        protected int PartyTypeCode => Person?.PersonType == EPersonType.Legal ? 2 : 1;
    }

    public partial class CTTMSImport
    {
        public ECTTMSImportPurchaseType KharidType => ImportPurchaseType;
        public int HCForoushandeTypeCode => PartyTypeCode;
        public EHCForoushandeType1Code? HCForoushandeType1Code => Person?.HCForoushandeType1Code;
        public string ForoushandeName => PartyName;
        public string ForoushandeLastNameSherkatName => PartyLastName;
        public string ForoushandeAddress => DeliverAddress ?? "";
        public string Gomrok_Vorud => InputOutputCustomsCode.ToString();
    }

    public partial class CTTMSExport
    {
        public ECTTMSExportSaleType ForoushType => ExportSaleType;
        public int HCKharidarTypeCode => PartyTypeCode;
        public EHCKharidarType1Code? HCKharidarType1Code => Person?.HCKharidarType1Code;
        public string KharidarName => PartyName;
        public string KharidarLastNameSherkatName => PartyLastName;
        public string KharidarAddress => DeliverAddress ?? "";
        public string Gomrok_khoruj => InputOutputCustomsCode.ToString();
    }

    public partial class CTTMSRent
    {
        public ECTTMSRentSideType? TarafeGharardadType => Rental?.RentSideType;
        public int TedadShoraka => PartnersCount;
        public string GharardadNumber => ContractNo;
        public string GharardadDate => ContractDate;
        public ECTTMSRentContractType? GharardadTypeCode => Rental?.ContractType;
        public ECTTMSRentKarbariType? EjariType => Rental?.KarbariType;
        public ECTTMSRentKarbariType? KarbariType => Rental?.KarbariType;
        public string Vasile => MachineType;
        public string Melk_Address => Address;
        public string Melk_Tell => Tel;
        public string Melk_TellPishCode => TelCode;
        public string PelakSabtiAsli => MainRegistedPlak;
        public string PelakSabtiFari => SubRegistedPlak;
        public string BakhshSabti => PartRegistration;
        public string ShenaseMelk => BuildingID;
        public ECTTMSPaymentSubject MozuType => PaymentSubject;
        public double NaKhales => Amount;
        public double MaliatArzeshAfzoodeh => Tax;
        public double AvarezArzeshAfzoodeh => Toll;
        public double MaliatMaksoore => TaxDeductionAmount;
        public int T_TypeCode => Rental?.Person?.PersonType == EPersonType.Legal ? 2 : 1;
        public int T_Tabeiat => Rental?.Person?.Foreign == true ? 2 : 1;
        public string T_Name => (Rental?.Person?.PersonType == EPersonType.Real ? Rental?.Person?.FName : "") ?? " ";
        public string T_LastNameSherkatName => (Rental?.Person?.PersonType == EPersonType.Real ? Rental?.Person?.LName : Rental?.Person?.CompanyName) ?? " ";
        public string T_EconomicNO => Rental?.Person?.EconomicalCode ?? "";
        public string T_NationalCode => Rental?.Person?.SSN ?? "";
        public string T_Tell => Rental?.Person?.Tel;
        public string T_Address => Rental?.Person?.Address;
        public string T_PostCode => Rental?.Person?.PostalCode;
        public int SanadNO => DocNo;
        public string SanadDate => DocDate ?? "";
        public string Tozih => Rental?.Comment ?? "";
    }

    public partial class CTTMSEstateActivity
    {
        public ECTTMSPersonSideType TarafeGharardadType => PersonSideType;
        public string GharardadNumber => ContractNo;
        public string GharardadDate => ContractDate;
        public ECTTMSEstateActivityContractType GharardadTypeCode => ContractType;
        public string Melk_Address => Address;
        public string PelakSabti => RegistedPlak;
        public int BargashtType => IsReturned ? -1 : 0;
        public string PardakhtDate => PaymentDate ?? "";
        public double Price => Amount;
        public int T_TypeCode => Person?.PersonType == EPersonType.Legal ? 2 : 1;
        public int T_Tabeiat => Person?.Foreign == true ? 2 : 1;
        public string T_Name => (Person?.PersonType == EPersonType.Real ? Person?.FName : "") ?? " ";
        public string T_LastNameSherkatName => (Person?.PersonType == EPersonType.Real ? Person?.LName : Person?.CompanyName) ?? " ";
        public string T_EconomicNO => Person?.EconomicalCode ?? "";
        public string T_NationalCode => Person?.SSN ?? "";
        public string T_Tell => Person?.Tel;
        public string T_Address => Person?.Address ?? "";
        public string T_PostCode => Person?.PostalCode ?? "";
        public int SanadNO => DocNo;
        public string SanadDate => DocDate ?? "";
        public string Tozih => Comment ?? "";
    }

    public partial class CTTMSContracting
    {
        // A bill has no payment subject: RptContractInPrepare/RptContractOutPrepare have negated a return, so the writers'
        // recovery negation (payment subjects 3 and 4) is not for it.
        public ECTTMSPaymentSubject PaymentSubject => ECTTMSPaymentSubject.NotSupported;
        public ECTTMSGoodType TTMSGoodType => GoodType;
        public double VatSpecialTax => TaxDeductionAmount;
    }

    public partial class CTTMSContractIn
    {
        public EContractReportType DocTypeCode => ContractReportType;
        public string ContractSubject => ContractTitle;
        public double ContractFee => ContractAmount;
    }

    public partial class CTTMSContractOut
    {
        public string ContractSubject => ContractTitle;
        public double ContractFee => ContractAmount;
    }
}
