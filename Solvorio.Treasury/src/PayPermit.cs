/*
 * Models a payment-permit document: a header deriving from CFinDoc that owns a set of
 * CPayPermitItem rows. Around it are query helpers, a proxy row type for search results, the tree
 * of payment subjects and that tree's factory. Search builds a query through QueryParam that
 * returns either one row per permit or one row per item; both are mapped by alias onto
 * PayPermitProxy and filtered by the per-user condition from UserCondition. On Save, the header
 * totals and last pay date are recomputed from the items before Validate runs. Validate may fill
 * missing item values from header or kernel defaults before it checks them. The subject factory
 * merges one subject node into another inside a single SQL transaction.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Solvorio.Common;

using Solvorio.Tree;

using Solvorio.Kernel;
using System;
using NHibernate;
using System.Threading.Tasks;
using Solvorio.Resource;
using Solvorio.AccessControl;

namespace Solvorio.Treasury
{
    /// <summary>
    /// Payment-permit header; its amounts are derived from Items on each Save, and status
    /// transitions are guarded in OnChangeStatus.
    /// </summary>
    public class CPayPermit : CFinDoc
    {
        /// <summary>
        /// With detail false, the query runs over CPayPermit and returns one row per permit. With
        /// detail true, it runs over CPayPermitItem joined back to its permit and returns one row
        /// per item ordered by ItemNo. In that case the item's Amount and PaidAmount are aliased as
        /// SaveAmount and SavePaidAmount, so the proxy's RemainedAmount becomes a per-item
        /// remainder.
        /// </summary>
        public static Task<IList<PayPermitProxy>> SearchPayPermitsAsync(string cnd, bool detail = false)
        {
            // The user condition is built for alias "pp", which both branches bind to the permit
            // through From or Join. The doc-kind condition targets gd.DocKind, so the GenericDoc
            // join must stay aliased as gd.
            cnd = Condition.MergeIfNotContains(cnd, UserCondition("pp")).AddDocKindCondition("gd.DocKind");
            // In both branches, SubSbName takes the permit's own SubSb name when one is set and
            // falls back to the generic document's SubSb name otherwise.
            if (detail == false)
                return GetListAsync<PayPermitProxy, CPayPermit>(new QueryParam()
                {
                    From = "CPayPermit pp",
                    Select = @"pp.ID as ID, gd.DocNo as DocNo, gd.DocDate as DocDate, pp.DocRefNo as DocRefNo, gd.DocStatus as DocStatus, gd.DocType as DocType, gd.Comments as Comments,
                               gd.DocKind as DocKind, case when subsb is null then gsubsb.Name else subsb.Name end as SubSbName, pp.SaveAmount as SaveAmount, 
                               pp.SavePaidAmount as SavePaidAmount, pp.LastPayDocDate as LastPayDocDate, pp.AttachmentCount as AttachmentCount, 
                               creator.Name as CreatorName, editor.Name as EditorName, confirmer.Name as ConfirmerName",
                    Join = @"left join pp.SubSb subsb left join pp.GenericDoc gd left join gd.SubSb gsubsb left join gd.Creator creator left join gd.Editor editor left join gd.Confirmer confirmer ",
                    Condition = cnd + " Order By gd.DocDate Desc",
                    ResultTransformer = NHibernate.Transform.Transformers.AliasToBean(typeof(PayPermitProxy))
                }, true);
            else
                return GetListAsync<PayPermitProxy, CPayPermitItem>(new QueryParam()
                {
                    From = "CPayPermitItem i",
                    Select = @"pp.ID as ID, gd.DocNo as DocNo, gd.DocDate as DocDate, gd.DocStatus as DocStatus, gd.DocType as DocType, 
                               i.ItemNo as ItemNo, i.Sbj.Name as SbjName, i.Amount as Amount, i.CurrentCurrency as CurrentCurrency,
                               itemSubSb.Name as ItemSubSbName, center.Name as CenterName, place.Name as PlaceName, project.Name as ProjectName, i.Comments as Comments,
                               gd.DocKind as DocKind, case when subsb is null then gsubsb.Name else subsb.Name end as SubSbName, i.Amount as SaveAmount, 
                               i.PaidAmount as SavePaidAmount, i.LastPayDocDate as LastPayDocDate, pp.AttachmentCount as AttachmentCount, 
                               creator.Name as CreatorName, editor.Name as EditorName, confirmer.Name as ConfirmerName",
                    Join = @"left join i.PayPermit pp left join i.SubSb itemSubSb left join i.Center center left join i.Place place left join i.Center center left join i.Project project 
                             left join pp.SubSb subsb left join pp.GenericDoc gd left join gd.SubSb gsubsb left join gd.Creator creator left join gd.Editor editor left join gd.Confirmer confirmer",
                    Condition = cnd + " Order By gd.DocDate Desc, i.ItemNo",
                    ResultTransformer = NHibernate.Transform.Transformers.AliasToBean(typeof(PayPermitProxy))
                }, true);
        }

        /// <summary>
        /// Backing set for Items, created lazily by the getter.
        /// </summary>
        private ISet<CPayPermitItem> items;

        public ISet<CPayPermitItem> Items
        {
            // The first read creates an empty BindingSet, and so does any read after Items is set
            // to null, so the getter never returns null. This lets Sum and Max run without null
            // checks.
            get { return items ?? (items = new BindingSet<CPayPermitItem>()); }
            set { items = value; }
        }

        public string DocRefNo { get; set; }

        /// <summary>
        /// Stored total that Save overwrites with SumAmountItems, so any value assigned directly is
        /// lost on the next Save.
        /// </summary>
        public double SaveAmount { get; set; }

        public double SavePaidAmount { get; set; }


        /// <summary>
        /// Kept as a string and set in Save with Max over the items, so the latest date is chosen
        /// by string ordering. With no items, Max on strings yields null.
        /// </summary>
        public string LastPayDocDate { get; set; }

        /// <summary>
        /// Example: SaveAmount 1000 with SavePaidAmount 400 gives 600.
        /// </summary>
        public double RemainedAmount => SaveAmount - SavePaidAmount;

        /// <summary>
        /// Both sums use each item's base-currency value, so items in different currencies add up
        /// on a common scale.
        /// </summary>
        public double SumPaidAmountItems => Items.Sum(c => c.PaidAmountAsBaseCurrency);

        public double SumAmountItems => Items.Sum(c => c.AmountAsBaseCurrency);

        public int InvalidIndexItem { get; set; }

        /// <summary>
        /// Builds an item prefilled with the default place, the header's currency and SubSb, and
        /// the default project only when a project is required. The item is linked to this permit
        /// but not added to Items here, so the caller must add it.
        /// </summary>
        public CPayPermitItem NewItem()
        {
            return new CPayPermitItem()
            {
                PayPermit = this,
                Place = CKernelMgr.Instance().DefaultPlace,
                Project = CKernelMgr.Instance().ProjectIsRequired ? CKernelMgr.Instance().DefaultProject : null,
                CurrentCurrency = CurrentCurrency,
                SubSb = SubSb
            };
        }

        public override void Save(DBSession xDbs)
        {
            // The lock from GetLockForSave keeps concurrent saves of the same permit from
            // interleaving the recalculation and the persist step.
            lock (GetLockForSave(this))
            {
                // Totals are recomputed before Validate, so its checks see the item sums. A permit
                // with no items gets SaveAmount 0 and is rejected as invalid.
                SaveAmount = SumAmountItems;
                SavePaidAmount = SumPaidAmountItems;
                LastPayDocDate = Items.Max(x => x.LastPayDocDate);
                Validate(xDbs);
                // When items exist and none of them shares the header currency, the header takes
                // the first item's currency. For example, a header in USD with only EUR items
                // becomes EUR. If even one item matches, the header currency stays as it is.
                if (Items.Any() && Items.All(i => i.CurrentCurrency != CurrentCurrency))
                    CurrentCurrency = Items.Select(i => i.CurrentCurrency).FirstOrDefault();

                base.Save(xDbs);
            }
        }

        /// <summary>
        /// Runs only when ControlPayPermitIBNO is on. Every problem is collected first and then
        /// thrown as one ValidationException, one line per item. Items are skipped when they have
        /// no SubSb, when their SSN is reserved, or when their SubSbCodeName already appears in the
        /// message, so a repeated sub-account is reported once.
        /// </summary>
        public void CheckSubSbPayInfo()
        {
            if (!CTreasuryMgr.Instance().ControlPayPermitIBNO)
                return;
            string message = "";
            foreach (CPayPermitItem item in Items)
                if (item.SubSb != null && !message.Contains(item.SubSbCodeName) && !item.SubSb.SSNIsReserved)
                {
                    string localMsg = "";
                    if (CalrenorOther.Empty(item.SubSb.IBNO))
                        localMsg += "شماره شبا".Translate();
                    // The IsLegal flag selects both the validation rule and which identifier name
                    // goes into the message.
                    if (!CalrenorOther.ValidateSSN(item.SubSb.SSN, item.SubSb.IsLegal, false))
                        localMsg += " " + (item.SubSb.IsLegal == true ? "شناسه ملي" : "كد ملي").Translate();
                    if (!CalrenorOther.Empty(localMsg))
                        message += Environment.NewLine + "{0} تفصيلي '{1}' در سطر {2} تعيين نشده است !".Translate(localMsg.Trim(), item.SubSbCodeName, item.ItemNo);
                }

            if (!CalrenorOther.Empty(message))
                throw new ValidationException(message.Trim());
        }

        /// <summary>
        /// Checks run in order and the first failure throws. Along the way, missing SubSb, Project
        /// and Place values on items are filled in, so Validate changes the items. Returns null
        /// when every check passes.
        /// </summary>
        public override string Validate(DBSession dbs, bool asException = true)
        {
            base.Validate(dbs);
            // SaveAmount has already been set from the items by Save, so this rejects permits
            // whose items total zero or less.
            if (SaveAmount <= 0)
                throw new ValidationException("SaveAmount", "مبلغ  كل مجوز نامعتبر است!".Translate());
            if (SaveAmount < SavePaidAmount)
                throw new ValidationException("SaveAmount", "مقدار پرداخت شده براي مجوز {0} از مقدار مجوز بيشتر است".Translate(DocDateNo));
            foreach (CPayPermitItem item in Items)
            {
                if (item.Sbj == null)
                    throw new Exception("موضوع پرداخت سطر {0} تعيين نشده است!".Translate(item.ItemNo));

                // A missing SubSb on an item whose account requires one is taken from the header.
                // The check fails only when the header has no SubSb either.
                if (item.SubSb == null && item is { Account.HasSubSb: true })
                {
                    item.SubSb = SubSb;
                    if (item.SubSb == null)
                        throw new Exception("تفصيلي موضوع {0} در سطر {1} مشخص نشده است !".Translate("\"" + item.SbjName + "\"", "\"" + item.ItemNo.ToString() + "\""));
                }

                // Unlike SubSb and Project, a missing center has no default and fails straight
                // away, but only when centers are enabled and the account uses them.
                if (item.Center == null && CKernelMgr.Instance().UseCenter && item is { Account.HasCenter : true })
                    throw new Exception("مركز هزينه موضوع {0} در سطر {1} مشخص نشده است !".Translate("\"" + item.SbjName + "\"", "\"" + item.ItemNo.ToString() + "\""));
                

                // The default project is used only when ProjectIsRequired. Otherwise a missing
                // project on an account that uses projects is an error.
                if (item.Project == null && CKernelMgr.Instance().UseProject && item is { Account.HasProject : true })
                {
                    if (CKernelMgr.Instance().ProjectIsRequired)
                        item.Project = CKernelMgr.Instance().DefaultProject;
                    if (item.Project == null)
                        throw new Exception("پروژه موضوع {0} در سطر {1} مشخص نشده است !".Translate("\"" + item.SbjName + "\"", "\"" + item.ItemNo.ToString() + "\""));
                }

                // A missing place is always filled from the kernel default and never raises an
                // error.
                if (item.Place == null)
                    item.Place = CKernelMgr.Instance().DefaultPlace;

                // When the item has no SubSb, the null-conditional result is null and "?? false"
                // skips the check. The place check runs only against an existing SubSb.
                if (!item.SubSb?.CheckPlace(item.PlaceID) ?? false)
                    throw new Exception("محل {0} براي تفصيلي {1} در سطر {2} مجاز نمي باشد".Translate("\"" + item.Place.CodeName + "\"", "\"" + item.SubSb.CodeName + "\"", "\"" + item.ItemNo.ToString() + "\""));

                // Idle sub-accounts are rejected only on new items, so rows that were already
                // saved keep their SubSb.
                if (item.IsNew && item.SubSb?.IsIdle == true)
                    throw new Exception("تفصيلي {0} در سطر {1} غيرفعال است !".Translate("\"" + item.SubSb.CodeName + "\"", "\"" + item.ItemNo.ToString() + "\""));

                // Per-item counterpart of the header paid-versus-amount check.
                if (item.Amount < item.PaidAmount)
                    throw new Exception("مقدار پرداخت شده براي مجوز {0} از مقدار مجوز بيشتر است".Translate(DocDateNo));
            }

            return null;
        }

        public override void OnChangeStatus(ISession s, EDocStatus fromStatus, EDocStatus toStatus, bool generateGenldItems = false)
        {
            base.OnChangeStatus(s, fromStatus, toStatus, generateGenldItems);
            // Moving from Confirmed back to Draft is blocked while any CPaySbjItem has a SubjDocID
            // equal to one of this permit's item IDs.
            if (fromStatus == EDocStatus.Confirmed && toStatus == EDocStatus.Draft)
            {
                if (Exist<CPaySbjItem>(s, Condition.MakeInNumeric("{0}.SubjDocID", Items.Select(i => i.ID))))
                    throw new Exception("رسيدهاي پرداختي وجود دارند كه موضوعات پرداخت با اين مجوز دارند لذا تا قبل از حذف آنها امكان پيش نويس كردن وجود ندارد!".Translate());
            }
            // Confirming runs CheckSubSbPayInfo; its exception propagates and stops the status
            // change.
            if (fromStatus == EDocStatus.Draft && toStatus == EDocStatus.Confirmed)
            {
                try
                {
                    CheckSubSbPayInfo();
                }
                catch (Exception xEx)
                {
                    throw xEx;
                }
            }
        }

        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            // Resets the enumerator of the loaded Items set after the base load.
            Items?.GetEnumerator().Reset();
        }

        public override bool UserAllowConfirm() => AccessMgr.Instance().IsPermitted("CONFIRM_PAYPERMIT");

        /// <summary>
        /// Finds a permit by DocNo, limited to documents dated within the current year's start and
        /// end dates. Returns null when none is found. It opens its own DBSession and closes it in
        /// finally, even when the lookup throws.
        /// </summary>
        public static CPayPermit GetByDocNo(int xDocNo)
        {
            DBSession dbs = new DBSession(false, true);
            try
            {
                CPayPermit payPermit = Get<CPayPermit>(dbs, Condition.Merge(Condition.MakeNumeric("{0}.GenericDoc.DocNo", xDocNo.ToString(), true), Condition.Make("{0}.GenericDoc.DocDate", CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate), true));
                payPermit?.OnGetX(dbs.Session);
                return payPermit;
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Returns null, not an empty list, for a null or empty ids argument. Otherwise it returns
        /// the IDs of items on the given permits whose status is beyond Draft and whose PaidAmount
        /// is still below Amount.
        /// </summary>
        public static IList<int> GetRemainedItemsByID(IEnumerable<int> ids)
        {
            if (ids is null || !ids.Any())
                return null;

            // The "DocStatus > Draft" comparison relies on the numeric order of EDocStatus values.
            string condition = Condition.Merge(Condition.MakeInNumeric("{0}.PayPermit", ids),
                                              "{0}.PayPermit.GenericDoc.DocStatus > " + (int)EDocStatus.Draft,
                                              "{0}.PaidAmount < {0}.Amount");
            return GetList<int, CPayPermitItem>(new QueryParam() { Select = "{0}.ID", Condition = condition });
        }

        /// <summary>
        /// Returns null for an unsaved permit. Otherwise it returns the payment subject items
        /// linked to this permit's items through SubjDocID, the same link that OnChangeStatus
        /// checks.
        /// </summary>
        public IList<CPaySbjItem> GetPaySubItems()
        {
            return !this.IsNew ? GetList<CPaySbjItem>(Condition.MakeInNumeric("{0}.SubjDocID", this.Items.Select(i => i.ID))) : null;
        }

        public override string GetUserCondition(string alias = "{0}",Solvorio.Common.IUser usr = null)
        {
            return UserCondition(alias, usr);
        }

        /// <summary>
        /// Merges the SubSb restriction on the header with NotExists clauses, each of which tests
        /// the permit's items against a factory's user condition for one field. The place, project
        /// and center clauses apply only when the kernel enables them; otherwise they add an empty
        /// string to Merge. The subject and item-SubSb clauses always apply.
        /// </summary>
        public static string UserCondition(string alias = "{0}", Solvorio.Common.IUser usr=null)
        {
            return Condition.Merge(
                                  CKernelMgr.SubSbFactory.GetUserCondition(alias + ".SubSb",usr),
                                  CKernelMgr.Instance().UsePlace ? Condition.NotExists<CPayPermitItem>("{0}.PayPermit", CKernelMgr.PlaceFactory.GetUserCondition("{0}.Place",usr,false,true), alias) : "",
                                  CKernelMgr.Instance().UseProject ? Condition.NotExists<CPayPermitItem>("{0}.PayPermit",  CKernelMgr.ProjectFactory.GetUserCondition("{0}.Project", usr, false, true), alias) : "",
                                  CKernelMgr.Instance().UseCenter ? Condition.NotExists<CPayPermitItem>("{0}.PayPermit",  CKernelMgr.CenterFactory.GetUserCondition("{0}.Center", usr, false, true), alias) : "",
                                  Condition.NotExists<CPayPermitItem>("{0}.PayPermit", CTreasuryMgr.PaySbjFactory.GetUserCondition("{0}.Sbj",usr,false,true), alias),
                                  Condition.NotExists<CPayPermitItem>("{0}.PayPermit", CKernelMgr.SubSbFactory.GetUserCondition("{0}.SubSb", usr, false, true), alias)
                              );
        }

        #region Abstract Methods
        /// <summary>
        /// Each static value is paired with an instance override so that callers holding either the
        /// type or an instance get the same answer.
        /// </summary>
        public static string LOG_SYSTEM => "TREASURY";
        public override string LogSystem => LOG_SYSTEM;

        public static string DOC_TYPE => "PayPermit";
        public override string DocType => DOC_TYPE;

        public static string DOC_TYPE_TITLE => "مجوز پرداخت".Translate();
        public override string DocTypeTitle => DOC_TYPE_TITLE;

        #endregion Abstract Methods
    }

    /// <summary>
    /// Row shape for SearchPayPermitsAsync; property names must match the Select aliases exactly,
    /// because AliasToBean fills them by name.
    /// </summary>
    public class PayPermitProxy : GenericDocProxy
    {
        public string DocRefNo { get; set; }
        public int ItemNo { get; set; }

        public string SbjName { get; set; }

        public string ItemSubSbName { get; set; }
        public double Amount { get; set; }
        public string PlaceName { get; set; }
        public string CenterName { get; set; }
        public string ProjectName { get; set; }

        public double SaveAmount { get; set; }

        public double SavePaidAmount { get; set; }


        public string LastPayDocDate { get; set; }

        /// <summary>
        /// Remainder per permit or per item, depending on which search branch filled the row.
        /// </summary>
        public double RemainedAmount => SaveAmount - SavePaidAmount;
    }

    /// <summary>
    /// Node in the payment-subject tree. A leaf carries the account, and optionally the center and
    /// SubSb, that items using it post to.
    /// </summary>
    public class CPaySbj : CTree<CPaySbj>, ISbj
    {
        /// <summary>
        /// Overload that runs the session-taking New inside CalrenorOther.RunWithDBSession.
        /// </summary>
        public static CPaySbj New(CPaySbj parent, bool isLeaf)
        {
            return CalrenorOther.RunWithDBSession(dbs => New(parent, isLeaf, dbs));
        }
        public static CPaySbj New(CPaySbj parent, bool isLeaf, DBSession dbs)
        {
            CPaySbj newNode = new CPaySbj() { IsLeaf = isLeaf };
            newNode.Init(parent, dbs);
            return newNode;
        }
        /// <summary>
        /// The param is the parent node and must be a CPaySbj or null, because the cast throws for
        /// any other type.
        /// </summary>
        protected override CPaySbj OnNewLeaf(object param)
        {
            return New((CPaySbj)param, true);
        }
        protected override CPaySbj OnNewNode(object param)
        {
            return New((CPaySbj)param, false);
        }

        #region ISbj Implementation

        public bool IsForceDetail { get; set; }
        public CAccount Account { get; set; }

        public CCenter Center { get; set; }

        public CSubSb SubSb { get; set; }

        public string AccountDsc => Account?.DisplayName;

        public string SubSbDsc => SubSb?.DisplayName;

        /// <summary>
        /// Only a leaf with an account shows the account. For example, Name "X" with account
        /// display "Y" gives "X ( Y )".
        /// </summary>
        public string NameWithAccount
        {
            get
            {
                if (IsLeaf && Account != null)
                    return Name + " ( " + AccountDsc + " )";
                else
                    return Name;
            }
        }

        /// <summary>
        /// Returns 0 when no account is set. The setter replaces Account with the entity loaded by
        /// ID.
        /// </summary>
        public int AccountID
        {
            get { return Account?.ID ?? 0; }
            set { Account = Get<CAccount>(value); }
        }

        public int SubSbID
        {
            get { return SubSb?.ID ?? 0; }
            set { SubSb = Get<CSubSb>(value); }
        }

        public long SubSbCode
        {
            get { return SubSb?.Code ?? 0; }
            // The setter looks the SubSb up by Code through a condition string, not by ID.
            set { SubSb = Get<CSubSb>("{0}.Code=" + value.ToString()); }
        }

        public long AccountCode
        {
            get { return Account?.Code ?? 0; }
            set { Account = Get<CAccount>("{0}.Code=" + value.ToString()); }
        }

        #endregion ISbj Implementation

        #region Subject Permissions
        public string PaySubjectClass { get; set; }

        /// <summary>
        /// True when PaySubjectClass is non-empty according to CalrenorOther.Empty.
        /// </summary>
        public bool HasSubject => !CalrenorOther.Empty(PaySubjectClass);

        public string SubjectTitle => CTreasuryMgr.getTitleOfStaredPaySubject(PaySubjectClass);

        public virtual string TypeTitle => "موضوع".Translate();

        #endregion Subject Permissions
        /// <summary>
        /// Problems are added through AddValidationException instead of being thrown, so both the
        /// duplicate-name check and the missing-account check on leaves are reported together.
        /// </summary>
        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);
            AddValidationException(ValidateExistByField(s, this, "عنوان".Translate(), "Name"));
            if (IsLeaf && Account == null)
                AddValidationException("حساب معين وارد نشده است".Translate());
        }


    }

    /// <summary>
    /// Tree factory for CPaySbj; one shared instance comes from Instance().
    /// </summary>
    public class CPaySubjectFactory : CTreeFactory<CPaySbj>
    {
        private static CPaySubjectFactory _instance = null;
        public override string BizTitle => "موضوع پرداخت".Translate();
        public override string BizPluralTitle => "موضوعات پرداخت".Translate();
        public override string NodeTitle => "گروه {0}".Translate(BizTitle);
        public override string System => "TREASURY";
        public override bool UseCode => false;
        /// <summary>
        /// Merge and insert are allowed only for users holding the matching permission keys.
        /// </summary>
        public override bool AllowMerge => AccessMgr.Instance().IsPermitted("MERGE_PAYSBJ");
        public override bool AllowInsert => AccessMgr.Instance().IsPermitted("DEFINE_PAYSBJ");
        public static CPaySubjectFactory Instance()
        {
            // Creates the instance on first call and reuses it afterwards.
            if (_instance is null)
                _instance = new CPaySubjectFactory();
            return _instance;
        }
        public override IList GetAccessControlNodeList()
        {
            // The node list comes from GetTreeList starting at a null parent.
            return GetTreeList(null, true) as IList;
        }

        public override bool AssignNewCode => false;


        public override CPaySbj NewLeaf(object param, DBSession dbs)
        {
            return CPaySbj.New((CPaySbj)param, true, dbs);
        }
        public override CPaySbj NewNode(object param, DBSession dbs)
        {
            return CPaySbj.New((CPaySbj)param, false, dbs);
        }
        public override void Test() { }

        /// <summary>
        /// Repoints every foreign-key reference from src to dst, then deletes src, all in one
        /// transaction. The param text is appended to Comments on RcvSbjItem and PaySbjItem rows.
        /// </summary>
        public override void Merge(ITreeNode src, ITreeNode dst, object param = null)
        {
            var description = Convert.ToString(param);
            // Each SFKey names a table and field that refer to PaySbj rows and are rewritten in
            // the loop.
            SFKey[] fks = DBOpr.GetPKeys(HBFactory.Instance().Database, "PaySbj");
            global::SqlServer.SqlConnection cnn = new global::SqlServer.SqlConnection(HBFactory.Instance().ConnectionString(HBFactory.Instance().Database));
            cnn.Open();
            global::SqlServer.SqlTransaction trans = cnn.BeginTransaction();
            global::SqlServer.SqlCommand cmd = cnn.CreateCommand();
            cmd.Transaction = trans;
            cmd.Parameters.AddWithValue("@Description", description);
            try
            {
                foreach (SFKey fk in fks)
                {
                    // The probe query "where id = -1" only tests whether the table has an id
                    // column. If the probe succeeds, a failed update rethrows and rolls back
                    // everything. If the probe fails, the update is tried again, and if that fails
                    // too, the rows referencing src are deleted.
                    bool idColumnExists = false;
                    try
                    {
                        cmd.CommandText = "select count(id) from " + fk.table + " where id = -1";
                        cmd.ExecuteScalar();
                        idColumnExists = true;
                        // Only the description travels as a SQL parameter; table names, field
                        // names and IDs are concatenated into the command text.
                        cmd.CommandText = "Update " + fk.table + " Set " + fk.field + "=" + dst.ID.ToString() + (fk.table == "RcvSbjItem" || fk.table == "PaySbjItem" ? ",Comments= Comments + ' ' + @Description" : "") + " Where " + fk.field + "=" + src.ID.ToString();
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception x)
                    {
                        if (idColumnExists)
                            throw x;

                        try
                        {
                            cmd.CommandText = "Update " + fk.table + " Set " + fk.field + "=" + dst.ID.ToString() + (fk.table == "RcvSbjItem" || fk.table == "PaySbjItem" ? ",Comments= Comments + ' ' + @Description" : "") + " Where " + fk.field + "=" + src.ID.ToString();
                            cmd.ExecuteNonQuery();
                        }
                        catch
                        {
                            cmd.CommandText = "delete " + fk.table + " Where " + fk.field + "=" + src.ID.ToString();
                            cmd.ExecuteNonQuery();
                        }
                    }

                }

                // The source node row is deleted only after every reference has been moved. Commit
                // follows, and then the merge is logged against dst.
                cmd.CommandText = "Delete From " + TableName + " Where ID=" + src.ID.ToString();
                cmd.ExecuteNonQuery();
                trans.Commit();
                Log.AddLog("RcvSbj", BizTitle, null, null, "تلفيق {0} {1} در {2}".Translate(BizTitle, "\"" + src.DisplayName + "\"", "\"" + dst.DisplayName + "\""), "تلفيق {0}".Translate(BizTitle), dst.ID);
            }
            catch (Exception x)
            {
                // Any failure before commit rolls back all the updates and deletes of this merge.
                trans.Rollback();
                throw x;
            }
            finally
            {
                cnn.Close();
            }
        }

        public override object GetView(object param, EViewAction action)
        {
            // Only the Review action builds a view; every other action returns null.
            if (action == EViewAction.Review)
            {
                var rvInfo = new ReviewInfo() { TreeFactory = this };
                var master = "Sbj";
                rvInfo.Master.CacheTypes = new Type[] { typeof(CPaySbjItem), NodeType };
                rvInfo.Master.Name = master + "Review";
                rvInfo.Master.Title = "مرور موضوعات پرداخت".Translate();
                rvInfo.Master.Columns.AddRange(PaySbjReview.GetColumns());
                rvInfo.Master.GetListAsync = new GetReviewDataDelegateAsync(PaySbjReview.GetReviewMasterDataAsync);

                // Adds one detail tab per account type except Account, skipping Place, Center and
                // Project when the kernel has them disabled.
                foreach (EAccountType accType in Enum.GetValues(typeof(EAccountType)))
                    if (accType != EAccountType.Place || CKernelMgr.Instance().UsePlace)
                        if (accType != EAccountType.Center || CKernelMgr.Instance().UseCenter)
                            if (accType != EAccountType.Project || CKernelMgr.Instance().UseProject)
                                if (accType != EAccountType.Account)
                                {
                                    var factory = CKernelMgr.GetAccountFactory(accType);
                                    var RvDetailInfo = new ReviewDataInfo() { Name = accType.ToString(), Title = factory.BizTitle };
                                    RvDetailInfo.Columns.AddRange(PaySbjReview.GetColumns());
                                    RvDetailInfo.GetListAsync = new GetReviewDataDelegateAsync(PaySbjReview.GetReviewDetailDataAsync);
                                    Type[] types = { CKernelMgr.AccountFactory.NodeType, CKernelMgr.SubSbFactory.NodeType, CKernelMgr.PlaceFactory.NodeType, CKernelMgr.CenterFactory.NodeType, CKernelMgr.ProjectFactory.NodeType };
                                    // The types array is indexed by the enum's numeric value, so
                                    // the EAccountType order must match Account, SubSb, Place,
                                    // Center, Project.
                                    RvDetailInfo.CacheTypes = new Type[] { types[(int)accType] };
                                    rvInfo.Details.Add(RvDetailInfo);
                                }
                return rvInfo;
            }
            else
                return null;
        }


    }


}
