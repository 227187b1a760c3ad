/*
 * Registers the tax book's seasonal-transaction subjects with the treasury and exposes the tax
 * book settings, which are read from and written to stored parameters. It computes the current
 * season's date range, imports seasonal transactions from spreadsheet rows, and creates TTMS
 * records for journal items. It also runs schema migrations that replace the old sub-ledger link
 * on TTMS tables with a person link, creating person records where none match. The static
 * constructor runs first and wires the treasury subjects and account lookups; instance members are
 * reached through Instance(). Every settings property caches its value in a field, so the field
 * and the stored parameter must change together.
 */
using Solvorio;
using Solvorio.Book;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Person;
using Solvorio.Purchase;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Criterion;
using IPersistable = Solvorio.Common.IPersistable;
using Tuple = System.Tuple;
using NHibernate;
using Solvorio.Sale;
using Solvorio.Contract;
using Solvorio.Treasury;
using System.Data;
using System;
using Solvorio.Tree;
using Solvorio.Common;

namespace Solvorio.TaxBook
{
    /// <summary>
    /// Singleton manager for tax-book behaviour. Its settings properties share one pattern: the
    /// getter loads the stored parameter on first use and caches it in a field, and the setter
    /// writes the parameter before updating the cache.
    /// </summary>
    public class CTaxBookMgr
    {
        /// <summary>
        /// Lazily created by Instance(). It stays null until the first call.
        /// </summary>
        private static CTaxBookMgr instance = null;

        /// <summary>
        /// Runs once, before the type is first used. It registers each pay and receive subject
        /// title with the treasury manager, paired with the CTTMS treasury type that handles it.
        /// Because this runs before any instance exists, the AppConfig flags are read at that
        /// moment and later changes to them have no effect here.
        /// </summary>
        static CTaxBookMgr()
        {
            // Pay-side subjects. Each call maps a subject title to the treasury class that builds
            // the matching TTMS entry.
            CTreasuryMgr.RegisterStaredPaySubject("معاملات فصلي - خريد",
                typeof(CTTMSPurchaseTreasury));
            // The sale-return pay subject is registered only when the separate sale module is off,
            // so the two modules do not both register a handler for that subject.
            if (!AppConfig.Instance().UseSale)
                CTreasuryMgr.RegisterStaredPaySubject("معاملات فصلي - برگشت از فروش",
                    typeof(CTTMSSaleTreasury));
            CTreasuryMgr.RegisterStaredPaySubject("معاملات فصلي - برگشت از صادرات",
                typeof(CTTMSExportTreasury));
            // Contract-in is registered only when the contract module is off, on both the pay side
            // and the receive side below.
            if (!AppConfig.Instance().UseContract)
                CTreasuryMgr.RegisterStaredPaySubject("معاملات فصلي - برگشت صورت وضعيت پيمانكاري",
                    typeof(CTTMSContractInTreasury));
            CTreasuryMgr.RegisterStaredPaySubject("معاملات فصلي - واردات",
                typeof(CTTMSImportTreasury));
            CTreasuryMgr.RegisterStaredPaySubject("معاملات فصلي - صورت وضعيت كارفرمايي",
                typeof(CTTMSContractOutTreasury));
            CTreasuryMgr.RegisterStaredPaySubject("معاملات فصلي - اجاره",
                typeof(CTTMSRentTreasury));
            CTreasuryMgr.RegisterStaredPaySubject("معاملات فصلي - پيش فروش املاك",
                typeof(CTTMSEstateActivityTreasury));

            // Receive-side subjects reuse the same treasury types as the pay side, each under its
            // own receive title.
            CTreasuryMgr.RegisterStaredRcvSubject("معاملات فصلي - برگشت از خريد",
                typeof(CTTMSPurchaseTreasury));
            if (!AppConfig.Instance().UseSale)
                CTreasuryMgr.RegisterStaredRcvSubject("معاملات فصلي - فروش",
                    typeof(CTTMSSaleTreasury));
            CTreasuryMgr.RegisterStaredRcvSubject("معاملات فصلي - صادرات",
                typeof(CTTMSExportTreasury));
            if (!AppConfig.Instance().UseContract)
                CTreasuryMgr.RegisterStaredRcvSubject("معاملات فصلي - صورت وضعيت پيمانكاري",
                    typeof(CTTMSContractInTreasury));
            CTreasuryMgr.RegisterStaredRcvSubject("معاملات فصلي - برگشت از واردات",
                typeof(CTTMSImportTreasury));
            CTreasuryMgr.RegisterStaredRcvSubject("معاملات فصلي - برگشت صورت وضعيت كارفرمايي",
                typeof(CTTMSContractOutTreasury));
            CTreasuryMgr.RegisterStaredRcvSubject("معاملات فصلي - اجاره",
                typeof(CTTMSRentTreasury));
            CTreasuryMgr.RegisterStaredRcvSubject("معاملات فصلي - پيش فروش املاك",
                typeof(CTTMSEstateActivityTreasury));

            // Account lookups for the TTMS postings are installed only when the book module is in
            // use. Otherwise the TTMSAccounts delegates are left as they are.
            if (AppConfig.Instance().UseBook)
                setActionAccounts();
        }

        /// <summary>
        /// Returns the shared manager. The null test happens outside the lock and is not repeated
        /// inside it, so two threads that arrive together can each construct an instance, and the
        /// last assignment wins.
        /// </summary>
        public static CTaxBookMgr Instance()
        {
            if (instance == null)
                lock (CalrenorOther.CalrenorLockObject)
                {
                    instance = new CTaxBookMgr();
                }

            return instance;
        }

        /// <summary>
        /// Lists the configurable parameters this module exposes to the settings screen. At present
        /// there is one key, UseDocDate_MiniVersion, with its caption.
        /// </summary>
        public static ParamConfig[] GetParams() => [
            new ParamConfig("UseDocDate_MiniVersion", "استفاده از تاريخ و شماره سند در ورژن متوسط"),
        ];

        /// <summary>
        /// Nullable caches for the parameter-backed properties below. Null means the value has not
        /// been loaded from Param yet.
        /// </summary>
        System.Nullable<int> currentTTMSSesson = null;
        System.Nullable<int> currentTTMSYear = null;
        /// <summary>
        /// Public backing caches. Writing to them directly changes the value the properties return
        /// without touching the stored parameter.
        /// </summary>
        public System.Nullable<bool> isTaxBookMiniUseSubSbCode = null;
        public System.Nullable<bool> isTaxBookMiniUsePersonCode = null;
        /// <summary>
        /// Current season index (1 to 4 by the date math in GetCurrentTTMSStartDate), persisted
        /// under CurrentTTMSSesson. The setter writes Param before the cache, so a failed write
        /// leaves the old cached value.
        /// </summary>
        public int CurrentTTMSSesson
        {
            get
            {
                // Loaded from Param once. Later reads come from the cache until the setter
                // replaces it.
                if (!this.currentTTMSSesson.HasValue)
                {
                    this.currentTTMSSesson = Param.GetIntParam("CurrentTTMSSesson");
                }

                return currentTTMSSesson ?? throw new Exception();
            }
            set
            {
                Param.SetParam("CurrentTTMSSesson",
                    value.ToString());
                this.currentTTMSSesson = value;
            }
        }
        /// <summary>
        /// Current tax year, persisted under CurrentTTMSYear. It is used as the four-digit year
        /// prefix in the season date strings.
        /// </summary>
        public int CurrentTTMSYear
        {
            get
            {
                if (!currentTTMSYear.HasValue)
                {
                    // The first read assigns through the property's own setter, so loading the
                    // value also writes it back to Param and fills the cache in that same step.
                    this.CurrentTTMSYear = Param.GetIntParam("CurrentTTMSYear");
                }

                return currentTTMSYear ?? throw new Exception();
            }
            set
            {
                Param.SetParam("CurrentTTMSYear", value.ToString());
                this.currentTTMSYear = value;
            }
        }
        /// <summary>
        /// Stored as an int and read as true when greater than 0. The setter stores 1 or 0, so a
        /// stored value of 2 also reads as true.
        /// </summary>
        public bool IsTaxBookMiniUseSubSbCode
        {
            get
            {
                if (!this.isTaxBookMiniUseSubSbCode.HasValue)
                {
                    this.isTaxBookMiniUseSubSbCode =
                      (Param.GetIntParam("IsTaxBookMiniUseSubSbCode") > 0);
                }

                return isTaxBookMiniUseSubSbCode ?? throw new Exception();
            }
            set
            {
                Param.SetParam("IsTaxBookMiniUseSubSbCode",
                               (value ? 1 : 0).ToString());
                this.isTaxBookMiniUseSubSbCode = value;
            }
        }
        /// <summary>
        /// Follows the same 1/0 storage and greater-than-zero reading as IsTaxBookMiniUseSubSbCode.
        /// </summary>
        public bool IsTaxBookMiniUsePersonCode
        {
            get
            {
                if (!this.isTaxBookMiniUsePersonCode.HasValue)
                {
                    this.isTaxBookMiniUsePersonCode =
                      (Param.GetIntParam("IsTaxBookMiniUsePersonCode") > 0);
                }

                return isTaxBookMiniUsePersonCode ?? throw new Exception();
            }
            set
            {
                Param.SetParam("IsTaxBookMiniUsePersonCode",
                               (value ? 1 : 0).ToString());
                this.isTaxBookMiniUsePersonCode = value;
            }
        }
        /// <summary>
        /// Default good titles and types are not cached. Each get reads Param again.
        /// ImportTTMSFromFile uses the purchase values for purchase imports and the sale values for
        /// all other types.
        /// </summary>
        public string TaxBookDefaultPurchaseGoodTitle
        {
            get
            {
                return Param.GetParam("TaxBookDefaultPurchaseGoodTitle");
            }
            set
            {
                Param.SetParam("TaxBookDefaultPurchaseGoodTitle", value.ToString());
            }
        }
        public string TaxBookDefaultSaleGoodTitle
        {
            get
            {
                return Param.GetParam("TaxBookDefaultSaleGoodTitle");
            }
            set
            {
                Param.SetParam("TaxBookDefaultSaleGoodTitle", value.ToString());
            }
        }
        /// <summary>
        /// Holds an ECTTMSGoodType as an int. ImportTTMSFromFile treats 0 as not configured and
        /// stops.
        /// </summary>
        public int TaxBookDefaultPurchaseGoodType
        {
            get
            {
                return Param.GetIntParam("TaxBookDefaultPurchaseGoodType");
            }
            set
            {
                Param.SetParam("TaxBookDefaultPurchaseGoodType", value.ToString());
            }
        }
        public int TaxBookDefaultSaleGoodType
        {
            get
            {
                return Param.GetIntParam("TaxBookDefaultSaleGoodType");
            }
            set
            {
                Param.SetParam("TaxBookDefaultSaleGoodType", value.ToString());
            }
        }



        /// <summary>
        /// Document-info holders start as null and are not assigned anywhere in this class.
        /// </summary>
        public IDoc JournalDocInfo = null;
        public IDoc RcvDocInfo = null;
        public IDoc PayDocInfo = null;
        public IDoc SaleDocInfo = null;
        public IDoc SaleRejectDocInfo = null;
        public IDoc PurchaseDocInfo = null;
        public IDoc PurchaseRejectDocInfo = null;

        System.Nullable<bool> _TaxBookGenerateJournalItemHelper = null;
        /// <summary>
        /// Defaults to enabled. If the parameter is empty on first read, the getter stores "1"
        /// before parsing, so a fresh database reads true and keeps that value from then on.
        /// </summary>
        public bool TaxBookGenerateJournalItemHelper
        {
            get
            {
                if (this._TaxBookGenerateJournalItemHelper.HasValue)
                    return this._TaxBookGenerateJournalItemHelper.Value;

                // The seeding happens only while the stored value is empty. An explicit "0" is
                // kept and reads as false.
                if (string.IsNullOrEmpty(Param.GetParam(
                        "TaxBookGenerateJournalItemHelper")))
                    Param.SetParam("TaxBookGenerateJournalItemHelper", "1");
                this._TaxBookGenerateJournalItemHelper = (Param.GetIntParam("TaxBookGenerateJournalItemHelper") > 0);
                return this._TaxBookGenerateJournalItemHelper.Value;
            }
            set
            {
                Param.SetParam("TaxBookGenerateJournalItemHelper", value ? "1" : "0");
                this._TaxBookGenerateJournalItemHelper = value;
            }
        }

        System.Nullable<bool> _TaxBookTTMSJournalItemText = null;
        /// <summary>
        /// Also seeded to "1" on first read when empty, and cached after that.
        /// </summary>
        public bool TaxBookTTMSJournalItemText
        {
            get
            {
                if (this._TaxBookTTMSJournalItemText.HasValue)
                    return this._TaxBookTTMSJournalItemText.Value;

                if (string.IsNullOrEmpty(Param.GetParam(
                        "TaxBookTTMSJournalItemText")))
                    Param.SetParam("TaxBookTTMSJournalItemText", "1");
                this._TaxBookTTMSJournalItemText = (Param.GetIntParam("TaxBookTTMSJournalItemText") > 0);
                return this._TaxBookTTMSJournalItemText.Value;
            }
            set
            {
                Param.SetParam("TaxBookTTMSJournalItemText", value ? "1" : "0");
                this._TaxBookTTMSJournalItemText = value;
            }
        }

        System.Nullable<bool> _TaxBookTTMSJournalItemTextGoodTitle = null;
        /// <summary>
        /// Unlike the two flags above, this one has no seeding step. Its value on a fresh database
        /// is whatever Param.GetIntParam returns for an unset key, compared with greater than 0.
        /// </summary>
        public bool TaxBookTTMSJournalItemTextGoodTitle
        {
            get
            {
                if (this._TaxBookTTMSJournalItemTextGoodTitle.HasValue)
                    return this._TaxBookTTMSJournalItemTextGoodTitle.Value;

                this._TaxBookTTMSJournalItemTextGoodTitle = (Param.GetIntParam("TaxBookTTMSJournalItemTextGoodTitle") > 0);
                return this._TaxBookTTMSJournalItemTextGoodTitle.Value;
            }
            set
            {
                Param.SetParam("TaxBookTTMSJournalItemTextGoodTitle", value ? "1" : "0");
                this._TaxBookTTMSJournalItemTextGoodTitle = value;
            }
        }

        private CAccount _TTMSPayAbleAccount = null;
        /// <summary>
        /// Account used for TTMS payables, stored by ID under TTMSPayAbleAccountID.
        /// </summary>
        public CAccount TTMSPayAbleAccount
        {
            get
            {
                // Only a non-null result is cached. While the parameter resolves to no account,
                // every get queries Param again.
                if (this._TTMSPayAbleAccount == null)
                    this._TTMSPayAbleAccount = Param.GetCachedParam<CAccount>("TTMSPayAbleAccountID");
                return this._TTMSPayAbleAccount;
            }
            set
            {
                // A null account is stored as ID 0, which clears the setting.
                Param.SetParam("TTMSPayAbleAccountID", (value != null ? value.ID : 0).ToString());
                this._TTMSPayAbleAccount = value;
            }
        }

        private CAccount _TTMSReciveAbleAccount = null;
        /// <summary>
        /// Receivable counterpart of TTMSPayAbleAccount, with the same caching and the same
        /// 0-for-null storage.
        /// </summary>
        public CAccount TTMSReciveAbleAccount
        {
            get
            {
                if (this._TTMSReciveAbleAccount == null)
                    this._TTMSReciveAbleAccount = Param.GetCachedParam<CAccount>("TTMSReciveAbleAccountID");
                return this._TTMSReciveAbleAccount;
            }
            set
            {
                Param.SetParam("TTMSReciveAbleAccountID", (value != null ? value.ID : 0).ToString());
                this._TTMSReciveAbleAccount = value;
            }
        }


        /// <summary>
        /// Builds the current-period caption: a fixed label, the description of the current
        /// season's ETTMSSeason value, then the year.
        /// </summary>
        public string GetCurrentTTMSYearSeasonTitle()
        {
            return "دوره جاري: "
                + CalrenorOther.GetEnumDescription(typeof(ETTMSSeason), this.CurrentTTMSSesson)
                + " " + CurrentTTMSYear.ToString() + "";
        }

        /// <summary>
        /// The season start is the first day of the year plus three months for each season before
        /// the current one. For year Y and season 3 this is Y/01/01 plus 6 months, giving Y/07/01.
        /// </summary>
        public string GetCurrentTTMSStartDate()
        {

            return CalrenorDateTime.AddMonth(CurrentTTMSYear.ToString() + "/01/01", (CurrentTTMSSesson - 1) * 3);
        }

        /// <summary>
        /// The end is one day before the next season starts. For season 3 that is Y/10/01 minus one
        /// day. Month lengths are left to CalrenorDateTime.AddDay.
        /// </summary>
        public string GetCurrentTTMSEndDate()
        {
            return CalrenorDateTime.AddDay(CalrenorDateTime.AddMonth(GetCurrentTTMSStartDate(), 3), -1);
        }

        /// <summary>
        /// Returns the (start, end) date strings of the season to report on. In the mini version
        /// this is the stored current season. Otherwise it is the season before the one the kernel
        /// reports.
        /// </summary>
        public System.Tuple<string, string> GetSeasonDates()
        {
            string startDate, endDate;
            if (AppConfig.Instance().UseTaxBookMini)
            {
                startDate = Instance().GetCurrentTTMSStartDate();
                endDate = Instance().GetCurrentTTMSEndDate();
            }
            else
            {
                // Takes the first four characters of the kernel year's start date as the year and
                // rebuilds the date from the first day of that year.
                string yearStart = CKernelMgr.Instance().CurrentYear.StartDate.Substring(0, 4) + "/01/01";
                ETTMSSeason season = CKernelMgr.Instance().PreviuseSeassonIndex();
                // The previous season can be Winter of the prior year, so the year start is moved
                // back one year before the months are added.
                if (season == ETTMSSeason.Winter)
                    yearStart = CalrenorDateTime.AddYear(yearStart, -1);
                // Same month arithmetic as GetCurrentTTMSStartDate. A season value of 2 gives the
                // year start plus 3 months, and the end is 3 months later minus one day.
                startDate = CalrenorDateTime.AddMonth(yearStart, ((int)season - 1) * 3);
                endDate = CalrenorDateTime.AddDay(CalrenorDateTime.AddMonth(startDate, 3), -1);
            }
            return Tuple.Create(startDate, endDate);
        }

        /// <summary>
        /// Runs before the schema update. It removes treasury-created TTMS rows (the *Tre types
        /// listed) whose id is not referenced by any pay or receive subject item. It does nothing
        /// when the table is missing or has no such rows.
        /// </summary>
        public static void PreUpdateSchema()
        {
            // Counts first so the delete runs only when there are treasury rows at all. The delete
            // itself further limits the rows to those that no pay or receive subject item
            // references.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "TTMSBase") &&
                    DBOpr.GetRecordCount(HBFactory.Instance().Database, "TTMSBase",
                    @"TTMS_Type in ('PurchaseTre', 'SaleTre', 'RentTre', 'ImportTre', 
                    'ExportTre', 'EstateTre', 'ContractOutTre', 'CTTMSContractInTre')") > 0)
                DBOpr.DoNonQuerySQL(@"delete from TTMSBase where 
                    TTMS_Type in ('PurchaseTre', 'SaleTre', 'RentTre', 'ImportTre', 
                    'ExportTre', 'EstateTre', 'ContractOutTre', 'CTTMSContractInTre') 
                    and
                    id not in (
                        select SubjDocID from paySbjItem 
                        union 
                        select SubjDocID from rcvSbjItem)");
        }

        /// <summary>
        /// Migrates the TTMSBase, TTMSContract and TTMSRental tables from a SubSbID link to a
        /// PersonID link, then moves old log rows to the TaxBook system name. Each table section
        /// runs only while its SubSbID column still exists and ends by dropping that column, so a
        /// section does not run again once it has finished.
        /// </summary>
        public void UpdateSchema()
        {
            // Action definitions are brought up to date before any data migration.
            this.DefineActions();
            //update TTMSBAse portion
            IPersonNode realVendorNode = null;
            IPersonNode legalVendorNode = null;
            IPersonNode realCustomerNode = null;
            IPersonNode legalCustomerNode = null;
            IPersonLeaf personLeaf = null;
            string name = "";
            string cnt = "";

            // Everything in this block depends on SubSbID still being present. The column is
            // dropped at the end of the block.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "TTMSBase", "SubSbID"))
            {

                // Keeps a copy of the old sub-ledger ID in oldSubSbID before SubSbID is dropped.
                // The copy is made only when the column is first added, so a rerun does not
                // overwrite it.
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "TTMSBase", "oldSubSbID"))
                {

                    DBOpr.AddColumn("TTMSBase", "oldSubSbID", "int");
                    DBOpr.DoNonQuerySQL("update t set t.oldSubSbID = t.SubSbID from TTMSBase t ");
                }

                // Only when the Flour system is installed: wheat receipt documents supply the
                // carrier as the person. This runs first, so those rows are not touched by the
                // vendor matching that follows.
                if (AppConfig.Instance().HasSystem("Flour"))
                {
                    //update PersonID field with WheatRcv.CarrierID
                    DBOpr.DoNonQuerySQL(@"update t set t.PersonID = d.CarrierID from TTMSBase t
                    join WheatRcvDoc d on(d.id = t.DocID)
                    where t.SubSbID is not null and t.PersonID is null");
                }
                //update TTMSBase.PersonID with Purchase.VendorID
                DBOpr.DoNonQuerySQL(@"update t set t.PersonID = d.VendorID from TTMSBase t
                    join PurchaseDoc d on(d.id = t.DocID)
                    where t.SubSbID is not null and t.PersonID is null");

                //update TTMSBase.PersonID with Person.ID
                DBOpr.DoNonQuerySQL(@"update t set t.PersonID = p.ID from TTMSBase t
                    join Person p on (t.SubSbID = p.SubSbID)
                    where t.SubSbID is not null and t.PersonID is null and 
                not exists (select p2.id from Person p2 where p2.Person_Type = 'Vendor' 
                and p2.SubSbID=p.SubSbID and p2.id <> p.id)
                and t.TTMS_Type in ('Purchase', 'Import', 'PurchaseTre', 'ImportTre')
                and p.Person_Type = 'Vendor'");

                // Second vendor pass, for sub-ledgers shared by more than one vendor. It chooses
                // the vendor whose SSN equals the sub-ledger's SSN. Only rows still without a
                // PersonID are touched, so rows resolved by the earlier passes keep their match.
                DBOpr.DoNonQuerySQL(@"update t set t.PersonID = p.ID from TTMSBase t
                    join Person p on (t.SubSbID = p.SubSbID)
                    join subsb s on(s.id = p.SubSbID)
                    where t.SubSbID is not null and t.PersonID is null and 
                exists (select p2.id from Person p2 where p2.Person_Type = 'Vendor' 
                and p2.SubSbID=p.SubSbID and p2.id <> p.id)
                and p.SSN = s.SSN 
                and t.TTMS_Type in ('Purchase', 'Import', 'PurchaseTre', 'ImportTre')
                and p.Person_Type = 'Vendor'");

                // Third vendor pass, for shared sub-ledgers: it matches on name instead. A legal
                // person (PersonType 1) matches on company name, and a natural person (0) matches
                // on first name, a space and last name, compared with the sub-ledger name.
                DBOpr.DoNonQuerySQL(
                                  @"update t set t.PersonID = p.ID from TTMSBase t
                    join Person p on (t.SubSbID = p.SubSbID)
                    join subsb s on(s.id = p.SubSbID)
                    where t.SubSbID is not null and t.PersonID is null and 
                exists (select p2.id from Person p2 where p2.Person_Type = 'Vendor' 
                and p2.SubSbID=p.SubSbID and p2.id <> p.id)
                and ((p.PersonType = 1 and s.Name = p.CompanyName) or
                                  (p.PersonType = 0 and s.Name = p.FName + ' ' +  p.LName))
                and t.TTMS_Type in ('Purchase', 'Import', 'PurchaseTre', 'ImportTre')
                and p.Person_Type = 'Vendor'");
                //update TTMSBase.PersonID with SaleDoc.CustomerID
                DBOpr.DoNonQuerySQL(@"update t set t.PersonID = d.CustomerID from TTMSBase t
                    join SaleDoc d on(d.id = t.DocID)
                    where t.SubSbID is not null and t.PersonID is null");
                //update TTMSBase.PersonID with Person.ID
                DBOpr.DoNonQuerySQL(@"update t set t.PersonID = p.ID from TTMSBase t
                    join Person p on (t.SubSbID = p.SubSbID)
                    where t.SubSbID is not null and t.PersonID is null and 
                not exists (select p2.id from Person p2 
                where p2.SubSbID=p.SubSbID and p2.id <> p.id)
                and t.TTMS_Type in ('Sale', 'Export', 'SaleTre', 'ExportTre')
                and p.Person_Type = 'Customer'");

                // Disambiguates shared customer sub-ledgers by SSN. The existence check looks at
                // Customer and FlourCustomer rows, while the person that is linked is filtered by
                // Person_Type 'Vendor'.
                DBOpr.DoNonQuerySQL(@"update t set t.PersonID = p.ID from TTMSBase t
                    join Person p on (t.SubSbID = p.SubSbID)
                    join subsb s on(s.id = p.SubSbID)
                    where t.SubSbID is not null and t.PersonID is null and 
                exists (select p2.id from Person p2 where p2.Person_Type in('Customer', 'FlourCustomer')
                and p2.SubSbID=p.SubSbID and p2.id <> p.id)
                and p.SSN = s.SSN and t.TTMS_Type in ('Sale', 'Export', 'SaleTre', 'ExportTre') and 
                p.Person_Type = 'Vendor'");

                // Name-based counterpart of the SSN pass above, with the same person-type filters
                // and the same legal and natural name rules.
                DBOpr.DoNonQuerySQL(@"update t set t.PersonID = p.ID from TTMSBase t
                    join Person p on (t.SubSbID = p.SubSbID)
                    join subsb s on(s.id = p.SubSbID)
                    where t.SubSbID is not null and t.PersonID is null and 
                exists (select p2.id from Person p2 where p2.Person_Type in('Customer', 'FlourCustomer')
                and p2.SubSbID=p.SubSbID and p2.id <> p.id)
                and ((p.PersonType = 1 and s.Name = p.CompanyName) or
                                (p.PersonType = 0 and s.Name = p.FName + ' ' +  p.LName)) 
                and t.TTMS_Type in ('Sale', 'Export', 'SaleTre', 'ExportTre') and p.Person_Type = 'Vendor'");

                // Any (SubSbID, type) pair still without a person after all the matching passes
                // gets a newly created person. The distinct keeps the loop to one iteration per
                // pair rather than per row.
                ArrayList list = DBOpr.ExecuteQuery(
                    "select distinct t.SubSbID , t.TTMS_Type " +
                    "from TTMSBase t where t.SubSbID is not null and t.PersonID is null ", false);
                // Loaded by ID for each remaining pair. Its name, codes and contact fields seed
                // the new person.
                CSubSb subsb = null;
                foreach (object[] row in list)
                {
                    subsb = CPersistable.Get<CSubSb>(System.Convert.ToInt32(row[0]));
                    // Purchase and import types, including their treasury variants, become
                    // vendors. All other types become customers.
                    if (row[1]?.ToString() is "Purchase" or "PurchaseTre" or "Import" or "ImportTre")
                    {
                        // Legal sub-ledgers go under the legal vendor node and are named by
                        // company name. Natural ones go under the real vendor node with first and
                        // last name.
                        if (subsb.PersonType == ESubSbPersonType.Legal)
                        {
                            if (legalVendorNode == null)
                            {
                                legalVendorNode = setLegalVendorNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<IVendor>().NewLeaf(legalVendorNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<IVendor>().NewBiz(personLeaf);
                            // If a vendor leaf with the same name already exists, the fixed suffix
                            // is appended to the new name, so there are never two vendors with an
                            // identical name from this migration. For example, "Acme" with an
                            // existing "Acme" is saved as "Acme" followed by the suffix.
                            cnt = CPersonMgr.GetFactory<IVendor>().GetLeafList(Condition.Make("{0}.Name", subsb.Name))?.Count > 0 ? " جديد" : "";
                            personLeaf.BizRef.CompanyName = subsb.Name + cnt;
                            personLeaf.Name = subsb.Name + cnt;
                        }
                        else
                        {
                            if (realVendorNode == null)
                            {
                                realVendorNode = setRealVendorNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<IVendor>().NewLeaf(realVendorNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<IVendor>().NewBiz(personLeaf);
                            name = CPersonMgr.GetFactory<IVendor>().GetLeafList(Condition.Make("{0}.Name", subsb.Name))?.Count > 0 ? " جديد" : "";
                            // When the sub-ledger has no first name, the full sub-ledger name is
                            // used as the first name. The suffix goes on the last name and on the
                            // leaf name.
                            personLeaf.BizRef.FName = subsb.FName ?? subsb.Name;
                            personLeaf.BizRef.LName = subsb.LName + name;
                            personLeaf.Name = subsb.Name + name;
                        }
                    }
                    else
                    {
                        // In this section, customers are created without the duplicate-name
                        // suffix.
                        if (subsb.PersonType == ESubSbPersonType.Legal)
                        {
                            if (legalCustomerNode == null)
                            {
                                legalCustomerNode = setLegalCustomerNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<ICustomer>().NewLeaf(legalCustomerNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<ICustomer>().NewBiz(personLeaf);
                            personLeaf.BizRef.CompanyName = subsb.Name;
                            personLeaf.Name = subsb.Name;
                        }
                        else
                        {
                            if (realCustomerNode == null)
                            {
                                realCustomerNode = setRealCustomerNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<ICustomer>().NewLeaf(realCustomerNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<ICustomer>().NewBiz(personLeaf);
                            personLeaf.BizRef.FName = subsb.FName ?? subsb.Name;
                            personLeaf.BizRef.LName = subsb.LName;
                            personLeaf.Name = subsb.Name;
                        }
                    }
                    // Contact and address fields are copied one for one from the sub-ledger,
                    // whichever of the four branches was taken.
                    personLeaf.BizRef.SubSb = subsb;
                    personLeaf.BizRef.Address = subsb.Address;
                    personLeaf.BizRef.City = subsb.City;
                    personLeaf.BizRef.Fax = subsb.Fax;
                    personLeaf.BizRef.Foreign = subsb.Forigen;
                    personLeaf.BizRef.Mobile = subsb.Mobile;
                    personLeaf.BizRef.PostalCode = subsb.PostalCode;
                    // The economic code is kept only if it passes validation for the person type.
                    // Otherwise it is left null.
                    personLeaf.BizRef.EconomicalCode = CBasePerson.ValidateEconomyCode(subsb.EcoCode, personLeaf.PersonType, false) ? subsb.EcoCode : null;

                    // A valid SSN is used only when no existing person already has it. Any other
                    // case, invalid or already in use, gets the entity's ZeroSSN value.
                    if (CBasePerson.ValidateSSN(subsb.SSN, personLeaf.PersonType, false))
                        personLeaf.BizRef.SSN = (CPersistable.GetList<IPerson>(Condition.Make("{0}.SSN", subsb.SSN), false)?.Count == 0) ? subsb.SSN : personLeaf.BizRef.ZeroSSN;
                    else
                        personLeaf.BizRef.SSN = personLeaf.BizRef.ZeroSSN;

                    personLeaf.BizRef.State = subsb.State;
                    personLeaf.BizRef.Tel = subsb.Tel;
                    // Maps the sub-ledger tax type onto the buyer and seller classification codes.
                    // The foreign-person case sets only the buyer code, and any other tax type
                    // leaves both codes at their defaults.
                    if (subsb.IncludeTaxType == ESubsbTaxType.ForeignPerson)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.ForeignPerson;
                    }
                    else if (subsb.IncludeTaxType == ESubsbTaxType.LegalExemption)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.PublicOrganisations;
                        personLeaf.BizRef.HCForoushandeType1Code = EHCForoushandeType1Code.PublicOrganisations;
                    }
                    else if (subsb.IncludeTaxType == ESubsbTaxType.IncludedCapitalGains)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.IndraghNoskhehaSayer;
                        personLeaf.BizRef.HCForoushandeType1Code = EHCForoushandeType1Code.IndraghNoskhehaSayer;
                    }
                    else if (subsb.IncludeTaxType == ESubsbTaxType.JointStock)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.JointStock;
                        personLeaf.BizRef.HCForoushandeType1Code = EHCForoushandeType1Code.JointStock;
                    }
                    // The save must come first, because the update below embeds the new person's
                    // ID.
                    personLeaf.Save();
                    // All rows that share this sub-ledger and type are pointed at the new person in
                    // one statement. The ID is read after Save.
                    DBOpr.DoNonQuerySQL(null, @"update t set t.PersonID = " +
                                              personLeaf.BizRef.ID + " from TTMSBase t where t.SubSbID = " +
                                              row[0]?.ToString() + " and t.TTMS_Type = @p0", row[1]?.ToString());
                }

                // Dropping the column marks this table as migrated and keeps the whole section
                // from running again.
                DBOpr.DoNonQuerySQL("ALTER TABLE TTMSBase DROP COLUMN SubSbID ;");
            }

            ////update TTMSContract portion
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "TTMSContract", "SubSbID"))
            {
                // Same pattern as TTMSBase: back up SubSbID once, match existing persons, create
                // the rest, then drop the column.
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "TTMSContract", "oldSubSbID"))
                {

                    DBOpr.AddColumn("TTMSContract", "oldSubSbID", "int");
                    DBOpr.DoNonQuerySQL("update t set t.oldSubSbID = t.SubSbID from TTMSContract t ");
                }
                // Contract-in rows are linked to the sub-ledger's person only when no other vendor
                // shares that sub-ledger.
                DBOpr.DoNonQuerySQL(
                    @"update t set t.PersonID = p.ID from TTMSContract t
                join Person p on (t.SubSbID = p.SubSbID)
                where t.SubSbID is not null and t.PersonID is null and 
                not exists (select p2.id from Person p2 where p2.Person_Type = 'Vendor' 
                and p2.SubSbID=p.SubSbID and p2.id <> p.id)
                and t.ContractType = " + ((int)ETTMSContractType.ContractIn).ToString());
                // Contract-out rows use the same rule, checked against customers.
                DBOpr.DoNonQuerySQL(
                    @"update t set t.PersonID = p.ID from TTMSContract t
                join Person p on (t.SubSbID = p.SubSbID)
                where t.SubSbID is not null and t.PersonID is null and 
                not exists (select p2.id from Person p2 where p2.Person_Type = 'Customer' 
                and p2.SubSbID=p.SubSbID and p2.id <> p.id)
                and t.ContractType = " + ((int)ETTMSContractType.ContractOut).ToString());

                // Remaining pairs are keyed by SubSbID and contract type. The type decides vendor
                // (contract-in) or customer (any other value).
                ArrayList list = DBOpr.ExecuteQuery(
                    "select distinct t.SubSbID, t.ContractType from TTMSContract t where t.SubSbID is not null and t.PersonID is null ", false);
                CSubSb subsb = null;
                foreach (object[] row in list)
                {
                    subsb = CPersistable.Get<CSubSb>(System.Convert.ToInt32(row[0]));
                    // The contract type comes back as a database value, so both sides are compared
                    // as strings of the enum's integer value.
                    if ((row[1]?.ToString() ?? "") == ((int)ETTMSContractType.ContractIn).ToString())
                    {
                        if (subsb.PersonType == ESubSbPersonType.Legal)
                        {
                            if (legalVendorNode == null)
                            {
                                legalVendorNode = setLegalVendorNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<IVendor>().NewLeaf(legalVendorNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<IVendor>().NewBiz(personLeaf);
                            cnt = CPersonMgr.GetFactory<IVendor>().GetLeafList(Condition.Make("{0}.Name", subsb.Name))?.Count > 0 ? " جديد" : "";
                            personLeaf.BizRef.CompanyName = subsb.Name + cnt;
                            personLeaf.Name = subsb.Name + cnt;
                        }
                        else
                        {
                            if (realVendorNode == null)
                            {
                                realVendorNode = setRealVendorNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<IVendor>().NewLeaf(realVendorNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<IVendor>().NewBiz(personLeaf);
                            name = CPersonMgr.GetFactory<IVendor>().GetLeafList(Condition.Make("{0}.Name", subsb.Name))?.Count > 0 ? " جديد" : "";
                            personLeaf.BizRef.FName = subsb.FName ?? subsb.Name;
                            personLeaf.BizRef.LName = subsb.LName + name;
                            personLeaf.Name = subsb.Name + name;
                        }
                    }
                    else
                    {
                        if (subsb.PersonType == ESubSbPersonType.Legal)
                        {
                            if (legalCustomerNode == null)
                            {
                                legalCustomerNode = setLegalCustomerNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<ICustomer>().NewLeaf(legalCustomerNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<ICustomer>().NewBiz(personLeaf);
                            cnt = CPersonMgr.GetFactory<ICustomer>().GetLeafList(Condition.Make("{0}.Name", subsb.Name))?.Count > 0 ? " جديد" : "";
                            personLeaf.BizRef.CompanyName = subsb.Name + cnt;
                            personLeaf.Name = subsb.Name + cnt;
                        }
                        else
                        {
                            if (realCustomerNode == null)
                            {
                                realCustomerNode = setRealCustomerNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<ICustomer>().NewLeaf(realCustomerNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<ICustomer>().NewBiz(personLeaf);
                            name = CPersonMgr.GetFactory<ICustomer>().GetLeafList(Condition.Make("{0}.Name", subsb.Name))?.Count > 0 ? " جديد" : "";
                            personLeaf.BizRef.FName = subsb.FName ?? subsb.Name;
                            personLeaf.BizRef.LName = subsb.LName + name;
                            personLeaf.Name = subsb.Name + name;
                        }
                    }
                    personLeaf.BizRef.SubSb = subsb;
                    personLeaf.BizRef.Address = subsb.Address;
                    personLeaf.BizRef.City = subsb.City;
                    // Unlike the TTMSBase section, the economic code here is copied without
                    // validation.
                    personLeaf.BizRef.EconomicalCode = subsb.EcoCode;
                    personLeaf.BizRef.Fax = subsb.Fax;
                    personLeaf.BizRef.Foreign = subsb.Forigen;
                    personLeaf.BizRef.Mobile = subsb.Mobile;
                    personLeaf.BizRef.PostalCode = subsb.PostalCode;

                    if (CBasePerson.ValidateSSN(subsb.SSN, personLeaf.PersonType, false))
                        personLeaf.BizRef.SSN = (CPersistable.GetList<IPerson>(Condition.Make("{0}.SSN", subsb.SSN), false)?.Count == 0) ? subsb.SSN : personLeaf.BizRef.ZeroSSN;
                    else
                        personLeaf.BizRef.SSN = personLeaf.BizRef.ZeroSSN;

                    personLeaf.BizRef.State = subsb.State;
                    personLeaf.BizRef.Tel = subsb.Tel;
                    // The person type is set explicitly from the sub-ledger here, which the
                    // TTMSBase section does not do.
                    personLeaf.BizRef.PersonType = subsb.PersonType == ESubSbPersonType.Legal ?
                        EPersonType.Legal : EPersonType.Natural;
                    if (subsb.IncludeTaxType == ESubsbTaxType.ForeignPerson)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.ForeignPerson;
                    }
                    else if (subsb.IncludeTaxType == ESubsbTaxType.LegalExemption)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.PublicOrganisations;
                        personLeaf.BizRef.HCForoushandeType1Code = EHCForoushandeType1Code.PublicOrganisations;
                    }
                    else if (subsb.IncludeTaxType == ESubsbTaxType.IncludedCapitalGains)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.IndraghNoskhehaSayer;
                        personLeaf.BizRef.HCForoushandeType1Code = EHCForoushandeType1Code.IndraghNoskhehaSayer;
                    }
                    else if (subsb.IncludeTaxType == ESubsbTaxType.JointStock)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.JointStock;
                        personLeaf.BizRef.HCForoushandeType1Code = EHCForoushandeType1Code.JointStock;
                    }
                    personLeaf.Save();
                    // This update matches on SubSbID alone. It sets the new person's ID on every
                    // remaining row with that sub-ledger, whatever its contract type.
                    DBOpr.DoNonQuerySQL(@"update t set t.PersonID = " +
                                              personLeaf.BizRef.ID + " from TTMSContract t where t.SubSbID = " +
                                              row[0]?.ToString());
                } // end of fore
                DBOpr.DoNonQuerySQL("ALTER TABLE TTMSContract DROP COLUMN SubSbID ;");
            }

            ////update TTMSRental portion
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "TTMSRental", "SubSbID"))
            {
                // Rental rows: landlords are matched against sub-ledgers with no other vendor, and
                // renters against sub-ledgers with no other customer.
                DBOpr.DoNonQuerySQL(
                    @"update t set t.PersonID = p.ID from TTMSRental t
                join Person p on (t.SubSbID = p.SubSbID)
                where t.SubSbID is not null and t.PersonID is null and 
                not exists (select p2.id from Person p2 where p2.Person_Type = 'Vendor' 
                and p2.SubSbID=p.SubSbID and p2.id <> p.id)
                and t.RentSideType= " + ((int)ECTTMSRentSideType.Landlord).ToString());
                DBOpr.DoNonQuerySQL(
                    @"update t set t.PersonID = p.ID from TTMSRental t
                join Person p on (t.SubSbID = p.SubSbID)
                where t.SubSbID is not null and t.PersonID is null and 
                not exists (select p2.id from Person p2 where p2.Person_Type = 'Customer' 
                and p2.SubSbID=p.SubSbID and p2.id <> p.id)
                and t.RentSideType= " + ((int)ECTTMSRentSideType.Renter).ToString());
                // Remaining rental pairs are keyed by SubSbID and RentSideType. The second column
                // selects the vendor or customer branch below.
                ArrayList list = DBOpr.ExecuteQuery(
                    @"select distinct t.SubSbID, t.RentSideType from TTMSRental t where t.SubSbID is not null and t.PersonID is null ", false);

                CSubSb subsb = null;
                foreach (object[] row in list)
                {
                    subsb = CPersistable.Get<CSubSb>(System.Convert.ToInt32(row[0]));
                    // The rent side value is compared with the integer of
                    // ETTMSContractType.ContractIn to choose the vendor branch. Every other value
                    // falls through to the customer branch.
                    if ((row[1]?.ToString() ?? "") == ((int)ETTMSContractType.ContractIn).ToString())
                    {
                        if (subsb.PersonType == ESubSbPersonType.Legal)
                        {
                            if (legalVendorNode == null)
                            {
                                legalVendorNode = setLegalVendorNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<IVendor>().NewLeaf(legalVendorNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<IVendor>().NewBiz(personLeaf);
                            personLeaf.BizRef.CompanyName = subsb.Name;
                            personLeaf.Name = subsb.Name;
                        }
                        else
                        {
                            if (realVendorNode == null)
                            {
                                realVendorNode = setRealVendorNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<IVendor>().NewLeaf(realVendorNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<IVendor>().NewBiz(personLeaf);
                            personLeaf.BizRef.FName = subsb.FName ?? subsb.Name;
                            personLeaf.BizRef.LName = subsb.LName;
                            personLeaf.Name = subsb.Name;
                        }
                    }
                    else
                    {
                        if (subsb.PersonType == ESubSbPersonType.Legal)
                        {
                            if (legalCustomerNode == null)
                            {
                                legalCustomerNode = setLegalCustomerNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<ICustomer>().NewLeaf(legalCustomerNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<ICustomer>().NewBiz(personLeaf);
                            personLeaf.BizRef.CompanyName = subsb.Name;
                            personLeaf.Name = subsb.Name;
                        }
                        else
                        {
                            if (realCustomerNode == null)
                            {
                                realCustomerNode = setRealCustomerNode();
                            }
                            personLeaf = CPersonMgr.GetFactory<ICustomer>().NewLeaf(realCustomerNode);
                            personLeaf.BizRef = CPersonMgr.GetFactory<ICustomer>().NewBiz(personLeaf);
                            personLeaf.BizRef.FName = subsb.FName ?? subsb.Name;
                            personLeaf.BizRef.LName = subsb.LName;
                            personLeaf.Name = subsb.Name;
                        }
                    }
                    personLeaf.BizRef.SubSb = subsb;
                    personLeaf.BizRef.Address = subsb.Address;
                    personLeaf.BizRef.City = subsb.City;
                    personLeaf.BizRef.EconomicalCode = subsb.EcoCode;
                    personLeaf.BizRef.Fax = subsb.Fax;
                    personLeaf.BizRef.Foreign = subsb.Forigen;
                    personLeaf.BizRef.Mobile = subsb.Mobile;
                    personLeaf.BizRef.PostalCode = subsb.PostalCode;
                    if (CBasePerson.ValidateSSN(subsb.SSN, personLeaf.PersonType, false))
                        personLeaf.BizRef.SSN = (CPersistable.GetList<IPerson>(Condition.Make("{0}.SSN", subsb.SSN), false)?.Count == 0) ? subsb.SSN : personLeaf.BizRef.ZeroSSN;
                    else
                        personLeaf.BizRef.SSN = personLeaf.BizRef.ZeroSSN;

                    personLeaf.BizRef.State = subsb.State;
                    personLeaf.BizRef.Tel = subsb.Tel;
                    personLeaf.BizRef.PersonType = subsb.PersonType == ESubSbPersonType.Legal ?
                        EPersonType.Legal : EPersonType.Natural;
                    if (subsb.IncludeTaxType == ESubsbTaxType.ForeignPerson)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.ForeignPerson;
                    }
                    else if (subsb.IncludeTaxType == ESubsbTaxType.LegalExemption)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.PublicOrganisations;
                        personLeaf.BizRef.HCForoushandeType1Code = EHCForoushandeType1Code.PublicOrganisations;
                    }
                    else if (subsb.IncludeTaxType == ESubsbTaxType.IncludedCapitalGains)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.IndraghNoskhehaSayer;
                        personLeaf.BizRef.HCForoushandeType1Code = EHCForoushandeType1Code.IndraghNoskhehaSayer;
                    }
                    else if (subsb.IncludeTaxType == ESubsbTaxType.JointStock)
                    {
                        personLeaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.JointStock;
                        personLeaf.BizRef.HCForoushandeType1Code = EHCForoushandeType1Code.JointStock;
                    }
                    personLeaf.Save();
                    DBOpr.DoNonQuerySQL(@"update t set t.PersonID = " +
                                              personLeaf.BizRef.ID + " from TTMSRental t where t.SubSbID = " +
                                              row[0]?.ToString());
                } // end of fore
                // Dropping the column marks the rental table as migrated.
                DBOpr.DoNonQuerySQL("ALTER TABLE TTMSRental DROP COLUMN SubSbID ;");
            }

            // update log table
            if (DBOpr.ExecuteQuery(HBFactory.Instance().Database + "Att",
                      "select top 1 ID from  Log where System = 'TaxBook'").Count == 0)
            {
                // These run against the attachment database (the main database name with "Att"
                // appended). They run only while no log row carries the TaxBook system, so the
                // block runs once. Each statement renames one legacy system to TaxBook and gives
                // its rows a document title.
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                      "update l set l.DocTitle = 'TTMS-خريد', l.System = 'TaxBook'  from log l where l.System ='CTTMSPurchase' ");
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                      "update l set l.DocTitle = 'TTMS-فروش', l.System = 'TaxBook'  from log l where l.System ='TTMS' ");
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                      "update l set l.DocTitle = 'TTMS-صادرات', l.System = 'TaxBook' from log l where l.System ='CTTMSExport' ");
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                      "update l set l.DocTitle = 'TTMS-واردات', l.System = 'TaxBook' from log l where l.System ='CTTMSImport' ");
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                      "update l set l.DocTitle = 'TTMS-صورت وضعيت پيمانکاري', l.System = 'TaxBook' from log l where l.System ='CTTMSContractIn' ");
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                      "update l set l.DocTitle = 'TTMS-صورت وضعيت کارفرمايي', l.System = 'TaxBook' from log l where l.System ='CTTMSContractOut' ");
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                      "update l set l.DocTitle = 'TTMS-اجاره', l.System = 'TaxBook' from log l where l.System ='CTTMSRent' ");
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                      "update l set l.DocTitle = 'TTMS-پيش فروش املاک', l.System = 'TaxBook' from log l where l.System ='CTTMSEstateActivity' ");
                // This must run after the renames above, because it filters on System = 'TaxBook'.
                // It treats the log's DocNo as a TTMSBase id and replaces it with the generic
                // document's number and date, through cross-database joins.
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                                    @"
                    update l set l.DocNo = g.DocNo, l.DocDate = g.DocDate
                    from log l join " + HBFactory.Instance().Database + @".dbo.TTMSBase t on (l.DocNo = t.id)
                    join " + HBFactory.Instance().Database + @".dbo.GenericDoc g on (g.id = t.DocID)
                    where System ='TaxBook'");
                // Contract and rental log rows are only renamed. Their DocNo and DocDate are not
                // rewritten, because this follows the DocNo update.
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                      "update Log set System = 'TaxBook' where System ='TTMSContract' ");
                DBOpr.DoNonQuerySQL(HBFactory.Instance().Database + "Att",
                      "update Log set System = 'TaxBook' where System ='CTTMSRental' ");

            }
        }

        /// <summary>
        /// Imports rows from a ledger-style file. Each row's account code picks the TTMS chapter,
        /// and each row is saved in its own generic document. It returns the number saved. A
        /// failure is rethrown as a CException whose message includes how many rows were saved
        /// before it.
        /// </summary>
        public int ImportTTMSBookFromFile(List<object[]> TTMSDate,
            bool debitCreditSameColumn, bool useDefaultGoodTitle, bool useDefaultGoodType)
        {
            // Counts the rows saved so far, so the error message can report how far the import
            // got.
            int count = 0;
            string goodTitle = "";
            ECTTMSGoodType goodType = ECTTMSGoodType.NONE;
            try
            {

                foreach (object[] row in TTMSDate)
                {
                    CTTMSBase ttms;
                    // Column 4 is an account code. The account's TTMS chapter type picks the
                    // concrete TTMS class, and an unknown code throws, which ends the import at
                    // this row.
                    ttms = CTTMSBase.NewTTMS(
                            (ETTMSChapter)(CTree<CAccount>.GetByCode(System.Convert.ToInt64(row[4]))?.TTMSChapterType ?? throw new Exception()));

                    // Only sale and purchase entries get a person, looked up by the sub-ledger
                    // code in column 5. An empty code leaves the person unset.
                    if (ttms is CTTMSSale || ttms is CTTMSPurchase)
                    {
                        if (!CalrenorOther.Empty(row[5]?.ToString() ?? ""))
                        {
                            (ttms as CTTMSTransaction).Person = CPersistable.Get<IPerson>(
                                                                    Condition.MakeNumeric("{0}.SubSb.Code", row[5]?.ToString() ?? ""));
                        }
                    }
                    ttms.BillDate = row[2]?.ToString() ?? "";
                    ttms.BillNo = row[3]?.ToString() ?? "";
                    ttms.Comment = row[9]?.ToString() ?? "";

                    // The amount column depends on the direction: column 8 for sale and export,
                    // column 7 for purchase and import. Other chapters keep their default amount.
                    if (ttms is CTTMSSale || ttms is CTTMSExport)
                        ttms.Amount = row[8].ValDouble();
                    else if (ttms is CTTMSPurchase || ttms is CTTMSImport)
                        ttms.Amount = row[7].ValDouble();

                    // Column 1, when it is a boolean true, asks for tax and toll to be derived
                    // from the amount.
                    if (row[1] is bool && (bool)row[1])
                    {
                        // Fixed rates: 6% tax and 3% toll. An amount of 1,000,000 gives a tax of
                        // 60,000 and a toll of 30,000, and PayTaxToll is set because at least one
                        // of them is positive.
                        ttms.Tax = ttms.Amount * 6 / 100;
                        ttms.Toll = ttms.Amount * 3 / 100;
                        ttms.PayTaxToll = ttms.Tax > 0 || ttms.Toll > 0;
                    }

                    // Default good title and type are applied only to sale and purchase entries,
                    // and only where the row left them empty or NONE.
                    if (ttms is CTTMSSale || ttms is CTTMSPurchase)
                    {
                        if (useDefaultGoodTitle &&
                            CalrenorOther.Empty(ttms.TTMSGoodTitle))
                            ttms.TTMSGoodTitle = goodTitle;

                        if (useDefaultGoodType && ttms.GoodType == ECTTMSGoodType.NONE)
                            ttms.GoodType = goodType;
                    }
                    // Each row is saved under its own new generic document, so one row never
                    // shares a document with another.
                    ttms.GenericDoc = new CGenericDoc();
                    int iDocNo = 0;
                    // The document number is the bill number when it parses as an int. Otherwise
                    // TryParse leaves it 0, so "A-17" becomes document 0.
                    int.TryParse(ttms.BillNo, out iDocNo);
                    ttms.DocNo = iDocNo;
                    // A row without a bill date is dated at the start of the current season.
                    if (!CalrenorOther.Empty(ttms.BillDate))
                    {
                        ttms.DocDate = ttms.BillDate;
                    }
                    else
                    {
                        ttms.DocDate = Instance().GetCurrentTTMSStartDate();
                    }

                    ttms.GenericDoc.TTMSItems.Add(ttms);
                    ttms.GenericDoc.Save();
                    count++;
                }
                return count;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing account or a bad cell, is wrapped with the
                // count of rows saved so far followed by the original message.
                throw new CException("عمليات با خطا مواجه شد " +
                String.Format("تعداد {0} معامله ثبت شد", count) + ex.Message);
            }
        }

        /// <summary>
        /// Imports rows of one fixed TTMS type with a fixed column layout. All configuration checks
        /// run before the loop, so a missing setting stops the import before any row is saved. The
        /// return value and the error wrapping match ImportTTMSBookFromFile.
        /// </summary>
        public int ImportTTMSFromFile(Type xTTMSClassType, List<object[]> TTMSDate,
            bool IsReturned, bool TaxTollInSameColumn,
            bool UseDefaultGoodTitle, bool UseDefaultGoodType)
        {
            int count = 0;
            double deductionPercent = 0l;
            double taxPercent = 0l;
            string goodTitle = "";
            ECTTMSGoodType goodType = ECTTMSGoodType.NONE;
            try
            {

                // With tax and toll in one column, the split ratio comes from the rates in force
                // at the start of the current season.
                if (TaxTollInSameColumn)
                {
                    deductionPercent =
                        CTaxTollRate.GetTaxAndTollPercent(this.GetCurrentTTMSStartDate(), "");
                    taxPercent =
                        CTaxTollRate.GetTaxPercent(this.GetCurrentTTMSStartDate(), "");

                    // Toll rate is the combined rate minus the tax rate. A zero tax rate, or a
                    // combined rate below the tax rate, stops the import, because the split below
                    // divides by the combined rate and relies on that order.
                    double tollPercent = deductionPercent - taxPercent;
                    if (taxPercent == 0 || tollPercent < 0)
                        throw new CException("در تنظيمات در صد ماليات و عوارض را تعيين كنيد");
                }
                // Purchase imports use the purchase default title. Every other type, not only
                // sale, uses the sale default.
                if (UseDefaultGoodTitle)
                {
                    if (xTTMSClassType == typeof(CTTMSPurchase))
                        goodTitle = this.TaxBookDefaultPurchaseGoodTitle;
                    else
                        goodTitle = this.TaxBookDefaultSaleGoodTitle;

                    if (CalrenorOther.Empty(goodTitle))
                        throw new CException("در تنظيمات كالاي پيشفرض را تعيين كنيد");
                }
                if (UseDefaultGoodType)
                {
                    int iGoodType = 0;
                    if (xTTMSClassType == typeof(CTTMSPurchase))
                        iGoodType = this.TaxBookDefaultPurchaseGoodType;
                    else
                        iGoodType = this.TaxBookDefaultSaleGoodType;

                    // Zero means no default good type is configured. Any non-zero value is cast to
                    // ECTTMSGoodType without a range check.
                    if (iGoodType == 0)
                        throw new CException("در تنظيمات گروه كالاي پيشفرض را تعيين كنيد");
                    goodType = (ECTTMSGoodType)iGoodType;

                }

                // Column layout: 3 person name, 6 bill date, 7 bill number, 8 good title, 9 good
                // code, 10 amount, 11 discount, 12 tax or combined tax and toll, 13 toll, 14 other
                // toll.
                foreach (object[] row in TTMSDate)
                {
                    CTTMSBase ttms = CTTMSBase.NewTTMS(xTTMSClassType);

                    // Sale and purchase rows look up the person by exact name. If no person has
                    // that name, the person is left as the lookup returns it.
                    if (xTTMSClassType == typeof(CTTMSSale) ||
                        xTTMSClassType == typeof(CTTMSPurchase))
                    {
                        (ttms as CTTMSTransaction).Person = CPersistable.Get<IPerson>(
                                                         Condition.Make("{0}.Name", row[3]?.ToString()));
                    }
                    // Applies the caller's return flag to every row in the file.
                    ttms.IsReturned = IsReturned;
                    ttms.BillDate = row[6]?.ToString() ?? "";
                    ttms.BillNo = row[7]?.ToString() ?? "";
                    ttms.TTMSGoodTitle = row[8]?.ToString() ?? "";
                    ttms.TTMSGoodCode = row[9]?.ToString() ?? "";
                    ttms.Amount = row[10].ValDouble();
                    ttms.AmountOfDiscount = row[11].ValDouble();

                    if (TaxTollInSameColumn)
                    {
                        double taxAndToll = row[12].ValDouble();
                        // The combined column is split in proportion to the rates, and the tax is
                        // rounded. With a combined rate of 9 and a tax rate of 6, a combined value
                        // of 90 gives tax 60 and toll 30, and any rounding remainder goes to the
                        // toll.
                        ttms.Tax = Math.Round(
                            (taxAndToll * (taxPercent / deductionPercent)).ValDouble());
                        ttms.Toll = taxAndToll - ttms.Tax;
                    }
                    else
                    {
                        ttms.Tax = row[12].ValDouble();
                        ttms.Toll = row[13].ValDouble();
                    }
                    ttms.OtherToll = row[14].ValDouble();
                    // The pay flag depends only on tax and toll. Other toll alone does not set it.
                    ttms.PayTaxToll = ttms.Tax > 0 || ttms.Toll > 0;

                    if (xTTMSClassType == typeof(CTTMSSale) ||
                    xTTMSClassType == typeof(CTTMSPurchase))
                    {
                        if (UseDefaultGoodTitle &&
                            CalrenorOther.Empty(ttms.TTMSGoodTitle))
                            ttms.TTMSGoodTitle = goodTitle;

                        if (UseDefaultGoodType && ttms.GoodType == ECTTMSGoodType.NONE)
                            ttms.GoodType = goodType;
                    }
                    // As in the ledger import: one generic document per row, the document number
                    // parsed from the bill number (0 if not numeric), and the season start as the
                    // date when the bill date is empty.
                    ttms.GenericDoc = new CGenericDoc();
                    int iDocNo = 0;
                    int.TryParse(ttms.BillNo, out iDocNo);
                    ttms.DocNo = iDocNo;
                    if (!CalrenorOther.Empty(ttms.BillDate))
                    {
                        ttms.DocDate = ttms.BillDate;
                    }
                    else
                    {
                        ttms.DocDate = GetCurrentTTMSStartDate();
                    }

                    ttms.GenericDoc.TTMSItems.Add(ttms);
                    ttms.GenericDoc.Save();
                    count++;
                }
                return count;
            }
            catch (Exception ex)
            {
                throw new CException("عمليات با خطا مواجه شد " +
                String.Format("تعداد {0} معامله ثبت شد", count) + ex.Message);
            }

        }

        /// <summary>
        /// Finds or creates the node that holds natural-person customers created by the migration,
        /// using its fixed name as the key. Unlike the other three helpers, it builds a CPersonNode
        /// directly rather than going through the customer factory.
        /// </summary>
        private static IPersonNode setRealCustomerNode()
        {
            string name = "مشتريان حقيقي ايجاد شده توسط حسابداري مالياتي";
            // The lookup is by exact name, so renaming this node in the data makes the next
            // migration run create a new one.
            IPersonNode node = CPersistable.Get<IPersonNode>(Condition.Make("{0}.Name", name));
            if (node == null)
            {
                node = new CPersonNode
                {
                    Name = name,
                    PersonType = EPersonType.Natural
                };
                node.Save();
            }
            return node;
        }

        /// <summary>
        /// Legal-customer counterpart. It creates the node through the customer factory with no
        /// parent and saves it at once.
        /// </summary>
        private static IPersonNode setLegalCustomerNode()
        {
            string name = "مشتريان حقوقي ايجاد شده توسط حسابداري مالياتي";
            IPersonNode node = CPersistable.Get<IPersonNode>(Condition.Make("{0}.Name", name));
            if (node == null)
            {
                node = CPersonMgr.GetFactory<ICustomer>().NewNode(null);
                node.Name = name;
                node.PersonType = EPersonType.Legal;
                node.Save();
            }
            return node;
        }

        /// <summary>
        /// Finds or creates the node for natural-person vendors created by the migration, through
        /// the vendor factory.
        /// </summary>
        private static IPersonNode setRealVendorNode()
        {
            string name = "فروشندگان حقيقي ايجاد شده توسط حسابداري مالياتي";
            IPersonNode node = CPersistable.Get<IPersonNode>(Condition.Make(
                "{0}.Name", name));
            if (node == null)
            {
                node = CPersonMgr.GetFactory<IVendor>().NewNode(null);
                node.Name = name;
                node.PersonType = EPersonType.Natural;
                node.Save();
            }
            return node;
        }

        /// <summary>
        /// Finds or creates the node for legal-person vendors created by the migration, through the
        /// vendor factory.
        /// </summary>
        private static IPersonNode setLegalVendorNode()
        {
            string name = "فروشندگان حقوقي ايجاد شده توسط حسابداري مالياتي";
            IPersonNode node = CPersistable.Get<IPersonNode>(Condition.Make("{0}.Name", name));
            if (node == null)
            {
                node = CPersonMgr.GetFactory<IVendor>().NewNode(null);
                node.Name = name;
                node.PersonType = EPersonType.Legal;
                node.Save();
            }
            return node;
        }

        /// <summary>
        /// Renames the legacy TTMS action and subsystem to TAXBOOK first, so the CreateAction calls
        /// below find the existing root rather than adding a second one. It then builds the action
        /// tree: a root with base-info, operation and report groups, and their pages and
        /// permissions.
        /// </summary>
        void DefineActions()
        {
            DBOpr.DoNonQuerySQL("update action set [name]='TAXBOOK' , [Caption]='حسابداري مالياتي' where [name]='TTMS'");
            DBOpr.DoNonQuerySQL("update action set [SubSystem]='TAXBOOK'  where [SubSystem]='TTMS'");

            // Creates the admin role for the TAXBOOK subsystem before any actions are defined
            // under it.
            AccessMgr.Instance().CreateAdminRole("TAXBOOK", "حسابداري مالياتي".Translate());

            AccessMgr mgr = AccessMgr.Instance();
            // The parent argument links each action to its group. The root has no parent, and the
            // three groups hang from it.
            CAction taxbook = mgr.CreateAction("TAXBOOK", "TAXBOOK", "حسابداري مالياتي".Translate(), null);

            CAction taxbookbase = mgr.CreateAction("TAXBOOK", "TTMS_BASEINFO", "اطلاعات پايه".Translate(), taxbook);
            CAction taxbookop = mgr.CreateAction("TAXBOOK", "TTMS_OPERATION", "عمليات".Translate(), taxbook);
            CAction taxbookreport = mgr.CreateAction("TAXBOOK", "TTMS_REPORT", "گزارشات".Translate(), taxbook, true);

            // Each base-info page gets edit and view children. The person page also gets a merge
            // child.
            CAction TTMSContractPage = mgr.CreateAction("TAXBOOK", "TTMS_CONTRACT", "قرارداد پيمانكاري/كارفرمايي".Translate(), taxbookbase);
            mgr.CreateAction("TAXBOOK", "INSERT_TTMSCONTRACT", "ويرايش ".Translate(), TTMSContractPage, true);
            mgr.CreateAction("TAXBOOK", "VIEW_TTMSCONTRACT", "مشاهده ".Translate(), TTMSContractPage, true);

            CAction TTMSRentalPage = mgr.CreateAction("TAXBOOK", "TTMS_RENTAL", "اجاره نامه".Translate(), taxbookbase);
            mgr.CreateAction("TAXBOOK", "INSERT_RENTAL", "ويرايش ".Translate(), TTMSRentalPage, true);
            mgr.CreateAction("TAXBOOK", "VIEW_RENTAL", "مشاهده ".Translate(), TTMSRentalPage, true);

            CAction TTMSPersonPage = mgr.CreateAction("TAXBOOK", "TTMS_PERSON", "اشخاص".Translate(), taxbookbase);
            mgr.CreateAction("TAXBOOK", "INSERT_TTMS_PERSON", "ويرايش ".Translate(), TTMSPersonPage, true);
            mgr.CreateAction("TAXBOOK", "VIEW_TTMS_PERSON", "مشاهده ".Translate(), TTMSPersonPage, true);
            mgr.CreateAction("TAXBOOK", "MERGE_TTMS_PERSON", "تلفيق ".Translate(), TTMSPersonPage, true);

            // One operation action per TTMS chapter handled by NewTTMS.
            mgr.CreateAction("TAXBOOK", "TTMS_OPERATION_EDIT_PURCHASE", "خريد ".Translate(), taxbookop, true);
            mgr.CreateAction("TAXBOOK", "TTMS_OPERATION_EDIT_SALE", "فروش".Translate(), taxbookop, true);
            mgr.CreateAction("TAXBOOK", "TTMS_OPERATION_EDIT_EXPORT", "صادرات".Translate(), taxbookop, true);
            mgr.CreateAction("TAXBOOK", "TTMS_OPERATION_EDIT_IMPORT", "واردات".Translate(), taxbookop, true);
            mgr.CreateAction("TAXBOOK", "TTMS_OPERATION_EDIT_CONTRACTIN", "پيمانكاري".Translate(), taxbookop, true);
            mgr.CreateAction("TAXBOOK", "TTMS_OPERATION_EDIT_CONTRACTOUT", "كارفرمايي".Translate(), taxbookop, true);
            mgr.CreateAction("TAXBOOK", "TTMS_OPERATION_EDIT_RENT", "اجاره".Translate(), taxbookop, true);
            mgr.CreateAction("TAXBOOK", "TTMS_OPERATION_EDIT_ESTATE_ACTIVITY", "پيش فروش ساختمان".Translate(), taxbookop, true);

            // Report actions sit under the report group.
            mgr.CreateAction("TAXBOOK", "TTMS_REPORT_DEFEND_ACCOUNT", "گزارش ثبت هاي مالي فاقد معاملات فصلي".Translate(), taxbookreport, true);
            mgr.CreateAction("TAXBOOK", "TTMS_REPORT_DEFEND_SUBSB", "گزارش اشخاص با اطلاعات ناقص".Translate(), taxbookreport, true);
            mgr.CreateAction("TAXBOOK", "TTMS_REPORT_DEFEND_INFO", "گزارش اطلاعات ناقص".Translate(), taxbookreport, true);
            mgr.CreateAction("TAXBOOK", "TTMS_REPORT_SEASON_TAX", "گزارش معاملات فصلي".Translate(), taxbookreport, true);

        }

        /// <summary>
        /// Attaches a new TTMS entry of the chapter's class to the journal item and sets its use
        /// type. A chapter not listed leaves the item unchanged.
        /// </summary>
        public void NewTTMS(ref CJournalItem jItem, ETTMSChapter chapter)
        {
            switch (chapter)
            {
                case ETTMSChapter.Contractor:
                    // Contractor and employer entries use the contract use types.
                    jItem.TTMSUseType = ETTMSJournalItemsUseType.CTTMSContractIn;    //پرداختهاي متعلق به قرارداد
                    jItem.TTMS = CTTMSContractIn.NewTTMS();
                    break;
                case ETTMSChapter.Employer:
                    jItem.TTMSUseType = ETTMSJournalItemsUseType.CTTMSContractOut;    //پرداختهاي متعلق به قرارداد
                    jItem.TTMS = CTTMSContractOut.NewTTMS();
                    break;
                case ETTMSChapter.Purchase:
                    jItem.TTMSUseType = ETTMSJournalItemsUseType.Purchase;      //خريد
                    // Purchase and sale pass true to their factories. The other chapters call
                    // NewTTMS without arguments.
                    jItem.TTMS = CTTMSPurchase.NewTTMS(true);
                    break;
                case ETTMSChapter.Sale:
                    jItem.TTMSUseType = ETTMSJournalItemsUseType.Sale;          // فروش
                    jItem.TTMS = CTTMSSale.NewTTMS(true);
                    break;
                // Export shares the Sale use type, and import shares the Purchase use type, while
                // each keeps its own TTMS class.
                case ETTMSChapter.Export:
                    jItem.TTMSUseType = ETTMSJournalItemsUseType.Sale;          // فروش
                    jItem.TTMS = CTTMSExport.NewTTMS();
                    break;
                case ETTMSChapter.Import:
                    jItem.TTMSUseType = ETTMSJournalItemsUseType.Purchase;      //خريد
                    jItem.TTMS = CTTMSImport.NewTTMS();
                    break;
                case ETTMSChapter.Rent:
                    jItem.TTMSUseType = ETTMSJournalItemsUseType.CTTMSRent;     // اجاره
                    jItem.TTMS = CTTMSRent.NewTTMS();
                    break;
                case ETTMSChapter.Estate:
                    jItem.TTMSUseType = ETTMSJournalItemsUseType.CTTMSSeasonActivity;     // پيش فروش
                    jItem.TTMS = CTTMSEstateActivity.NewTTMS();
                    break;
            }
        }

        /// <summary>
        /// Links a TTMS entry to a person through its sub-ledger, but only when exactly one
        /// candidate person is found. Zero or several matches leave the current person as it is.
        /// </summary>
        public void SetTTMSPerson(CTTMSBase ttms, CSubSb subsb)
        {
            // Does nothing when either argument is null or when the book manager is set to skip
            // this matching.
            if (ttms != null && subsb != null && !CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
            {
                IList<IPerson> lst = null;
                // Sale and export chapters search customers, and purchase and import chapters
                // search vendors, in each case by SubSb equal to the given sub-ledger ID. Other
                // chapters, apart from Estate, leave the list null, so no person is set.
                if (ttms.TTMSChapterType == ETTMSChapter.Sale ||
                    ttms.TTMSChapterType == ETTMSChapter.Export
                )
                {
                    lst = CPersonMgr.GetFactory<ICustomer>().
                                    GetBizList("{0}.SubSb=" + subsb.ID.ToString())
                                    .Cast<IPerson>().ToList();
                }
                else
                    if (ttms.TTMSChapterType == ETTMSChapter.Purchase ||
                        ttms.TTMSChapterType == ETTMSChapter.Import)
                {
                    lst = CPersonMgr.GetFactory<IVendor>().
                                GetBizList("{0}.SubSb=" + subsb.ID.ToString())
                                .Cast<IPerson>().ToList();
                }
                else if (ttms.TTMSChapterType == ETTMSChapter.Estate)
                {
                    // For the Estate chapter, persons are queried by ID equal to the sub-ledger's
                    // ID rather than by their SubSb link.
                    lst = CPersistable.GetList<IPerson>(".ID=" + subsb.ID.ToString(), false);
                }

                // A single match is required, so a sub-ledger shared by two customers is never
                // resolved here.
                if (lst != null && lst.Count == 1)
                {
                    ttms.Person = lst.First();
                }
            }
        }

        // Copy Source SubSb tax and commercial information to destination SubSb
        public void CopySubSbTTMSInformation(int SourceSubSbID, int[] DestinationID)
        {
            // One session covers the source load and every destination save, so the copies commit
            // together.
            DBSession session = new DBSession(false, true);
            try
            {
                CSubSb sourceSubSb = CTree<CSubSb>.Get(session, SourceSubSbID);
                // If the source ID does not exist, the method returns before any change. The
                // finally block still closes the session, without a commit.
                if (sourceSubSb == null) return;

                IList<CSubSb> lst = CPersistable
                                    .GetList<CSubSb>(Condition.MakeInNumeric("{0}.ID", DestinationID), false);
                // An empty or unmatched destination list also returns without a commit.
                if (lst == null || lst.Count == 0) return;

                foreach (CSubSb subSb in lst)
                {
                    subSb.IncludeTaxType = sourceSubSb.IncludeTaxType;
                    subSb.PersonType = sourceSubSb.PersonType;
                    subSb.Address = sourceSubSb.Address;
                    subSb.City = sourceSubSb.City;
                    subSb.EcoCode = sourceSubSb.EcoCode;
                    subSb.Fax = sourceSubSb.Fax;
                    subSb.Forigen = sourceSubSb.Forigen;
                    subSb.PostalCode = sourceSubSb.PostalCode;
                    subSb.SSN = sourceSubSb.SSN;
                    subSb.State = sourceSubSb.State;
                    subSb.Tel = sourceSubSb.Tel;

                    // Saved through the shared session. Nothing is committed until every
                    // destination has been saved.
                    subSb.Save(session);
                }
                // Commit is reached only if every save succeeded. An exception skips it and goes
                // straight to Close.
                session.Commit();
            }
            finally
            {
                // Always closes the session, whether the method committed, returned early or
                // threw.
                session.Close();
            }
        }

        /// <summary>
        /// Invoice caption from the InvoiceTitle parameter. When the parameter is empty, it falls
        /// back to the translated default.
        /// </summary>
        public static string InvoiceTitle
        {
            get
            {
                string invoiceTitle = Param.GetParam("InvoiceTitle");

                return !CalrenorOther.Empty(invoiceTitle) ? invoiceTitle : "فاكتور فروش".Translate();
            }
        }

        /// <summary>
        /// Fills the TTMSAccounts delegates that posting code calls to find its accounts. Each
        /// delegate reads the setting when it is called, not at install time, so later changes to a
        /// setting take effect without reinstalling the delegates.
        /// </summary>
        static void setActionAccounts()
        {
            // Discount, tax, toll and other-toll accounts are passed straight through from the
            // sale, purchase and person managers, without a null check here.
            TTMSAccounts.GetSaleDiscountAccount = delegate
            {
                return CSaleMgr.SaleDiscountAccount;
            };
            TTMSAccounts.GetPurchaseDiscountAccount = delegate
            {
                return CPurchaseMgr.PurchaseDiscountAccount;
            };
            TTMSAccounts.GetTaxDebitAccount = delegate
            {
                return CPersonMgr.Instance().TaxDebitAccount;
            };
            TTMSAccounts.GetTaxCreditAccount = delegate
            {
                return CPersonMgr.Instance().TaxCreditAccount;
            };
            TTMSAccounts.GetTollDebitAccount = delegate
            {
                return CPersonMgr.Instance().TollDebitAccount;
            };
            TTMSAccounts.GetTollCreditAccount = delegate
            {
                return CPersonMgr.Instance().TollCreditAccount;
            };

            TTMSAccounts.GetOtherTollDebitAccount = delegate
            {
                return CPersonMgr.Instance().OtherTollDebitAccount;
            };
            TTMSAccounts.GetOtherTollCreditAccount = delegate
            {
                return CPersonMgr.Instance().OtherTollCreditAccount;
            };
            // Contract-in accounts are installed only when the separate contract module is off,
            // the same condition used for registering the contract-in treasury subject.
            if (!AppConfig.Instance().UseContract)
            {
                // Each contract delegate reads its account through the caller's session and throws
                // a translated message naming the missing setting. The posting fails instead of
                // continuing without an account.
                TTMSAccounts.GetContractInInsureAccount = delegate (ISession s)
                {
                    CAccount acc = Param.GetCachedParam<CAccount>(s, "ContractInInsureAccountID");
                    if (acc == null)
                        throw new Exception("در تنظيمات حساب بيمه پيمانكاري را مشخص نماييد.".Translate());

                    return acc;
                };
                TTMSAccounts.GetContractPreRcvAccount = delegate (ISession s)
                {
                    CAccount acc = Param.GetCachedParam<CAccount>(s, "ContractPreRcvAccountID");
                    if (acc == null)
                        throw new Exception("در تنظيمات حساب پيش دريافت پيمان را مشخص نماييد.".Translate());

                    return acc;
                };
                TTMSAccounts.GetContractInPerformanceAccount = delegate (ISession s)
                {
                    CAccount acc = Param.GetCachedParam<CAccount>(s, "ContractInPerformanceAccountID");
                    if (acc == null)
                        throw new Exception("در تنظيمات حساب حسن انجام كار پيمانكاري را مشخص نماييد.".Translate());

                    return acc;
                };
                TTMSAccounts.GetContractInAlalhasabAccount = delegate (ISession s)
                {
                    CAccount acc = Param.GetCachedParam<CAccount>(s, "ContractInAlalhasabAccountID");
                    if (acc == null)
                        throw new Exception("در تنظيمات حساب علي الحساب پيمانكاري را مشخص نماييد.".Translate());

                    return acc;
                };
                TTMSAccounts.GetContractInOtherDeductionsAccount = delegate (ISession s)
                {
                    CAccount acc = Param.GetCachedParam<CAccount>(s, "ContractInOtherDeductionsAccountID");
                    if (acc == null)
                        throw new Exception("در تنظيمات حساب ساير كسورات پيمانكاري را مشخص نماييد.".Translate());

                    return acc;
                };

            }
            // Contract-out accounts are always installed, and they follow the same read-and-throw
            // rule.
            TTMSAccounts.GetContractOutInsureAccount = delegate (ISession s)
            {
                CAccount acc = Param.GetCachedParam<CAccount>(s, "ContractOutInsureAccountID");
                if (acc == null)
                    throw new Exception("در تنظيمات حساب بيمه كارفرمايي را مشخص نماييد.".Translate());

                return acc;
            };
            TTMSAccounts.GetContractPrePayAccount = delegate (ISession s)
            {
                CAccount acc = Param.GetCachedParam<CAccount>(s, "ContractPrePayAccountID");
                if (acc == null)
                    throw new Exception("در تنظيمات حساب پيش پرداخت پيمان را مشخص نماييد.".Translate());

                return acc;
            };
            TTMSAccounts.GetContractOutPerformanceAccount = delegate (ISession s)
            {
                CAccount acc = Param.GetCachedParam<CAccount>(s, "ContractOutPerformanceAccountID");
                if (acc == null)
                    throw new Exception("در تنظيمات حساب حسن انجام كار كارفرمايي را مشخص نماييد.".Translate());

                return acc;
            };
            TTMSAccounts.GetContractOutAlalhasabAccount = delegate (ISession s)
            {
                CAccount acc = Param.GetCachedParam<CAccount>(s, "ContractOutAlalhasabAccountID");
                if (acc == null)
                    throw new Exception("در تنظيمات حساب علي الحساب كارفرمايي را مشخص نماييد.".Translate());

                return acc;
            };
            TTMSAccounts.GetContractOutOtherDeductionsAccount = delegate (ISession s)
            {
                CAccount acc = Param.GetCachedParam<CAccount>(s, "ContractOutOtherDeductionsAccountID");
                if (acc == null)
                    throw new Exception("در تنظيمات حساب ساير كسورات كارفرمايي را مشخص نماييد.".Translate());

                return acc;
            };
            // Rent tax-deduction accounts take no session. They read through the cached Param
            // lookup and throw the same way when the setting is unset.
            TTMSAccounts.GetDebitRentTaxDeductionAccount = delegate
            {
                CAccount acc = Param.GetCachedParam<CAccount>("DebitRentTaxDeductionAccountID");
                if (acc == null)
                    throw new Exception("در تنظيمات حساب بدهكار مكسوره اجاره را مشخص نماييد.".Translate());

                return acc;
            };
            TTMSAccounts.GetCreditRentTaxDeductionAccount = delegate
            {
                CAccount acc = Param.GetCachedParam<CAccount>("CreditRentTaxDeductionAccountID");
                if (acc == null)
                    throw new Exception("در تنظيمات حساب بستانكار مكسوره اجاره را مشخص نماييد.".Translate());

                return acc;
            };

        }
    }
}
