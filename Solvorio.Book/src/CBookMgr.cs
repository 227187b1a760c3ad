/*
 * Central manager for accounting journals. It registers the journal document type, with its number
 * and date factory, and the report footer, and it migrates old Journal and JournalItem columns
 * before a schema update. It also builds the access-action tree and reads the book parameters.
 * Journals are created, listed, renumbered and filled with closing or temp-account balances. The
 * callers own the returned journals and sessions and commit them. Most journal operations go
 * through GetNewJournal, so new journals get a number and date from the kernel before any items
 * are added.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Resource;
using Solvorio.Tree;
using Stimulsoft.Report;
using System;
using System.Collections;
using System.Collections.Generic;
using ESystemLevel = Solvorio.Common.AppConfig.ECalrenorSystemLevel;

namespace Solvorio.Book
{

    #region CBookMgr
    public partial class CBookMgr
    {
        #region Variables
        private static CBookMgr instance;

        #endregion Variables

        #region Access Functions

        /// <summary>
        /// Returns the instance of a singliton object
        /// </summary>
        public static CBookMgr Instance()
        {
            // A cached instance is returned at once; only the first call reaches the lock and the
            // protected constructor, which performs the registrations.
            if (instance != null)
            {
                return instance;
            }

            lock (CalrenorOther.CalrenorLockObject)
            {
                return instance = new CBookMgr();
            }
        }

        #endregion Access Functions

        #region Constructors and Initialization

        /// <summary>
        /// Constructor of CBookMgr
        /// </summary>
        protected CBookMgr()
        {
            // Registers the journal document with a factory that calls GetNewJournal with default
            // arguments, so the kernel can create numbered, dated journals.
            CKernelMgr.Instance().RegisterDocInfo(new CJournal(),
                () => GetNewJournal());
            RegisterReportFooter();
            // The currency-rate document is registered only when the kernel flag for currency-rate
            // ledger postings is set.
            if (CKernelMgr.Instance().CurrencyRateChangeGenld)
            {
                CKernelMgr.Instance().RegisterDocInfo(
                    () => new CCurrencyRate());
            }
        }
        #endregion Constructors and Initialization

        #region Report Footers
        public void RegisterReportFooter()
        {
            // Uses the level-dependent JournalTitle, a translated signature line and the generic
            // footer items bound to "Journal.GenericDoc", laid out as rows.
            CReportFooter.Register("BOOK", "RptJournal", JournalTitle, "حسابدار                                                       مدير مالي".Translate(),
                CReportFooter.GeneralFooterItems("Journal.GenericDoc"), "", EReportFooterLocation.Rows);
        }
        #endregion Report Footers

        #region Backward Compatibility

        /// <summary>
        /// Static and independent of the singleton. It drops the Journal constraints, then adds
        /// each missing column once, guarded by a check that the field exists.
        /// </summary>
        public static void PreUpdateSchema()
        {
            //change Journal table constraints
            DBOpr.DropConstraints(HBFactory.Instance().Database, "Journal");
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Journal", "Amount"))
            {
                // Amount is filled with the larger of the credit and debit sums over the GenLdItem
                // rows whose DocID is the journal, or 0 when it has none. For example, credits of
                // 1200 and debits of 1000 store 1200.
                DBOpr.AddColumn("Journal", "Amount", "float");
                DBOpr.DoNonQuerySQL("UPDATE Journal SET Amount = " +
                    "(SELECT ISNULL(case when SUM(gi.Credit) > SUM(gi.Debit) THEN SUM(gi.Credit) ELSE SUM(gi.Debit) END,0) " +
                    "FROM GenLdItem gi WHERE gi.DocID = Journal.id)");
            }

            // Runs only when both base-currency columns are absent. The backfill below runs only
            // if both columns were added.
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "JournalItem", "BaseCurrencyCredit") &&
                !DBOpr.FieldExist(HBFactory.Instance().Database, "JournalItem", "BaseCurrencyDebit"))
            {
                if (DBOpr.AddColumn("JournalItem", "BaseCurrencyDebit", "float") &&
                    DBOpr.AddColumn("JournalItem", "BaseCurrencyCredit", "float"))
                {
                    int baseCurrencyType = (int)CKernelMgr.Instance().BaseCurrencyType;
                    // Only items in a foreign currency are loaded here; rows in the base currency
                    // or with currency 0 are handled by the bulk update afterwards.
                    var list = CPersistable.GetList<CJournalItem>($"{{0}}.CurrentCurrency NOT IN ({baseCurrencyType},0)", false);
                    foreach (var item in list)
                    {
                        // Each item is converted and saved on its own, so one failure shows an
                        // alert and the loop goes on with the rest.
                        try
                        {
                            item.CalcBaseCurrencyCredit();
                            item.CalcBaseCurrencyDebit();
                            item.Save();
                        }
                        catch (Exception ex)
                        {
                            CMessengerMgr.Instance().ShowAlert(
                                ex.ToString().Translate(), AlertCloseOptions.Quick);
                        }
                    }
                    // Base-currency and unspecified-currency rows need no conversion, so their
                    // amounts are copied as they are. This set does not overlap the rows the loop
                    // handled.
                    DBOpr.DoNonQuerySQL("UPDATE JournalItem SET BaseCurrencyCredit=Credit, BaseCurrencyDebit=Debit " +
                        $"WHERE CurrentCurrency in ({baseCurrencyType},0)");
                }
            }

        }

        /// <summary>
        /// Rebuilds the access actions each time the schema is updated.
        /// </summary>
        public void UpdateSchema()
        {
            DefineActions();
        }
        #endregion Backward Compatibility

        #region Params
        public static ParamConfig[] GetParams()
        {
            // Four parameters, each with a key, a translated caption and, for three of them, a
            // default value. The IgnoreMatchTTMSPersonSubsb default is "0", which reads as false.
            return [new ParamConfig("JournalTitle", "عنوان ثبت مالي", "",
                        "ثبت مالي".Translate()),
                    new ParamConfig("JournalsTitle", "عنوان ثبت هاي مالي", "",
                        "ثبت‌هاي مالي".Translate()),
                    new ParamConfig("IgnoreMatchTTMSPersonSubsb",
                        "در سطر ثبت مالياتي حاوي اطلاعات مالياتي از روي تفصيلي شخص مرتبط تنظيم نشود",
                        "", "0"),
                    new ParamConfig("PreventConfirmEmptyTTMS",
                        "پيشگيري از تاييد ثبت مالي فاقد اطلاعات مالياتي")
                    ];
        }

        public string JournalTitle
        {
            get
            {
                // The title depends only on the system level: levels above Small get the first
                // title, and all others get the second.
                if (AppConfig.Instance().SystemLevel > ESystemLevel.Small)
                {
                    return "ثبت مالي".Translate();
                }
                else
                {
                    return "سند حسابداري".Translate();
                }
            }
        }

        public string JournalsTitle
        {
            get
            {
                // Same level rule as JournalTitle, using the plural titles.
                if (AppConfig.Instance().SystemLevel > ESystemLevel.Small)
                {
                    return "ثبت‌هاي مالي".Translate();
                }
                else
                {
                    return "اسناد حسابداري".Translate();
                }
            }
        }

        public bool IgnoreMatchTTMSPersonSubsb
        {
            // Any stored integer greater than 0 counts as enabled.
            get => Param.GetIntParam("IgnoreMatchTTMSPersonSubsb") > 0;
        }

        public bool PreventConfirmEmptyTTMS
        {
            get => Param.GetIntParam("PreventConfirmEmptyTTMS") > 0;
            // Stores "1" or "0", which the getter reads back through its greater-than-zero test.
            set => Param.SetParam("PreventConfirmEmptyTTMS", value ? "1" : "0");
        }

        #endregion
        #region Actions

        /// <summary>
        /// Builds the permission tree. Small installations get a reduced tree and return early,
        /// while larger ones get the full BOOK tree with an admin role.
        /// </summary>
        private void DefineActions()
        {
            AccessMgr a = AccessMgr.Instance();
            CAction appSan, appBook, appJournal, appBookTools, appManualMenu;

            // Below the Middle level, the tree root uses the CHABOK or ASAN tag, chosen by the
            // UseChabok setting, and only view, insert, edit and delete actions are created.
            if (AppConfig.Instance().SystemLevel < ESystemLevel.Middle)
            {
                string tag = (AppConfig.Instance().UseChabok ? "CHABOK" : "ASAN");
                string title = AppConfig.Instance().UseChabok ? "چابک".Translate() : "ئاسان".Translate();

                appSan = a.CreateAction(tag, tag, title, null, false,"");
                appBook = a.CreateAction(tag, tag + "_BASEINFO", "تعاريف".Translate(), appSan, false, "");
                // The JOURNAL node is attached to the node created on this line, since appBook is
                // overwritten here.
                appBook = a.CreateAction(tag, tag + "_BOOK", "حسابداري".Translate(), appSan, false, "");
                appJournal = a.CreateAction(tag, "JOURNAL", "سند حسابداري".Translate(), appBook, false, "");
                a.CreateAction(tag, "VIEW_Journal", "مشاهده ".Translate() + "سند حسابداري".Translate(), appJournal, true, "");
                a.CreateAction(tag, "INS_Journal", "صدور ".Translate() + "سند حسابداري".Translate(), appJournal, true, "");
                a.CreateAction(tag, "EDIT_Journal", "اصلاح ".Translate() + "سند حسابداري".Translate(), appJournal, true, "");
                a.CreateAction(tag, "DEL_Journal", "حذف ".Translate() + "سند حسابداري".Translate(), appJournal, true, "");
                return;
            }
            // Full tree: the admin role, the BOOK root, an operations node, tool actions, and the
            // journal menu with its per-operation actions.
            a.CreateAdminRole("BOOK", "حسابداري".Translate());

            appSan = a.CreateAction("BOOK", "BOOK", "حسابداري".Translate(), null);
            appBookTools = a.CreateAction("BOOK", "BOOK_OPR", "عمليات".Translate(), appSan);
           
            a.CreateAction("BOOK", "BOOK_CHANGEGENLDACCOUNTS",
                    "تغيير حسابها در".Translate() + " " + JournalsTitle, appBookTools, true);

            a.CreateAction("BOOK", "BOOK_REARRANGEDOCNO",
                    "مرتب سازي شماره رويدادها".Translate(), appBookTools, true);
            
            appManualMenu = a.CreateAction("BOOK", "JOURNAL", JournalsTitle, appBookTools);
            {
                // Deletes any existing action named "VEIW_Journal" before VIEW_Journal is created;
                // when there is none, nothing is deleted.
                var oldViewAction = CAction.GetByName("VEIW_Journal", null);
                oldViewAction?.Delete();

                // These four calls pass an extra "!" argument before the title, which the confirm
                // and copy actions below do not pass.
                a.CreateAction("BOOK", "VIEW_Journal", "!", "مشاهده ".Translate() + JournalTitle, appManualMenu, true);
                a.CreateAction("BOOK", "INS_Journal", "!", "صدور ".Translate() + JournalTitle, appManualMenu, true);
                a.CreateAction("BOOK", "EDIT_Journal", "!", "اصلاح ".Translate() + JournalTitle, appManualMenu, true);
                a.CreateAction("BOOK", "DEL_Journal", "!", "حذف ".Translate() + JournalTitle, appManualMenu, true);
                a.CreateAction("BOOK", "CONFIRM_Journal", "تاييد ".Translate() + JournalTitle, appManualMenu, true);
                a.CreateAction("BOOK", "COPY_Journal", "كپي ".Translate() + JournalTitle, appManualMenu, true);
            }
            a.CreateAction("BOOK", "IMPORT_EXPORT_GENLDITEMS",
                    "انتقال و خواندن اسناد از طريق فايل".Translate(), appBookTools, true);
        }

        #endregion Actions

        #region JOURNAL Functions

        /// <summary>
        /// Returns list of journals according to given conditions
        /// </summary>
        public static IList GetJournals(string xStartDate, string xEndDate,
            int xStartNo, int xEndNo, int xDocStatus)
        {
            // Every filter is optional. An empty date bound, a number of 0 or a status of 0 or
            // less adds no condition.
            string cnd = "";
            cnd = "";
            cnd = Condition.Merge(cnd, Condition.Make("j.GenericDoc.DocDate",
                xStartDate, xEndDate));
            if (xStartNo != 0)
                cnd = Condition.Merge(cnd, "j.GenericDoc.DocNo>=" + xStartNo.ToString());
            if (xEndNo != 0)
                cnd = Condition.Merge(cnd, "j.GenericDoc.DocNo<=" + xEndNo.ToString());
            if (xDocStatus > 0)
                cnd = Condition.Merge(cnd,
                    "j.GenericDoc.DocStatus & " + xDocStatus.ToString() + "<>0");
            // Only journals with at least one ledger item are returned, and the current user's
            // access condition on alias "j" is always added.
            cnd = Condition.Merge(cnd, "size(j.GenericDoc.GenLdItems) >0");
            cnd = Condition.Merge(cnd, new CJournal().GetUserCondition("j"));

            // The WHERE keyword is added only when some condition was built.
            if (!CalrenorOther.Empty(cnd))
                cnd = " Where " + cnd;
            DBSession s = new DBSession();
            // Returns the GenericDoc of each journal, newest date first. The session is closed
            // before the list is returned.
            IList retVal = s.GetList(
                "Select j.GenericDoc from CJournal j " + cnd + " Order By j.GenericDoc.DocDate Desc");
            s.Close();

            return retVal;
        }
        #endregion JOURNAL Functions

        #region JOURNAL COPY Functions

        /// <summary>
        /// Appends a conversion marker to the comments of every journal
        /// </summary>
        public void UJ()
        {
            // The IDs are read in one short session. Each journal is then loaded, changed and
            // committed in its own session, so the journals before any failure stay committed.
            DBSession s = new DBSession();
            IList ids = s.GetList("Select j.ID from CJournal j ");
            s.Close();
            foreach (int id in ids)
            {
                s = new DBSession();
                CJournal jr = (CJournal)s.Get(typeof(CJournal),
                            id);
                // The translated marker is appended on every run, so running this twice appends it
                // twice.
                jr.Comments += "[تبديل از سيستم قبل]".Translate();
                jr.Save(s);
                s.Commit();
            }
        }

        #endregion JOURNAL COPY Functions

        #region Others
        public CJournal GetNewJournal(string docDate = null,
            EDocKind docKind = EDocKind.Normal, CAppUser xCurrentUser = null)
        {
            // A null user falls back to the user logged in now.
            if (xCurrentUser == null)
                xCurrentUser = AccessMgr.Instance().CurrentUser;
            int docNo = 0;
            // An invalid or null date is passed to the kernel as an empty string, so the kernel
            // chooses the date.
            string docDt = CalrenorDateTime.ValidDate(docDate) ? docDate : "";
            CJournal journal = new CJournal
                   {
                       Creator = xCurrentUser,
                       JournalType = EJournalType.Normal,
                       DocStatus = EDocStatus.Unconfirmed,
                       DocKind = docKind,
                       DocDate = docDt,
                   };
            // The kernel fills in both the next document number and a date for this journal.
            CKernelMgr.Instance().GetDocNoDocDate(journal, ref docNo, ref docDt);
            journal.DocNo = docNo;
            // A valid caller-given date wins over the kernel's date. Otherwise the kernel's date
            // is kept.
            journal.DocDate = CalrenorDateTime.ValidDate(docDate) ? docDate : docDt;
            // The journal starts with an empty item set that allows sorting.
            BindingSet<CJournalItem> cJournalItems = new BindingSet<CJournalItem>();
            cJournalItems.AllowSorting = true;
            journal.Items = cJournalItems;
            return journal;
        }
        #endregion Others

        #region ENDING TEMPORARY ACCOUNTS
        /// <summary>
        /// Fills the given journal with entries that close the balances of the revenue, expense and
        /// cost account trees into the benefit/loss account. The items are added to the journal;
        /// nothing is saved here.
        /// </summary>
        public void EndingTempAccounts(ref CJournal xJournal,
            string xDocKindCnd = null)
        {
            xJournal.Comments = "بستن حسابهاي موقت".Translate();
            xJournal.DocStatus = EDocStatus.Unconfirmed;
            xJournal.JournalType = EJournalType.EndingTempAccounts;
            CAccount revenueAccount = CKernelMgr.Instance().RevenueAccount;
            CAccount expenseAccount = CKernelMgr.Instance().ExpenseAccount;
            CAccount costAccount = CKernelMgr.Instance().CostAccount;
            CAccount benefitLossAccount = CKernelMgr.Instance().BenefitLossAccount;

            // The condition merges the optional caller's DocKind filter, formatted on g.DocKind,
            // the user's DocKind access condition, and items dated on or before the journal date.
            // It also requires the item's account to fall under any of the three temporary account
            // trees.
            var cnd = Condition.Merge(CalrenorOther.Format(xDocKindCnd, ["g.DocKind"]),
                AccessMgr.Instance().GetDocKindCondition("g.DocKind"),
                Condition.MakeLessThanOrEqual("{0}.ItemDate", xJournal.DocDate),
                Condition.MergeOr(revenueAccount.GetTreeCondition(ETreePart.Element, "{0}.Account", false),
                                    expenseAccount.GetTreeCondition(ETreePart.Element, "{0}.Account", false),
                                    costAccount.GetTreeCondition(ETreePart.Element, "{0}.Account", false))
                );
            // One row per Account/SubSb/Place/Center/Project combination. Each row holds the debit
            // and credit sums and the minimum and maximum of a DocKind code, where DocKind 2 maps
            // to 2 and every other kind maps to 1. Groups whose net is within Epsilon are left
            // out.
            IList<object[]> l = CPersistable.GetList<object[], CGenLdItem>(new QueryParam
            {
                Select = @"{0}.Account.ID,{0}.SubSb.ID,{0}.Place.ID,{0}.Center.ID,{0}.Project.ID, sum({0}.Debit),sum({0}.Credit),
                    min(case g.DocKind when 2 then 2 else 1 end), 
                    max(case g.DocKind when 2 then 2 else 1 end)",
                Join = @"join {0}.GenericDoc g",
                Condition = cnd + @"
                    group by {0}.Account.ID,{0}.SubSb.ID,{0}.Place.ID,{0}.Center.ID,{0}.Project.ID
                    having abs(sum({0}.Debit) - sum({0}.Credit)) > " + CKernelMgr.Epsilon.ToString() +
                    @" order by {0}.Account.ID,{0}.SubSb.ID,{0}.Place.ID,{0}.Center.ID,{0}.Project.ID"
            });
            string generalExplanation = "بابت بستن به حساب سود و زيان".Translate();
            double totalBenifit = 0;
            double totalLoss = 0;

            List<CJournalItem> debitJournalItemsBalanceList = [];
            List<CJournalItem> creditJournalItemsBalanceList = [];
            var hasRealDocKind = false;
            var hasTempDocKind = false;
            foreach (object[] element in l)
            {
                double debit, credit, balance;

                // The sums are rounded to the kernel's decimal digits before the net is taken, so
                // tiny remainders compare as zero below.
                debit = System.Math.Round(
                    (double)element[5], CKernelMgr.Instance().DecimalDigits);

                credit = System.Math.Round(
                    (double)element[6], CKernelMgr.Instance().DecimalDigits);

                // A positive balance means a net debit. For example, debit 500 and credit 200 give
                // a balance of 300, which adds 300 to totalBenifit and creates an item with Credit
                // 300 that zeroes the account.
                balance = debit - credit;

                if (!CKernelMgr.IsEqual(balance, 0))
                {
                    if (CKernelMgr.IsPosetive(balance))
                        totalBenifit += balance;
                    else
                        totalLoss -= balance;

                    // These flags are set when a contributing group's mapped minimum equals
                    // EDocKind.Normal's value, or its mapped maximum equals EDocKind.Temporary's
                    // value.
                    hasRealDocKind |= ((int)element[7] == (int)EDocKind.Normal);
                    hasTempDocKind |= ((int)element[8] == (int)EDocKind.Temporary);

                    var journalItemBalance = new CJournalItem
                    {
                        Account = (element[0] != null) ? CPersistable.GetX<CAccount>((int)element[0])
                            : null,
                        SubSb = (element[1] != null) ? CPersistable.Get<CSubSb>((int)element[1])
                            : null,
                        Place = (element[2] != null) ? CPersistable.Get<CPlace>((int)element[2])
                            : null,
                        Center = (element[3] != null) ? CPersistable.Get<CCenter>((int)element[3])
                            : null,
                        Project = (element[4] != null) ? CPersistable.Get<CProject>((int)element[4])
                            : null,
                        Debit = CKernelMgr.IsNegetive(balance) ? -balance : 0,
                        Credit = CKernelMgr.IsPosetive(balance) ? balance : 0,
                        Dsc = generalExplanation

                    };

                    //لیست آیتمهایی که بدهکار هستند
                    if (journalItemBalance.Debit > 0)
                    {
                        // Net-credit groups end up here, with a Debit equal to minus the balance.
                        debitJournalItemsBalanceList.Add(journalItemBalance);
                    }
                    else //لیست آیتمهایی که بستانکار هستند
                    {
                        // Net-debit groups end up here, with a Credit equal to the balance.
                        creditJournalItemsBalanceList.Add(journalItemBalance);
                    }
                }
            }

            //اضافه کردن آیتمهای سود و زبان در سمت بدهکار و بستانکار در صورت جودا داشتن حداقل یک حساب با مانده سمت بدهکار و بستانکار
            if (!CKernelMgr.IsEqual(totalBenifit, 0))
            {
                // The sum of the net-debit balances is posted as a debit to the benefit/loss
                // account.
                debitJournalItemsBalanceList.Add(new CJournalItem
                {
                    Account = benefitLossAccount,
                    Debit = totalBenifit,
                    Dsc = generalExplanation
                });
            }
            // The sum of the net-credit balances is posted as a credit to the benefit/loss
            // account. This item is also placed in the debit list, so it comes before the
            // credit-list items.
            if (!CKernelMgr.IsEqual(totalLoss, 0))
            {
                debitJournalItemsBalanceList.Add(new CJournalItem
                {
                    Account = benefitLossAccount,
                    Credit = totalLoss,
                    Dsc = generalExplanation
                });
            }

            // Items are added in list order: all debit-list entries first, then the credit-list
            // entries.
            foreach (var journalItem in debitJournalItemsBalanceList)
            {
                xJournal.AddItem(journalItem);
            }



            foreach (var journalItem in creditJournalItemsBalanceList)
            {
                xJournal.AddItem(journalItem);
            }


            // A journal with no items after both loops means every temporary balance was zero.
            if (xJournal?.Items?.Count == 0)
                throw new Exception("مانده حسابهاي موقت صفر است".Translate());

            // The journal becomes Temporary only when some contributing group came from temporary
            // documents and none came from normal ones.
            if (hasTempDocKind && !hasRealDocKind)
                xJournal.SetDocKind(EDocKind.Temporary);
        }

        #endregion ENDING TEMPORARY ACCOUNTS

        #region DOC NO REAORDERING

        /// <summary>
        /// Adds xCount to the number of every journal in the current fiscal year numbered xFromNo
        /// or higher. For example, from 10 with a count of 3 turns 10 into 13 and 11 into 14.
        /// </summary>
        public void ShiftJournalNos(int xFromNo, int xCount)
        {
            var start = CKernelMgr.Instance().CurrentYear.StartDate;
            var end = CKernelMgr.Instance().CurrentYear.EndDate;
            var fromClause = "from CJournal j where j.GenericDoc.DocNo >= " + xFromNo.ToString();
            fromClause += " and j.GenericDoc.DocDate between '" + start + "' and '" + end + "'";
            DBSession s = new DBSession();
            // The shift is refused if any affected journal has a status other than Unconfirmed.
            // The session is closed before the exception is thrown.
            if (s.GetList("select j.ID " + fromClause +
                " and j.GenericDoc.DocStatus != " +
                ((int)EDocStatus.Unconfirmed).ToString())?.Count > 0)
            {
                s.Close();
                throw new CException("حداقل يك ".Translate() + JournalTitle +
                 " بعد از شماره داده شده با وضعيت غير پيش نويس وجود دارد".Translate());
            }
            // The matching journals are loaded in the same session, so their changed numbers are
            // saved by the commit below.
            IList docs = s.Session.CreateQuery(fromClause).List();
            // Throws when no journal in the current year is at or after the given number.
            if (docs.Count <= 0)
            {
                s.Close();
                throw new CException("هيچ ".Translate() + JournalTitle
                    + " بعد از شماره داده شده در سال مالي جاري يافت نشد".Translate());
            }
            foreach (CJournal doc in docs)
            {
                doc.DocNo += xCount;
            }
            // The log entry records the year, the start number and the count, and is written in
            // the same session, so it is committed together with the renumbering.
            Log.AddLog("BOOK", JournalTitle, null, null, "سال مالي ".Translate() +
                CKernelMgr.Instance().CurrentYear.Title
                + " از شماره ".Translate() + xFromNo.ToString() + " تعداد ".Translate()
                + xCount.ToString(), "شيفت شماره ".Translate() + JournalsTitle,
                null, s);
            s.Commit();
        }
        #endregion

        #region CLOSING
        /// <summary>
        /// Builds an unconfirmed closing journal, dated at the end of the year, from the rows
        /// returned by GetOpenClosingList. Place, center and project are kept only when their flags
        /// are set. Defaults fill the empty dimensions.
        /// </summary>
        public CJournal CreateClosingJournal(CFYear xYear,
            bool xWithPlace, CPlace xDefaultPlace,
            bool xWithCenter, CCenter xDefaultCenter,
            bool xWithProject, CProject xDefaultProject, string xDocKindCnd)
        {
            // A null year means the current fiscal year.
            xYear ??= CKernelMgr.Instance().CurrentYear;
            var closingItems = GetOpenClosingList(xYear,
                    EJournalType.ClosingJournal, xWithPlace, xWithCenter, xWithProject, xDocKindCnd);
            var jr = GetNewJournal(xYear.EndDate);
            jr.DocStatus = EDocStatus.Unconfirmed;
            jr.Comments = JournalTitle + " اختتاميه".Translate();
            jr.JournalType = EJournalType.ClosingJournal;
            // One session serves the account, place, center and project lookups in the loop and is
            // closed after it; the SubSb lookup does not use it.
            var s = new DBSession();
            foreach (COpenClosingItem closingItem in closingItems)
            {
                // An ID of 0 means no value for that dimension. A disabled flag also drops the
                // dimension, whatever the ID.
                var ji = new CJournalItem
                {
                    Account = CPersistable.GetX<CAccount>(s, closingItem.AccountID),
                    SubSb = (closingItem.SubSbID == 0) ? null
                                : CPersistable.Get<CSubSb>(closingItem.SubSbID),
                    Place = (!xWithPlace || (closingItem.PlaceID == 0)) ? null
                                : CPersistable.Get<CPlace>(s, closingItem.PlaceID),
                    Center = (!xWithCenter || (closingItem.CenterID == 0)) ? null
                                : CPersistable.Get<CCenter>(s, closingItem.CenterID),
                    Project = (!xWithProject || (closingItem.ProjectID == 0)) ? null
                                : CPersistable.Get<CProject>(s, closingItem.ProjectID),
                    Dsc = closingItem.Dsc,
                    Debit = closingItem.Debit,
                    Credit = closingItem.Credit
                };

                // The default center and the default project are applied only when the account
                // uses that dimension, while the default place is applied to any item without a
                // place.
                if (xDefaultCenter != null && ji.Account.HasCenter && ji.Center == null)
                    ji.Center = xDefaultCenter;
                if (xDefaultPlace != null && ji.Place == null)
                    ji.Place = xDefaultPlace;
                if (xDefaultProject != null && ji.Account.HasProject && ji.Project == null)
                    ji.Project = xDefaultProject;

                jr.AddItem(ji);
            }
            s.Close();
            return jr;
        }
        #endregion CLOSING
    }
    #endregion CBookMgr
}
