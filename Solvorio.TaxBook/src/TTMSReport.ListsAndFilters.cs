/*
 * Validates the party (Person) attached to export, rental and estate-activity TTMS items, and
 * builds the filtered item lists behind the TTMS report. Each Detect method clears the person's
 * error text, appends one message per failed check and returns true when any text remains. The
 * report's filter properties are merged by GetCondition into one condition string, which
 * GetListTTMSAsync and GetTTMSTransactionProxiesAsync pass to the query layer. Per-chapter error
 * counters are read as bit masks by chapterHasError. Helpers list the allowed document types per
 * TTMS type, rename files, and flag rows as reported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using BCommon = Solvorio.Common.CalrenorOther;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        /// <summary>
        /// These three flags only test whether the matching counter is non-zero; chapterHasError
        /// reads the same counters bit by bit to find which chapters failed.
        /// </summary>
        public bool PersonError => ChapterWithPersonError > 0;
        public bool InComplateError => ChapterWithIncomplateError > 0;
        public bool DateError => ChapterWithDateError > 0;
        public bool ExportTTMSError { get; private set; }
        /// <summary>
        /// Re-read from AppConfig on every access, so a configuration change takes effect on the
        /// next query without rebuilding the report.
        /// </summary>
        private bool useContract => AppConfig.Instance().UseContract;

        public static bool DetectExportPersonErrors(CTTMSExport TTMSItem, 
            FileInfo ttmsSrcFile = null, string xBaseDirectory = "")
        {
            if (ttmsSrcFile == null)
            {
                if (xBaseDirectory.Empty()) xBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                ttmsSrcFile = new FileInfo(Path.Combine(xBaseDirectory, "TTMS.mdb"));
            }

            // Messages accumulate on the Person through AddErrorText, so the old text is cleared
            // first; otherwise errors from an earlier run would still make the method return true.
            TTMSItem.Person?.ResetErrorText();
            if (TTMSItem.Person?.HCKharidarType1Code == EHCKharidarType1Code.None)
            {
                TTMSItem.Person?.AddErrorText(@"نوع مشموليت مالياتي را مشخص كنيد");
            }

            // The foreign-national code is required only when all four conditions hold: the
            // chapter is Export, the sale type is not Iranian, the buyer type is Foreign and the
            // SSN is empty.
            if (TTMSItem.TTMSChapterType == ETTMSChapter.Export)
                if (TTMSItem.ExportSaleType != ECTTMSExportSaleType.Iranian)
                    if (TTMSItem.Person?.HCKharidarType1Code == EHCKharidarType1Code.Foreign)
                        if (TTMSItem.Person?.SSN.Empty() ?? true)
                            TTMSItem.Person?.AddErrorText("كد اتباع خارجي ");

            // Anything other than a physical person, including a missing PersonType, is checked as
            // a legal entity and needs a company name.
            if (TTMSItem.Person?.PersonType != EPersonType.Physical)
            {
                if (TTMSItem.Person?.CompanyName.Empty() ?? true)
                {
                    TTMSItem.Person?.AddErrorText(@"نام شخص حقوقي");
                }
            } 

            if (TTMSItem.Person?.PersonType == EPersonType.Physical)
            {
                if ((TTMSItem.Person?.FName.Empty() ?? true) || (TTMSItem.Person?.LName.Empty() ?? true))
                {
                    TTMSItem.Person?.AddErrorText(@"نام و نام خانوادگي");
                }
            }

            // Length checks run only on names that are present, so an empty name yields just the
            // missing-name message and not a second one. For example, FName "A" gives the
            // at-least-2-letters message.
            if (TTMSItem.Person?.PersonType == EPersonType.Physical)
            {
                if (!(TTMSItem.Person?.FName).Empty())
                {
                    if (TTMSItem.Person?.FName.Length < 2)
                        TTMSItem.Person?.AddErrorText(@"نام حداقل 2 حرف باشد");
                }
                if (!(TTMSItem.Person?.LName).Empty())
                {
                    if (TTMSItem.Person?.LName.Length < 2)
                        TTMSItem.Person?.AddErrorText(@"نام خانوادگي حداقل 2 حرف باشد");
                }
            }
            else if (!(TTMSItem.Person?.CompanyName).Empty())
            {
                if (TTMSItem.Person?.CompanyName.Length < 2)
                    TTMSItem.Person?.AddErrorText(@"شرح حساب حداقل 2 حرف باشد");
            }

            // An SSN is checked only when one is given, and the person's IsLegal flag is passed to
            // ValidateSSN.
            if (!(TTMSItem.Person?.SSN).Empty())
            {
                if (!(TTMSItem.Person?.SSN).ValidateSSN((bool)TTMSItem.Person?.IsLegal, false, false))
                    TTMSItem.Person?.AddErrorText(@"كد/شناسه صحيح نيست");
            }

            // The result is true exactly when at least one message was appended after the reset.
            return !(TTMSItem.Person?.ErrorText).Empty();
        }

        public static bool DetectRentPersonErrors(CTTMSRental Rental)
        {
            // A rental with no person counts as erroneous, and no error text is written.
            if (Rental.Person == null) return true;

            Rental.Person?.ResetErrorText();
            if (Rental.Person?.PersonType != EPersonType.Physical)
            {
                if (Rental.Person?.CompanyName.Empty() ?? true)
                {
                    Rental.Person?.AddErrorText(@"نام شخص حقوقي");
                }
            } 
            if (Rental.Person?.PersonType == EPersonType.Physical)
            {
                if ((Rental.Person?.FName.Empty() ?? true) || (Rental.Person?.LName.Empty() ?? true))
                {
                    Rental.Person?.AddErrorText(@"نام و نام خانوادگي");
                }
            }
            // Unlike the export check, a rental party must also have a province, a city and an
            // address.
            if (Rental.Person?.State.Empty() ?? true)
                Rental.Person?.AddErrorText(@"استان");
            if (Rental.Person?.City.Empty() ?? true)
                Rental.Person?.AddErrorText(@"شهر");
            if (Rental.Person?.Address.Empty() ?? true)
                Rental.Person?.AddErrorText(@"آدرس");

            // An empty or invalid SSN, and an economic code that fails ValidateEconomyCode, are
            // blanked on the Person itself, so this method changes the data it validates as well
            // as reporting on it.
            if ((Rental.Person?.SSN.Empty(true) ?? true) || !(bool) Rental.Person?.ValidateSSN(false)) 
                Rental.Person.SSN = "";
            if (!(bool) Rental.Person?.ValidateEconomyCode()) 
                Rental.Person.EconomicalCode = "";

            if (!(Rental.Person.SSN.Empty(true)) && Rental.Person.ValidateSSN(false) == false)
                Rental.Person.AddErrorText(@"كد ملي");
            if (!(Rental.Person.EconomicalCode.Empty(true)) && Rental.Person.ValidateEconomyCode() == false)
                Rental.Person.AddErrorText(@"كد اقتصادي");

            if (!(Rental.Person?.State).Empty())
            {
                if (!(Rental.Person?.City).Empty())
                {
                    string aCityCode = "";
                    // GetTTMSCityCode returns the zone code and fills aCityCode through the ref
                    // argument. An unmatched province leaves aCityCode as "" and gives the
                    // province message; a zero zone code gives the city message. Both can fire
                    // together.
                    decimal aZoneCode =
                        Convert.ToDecimal(
                            CPersonMgr.GetTTMSCityCode(Rental.Person?.State, Rental.Person?.City, ref aCityCode));
                    if (aCityCode == "") Rental.Person?.AddErrorText(@"استان صحيح نيست");
                    if (aZoneCode == 0) Rental.Person?.AddErrorText(@"نام شهر صحيح نيست");
                }
            }
            if (!(Rental.Person?.Address).Empty())
            {
                // An address shorter than 10 characters is reported, for example a 7-character
                // address. An empty address was already reported above.
                if (Rental.Person?.Address.Length < 10)
                    Rental.Person?.AddErrorText(@"آدرس حداقل 10 حرف باشد");
            }

            // A postal code is validated only when one is given, so an empty postal code is not an
            // error here.
            if (!(Rental.Person.PostalCode.Empty(true)) && Rental.Person.ValidatePostalCode() == false)
                Rental.Person.AddErrorText(@"كد پستي");

            if (Rental.Person?.PersonType == EPersonType.Physical)
            {
                if (!(Rental.Person?.FName).Empty())
                {
                    if (Rental.Person?.FName.Length < 2)
                        Rental.Person?.AddErrorText(@"نام حداقل 2 حرف باشد");
                }
                if (!(Rental.Person?.LName).Empty())
                {
                    if (Rental.Person?.LName.Length < 2)
                        Rental.Person?.AddErrorText(@"نام خانوادگي حداقل 2 حرف باشد");
                }
            } else if (!(Rental.Person?.CompanyName).Empty())
            {
                if (Rental.Person?.CompanyName.Length < 2)
                    Rental.Person?.AddErrorText(@"نام شركت حداقل 2 حرف باشد");
            }
            return !(Rental.Person?.ErrorText).Empty();
        }
        
        public static bool DetectEstateActivityPersonErrors(CTTMSEstateActivity ttmsItem)
        {
            // Same sequence as DetectRentPersonErrors, plus a check on the buyer type.
            if (ttmsItem.Person == null) return true;
            ttmsItem.Person?.ResetErrorText();
            if (ttmsItem.Person?.HCKharidarType1Code == EHCKharidarType1Code.None)
            {
                ttmsItem.Person?.AddErrorText(@"نوع مشموليت مالياتي را مشخص كنيد");
            }
            // For estate activity the EndUser buyer type is rejected outright, in addition to the
            // rejection of None above.
            if (ttmsItem.Person?.HCKharidarType1Code == EHCKharidarType1Code.EndUser)
            {
                ttmsItem.Person?.AddErrorText(@"نوع مشموليت مالياتي نمي تواند مصرف كننده نهايي باشد");
            }
            if (ttmsItem.Person?.PersonType != EPersonType.Physical)
            {
                if (ttmsItem.Person?.CompanyName.Empty() ?? true)
                {
                    ttmsItem.Person?.AddErrorText(@"نام شخص حقوقي");
                }
            } 
            if (ttmsItem.Person?.PersonType == EPersonType.Physical)
            {
                if ((ttmsItem.Person?.FName.Empty() ?? true) || (ttmsItem.Person?.LName.Empty() ?? true))
                {
                    ttmsItem.Person?.AddErrorText(@"نام و نام خانوادگي");
                }
            }
            if (ttmsItem.Person?.State.Empty() ?? true)
                ttmsItem.Person?.AddErrorText(@"استان");
            if (ttmsItem.Person?.City.Empty() ?? true)
                ttmsItem.Person?.AddErrorText(@"شهر");
            if (ttmsItem.Person?.Address.Empty() ?? true)
                ttmsItem.Person?.AddErrorText(@"آدرس");

            // As in the rental check, an invalid SSN or economic code is cleared on the Person
            // before the reporting checks below.
            if ((ttmsItem.Person?.SSN.Empty(true) ?? true) || ttmsItem.Person.ValidateSSN((false)) == false) 
                ttmsItem.Person.SSN = "";
            if (ttmsItem.Person?.ValidateEconomyCode() == false) 
                ttmsItem.Person.EconomicalCode = "";

            if (!(ttmsItem.Person.SSN.Empty(true)) && ttmsItem.Person.ValidateSSN((false)) == false)
                ttmsItem.Person.AddErrorText(@"كد ملي");
            if (!(ttmsItem.Person.EconomicalCode.Empty(true)) && ttmsItem.Person.ValidateEconomyCode() == false)
                ttmsItem.Person.AddErrorText(@"كد اقتصادي");

            if (!(ttmsItem.Person?.State).Empty())
            {
                if (!(ttmsItem.Person?.City).Empty())
                {
                    string aCityCode = "";
                    decimal aZoneCode =
                        Convert.ToDecimal(
                            CPersonMgr.GetTTMSCityCode(ttmsItem.Person?.State, ttmsItem.Person?.City, ref aCityCode));
                    if (aCityCode == "") ttmsItem.Person?.AddErrorText(@"استان صحيح نيست");
                    if (aZoneCode == 0) ttmsItem.Person?.AddErrorText(@"نام شهر صحيح نيست");
                }
            }
            if (!(ttmsItem.Person?.Address).Empty())
            {
                if (ttmsItem.Person?.Address.Length < 10)
                    ttmsItem.Person?.AddErrorText(@"آدرس حداقل 10 حرف باشد");
            }

            if (!(ttmsItem.Person.PostalCode.Empty(true)) && ttmsItem.Person.ValidatePostalCode() == false)
                ttmsItem.Person.AddErrorText(@"كد پستي");

            if (ttmsItem.Person?.PersonType == EPersonType.Physical)
            {
                if (!(ttmsItem.Person?.FName).Empty())
                {
                    if (ttmsItem.Person?.FName.Length < 2)
                        ttmsItem.Person?.AddErrorText(@"نام حداقل 2 حرف باشد");
                }
                if (!(ttmsItem.Person?.LName).Empty())
                {
                    if (ttmsItem.Person?.LName.Length < 2)
                        ttmsItem.Person?.AddErrorText(@"نام خانوادگي حداقل 2 حرف باشد");
                }
            }
            else if (!(ttmsItem.Person?.CompanyName).Empty())
            {
                if (ttmsItem.Person?.CompanyName.Length < 2)
                    ttmsItem.Person?.AddErrorText(@"نام شركت حداقل 2 حرف باشد");
            }
            return !(ttmsItem.Person?.ErrorText).Empty();
        }

        /// <summary>
        /// Holds the chapter last handled by the report; it is set from outside this class.
        /// </summary>
        public ETTMSChapter lastChapter { get; set; }

        /// <summary>
        /// Used as bit masks: each counter holds the flags of the chapters with that kind of error,
        /// combined with OR, and chapterHasError tests them against a single chapter value.
        /// </summary>
        public int ChapterWithPersonError { get; private set; }
        public int ChapterWithIncomplateError { get; private set; }
        public int ChapterWithDateError { get; private set; }

        /// <summary>
        /// Lists purchase items that lack a good title or whose GoodType is null or zero, within
        /// the given document-date range. The session is closed in finally, so it is released even
        /// when the query throws.
        /// </summary>
        public static IList<CTTMSBase> GetControlDefects(string startDocDate, string endDocDate)
        {
            DBSession dbs =new DBSession(false,true);
            try
            {
                string aCondition = 
                    @"Select ttms From CTTMSPurchase ttms where" 
                    +Condition.Merge(@"ttms.TTMSGoodTitle Is Null Or IsNull(ttms.GoodType ,0) = 0",
                    Condition.Make("ttms.GenericDoc.DocDate", startDocDate, endDocDate), true);
                return dbs.GetList<CTTMSBase>(aCondition);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Inserts AppendText just before the extension. For example, C:\d\TTMS.mdb with "_1"
        /// becomes C:\d\TTMS_1.mdb.
        /// </summary>
        public static void AppendNameFile(FileInfo AccessFile, string AppendText)
        {
            RenameFile(AccessFile, AccessFile.FullName.Replace(AccessFile.Extension, "") + AppendText + AccessFile.Extension);
        }
            
        #region RptTTMS

        /// <summary>
        /// The properties below are report filters that GetCondition reads to build the query
        /// condition; empty values are left to Condition to handle.
        /// </summary>
        public string StartDate        { get; set; }
        public string EndDate          { get; set; }
        public int DocStatus           { get; set; }
        public string PersonCnd        { get; set; }
        public bool? PersonHasTaxGov   { get; set; }
        public double FromAmount       { get; set; }
        public double ToAmount         { get; set; }
        
        public bool IsReported         { get; set; }
        public bool IsNotReported      { get; set; }

        /// <summary>
        /// Setting this to true forces IsReported false and IsNotReported true. Setting it to false
        /// leaves both as they were.
        /// </summary>
        public bool OnlyNotReported
        {
            get => _onlyNotReported;
            set
            {
                _onlyNotReported = value;
                if (_onlyNotReported)
                {
                    IsReported = false;
                    IsNotReported = true;
                }
            }
        }
        /// <summary>
        /// Turns the two check boxes into one tri-state filter. OnlyNotReported wins and gives
        /// False. When both boxes are equal, checked or unchecked, the result is Nan and
        /// GetCondition adds no reported filter. Otherwise IsReported decides between True and
        /// False.
        /// </summary>
        public TripleStatus Reported
        {
            get => OnlyNotReported ? TripleStatus.False : IsReported == IsNotReported
                ? TripleStatus.Nan : !IsReported ? TripleStatus.False : TripleStatus.True;
        }
        public string FromDocNo        { get; set; }
        public string ToDocNo          { get; set; }
        public int ContractID          { get; set; }
        public IEnumerable<string> DocTypeList { get; set; }
        public string WinKind          { get; set; }
        public string TTMSGoodTitle    { get; set; }

        /// <summary>
        /// When DeleteIfNewExist is true, an existing file at the target path is deleted first so
        /// that File.Move can succeed. When it is false and the target exists, File.Move throws an
        /// IOException.
        /// </summary>
        private static void RenameFile(FileInfo AccessFile, string NewName, bool DeleteIfNewExist = true)
        {
            if (File.Exists(NewName) & DeleteIfNewExist) File.Delete(NewName);
            File.Move(AccessFile.FullName, NewName);
        }

        /// <summary>
        /// Tests the chapter's bit in every error counter. For example, a counter of 6 and a
        /// chapter value of 2 give 6 &amp; 2 = 2, so that chapter has an error.
        /// </summary>
        public bool chapterHasError(ETTMSChapter chapter)
        {
            return (ChapterWithPersonError & (int) chapter) != 0
                   || (ChapterWithIncomplateError & (int) chapter) != 0
                   || (ChapterWithDateError & (int) chapter) != 0;
        }
        /// <summary>
        /// Sets IsReported to 1 for all the given IDs with a single UPDATE that uses an IN list. It
        /// runs in the caller's session, so it shares that session's transaction.
        /// </summary>
        public void MarkAsReported(DBSession dbs, IEnumerable<int> ids)
        {
            dbs.ExecuteNonQuerySQL(
                $@"update TTMSBase set IsReported= 1 where {Condition.MakeInNumeric("ID", ids)}"
            );
        }

        /// <summary>
        /// The journal document type always comes first. Sale-side types add the sale, sale-return
        /// and receipt types, so 4 entries. Purchase-side types add the purchase, purchase-return
        /// and payment types, so 4 entries, or 6 when UseAsia is set and wheat document info is
        /// available. Any other type adds receipt and payment, so 3 entries.
        /// </summary>
        public static List<TextValue> GetDocTypes(Type xType)
        {
            List<TextValue> result = new List<TextValue>();
            IDoc aDoc = CTaxBookMgr.Instance().JournalDocInfo;
            result.Add(new TextValue()
            {
                Text = aDoc.DocTypeTitle,
                Value = aDoc.DocType
            });
            if (xType == typeof(CTTMSSale) || xType == typeof(CTTMSContractIn) || xType == typeof(CTTMSExport))
            {
                aDoc = CTaxBookMgr.Instance().SaleDocInfo;
                result.Add(new TextValue()
                {
                    Text = aDoc.DocTypeTitle,
                    Value = aDoc.DocType
                });
                aDoc = CTaxBookMgr.Instance().SaleRejectDocInfo;
                result.Add(new TextValue()
                {
                    Text = aDoc.DocTypeTitle,
                    Value = aDoc.DocType
                });
                aDoc = CTaxBookMgr.Instance().RcvDocInfo;
                result.Add(new TextValue()
                {
                    Text = aDoc.DocTypeTitle,
                    Value = aDoc.DocType
                });
            }
            else if (xType == typeof(CTTMSPurchase) || xType == typeof(CTTMSContractOut) || xType == typeof(CTTMSImport))
            {
                aDoc = CTaxBookMgr.Instance().PurchaseDocInfo;
                result.Add(new TextValue() 
                {
                    Text = aDoc.DocTypeTitle,
                    Value = aDoc.DocType
                });
                aDoc = CTaxBookMgr.Instance().PurchaseRejectDocInfo;
                result.Add(new TextValue()
                {
                    Text = aDoc.DocTypeTitle,
                    Value = aDoc.DocType
                });
                aDoc = CTaxBookMgr.Instance().PayDocInfo;
                result.Add(new TextValue()
                {
                    Text = aDoc.DocTypeTitle,
                    Value = aDoc.DocType
                });
                // The wheat entries use fixed titles instead of DocTypeTitle, and they are added
                // only when UseAsia is on and WheatDocInfo is not null.
                aDoc = AppConfig.Instance().UseAsia ? Solvorio.Sale.CSaleMgr.Instance().WheatDocInfo : null;
                if (aDoc != null)
                {
                    result.Add(new TextValue()
                    {
                        Text = "حواله خريد گندم",
                        Value = aDoc.DocType
                    });
                    aDoc = Solvorio.Sale.CSaleMgr.Instance().WheatRcvDocInfo;
                    result.Add(new TextValue()
                    {
                        Text = "هزينه حمل رسيد گندم",
                        Value = aDoc.DocType
                    });
                }
            }
            else
            {
                aDoc = CTaxBookMgr.Instance().RcvDocInfo;
                result.Add(new TextValue()
                {
                    Text = aDoc.DocTypeTitle,
                    Value = aDoc.DocType
                });
                aDoc = CTaxBookMgr.Instance().PayDocInfo;
                result.Add(new TextValue()
                {
                    Text = aDoc.DocTypeTitle,
                    Value = aDoc.DocType
                });
            }
            return result;
        }

        /// <summary>
        /// Opens its own session through RunAsyncWithDBSession and delegates to the overload that
        /// takes a session.
        /// </summary>
        public async Task<IList<CTTMSBase>> GetListTTMSAsync(Type xTTMSType)
        {
            return await BCommon.RunAsyncWithDBSession(dbs => GetListTTMSAsync(xTTMSType, dbs));
        }

        /// <summary>
        /// Blocks until the async query finishes, then casts each item to T. Cast throws
        /// InvalidCastException if the list holds an item of another type.
        /// </summary>
        public List<T> GetListTTMS<T> (DBSession dbs) where T : CTTMSBase
        {
            return BCommon.RunSync(()=> GetListTTMSAsync(typeof(T), dbs)).Cast<T>().ToList();
        }

        /// <summary>
        /// The "{0}" placeholders in the fragments are not filled here; they remain in the returned
        /// string. Each tri-state filter is left out when its value is Nan; otherwise the
        /// null-defaulted column is compared with the enum's integer value.
        /// </summary>
        public string GetCondition(Type xTTMSType)
        {
            string result = Condition.Merge(
                Condition.Make("{0}.GenericDoc.DocDate", StartDate, EndDate),
                Condition.MakeBitMask<int>("{0}.GenericDoc.DocStatus", DocStatus),
                GetPersonCondition(xTTMSType, useContract),
                GetContractCondition(xTTMSType),
                Reported == TripleStatus.Nan ? "" : 
                    Condition.MakeNumeric("isNull({0}.IsReported, 0)", (int)Reported, false),
                Condition.MakeNumeric("{0}.GenericDoc.DocNo", FromDocNo, ToDocNo, true),
                Condition.MergeOr(Condition.MakeIn("{0}.GenericDoc.DocType", DocTypeList, true), WinKind),
                Condition.MakeNumeric("{0}.Amount", FromAmount, ToAmount),
                IsReturned == TripleStatus.Nan ? "" : 
                    Condition.MakeNumeric("isNull({0}.IsReturned, 0)", (int)IsReturned, false),
                IsSmallAggrementAmount == TripleStatus.Nan ? "" : 
                    Condition.MakeNumeric("isNull({0}.IsSumTotal, 0)", (int)IsSmallAggrementAmount, false),
                IsPayTaxToll == TripleStatus.Nan ? "" : 
                    Condition.MakeNumeric("isNull({0}.PayTaxToll, 0)", (int)IsPayTaxToll, false),
                Condition.MakeLike("{0}.TTMSGoodTitle", TTMSGoodTitle, false)
            );
            // The user restriction is ORed with "not a Journal document", so it limits only
            // journal rows and lets every other document type through.
            string aUserCond = CJournal.UserCondition("{0}.GenericDoc", null);
            if (!aUserCond.Empty()) result = Condition.Merge(result,
                Condition.MergeOr("{0}.GenericDoc.DocType <> 'Journal'", aUserCond), true);
            return result;
        }
        public async Task<IList<CTTMSBase>> GetListTTMSAsync(Type xTTMSType, DBSession dbs)
        {
            string aPName = PersonAlias(xTTMSType, useContract);
            string aCondition = GetCondition(xTTMSType);

            // Contract-in items go through GetListFullAsync with PersonCnd and ContractID only
            // when contracts are enabled; otherwise they take the generic path below. A null
            // result from GetListFullAsync is returned as null.
            if (xTTMSType == typeof(CTTMSContractIn))
            {
                if (useContract)
                {
                    IList<CTTMSContractIn> aItems = await CTTMSContractIn.GetListFullAsync(dbs, aCondition, PersonCnd, ContractID);
                    return aItems?.Cast<CTTMSBase>().ToList();
                }
            }

            // The generic path left-joins the person table returned by PersonAlias as "p", so rows
            // without a matching person are still returned.
            return await CPersistable.GetListAsync<CTTMSBase>(dbs, xTTMSType, new QueryParam
            {
                Join = "left join " + aPName + " p",
                Condition = aCondition
            } , false);
        }

        public async Task<IList<TTMSBaseProxy>> GetTTMSTransactionProxiesAsync(Type xTTMSType)
        {
            // Uses the same filter as GetListTTMSAsync but returns proxy rows instead of full
            // items.
            string aCondition = GetCondition(xTTMSType);
            return await CTTMSBase.GetTTMSTransactionProxiesAsync(xTTMSType, aCondition);
               
        }

        #endregion
    }
}
