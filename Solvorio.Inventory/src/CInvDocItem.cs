/*
 * Models one line of an inventory receipt or issue document: the good, its unit or packing, batch,
 * quantities, prices and ledger accounts. Text and ID setters resolve the related entities through
 * persistence lookups and usually end in calcQty. calcQty turns the entered quantity into Qty in
 * the good's base unit and then refreshes Amount. Amount and UnitAmount are each derived from the
 * other whenever one is set. ValidateQty and ValidatePrc gather messages prefixed with the row
 * number, and either throw them or return them.
 */
using System;
using System.Globalization;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Tree;
using Solvorio.Resource;

namespace Solvorio.Inventory
{
    /// <summary>
    /// Implements IGoodDocRefItem so that code working with generic good documents can reach the
    /// owning CInvDoc through Doc.
    /// </summary>
    [GetOrNew]
    [TagDescription("سطر رسيد و حواله انبار")]

    public class CInvDocItem : CPersistable, IGoodDocRefItem
    {
        /// <summary>
        /// Explicit interface member: it exposes InvDoc as the generic document reference without
        /// adding a public Doc property to the class.
        /// </summary>
        IGoodDocRef IGoodDocRefItem.Doc => InvDoc;

        public int RowNo { get; set; }
        public int PricingOrder { get; set; }
        public CInvDoc InvDoc { get; set; }
        public IGood Good { get; set; }

        public string BarcodeText
        {
            // Goods with an expiry date use the batch ID as their barcode text, and other goods
            // use the batch's stored Barcode. The result is empty when there is no batch.
            get { return Batch != null ? (Batch.Good.HasExpireDate ? Convert.ToString(Batch.ID) : Batch.Barcode) : ""; }

            set
            {
                // If we have already specified the good in this doc, consider this value as a "non-unique" barcode and ignore ...
                if (InvDoc.Items?.LastOrDefault(i => i.Good != null && i.BarcodeText?.Equals(value) == true) != null
                    && CBatch.GetGoods<IInvGood>(value).Count == 1)
                    return;
                // Candidates match either the ID cast to text or the Barcode column. Single quotes
                // are doubled so the value can sit inside the quoted filter.
                var batches = CPersistable.GetList<CBatch>($"Cast({{0}}.ID As String)='{value?.Replace("'", "''")}' Or {{0}}.Barcode = '{value?.Replace("'", "''")}'", false);

                // Uses the same rule as the getter: goods with an expiry date match by ID and
                // others by Barcode. A batch whose ID merely equals the text of some other good's
                // barcode is therefore not picked. When several batches match, the first one wins.
                Batch = batches.FirstOrDefault(b => (b.Good.HasExpireDate && b.ID.ToString() == value || !b.Good.HasExpireDate && b.Barcode == value));
                // Going through GoodCodeText re-resolves Good and its default unit. It normally
                // keeps this Batch, since the batch's good is the one resolved, and ends with
                // calcQty.
                if (Batch != null)
                    GoodCodeText = Batch.Good?.Code.ToString();
            }
        }

        public double InputQty { get; set; }
        /// <summary>
        /// A wrapper for data binding. Unlike assigning InputQty directly, assigning here runs
        /// calcQty, so Qty and Amount follow the edit.
        /// </summary>
        public double InputQtyForBinding
        {
            get { return InputQty; }
            set
            {
                InputQty = value;
                calcQty();
            }
        }
        /// <summary>
        /// Uses UnitName, which gives an empty name when Unit is null. InputQtyTitle below reads
        /// Unit.Name directly instead.
        /// </summary>
        public string InputQtyUnitTitle => CalrenorOther.fnts(InputQty, CKernelMgr.Instance().QtyDecimalDigits) + " " + UnitName;
        // مقدار به واحد پايه کالا تبديل مي شود
        public double QtyIn
        {
            get
            {
                // Reports the base-unit Qty only for GoodIn documents. It gives 0 for other types
                // or when InvDoc is null, and QtyOut mirrors this for GoodOut.
                return InvDoc?.InvDocType == EInvDocType.GoodIn ? Qty : 0;
            }
        }
        public double QtyOut
        {
            get
            {
                return InvDoc?.InvDocType == EInvDocType.GoodOut ? Qty : 0;
            }
        }
        public CPacking Packing { get; set; } //بسته بندي
        /// <summary>
        /// Prints 0 when there is no packing, even if PackCount still holds a value.
        /// </summary>
        public double PackCountForPrint => Packing != null ? PackCount : 0;
        public double PackCount { get; set; } //تعداد بسته بندي فقط در بايند استفاده مي شه
        public double PackCountForBinding
        {
            get { return PackCount; }

            set
            {
                PackCount = value;
                calcQty();

            }
        }

        public int VaseCount { get; set; } //تعداد ظرف

        public int UnitOrPackingID // فقط در عمليات داخلي استفاده مي شود
        {

            // Falls back to the unit's ID when no packing is set. The setter looks the value up
            // only as a CPacking ID and then recalculates.
            get { return Packing?.ID ?? UnitID; }
            set
            {
                Packing = CPersistable.Get<CPacking>(value);
                calcQty();
            }
        }

        public object UnitOrPacking // فقط در عمليات داخلي استفاده مي شود
        {
            get { return (object)Packing ?? Unit; }
            set
            {
                // A CPacking is routed through PackingID, which also runs calcQty. The unit branch
                // assigns Unit directly without recalculating. Any value that is neither a
                // CPacking nor a CGoodUnit makes the cast throw.
                var p = value as CPacking;
                if (p != null)
                {
                    PackingID = p.ID;
                }
                else
                {
                    Packing = null;
                    Unit = (CGoodUnit)value;
                }
            }
        }

        public string UnitOrPackingName // فقط در درج واحد يا بسته بندي استفاده مي شود
        {

            get { return Packing?.Name ?? UnitName; }
            set
            {
                // An empty name, or the name of the current unit, means "no packing". Any other
                // name is resolved against the good's packings, so Good must already be set.
                if (value.Empty() || value.CalrenorEqual(UnitName))
                {
                    Packing = null;
                }
                else
                {
                    Packing = Good.GetPackingByName(value);
                }
                calcQty();
            }
        }

        // مقدار ورودي - در صورت بسته بندي تعداد بسته
        public double InputQtyOrPackCount => Packing != null ? PackCount : InputQty;

        public int AccountID
        {
            // 0 stands for "no account", and the setter resolves the ID back to an entity. SubSbID
            // follows the same pattern.
            get { return Account?.ID ?? 0; }
            set { Account = CPersistable.Get<CAccount>(value); }
        }
        public int SubSbID
        {
            get { return SubSb?.ID ?? 0; }
            set { SubSb = CPersistable.Get<CSubSb>(value); }
        }
        public string GoodCodeText
        {
            get { return Good?.Code.ToString() ?? ""; }
            set
            {
                // A dedicated session loads the good and its related data. It is closed before the
                // final calcQty.
                var dbSession = new DBSession(false, true);
                long l = 0;
                // first get the good; if the text is not a number, good will be null
                Good = long.TryParse(value, out l) ? CInventoryMgr.GoodFactory.GetBiz(dbSession, $"{{0}}.Code={value}") : null;
                if (Good != null)
                {
                    ((CGood)Good).OnGetX(dbSession.Session);
                    // if the secondary unit is in use and is the good's default, set the unit to the secondary unit
                    Unit = CGoodMgr.Instance().UseSecondaryUnit && Good.SecondaryUnit != null && Good.SecondaryUnit.ID == Good.DefaultUnitOrPackingID
                        ? Good.SecondaryUnit
                        : Good.Unit;
                }
                if (Good != null)
                {
                    // Drops a batch left over from a previously chosen good.
                    if (Batch?.GoodID != Good.ID)
                        Batch = null;
                    // if there is no valid batch, get the first batch with barcode entry 
                    if (Batch == null && CGoodMgr.Instance().UseBarcode)
                        Batch = Good.Batches.FirstOrDefault(b => !b.Barcode.Empty());
                }
                else
                {
                    Batch = null;
                    // The input quantities are zeroed. The calcQty calls inside these setters, and
                    // the one below, return at once because Good is null.
                    PackCountForBinding = 0;
                    InputQtyForBinding = 0;
                }
                dbSession.Close();
                calcQty();
            }
        }
        public string SubSbCodeText
        {
            get { return SubSb?.Code.ToString() ?? ""; }
            set
            {
                // Val64 turns the typed text into a 64-bit code, which is looked up in the CSubSb
                // tree. The account code setters below work the same way.
                SubSb = CTree<CSubSb>.GetByCode(value.Val64());
            }
        }
        public string AccountCodeText
        {
            get { return Account?.Code.ToString() ?? ""; }
            set
            {
                Account = CAccount.GetByCode(value.Val64());
            }
        }
        public string Account2CodeText
        {
            get { return Account2?.Code.ToString() ?? ""; }
            set
            {
                Account2 = CAccount.GetByCode(value.Val64());
            }
        }

        public int PackingID
        {
            get { return Packing?.ID ?? 0; }
            set { Packing = CPersistable.Get<CPacking>(value); calcQty(); }
        }
        public virtual string GoodName
        {
            get { return Good?.Name ?? ""; }
        }
        public string GoodCodeName
        {
            get { return Good != null ? Good.Code + " " + Good.Name : ""; }
        }
        public int GoodID
        {
            get { return Good?.ID ?? 0; }
            set { Good = CPersistable.Get<IGood>(value); }
        }

        public string GoodNameComments
        {
            get
            {
                return Good != null
                    ? Good.Name + (Good.Comments.Empty() ? "" : "-" + Good.Comments)
                    : "";
            }
        }

        public string GoodNameDsc
        {
            get
            {
                return Good != null
                    ? Good.Name + (Dsc.Empty() ? "" : "-" + Dsc)
                    : "";
            }
        }

        public string DscComments
        {
            get
            {
                // Joins the good's comments and the row description with "-" and leaves out empty
                // parts. For example, comments "A" with an empty Dsc gives "A", and "A" with "B"
                // gives "A-B".
                var comment = Good == null ? "" : Good.Comments;
                if (comment.Empty() && Dsc.Empty())
                    return "";
                if (comment.Empty())
                    return Dsc;
                if (Dsc.Empty())
                    return comment;
                return comment + "-" + Dsc;
            }
        }

        public string PackingName
        {
            get { return Packing?.Name ?? ""; }
        }

        public string UnitName
        {
            get { return Unit?.Name ?? ""; }
            set { Unit = CGoodUnit.GetByName(value); calcQty(); }
        }

        public long SubSbCode
        {
            get { return SubSb?.Code ?? 0; }
        }
        public string SubSbName
        {
            get { return SubSb != null ? SubSb.Name : ""; }
        }
        public long AccountCode
        {
            get { return Account?.Code ?? 0; }
        }
        public string AccountName
        {
            get { return Account?.Name ?? ""; }
        }
        public long Account2Code
        {
            get { return Account2?.Code ?? 0; }
        }
        public string Account2Name
        {
            get { return Account2?.Name ?? ""; }
        }

        public string InputQtyTitle => CalrenorOther.fnts(InputQty, CKernelMgr.Instance().QtyDecimalDigits) + " " + Unit.Name;
        // مقدار به واحد پايه کالا تبديل مي شود
        public string QtyTitle => CalrenorOther.fnts(Qty, CKernelMgr.Instance().QtyDecimalDigits) + " " + Good.Unit.Name;
        public string SecondaryQtyTitle
        {
            // For a row entered in the base unit of a good that has a secondary unit, shows
            // InputQty × UnitRatio with no space before the unit name. For example, 2 with ratio
            // 12 shows "24" followed by the secondary unit's name.
            get => Good.SecondaryUnit != null && UnitID == Good.UnitID ? (InputQty * Good.UnitRatio).ToString() + Good.SecondaryUnit.Name : InputQtyTitle;
        }
        public int UnitID
        {
            get { return Unit?.ID ?? 0; }
            set { Unit = CPersistable.Get<CGoodUnit>(value); calcQty(); }
        }


        public virtual double TaxPercent
        {
            // Rates are looked up by the document's tax effective date. Goods without tax pass an
            // empty rate group.
            get => CTaxTollRate.GetTaxPercent(InvDoc.TaxEffectiveDate, Good.HasTax ? Good.TaxRateGroup : "");
        }
        public virtual double TollPercent
        {
            get => CTaxTollRate.GetTollPercent(InvDoc.TaxEffectiveDate, Good.HasTax ? Good.TaxRateGroup : "");
        }
        public virtual double TaxAndTollPercent
        {
            get => CTaxTollRate.GetTaxAndTollPercent(InvDoc.TaxEffectiveDate, Good.HasTax ? Good.TaxRateGroup : "");
        }
        public int BatchID
        {
            get { return Batch?.ID ?? 0; }
            set { Batch = CPersistable.Get<CBatch>(value); }
        }
        public string BatchNo
        {
            get { return Batch != null ? Batch.BatchNo : ""; }
            // Searches only the current good's batches by batch number. Without a good, the batch
            // is cleared.
            set { Batch = Good != null ? CBatch.Get((IInvGood)Good, "{0}.BatchNo='" + value?.Replace("'", "''") + "'") : null; }
        }

        /// <summary>
        /// An alias of BatchID: both read and write the same Batch.
        /// </summary>
        public int BarcodeID
        {
            get { return Batch?.ID ?? 0; }
            set { Batch = CPersistable.Get<CBatch>(value); }
        }

        public string ExpireDate { get => Batch?.ExpireDate ?? ""; }

        public string BatchText { get => Batch?.Text ?? ""; }


        /// <summary>
        /// Location of the good in the document's stock. Stock ID 0 is passed when the document or
        /// its stock is missing.
        /// </summary>
        public string GoodLocationTitle => ((IInvGood)this.Good).GetLocationTitle(this.InvDoc?.Stock?.ID ?? 0);
        public CBatch Batch { get; set; }

        // برای تبدیل واحد های مختلف به واحد اصلی  
        public double Qty { get; set; }

        public CGoodUnit Unit { get; set; }

        /// <summary>
        /// Amount = InputQty × UnitAmount, rounded to DecimalDigits. For example, 3 × 2.5 with 0
        /// digits gives 7.5, which rounds to 8. Writing the backing field keeps the unit price the
        /// user entered instead of re-deriving it from the rounded amount. The pass through decimal
        /// trims floating-point noise first.
        /// </summary>
        public void setAmount() { amount = Math.Round((double)(decimal)(InputQty * UnitAmount), CKernelMgr.Instance().DecimalDigits); }
        /// <summary>
        /// UnitAmount = Amount / InputQty, for example 100 / 4 = 25. It is 0 when InputQty is 0,
        /// which avoids dividing by zero.
        /// </summary>
        public void setUnitAmount() => unitAmount = (double)(decimal)(InputQty == 0 ? 0 : Amount / InputQty);
        /// <summary>
        /// Setting UnitAmount recomputes Amount, and setting Amount recomputes UnitAmount. Each
        /// setter writes only the other value's field, so the two never call each other in a loop.
        /// </summary>
        private double unitAmount; public double UnitAmount { get => unitAmount; set { unitAmount = value; setAmount(); } }

        /// <summary>
        /// Returns this row's own UnitAmount whatever excludeDocType is.
        /// </summary>
        public double GetAverageDerivedUnitAmount(string excludeDocType)
        {
            return UnitAmount;
        }

        private double amount; public double Amount
        {
            get => amount;
            set { amount = value; setUnitAmount(); }
        }

        public bool HasTax => Good?.HasTax ?? false;
        /// <summary>
        /// A stored value. It is not computed here from TaxAndTollPercent.
        /// </summary>
        private double taxAndTollAmount; public double TaxAndTollAmount { get => taxAndTollAmount; set => taxAndTollAmount = value; }

        public double AmountWithTax => this.Amount + this.TaxAndTollAmount;

        public CAccount Account { get; set; }
        public CAccount Account2 { get; set; }
        public CSubSb SubSb { get; set; }
        /// <summary>
        /// Precedence is the stock's GoodIn or GoodOut sub-ledger first, then the row's SubSb, then
        /// the document's. Every type other than GoodIn, and a null InvDoc, take the GoodOut
        /// branch.
        /// </summary>
        public CSubSb EffectiveSubSb => (InvDoc?.InvDocType == EInvDocType.GoodIn)
            ? InvDoc?.Stock?.GoodInSubSb ?? SubSb ?? InvDoc?.EffectiveSubSb
            : InvDoc?.Stock?.GoodOutSubSb ?? SubSb ?? InvDoc?.EffectiveSubSb;
        public string DocDate => InvDoc != null ? InvDoc.DocDate : "";
        public int DocNo => InvDoc?.DocNo ?? 0;
        public string DocTypeTitle => InvDoc.DocTypeTitle;
        public string DocStatusTitle => InvDoc.DocStatusTitle;
        /// <summary>
        /// Replaces null with "" on first read, so Dsc never reads as null.
        /// </summary>
        private string dsc; public string Dsc { get { return dsc ?? (dsc = ""); } set { dsc = value; } }

        public override string LogDescription
        {
            // Packed rows show the pack count and packing name. Other rows show InputQty and the
            // unit. Numbers use the invariant culture.
            get => "سطر " + RowNo.ToString() + " " + Good.Name + " " + (Packing == null ? InputQty.ToString("", CultureInfo.InvariantCulture) + " " + Unit.Name : PackCount.ToString("", CultureInfo.InvariantCulture) + " " + PackingName);
        }

        public override string FullLogDescription
        {
            get => InvDoc.FullLogDescription + " » " + LogDescription;
        }
        /// <summary>
        /// Loads the related entities with the same session before the base class does its own
        /// loading.
        /// </summary>
        public override void OnGetX(NHibernate.ISession s)
        {
            Account?.OnGetX(s);
            SubSb?.OnGetX(s);
            Good?.OnGetX(s);
            Batch?.OnGetX(s);
            base.OnGetX(s);
        }

        /// <summary>
        /// Does nothing while Unit, Good or the good's base unit is null, leaving Qty and Amount as
        /// they were. In secondary-unit mode, base-unit input is copied. Secondary-unit input is
        /// divided by UnitRatio and rounded to 3 places, so 24 with ratio 12 gives 2. Any other
        /// unit leaves Qty at 0. In packing mode, 3 packs of 12 set Qty and InputQty to 36 in the
        /// base unit. setAmount then prices InputQty, not Qty.
        /// </summary>
        public void calcQty()
        {
            if (this.Unit == null || this.Good == null || this.Good.Unit == null)
                return;
            Qty = 0;
            if (CGoodMgr.Instance().UseSecondaryUnit)
            {
                PackCount = 0;
                if (Unit.ID == Good.Unit.ID)
                    Qty = InputQty;
                else if (Good.SecondaryUnit != null && Unit.ID == Good.SecondaryUnit.ID)
                    Qty = Math.Round(InputQty / Good.UnitRatio, 3);
            }
            else if (CGoodMgr.Instance().UsePacking)
            {
                Unit = this.Good.Unit;
                Qty = PackCount * (Packing != null ? Packing.Qty : 1);
                InputQty = Qty;
            }
            else
            {
                PackCount = 0;
                Qty = InputQty;
            }
            setAmount();
        }

        /// <summary>
        /// The same rule as SecondaryQtyTitle, worked from raw IDs. Here the ratio is an int, and
        /// the secondary unit is loaded by ID.
        /// </summary>
        public static string GetSecondaryQtyTitle(int SecondryUnitID, string UnitName, int GoodUnitID, int UnitID, int GoodUnitRatio, double InputQty)
        {
            if (SecondryUnitID != 0 && UnitID == GoodUnitID)
            {
                var secunit = CPersistable.Get<CGoodUnit>(SecondryUnitID);
                return (InputQty * GoodUnitRatio).ToString() + secunit.Name;
            }
            else return InputQty.ToString().Trim() + " " + UnitName;
        }
        public string ValidateQty(bool IgnoreChkGoodStock = false, bool asException = true)
        {
            var join = ", ";
            // Each check yields a message or null/"". ConcatNonEmpty keeps only the non-empty
            // ones, joined with ", ". The packing check requires Qty = PackCount × Packing.Qty +
            // VaseCount × QtyInVase, so 3 packs of 12 plus 2 vases of 6 must equal 48. The cost
            // center and project checks apply only when the document kind generates ledger
            // entries, the feature is enabled, and either account requires it.
            var info = new[]
            { Good == null ? "كالا نامشخص است".Translate() : null,
                Qty <= 0 ? "مقدار نامشخص است".Translate() : null,
                (Packing != null && Qty != PackCount * Packing.Qty + VaseCount*Packing.QtyInVase  ? "مقدار كالا با بسته بندي داده شده سازگار نيست".Translate() : null),
                CGoodMgr.Instance().UseBatch && !CInventoryMgr.Instance().ValidBatch((IInvGood)Good, Batch) ?                "سري ساخت معتبر نيست".Translate()  :null,
                 InvDoc.InvDocKind?.GenerateGenLd == true && CKernelMgr.Instance().UseCenter && (Account?.HasCenter == true  ||Account2?.HasCenter == true) 
                    && InvDoc.Center==null? "مركز هزينه".Translate() + " " + "نامشخص است".Translate():"",
                InvDoc.InvDocKind?.GenerateGenLd == true && CKernelMgr.Instance().UseProject && (Account?.HasProject == true ||Account2?.HasProject == true) 
                    && InvDoc.Project==null? "پروژه".Translate() + " " + "نامشخص است".Translate():"",
            };


            var res = CalrenorString.ConcatNonEmpty(join, info);
            if (!string.IsNullOrWhiteSpace(res))
            {
                // The row number is prefixed to the joined text. The text is thrown as a plain
                // Exception, or returned when asException is false.
                res = "سطر {0}: {1}".Translate(RowNo, res);
                if (asException)
                    throw new Exception(res);
            }
            return res;
        }

        public string ValidatePrc(bool asException = true)
        {
            // The third rule applies only with 0 decimal digits: for example, Qty 5 with Amount 1
            // is rejected. The account and sub-ledger pairing is checked by CAccount.CheckSubSb,
            // and only for documents that generate ledger entries.
            var res = CalrenorString.ConcatNonEmpty(", ", new[]
            {
                UnitAmount <= 0 ? "بهاي واحد نامشخص است".Translate() : null,
                Amount <= 0 ? "مبلغ نامشخص است".Translate() : null,
                Amount<=1 && Qty >1 && CKernelMgr.Instance().DecimalDigits==0? "مبلغ نامعتبر است زيرا وقتي مقدار بيش از 1 است نبايد مبلغ كم 1 يا كمتر از 1 باشد".Translate() : null,
                InvDoc?.InvDocKind?.GenerateGenLd == true  ? CAccount.CheckSubSb(Account, SubSb) : null,
            });
            if (!string.IsNullOrWhiteSpace(res))
            {
                res = "سطر {0}: {1}".Translate(RowNo, res);
                if (asException)
                    throw new Exception(res);
            }
            return res;
        }
    }
}
