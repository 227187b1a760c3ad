/*
 * Represents one line of an inventory requisition or purchase request: a good, a quantity entered
 * in a unit or packing, and the base-unit Qty derived from it. The binding setters for quantity,
 * unit, packing and good code call calcQty, so Qty follows those edits. The good-code and barcode
 * setters look up goods and batches, and a repeated barcode scan can raise the quantity on an
 * earlier line instead of this one. Through IGoodDocRefItem the line shows no account, sub-ledger
 * or prices; prices come from the documents derived from the request, through
 * GetAverageDerivedUnitAmount. SaveConfirmed re-saves a confirmed request after checking Qty
 * against the quantities already confirmed downstream.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Resource;
using NHibernate;
using System;
using System.Globalization;
using System.Linq;

namespace Solvorio.Inventory
{
    [TagDescription("سطر درخواست / خريد انبار", null)]
    public class CInvReqItem : CPersistable, IGoodDocRefItem
    {
        public int RowNo { get; set; }
        public CInvReqBase InvReq { get; set; }
        public IGood Good { get; set; }

        IGoodDocRef IGoodDocRefItem.Doc => InvReq;

        /// <summary>
        /// For the document-reference interface, Account, SubSb, UnitAmount and Amount read as null
        /// or 0 and ignore writes.
        /// </summary>
        CAccount IGoodDocRefItem.Account { get { return null; } set { } }

        CSubSb IGoodDocRefItem.SubSb { get { return null; } set { } }

        double IGoodDocRefItem.UnitAmount { get { return 0; } set { } }

        double IGoodDocRefItem.Amount { get { return 0; } set { } }

        public double InputQty { get; set; }
        public double InputQtyForBinding
        {
            get { return InputQty; }
            set { InputQty = value; calcQty(); }
        }

        public string InputQtyUnitTitle => CalrenorOther.fnts(InputQty, CKernelMgr.Instance().QtyDecimalDigits) + " " + UnitName;
        public string QtyUnitTitle => CalrenorOther.fnts(Qty, CKernelMgr.Instance().QtyDecimalDigits) + " " + Good.UnitName;
        public double Qty { get; set; }
        /// <summary>
        /// Qty counts as incoming or outgoing by the request's subtype; a request of any other type
        /// gives 0 for both.
        /// </summary>
        public double QtyIn => InvReq is CInvReqIn ? Qty : 0;
        public double QtyOut => InvReq is CInvReqOut ? Qty : 0;
        public void calcQty()
        {
            // Without a unit, a good or a base unit for the good, Qty keeps its previous value.
            if (Unit == null || Good == null || Good.Unit == null)
                return;
            Qty = 0;
            // In secondary-unit mode, input in the base unit is taken as is, and input in the
            // secondary unit is divided by UnitRatio and rounded to 3 places. For example, 10 with
            // a ratio of 4 gives 2.5. Any other unit leaves Qty at 0.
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
                // In packing mode the unit is forced to the base unit and Qty is PackCount times
                // the packing quantity, or times 1 without a packing. InputQty is then overwritten
                // to match, so 3 packs of 12 give 36.
                Unit = Good.Unit;
                Qty = PackCount * (Packing?.Qty ?? 1);
                InputQty = Qty;
            }
            else
            {
                PackCount = 0;
                Qty = InputQty;
            }
        }

        public CGoodUnit Unit { get; set; }
        public string InputQtyTitle => CalrenorOther.fnts(InputQty, CKernelMgr.Instance().QtyDecimalDigits) + " " + Unit.Name;
        public string QtyTitle => CalrenorOther.fnts(Qty, CKernelMgr.Instance().QtyDecimalDigits) + " " + Good.Unit.Name;
        /// <summary>
        /// When the input is in the base unit and a secondary unit exists, the text is the input
        /// times UnitRatio, followed directly by the secondary unit's name. For example, 2.5 at
        /// ratio 4 shows 10. Otherwise it falls back to InputQtyTitle.
        /// </summary>
        public string SecondaryQtyTitle => Good.SecondaryUnit != null && UnitID == Good.UnitID
                ? InputQty * Good.UnitRatio + Good.SecondaryUnit.Name
                : InputQtyTitle;

        public int UnitID
        {
            get { return Unit?.ID ?? 0; }
            set { Unit = CPersistable.Get<CGoodUnit>(value); calcQty(); }
        }

        public string UnitName
        {
            get { return Unit?.Name ?? ""; }
            set { Unit = CGoodUnit.GetByName(value); calcQty(); }
        }
        public CPacking Packing { get; set; }
        public double PackCountForPrint => Packing != null ? PackCount : 0;
        public double PackCount { get; set; }
        public double PackCountForBinding
        {
            get { return PackCount; }
            set { PackCount = value; calcQty(); }
        }
        public int VaseCount { get; set; }
        /// <summary>
        /// Who packs the line, and the unit and limit of the quantity expected of it (the web's requisition form).
        /// </summary>
        public IPerson Packer { get; set; }
        public int PackerID => Packer?.ID ?? 0;
        public CGoodUnit ExpUnit { get; set; }
        public int ExpUnitID => ExpUnit?.ID ?? 0;
        public string ExpUnitName => ExpUnit?.Name;
        public double? ExpLimitQty { get; set; }
        public int? RefExpUnitID { get; set; }

        public int UnitOrPackingID
        {
            // Reads the packing's ID when a packing is set, otherwise the unit's ID; the setter
            // always looks the value up as a packing.
            get { return Packing?.ID ?? UnitID; }
            set { Packing = CPersistable.Get<CPacking>(value); calcQty(); }
        }
        public object UnitOrPacking
        {
            get { return Packing == null ? (object)Unit : Packing; }
            set
            {
                // A packing goes through PackingID, which recalculates Qty; anything else clears
                // the packing, is cast to a unit, and does not trigger a recalculation.
                if (value is CPacking v)
                    PackingID = v.ID;
                else
                {
                    Packing = null;
                    Unit = (CGoodUnit)value;
                }
            }
        }
        public string UnitOrPackingName
        {
            get { return Packing?.Name ?? UnitName; }
            set
            {
                // An empty name, or one equal to the current unit's name, means no packing; any
                // other name is looked up among the good's packings.
                if (CalrenorOther.Empty(value, false) || value.CalrenorEqual(UnitName, true))
                    Packing = null;
                else
                    Packing = Good.GetPackingByName(value);
                calcQty();
            }
        }
        /// <summary>
        /// Gives whichever number the user typed: the pack count when a packing is set, otherwise
        /// the input quantity.
        /// </summary>
        public double InputQtyOrPackCount => Packing == null ? InputQty : PackCount;

        private string dsc;
        public string Dsc
        {
            get
            {
                // Never returns null; a null description is replaced with an empty string on first
                // read.
                if (dsc == null)
                    dsc = "";
                return dsc;
            }
            set { dsc = value; }
        }

        public string GoodCodeText
        {
            get { return Good?.Code.ToString() ?? ""; }
            set
            {
                // The lookup session is closed at the end of the setter, after the good's details
                // are loaded through it.
                DBSession dbs = new DBSession(false, true);
                // Text that does not parse as a number clears Good without a query.
                Good = long.TryParse(value, out long longVal)
                    ? CInventoryMgr.GoodFactory.GetBiz(dbs, "{0}.Code=" + value)
                    : null;
                if (Good != null)
                {
                    ((CGood)Good).OnGetX(dbs.Session);
                    // The secondary unit is preselected only in secondary-unit mode and only when
                    // it is the good's default unit or packing; otherwise the base unit is used.
                    if (CGoodMgr.Instance().UseSecondaryUnit && Good.SecondaryUnit != null && Good.SecondaryUnit.ID == Good.DefaultUnitOrPackingID)
                        Unit = Good.SecondaryUnit;
                    else
                        Unit = Good.Unit;
                }
                if (Good != null)
                {
                    // A batch that belongs to another good is dropped. With barcodes on, the first
                    // batch of the good that has a barcode is picked.
                    if (Batch != null && Batch.GoodID != Good.ID)
                        Batch = null;
                    if (Batch == null && CGoodMgr.Instance().UseBarcode)
                        Batch = Good.Batches.FirstOrDefault(b => !CalrenorOther.Empty(b.Barcode));
                }
                else
                    Batch = null;
                dbs.Close();
                calcQty();
            }
        }
        public int PackingID
        {
            get { return Packing?.ID ?? 0; }
            set { Packing = CPersistable.Get<CPacking>(value); calcQty();}
        }
        public virtual string GoodName => Good?.Name ?? "";

        public object GoodID
        {
            get { return Good?.ID; }
            // The object value is unboxed as an int before the lookup.
            set { Good = CPersistable.Get<IGood>((int)value); }
        }
        public string GoodNameComments => Good != null
                ? Good.Name + (CalrenorOther.Empty(Good.Comments) ? "" : ("-" + Good.Comments))
                : "";
        public string GoodNameDsc => GoodName + (CalrenorOther.Empty(Dsc) ? "" : " - " + Dsc);

        public string DscComments
        {
            get
            {
                var comments = Good == null ? "" : Good.Comments;
                if (CalrenorOther.Empty(comments) && CalrenorOther.Empty(Dsc))
                    return "";
                if (CalrenorOther.Empty(comments))
                    return Dsc;
                if (CalrenorOther.Empty(Dsc))
                    return comments;
                return comments + "-" + Dsc;
            }
        }

        public string PackingName => Packing == null ? "" : Packing.Name;

        public int InvReqID { get { return InvReq == null ? 0 : InvReq.ID; } }

        public CBatch Batch { get; set; }
        public int BatchID
        {
            get { return Batch?.ID ?? 0; }
            // BatchID and BarcodeID both set the same Batch; zero or a negative ID clears it.
            set { Batch = value <= 0 ? null : CPersistable.Get<CBatch>(value); }
        }
        public int BarcodeID
        {
            get { return Batch?.ID ?? 0; }
            set { Batch = value <= 0 ? null : CPersistable.Get<CBatch>(value); }
        }
        public string BarcodeText
        {
            get
            {
                if (Batch == null)
                    return "";
                // Goods with an expiry date are identified by batch ID, and other goods by the
                // batch's barcode.
                return Batch.Good.HasExpireDate ? Convert.ToString(Batch.ID) : Batch.Barcode;
            }
            set
            {
                // If an earlier line already carries this barcode and the barcode maps to exactly
                // one good, that line's quantity rises by 1 through the binding setter and this
                // line stays unchanged.
                var lastItemWithTheseBarcode = InvReq.Items.LastOrDefault((i) => i.Good != null && i.BarcodeText?.Equals(value) == true);
                if (lastItemWithTheseBarcode != null && CBatch.GetGoods(value).Count == 1)
                {
                    lastItemWithTheseBarcode.InputQtyForBinding += 1;
                }
                else
                {
                    // Single quotes are doubled so that the value fits inside the HQL string
                    // literals.
                    var escapedValue = value?.Replace("'", "''");
                    var batches = CPersistable.GetList<CBatch>("Cast({0}.ID As String)='" + escapedValue + "' Or {0}.Barcode = '" + escapedValue + "'", false);
                    // A batch is matched by the same rule the getter uses: the ID for goods with
                    // an expiry date, the barcode for the rest.
                    Batch = batches.FirstOrDefault((b) => b.Good.HasExpireDate && Convert.ToString(b.ID) == value || !b.Good.HasExpireDate && b.Barcode == value);
                    if (Batch != null)
                        GoodCodeText = Convert.ToString(Batch.Good?.Code);
                }
            }
        }


        public double GoodSupply { get; set; }
        public double GoodSupplyInStock { get; set; }
        /// <summary>
        /// Uses stock ID 0 when the line has no request or the request has no stock.
        /// </summary>
        public string GoodLocationTitle => ((IInvGood)Good).GetLocationTitle(InvReq?.Stock?.ID ?? 0);

        public string DocDate => InvReq != null ? InvReq.DocDate : "";
        public int DocNo => InvReq != null ? InvReq.DocNo : 0;
        public string DocTypeTitle => InvReq.DocTypeTitle;
        public string DocStatusTitle => InvReq.DocStatusTitle;

        /// <summary>
        /// Invariant culture keeps the decimal separator in the log text the same whatever the
        /// user's locale.
        /// </summary>
        public override string LogDescription =>
                $"سطر {RowNo} {Good.Name} " + (Packing == null ? $"{InputQty.ToString(CultureInfo.InvariantCulture)} {Unit.Name}" : $"{PackCount.ToString(CultureInfo.InvariantCulture)} {PackingName}");

        public override string FullLogDescription => InvReq.FullLogDescription + " » " + LogDescription;

        public double GetAverageDerivedUnitAmount(string excludeDocType)
        {
            if (InvReq == null || Good == null || Unit == null)
                return 0;
            // Derived documents of one type are excluded; the ordering does not change the totals
            // below.
            var derivedDocs = CKernelMgr.Instance().GetDerivedDocs(InvReq.ID)
                .Where(d => d.DocType != excludeDocType)
                .OrderByDescending(d => d.DocDate).ThenByDescending(d => d.ID).ToList();
            double totalQty = 0;
            double totalAmount = 0;
            foreach (var d in derivedDocs)
                foreach (IGoodDocRefItem item in ((IGoodDocRef)d.ParentDocX).Items)
                    if (item.Good.ID == Good.ID && item.UnitAmount > 0 && item.Unit.ID == Unit.ID)
                    {
                        // Only lines with the same good, the same unit and a positive unit amount
                        // add to the totals.
                        totalQty += item.Qty;
                        totalAmount += item.Amount;
                    }
            // Returns a quantity-weighted average. For example, lines of 2 for 200 and 3 for 330
            // give 530 / 5 = 106, rounded to the system's decimal digits; no matching line gives
            // 0.
            return totalQty == 0 ? 0 : Math.Round(totalAmount / totalQty, CKernelMgr.Instance().DecimalDigits);
        }

        public bool SaveConfirmed()
        {
            // Returns false without saving for an unconfirmed request, or when the user may not
            // edit confirmed documents.
            if (InvReq.DocStatus < EDocStatus.Confirmed || !InvReq.UserAllowEditConfirmed())
                return false;
            CKernelMgr.Instance().GetDerivedDocs(InvReqID); // Just to update the cache
            double derivedQty = 0;
            // derivedQty stays 0 when there is no dictionary or no entry for the good.
            CGoodMgr.GetConfirmedQtyDic(null, InvReq.GenericDoc)?.TryGetValue(Good.ID, out derivedQty);
            // Qty cannot drop below what confirmed derived documents already use; for example, a
            // Qty of 5 against 8 confirmed throws.
            if (Qty < derivedQty)
                throw new Exception(("مقدار کالاي {0} دراين مرجع از مقدار آن در رويدادهاي تاييد شده مرجع کمتر است").Translate(Good.CodeName));
            // Remove the line item if has qty of 0
            if (Qty == 0)
                InvReq.RemoveItem(this);
            // Saves the whole request, including any line removal above.
            InvReq.Save();
            return true;
        }
    }
} // namespace
