/*
 * Models an account node in a parent/child tree (Parent, Path and IsLeaf come from the generic
 * base) and computes its balances from CGenLdItem rows. Display names are kept per culture in
 * Vals0 to Vals3, the currency properties serve ICurrencyable, and the SubSbs set limits which
 * CSubSb entries may be posted against a leaf. Most balance overloads only pick or open a session
 * and build a condition string with a {0} placeholder, then end in GetRemain(ISession, string,
 * ...). That method fills the placeholder with genLdItem, adds the PathCnd and doc-kind access
 * filters, and runs an HQL sum; the turn and per-SubSb reports build their own HQL the same way.
 */
using Solvorio.AccessControl;

using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Tree;
using Solvorio.Resource;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Solvorio.Kernel
{
    public class CAccount : CAccount<CAccount>, ICurrencyable
    {
        /// <summary>
        /// Backing store for the raw value last given to the CurrentCurrencySymbol setter; the
        /// getter never reads it back.
        /// </summary>
        public string currentCurrencySymbol;
        // ---------------------------- Currency Properties -------------------------------
        public bool HasMultiCurrency { get; set; }

        public String CurrencyType { get; set; }

        public double DebitCurrencyAmount { get; set; }
        public double CreditCurrencyAmount { get; set; }

        /// <summary>
        /// Source of truth for the symbol: CurrentCurrencySymbol is always derived from this value.
        /// </summary>
        public ECurrency CurrentCurrency { get; set;  }

        /// <summary>
        /// Setting a symbol updates CurrentCurrency only when the symbol is non-empty, so reading
        /// the property afterwards returns the symbol of whatever currency GetCurrencyBySymbol
        /// resolved, not the string that was set.
        /// </summary>
        public String CurrentCurrencySymbol
        {
            get
            {
                return CurrencyUtility.GetSymbolCurrency(this.CurrentCurrency);
            }
            set
            {
                currentCurrencySymbol = value;
                if (!CalrenorOther.Empty(currentCurrencySymbol))
                {
                    this.CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol, false);
                }
            }
        }

        public string CurrencyAgreementRate { get; set; }

        public bool ValidateCurrency()
        {
            return true;
        }

        public double CurrentCurrencyRate { get; }

        /// <summary>
        /// Parsed from the CurrencyType string by CurrencyUtility on every read; nothing is cached.
        /// </summary>
        public List<ECurrency> CurrencyTypeList
        {
            get
            {
                return CurrencyUtility.GetCurrenciesList(this.CurrencyType);
            }
        }

        public override string Title { get { return "حساب معين".Translate(); } }

        private string name;
        /// <summary>
        /// For every culture except Fa, the name is localised through four slots: Ku uses Vals0, Ar
        /// uses Vals1, En uses Vals2, and any other culture uses Vals3. Under Fa the stored name is
        /// returned as it is.
        /// </summary>
        public override string Name
        {
            // The getter mutates state. When the culture's slot has a value, it replaces the field
            // name. When the slot is empty and name matches none of the other three slots, name is
            // saved into the slot. Example under En with name "Cash" and all slots empty: Vals2
            // becomes "Cash", then Vals3 is also filled with "Cash" from the backup.
            get
            {
                if (!AppConfig.Instance().CultureIsFa)
                {
                    
                    // Holds the name as it was before slot substitution; it seeds Vals3 below when
                    // that slot is still empty.
                    string bakup = name;

                    if (AppConfig.Instance().CultureIsKu)
                    {
                        if (!Vals0.Empty())
                            name = Vals0;
                        else if (!name.Empty())
                        {
                            // The checks against the other slots keep a name already substituted
                            // from another culture's slot from being copied into this one.
                            if (!name.Equals(Vals1 ?? "") && !name.Equals(Vals2 ?? "") && !name.Equals(Vals3 ?? ""))
                                Vals0 = name;
                        }
                    }
                    else if (AppConfig.Instance().CultureIsAr)
                    {
                        if (!Vals1.Empty())
                            name = Vals1;
                        else if (!name.Empty())
                        {
                            if (!name.Equals(Vals0 ?? "") && !name.Equals(Vals2 ?? "") && !name.Equals(Vals3 ?? ""))
                                Vals1 = name;
                        }
                    }
                    else if (AppConfig.Instance().CultureIsEn)
                    {
                        if (!Vals2.Empty())
                            name = Vals2;
                        else if (!name.Empty())
                        {
                            if (!name.Equals(Vals0 ?? "") && !name.Equals(Vals1 ?? "") && !name.Equals(Vals3 ?? ""))
                                Vals2 = name;
                        }
                    }
                    else
                    {
                        if (!Vals3.Empty())
                            name = Vals3;
                    }
                    
                    // Vals3 is filled on any non-Fa read, whatever the culture, so it ends up
                    // holding the first name seen before localisation.
                    if (Vals3.Empty())
                    {
                        Vals3 = bakup;
                    }

                }
                
                return name;
            }
            // Stores the value and, outside Fa, copies a non-empty value into the current
            // culture's slot; an empty value changes only the field.
            set {
                name = value;
                if (!AppConfig.Instance().CultureIsFa)
                {
                    if (!name.Empty())
                    {
                        if (AppConfig.Instance().CultureIsKu)
                        {
                            Vals0 = name;
                        }
                        else if (AppConfig.Instance().CultureIsAr)
                        {
                            Vals1 = name;
                        }
                        else if (AppConfig.Instance().CultureIsEn)
                        {
                            Vals2 = name;
                        }
                        else
                        {
                            Vals3 = name;
                        }
                    }
                }
            }
        }

        public EAccountNature Nature { get; set; }
        public String NatureTitle { get { return Nature.GetEnumDescription(); } }
        public bool HasSubSb { get; set; }
        public bool HasCenter { get; set; }
        private bool _hasProject;


        /// <summary>
        /// When the kernel requires a project, this always reads true and writes are ignored, so
        /// _hasProject keeps its earlier value for when the requirement is lifted.
        /// </summary>
        public bool HasProject
        {
            get => CKernelMgr.Instance().ProjectIsRequired || _hasProject;
            set
            {
                if (!CKernelMgr.Instance().ProjectIsRequired)
                {
                    _hasProject = value;
                }
            }
        }

        public int TTMSChapterType { get; set; }
        /// <summary>
        /// Casts the raw int straight to the enum; a combined bit mask may not match any single
        /// named value.
        /// </summary>
        public ETTMSChapter TTMSChapter => (ETTMSChapter)TTMSChapterType;

        /// <summary>
        /// Treats TTMSChapterType as a bit mask and joins, with ", ", the text of each enum entry
        /// whose value shares a bit with it. For example, with a mask of 5, entries valued 1 and 4
        /// are listed. A mask of 0 gives an empty string.
        /// </summary>
        public string TTMSChapterTypeTitle
        {
            get
            {
                string result = string.Empty;
                if (TTMSChapterType != 0)
                {
                    var items = CalrenorOther.EnumToTextValue<ETTMSChapter>(0);
                    foreach (var item in items)
                    {
                        // A bitwise overlap test rather than equality, so an entry is listed when
                        // any of its bits is set.
                        if (((int)item.Value & TTMSChapterType) != 0)
                        {
                            if (result != string.Empty)
                                result += ", ";
                            result += item.Text;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Excluded from export by the Exportable attribute; the set is maintained through
        /// AddSubSb, RemoveSubSb and Save(IList).
        /// </summary>
        [Exportable(false)]
        public ISet<CSubSb> SubSbs { get; set; }
        public String HasSubSbTitle { get { return HasSubSb ? "دارد".Translate() : "-"; } }
        public String HasCenterTitle { get { return HasCenter ? "دارد".Translate() : "-"; } }
        public String HasProjectTitle { get { return HasProject ? "دارد".Translate() : "-"; } }

        /// <summary>
        /// Walks Parent links up to the root. A root account returns itself.
        /// </summary>
        public CAccount Group
        {
            get
            {
                if (Parent == null)
                    return this;
                CAccount xGroup = this;
                while(xGroup.Parent != null)
                    xGroup = xGroup.Parent;
                return xGroup;
            }
        }

        /// <summary>
        /// Returns the ancestor (or this) whose parent is the root, i.e. the second level. For a
        /// chain R &gt; L &gt; S &gt; A, A.Ledger is L and L.Ledger is L. A root has no ledger and
        /// gets null.
        /// </summary>
        public CAccount Ledger
        {
            get
            {
                if (Parent == null)
                    return null;
                CAccount xLedger = this;
                // Stops when the grandparent is null, so xLedger sits directly under the root.
                while (xLedger.Parent.Parent != null)
                    xLedger = xLedger.Parent;
                return xLedger;
            }
        }

        public int LedgerID
        {
            get
            {
                return Ledger?.ID ?? 0;
            }
        }

        /// <summary>
        /// Returns the third-level ancestor, or null when this account is at the first or second
        /// level. For R &gt; L &gt; S &gt; A, A.SubSi is S.
        /// </summary>
        public CAccount SubSi
        {
            get
            {
                if (Parent == null || Parent.Parent == null) return null;
                CAccount xSubSi = this;
                while (xSubSi.Parent.Parent.Parent != null)
                    xSubSi = xSubSi.Parent;
                return xSubSi;
            }
        }

        /// <summary>
        /// The SubSi helpers return 0 or "" when there is no third-level ancestor.
        /// </summary>
        public int SubSiID
        {
            get
            {
                return SubSi?.ID ?? 0;
            }
        }

        public long SubSiCode
        {
            get
            {
                return SubSi?.Code ?? 0;
            }
        }

        public string SubSiName
        {
            get
            {
                return SubSi?.Name ?? "";
            }
        }

        /// <summary>
        /// A new, unsaved root is not yet reported as a group.
        /// </summary>
        public bool IsGroup { get { return !IsNew && Parent == null; } }

        /// <summary>
        /// True only for a non-leaf account directly under a root.
        /// </summary>
        public bool IsLedger { get { return !IsGroup && Parent != null && Parent.Parent == null && !IsLeaf; } }

        /// <summary>
        /// After the base load, obtains an enumerator over SubSbs and resets it when the set is
        /// present.
        /// </summary>
        public override void OnGetX(NHibernate.ISession dbs)
        {
            base.OnGetX(dbs);

            if (this.SubSbs != null)
            {
                var enumerator = this.SubSbs.GetEnumerator();
                enumerator.Reset();
            }
        }

        /// <summary>
        /// Code 0 returns null without querying; otherwise the account is fetched by an exact
        /// numeric match on Code.
        /// </summary>
        public static CAccount GetXbyCode(long xCode)
        {
            if (xCode == 0) return null;
            return CPersistable.GetX<CAccount>(Condition.MakeNumeric("{0}.Code", xCode));
        }

        /// <summary>
        /// Static helpers resolve the account by code and return 0 when it does not exist, so an
        /// unknown code cannot be told apart from a zero balance.
        /// </summary>
        public static double GetRemain(long xAccountCode, int xStartDocNo, int xEndDocNo, int xDocStatus)
        {
            CAccount account = CAccount.GetByCode(xAccountCode);
            return account == null ? 0 : account.GetRemain(xStartDocNo, xEndDocNo, xDocStatus);
        }

        public static double GetRemain(long xAccountCode, string xStartDate, string xEndDate, EDocStatus xDocStatus)
        {
            CAccount account = CAccount.GetByCode(xAccountCode);
            return account == null ? 0.0 : account.GetRemain(xStartDate, xEndDate, xDocStatus);
        }

        /// <summary>
        /// Routes to the instance overload that counts confirmed documents only.
        /// </summary>
        public static double GetRemain(int xAccountCode, CSubSb xSubSb)
        {
            CAccount account = CAccount.GetByCode(xAccountCode);
            return account == null ? 0 : account.GetRemain(xSubSb, null);
        }
        public static double GetRemain(int xAccountCode, CSubSb xSubSb, string xStartDate, string xEndDate)
        {
            CAccount account = CAccount.GetByCode(xAccountCode);
            return account == null ? 0 : account.GetRemain(xSubSb, xStartDate, xEndDate, null);
        }

        /// <summary>
        /// Empty start and end dates are passed on as the date range.
        /// </summary>
        public double GetRemain(CSubSb xSubSb, EDocKind? xDocKind = null)
        {
            return GetRemain(xSubSb, "", "", xDocKind);
        }

        public double GetRemain(DBSession dbs, CSubSb xSubSb, EDocKind? xDocKind = null)
        {
            return GetRemain(dbs, xSubSb, "", "", xDocKind);
        }

        /// <summary>
        /// Opens a session through RunWithDBSession for callers that do not hold one.
        /// </summary>
        public double GetRemain(CSubSb xSubSb, string xStartDate, string xEndDate, EDocKind? xDocKind = null)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetRemain(dbs, xSubSb, xStartDate, xEndDate, xDocKind));
        }

        public double GetRemain(DBSession dbs, CSubSb xSubSb, string xStartDate, string xEndDate, EDocKind? xDocKind = null)
        {
            return GetRemain(dbs?.Session, xSubSb, xStartDate, xEndDate, xDocKind);
        }

        /// <summary>
        /// Counts only confirmed documents and delegates to the base GetRemain with a date, SubSb
        /// and doc-kind condition.
        /// </summary>
        public double GetRemain(NHibernate.ISession s, CSubSb xSubSb, string xStartDate, string xEndDate, EDocKind? xDocKind = null)
        {
            return base.GetRemain(s
                , Condition.Merge(
                    Condition.Make("{0}.ItemDate", xStartDate, xEndDate)
                    , Condition.MakeNumeric("{0}.SubSb", xSubSb?.ID ?? 0)
                        , Condition.MakeDocKind("{0}.GenericDoc.DocKind", (int?)xDocKind)
                )
                , EDocStatus.Confirm
            );

        }

        /// <summary>
        /// محاسبه مانده حساب ستاد
        /// </summary>
        public double GetRemain(CSubSb xSubSb, string xStartDate, string xEndDate, EDocStatus xDocStatus, int excludeGenericDocId = 0, int? xSubjectID = null, bool showAlarm = false)
        {
            // The null DBSession cast selects the DBSession overload, which passes a null ISession
            // on.
            return GetRemain((DBSession)null, xSubSb, xStartDate, xEndDate, xDocStatus, excludeGenericDocId, xSubjectID, showAlarm);
        }

        /// <summary>
        /// Balance between two document numbers (GenLdNo) for documents whose status is at least
        /// xDocStatus; remDtlDic and accDtlType are passed on to the grouped form.
        /// </summary>
        public double GetRemain(int xStartDocNo, int xEndDocNo, int xDocStatus, Dictionary<int, double> remDtlDic = null, Type accDtlType = null)
        {
            return CalrenorOther.RunWithDBISession(s => GetRemain(s, xStartDocNo, xEndDocNo, xDocStatus, remDtlDic, accDtlType));
        }

        public double GetRemain(DBSession dbs, int xStartDocNo, int xEndDocNo, int xDocStatus, Dictionary<int, double> remDtlDic = null, Type accDtlType = null)
        {
            return GetRemain(dbs?.Session, xStartDocNo, xEndDocNo, xDocStatus, remDtlDic, accDtlType);
        }

        public double GetRemain(NHibernate.ISession s, int xStartDocNo, int xEndDocNo, int xDocStatus, Dictionary<int, double> remDtlDic = null, Type accDtlType = null)
        {
            return GetRemain(s,
                Condition.Merge(
                    Condition.MakeNumeric("{0}.GenLd.GenLdNo", xStartDocNo, xEndDocNo)
                    , Condition.MakeNumericGreaterThanOrEqual("{0}.GenericDoc.DocStatus", xDocStatus)
                )
                , remDtlDic, accDtlType
            );
        }

        /// <summary>
        /// Session-opening wrapper; xCond must use {0} where the ledger-item alias belongs.
        /// </summary>
        public double GetRemain(string xCond, Dictionary<int, double> remDtlDic = null, Type accDtlType = null, bool ShowAmountByCurrency = false)
        {
            return CalrenorOther.RunWithDBISession(s => GetRemain(s, xCond, remDtlDic, accDtlType, ShowAmountByCurrency));
        }

        /// <summary>
        /// Builds a report row per CSubSb that has ledger items in this account's subtree (matched
        /// with Path LIKE Path%, so the account itself is included) within the date range, for
        /// documents above Draft and within the user's doc-kind access.
        /// </summary>
        public List<CRptSubSbRemainsItem> GetSubSbRemains(string xStartDate, string xEndDate)
        {
            // The {0} placeholder is formatted as genLdItem when merged below, so the same string
            // can be reused in the subquery on the second list.
            string cond =
                Condition.Make("{0}.ItemDate", xStartDate, xEndDate)
                      .Merge("{0}.GenericDoc.DocStatus > " + (int)EDocStatus.Draft );
            cond =
                Condition.Merge(
                    "genLdItem.Account.Path Like '" + Path + "%' ", string.Format(cond, "genLdItem")
                        )
                    .Merge(
                        AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind")
                    );
            // First query: debit and credit totals per SubSb ID.
            string sRemain =
                $"select genLdItem.SubSb.ID, sum(genLdItem.Debit),sum(genLdItem.Credit) from CGenLdItem genLdItem";
            sRemain += $" where {cond}";
            sRemain +=  " group by genLdItem.SubSb.ID";

            var dbs = new DBSession();

            var remains = dbs.GetList(sRemain);

            // Second query: the CSubSb entities used under the same condition, ordered by their
            // left-trimmed code. Items with no SubSb have a total row but no entity, so they never
            // appear in the result.
            IList sbs = dbs.GetList("select s from CSubSb s where s.ID in (select genLdItem.SubSb.ID from CGenLdItem genLdItem where " + cond + ") order by ltrim(s.Code)");

            var remainsList = new List<CRptSubSbRemainsItem>();

            foreach(CSubSb sb in sbs )
            {
                var remainItem = new CRptSubSbRemainsItem();
                remainItem.SubSb = sb;
                // Linear search for the matching total. A SubSb with no matching row keeps the
                // default Debit and Credit of the new item.
                foreach(Array item in remains)
                {
                    if (item.GetIntArrayValue(0) == sb.ID)
                    {
                        remainItem.Debit = item.GetDoubleArrayValue(1);
                        remainItem.Credit = item.GetDoubleArrayValue(2);
                        break;
                    }
                }
                remainsList.Add(remainItem);
            }

            // The session is closed only on the normal path; an exception from either query skips
            // this call.
            dbs.Close();
            return remainsList;

        }
        /// <summary>
        /// محاسبه مانده حساب ستاد
        /// </summary>
        public double GetRemain(DBSession dbs, CSubSb xSubSb, string xStartDate, string xEndDate, EDocStatus xDocStatus, int excludeGenericDocId = 0, int? xSubjectID = null, bool draftDocsAlarm = false, Dictionary<int, double> remDtlDic = null, Type accDtlType = null)
        {
           return GetRemain(dbs?.Session, xSubSb, xStartDate, xEndDate, xDocStatus, excludeGenericDocId, xSubjectID, draftDocsAlarm, remDtlDic, accDtlType);
        }
        /// <summary>
        /// Builds the date, SubSb, excluded-document and optional SubjectID filters, then adds a
        /// status filter only when xDocStatus is above Draft. At Draft or below, every status is
        /// counted.
        /// </summary>
        public double GetRemain(NHibernate.ISession s, CSubSb xSubSb, string xStartDate, string xEndDate, EDocStatus xDocStatus, int excludeGenericDocId = 0, int? xSubjectID = null, bool draftDocsAlarm = false, Dictionary<int,double> remDtlDic = null, Type accDtlType = null)
        {
            string cond =
                Condition.Merge(
                    Condition.Make("{0}.ItemDate", xStartDate, xEndDate)
                    , Condition.MakeNumeric("{0}.SubSb", xSubSb?.ID ?? 0)
                    , Condition.MakeNumericNotEqual("{0}.GenericDoc", excludeGenericDocId)
                    , xSubjectID == null ? "" :
                        Condition.MakeNumeric($"isnull({{0}}.SubjectID,0)", xSubjectID.Value, false)
                );

            // The draft alarm runs only in this branch, since a lower status already includes
            // draft documents in the sum.
            if (xDocStatus > EDocStatus.Draft)
            {
                if (draftDocsAlarm && !CKernelMgr.Instance().IgnoreDraftDocAlarm)
                {
                    // جستجوی دستی اینجا صورت گرفت تا از بازبینی دسترس جلوگیری شود
                    var drafCond =
                        Condition.Merge(
                            cond
                            , PathCnd($"{{0}}.Account")
                            , Condition.MakeNumeric("{0}.GenericDoc.DocStatus", (int)EDocStatus.Draft)
                        );
                    // Picks the document of the most recent matching draft item (highest item ID)
                    // within this account's path and the same filters.
                    int? docID = CPersistable.Get<int?, CGenLdItem>(s, new QueryParam { Select = "{0}.GenericDoc.ID", Condition = drafCond + " order by {0}.ID desc" } );

                    // A null result compares as not greater than 0, so no alert is raised when no
                    // draft item exists.
                    if (docID > 0)
                    {
                        var doc = CKernelMgr.Instance().LoadDoc(s, docID.Value, false);
                        CMessengerMgr.Instance().ShowAlert("رويداد {0} در وضعيت {1} ميباشد. لذا مانده محاسبه شده براي حساب {2} قابل اطمينان نميباشد!".Translate(doc.DocDescription, doc.DocStatusTitle, DisplayName));
                    }
                }
                // Status must be at least xDocStatus, so asking for Draft+1 also counts every
                // higher status.
                cond = cond.Merge(Condition.MakeNumericGreaterThanOrEqual("{0}.GenericDoc.DocStatus", (int)xDocStatus));
            }
            return GetRemain(s, cond, remDtlDic, accDtlType);
        }

        /// <summary>
        /// Final step of every condition-based balance: debit minus credit (or the currency amounts
        /// when ShowAmountByCurrency is set) summed over ledger items. When remDtlDic is given, the
        /// sum is grouped by one detail type; the dictionary is filled per detail ID and the total
        /// is returned.
        /// </summary>
        public double GetRemain(NHibernate.ISession s, string xCond, Dictionary<int,double> remDtlDic = null, Type accDtlType = null, bool ShowAmountByCurrency = false)
        {
            double result = 0.0;

            // The caller's condition is formatted with the genLdItem alias before merging, so a
            // condition without {0} is used unchanged.
            xCond = Condition.Merge(PathCnd("genLdItem.Account"), string.Format(xCond, "genLdItem"));

            // محدود کردن محاسبه به دسترسی های کاربر
            xCond = Condition.Merge(xCond, AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind"));

            // Without a dictionary no grouping is done, so any given type is dropped; with a
            // dictionary and no type, grouping defaults to CSubSb.
            if (remDtlDic == null)
                accDtlType = null;
            else if (accDtlType == null)
                accDtlType = typeof(CSubSb);

            // Rewrites property paths to the aliases of explicit joins so the referenced entities
            // can be left-joined. The replacement also touches the access condition added above.
            xCond = xCond
                .Replace("genLdItem.Account","ga")
                .Replace("genLdItem.SubSb","gsb")
                .Replace("genLdItem.Place","gplc")
                .Replace("genLdItem.Center","gctr")
                .Replace("genLdItem.Project","gprj");


            // Each left join is added only when the condition uses its alias or the grouping needs
            // it, which keeps items without that detail in the sum.
            string joins =
                (xCond.Contains("gsb") || accDtlType == typeof(CSubSb) ? "left join genLdItem.SubSb gsb " : "")
                + (xCond.Contains("gplc") || accDtlType == typeof(CPlace) ? "left join genLdItem.Place gplc " : "")
                + (xCond.Contains("gctr") || accDtlType == typeof(CCenter) ? "left join genLdItem.Center gctr " : "")
                + (xCond.Contains("gprj") || accDtlType == typeof(CProject) ? "left join genLdItem.Project gprj " : "")
                ;

            string sRemain = $@"select sum({(ShowAmountByCurrency ? "genLdItem.DebitCurrencyAmount-genLdItem.CreditCurrencyAmount" : "genLdItem.Debit-genLdItem.Credit")})
                from CGenLdItem genLdItem 
                join genLdItem.Account ga {joins} 
                where " + xCond;

            if (remDtlDic == null)
            {
                var res = DBSession.GetList(s, sRemain).Cast<object>();
                return Convert.ToDouble(res.FirstOrDefault());
            }

            // An unmatched accDtlType leaves selFld empty, which gives an incomplete select and
            // group-by clause.
            string selFld =
                accDtlType == typeof(CSubSb) ? "gsb.ID" :
                accDtlType == typeof(CPlace) ? "gplc.ID" :
                accDtlType == typeof(CCenter) ? "gctr.ID" :
                accDtlType == typeof(CProject) ? "gprj.ID" :
                ""
                ;

            sRemain = $@"select sum({(ShowAmountByCurrency ? "genLdItem.DebitCurrencyAmount-genLdItem.CreditCurrencyAmount" : "genLdItem.Debit-genLdItem.Credit")}), {selFld} 
                from CGenLdItem genLdItem 
                join genLdItem.Account ga {joins} 
                where " + xCond + " group by " + selFld;

            // The dictionary is cleared before filling, so it holds only this query's groups.
            remDtlDic?.Clear();
            foreach(object[] row in DBSession.GetList(s, sRemain).Cast<object[]>())
            {
                double remain = Convert.ToDouble(row[0]);
                result += remain;
                // Items with no detail of the grouped type form one null group, which
                // Convert.ToInt32 turns into key 0.
                int dtlID = Convert.ToInt32(row[1]);
                remDtlDic?.Add(dtlID, remain);
            }
            return result;
        }

        /// <summary>
        /// محاسبه گردش حساب ستاد
        /// </summary>
        /// <param name="xTurnType">نوع گردش</param>
        /// <param name="xSubSb">اگر تعیین شده باشد گردش در همین تفصیلی محاسبه میشود</param>
        public static double GetTurn(long xAccountCode, CSubSb xSubSb, string xStartDate, string xEndDate, EAccountTurnType xTurnType, DBSession xDbs = null)
        {
            // Looks up the account through the caller's session when one is given; the path prefix
            // below takes in the account and all its descendants.
            CAccount ac = CAccount.GetByCode(xDbs, xAccountCode);
            string cond =
                ("genLdItem.GenericDoc.DocStatus > " + (int)EDocStatus.Draft)
                .Merge("genLdItem.Account.Path Like '" + ac.Path + "%' ");

            if (xSubSb != null)
                cond = cond.Merge("genLdItem.SubSb.ID = " + xSubSb.ID);

            cond = cond.Merge(
                Condition.Make("genLdItem.ItemDate", xStartDate, xEndDate)
            )
            .Merge(
                AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind")
            )
            ;


            string sTurn =
                "select sum(genLdItem.Debit),sum(genLdItem.Credit) from CGenLdItem genLdItem where " + cond;
                

            // Turn types other than Remain, Debit and Credit leave the result at 0, as does an
            // empty result list.
            double result = 0.0;
            var res = DBSession.GetList(xDbs?.Session, sTurn);
            if (res.Count > 0)
            {
                // Null sums (no matching items) are replaced with 0.0 through IsNull before the
                // cast.
                double debit = (double)((Array)res[0]).GetValue(0).IsNull(0.0);
                double credit = (double)((Array)res[0]).GetValue(1).IsNull(0.0);
                switch (xTurnType)
                {
                    case EAccountTurnType.Remain:
                        result = debit - credit;
                        break;
                    case EAccountTurnType.Debit:
                        result = debit;
                        break;
                    case EAccountTurnType.Credit:
                        result = credit;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Decides whether s may be posted to this account. Without HasSubSb anything passes,
        /// including null. With HasSubSb, null fails, an empty assigned set passes, and otherwise s
        /// must be an assigned SubSb or lie under one by path prefix.
        /// </summary>
        public bool ValidateSubSb(CSubSb s)
        {
            // اگر تفصیلی وجود ندارد آزاد است
            if (!HasSubSb) return true;

            // در صورتی که تعریف شده باشد باید نوع آن متناسب با یکی از پدران حساب باشد
            if (s == null) return false;

            // Any exception while reading SubSbs in memory falls through to the database check
            // below.
            try
            {
                // اگر تفصیلی های موجود از پیش محاسبه شده هستند از طریق اطلاعات دمی محاسبه می شود
                if (SubSbs?.Any() == false)
                    return true;

                return SubSbs.Any(x => (s.Path ?? "").StartsWith(x.Path));

            }
            catch
            {

            }

            // Database fallback: checks whether any SubSb is assigned, then whether the path of s
            // starts with one of their paths. No assignments means any s passes.
            QueryParam qp = new QueryParam { Select = "p.ID", Join = "join {0}.SubSbs p", Condition = Condition.MakeNumeric("{0}", this.ID) };
            if (CPersistable.Exist<CAccount>(qp))
            {
                // An empty path cannot be placed in the tree, so it fails once assignments exist.
                if (s.Path.Empty())
                    return false;
                qp.Condition = qp.Condition.Merge("'" + s.Path + "' like p.Path+'%'");
                return CPersistable.Exist<CAccount>(qp);
            }
            return true;
        }

        /// <summary>
        /// Blocking wrapper over GetSubSbListAsync.
        /// </summary>
        public IList<CSubSb> GetSubSbList()
        {
            return CalrenorOther.RunSync(() => GetSubSbListAsync());
        }

        /// <summary>
        /// Returns an empty list without querying when HasSubSb is off. Otherwise it reads the
        /// assigned SubSb IDs, combines them with ETreePart.Self through the SubSb factory's tree
        /// condition and an active filter, and loads the user-visible list in the factory's default
        /// order.
        /// </summary>
        public System.Threading.Tasks.Task<IList<CSubSb>> GetSubSbListAsync()
        {
            if(!HasSubSb) return System.Threading.Tasks.Task.FromResult<IList<CSubSb>>( new List<CSubSb>());

            var detailIDs = CPersistable.GetList<int, CAccount>(new QueryParam { 
                Select = "s.ID",
                Join = "join {0}.SubSbs s",
                Condition = Condition.MakeNumeric("{0}", ID)
            }).Cast<int>().ToList();

            var cond = 
                Condition.GetActiveCondition("{0}")
                .Merge(CKernelMgr.SubSbFactory.GetTreeCondition(ETreePart.Self, "{0}", Condition.MakeInNumeric("{0}", detailIDs)));

            return CKernelMgr.SubSbFactory.GetTreeListForUserAsync(
                null, cond + " " + CKernelMgr.SubSbFactory.DefaultOrderBy("{0}")
            );
        }

        /// <summary>
        /// Refuses null, HasSubSb off, or an empty assigned set, so this can only extend a
        /// non-empty list. Saving and committing happen even when the inner add returns false.
        /// </summary>
        public bool AddSubSb(CSubSb xSubSb)
        {
            if (xSubSb == null || !HasSubSb || (SubSbs?.Count ?? 0)==0) return false;
            DBSession dbs = new DBSession(false);
            try
            {
                var ret = AddSubSb(dbs, xSubSb);
                Save(dbs);
                dbs.Commit();
                return ret;
            }
            finally
            {
                // The finally block closes the session only if it is still open, whether or not
                // the commit ran.
                if (dbs.Session.IsOpen)
                    dbs.Close();
            }
        }

        /// <summary>
        /// Adds xSubSb to the assigned set unless it has the same ID as an assigned entry or falls
        /// under a non-leaf assigned entry by path prefix. An empty or missing set also returns
        /// false.
        /// </summary>
        public bool AddSubSb(DBSession dbs, CSubSb xSubSb)
        {
            CAccount ac = this;
            if (xSubSb == null || !HasSubSb)
                return false;
            try
            {
                // Reading Count is used as a probe; if it throws, the account is reloaded through
                // dbs and the reloaded copy is the one modified.
                int tmp = ac.SubSbs.Count;
            }
            catch
            {
                ac = CAccount.Get(dbs, ID);
            }
            if ((ac.SubSbs?.Count ?? 0) == 0) return false;
            foreach (CSubSb s in ac.SubSbs)
            {
                if (!s.IsLeaf && xSubSb.Path.StartsWith(s.Path)) return false;
                if (s.ID == xSubSb.ID) return false;
            }
            ac.SubSbs.Add(xSubSb);
            return true;
        }

        /// <summary>
        /// Loads the SubSb by ID in a new session, adds and saves it, and on success also adds the
        /// loaded object to this instance's SubSbs. ID 0 or HasSubSb off returns false without
        /// opening a session.
        /// </summary>
        public bool AddSubSb(int xID)
        {
            if (xID == 0 || !HasSubSb) return false;
            DBSession dbs = new DBSession(false);
            try
            {
                CSubSb ss = Get<CSubSb>(dbs, xID);
                var ret = AddSubSb(dbs, ss);
                Save(dbs);
                dbs.Commit();
                if (ret)
                    SubSbs.Add(ss);
                return ret;
            }
            finally
            {
                if (dbs.Session.IsOpen)
                    dbs.Close();
            }
        }

        /// <summary>
        /// Removes only from the in-memory set; persisting the change needs a later save.
        /// </summary>
        public void RemoveSubSb(CSubSb xSubSb)
        {
            SubSbs.Remove(xSubSb);
        }

        /// <summary>
        /// Group and Ledger return the matching ancestor. Account returns this, except for groups
        /// and non-leaf ledgers, which get null; an unknown level also gives null.
        /// </summary>
        public CAccount GetParentAccount(EAccountLevel xAccountLevel)
        {
            switch (xAccountLevel)
            {
                case EAccountLevel.Group:
                    return Group;
                case EAccountLevel.Ledger:
                    return Ledger;
                case EAccountLevel.Account:
                    if (IsGroup) return null;
                    if (IsLedger && !IsLeaf) return null;
                    return this;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the pair is valid. On failure it throws or, with asException false,
        /// returns the error message. The account must exist and be a leaf. If HasSubSb is set,
        /// xSubSb must be a non-null leaf and, when the account has assigned SubSbs, equal to one
        /// of them or a child of one.
        /// </summary>
        public static string CheckSubSb(CAccount xAccount, CSubSb xSubSb, bool asException = true)
        {
            try
            {
                if (xAccount == null)
                    throw new CException("حساب معين نامشخص است".Translate());
                if (!xAccount.IsLeaf)
                    throw new CException(xAccount.IsNotLeafErrorText());
                if (xAccount.HasSubSb)
                {
                    if (xSubSb == null)
                        throw new CException("تفصيلي نامشخص است".Translate());
                    if (!xSubSb.IsLeaf)
                        throw new CException(xSubSb.IsNotLeafErrorText(xAccount.DisplayName));
                    // If the assigned set cannot be read, the account is reloaded by ID and
                    // counted again; a second failure is caught below like any other error.
                    int tmp = 0;
                    try
                    {
                        tmp = xAccount.SubSbs.Count;
                    }
                    catch
                    {
                        xAccount = CPersistable.GetX<CAccount>(xAccount.ID);
                        tmp = xAccount.SubSbs.Count;
                    }
                    // With no assigned SubSbs, any leaf SubSb is accepted.
                    if (tmp > 0)
                    {
                        bool found = false;
                        foreach (CSubSb s in xAccount.SubSbs)
                        {
                            if (xSubSb.IsChildOf(s) || s.ID == xSubSb.ID)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                            throw new CException("تفصيلي {0} در معين {1} تعريف نشده است".Translate("\"" + xSubSb.CodeName + "\"", "\"" + xAccount.CodeName + "\""));
                    }
                }
            }
            catch (Exception e)
            {
                // The catch also covers exceptions from the lookups above, not only the CException
                // checks.
                if (asException)
                    throw e;
                else
                    return e.Message;
            }
            return null;
        }

        /// <summary>
        /// True only when no ledger item of this account carries a currency other than the base
        /// currency; a null currency counts as 0 in the comparison.
        /// </summary>
        public static bool CanChangeHasMultiCurrency(CAccount xAccount)
        {
            DBSession dbs = new DBSession();
            String condition = Condition.MakeNumeric("i.Account.ID", xAccount.ID)
                .Merge(
                    Condition.MakeNumericNotEqual($"Isnull(i.CurrentCurrency,0)", (int)CKernelMgr.Instance().BaseCurrencyType)
                );
            object res = dbs.GetFirstResult($"Select i.ID From CGenLdItem i Where {condition}");
            dbs.Close();
            return res == null;
        }

        /// <summary>
        /// With HasSubSb off the set is always emptied. Otherwise a non-null refSubsbs replaces the
        /// whole set, while null keeps the current set; the base save runs in every case.
        /// </summary>
        public void Save(IList refSubsbs)
        {
            if (!HasSubSb)
                SubSbs.Clear();
            else if (refSubsbs != null)
            {
                SubSbs.Clear();
                foreach (CSubSb s in refSubsbs)
                    SubSbs.Add(s);
            }
            base.Save();
        }

        /// <summary>
        /// Tree hooks for creating children: param is the parent account, and the created node is a
        /// leaf or not depending on the hook.
        /// </summary>
        protected override CAccount OnNewLeaf(object param) { return CAccount.New((CAccount)param, true); }
        protected override CAccount OnNewNode(object param) { return CAccount.New((CAccount)param, false); }

        /// <summary>
        /// Opens and closes its own session around the session-taking overload.
        /// </summary>
        public static CAccount New(CAccount parent, bool isLeaf)
        {
            DBSession dbs = new DBSession(false);
            CAccount result = New(parent, isLeaf, dbs);
            dbs.Close();
            return result;
        }

        public static CAccount New(CAccount parent, bool isLeaf, DBSession dbs)
        {
            CAccount result = new CAccount { IsLeaf = isLeaf };
            result.Init(parent, dbs);
            // Each new account starts with an empty assigned SubSb set, so the ValidateSubSb and
            // CheckSubSb checks pass until SubSbs are assigned.
            result.SubSbs = new BindingSet<CSubSb>();
            return result;
        }

        // مرتب سازی گزارش گردش حساب بر اساس کد حسابها
        public static IList GetCodeSortedLeafs(int xID)
        {
            DBSession dbs = new DBSession();
            // The '_%' pattern needs at least one more character after the parent path, so the
            // account xID itself is excluded and only its leaf descendants are returned, in
            // trimmed-code order.
            string sql =
                "select a from CAccount a, CAccount acc where a.IsLeaf=1 and a.Path Like acc.Path+'_%' and acc.ID = " +
                xID +
                " order by rtrim(ltrim(a.Code))";
            IList l = dbs.GetList(sql);
            dbs.Close();
            return l;
        }
    }
}
