/*
 * Models an accounting document that owns ledger items (CGenLdItem), receive/pay documents and
 * TTMS items, and can stand in for a richer parent document (IFinDoc). Many display and rule
 * properties delegate to that parent once it is set or loaded by this document's ID. Items enter
 * through AddGenLdItem, which fills defaults and checks each account's dimensions, and
 * ChkGenldItems normalizes them and reports whether debits equal credits. OnSave and OnUpdate
 * first assign a sequence number for the document's day (updateGenNo) and then run CheckApproved,
 * which rejects changes dated on or before the approval or account lock date; OnDelete runs only
 * the date check. Static helpers query and bulk-assign those numbers within the current fiscal
 * year.
 */
using Solvorio.AccessControl;
using
    Solvorio.Common;
using NHibernate;
using NHibernate.Classic;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Resource;
using Solvorio.Tree;
using static Solvorio.Common.CalrenorDateTime;
using static System.FormattableString;

namespace Solvorio.Kernel
{
    /// <summary>
    /// The GetOrNew attribute lists DocDate, DocNo, ClassName, DocType and DocKind with MatchAll,
    /// together with ID, GenericDoc and ClassName as the check keys.
    /// </summary>
    [GetOrNew("DocDate,DocNo,ClassName,DocType,DocKind", EGetOrNewMatchOptions.MatchAll, CheckByID = "ID", CheckByProperty = "GenericDoc", CheckByClass = "ClassName")]
    [DisplayName("رويداد")]
    public class CGenericDoc : CPersistable, IDoc, ICurrencyable, IGenericDoc
    {
        /// <summary>
        /// Builds the text from DocDescription plus the translated ID suffix, so a loaded parent
        /// document also changes this text.
        /// </summary>
        public override string ToString()
        {
            return DocDescription + " شناسه {0}".Translate ( ID );
        }

        /// <summary>
        /// Convenience overload that unwraps the DBSession and runs the same checks on its
        /// NHibernate session.
        /// </summary>
        public bool ChkGenldItems(DBSession dbs)
        {
            return ChkGenldItems(dbs.Session);
        }

        /// <summary>
        /// Prepares every ledger item for saving and returns Balanced. With no items the document
        /// counts as valid. With items but an empty DocDate it returns false before any item is
        /// touched.
        /// </summary>
        public virtual bool ChkGenldItems(ISession s)
        {
            if (GenLdItems == null)
                return true;

            if (GenLdItems.Count == 0)
                return true;

            if (DocDate == "")
                return false;

            // Caches the ledger header fetched for this date, so at most one GetGenLd call is made
            // however many items need reassigning.
            CGenLd defGenLd = null;

            foreach (var gl in GenLdItems)
            {
                // Sets the back-reference and copies the document date onto each item, so items
                // always carry the document's date.
                gl.GenericDoc = this;

                gl.ItemDate = DocDate;
                // When the item's date no longer matches its header's date, the item is moved to
                // the header for the new date and DocKind.
                if (ValidDate(gl.ItemDate) && !gl.ItemDate.Equals(gl.GenLdDate))
                    gl.GenLd = defGenLd ?? (defGenLd = CKernelMgr.Instance().GetGenLd(DocDate, this.DocKind, s));

                // Moves a negative credit to the debit side. Example: Debit 0, Credit -40 becomes
                // Debit 40, Credit 0.
                if (gl.Credit < 0)
                {
                    gl.Debit -= gl.Credit;
                    gl.Credit = 0;
                }

                // Mirrors the step above for a negative debit. It runs after the credit step, so a
                // row with both sides negative ends with the net amount on one side.
                if (gl.Debit < 0)
                {
                    gl.Credit -= gl.Debit;
                    gl.Debit = 0;
                }

                // Descriptions longer than 255 characters are cut to 250 characters plus " ...",
                // 254 characters in all.
                if (!gl.Dsc.Empty() && gl.Dsc.Length > 255)
                    gl.Dsc = gl.Dsc.Substring(0, 250) + " ...";

                gl.Validate(s);
            }

            return Balanced;
        }

        /// <summary>
        /// After the base load, calls Reset on a new enumerator of each collection that is
        /// non-null.
        /// </summary>
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            DocItems?.GetEnumerator().Reset();
            GenLdItems?.GetEnumerator().Reset();
            TTMSItems?.GetEnumerator().Reset();
        }

        #region  ---------------- Public Properties

        public const string GenNoField = "GenNo";
        /// <summary>
        /// Holds the per-day sequence number that updateGenNo assigns when UseGenNo is 1 or 3. Zero
        /// means no number has been assigned.
        /// </summary>
        public int GenNo { get; set; }

        /// <summary>
        /// Shows an empty string instead of 0 for documents without a number.
        /// </summary>
        public string GenNoTxt => GenNo != 0 ? GenNo.ToString() : "";

        /// <summary>
        /// Holds the alternative sequence number that updateGenNo fills instead of GenNo when
        /// UseGenNo is 5.
        /// </summary>
        public int GenLdRefNo { get; set; }

        public string GenLdRefNoTxt => GenLdRefNo != 0 ? GenLdRefNo.ToString() : "";

        public int DocNo { get; set; }

        /// <summary>
        /// Stored as a string and compared ordinally throughout this class, so dates must share one
        /// fixed-width format for the order checks to hold.
        /// </summary>
        public string DocDate { get; set; }

        public string ConfirmDate { get; set; }

        /// <summary>
        /// The Unicode left-to-right mark keeps the date and number in order inside right-to-left
        /// text. DocNo is left-padded with spaces to five characters.
        /// </summary>
        public string DocDateNo => DocDate + "\u200E - " + DocNo.ToString().PadLeft(5,' ');

        /// <summary>
        /// Trim drops the trailing space when DocKindTitle is empty, which is every kind except
        /// DocKind2.
        /// </summary>
        public string DocNoKind => (DocNo + " " + DocKindTitle).Trim();

        EDocStatus _docStatus;
        /// <summary>
        /// The setter records the first status assigned after construction in OldStatus, while it
        /// is still -1.
        /// </summary>
        public EDocStatus DocStatus
        {
            get => _docStatus;
            set
            {
                _docStatus = value;
                // The constructor sets DocStatus while OldStatus is still 0 and only then sets
                // OldStatus to -1. The constructor's Draft value is therefore not recorded; the
                // next assignment is.
                if (OldStatus == -1)
                    OldStatus = (int)value;
            }
        }


        public EDocKind DocKind { get; set; }

        /// <summary>
        /// Whether the document was made here or read from another database.
        /// </summary>
        public EObjectType ObjType { get; set; }

        /// <summary>
        /// Only DocKind2 has a title. All other kinds yield an empty string, which callers rely on
        /// to add nothing.
        /// </summary>
        public string DocKindTitle => DocKind == EDocKind.DocKind2 ? "شعبه دو".Translate() : "";

        public string DocKindNum => ((int)DocKind).ToString();

        public string Comments { get; set; }

        public virtual CSubSb SubSb { get; set; }

        public string SubSbName => SubSb?.Name ?? "";

        public long SubSbCode => SubSb?.Code ?? 0;

        /// <summary>
        /// Falls back to "-" when there is no SubSb or it has an empty name.
        /// </summary>
        public string SubSbCodeName => !SubSbName.Empty() ? $"{SubSbCode} {SubSbName}" : "-";

        public virtual string SubSbNameComments => (SubSbName + " " + Comments).Trim();

        ISet<CRcvPayDoc> docItems;
        public ISet<CRcvPayDoc> DocItems
        {
            // Created lazily as a BindingSet, so the getter never returns null even before
            // NHibernate assigns a collection.
            get => docItems ?? (docItems = new BindingSet<CRcvPayDoc>());
            set => docItems = value;
        }

        ISet<CGenLdItem> _genLdItems;

        [Loggable(false, false)]
        [Exportable(false)]
        public ISet<CGenLdItem> GenLdItems
        {
            // Lazily created like DocItems. A document with no items therefore reports Count 0
            // rather than null.
            get => _genLdItems ?? (_genLdItems = new BindingSet<CGenLdItem>());
            set => _genLdItems = value;
        }

        /// <summary>
        /// Checks the database rather than the in-memory set, so items added but not yet saved do
        /// not count, and new documents always report false.
        /// </summary>
        public bool HasGenldItems => !IsNew && Exist<CGenLdItem>(Condition.MakeNumeric("{0}.GenericDoc", ID));

        [Loggable(true, false)]
        [Exportable(false)]
        public ISet<CTTMSBase> TTMSItems
        {
            // Lazily created, backed by the _ttmsItems field declared below.
            get => _ttmsItems ?? (_ttmsItems = new BindingSet<CTTMSBase>());
            set => _ttmsItems = value;
        }

        ISet<CTTMSBase> _ttmsItems;

        /// <summary>
        /// A document is idle whenever its parent is. Setting the value writes only to this
        /// object's base state.
        /// </summary>
        public override bool IsIdle
        {
            get => _parentDoc?.IsIdle ?? base.IsIdle;
            set => base.IsIdle = value;
        }

        /// <summary>
        /// An idle document shows the translated idle title instead of its status description.
        /// </summary>
        public string DocStatusTitle => IsIdle ? "باطل".Translate() : DocStatus.GetEnumDescription();

        [FetchByHql("Select gd.ClassName From CGenericDoc gd Where gd={0}")]
        public virtual CGenericDoc RefDoc { get => refDoc; set => refDoc = value; }

        public CAppUser Creator { get; set; }

        public CAppUser Editor { get; set; }

        public CAppUser Confirmer { get; set; }

        public CAppUser Observer { get; set; }

        /// <summary>
        /// Each signature is loaded from attachments on every read. The result is null when the
        /// user is missing or has no attachments.
        /// </summary>
        public byte[] CreatorSign => Creator == null ? null : GetUserSign(Creator.ID);
        public byte[] ConfirmerSign => Confirmer == null ? null : GetUserSign(Confirmer.ID);
        public byte[] ObserverSign => Observer == null ? null : GetUserSign(Observer.ID);

        /// <summary>
        /// Returns the data of the first attachment stored for the user ID, or null when the list
        /// is missing or empty.
        /// </summary>
        public static byte[] GetUserSign(int userId)
        {
            var attachmentList = AttachmentList.Load(userId);
            return attachmentList == null || attachmentList.Count == 0 ? null : attachmentList[0].Data;
        }

        /// <summary>
        /// Without a parent, joins the type title, the number when positive, and the kind title.
        /// Example: type title T, DocNo 12, DocKind1 gives "T 12"; TrimEnd removes the space left
        /// by the empty kind title.
        /// </summary>
        public string DocDescription => _parentDoc?.DocDescription ?? (DocTypeTitle + (DocNo > 0 ? " " + DocNo : "") + (" " + DocKindTitle).TrimEnd());

        public override string LogDescription => DocDescription;

        public override string FullLogDescription => DocDescriptionDate;

        /// <summary>
        /// Appends " - " and the date only when DocDate is non-empty.
        /// </summary>
        public string DocDescriptionDate => DocDescription + (!DocDate.Empty() ? " - " + DocDate : "");

        /// <summary>
        /// Totals are rounded to the system's DecimalDigits so Balanced compares values at ledger
        /// precision.
        /// </summary>
        public double DebitAmount => Math.Round(GenLdItems.Sum(item => item.Debit), CKernelMgr.Instance().DecimalDigits);

        public double CreditAmount => Math.Round(GenLdItems.Sum(item => item.Credit), CKernelMgr.Instance().DecimalDigits);

        public double DocAmount { get; set; }

        /// <summary>
        /// Compared through CKernelMgr.IsEqual on the rounded totals. ChkGenldItems returns this
        /// value after normalizing the items.
        /// </summary>
        public bool Balanced => CKernelMgr.IsEqual(DebitAmount, CreditAmount);

        public virtual string DocType
        {
            // Reads from the parent when one is loaded. Writes always go to the local field, which
            // is then hidden while a parent exists.
            get => _parentDoc != null ? _parentDoc.DocType : docType;
            set => docType = value;
        }

        #endregion

        #region  ---------------- Protected Vars

        protected CGenericDoc refDoc;
        /// <summary>
        /// Starts at -1 after construction; the DocStatus setter uses that marker to capture the
        /// first status assigned.
        /// </summary>
        protected int OldStatus;

        #endregion

        #region  ---------------- Private Properties

        /// <summary>
        /// Starts empty so the ClassName getter falls back to the base value until something
        /// assigns a name.
        /// </summary>
        string className = "";
        protected string docType;
        /// <summary>
        /// Set by the constructor, the ParentDoc setter or LoadParentDoc. Many members delegate to
        /// it when it is non-null.
        /// </summary>
        IFinDoc _parentDoc;

        #endregion

        /// <summary>
        /// The order here matters: DocStatus is assigned before OldStatus becomes -1, so this
        /// default is not taken as the recorded status.
        /// </summary>
        public CGenericDoc()
        {
            DocStatus = EDocStatus.Draft;
            OldStatus = -1;
            ObjType = EObjectType.Voucher;
            DocKind = EDocKind.DocKind1;
        }

        /// <summary>
        /// Attaching the parent up front means later reads never open a session to load it.
        /// </summary>
        public CGenericDoc(IFinDoc xParentDoc) : this()
        {
            _parentDoc = xParentDoc;
        }

        #region  ---------------- Persistable Overriding

        public override string ClassName
        {
            // Precedence is parent class name, then an explicitly assigned name, then the base
            // class name.
            get => _parentDoc?.ClassName ?? (!className.Empty() ? className : base.ClassName);
            set => className = value;
        }

        /// <summary>
        /// Editing is allowed by an explicit override, a Draft status, or a system level below 20.
        /// Otherwise the message is stored here and copied to the parent, which must then be a
        /// CFinDoc.
        /// </summary>
        public override bool CanEdit
        {
            get
            {
                // Clears any message from an earlier check so a successful result leaves no stale
                // text behind.
                _msg = null;
                if (_canEdit.GetValueOrDefault() || DocStatus == EDocStatus.Draft || (int)AppConfig.Instance(false).SystemLevel < 20)
                    return true;

                _msg = "ويرايش {0} تنها در وضعيت پيش نويس ممكن مي باشد".Translate(DocDescription);
                if (_parentDoc != null)
                    ((CFinDoc)_parentDoc)._msg = _msg;
                return false;
            }
        }

        /// <summary>
        /// Follows the same rules as CanEdit, with a delete message.
        /// </summary>
        public override bool CanDelete
        {
            get
            {
                _msg = null;
                if (_canDelete.GetValueOrDefault() || DocStatus == EDocStatus.Draft || (int)AppConfig.Instance(false).SystemLevel < 20)
                    return true;

                _msg = "حذف {0} تنها در وضعيت پيش نويس ممكن مي باشد".Translate(DocDescription);
                if (_parentDoc != null)
                    ((CFinDoc)_parentDoc)._msg = _msg;
                return false;
            }
        }

        #endregion

        #region  ---------------- Parent Doc Loading

        /// <summary>
        /// Lets callers test for a parent without triggering the lazy load that ParentDoc performs.
        /// </summary>
        public bool ParentDocIsLoaded()
        {
            return _parentDoc != null;
        }

        /// <summary>
        /// On first read without a parent, opens a short-lived session, loads the parent by this
        /// document's ID and closes the session in finally, even if loading throws. The result may
        /// still be null.
        /// </summary>
        public IFinDoc ParentDoc
        {
            get
            {
                if (_parentDoc != null)
                    return _parentDoc;

                var dbs = new DBSession(false);
                try
                {
                    LoadParentDoc(dbs, false, false);
                }
                finally
                {
                    dbs.Close();
                }
                return _parentDoc;
            }
            set => _parentDoc = value;
        }

        /// <summary>
        /// Same as ParentDoc but passes getX true to the loader. It has no setter.
        /// </summary>
        public IFinDoc ParentDocX
        {
            get
            {
                if (_parentDoc != null)
                    return _parentDoc;

                var dbs = new DBSession(false);
                try
                {
                    LoadParentDoc(dbs, false, true);
                }
                finally
                {
                    dbs.Close();
                }
                return _parentDoc;
            }
        }

        /// <summary>
        /// The kernel manager computes the title from this document only when no parent is loaded.
        /// </summary>
        public virtual string DocTypeTitle => _parentDoc?.DocTypeTitle ?? CKernelMgr.Instance().GetDocTypeTitle(this);

        public virtual string DocTypeKindTitle => _parentDoc?.DocTypeKindTitle ?? CKernelMgr.Instance().GetDocTypeKindTitle(this);

        /// <summary>
        /// Synchronous wrapper that blocks on LoadParentDocAsync through CalrenorOther.RunSync.
        /// </summary>
        public IFinDoc LoadParentDoc(ISession dbs, bool force = false, bool getX = false)
        {
            return CalrenorOther.RunSync(() => LoadParentDocAsync(dbs, force, getX));
        }

        /// <summary>
        /// Loads the parent using this document's own ID, so the parent shares that ID. The cached
        /// parent is reused unless force is true.
        /// </summary>
        public async Task<IFinDoc> LoadParentDocAsync(ISession dbs, bool force = false, bool getX = false)
        {
            if (_parentDoc == null || force)
                _parentDoc = await CKernelMgr.Instance().LoadDocAsync(dbs, ID, getX);
            return _parentDoc;
        }

        public IFinDoc LoadParentDoc(DBSession dbs, bool force = false, bool getX = false)
        {
            return LoadParentDoc(dbs.Session, force, getX);
        }

        /// <summary>
        /// Opens and always closes its own session. The loaded parent stays cached on this object
        /// after the session is gone.
        /// </summary>
        public IFinDoc LoadParentDoc(bool force = false, bool getX = false)
        {
            var dbs = new DBSession(false);
            try
            {
                return LoadParentDoc(dbs, force, getX);
            }
            finally
            {
                dbs.Close();
            }
        }

        #endregion

        public string GetUserCondition(string alias = "{0}", IUser usr = null)
        {
            return UserCondition(alias, usr);
        }

        /// <summary>
        /// Builds a filter from NotExists clauses: a document passes only if none of its ledger
        /// items match the condition each factory builds for the user on Place, Project, Center,
        /// Account and SubSb. Place, Project and Center are included only when the system uses
        /// them.
        /// </summary>
        public static string UserCondition(string alias = "{0}", IUser usr = null)
        {
            return Condition.Merge(
                CKernelMgr.Instance().UsePlace ? Condition.NotExists<CGenLdItem>("{0}.GenericDoc", CKernelMgr.PlaceFactory.GetUserCondition("{0}.Place", usr,false, true), alias) : "",
                CKernelMgr.Instance().UseProject ? Condition.NotExists<CGenLdItem>("{0}.GenericDoc", CKernelMgr.ProjectFactory.GetUserCondition("{0}.Project", usr, false, true), alias) : "",
                CKernelMgr.Instance().UseCenter ? Condition.NotExists<CGenLdItem>("{0}.GenericDoc", CKernelMgr.CenterFactory.GetUserCondition("{0}.Center", usr, false, true), alias) : "",
                Condition.NotExists<CGenLdItem>("{0}.GenericDoc", CKernelMgr.AccountFactory.GetUserCondition("{0}.Account", usr, false, true), alias),
                Condition.NotExists<CGenLdItem>("{0}.GenericDoc", CKernelMgr.SubSbFactory.GetUserCondition("{0}.SubSb", usr, false, true), alias)
                );
        }

        public CGenLdItem AddGenLdItem(DBSession dbs, CGenLdItem xGenLdItem, bool ignoreCheckGenAccounts = false)
        {
            return AddGenLdItem(dbs.Session, xGenLdItem, ignoreCheckGenAccounts);
        }

        /// <summary>
        /// Validates and fills an item, then appends it with the next row number. It returns null
        /// without adding when both amounts equal zero, unless the parent allows epsilon items.
        /// </summary>
        public CGenLdItem AddGenLdItem(ISession s, CGenLdItem xGenLdItem, bool ignoreCheckGenAccounts = false)
        {
            if (_parentDoc == null || !_parentDoc.AddEpsilonItems)
            {
                if (CKernelMgr.IsEqual(xGenLdItem.Debit, 0) && CKernelMgr.IsEqual(xGenLdItem.Credit, 0))
                    return null;
            }

            // An item must have an account; the message includes its description and the amount on
            // the side it belongs to.
            if (xGenLdItem.Account == null)
                throw new CException("حساب معين ارتيكل با شرح '{0}' و مبلغ {2} {1} نامشخص است!"
                    .Translate(xGenLdItem.Dsc, (xGenLdItem.IsCredit ? xGenLdItem.Credit : xGenLdItem.Debit).fnts(), xGenLdItem.IsCredit ? "بستانكار".Translate() : "بدهكار".Translate()));

            // The item's header is replaced when it is missing, has another date, or differs from
            // the document in whether its kind is DocKind2.
            if (xGenLdItem.GenLd == null || xGenLdItem.GenLd.Date?.Equals(DocDate) != true ||
                xGenLdItem.GenLd.DocKind == EDocKind.DocKind2 != (DocKind == EDocKind.DocKind2))
            {
                // Reuses the header of an existing item with the same date, and only asks the
                // kernel manager for one when no item has it.
                var gl = GenLdItems.FirstOrDefault(x => x.GenLdDate == DocDate)?.GenLd;
                xGenLdItem.GenLd = gl ?? CKernelMgr.Instance().GetGenLd(DocDate, DocKind, s);
            }

            // When places are used, a missing place takes the default, and the call fails if there
            // is no default. When places are unused, any place is cleared.
            if (CKernelMgr.Instance().UsePlace)
            {
                if (xGenLdItem.Place == null)
                {
                    xGenLdItem.Place = CKernelMgr.Instance().DefaultPlace;
                    if (xGenLdItem.Place == null)
                        throw new Exception("محل پيش فرض مشخص نيست".Translate());
                }
            }
            else
                xGenLdItem.Place = null;

            // A missing project is filled from the default only when projects are required. With
            // no default, the call throws.
            if (CKernelMgr.Instance().ProjectIsRequired && xGenLdItem.Project == null)
            {
                xGenLdItem.Project = CKernelMgr.Instance().DefaultProject;
                if (xGenLdItem.Project == null)
                    throw new Exception("پروژه پيش فرض مشخص نيست".Translate());
            }

            // Skipped entirely when ignoreCheckGenAccounts is true, so neither the checks nor the
            // clearing of unused dimensions happen.
            if (!ignoreCheckGenAccounts)
            {
                // Collects one message per problem: missing SubSb, Center or Project that the
                // account requires, or a SubSb whose kind does not match the document when more
                // than one kind is in use. ConcatNonEmpty joins only the non-null entries.
                var msg = CalrenorString.ConcatNonEmpty(", ", new[] { xGenLdItem.SubSb == null && xGenLdItem.Account.HasSubSb ? "تفصيلي مشخص نشده است".Translate(xGenLdItem.DetailDsc) : null,
                    xGenLdItem.Center == null && CKernelMgr.Instance().UseCenter && xGenLdItem.Account.HasCenter ? "مركزهزينه مشخص نشده است".Translate(xGenLdItem.DetailDsc) : null,
                    xGenLdItem.Project == null && CKernelMgr.Instance().UseProject && xGenLdItem.Account.HasProject ? "پروژه مشخص نشده است".Translate(xGenLdItem.DetailDsc) : null,
                    AccessMgr.Instance().UsedDocKind > 1 && xGenLdItem.Account.HasSubSb && xGenLdItem.SubSb != null && !CKernelMgr.IsMatchDocKind(DocKind, xGenLdItem.SubSb.DocKind) ? "شعبه تفصيلي مطابقت ندارد.".Translate() : null });

                if (!msg.Empty())
                    throw new Exception("{0}، ارتيكل: {1}.".Translate(msg, xGenLdItem.DetailDsc));

                // Removes dimensions the account does not carry, so stored items only hold the
                // dimensions their account uses.
                if (!xGenLdItem.Account.HasSubSb && xGenLdItem.SubSb != null)
                    xGenLdItem.SubSb = null;
                if (!xGenLdItem.Account.HasCenter && xGenLdItem.Center != null)
                    xGenLdItem.Center = null;
                if (!xGenLdItem.Account.HasProject && xGenLdItem.Project != null)
                    xGenLdItem.Project = null;
            }

            xGenLdItem.GenericDoc = this;
            xGenLdItem.ItemDate = DocDate;
            // Row numbers count from 1 in insertion order. Example: with 3 items already present,
            // the new item gets RowNo 4.
            xGenLdItem.RowNo = GenLdItems.Count + 1;
            GenLdItems.Add(xGenLdItem);

            return xGenLdItem;
        }

        public IList<CGenLdItem> GetItems()
        {
            return GetItems(ID);
        }

        /// <summary>
        /// Returns an empty list for a non-positive ID. Otherwise it loads the items the current
        /// user may see, ordered with debits before credits and then by trimmed place, account,
        /// SubSb, center and project codes.
        /// </summary>
        public static IList<CGenLdItem> GetItems(int DocID)
        {
            if (DocID <= 0)
                return new List<CGenLdItem>();

            var idCnd = Condition.MakeNumeric("{0}", DocID);
            var cnd = Condition.Merge(idCnd, UserCondition("{0}"), true);
            // If the user condition adds restrictions and the document fails them, the call throws
            // when the document exists. For a missing document it continues and returns whatever
            // the item query finds.
            if (!idCnd.Equals(cnd) && !Exist<CGenericDoc>(cnd))
            {
                var doc = Get<CGenericDoc>(idCnd);
                if (doc != null)
                    throw new Exception("شما دسترسي كافي براي مشاهد آرتيكل هاي {0} را نداريد.".Translate(doc.DocDescription));
            }

            return GetList<CGenLdItem>(new QueryParam
            {
                Condition = Condition.Merge(CGenLdItem.GetUserCondition(), Condition.MakeNumeric("{0}.GenericDoc", DocID, true), true) + " order by {0}.IsCredit , ltrim(place.Code), ltrim(account.Code) , ltrim(subSb.Code), ltrim(center.Code), ltrim(project.Code)",
                Join = @"left join {0}.Account as account
                    left join {0}.SubSb as subSb
                    left join {0}.Place as place
                    left join {0}.Center as center
                    left join {0}.Project as project"
            });
        }

        /// <summary>
        /// Merges items that share side, account, SubSb, place, center, project, reference number,
        /// subject and currency into the first such item, then removes the rest. Example: two debit
        /// rows of 100 and 50 on the same account and dimensions become one row of 150.
        /// </summary>
        public void BrfGenLdItems(ISession s)
        {
            var items = new List<CGenLdItem>();
            // Iterates over a copy because the second loop removes entries from GenLdItems.
            var glItems = new List<CGenLdItem>(GenLdItems);
            foreach (var gl in glItems)
            {
                var item = items.FirstOrDefault(x =>
                    x.IsCredit == gl.IsCredit &&
                    x.AccountID == gl.AccountID &&
                    x.SubSbID == gl.SubSbID &&
                    x.PlaceID == gl.PlaceID &&
                    x.CenterID == gl.CenterID &&
                    x.ProjectID == gl.ProjectID &&
                    (x.DocRefNo ?? "") == (gl.DocRefNo ?? "") &&
                    x.SubjectID == gl.SubjectID &&
                    x.CurrentCurrency == gl.CurrentCurrency
                );

                if (item != null)
                {
                    item.Debit += gl.Debit;
                    item.DebitCurrencyAmount += gl.DebitCurrencyAmount;

                    item.Credit += gl.Credit;
                    item.CreditCurrencyAmount += gl.CreditCurrencyAmount;

                    // An empty description takes the merged row's text. When both are non-empty
                    // and the kept one does not contain the other, the document's Comments replace
                    // it, but only if Comments is non-empty.
                    if (item.Dsc.Empty() && !gl.Dsc.Empty())
                        item.Dsc = gl.Dsc;
                    else if (!item.Dsc.Empty() && !gl.Dsc.Empty() && !item.Dsc.Contains(gl.Dsc) && !Comments.Empty())
                        item.Dsc = Comments;
                }
                else
                    items.Add(gl);
            }

            foreach (var gl in glItems)
            {
                // Absorbed rows are detached, deleted from the database if they were already
                // saved, and removed from the set.
                if (!items.Contains(gl))
                {
                    gl.GenericDoc = null;
                    if (!gl.IsNew)
                        gl.Delete(s);
                    GenLdItems.Remove(gl);
                }
            }
        }

        /// <summary>
        /// Deletes the items stored in the database for this document through a query bound to this
        /// entity. Unsaved items in GenLdItems are not affected.
        /// </summary>
        public void DeleteGenLds(DBSession xDbs)
        {
            foreach (CGenLdItem gl in xDbs.Session.CreateQuery("From CGenLdItem d Where d.GenericDoc = ?").SetEntity(0, this).List())
                gl.Delete(xDbs);
        }


        public bool ValidateCurrency()
        {
            return false;
        }

        public bool hasMultiCurrency;

        /// <summary>
        /// True when set locally or when the parent reports it. Reading it may load the parent
        /// through ParentDoc. The setter keeps true only when the system uses multiple currencies.
        /// </summary>
        public virtual bool HasMultiCurrency
        {
            get { return hasMultiCurrency || ParentDoc?.HasMultiCurrency == true; }
            set { hasMultiCurrency = value && CKernelMgr.Instance().UseMultiCurrency; }
        }
        public string CurrencyType { get; set; }

        public List<ECurrency> CurrencyTypeList => CurrencyUtility.GetCurrenciesList(CurrencyType);

        public ECurrency currentCurrency = CurrencyUtility.GetBaseCurrency();

        public ECurrency CurrentCurrency
        {
            // Without multi-currency, the value is IRR for a Persian culture and None otherwise.
            // With multi-currency, a positive stored value wins, and otherwise the system base
            // currency is used.
            get => !CKernelMgr.Instance().UseMultiCurrency ? (AppConfig.Instance(false).CultureIsFa ? ECurrency.IRR : ECurrency.None) : currentCurrency > 0 ? currentCurrency : CKernelMgr.Instance().BaseCurrencyType;

            set { currentCurrency = value; }

        }
        public string CurrencyAgreementRate { get; set; }

        public string currentCurrencySymbol;

        /// <summary>
        /// The getter derives the symbol from CurrentCurrency. The setter stores the symbol and,
        /// when it is non-empty, updates CurrentCurrency from it.
        /// </summary>
        public string CurrentCurrencySymbol
        {
            get { return CurrencyUtility.GetSymbolCurrency(CurrentCurrency); }
            set
            {
                currentCurrencySymbol = value;
                if (!currentCurrencySymbol.Empty())
                    CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol, false);
            }
        }

        public double DebitCurrencyAmount { get; set; }

        public double CreditCurrencyAmount { get; set; }

        public bool IsBaseCurrency => CurrencyUtility.IsBaseCurrency(CurrentCurrency);

        /// <summary>
        /// Computed from the agreement rate text, the current currency and the document date on
        /// each read.
        /// </summary>
        public double CurrentCurrencyRate => CurrencyUtility.GetCurrencyRate(CurrencyAgreementRate, CurrentCurrency, DocDate);

        /// <summary>
        /// Lets this object satisfy interfaces that expect a GenericDoc link to itself. Assignments
        /// are ignored.
        /// </summary>
        public CGenericDoc GenericDoc { get => this; set { } }

        public string DocNoRangeCondition => ParentDoc?.DocNoRangeCondition;


        public string GetDocTypeCondition(string alias = "{0}")
        {
            return ParentDoc?.GetDocTypeCondition(alias);
        }

        public string GetDocNoRangeCondition(string xDocDate)
        {
            return ParentDoc?.GetDocNoRangeCondition(xDocDate);
        }

        /// <summary>
        /// Without a parent, the document's own ID is returned, so navigation stays on the same
        /// document.
        /// </summary>
        public int GetPrevDocID(string cnd)
        {
            return ParentDoc?.GetPrevDocID(cnd) ?? ID;
        }

        public int GetNextDocID(string cnd)
        {
            return ParentDoc?.GetNextDocID(cnd) ?? ID;
        }

        public string CreatorName => Creator?.Name ?? "";
        public string EditorName => Editor?.Name ?? "";
        public string ConfirmerName => Confirmer?.Name ?? "";
        public string ObserverName => Observer?.Name ?? "";

        #region  ---------------- Parent Doc

        /// <summary>
        /// Requires at least one item, since LINQ Max throws on an empty sequence.
        /// </summary>
        public int GetMaxRowNo()
        {
            return GenLdItems.Max(x => x.RowNo);
        }

        public bool IgnoreCheckApproved { get; set; }

        /// <summary>
        /// چک می کند که تاریخ سند از تاریخ تصویب آین نامه مالی بزرگتر باشه
        /// </summary>
        /// <param name="xOpr"></param>
        /// <param name="s"></param>
        public void CheckApproved(EObjectOpr xOpr, ISession s)
        {
            // Set IgnoreCheckApproved to bypass the whole date check.
            if (IgnoreCheckApproved)
                return;

            // The lock date can replace the approval date only for document types with registered
            // DocInfo.
            bool hasDocInfo = (CKernelMgr.Instance().GetDocInfo(DocType) != null);
            var lastFlushMode = s.FlushMode;

            try
            {
                // Manual flush stops the queries below from flushing pending changes in the middle
                // of a save. The finally block restores the previous mode.
                s.FlushMode = FlushMode.Manual;
                string approveDt = (s.Get(typeof(Param), "ApproveDate") as Param)?.Value;
                string approveFld = "قطعي".Translate();

                string lockDate = (s.Get(typeof(Param), "LockDate") as Param)?.Value;
                bool lockLoaded = false;

                // Keeps per-account lock entries with a valid date later than the global lock
                // date, or all entries with valid dates when there is no valid global lock date.
                var al = AccountLockDate.GetList(s)?.Where(a => ValidDate(a.Date) && (!ValidDate(lockDate) || string.Compare(a.Date, lockDate, StringComparison.Ordinal) > 0)).ToList();
                if ((al?.Count ?? 0) > 0)
                {
                    // The IDs are sorted because BinarySearch, used below, needs sorted lists to
                    // find matches.
                    var lockAccountIDs = al.Select(a => a.ID).OrderBy(i => i).ToList();
                    // Combines locked accounts used by this document's stored items with those
                    // used by its in-memory items, so both saved and pending rows count.
                    List<int> accountIDs = (s.CreateQuery(
                        Invariant($"Select a.ID From CGenLdItem i left join i.GenericDoc g left join i.Account a Where g.ID={ID} And a.ID In ({string.Join(",", lockAccountIDs)})"))
                        .List<int>().Union(GenLdItems.Where(i => lockAccountIDs.BinarySearch(i.AccountID) >= 0).Select(i => i.AccountID)))?.OrderBy(i => i).ToList();
                    if (accountIDs?.Count > 0)
                    {
                        al = al.Where(a => accountIDs.BinarySearch(a.ID) >= 0).ToList();
                        if (al.Count > 0)
                        {
                            // When the document uses locked accounts, the latest lock date among
                            // them becomes the cutoff, and lockLoaded selects the account-lock
                            // message.
                            lockDate = al.Max(a => a.Date);
                            lockLoaded = true;
                        }                            
                    }
                }

                // The lock date replaces the approval date when it is later, or when there is no
                // valid approval date. Otherwise the approval date stands and lockLoaded is reset
                // so the general message is used.
                if (hasDocInfo && ((ValidDate(approveDt) && ValidDate(lockDate) && string.Compare(lockDate, approveDt, StringComparison.Ordinal) > 0) ||
                    !ValidDate(approveDt) && ValidDate(lockDate)))
                {
                    approveDt = lockDate;
                    approveFld = "قفل".Translate();
                }
                else
                    lockLoaded = false;

                // With no valid cutoff date, nothing is restricted.
                if (!ValidDate(approveDt))
                    return;

                // For updates and deletes, starts from the persisted date. The earlier of the
                // persisted and current dates is then used, so moving a document into or out of a
                // closed period is refused too.
                var newDate = xOpr != EObjectOpr.Insert ? GetLoadedState("DocDate")?.ToString() : DocDate;
                if (ValidDate(newDate) && ValidDate(DocDate) && string.Compare(newDate, DocDate, StringComparison.Ordinal) > 0 ||
                    !ValidDate(newDate) && ValidDate(DocDate))
                    newDate = DocDate;
                if (!ValidDate(newDate))
                return;

                // Ordinal comparison: a date equal to the cutoff is also rejected. The message
                // names the operation as edit, insert or delete.
                if (string.Compare(newDate, approveDt, StringComparison.Ordinal) <= 0)
                    throw new HibernateException(lockLoaded ?
                        "حداقل يك حساب قفل شده تا تاريخ {0} در رويداد موجود است و امكان {2} تا اين تاريخ وجود ندارد".Translate(approveDt, approveFld, xOpr == EObjectOpr.Update ? "ويرايش".Translate() : (xOpr == EObjectOpr.Insert ? "درج".Translate() : "حذف".Translate())) :
                        "رويدادهاي مالي تا تاريخ {0} {1} شده‌اند و امكان {2} تا اين تاريخ وجود ندارد!".Translate(approveDt, approveFld, xOpr == EObjectOpr.Update ? "ويرايش".Translate() : (xOpr == EObjectOpr.Insert ? "درج".Translate() : "حذف".Translate())));
            }
            finally
            {
                s.FlushMode = lastFlushMode;
            }
        }

        /// <summary>
        /// Finds items by document number, reference number and kind within a fiscal year,
        /// defaulting to the current one. It returns null when none of the three conditions
        /// produces any text.
        /// </summary>
        public static IList<CGenLdItem> GetSortedItems(int xGenNo, int xGenLdRefNo, EDocKind xDocKind, CFYear xFYear)
        {
            var cnd = Condition.Merge(
                Condition.MakeNumeric("{0}.GenericDoc.GenNo", xGenNo, false),
                Condition.MakeNumeric("{0}.GenericDoc.GenLdRefNo", xGenLdRefNo, false),
                Condition.MakeDocKind("{0}.GenericDoc.DocKind", (int)xDocKind));

            if (cnd.Empty())
                return null;

            if (xFYear == null)
                xFYear = CKernelMgr.Instance().CurrentYear;
            // Limits the search by item date to the year's range so numbers reused in other years
            // are not matched.
            cnd = Condition.Merge(
                Condition.Make("{0}.ItemDate", xFYear.StartDate, xFYear.EndDate),
                cnd,
                true);

            return GetList<CGenLdItem>(new QueryParam
            {
                Condition = cnd + " order by {0}.IsCredit, ltrim(Account.Code), ltrim(SubSb.Code)",
                Join = @"left join {0}.Account as Account
                    left join {0}.SubSb as SubSb"
            });
        }

        /// <summary>
        /// Sorts a copy of the in-memory items with GenLdItemComparer, leaving the set itself
        /// unchanged.
        /// </summary>
        public IList GetSortedItems()
        {
            var list = new List<CGenLdItem>(GenLdItems);
            list.Sort(new GenLdItemComparer());
            return list;
        }

        /// <summary>
        /// Numbering runs before the approval check, and both run before the base save logic.
        /// </summary>
        public override LifecycleVeto OnSave(ISession s)
        {
            updateGenNo(EObjectOpr.Insert, s);
            CheckApproved(EObjectOpr.Insert, s);
            return base.OnSave(s);
        }

        public override LifecycleVeto OnUpdate(ISession s)
        {
            updateGenNo(EObjectOpr.Update, s);
            CheckApproved(EObjectOpr.Update, s);
            return base.OnUpdate(s);
        }

        /// <summary>
        /// After the date check passes, removes CRefDoc rows pointing at this document before the
        /// base delete.
        /// </summary>
        public override LifecycleVeto OnDelete(ISession s)
        {
            CheckApproved(EObjectOpr.Delete, s);
            s.CreateQuery("delete CRefDoc where Doc=" + this.ID).ExecuteUpdate();
            return base.OnDelete(s);
        }

        #endregion


        /// <summary>
        /// Assigns GenNo, or GenLdRefNo when UseGenNo is 5, in the form (dayNo + 100) * 1000 +
        /// sequence. Example: day 5 gives 105001 for the first document. Nothing happens when
        /// DocDate is empty or UseGenNo is not 1, 3 or 5.
        /// </summary>
        public void updateGenNo(EObjectOpr xOpr, ISession s)
        {
            var useGenNo = CKernelMgr.Instance().UseGenNo;
            if (DocDate.Empty() || !(useGenNo == 1 || useGenNo == 3 || useGenNo == 5))
                return;

            // A numbered document keeps its number once it leaves Draft status.
            if (GenNo != 0 && DocStatus != EDocStatus.Draft)
                return;

            var lastFlushMode = s.FlushMode;
            s.FlushMode = FlushMode.Manual;

            // Numbering is forced on insert, or when the field for the current mode is still zero.
            bool isNew = xOpr == EObjectOpr.Insert || (useGenNo == 5 && GenLdRefNo == 0) || (useGenNo == 1 && GenNo == 0) || useGenNo == 3 && GenNo == 0; // در صورت تکراری بودن نیز مجدد ایجاد می شود

            var y = CFYear.Get(DocDate);
            // When no fiscal year contains DocDate, the method restores the flush mode and leaves
            // the number unchanged.
            if (y == null)
            {
                s.FlushMode = lastFlushMode;
                return;
            }

            // Recovers the day from an existing number: 105001 / 1000 truncates to 105, minus 100
            // gives 5. A mismatch with the current date's day means the date changed, so a new
            // number is needed.
            if (!isNew)
                isNew = (int)Math.Truncate((useGenNo == 5 ? GenLdRefNo : GenNo) / 1000m) - 100 != y.GetDayNo(DocDate);

            // Also renumbers when another document with items in the same year already uses this
            // number. In mode 3, a clash counts only with a document of a different DocType.
            isNew |= Exist<CGenericDoc>(s, Condition.Merge(Condition.Make("{0}.DocDate", y.StartDate, y.EndDate), Condition.MakeNumericNotEqual("{0}", ID), Condition.Exists<CGenLdItem>("{0}.GenericDoc", "1=1"), useGenNo == 1 || useGenNo == 3 ? Condition.MakeNumeric("{0}.GenNo", GenNo) : "", useGenNo == 3 ? Condition.NotEqual("{0}.DocType", DocType) : "", useGenNo == 5 ? Condition.MakeNumeric("{0}.GenLdRefNo", GenLdRefNo) : ""));

            if (isNew)
            {
                var fld = useGenNo == 5 ? "{0}.GenLdRefNo" : "{0}.GenNo";
                var cnd = Condition.Merge(Condition.MakeNumericNotEqual("{0}", ID), Condition.Make("{0}.DocDate", y.StartDate, y.EndDate));

                int NewDayNo = 0;
                // In mode 3, reuses the number of another document with items on the same date and
                // of the same DocType, so such documents share one number.
                if (useGenNo == 3)
                    NewDayNo = Get<int, CGenericDoc>(s, new QueryParam { Select = "0+isnull(" + fld + ",0)", Condition = Condition.Merge(cnd, Condition.Make("{0}.DocDate", DocDate), Condition.Make("{0}.DocType", DocType), Condition.Exists<CGenLdItem>("{0}.GenericDoc", "1=1"), "isnull(" + fld + ",0) > 0") });
                if (NewDayNo == 0)
                {
                    cnd = Condition.Merge(cnd, Condition.MakeStartsWith(fld, (y.GetDayNo(DocDate) + 100).ToString(), false));
                    // Finds the smallest number with today's prefix whose successor is unused, and
                    // takes the next one. Example: 105001, 105002 and 105004 exist, so the minimum
                    // is 105002 and the new number is 105003.
                    var obj = Get<object, CGenericDoc>(s, new QueryParam { Select = "min(" + fld + ")", Condition = Condition.Merge(cnd, Condition.Exists<CGenLdItem>("{0}.GenericDoc", "1=1"), "not exists (select ggi.ID from CGenLdItem ggi join ggi.GenericDoc gg where " + Condition.Merge(string.Format(cnd, "gg"), string.Format(fld, "gg") + "= 1+" + fld ) + ")") });
                    // No numbered document exists for this day, so the sequence starts at 1.
                    if (Convert.ToInt32(obj) <= 0)
                        NewDayNo = ((y.GetDayNo(DocDate) + 100) * 1000) + 1;
                    else
                        NewDayNo = Convert.ToInt32(obj) + 1;

                    // A result ending in 000 means the day's 999 numbers are used up, for example
                    // 105999 + 1 = 106000, so the call throws instead of spilling into the next
                    // day.
                    if (NewDayNo % 1000 == 0)
                        throw new CException("Maximum " + fld + " of GenericDocs exceeded for " + DocDescription + "!");
                }

                if (useGenNo == 5)
                    GenLdRefNo = NewDayNo;
                else
                    GenNo = NewDayNo;
            }

            s.FlushMode = lastFlushMode;
        }

        #region  ---------------- Static Methods

        /// <summary>
        /// Opens its own session and closes it in finally. The overload below does the query.
        /// </summary>
        public static bool IsLastGenNoDate(string xNoField, string xDate, EDocKind xDocKind)
        {
            var dbs = new DBSession(true);
            try
            {
                return IsLastGenNoDate(dbs, xNoField, xDate, xDocKind);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Returns true when the current fiscal year has a document with items, a nonzero number in
        /// the given field and a date after xDate. DocKind2 matches kind 2 only; other kinds match
        /// kinds 1 and 4.
        /// </summary>
        public static bool IsLastGenNoDate(DBSession xDbs, string xNoField, string xDate, EDocKind xDocKind)
        {
            var qp = new QueryParam
            {
                Condition = Condition.Merge(
                                Condition.Make("{0}.DocDate", CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate),
                                Condition.MakeGreaterThan("{0}.DocDate", xDate),
                                Condition.MakeInNumeric("{0}.DocKind", xDocKind == EDocKind.DocKind2 ? new[] { 2 } : new[] { 1, 4 }),
                                Condition.Exists<CGenLdItem>("{0}.GenericDoc", "1=1"),
                                "isnull({0}." + xNoField + " , 0) <> 0"
                                )
            };

            return Exist<CGenericDoc>(xDbs, qp);
        }

        public static int GetMaxGenNo(string xNoField, string xDate, EDocKind xDocKind)
        {
            var dbs = new DBSession(true);
            try
            {
                return GetMaxGenNo(dbs, xNoField, xDate, xDocKind);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Returns the largest number in the field among documents with items dated on or before
        /// xDate in the current year, or 0 when there are none.
        /// </summary>
        public static int GetMaxGenNo(DBSession xDbs, string xNoField, string xDate, EDocKind xDocKind)
        {
            var qp = new QueryParam
            {
                Select = "max({0}." + xNoField + ")",
                Condition = Condition.Merge(
                                Condition.Make("{0}.DocDate", CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate),
                                Condition.MakeLessThanOrEqual("{0}.DocDate", xDate),
                                Condition.MakeInNumeric("{0}.DocKind", xDocKind == EDocKind.DocKind2 ? new[] { 2 } : new[] { 1, 4 }),
                                Condition.Exists<CGenLdItem>("{0}.GenericDoc", "1=1")
                                )
            };

            return (int?)Get<object, CGenericDoc>(xDbs, qp) ?? 0;
        }

        public static string GetMinDocDateWithoutGenNo(string xNoField, string xDate, EDocKind xDocKind)
        {
            var dbs = new DBSession(true);
            try
            {
                return GetMinDocDateWithoutGenNo(dbs, xNoField, xDate, xDocKind);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Returns the earliest date before xDate that has a document with items but no number in
        /// the field. The result is null when every such document is numbered.
        /// </summary>
        public static string GetMinDocDateWithoutGenNo(DBSession xDbs, string xNoField, string xDate, EDocKind xDocKind)
        {
            var qp = new QueryParam
            {
                Select = "min({0}.DocDate)",
                Condition = Condition.Merge(
                                Condition.Make("{0}.DocDate", CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate),
                                Condition.MakeLessThan("{0}.DocDate", xDate),
                                Condition.MakeInNumeric("{0}.DocKind", xDocKind == EDocKind.DocKind2 ? new[] { 2 } : new[] { 1, 4 }),
                                Condition.Exists<CGenLdItem>("{0}.GenericDoc", "1=1"),
                                "isnull({0}." + xNoField + " , 0) = 0"
                                )
            };

            return Get<string, CGenericDoc>(xDbs, qp);
        }

        public static int GetFirstGenNo(string xNoField, string xDate, EDocKind xDocKind)
        {
            var dbs = new DBSession(true);
            try
            {
                return GetFirstGenNo(dbs, xNoField, xDate, xDocKind);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Returns the largest number dated strictly before xDate, plus one. Example: a maximum of
        /// 41 gives 42; with none found the result is 1.
        /// </summary>
        public static int GetFirstGenNo(DBSession xDbs, string xNoField, string xDate, EDocKind xDocKind)
        {
            var qp = new QueryParam
            {
                Select = "max({0}." + xNoField + ")",
                Condition = Condition.Merge(
                                Condition.Make("{0}.DocDate", CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate),
                                Condition.MakeLessThan("{0}.DocDate", xDate),
                                Condition.MakeInNumeric("{0}.DocKind", xDocKind == EDocKind.DocKind2 ? new[] { 2 } : new[] { 1, 4 }),
                                Condition.Exists<CGenLdItem>("{0}.GenericDoc", "1=1")
                                )
            };

            return ((int?)Get<object, CGenericDoc>(xDbs, qp) ?? 0) + 1;
        }

        public static int GetLastGenNo(string xNoField, string xDate, EDocKind xDocKind)
        {
            var dbs = new DBSession(true);
            try
            {
                return GetLastGenNo(dbs, xNoField, xDate, xDocKind);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Returns the smallest number dated after xDate minus one. Example: 57 gives 56. If that
        /// query yields null or 0, it falls back to GetMaxGenNo for dates up to xDate.
        /// </summary>
        public static int GetLastGenNo(DBSession xDbs, string xNoField, string xDate, EDocKind xDocKind)
        {
            var qp = new QueryParam
            {
                Select = "min({0}." + xNoField + ")",
                Condition = Condition.Merge(
                                Condition.Make("{0}.DocDate", CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate),
                                Condition.MakeGreaterThan("{0}.DocDate", xDate),
                                Condition.MakeInNumeric("{0}.DocKind", xDocKind == EDocKind.DocKind2 ? new[] { 2 } : new[] { 1, 4 }),
                                Condition.Exists<CGenLdItem>("{0}.GenericDoc", "1=1")
                                )
            };

            int i = ((int?)Get<object, CGenericDoc>(xDbs, qp) ?? 0);
            if (i == 0)
                i = GetMaxGenNo(xDbs, xNoField, xDate, xDocKind);
            else
                i -= 1;
            return i;
        }

        public static int GetGenNoCount(string xNoField, int xGenNo, EDocKind xDocKind)
        {
            var dbs = new DBSession(true);
            try
            {
                return GetGenNoCount(dbs, xNoField, xGenNo, xDocKind);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Counts documents with items in the current year and matching kind group that carry the
        /// given number in the field.
        /// </summary>
        public static int GetGenNoCount(DBSession xDbs, string xNoField, int xGenNo, EDocKind xDocKind)
        {
            var qp = new QueryParam
            {
                Select = "count({0}.ID)",
                Condition = Condition.Merge(
                                Condition.Make("{0}.DocDate", CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate),
                                Condition.MakeInNumeric("{0}.DocKind", xDocKind == EDocKind.DocKind2 ? new[] { 2 } : new[] { 1, 4 }),
                                Condition.Exists<CGenLdItem>("{0}.GenericDoc", "1=1"),
                                Condition.MakeNumeric("{0}." + xNoField, xGenNo, false)
                                )
            };

            return Convert.ToInt32(Get<object, CGenericDoc>(xDbs, qp));
        }

        public static IList<int> GetOtherGenNoList(string xDate, EDocKind xDocKind, string xNoField, int xGenNo, bool leesNo = false)
        {
            var dbs = new DBSession(true);
            try
            {
                return GetOtherGenNoList(dbs, xDate, xDocKind, xNoField, xGenNo, leesNo);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Lists the distinct numbers used on exactly xDate, excluding 0 and xGenNo, in ascending
        /// order. With leesNo, only numbers below xGenNo are returned.
        /// </summary>
        public static IList<int> GetOtherGenNoList(DBSession xDbs, string xDate, EDocKind xDocKind, string xNoField, int xGenNo, bool leesNo = false)
        {
            var qp = new QueryParam
            {
                Select = "distinct {0}." + xNoField,
                Condition = Condition.Merge(
                                Condition.Make("{0}.DocDate", CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate),
                                Condition.Make("{0}.DocDate", xDate),
                                Condition.MakeInNumeric("{0}.DocKind", xDocKind == EDocKind.DocKind2 ? new[] { 2 } : new[] { 1, 4 }),
                                Condition.Exists<CGenLdItem>("{0}.GenericDoc", "1=1"),
                                "not {0}." + xNoField + string.Format(" in ({0}, {1})", 0, xGenNo),
                                leesNo ? Condition.MakeNumericLessThan("{0}." + xNoField, xGenNo) : null
                                ) + " order by {0}." + xNoField
            };

            return GetList<int, CGenericDoc>(xDbs, qp, false);
        }

        /// <summary>
        /// Assigns one number to every listed document in a single session and commits once at the
        /// end. For GenLdRefNo the document's GenNo is reset to 0; any other field name leaves the
        /// document unchanged.
        /// </summary>
        public static void UpdateDocsGenNo(string xNoField, IList<GenericDocProxy> docs, int xGenNo)
        {
            if (docs.Count == 0)
                return;

            var dbs = new DBSession(false);
            try
            {
                foreach (var item in docs)
                {
                    var doc = Get<CGenericDoc>(dbs, item.ID);
                    if (xNoField?.Equals("GenLdRefNo") == true)
                    {
                        doc.GenLdRefNo = xGenNo;
                        doc.GenNo = 0;
                    }
                    else if (xNoField?.Equals("GenNo") == true)
                    {
                        doc.GenNo = xGenNo;
                    }

                    // Only documents whose field actually changed are saved and logged, so a
                    // repeated call writes nothing new.
                    if (doc.IsDirty(xNoField, false))
                    {
                        dbs.Save(doc);
                        Log.AddLog("BOOK", "سند حسابداري".Translate(), doc.DocDate, xGenNo, "اختصاص {0} {1}".Translate(xNoField.Equals("GenLdRefNo") ? "عطف سند".Translate() : "شماره".Translate(), xGenNo), ELogAction.Modify, doc.ID, dbs.Session);
                    }
                }

                dbs.Commit();
            }
            finally
            {
                // Closes only if the session is still open, since a failed save or commit may
                // already have closed it.
                if (dbs.Session.IsOpen)
                    dbs.Close();
            }
        }

        #endregion
    }
}
