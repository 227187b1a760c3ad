/*
 * Models a stock document that moves goods into or out of one stock, with a quantity status
 * (QtyStatus) that runs alongside the inherited document status. UpToQtyConfirmAsync validates
 * references, stock supply and negative balances, then fills in missing item accounts from the
 * document kind and the good's leaf records. DownToQtyDraftAsync reverses that confirmation under
 * the opposite checks. When the status moves from Draft to Observed, OnChangeStatus calls
 * GenerateGenLdItemsFor, which posts ledger lines from the accounts that confirmation filled in,
 * so confirmation has to come before posting. Static helpers build stock documents from other
 * goods-bearing documents, remove earlier ones, and run the HQL list queries used by listings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Person;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Tree;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Transform;

namespace Solvorio.Inventory
{
    [GetOrNew("GenericDoc,Stock", EGetOrNewMatchOptions.InstanceType)]
    public class CInvDoc : CFinDoc, IGoodDocRef
    {
        #region props & props like props
        /// <summary>
        /// Log subsystem key used by ChangeStatusLog and the inherited logging through LogSystem.
        /// </summary>
        public static string LOG_SYSTEM => "INVENTORY";
        public override string LogSystem => LOG_SYSTEM;
        public static string DOC_TYPE_TITLE_GOODIN => "رسيد انبار".Translate();
        public static string DOC_TYPE_GOODIN => "GoodIn";
        public static string DOC_TYPE_TITLE_GOODOUT => "حواله انبار".Translate();
        public static string DOC_TYPE_GOODOUT => "GoodOut";
        /// <summary>
        /// Any InvDocType other than GoodIn yields the GoodOut key, so only the two directions are
        /// told apart.
        /// </summary>
        public override string DocType => InvDocType == EInvDocType.GoodIn ? DOC_TYPE_GOODIN : DOC_TYPE_GOODOUT;
        /// <summary>
        /// Permission suffix that combines quantity stage and direction. For example, a QtyDraft
        /// goods-out document gives "INVDOCQTY_OUT", and the same document at any later QtyStatus
        /// gives "INVDOCPRC_OUT". CanEdit, CanDelete, OnValidate and New prefix it with INSERT_,
        /// EDIT_, DELETE_ or DENY_NONTODAY_.
        /// </summary>
        public string DocType2 => (QtyStatus == EQtyStatus.QtyDraft ? "INVDOCQTY" : "INVDOCPRC") + "_" + (InvDocType == EInvDocType.GoodIn ? "IN" : "OUT");
        public override string DocTypeTitle => InvDocType == EInvDocType.GoodIn ? DOC_TYPE_TITLE_GOODIN : DOC_TYPE_TITLE_GOODOUT;
        /// <summary>
        /// Maps the numeric type 1 or 2 to a translated label and anything else to an empty string,
        /// which GetFarsiInvDocType1 and GetFarsiInvDocType2 test to return empty in turn.
        /// </summary>
        public static string GetFarsiInvDocType(int i)
        {
            switch (i)
            {
                case 2: return "حواله".Translate();
                case 1: return "رسيد".Translate();
                default: return "";
            }
        }
        public static string GetFarsiInvDocType1(int i)
        {
            string typeTitle = GetFarsiInvDocType(i);
            return typeTitle.Empty() ? "" : "{0} انبار".Translate(typeTitle);
        }
        /// <summary>
        /// Builds the plural list title from the type label, and xPricedDoc chooses between the
        /// priced and quantity qualifiers.
        /// </summary>
        public static string GetFarsiInvDocType2(int i, bool xPricedDoc)
        {
            string typeTitle = GetFarsiInvDocType(i);
            if (typeTitle.Empty())
                return "";
            typeTitle = "{0} هاي".Translate(typeTitle);
            return "{0} {1} انبار".Translate(typeTitle, xPricedDoc ? " ريالي".Translate() : " مقداري".Translate());
        }
        /// <summary>
        /// The constructor starts every instance at QtyDraft. New additionally sets the stock, the
        /// document status, an empty item set and the numbering.
        /// </summary>
        public CInvDoc() : base()
        {
            QtyStatus = EQtyStatus.QtyDraft;
        }
        public double Amount { get; set; }
        public CInvPricing InvPricing { get; set; }
        public CAppUser QtyConfirmer { get; set; }
        public string QtyConfirmerName => QtyConfirmer != null ? QtyConfirmer.Name : "";
        public string QtyComments { get; set; }
        public EQtyStatus QtyStatus { get; set; }
        public EInvDocType InvDocType { get; set; }
        public CInvDocKind InvDocKind { get; set; }
        /// <summary>
        /// Pricing follows the reference only when the kind enables it and a reference exists. In
        /// addition, either this document must be goods-in or the referenced document must report
        /// the goods-in DocType.
        /// </summary>
        public bool PricingByRef => InvDocKind != null && InvDocKind.PricingByRef && RefDoc != null
            && (InvDocType == EInvDocType.GoodIn || RefDoc.DocType.Equals(DOC_TYPE_GOODIN));
        public bool IsDirect { get; set; }
        /// <summary>
        /// Empty unless IsDirect is set; otherwise it is the type label followed by the translated
        /// direct qualifier.
        /// </summary>
        public string IsDirectText => IsDirect ? GetFarsiInvDocType((int)InvDocType) + " مستقيم".Translate() : "";
        public CInvDocKind DirectGoodOutInvDocKind { get; set; }
        /// <summary>
        /// Reads the reference through GenericDoc and gives null when there is none, whereas
        /// RefDocDesc below gives a translated placeholder.
        /// </summary>
        public string RefDocDescription => GenericDoc.RefDoc != null
                    ? $"{GenericDoc.RefDoc.DocTypeTitle} {GenericDoc.RefDoc.DocNo}"
                    : null;
        /// <summary>
        /// Looks up the first registered goods document info whose DocType matches the reference's
        /// type and returns its CLR type, or null when none matches.
        /// </summary>
        public Type RefType => CGoodMgr.Instance().DocInfoCollection.Cast<CGoodDocRefInfo>()
                        .Where(docInfo => docInfo.DocType == RefDocType)
                        .Select(docInfo => docInfo.Type)
                        .FirstOrDefault();
        /// <summary>
        /// Has three outcomes: a placeholder when there is no reference, the registered description
        /// plus the reference number when the type is registered, and an unknown-type placeholder
        /// otherwise.
        /// </summary>
        public string RefDocDesc
        {
            get
            {
                if (RefDoc == null) return "ندارد".Translate();
                foreach (var docInfo in CGoodMgr.Instance().DocInfoCollection)
                    if (docInfo.DocType == RefDocType)
                        return $"{docInfo.Dsc.Trim()}" + " شماره ".Translate() + RefDoc.DocNo.ToString().Trim();
                return "نامشخص".Translate();
            }
        }

        /// <summary>
        /// Same lookup as RefDocDesc, returning only the registered description.
        /// </summary>
        public string RefDocTypeTitle
        {
            get
            {
                if (RefDoc == null) return "ندارد".Translate();
                foreach (var docInfo in CGoodMgr.Instance().DocInfoCollection)
                    if (docInfo.DocType == RefDocType)
                        return docInfo.Dsc.Trim();
                return "نامشخص".Translate();
            }
        }
        public string RefDocType => RefDoc != null ? RefDoc.DocType : "";
        public CStock Stock { get; set; }
        public string PriceComments { get; set; }
        public ISet<CInvDocItem> Items { get; set; }
        #endregion

        #region dependent props & props getter & setter
        /// <summary>
        /// Numeric value of InvDocType as text.
        /// </summary>
        public string InvDocTypeValue => ((int)InvDocType).ToString();
        public string StockName => Stock != null ? Stock.Name : "";
        /// <summary>
        /// The getter gives null when no stock is set; the setter loads the stock by ID.
        /// </summary>
        public object StockID
        {
            get => Stock?.ID;
            set => Stock = CPersistable.Get<CStock>((int)value);
        }
        /// <summary>
        /// Only an int value loads a kind; any other value, null included, clears InvDocKind.
        /// DirectGoodOutInvDocKindID below follows the same rule.
        /// </summary>
        public object InvDocKindID
        {
            get => InvDocKind?.ID;
            set => InvDocKind = (value is int invDocKindID) ? CPersistable.Get<CInvDocKind>(invDocKindID) : null;
        }
        public string InvDocKindTitle => InvDocKind?.Name ?? "";
        public object DirectGoodOutInvDocKindID
        {
            get => DirectGoodOutInvDocKind?.ID;
            set => DirectGoodOutInvDocKind = (value is int invDocKindID) ? CPersistable.Get<CInvDocKind>(invDocKindID) : null;
        }

        public string DirectGoodOutInvDocKindTitle => DirectGoodOutInvDocKind?.Name ?? "";
        public override string DocStatusTitle => InvDocStatusTitle;
        /// <summary>
        /// Once quantities are in the QtyObserved state, the document status title is shown; before
        /// that the quantity title is shown, which is empty for statuses other than QtyDraft and
        /// QtyConfirm.
        /// </summary>
        public string InvDocStatusTitle => QtyStatus == EQtyStatus.QtyObserved ? GetFarsiInvDocStatus(DocStatus) : GetFarsiQtyStatus((int)QtyStatus);
        /// <summary>
        /// Reads 0 when no place is set; the setter resolves the place by its tree code. CenterCode
        /// and ProjectCode follow the same pattern.
        /// </summary>
        public long PlaceCode
        {
            get => Place?.Code ?? 0L;
            set => Place = CTree<CPlace>.GetByCode(value, false);
        }
        public string PlaceName => Place?.Name ?? "";
        public string PlaceCodeName => Place?.CodeName ?? "-";
        public long CenterCode
        {
            get => Center?.Code ?? 0L;
            set => Center = CTree<CCenter>.GetByCode(value, false);
        }
        public string CenterName => Center?.Name ?? "";
        public string CenterCodeName => Center?.CodeName ?? "-";
        public long ProjectCode
        {
            get => Project?.Code ?? 0L;
            set => Project = CTree<CProject>.GetByCode(value, false);
        }
        public string ProjectName => Project?.Name ?? "";
        public string ProjectCodeName => Project?.CodeName ?? "-";
        /// <summary>
        /// Adds a stock filter to the inherited numbering range so document numbers run separately
        /// per stock. It falls back to the manager's current stock ID while Stock is unset.
        /// </summary>
        public override string GetDocNoRangeCondition(string xDocDate)
            => Condition.Merge(base.GetDocNoRangeCondition(xDocDate),
                Condition.MakeInNumeric("{0}.Stock", Stock?.ID ?? CInventoryMgr.Instance().CurrentStockID), true);
        /// <summary>
        /// Log title is the inherited title with the stock name appended.
        /// </summary>
        public override string LogDocTitle => base.LogDocTitle + " انبار ".Translate() + StockName;
        /// <summary>
        /// Sum of item amounts; it equals TotalAmount below.
        /// </summary>
        public double AmountSum => Items.Sum(item => item.Amount);
        public double TaxAndTollAmount => Items.Sum(item => item.TaxAndTollAmount);
        /// <summary>
        /// Tax rules are evaluated at the document date, or at today's Shamsi date while DocDate is
        /// not valid.
        /// </summary>
        public string TaxEffectiveDate => DocDate.ValidDate() ? DocDate : CalrenorDateTime.ShamsiToday();
        /// <summary>
        /// The tax part is whatever remains of the combined tax-and-toll total after the toll share
        /// is removed.
        /// </summary>
        public double TaxAmount => TaxAndTollAmount - TollAmount;
        /// <summary>
        /// Splits each item's combined tax-and-toll amount by the toll share of the combined
        /// percent, rounding up per item. For example, an amount of 1000 with toll 1% of a combined
        /// 9% gives ceil(111.11) = 112. Items whose combined percent is not positive add nothing.
        /// </summary>
        public double TollAmount
        {
            get
            {
                double amount = 0.0;
                foreach (var item in Items)
                {
                    double percent = item.TollPercent;
                    if (percent <= 0)
                        return 0;
                    double allPercent = item.TaxAndTollPercent;
                    amount += allPercent <= 0 ? 0 : Math.Ceiling(item.TaxAndTollAmount * percent / allPercent);
                }
                return amount;
            }
        }

        /// <summary>
        /// Good factory supplied by the inventory manager; UpToQtyConfirmAsync uses its LeafType to
        /// query good leaves.
        /// </summary>
        public IInvGoodFactory GoodFactory => CInventoryMgr.GoodFactory;

        /// <summary>
        /// True only when the manager has an adjustment kind configured for this document's
        /// direction and this document's kind has that ID. DownToQtyDraftAsync refuses such
        /// documents, and GetInvDocKindList hides these kinds from new documents.
        /// </summary>
        public bool IsAdjustDoc
        {
            get
            {
                if (CInventoryMgr.Instance().AdjustGoodInKind != null && InvDocType == EInvDocType.GoodIn
                    && InvDocKind?.ID == CInventoryMgr.Instance().AdjustGoodInKindID)
                    return true;
                if (CInventoryMgr.Instance().AdjustGoodOutKind != null && InvDocType == EInvDocType.GoodOut
                    && InvDocKind?.ID == CInventoryMgr.Instance().AdjustGoodOutKindID)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// The stock's direction-specific sub-ledger takes precedence and the document's own SubSb
        /// is the fallback; this assumes Stock is set. EffectiveCenter and EffectiveProject below
        /// resolve the same way.
        /// </summary>
        public CSubSb EffectiveSubSb
        {
            get
            {
                var subSb = InvDocType == EInvDocType.GoodIn ? Stock.GoodInSubSb : Stock.GoodOutSubSb;
                subSb = subSb ?? SubSb;
                return subSb;
            }
        }

        public CCenter EffectiveCenter
        {
            get
            {
                var center = InvDocType == EInvDocType.GoodIn ? Stock.GoodInCenter : Stock.GoodOutCenter;
                center = center ?? Center;
                return center;
            }
        }

        public CProject EffectiveProject
        {
            get
            {
                var proj = InvDocType == EInvDocType.GoodIn ? Stock.GoodInProject : Stock.GoodOutProject;
                proj = proj ?? Project;
                return proj;
            }
        }
        /// <summary>
        /// Computed on demand from the items. Save copies it into PersistTotalQty, which list
        /// queries read as TotalQty without loading items.
        /// </summary>
        public double TotalQty => Items.Sum(item => item.Qty);
        public double PersistTotalQty { get; set; }
        public double TotalAmount
        {
            get
            {
                double total = 0;
                foreach (CInvDocItem item in Items)
                    total += item.Amount;
                return total;
            }
        }
        public double TotalAmountWithTax
        {
            get
            {
                double total = 0;
                foreach (CInvDocItem item in Items)
                    total += item.AmountWithTax;
                return total;
            }
        }

        /// <summary>
        /// The getter builds the proxy from the reference's parent document when that has been
        /// loaded, and otherwise from the generic reference itself. The setter reloads the generic
        /// document by the proxy's ID, or clears the reference for null.
        /// </summary>
        public InvDocProxy RefDocProxy
        {
            get =>
                RefDoc is null ? null
                : GenericDocProxy.CopyFrom<InvDocProxy>((IPersistable)RefDoc?.ParentDoc ?? RefDoc);
            set => RefDoc = value == null ? null : CPersistable.Get<CGenericDoc>(value.ID);
        }

        /// <summary>
        /// An explicit _canEdit value wins; DeleteExistedInvDoc sets it. Otherwise the inherited
        /// rule must pass, plus INSERT_ permission for a new document or EDIT_ permission, plus the
        /// non-today rule, which new documents skip. For example, an existing QtyDraft receipt
        /// dated yesterday, for a user with EDIT_INVDOCQTY_IN who is denied
        /// DENY_NONTODAY_INVDOCQTY_IN, gives false.
        /// </summary>
        public override bool CanEdit
        {
            get => _canEdit ?? (base.CanEdit &&
                                ((IsNew && AccessMgr.Instance().IsPermitted("INSERT_" + DocType2)) ||
                                  AccessMgr.Instance().IsPermitted("EDIT_" + DocType2)) &&
                                (IsNew || !AccessMgr.Instance().IsDenied("DENY_NONTODAY_" + DocType2) || CalrenorDateTime.ShamsiToday().Equals(DocDate)));
        }

        /// <summary>
        /// Like CanEdit but with DELETE_ permission, and the non-today rule applies even to new
        /// documents.
        /// </summary>
        public override bool CanDelete
        {
            get => _canDelete ?? (base.CanDelete && AccessMgr.Instance().IsPermitted("DELETE_" + DocType2) &&
                                  (!AccessMgr.Instance().IsDenied("DENY_NONTODAY_" + DocType2) || CalrenorDateTime.ShamsiToday().Equals(DocDate)));
        }

        /// <summary>
        /// The business customization hook runs before the inherited validation. A new document
        /// dated other than today, for a user denied non-today entry, collects a validation
        /// exception instead of throwing at once.
        /// </summary>
        public override void OnValidate(ISession s)
        {
            CKernelMgr.HandleBizCustomization.Handle(this, "ValidateInvDoc", null, s);
            base.OnValidate(s);
            if (IsNew && AccessMgr.Instance().IsDenied("DENY_NONTODAY_" + DocType2)
                && !CalrenorDateTime.ShamsiToday().Equals(DocDate))
                AddValidationException("ثبت {0} به علت اينكه به تاريخ روز نيست براي شما مجاز نمي باشد".Translate(DocDescriptionDate));
        }

        /// <summary>
        /// Kinds that generate ledger items follow the inherited approval rule. Other kinds may be
        /// approved once QtyStatus is numerically at least QtyConfirm.
        /// </summary>
        public override bool CanApproved => InvDocKind.GenerateGenLd ? base.CanApproved : (int)QtyStatus >= (int)EQtyStatus.QtyConfirm;
        public override bool OnChangeStatusControlRefDoc => false;
        public ETransferDataStatus TransferStatus { get; set; }

        /// <summary>
        /// Runs under the object's save lock: validate, snapshot TotalQty, then rebuild Comments.
        /// For example, QtyComments "A" and PriceComments "B" give "A - B", and an empty
        /// QtyComments gives "B". Comments is overwritten on every save, so text written directly
        /// into Comments does not survive.
        /// </summary>
        public override void Save(ISession s)
        {
            lock (GetLockForSave(this))
            {
                Validate(s);
                PersistTotalQty = TotalQty;
                Comments = QtyComments;
                if (!PriceComments.Empty())
                    Comments += (Comments.Empty() ? "" : " - ") + PriceComments;
                base.Save(s);
            }
        }

        /// <summary>
        /// The customization hook runs before the inherited delete and can stop it.
        /// </summary>
        public override int Delete()
        {
            CKernelMgr.HandleBizCustomization.Handle(this, "DeleteInvDoc");
            return base.Delete();
        }

        #endregion

        #region IGoodDocRef
        /// <summary>
        /// Exposes the typed item set through the non-generic interface member.
        /// </summary>
        IEnumerable IGoodDocRef.Items => Items;
        #endregion

        #region extras
        public CCenter Center { get; set; }
        public CPlace Place { get; set; }
        public CProject Project { get; set; }
        public CSubSb Receiver { get; set; }
        #endregion

        #region user condition
        public override string GetUserCondition(string @alias = "{0}", IUser usr = null)
        {
            return UserCondition(@alias, usr);
        }
        /// <summary>
        /// Merges the user's access conditions on SubSb and Receiver with those on Place, Center
        /// and Project when those dimensions are enabled. It adds a NotExists clause over items
        /// built from the good factory's user condition on each item's good. The alias is either a
        /// format placeholder or an HQL alias, such as "g" in GetInvDocProxiesAsync.
        /// </summary>
        public static string UserCondition(string @alias = "{0}", IUser usr = null)
        {
            return Condition.Merge(CKernelMgr.SubSbFactory.GetUserCondition(@alias + ".SubSb", usr),
                CKernelMgr.SubSbFactory.GetUserCondition(@alias + ".Receiver", usr),
                CKernelMgr.Instance().UsePlace ? CKernelMgr.PlaceFactory.GetUserCondition(@alias + ".Place", usr) : null,
                CKernelMgr.Instance().UseCenter ? CKernelMgr.CenterFactory.GetUserCondition(@alias + ".Center", usr) : null,
                CKernelMgr.Instance().UseProject ? CKernelMgr.ProjectFactory.GetUserCondition(@alias + ".Project", usr) : null,
                Condition.NotExists<CInvDocItem>("{0}.InvDoc", CInventoryMgr.GoodFactory.GetUserCondition("{0}.Good", usr, true, true), @alias,""));
        }

        #endregion

        #region get list from base 
        /// <summary>
        /// Always restricted to the current stock and the given type. Priced lists also require
        /// QtyStatus above QtyDraft, and a kind that affects pricing or generates ledger items or a
        /// document status of at least Observed. With detail set, the query starts from item rows
        /// joined back to their document, so it yields one proxy per item with the Item columns
        /// filled. Rows are ordered newest date first, then by number, then by row number.
        /// </summary>
        public static async Task<IList<InvDocProxy>> GetInvDocProxiesAsync(int xInvDocType, bool xPriceDocs, string xCnd, bool detail = false)
        {
            var cnd = Condition.Merge(Condition.MakeNumeric("stock", CInventoryMgr.Instance().CurrentStock.ID),
                 // InvDocType
                 Condition.MakeNumeric("g.InvDocType", xInvDocType),
                 // PricedDocs
                 xPriceDocs ? "g.QtyStatus > " + (int)EQtyStatus.QtyDraft : "",
                xPriceDocs ? Condition.MergeOr(Condition.MakeNumeric("ivk.EffectInPricing", "1"),
                 Condition.MakeNumeric("ivk.GenerateGenLd", "1"),
                 Condition.MakeNumericGreaterThanOrEqual("gd.DocStatus", (double)EDocStatus.Observed)) : ""
                 , xCnd, UserCondition("g"));
            return await CPersistable.GetListAsync<InvDocProxy>(new QueryParam()
            {
                From = (detail ? "CInvDocItem i" : "CInvDoc g"),
                Select = @"g.ID As ID, gd.DocNo As DocNo, gd.DocDate As DocDate, gd.DocStatus As DocStatus, g.QtyStatus As QtyStatus,
                        g.InvDocType As InvDocType,
                        g.QtyComments As QtyComments, gd.Comments As Comments, 
                        rd.DocNo As RefDocNo, ivk.ID As InvDocKindID, ivk.Name As InvDocKindTitle, 
                        s.Code As SubSbCode, s.Name As SubSbName, 
                        c.Code As CenterCode, c.Name As CenterName, 
                        pr.Code As ProjectCode, pr.Name As ProjectName, 
                        pl.Code As PlaceCode, pl.Name As PlaceName, 
                        g.IsSystemObj As IsSystemObj, 
                        g.AttachmentCount As AttachmentCount, 
                        g.PersistTotalQty As TotalQty, 
                        g.Amount As Amount" +
               (detail ? @", 
                        i.RowNo as ItemRowNo,
                        i.Good.Code as ItemGoodCode, i.Good.Name as ItemGoodName,
                        a.Code as ItemAccountCode, a.Name as ItemAccountName,
                        a2.Code as ItemAccount2Code, a2.Name as ItemAccount2Name,
                        isb.Code as ItemSubSbCode, isb.Name as ItemSubSbName,
                        i.InputQty as ItemInputQty,
                        i.Amount as ItemAmount,
                        i.Dsc as ItemDsc" : ""),
                Join =
                    (detail ? @"join i.InvDoc g join i.Good good left join i.Packing packing left join i.Account a left join i.Account2 a2 left join i.SubSb isb " : "") + @"left join g.InvDocKind ivk
                        left join g.GenericDoc gd left join gd.RefDoc rd
                        left join g.Stock stock
                        left join g.SubSb s
                        left join g.Receiver rv
                        left join g.Center c
                        left join g.Project pr
                        left join g.Place pl",
                Condition = cnd + " Order By gd.DocDate Desc, gd.DocNo Desc" +
                (detail ? ", i.RowNo" : ""),
                ResultTransformer = Transformers.AliasToBean(typeof(InvDocProxy))
            });
        }

        /// <summary>
        /// Matches number, stock and type within the current fiscal year's date range and returns
        /// the first hit, or null for a null stock. It opens and closes its own session.
        /// </summary>
        public static CInvDoc GetByDocNo(CStock xStock, EInvDocType xType, int xDocNo)
        {
            if (xStock == null)
                return null;

            var cnd = "d.GenericDoc.DocNo=" + xDocNo.ToString();
            cnd = Condition.Merge(cnd, "d.Stock.ID=" + xStock.ID.ToString(), true);
            cnd = Condition.Merge(cnd, "d.InvDocType=" + Convert.ToString((int)xType), true);
            cnd = Condition.Merge(cnd, Condition.Make("d.GenericDoc.DocDate", CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate), true);
            DBSession dbs = new DBSession(false, true);
            var doc = (CInvDoc)dbs.GetFirstResult("From CInvDoc d Where " + cnd);
            dbs.Close();
            return doc;
        }

        #endregion

        #region new CInvDocItem
        /// <summary>
        /// Sets the back reference and the next row number but does not add the item. For example,
        /// with 3 items the new row gets RowNo 4, and the caller must add it to Items, as
        /// CreateDirectInvGoodOut does.
        /// </summary>
        public CInvDocItem NewItem()
        {
            return new CInvDocItem { InvDoc = this, RowNo = Items.Count + 1 };
        }
        #endregion
        #region IGoodDocRef
        IGoodDocRefItem IGoodDocRef.NewItem()
        {
            return NewItem();
        }
        /// <summary>
        /// The item must be a CInvDocItem, otherwise the cast throws.
        /// </summary>
        void IGoodDocRef.AddItem(IGoodDocRefItem item)
        {
            Items.Add((CInvDocItem)item);
        }
        #endregion

        #region fara
        /// <summary>
        /// Tests every EQtyStatus value and then every EDocStatus value as a bit against the mask,
        /// and joins the titles of matching values with the separator. A value of 0 in an enum
        /// never matches.
        /// </summary>
        public static string GetFarsiBitwiseInvDocStatus(int xBitwiseStatus)
        {
            string str = "";
            foreach (EQtyStatus item in Enum.GetValues(typeof(EQtyStatus)))
                if ((xBitwiseStatus & (int)item) != 0)
                {
                    if (str != "")
                        str += " ؛ ";
                    str += GetFarsiQtyStatus((int)item);
                }
            foreach (EDocStatus item in Enum.GetValues(typeof(EDocStatus)))
                if ((xBitwiseStatus & (int)item) != 0)
                {
                    if (str != "")
                        str += " ؛ ";
                    str += GetFarsiInvDocStatus(item);
                }
            return str;
        }

        /// <summary>
        /// Observed gets its own inventory label; every other status uses the enum description.
        /// </summary>
        public static string GetFarsiInvDocStatus(EDocStatus i)
        {
            return i == EDocStatus.Observed ? "تاييد ريالي".Translate() : CalrenorOther.GetEnumDescription<EDocStatus>(i);
        }

        public static string GetFarsiQtyStatus(int i)
        {
            return GetFarsiQtyStatus((EQtyStatus)i);
        }

        /// <summary>
        /// Only QtyDraft and QtyConfirm have titles; other quantity statuses give an empty string.
        /// </summary>
        public static string GetFarsiQtyStatus(EQtyStatus xQtyStatus)
        {
            return xQtyStatus == EQtyStatus.QtyDraft || xQtyStatus == EQtyStatus.QtyConfirm ?
                CalrenorOther.GetEnumDescription<EQtyStatus>(xQtyStatus) : "";
        }

        #endregion

        /// <summary>
        /// Restricts queries to documents of this document's direction.
        /// </summary>
        public override string GetDocTypeCondition(string @alias = "{0}")
            => Condition.MakeNumeric(@alias + ".InvDocType", (int)InvDocType, false);

        #region Validates
        /// <summary>
        /// Runs the check inside its own database session and throws on the first failing document.
        /// </summary>
        public void ValidateQty(bool xIgnoreInAdjust)
        {
            CalrenorOther.RunWithDBSession(dbs => ValidateQty(dbs, xIgnoreInAdjust), true);
        }

        /// <summary>
        /// Each entry below is empty when its rule passes, ConcatNonEmpty drops the empty ones, and
        /// any remaining text is prefixed with DocDescription and thrown, or returned when
        /// asException is false.
        /// </summary>
        public string ValidateQty(DBSession xDbs, bool xIgnoreInAdjust, bool asException = true)
        {
            // The in-adjustment and adjustment-date rules are skipped when xIgnoreInAdjust is set.
            // The date must fall strictly after the last pricing date, and dates are compared as
            // strings. SubSb is not required here for non-goods-out documents when
            // InvGoodInPrcSubSb is on, because ValidatePrc checks it then. A direct receipt needs
            // a direct issue kind and must not already have derived documents.
            List<string> strings = new List<string>
            {
                Validate(xDbs, false),
                InvDocKind == null ? "نوع نامشخص است".Translate() : "",
                Stock == null ? "انبار نامشخص است".Translate() : "",
                Place?.IsLeaf == false ? Place.IsNotLeafErrorText() : "",
                Center?.IsLeaf == false ? Center.IsNotLeafErrorText() : "",
                Project?.IsLeaf == false ? Project.IsNotLeafErrorText() : "",
                (Stock?.InAdjust ?? false) && !xIgnoreInAdjust ? "انبار جاري در حال انبار گرداني است".Translate() :
                Stock != null && DocDate.ValidDate() && !xIgnoreInAdjust &&
                DocDate.CompareTo(Stock.AdjustDate) <= 0 ? "تاريخ رويداد بايد بعد از تاريخ انبار گرداني باشد".Translate() : "",
                Stock != null && DocDate.ValidDate() &&
                DocDate.CompareTo(CInvPricing.GetLastPricingDate(xDbs, Stock)) <= 0 ? "تاريخ رويداد بايد بعد از تاريخ قيمت گذاري باشد".Translate() : "",
                (InvDocKind?.HasRefDoc ?? false) && RefDoc == null ? "مرجع نامشخص است".Translate() : "",
                (InvDocKind?.HasRefDoc ?? false) && (RefDoc?.ID == ID) ? "مرجع نامعتبر است".Translate() : "",
                CInventoryMgr.Instance().InvGoodInPrcSubSb && InvDocType != EInvDocType.GoodOut 
                || !(InvDocKind?.HasSubSb ?? false) || SubSb != null ? "" : "تفصيلي".Translate() + " " + "نامشخص است".Translate(),
                (InvDocKind?.HasCenter ?? false) && Center == null && CKernelMgr.Instance().UseCenter ? "مركز هزينه".Translate() + " " + "نامشخص است".Translate() : "",
                (InvDocKind?.HasProject ?? false) && Project == null && CKernelMgr.Instance().UseProject ? "پروژه".Translate() + " " + "نامشخص است".Translate() : "",
                (InvDocKind?.HasReceiver ?? false) && Receiver == null && CInventoryMgr.Instance().UseInvReceiver ? "تحويل گيرنده".Translate() + " " + "نامشخص است".Translate() : "",
                !Items.Any() ? "هيچ سطري درج نشده است".Translate() : "",
                (IsDirect && InvDocType == EInvDocType.GoodIn && DirectGoodOutInvDocKind == null) ? "نوع حواله مستقيم مشخص نشده است".Translate() : "",
                (IsDirect && InvDocType == EInvDocType.GoodIn && (CKernelMgr.Instance().GetDerivedDocs(xDbs, ID)?.Count ?? 0) > 0) ? "رسید انبار دارای مشتقات بوده و نمیتواند مستقیم شود".Translate() : "",
                (InvDocKind?.HasPlace ?? false) && Place == null && CKernelMgr.Instance().UsePlace ? "محل".Translate() + " " + "نامشخص است".Translate() : ""
            };
            // Item messages are appended in row order after the document-level ones.
            strings.AddRange(Items.OrderBy(i => i.RowNo).Select(x => x.ValidateQty(false)));
            string result = CalrenorString.ConcatNonEmpty(Environment.NewLine, strings);
            if (!string.IsNullOrWhiteSpace(result))
            {
                result = "{0}: {1}".Translate(DocDescription, result);
                if (asException)
                    throw new Exception(result);
            }
            return result;
        }
        /// <summary>
        /// The sub-ledger rule applies only to goods-in under InvGoodInPrcSubSb. Item pricing
        /// checks run only for kinds that generate ledger items; the result is prefixed and thrown
        /// or returned as in ValidateQty.
        /// </summary>
        public string ValidatePrc(bool asException = true)
        {
            List<string> strings = new List<string>();
            if (CInventoryMgr.Instance().InvGoodInPrcSubSb && InvDocType == EInvDocType.GoodIn && InvDocKind.HasSubSb && SubSb == null)
                strings.Add("تفصيلي".Translate() + "نامشخص است".Translate());
            if (InvDocKind.GenerateGenLd)
                strings.AddRange(Items.OrderBy(i => i.RowNo).Select(x => x.ValidatePrc(false)));
            string result = CalrenorString.ConcatNonEmpty(Environment.NewLine, strings);
            if (!string.IsNullOrWhiteSpace(result))
            {
                result = "{0}: {1}".Translate(DocDescription, result);
                if (asException)
                    throw new Exception(result);
            }
            return result;
        }

        #endregion

        #region convert docs to Inv
        /// <summary>
        /// A null DBSession is passed on as a null ISession, which makes the conversion open its
        /// own session.
        /// </summary>
        public static IList<int> ExportDocToInvDoc(DBSession dbs, IList<CFinDoc> docs, CInvDocKind xInvDocKind, CStock xStock,
            bool xConvertBomToGoods = false)
            => ExportDocToInvDoc(dbs?.Session, docs, xInvDocKind, xStock, xConvertBomToGoods);

        /// <summary>
        /// The first document decides the source type and must implement IGoodDocRef. Stock
        /// documents already referencing any source are deleted first. The sources are then wrapped
        /// in a doc info whose list callback ignores dates and conditions and returns them as
        /// given. The return value is the sources' numbers, not those of the new stock document.
        /// </summary>
        public static IList<int> ExportDocToInvDoc(ISession s, IList<CFinDoc> docs, CInvDocKind xInvDocKind, CStock xStock,
            bool xConvertBomToGoods = false)
        {
            var doc = docs?.FirstOrDefault();
            if (doc == null) return new List<int>();
            #region Exceptions
            if (!(doc is IGoodDocRef))
                throw new Exception("نوع رويداد قابل تبديل به رسيد/حواله انبار نيست");
            if (xStock == null)
                throw new Exception(" انبار، براي تبديل به رسيد/حواله انبار، مشخص نيست");
            if (xInvDocKind == null)
                throw new Exception(" نوع رسيد و حواله، براي تبديل به رسيد/حواله انبار، مشخص نيست");
            #endregion
            DeleteExistedInvDoc(s, docs);
            var docType = new CGoodDocRefInfo(doc.GetType(), doc.DocType, doc.DocTypeTitle, (xStartDate, xEndDate, exCnd) => (IList)docs);
            ConvertToInvDoc(s, docType, "", false, xInvDocKind, xStock, xConvertBomToGoods);
            return docs?.Select(w => w.DocNo).ToList();
        }
        public static void ConvertToInvDoc(DBSession dbs, CGoodDocRefInfo xGoodDocRef, string xExtraCnd, bool xPerGoodDoc,
            CInvDocKind xInvDocKind, CStock xStock, bool xConvertBomToGoods = false)
            => ConvertToInvDoc(dbs?.Session, xGoodDocRef, xExtraCnd, xPerGoodDoc, xInvDocKind, xStock, xConvertBomToGoods);

        /// <summary>
        /// Without a session it opens its own and commits it in the finally block.
        /// </summary>
        public static void ConvertToInvDoc(ISession s, CGoodDocRefInfo xGoodDocRef, string xExtraCnd, bool xPerGoodDoc,
                    CInvDocKind xInvDocKind, CStock xStock, bool xConvertBomToGoods = false)
        {
            DBSession dbsLocal = (s is null)
                ? new DBSession(true, true)
                : null;
            var s2 = s ?? dbsLocal.Session;

            try
            {
                // Only CFinDoc entries from the doc info's list are converted; with no documents
                // nothing is created.
                var docs = xGoodDocRef.GetDocList(null, null, xExtraCnd)?.OfType<CFinDoc>()?.ToList();
                if (!docs.Any())
                    return;
                // Only the first document produced by the manager's conversion is kept and linked
                // below.
                var invDoc = CInventoryMgr
                    .Instance()
                    .ConvertToInvDoc(s2, xGoodDocRef, null, null, xExtraCnd, null, null, null,
                            xInvDocKind.InvDocType, xInvDocKind, xStock, false, xPerGoodDoc, xConvertBomToGoods, true, false)
                    .FirstOrDefault();
                // Marked as a system object, which lets UserAllowQtyConfirm and UserAllowConfirm
                // pass without user permissions.
                invDoc.IsSystemObj = true;
                // A single source becomes the direct reference and lends its comments, cut to 250
                // characters; a null comment becomes empty through the trailing space and Trim.
                if (docs.Count == 1)
                {
                    var refDoc = docs.FirstOrDefault();
                    invDoc.RefDoc = refDoc.GenericDoc;
                    invDoc.QtyComments = (refDoc?.Comments + " ").Trim();
                    if (invDoc.QtyComments.Length > 250)
                        invDoc.QtyComments = invDoc.QtyComments.Substring(0, 250);
                    invDoc.Save(s2);
                    CMessengerMgr.Instance().ShowAlert($"{invDoc.DocDescriptionDate} با مرجعيت '{invDoc.RefDocDescription}'، صادر شد");
                }
                else
                {
                    // With several sources, each one is linked through a CRefDoc relation with the
                    // Inventory role, and the alert lists all their descriptions.
                    string docDesc = "";
                    foreach (var doc in docs)
                    {
                        CRefDoc relation = new CRefDoc()
                        {
                            Doc = invDoc.GenericDoc,
                            DocRole = "Inventory",
                            RefDoc = doc.GenericDoc,
                            RefRole = doc.DocType
                        };
                        relation.Save(s2);
                        docDesc += doc.DocDescription + " ";
                    }
                    CMessengerMgr.Instance().ShowAlert($"{invDoc.DocDescriptionDate} با مرجعيت '{docDesc}'، صادر شد");
                }
            }
            finally
            {
                dbsLocal?.Commit();
            }
        }
        /// <summary>
        /// For each source, finds stock documents whose generic reference points at it and forces
        /// their edit and delete flags. An approved issue aborts with an exception. Otherwise the
        /// document status is lowered first, then the quantity status, whose checks can also throw,
        /// then the document is deleted. The reference is evicted so the session does not keep a
        /// stale copy.
        /// </summary>
        public static void DeleteExistedInvDoc(ISession s, IList<CFinDoc> docs)
        {
            foreach (var doc in docs)
            {
                foreach (CInvDoc invDoc in CPersistable.GetList<CInvDoc>(s, Condition.MakeNumeric("{0}.GenericDoc.RefDoc", doc.ID)))
                {
                    invDoc.CanEdit = true;
                    invDoc.CanDelete = true;
                    if (invDoc.InvDocType == EInvDocType.GoodOut && invDoc.DocStatus >= EDocStatus.Approved)
                        throw new Exception("تغيير وضعيت {0} در حالتي كه {1} {2} است امكان پذير نيست".Translate(doc.DocDescription, invDoc.DocDescription, invDoc.InvDocStatusTitle));
                    if (invDoc.DocStatus == EDocStatus.Approved)
                        invDoc.DownToDraft(s);
                    if (invDoc.QtyStatus != EQtyStatus.QtyDraft)
                        invDoc.DownToQtyDraft(s);
                    invDoc.Delete(s);
                    CMessengerMgr.Instance().ShowAlert(invDoc.DocDescriptionDate + " با مرجعيت '" + invDoc.RefDocDescription + "'، حذف شد");
                    s.Evict(invDoc.RefDoc);
                }
            }
        }
        /// <summary>
        /// Rows are ID and name pairs. An existing document whose kind is no longer active gets
        /// that kind inserted first so it can still be shown. New documents never get the
        /// adjustment kinds.
        /// </summary>
        public static IList<object[]> GetInvDocKindList(EInvDocType xInvDocType, bool xIsNew, CInvDocKind xInvDocKind)
        {
            List<object[]> list = CInvDocKind.Get2ItemsActiveList(xInvDocType).Cast<object[]>().ToList();
            if (!xIsNew && xInvDocKind != null && !list.Cast<object[]>().Any(a => Convert.ToInt32(a[0]) == xInvDocKind.ID))
                list.Insert(0, new object[] { xInvDocKind.ID, xInvDocKind.Name });
            if (xIsNew)
                list = list.Where(a => Convert.ToInt32(a[0]) != CInventoryMgr.Instance().AdjustGoodInKindID
                && Convert.ToInt32(a[0]) != CInventoryMgr.Instance().AdjustGoodOutKindID).ToList();
            return list;
        }
        #endregion

        #region OnGetX, ChangeStatusLog
        /// <summary>
        /// Loads each item, sorts a binding view of the items by RowNo, and loads the reference's
        /// parent so that ParentDoc-based members such as RefDocProxy can use it.
        /// </summary>
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            foreach (CInvDocItem item in Items)
                item.OnGetX(dbs);
            var items = BindingSet<CInvDocItem>.ConvertFrom(Items);
            items.ApplySort("RowNo", System.ComponentModel.ListSortDirection.Ascending);
            items.AllowSorting = true;
            RefDoc?.LoadParentDoc(dbs);
        }

        /// <summary>
        /// Writes a ChangeStatus log entry that carries the combined status title.
        /// </summary>
        public override void ChangeStatusLog(ISession s)
        {
            Log.AddLog(LogSystem, LogDocTitle, LogDocDate, LogDocNo, "وضعيت: ".Translate() + InvDocStatusTitle, ELogAction.ChangeStatus, ID, s);
        }

        #endregion
        /// <summary>
        /// Builds an unsaved goods-out document for the same stock and date that references this
        /// receipt. Per row it copies good, quantities, packs, unit and batch while keeping RowNo;
        /// accounts and amounts are not copied. UpToQtyConfirmAsync confirms and saves it in the
        /// same session.
        /// </summary>
        public CInvDoc CreateDirectInvGoodOut(ISession s, CInvDocKind xGoodOutDocKind)
        {
            CInvDoc document = null;
            document = CInvDoc.New(EInvDocType.GoodOut, Stock, s, DocDate);
            document.InvDocKind = xGoodOutDocKind;
            document.QtyComments = "حواله مستقيم از رسيد".Translate();
            document.Comments = "حواله مستقيم از رسيد".Translate();
            document.RefDoc = GenericDoc;

            foreach (CInvDocItem item in Items)
            {
                CInvDocItem newItem = document.NewItem();
                newItem.RowNo = item.RowNo;
                newItem.Good = item.Good;
                newItem.Qty = item.Qty;
                newItem.InputQty = item.InputQty;
                newItem.PackCount = item.PackCount;
                newItem.Unit = item.Unit;
                newItem.Batch = item.Batch;
                document.Items.Add(newItem);
            }

            document.IsDirect = true;

            return document;
        }
        #region change status
        #region UpToQtyConfirm
        /// <summary>
        /// Synchronous wrappers around the async confirmation; the overloads without a session let
        /// the helper supply one.
        /// </summary>
        public void UpToQtyConfirm(bool xIgnoreSupplyControl = false)
        {
            CalrenorOther.RunSync(() => UpToQtyConfirmAsync(xIgnoreSupplyControl));
        }
        public void UpToQtyConfirm(DBSession xDbs, bool xIgnoreSupplyControl = false)
            => UpToQtyConfirm(xDbs?.Session, xIgnoreSupplyControl);

        public void UpToQtyConfirm(ISession s, bool xIgnoreSupplyControl = false)
        {
            CalrenorOther.RunSync(() => UpToQtyConfirmAsync(s, xIgnoreSupplyControl));
        }

        public async Task UpToQtyConfirmAsync(bool xIgnoreSupplyControl = false)
        {
            await CalrenorOther.DoAsyncWithDBISession(s => UpToQtyConfirmAsync(s, xIgnoreSupplyControl));
        }
        public async Task UpToQtyConfirmAsync(DBSession xDbs, bool xIgnoreSupplyControl = false)
            => await UpToQtyConfirmAsync(xDbs?.Session, xIgnoreSupplyControl);

        public async Task UpToQtyConfirmAsync(ISession s, bool xIgnoreSupplyControl = false)
        {
            // Without a caller session a local one is opened and committed in the finally block.
            DBSession dbs = (s is null)
                ? new DBSession(true, true)
                : null;
            var ss = s ?? dbs.Session;

            try
            {
                CStock curStock = Stock;
                CKernelMgr.HandleBizCustomization.Handle(this, "ValidateInvDoc", "UpToQtyConfirm", s);
                // Documents at Observed or later can no longer change quantity status.
                if (DocStatus >= EDocStatus.Observed)
                    throw new CException("تغيير وضعيت رويدادهاي تاييد ريالي شده امكان پذير نيست".Translate());
                if (RefDoc != null)
                {
                    // The document must not be dated before its reference, and a goods-in against
                    // a goods-out reference must be strictly later.
                    if (DocDate.CompareTo(RefDoc.DocDate) < 0)
                        throw new Exception("تاريخ رويداد بايد بعد از تاريخ مرجع باشد".Translate());
                    await RefDoc.LoadParentDocAsync(s);
                    // The reference counts as still draft when its document status is Draft and it
                    // is either not a stock document or still at QtyDraft.
                    if (RefDoc.DocStatus == EDocStatus.Draft && ((RefDoc.ParentDoc as CInvDoc)?.QtyStatus ?? EQtyStatus.QtyDraft) == EQtyStatus.QtyDraft)
                        throw new CException("{0} به عنوان مرجع {1} در وضعيت پيش نويس است".Translate(RefDoc.DocDescription, DocDescription));
                    if (RefDoc.ParentDoc is CInvDoc)
                    {
                        CInvDoc refInvDoc = (CInvDoc)RefDoc.ParentDoc;
                        // A mismatch in the pricing flag is only fatal when pricing follows the
                        // reference or the reference is an issue.
                        if (refInvDoc.InvDocKind.EffectInPricing != InvDocKind.EffectInPricing)
                        {
                            if (InvDocKind.PricingByRef || refInvDoc.InvDocType == EInvDocType.GoodOut)
                                throw new CException("وضعيت 'شرکت در قيمت گذاري' رويداد و مرجع يکسان نيست".Translate());
                        }
                        if (InvDocType == EInvDocType.GoodIn && refInvDoc.InvDocType == EInvDocType.GoodOut && DocDate.CompareTo(RefDoc.DocDate) <= 0)
                            throw new Exception("تاريخ رسید با مرجع حواله بايد بعد از تاريخ حواله باشد".Translate());
                    }
                    if (CInventoryMgr.Instance().RefQtyControl)
                    {
                        var tplcheck = CGoodMgr.CheckForRefQty(s, this, null, true);
                        if (tplcheck != null)
                            throw new Exception(tplcheck.Item5);
                    }
                }
                // Supply checks run only for issues and can be skipped, as the direct issue
                // created from a receipt does.
                if (InvDocType == EInvDocType.GoodOut && !xIgnoreSupplyControl)
                {
                    // Rows are grouped by good and packing so split rows are checked together. For
                    // example, rows of 5 and 7 against a supply of 10 total 12, and the document
                    // is rejected.
                    foreach (var goodGroup in Items.GroupBy(x => new { x.GoodID, x.PackingID }))
                    {
                        var firstItem = goodGroup.First();
                        string cnd = CGoodMgr.Instance().UsePacking ? Condition.MakeNumeric("Isnull(i.PackingID,0)", firstItem.Packing?.ID ?? 0, false) : "";
                        var goodSupply = await CInventoryMgr.Instance().GetSupplyAsync(firstItem.Good, null, DocDate, curStock, false, s, false, false, false, cnd);
                        if (((goodGroup.Sum(x => x.QtyOut))).IsGreater(goodSupply?.Qty ?? 0m))
                            throw new CException("مقدار كالاي {0} ({1}) در : {2} جوابگوي حواله نيست".Translate(firstItem.Good.Name, CGoodMgr.Instance().UsePacking ? " " + firstItem.UnitOrPackingName + " " : "", StockName));
                    }

                    // For each row, asks for control turns counting confirmed documents plus this
                    // one; the first returned turn is reported as the date on which the good's
                    // balance goes negative.
                    foreach (CInvDocItem item in Items)
                    {
                        string cndForSupply = CGoodMgr.Instance().UsePacking ? Condition.MakeNumeric("Isnull(packing,0)", item.Packing?.ID ?? 0, false) : "";
                        string cnd1 = $"(parentDoc.QtyStatus != {(int)EQtyStatus.QtyDraft} or gd.ID = {ID})";
                        IEnumerable<CGoodTurn> list1 = CInventoryMgr.Instance().GetCtrlGoodTurn(ss, DocDate, null, 0, curStock,
                            Condition.MakeNumeric("{0}.ID", item.Good.ID), false, false, false,
                            cnd1, false, cndForSupply);
                        if (list1.Any())
                        {
                            CGoodTurn firstOCtrlGoodTurn = list1.First();
                            throw new CException("موجودي کالاي ".Translate() + firstOCtrlGoodTurn.GoodCode + " در تاريخ ".Translate() + firstOCtrlGoodTurn.DocDate + " منفي مي‌شود".Translate());
                        }
                    }
                    if (CGoodMgr.Instance().UseBatch && InvDocType != EInvDocType.GoodIn)
                    {
                        foreach (CInvDocItem item in Items)
                        {
                            if ((item.Good as IInvGood).HasBatch)
                            {
                                double g = CInventoryMgr.Instance().GetBatchSupply(ss, (IInvGood)item.Good, item.Batch, null);
                                // Rounding to two decimals tolerates tiny float error. For
                                // example, a batch supply of 3.001 against 3.005 rounds to 0 and
                                // passes, while 3.004 against 3.01 rounds to -0.01 and fails.
                                if (Math.Round(g - item.QtyOut, 2) < 0)
                                    throw new CException("مقدار كالاي ".Translate() + item.Good.Name + " براي سري ساخت : ".Translate() + item.Batch.BatchNo + " جوابگوي حواله نيست".Translate());
                            }
                        }
                    }
                }
                // Permission is checked only after all data rules have passed; system objects skip
                // it.
                if (!IsSystemObj && !UserAllowQtyConfirm())
                    throw new Exception("شما اجازه تاييد کردن اين رويداد را نداريد".Translate());
                QtyStatus = EQtyStatus.QtyConfirm;
                ConfirmDate = CalrenorDateTime.ShamsiToday();
                QtyConfirmer = AccessMgr.Instance().CurrentUser;
                // Comma-separated good IDs, with repeats allowed; it stays null for a document
                // without items, so the leaf query is skipped.
                string strIDs = null;
                foreach (CInvDocItem item2 in Items)
                {
                    if (strIDs != null)
                        strIDs += ",";
                    strIDs += item2.Good.ID.ToString();
                }
                Dictionary<int, CAccount> dictionary = new Dictionary<int, CAccount>();
                Dictionary<int, CAccount> dictionary2 = new Dictionary<int, CAccount>();
                if (strIDs != null)
                {
                    // Only the first leaf found per good supplies its supply and expense accounts.
                    string hql = $"select leaf from {GoodFactory.LeafType} leaf";
                    hql += $" where leaf.BizRef.ID in ({strIDs})";
                    foreach (IInvGoodLeaf item3 in DBSession.GetList(ss, hql))
                    {
                        if (!dictionary.ContainsKey(item3.BizRef.ID))
                            dictionary[item3.BizRef.ID] = item3.SupplyAccount;
                        if (!dictionary2.ContainsKey(item3.BizRef.ID))
                            dictionary2[item3.BizRef.ID] = item3.ExpenseAccount;
                    }
                }
                // Existing accounts are kept. For goods-in, Account takes the kind's debit account
                // and then the good's supply account, and Account2 takes the kind's credit
                // account. For goods-out, Account takes the kind's credit account and then the
                // supply account, and Account2 takes the kind's debit account and then the expense
                // account. GenerateGenLdItemsFor posts from these fields.
                foreach (CInvDocItem item in Items)
                {
                    if (InvDocType == EInvDocType.GoodIn)
                    {
                        if (item.Account == null)
                            item.Account = InvDocKind.DebitAccount;
                        if (item.Account == null && dictionary.ContainsKey(item.Good.ID))
                            item.Account = dictionary[item.Good.ID];
                        if (item.Account2 == null)
                            item.Account2 = InvDocKind.CreditAccount;
                    }
                    else
                    {
                        if (item.Account == null)
                            item.Account = InvDocKind.CreditAccount;
                        if (item.Account == null && dictionary.ContainsKey(item.Good.ID))
                            item.Account = dictionary[item.Good.ID];
                        if (item.Account2 == null)
                            item.Account2 = InvDocKind.DebitAccount;
                        if (item.Account2 == null && dictionary2.ContainsKey(item.Good.ID))
                            item.Account2 = dictionary2[item.Good.ID];

                    }
                }
                CInvDoc directGoodOutDoc = null;
                // A direct receipt creates and confirms its matching issue in the same session,
                // bypassing supply control.
                if (InvDocType == EInvDocType.GoodIn && IsDirect)
                {
                    directGoodOutDoc = CreateDirectInvGoodOut(ss, DirectGoodOutInvDocKind);
                    directGoodOutDoc.UpToQtyConfirm(ss, true);
                }
                // The saves run with logging suspended, and ChangeStatusLog records the status
                // change. ResumeLogging in finally restores logging even when a save throws.
                SuspendLogging();
                try
                {
                    await ss.SaveOrUpdateAsync(this);
                    if (directGoodOutDoc != null)
                        await ss.SaveOrUpdateAsync(directGoodOutDoc);
                    ChangeStatusLog(ss);
                }
                finally
                {
                    ResumeLogging();
                }
            }
            finally
            {
                if (dbs != null)
                    await dbs.CommitAsync();
            }
        }

        /// <summary>
        /// For example, a QtyConfirm goods-out needs CONFIRM_INVDOCPRC_OUT, while a QtyDraft
        /// goods-in needs CONFIRM_INVDOCQTY_IN. System objects are always allowed.
        /// </summary>
        public override bool UserAllowConfirm()
        {
            if (!IsSystemObj)
                return AccessMgr.Instance().IsPermitted("CONFIRM_INVDOC" + (QtyStatus <= EQtyStatus.QtyDraft ? "QTY_" : "PRC_")
                                     + (InvDocType == EInvDocType.GoodIn ? "IN" : "OUT"));
            return true;
        }
        /// <summary>
        /// Quantity confirmation always needs the QTY permission for the direction, except for
        /// system objects.
        /// </summary>
        public virtual bool UserAllowQtyConfirm()
        {
            if (!IsSystemObj)
                return AccessMgr.Instance().IsPermitted("CONFIRM_INVDOCQTY_"
                                     + (InvDocType == EInvDocType.GoodIn ? "IN" : "OUT"));
            return true;
        }

        #endregion

        #region DownToQtyDraft
        /// <summary>
        /// Synchronous and session-variant wrappers around DownToQtyDraftAsync.
        /// </summary>
        public void DownToQtyDraft()
        {
            CalrenorOther.RunSync(() => DownToQtyDraftAsync());
        }
        public void DownToQtyDraft(DBSession xDbs)
            => DownToQtyDraft(xDbs?.Session);
        public void DownToQtyDraft(ISession s)
        {
            CalrenorOther.RunSync(() => DownToQtyDraftAsync(s));
        }
        public async Task DownToQtyDraftAsync()
        {
            await CalrenorOther.DoAsyncWithDBISession(s => DownToQtyDraftAsync(s));
        }
        public async Task DownToQtyDraftAsync(DBSession xDbs)
            => await DownToQtyDraftAsync(xDbs?.Session);

        /// <summary>
        /// The guards run in order: dated after the last pricing, not an adjustment document, dated
        /// after the stock's adjustment date, not yet Observed, and not a direct issue.
        /// </summary>
        public async Task DownToQtyDraftAsync(ISession s)
        {
            DBSession dbs = (s is null) ? new DBSession(true, true) : null;
            var ss = s ?? dbs.Session;

            try
            {
                CStock curStock = Stock;
                CKernelMgr.HandleBizCustomization.Handle(this, "ValidateInvDoc", "DownToQtyDraft", s);
                if (DocDate.CompareTo(CInvPricing.GetLastPricingDate(ss, curStock)) <= 0)
                    throw new CException("براي رويدادهاي قبل از قيمت گذاري تغيير وضعيت داده نمي شود".Translate());
                if (IsAdjustDoc)
                    throw new CException("رسيد و حواله انبار گرداني قابل پيش نويس کردن نيست".Translate());
                if (DocDate.CompareTo(curStock.AdjustDate) <= 0)
                    throw new CException("براي رويدادهاي قبل از انبار گرداني تغيير وضعيت داده نمي شود".Translate());
                if (DocStatus >= EDocStatus.Observed)
                    throw new CException("تغيير وضعيت رويدادهاي تاييد ريالي شده امكان پذير نيست".Translate());
                if (InvDocType == EInvDocType.GoodOut && IsDirect)
                    throw new CException("حواله مستقيم قابل پيش نويس کردن نيست".Translate());
                // Generic documents that name this document as their reference.
                IList list = DBSession.GetList(ss, "from CGenericDoc g where g.RefDoc.ID = " + ID);
                // For a direct receipt, every referencing document is checked to be its direct
                // issue before any is touched. Each one is then detached from its reference, reset
                // to QtyDraft and deleted, unless it has reached Observed.
                if (InvDocType == EInvDocType.GoodIn && IsDirect && list.Count > 0)
                {
                    foreach (CGenericDoc genericDoc in list)
                    {
                        await genericDoc.LoadParentDocAsync(ss);
                        if (!(genericDoc.ParentDoc is CInvDoc directDoc && directDoc.InvDocType == EInvDocType.GoodOut && directDoc.IsDirect))
                            throw new CException("اين رويداد مرجع رويداد".Translate() + " ديگري است. بنابراين قابل پيش نويس كردن نيست".Translate() + CalrenorOther.newline + genericDoc.DocDescription + " - تاريخ ".Translate() + genericDoc.DocDate);
                    }
                    foreach (CGenericDoc genericDoc in list)
                    {
                        await genericDoc.LoadParentDocAsync(ss);
                        CInvDoc invDoc = (CInvDoc)genericDoc.ParentDoc;
                        await ss.EvictAsync(invDoc.RefDoc, default);
                        if (invDoc.InvDocType == EInvDocType.GoodOut && invDoc.IsDirect)
                        {
                            if (invDoc.DocStatus >= EDocStatus.Observed)
                                throw new CException("حواله مستفيم متناظر تاييد ريالي شده و قابل حذف نيست".Translate());
                            invDoc.RefDoc = null;
                            invDoc.QtyStatus = EQtyStatus.QtyDraft;
                            await invDoc.DeleteAsync(ss);
                        }
                    }
                }
                else
                {
                    // In every other case, any referencing document blocks the change, and the
                    // message lists each one with its date.
                    string str = "";
                    foreach (CGenericDoc genericDoc in list)
                    {
                        genericDoc.LoadParentDoc(ss);
                        str = str + ((str == "") ? "" : CalrenorOther.newline) + genericDoc.DocDescription + " - تاريخ ".Translate() + genericDoc.DocDate;
                    }
                    if (str != "")
                    {
                        str = "اين رويداد مرجع رويداد".Translate() + (list.Count > 1 ? "هاي".Translate() : "") + " ديگري است. بنابراين قابل پيش نويس كردن نيست".Translate() + CalrenorOther.newline + str;
                        throw new CException(str);
                    }
                }
                // When a receipt affects supply, current supply at its date must cover what it
                // brought in. Pack counts are compared when the item has packing and supply
                // reports packs. For example, a PackCount of 4 against a supply PackCount of 3 is
                // rejected.
                if (InvDocType == EInvDocType.GoodIn && InvDocKind.EffectInSupply)
                {
                    foreach (CInvDocItem item in Items)
                    {
                        string cnd = CGoodMgr.Instance().UsePacking ? Condition.MakeNumeric("Isnull(i.PackingID,0)", item.Packing?.ID ?? 0, false) : "";
                        CGoodSupply goodSupply = await CInventoryMgr.Instance().GetSupplyAsync((IInvGood)item.Good, null, DocDate, curStock, false, ss, false, false, false, cnd);
                        bool byPackCount = item.PackingID > 0 && goodSupply != null && goodSupply.PackCount > 0m;
                        decimal supplyQty = byPackCount ? goodSupply.PackCount : goodSupply?.Qty ?? 0m;
                        if (byPackCount ? (item.PackCount).IsGreater(supplyQty) : (item.QtyIn).IsGreater(supplyQty))
                            throw new CException("مقدار كالاي ".Translate() + item.GoodName + (CGoodMgr.Instance().UsePacking ? "(" + item.UnitOrPackingName + ")" : "") + " در انبار ".Translate() + StockName + " به ميزان پيش نويس كردن رسيد نيست".Translate());
                    }
                }
                // Repeats the negative-balance check while excluding this receipt, so it reveals
                // later issues that depend on it.
                if (InvDocType == EInvDocType.GoodIn)
                {
                    foreach (CInvDocItem item in Items)
                    {
                        string strCnd = CGoodMgr.Instance().UsePacking ? Condition.MakeNumeric("Isnull(packing,0)",item.Packing?.ID ?? 0, false) : "";
                        string str = "parentDoc.QtyStatus != " + (int)EQtyStatus.QtyDraft + " and gd.ID != " + ID;
                        IEnumerable<CGoodTurn> list1 = CInventoryMgr.Instance().GetCtrlGoodTurn(ss, DocDate, null, 0, curStock,
                            Condition.MakeNumeric("{0}.ID", item.Good.ID), false, false, false,
                            str, false, strCnd);
                        if (list1.Any())
                        {
                            CGoodTurn oCtrlGoodTurn = list1.First();
                            throw new CException("موجودي کالاي ".Translate() + oCtrlGoodTurn.GoodCode + " در تاريخ ".Translate() + oCtrlGoodTurn.DocDate + " منفي مي‌شود".Translate());
                        }
                    }
                }
                // Returns to QtyDraft and clears the confirmation date before saving, with the
                // same logging pattern as confirmation.
                QtyStatus = EQtyStatus.QtyDraft;
                ConfirmDate = "";
                SuspendLogging();
                try
                {
                    await ss.SaveOrUpdateAsync(this);
                    ChangeStatusLog(ss);
                }
                finally
                {
                    ResumeLogging();
                }
            }
            finally
            {
                if (dbs != null)
                    await dbs.CommitAsync();
            }
        }
        #endregion

        #region DownToDraft
        public void DownToDraft()
        {
            CalrenorOther.RunSync(() => DownToDraftAsync());
        }
        public void DownToDraft(DBSession xDbs)
            => DownToDraft(xDbs?.Session);
        public void DownToDraft(ISession s)
        {
            CalrenorOther.RunSync(() => DownToDraftAsync(s));
        }
        public async Task DownToDraftAsync()
        {
            await CalrenorOther.DoAsyncWithDBISession(s => DownToDraftAsync(s));
        }
        public async Task DownToDraftAsync(DBSession xDbs)
            => await DownToDraftAsync(xDbs?.Session);
        /// <summary>
        /// The customization hook runs before the inherited status change; the false argument is
        /// passed to the inherited method as given.
        /// </summary>
        public async Task DownToDraftAsync(ISession s)
        {
            CKernelMgr.HandleBizCustomization.Handle(this, "ValidateInvDoc", "DownToDraft", s);
            await base.DownToDraftAsync(s, false);
        }
        #endregion

        #region OnChangeStatus
        /// <summary>
        /// Moving from Draft to Observed validates pricing per item and then per document, either
        /// of which can throw, before QtyObserved is set and ledger lines are built. Moving back to
        /// Draft is blocked for an unpriced receipt on or before the last pricing date, caps
        /// QtyStatus at QtyConfirm and clears the ledger lines.
        /// </summary>
        public override void OnChangeStatus(ISession s, EDocStatus fromStatus, EDocStatus toStatus, bool generateGenldItems = false)
        {
            base.OnChangeStatus(s, fromStatus, toStatus, generateGenldItems);
            if (fromStatus == EDocStatus.Draft && toStatus == EDocStatus.Observed)
            {
                foreach (CInvDocItem item in Items)
                    item.ValidatePrc();
                ValidatePrc();
                QtyStatus = EQtyStatus.QtyObserved;
                GenerateGenLdItems(s);
            }
            if (fromStatus == EDocStatus.Observed && toStatus == EDocStatus.Draft)
            {
                var curStock = Stock;
                if (InvDocType == EInvDocType.GoodIn && InvPricing == null && DocDate.CompareTo(CInvPricing.GetLastPricingDate(s, curStock)) <= 0)
                    throw new CException("براي رويدادهاي قبل از قيمت گذاري تغيير وضعيت داده نمي شود".Translate());
                if (QtyStatus > EQtyStatus.QtyConfirm)
                    QtyStatus = EQtyStatus.QtyConfirm;
                GenLdItems.Clear();
            }
        }
        #endregion
        #endregion

        #region implementation from CFinDoc
        #region GenerateGenLdItemsFor
        /// <summary>
        /// Does nothing for kinds without ledger posting. Place is the document's or the current
        /// stock's place when places are enabled. The last argument is 0 when posting into this
        /// document, otherwise this ID, which marks lines added to another document.
        /// </summary>
        public override void GenerateGenLdItemsFor(ISession s, CFinDoc doc)
        {
            if (!InvDocKind.GenerateGenLd)
                return;
            var xPlace = CKernelMgr.Instance().UsePlace ? (Place ?? CInventoryMgr.Instance().CurrentStock.Place) : null;
            bool xUseTax = CInventoryMgr.Instance().UseInvTax;
            bool xBrief = InvDocType == EInvDocType.GoodIn && CInventoryMgr.Instance().BriefGenLdsInvGoodIn ||
                          InvDocType == EInvDocType.GoodOut && CInventoryMgr.Instance().BriefGenLdsInvGoodOut;
            bool addInvItemDsc2GenLd = CInventoryMgr.Instance().AddInvItemDsc2GenLd;
            // A receipt debits each item's Account with its Amount, adds tax and toll debit lines
            // when inventory tax is on and the totals are positive, then credits each Account2
            // with AmountWithTax. In brief mode the credit lines share one document-level
            // description.
            if (InvDocType == EInvDocType.GoodIn)
            {
                foreach (CInvDocItem item in Items)
                    doc.AddGenLdItem(s, item.Account, xPlace,
                        EffectiveCenter, EffectiveProject, item.EffectiveSubSb, item.Amount, 0,
                        "بابت رسيد تعداد {0} {1}".Translate(item.QtyTitle, item.GoodName) + (addInvItemDsc2GenLd ? " " + item.Dsc : ""),
                        null, doc.Equals(this) ? 0 : ID);
                if (xUseTax)
                {
                    if (TaxAmount > 0)
                    {
                        var taxAccount = CPersonMgr.Instance().TaxDebitAccount;
                        if (taxAccount == null || !taxAccount.IsLeaf)
                            throw new CException("معين ماليات بر ارزش افزوده نامشخص است".Translate());
                        doc.AddGenLdItem(s, taxAccount, xPlace,
                            EffectiveCenter, EffectiveProject, EffectiveSubSb, TaxAmount, 0,
                            "بابت ماليات بر ارزش افزوده {0} انبار {1} {2}".Translate(DocDescription, StockName, PriceComments).Trim(),
                            null, doc.Equals(this) ? 0 : ID);
                    }
                    if (TollAmount > 0)
                    {
                        var tollAccount = CPersonMgr.Instance().TollDebitAccount;
                        if (tollAccount == null || !tollAccount.IsLeaf)
                            throw new CException("معين عوارض نامشخص است".Translate());
                        doc.AddGenLdItem(s, tollAccount, xPlace,
                            EffectiveCenter, EffectiveProject, EffectiveSubSb, TollAmount, 0,
                            "بابت عوارض {0} انبار {1} {2}".Translate(DocDescription, StockName, PriceComments).Trim(), null, doc.Equals(this) ? 0 : ID);
                    }
                }
                foreach (CInvDocItem item in Items)
                    doc.AddGenLdItem(s, item.Account2, xPlace,
                        EffectiveCenter, EffectiveProject, item.EffectiveSubSb, 0, item.AmountWithTax,
                        xBrief ? "بابت {0} {1} {2}".Translate(DocDescription, StockName, PriceComments).Trim() :
                                "بابت رسيد تعداد {0} {1}".Translate(item.QtyTitle, item.GoodName) + (addInvItemDsc2GenLd ? " " + item.Dsc : ""),
                        null, doc.Equals(this) ? 0 : ID);
            }
            else
            {
                // An issue debits each Account2 with its amount on the item's sub-ledger, then
                // credits each Account with the same amount and no sub-ledger.
                foreach (CInvDocItem item in Items)
                {
                    doc.AddGenLdItem(s, item.Account2, xPlace,
                        EffectiveCenter, EffectiveProject, item.EffectiveSubSb, item.Amount, 0,
                        "بابت حواله تعداد {0} {1}".Translate(item.QtyTitle, item.GoodName) + (addInvItemDsc2GenLd ? " " + item.Dsc : ""),
                        null, doc.Equals(this) ? 0 : ID);
                }
                foreach (CInvDocItem item in Items)
                    doc.AddGenLdItem(s, item.Account, xPlace,
                        EffectiveCenter, EffectiveProject, null, 0, item.Amount,
                        "بابت حواله تعداد {0} {1}".Translate(item.QtyTitle, item.GoodName) + (addInvItemDsc2GenLd ? " " + item.Dsc : ""),
                        null, doc.Equals(this) ? 0 : ID);
            }
        }
        #endregion

        #region GenerateGenLdItems
        public override void GenerateGenLdItems(ISession s)
        {
            // Lines that already exist are kept once the status is beyond Observed; otherwise they
            // are rebuilt from scratch.
            if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Observed)
                return;
            GenLdItems.Clear();
            // Issues get no lines here when the InvPricingGoodOutDoc setting is on.
            if (InvDocType == EInvDocType.GoodOut && CInventoryMgr.Instance().InvPricingGoodOutDoc)
                return;
            GenerateGenLdItemsFor(s, this);
            // In brief mode the generic document then condenses the generated lines.
            if (InvDocType == EInvDocType.GoodIn && CInventoryMgr.Instance().BriefGenLdsInvGoodIn ||
                InvDocType == EInvDocType.GoodOut && CInventoryMgr.Instance().BriefGenLdsInvGoodOut)
                GenericDoc.BrfGenLdItems(s);
        }
        #endregion
        #endregion
        #region New 
        /// <summary>
        /// Convenience overloads that supply a session or take it from a DBSession.
        /// </summary>
        public static CInvDoc New(EInvDocType xInvDocType, CStock xStock = null, string xDate = null
            , bool xSetUserDefaults = false)
            => CalrenorOther.RunWithDBISession(s => New(xInvDocType, xStock, s, xDate, xSetUserDefaults), false);

        public static CInvDoc New(EInvDocType xInvDocType, DBSession xDBs, CStock xStock = null, string xDate = null
            , bool xSetUserDefaults = false)
            => New(xInvDocType, xStock, xDBs?.Session, xDate, xSetUserDefaults);

        /// <summary>
        /// Numbering comes from GetDocNoDocDate. The date is the valid xDate if one is given, else
        /// today for users denied non-today entry, else the date that numbering returned. The
        /// permission checked is the QtyDraft form of DocType2.
        /// </summary>
        public static CInvDoc New(EInvDocType xInvDocType, CStock xStock, ISession s, string xDate = null
            , bool xSetUserDefaults = false)
        {
            int docNo = 0;
            var xDocDate = xDate.ValidDate() ? xDate : "";
            var doc = new CInvDoc { DocDate = xDocDate, InvDocType = xInvDocType };
            doc.Stock = xStock ?? CInventoryMgr.Instance().CurrentStock;
            doc.DocStatus = EDocStatus.Draft;
            doc.QtyStatus = EQtyStatus.QtyDraft;
            doc.Items = new BindingSet<CInvDocItem>();
            doc.Place = CKernelMgr.Instance().UsePlace ? xStock?.Place : null;
            CKernelMgr.Instance().GetDocNoDocDate(doc, ref docNo, ref xDocDate);
            doc.DocNo = docNo;
            doc.DocDate = xDate.ValidDate() ? xDate :
                AccessMgr.Instance().IsDenied("DENY_NONTODAY_" + doc.DocType2) ? CalrenorDateTime.ShamsiToday() : xDocDate;
            // Optionally fills sub-ledger, center and project from the kernel defaults, taking
            // center and project only when those dimensions are enabled.
            if (xSetUserDefaults)
            {
                doc.SubSb = CKernelMgr.Instance().DefaultSubSb;
                doc.Center = CKernelMgr.Instance().UseCenter ? CKernelMgr.Instance().DefaultCenter : null;
                doc.Project = CKernelMgr.Instance().UseProject ? CKernelMgr.Instance().DefaultProject : null;
            }
            return doc;
        }

        #endregion

        #region UpdateRowNos
        /// <summary>
        /// Renumbers rows 1 to n in their current order; for example, rows 2, 5 and 9 become 1, 2
        /// and 3.
        /// </summary>
        public void UpdateRowNos()
        {
            var items = GetSortedInvDocItems();
            int rowNo = 0;
            foreach (CInvDocItem item in items)
                item.RowNo = ++rowNo;
        }
        #endregion
        #region GetSortedInvDocItems
        /// <summary>
        /// Sorts a copy by RowNo and leaves the Items set untouched.
        /// </summary>
        public IList GetSortedInvDocItems()
        {
            List<CInvDocItem> list = new List<CInvDocItem>(Items);
            list.Sort((x, y) => x.RowNo - y.RowNo);
            return list;
        }
        #endregion
        #region GetList
        public static IList<ViewModel> GetList(DBSession dbs, EInvDocType type, string cnd)
        {
            // The condition's placeholder becomes "d", and path prefixes are then rewritten to the
            // joined aliases. For example, "{0}.GenericDoc.RefDoc.DocNo=5" becomes "rd.DocNo=5".
            // This only works because the GenericDoc prefix is replaced before the RefDoc one.
            cnd = cnd == null ? null : string.Format(cnd, "d");
            cnd = Condition.Merge(cnd, "d.InvDocType=" + Convert.ToString((int)type), true);
            cnd = cnd.Replace("d.GenericDoc", "gd");
            cnd = cnd.Replace("gd.RefDoc", "rd");
            cnd = cnd.Replace("d.Stock", "stock");
            cnd = cnd.Replace("d.InvDocKind", "invDocKind");
            cnd = cnd.Replace("d.SubSb", "subSb");
            QueryParam p = new QueryParam
            {
                Select = @"d.ID As ID, 
                    gd.DocNo As DocNo, 
                    gd.DocDate As DocDate, 
                    gd.Comments As Comments,
                    subSb.Name As SubSbName,
                    invDocKind.Name As InvDocKindTitle,
                    gd.DocStatus As DocStatus,
                    d.QtyStatus As QtyStatus,
                    rd.DocNo As RefDocNo,
                    d.AttachmentCount As AttachmentCount
                ",
                From = "CInvDoc d left join d.GenericDoc gd left join gd.RefDoc rd left join d.InvDocKind invDocKind left join d.Stock stock left join d.SubSb subSb",
                Condition = cnd
            };
            return CPersistable.GetList<ViewModel>(dbs, p) as IList<ViewModel>;
        }
        #endregion
        #region Get
        /// <summary>
        /// Two queries by ID: the header view model first, then its item rows, which are stored
        /// under the "Items" key.
        /// </summary>
        public static ViewModel Get(DBSession dbs, int id)
        {
            var p = new QueryParam
            {
                From = "CInvDoc d left join d.GenericDoc gd left join d.Stock stock left join d.InvDocKind invDocKind left join d.SubSb subsb",
                Select = @"d.ID As ID, gd.DocDate As DocDate, gd.DocNo AS DocNo, gd.DocStatus As DocStatus, d.QtyStatus As QtyStatus, gd.Comments As Comments,
                    d.InvDocType As InvDocType, stock.ID As Stock_ID, stock.Name As Stock_Name, invDocKind.ID As InvDocKind_ID, invDocKind.Name As InvDocKind_Name,
                    subsb.ID As SubSb_ID, subsb.Name As SubSb_Name
                ",
                Condition = "d.ID=" + id
            };
            var vm = CPersistable.Get<ViewModel>(dbs, p);
            p = new QueryParam
            {
                From = "CInvDocItem i left join i.InvDoc d left join i.Good good left join good.Unit gunit left join good.SecondaryUnit gsunit left join i.Unit iunit left join i.SubSb subsb",
                Select = @"i.ID As ID, i.RowNo As RowNo, good.ID As Good_ID, good.Name As Good_Name, gunit.ID As Good_Unit_ID, gunit.Name As Good_Unit_Name, gsunit.ID As Good_SecondaryUnit_ID, gsunit.Name As Good_SecondaryUnit_Name, 
                    good.Code As GoodCode, iunit.ID As Unit, i.InputQty As InputQty,
                    i.Dsc As Dsc, subsb.ID As SubSb_ID, subsb.Name As SubSb_Name, subsb.Code As SubSbCode",
                Condition = "d.ID=" + id
            };
            vm["Items"] = CPersistable.GetList<ViewModel>(dbs, p);
            return vm;
        }
        /// <summary>
        /// Only a goods-out document referencing a CInvReqOut adds the matching request-in type;
        /// every other case returns null.
        /// </summary>
        public IList<Type> OtherTypesForCalcRemainRefDocQTY(CGenericDoc refDoc)
        {
            if (refDoc.ClassName?.Equals(typeof(CInvReqOut).FullName) == true && InvDocType == EInvDocType.GoodOut)
                return new List<Type>() { CInventoryMgr.InvDocTypeFactory.InvReqInType };
            return null;
        }

        #endregion
    }
}
