/*
 * Models one row of a sale document (invoice, order or proforma) as an NHibernate business object.
 * Each row holds the good, batch, unit or packing, quantities, price, discounts and tax, and reads
 * date, price list, currency and tax mode through its parent SaleDoc. The bindable setters
 * cascade: they load entities from the database, call calcQty to rebuild Qty, InputQty and Weight,
 * fill UnitAmount from the price list when it is zero, and ask SaleDoc to recompute tax. Amounts
 * are layered: PureAmount, less RowDiscountAmount, gives RowAmount; less ItemDiscount2, that gives
 * Amount; adding TaxAndTollAmount gives AmountWithTax, and several setters invert this chain to
 * solve for UnitAmount or quantity. Documents in WithTollAndTax mode take a separate path that
 * derives making, benefit and tax parts from a gross value and then absorbs rounding excess as a
 * discount. The static GetCurrentItemInfo reports stock, undelivered order quantity and last
 * purchase price for one good.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Timers;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Treasury;
using Microsoft.Win32;
using NHibernate;

namespace Solvorio.Sale
{
    /// <summary>
    /// This is the business object class which enables manipulation of CSaleDocItem
    /// persistable objects in DB through an NHibernate mapping.
    /// </summary>
    
    [GetOrNew("", "", EGetOrNewConflictOptions.Ignore, EGetOrNewMatchOptions.Auto)]
    [TagDescription("سطر فاكتور / سفارش / ييش فاكتور فروش")]
    public class CSaleDocItem : CPersistable, IGoodDocRefItem, IMarketSaleDocItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Matched by substring in IsAbShode. Each entry passes through Translate when the type is
        /// initialized, so matching uses the translated text. The pricing helpers test IsSeke
        /// first, so a name matching both lists is treated as Seke.
        /// </summary>
        public static readonly string[] AbShodeKeywords = new string[] {
    "آبشده".Translate(),   
    "ابشده".Translate(),  
    "آب شده".Translate(), 
    "اب شده".Translate()   
};
        /// <summary>
        /// Matched by substring in IsSeke, which the pricing helpers test before IsAbShode.
        /// </summary>
        public static readonly string[] SekeKeywords = new string[] {
     "سكه ".Translate(),   
    "سكه".Translate()    
};

        /// <summary>
        /// Default making share as a fraction (0.13 means 13 percent). GetGoldPriceRates uses it
        /// only when MakingAmount does not fall in the 1 to 99 range.
        /// </summary>
        public double MakingPercent = 0.13; 
        /// <summary>
        /// Default benefit share as a fraction. GetGoldPriceRates uses it for every good that
        /// matches neither keyword list.
        /// </summary>
        public double BenefitPercent = 0.05; 
         /// <summary>
         /// Exposes the parent SaleDoc through the IGoodDocRefItem interface.
         /// </summary>
         Solvorio.Good.IGoodDocRef IGoodDocRefItem.Doc { get { return this.SaleDoc; } }

        public virtual void CopyTo(CSaleDocItem DstItem)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name, and does nothing when no handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #region Root property
        /// <summary>
        /// Parent document. Most members dereference it without a null check, so it must be
        /// assigned before amounts, quantities or the good are set or read.
        /// </summary>
        public CAbstractSaleDoc SaleDoc { get; set; }
        #endregion

        #region Top item generic&auto properties

        public virtual int RefDocID { get; set; }
        /// <summary>
        /// Writes are discarded; the number always comes from SaleDoc.
        /// </summary>
        public virtual int DocNo
        {
            get { return SaleDoc.DocNo; }
            set { }
        }
        /// <summary>
        /// Like DocNo, writes are ignored and the customer is read from the parent document.
        /// </summary>
        public virtual Solvorio.Kernel.IPerson Customer { get { return SaleDoc.Customer; } set { } }

        public string DocDate { get { return SaleDoc.DocDate; } }
        public string CustomerName { get { return SaleDoc.CustomerName; } }
        public string DocTypeTitle { get { return SaleDoc.DocTypeTitle; } }
        public string DocStatusTitle { get { return SaleDoc.DocStatusTitle; } }

        #endregion

        #region DB generic&auto properties

        public int RowNo { get; set; }
        #endregion

        #region Params properties

        public IGood Good { get; set; }
        /// <summary>
        /// The setter loads the good in its own short-lived DBSession and calls OnGetX before
        /// closing it. Unlike GoodCodeText, it does not touch unit, packing, batch, price or
        /// quantity.
        /// </summary>
        public int GoodID { get { return Good?.ID ?? 0; } set { DBSession dbs = new DBSession(); Good = Get<IGood>(dbs, value); ((CGood)Good)?.OnGetX(dbs.Session); dbs.Close(); } }
        /// <summary>
        /// Main entry for choosing a good by its code. The setter resolves the good, applies
        /// default unit, packing and batch, applies price-list discount defaults, rebuilds
        /// quantity, fills a missing price and refreshes document tax, in that order.
        /// </summary>
        public string GoodCodeText
        {
            get { return Good?.Code.ToString() ?? ""; }
            set
            {
                DBSession dbs = new DBSession();
                long code = 0;
                var prevGood = Good;
                // Text that does not parse as a long yields a null good. Only numeric text is
                // appended into the query criterion.
                Good = long.TryParse(value, out code) ? CSaleMgr.GoodFactory.GetBiz(dbs, "{0}.Code=" + value) : null;
                if (Good != null)
                {
                    // Defaults are applied only when the good actually changes, so re-entering the
                    // same code keeps the row's chosen unit, packing and batch.
                    if (prevGood == null || Good.ID != prevGood.ID)
                    {
                        ((CGood)Good).OnGetX(dbs.Session);
                        // The secondary unit is chosen when it is the good's default. Otherwise
                        // the base unit is used, and in packing mode the packing whose ID equals
                        // DefaultUnitOrPackingID is preselected when one exists.
                        if (CGoodMgr.Instance().UseSecondaryUnit && Good.SecondaryUnit != null && Good.SecondaryUnit.ID == Good.DefaultUnitOrPackingID)
                            this.Unit = Good.SecondaryUnit;
                        else
                        {
                            this.Unit = Good.Unit;
                            if (CGoodMgr.Instance().UsePacking)
                            {
                                var preferedPacking = Good.Packings?.FirstOrDefault(x => x.ID == Good.DefaultUnitOrPackingID);
                                if (preferedPacking != null) this.Packing = preferedPacking;
                            }
                        }

                        //if Batch has been indicated for another good
                        if (Batch != null && Batch.GoodID != Good.ID)
                            Batch = null;

                        //if it's the 1st time input of good and barcode is available
                        if (Batch == null && CGoodMgr.Instance().UseBarcode)
                            Batch = Good.Batches.FirstOrDefault(b => !b.Barcode.Empty());

                    }
                }
                // Clearing the good resets the batch and the quantities through the binding
                // setters. Each of those calls calcQty, which with no good only sets Weight to 0.
                if (Good == null)
                {
                    Batch = null;
                    PackCountForBinding = 0;
                    InputQtyForBinding = 0;

                }
                dbs.Close();
                // Discount defaults come from the price list for this good, date and batch. For
                // PackagePercent, ItemDiscount is left for calcQty to derive from the quantity.
                if (Good != null && SaleDoc.SalePrice != null)
                {
                    EDiscountType? discountType = SaleDoc.SalePrice?.GetGoodDiscountType(Good, DocDate, Batch);
                    if (discountType != null)
                    {
                        DiscountType = (EDiscountType)discountType;
                        if (DiscountType != EDiscountType.PackagePercent)
                            PackOrUnitDiscount = SaleDoc.SalePrice.GetGoodDiscountAmoutn(Good, DocDate, Batch);
                    }
                }
                // A nonzero UnitAmount is kept even when the good changed. Only a zero price is
                // replaced by the price-list value before document tax is recomputed.
                calcQty();
                if (UnitAmount == 0) UnitAmount = CalcUnitAmount();
                SaleDoc.CalcTotalTaxAmount();
            }
        }
        public virtual string GoodName { get { return Good?.Name ?? ""; } }
        public string GoodComments { get { return Good?.Comments ?? ""; } }
        public virtual string GoodNameDsc { get { return GoodName + (Dsc.Empty() ? "" : " - " + Dsc); } set { } }
        public virtual string GoodNameComments { get { return GoodName + (GoodComments.Empty() ? "" : CalrenorOther.newline + GoodComments); } }
        public virtual string GoodNameDscComments { get { return GoodNameDsc + (GoodComments.Empty() ? "" : CalrenorOther.newline + GoodComments); } }
        /// <summary>
        /// Concatenates name, technical code, row Dsc and good comments. Each extra part appears
        /// only when its flag is set and its text is non-empty, and is prefixed by a space.
        /// </summary>
        public virtual string GetGoodText(bool rowDsc, bool techCode, bool comments)
        {
            string name = GoodName;
            // The test `!= false` is true both when Good is null (null != false) and when the code
            // is empty, so the part is omitted in either case.
            string tech = !techCode || Good?.TechnicalCode.Empty() != false ? "" : " " + "شماره فني:".Translate() + Good?.TechnicalCode;
            string dsc = (rowDsc && !this.Dsc.Empty() ? " " + this.Dsc : "");
            string cmt = !comments || Good?.Comments.Empty() != false ? "" : " " + Good?.Comments;
            return name + tech + dsc + cmt;
        }

        public CBatch Batch { get; set; }
        public int BatchID { get { return Batch?.ID ?? 0; } set { Batch = Get<CBatch>(value); } }
        public int BarcodeID { get { return Batch?.ID ?? 0; } set { Batch = Get<CBatch>(value); } }
        /// <summary>
        /// For goods with an expire date the batch ID stands in as the scan text; for the others
        /// the stored Barcode is used.
        /// </summary>
        public string BarcodeText
        {
            get
            {
                if (Batch != null)
                {
                    if (!Batch.Good.HasExpireDate) return Batch.Barcode;
                    else return Convert.ToString(Batch.ID);
                }
                else return "";
            }
            set
            {
                if (value.Empty()) return;
                // Returns without changes when some row with a good already shows this text and
                // exactly one good matches it.
                if (SaleDoc.Items.LastOrDefault(i => i.Good != null && (i.BarcodeText?.Equals(value) ?? false)) != null && CBatch.GetGoods<ISaleGood>(value).Count == 1) return;

                // Single quotes are doubled before the text is placed inside the query's string
                // literals.
                string safeValue = value.Replace("'", "''");
                var batches = GetList<CBatch>("Cast({0}.ID As String)='" + safeValue + "' Or {0}.Barcode = '" + safeValue + "'", false);
                // A hit by ID counts only for expire-dated goods, and a hit by Barcode only for
                // the others. This mirrors the getter above.
                Batch = batches.FirstOrDefault(b => b.Good.HasExpireDate && b.ID.ToString() == value || !b.Good.HasExpireDate && b.Barcode == value);
                // Because Batch already belongs to this good, the batch-reset step inside
                // GoodCodeText keeps it.
                if (Batch != null) GoodCodeText = Convert.ToString(Batch.Good?.Code); // this will also update the other props
            }
        }
        public CGoodUnit Unit { get; set; }
        /// <summary>
        /// Rebuilds Qty for the new unit. Price and document tax are refreshed only when UnitAmount
        /// is still zero.
        /// </summary>
        public int UnitID { get { return Unit?.ID ?? 0; } set { Unit = Get<CGoodUnit>(value); calcQty(); if (UnitAmount == 0) { UnitAmount = CalcUnitAmount(); SaleDoc.CalcTotalTaxAmount(); } } }
        /// <summary>
        /// Same as UnitID, but the unit is found by name through CGoodUnit.GetByName.
        /// </summary>
        public string UnitName { get { return Unit?.Name ?? ""; } set { Unit = CGoodUnit.GetByName(value); calcQty(); if (UnitAmount == 0) { UnitAmount = CalcUnitAmount(); SaleDoc.CalcTotalTaxAmount(); } } }
        public double Qty { get; set; }
        public double InputQty { get; set; }
        /// <summary>
        /// InputQty is the quantity as entered in the chosen unit. Qty is the quantity that calcQty
        /// derives from it, and the binding setter keeps the two in step.
        /// </summary>
        public double InputQtyForBinding { get { return InputQty; } set { InputQty = value; calcQty(); } }
        public string InputQtyUnitTitle { get { return InputQty.fnts(CKernelMgr.Instance().QtyDecimalDigits) + " " + UnitName; } }
        /// <summary>
        /// Price per Qty unit. Example: secondary unit with ratio 12, InputQty 12, Qty 1,
        /// UnitAmount 100 gives 1200. A zero Qty returns 0 instead of dividing.
        /// </summary>
        public double QtyUnitAmount
        {
            get
            {
                if (!Qty.Equals(0)) return (UnitAmount * (InputQty / Qty));
                return 0;
            }
            set { }
        }
        public CPacking Packing { get; set; }
        /// <summary>
        /// Changing the packing recomputes Qty and InputQty through calcQty.
        /// </summary>
        public int PackingID { get { return Packing?.ID ?? 0; } set { Packing = Get<CPacking>(value); calcQty(); } }
        public string PackingName { get { return Packing?.Name ?? ""; } }
        /// <summary>
        /// The getter falls back to UnitID when there is no packing. The setter always looks the
        /// value up as a packing ID and leaves Unit unchanged.
        /// </summary>
        public int UnitOrPackingID { get { return Packing?.ID ?? UnitID; } set { Packing = Get<CPacking>(value); calcQty(); } }
        /// <summary>
        /// A CPacking goes through PackingID, which recalculates. Any other value clears the
        /// packing and is cast to CGoodUnit without calling calcQty.
        /// </summary>
        public object UnitOrPacking { get { return (object)Packing ?? (object)Unit; } set { var pk = value as CPacking; if (pk != null) PackingID = pk.ID; else { Packing = null; Unit = (CGoodUnit)value; } } }
        public string UnitOrPackingName
        {
            get { return Packing?.Name ?? UnitName; }
            set
            {
                // An empty name, or one equal to the unit name, clears the packing. Any other name
                // is looked up on Good, which must therefore be set.
                if (value.Empty(false) || value.CalrenorEqual(this.UnitName)) Packing = null;
                else Packing = Good.GetPackingByName(value);
                calcQty();
            }
        }

        /// <summary>
        /// The count in the selected packing when there is one, otherwise the quantity in the unit.
        /// </summary>
        public double InputQtyOrPackCount
        {
            get
            {
                if (Packing != null) return PackCount;
                else return InputQty;
            }
        }
        /// <summary>
        /// Zero for rows without packing, so printed pack columns stay empty for them.
        /// </summary>
        public double PackCountForPrint
        {
            get
            {
                if (Packing == null) return 0;
                else return PackCount;
            }
        }
        /// <summary>
        /// In packing mode calcQty derives Qty and InputQty from this count. The secondary-unit and
        /// plain modes reset it to 0.
        /// </summary>
        public double PackCount { get; set; }
        public double PackCountForBinding { get { return PackCount; } set { PackCount = value; calcQty(); } }

        public double Volume { get; set; }
        public double Weight { get; set; }
        /// <summary>
        /// Rounded to QtyDecimalDigits after multiplying per-unit weight by Qty.
        /// </summary>
        public double TotalWeight { get { return Math.Round(Weight * this.Qty, CKernelMgr.Instance().QtyDecimalDigits); } set { } }
        public double MakingAmount { get; set; }
        public double BenefitAmount { get; set; }
        public double CommissionAmount { get; set; }
        public virtual double UnitAmount { get; set; }
        double IMarketSaleDocItem.UnitAmount { get { return UnitAmount; } set { UnitAmount = value; } }
        /// <summary>
        /// Converts the document-currency price to base currency for inventory consumers. Example:
        /// UnitAmount 10 at rate 3 reads as 30. A zero rate returns the price unconverted.
        /// </summary>
        double IGoodDocRefItem.UnitAmount
        {
            get
            {
                if (!CurrencyUtility.IsBaseCurrency(SaleDoc) && CKernelMgr.Instance().UseMultiCurrency && SaleDoc.CurrentCurrencyRate != 0)
                    return UnitAmount * SaleDoc.CurrentCurrencyRate;
                else
                    return UnitAmount;
            }
            set
            {
                // The price is converted from base currency and stored directly.
                if (!CurrencyUtility.IsBaseCurrency(SaleDoc) && CKernelMgr.Instance().UseMultiCurrency && SaleDoc.CurrentCurrencyRate != 0)
                    UnitAmount = value / SaleDoc.CurrentCurrencyRate;
                else
                    UnitAmount = value;
            }
        }
        /// <summary>
        /// Returns UnitAmount regardless of excludeDocType.
        /// </summary>
        public double GetAverageDerivedUnitAmount(string excludeDocType)
        {
            return UnitAmount;
        }
        public double PackingAmount
        {
            get
            {
                // `*` binds before `??`, so with no packing the lifted product is null and the
                // result is 0.
                return UnitAmount * Packing?.Qty ?? 0;
            }
            set
            {
                if (Packing == null) return;
                // Stores the per-unit price. Example: 1200 for a pack of 12 stores 100.
                UnitAmount = value / Packing.Qty;
                SaleDoc.CalcTotalTaxAmount();
            }
        }
        /// <summary>
        /// The price is shown per pack only when packing prices are enabled; otherwise it is per
        /// unit, in both directions.
        /// </summary>
        public double PackOrUnitAmount
        {
            get
            {
                if (Packing != null && CSaleMgr.UseSalePackingPrice) return this.UnitAmount * this.Packing.Qty;
                else return this.UnitAmount;
            }
            set
            {
                if (Packing == null || (Packing != null && !CSaleMgr.UseSalePackingPrice)) { UnitAmount = value; SaleDoc.CalcTotalTaxAmount(); }
                else PackingAmount = value;
            }
        }
        /// <summary>
        /// Multiplies in decimal, then truncates under Farsi culture or rounds (to even at
        /// midpoints) otherwise. Example: 3 × 10.555 at 2 digits gives 31.665, which becomes 31.66
        /// either way. The setter only stores into the backing field, and the next read recomputes
        /// the value.
        /// </summary>
        public double PureAmount
        {
            get
            {
                // Without packing, PackagePercent free units are priced into the quantity here and
                // removed again by RowDiscountAmount.
                decimal itemInputQty = (decimal)(InputQty + ((!CGoodMgr.Instance().UsePacking && DiscountType == EDiscountType.PackagePercent) ? ItemDiscount : 0));
                decimal unitAmount = (decimal)UnitAmount;
                var x = itemInputQty * unitAmount;
                // Base-currency documents use DecimalDigits and others use CurrencyDecimalDigits.
                // The same choice recurs in every rounding below.
                int dec = CurrencyUtility.IsBaseCurrency(SaleDoc) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits;
                if (AppConfig.Instance().CultureIsFa)
                {
                    x = x.CalrenorTruncate(dec);
                }
                else
                {
                    x = Math.Round(x, dec);
                }

                pureAmount = (double)x;
                return pureAmount;
            }
            set { pureAmount = value; }
        }
        //temp assignment to avoid calculation in NHSetter/getter
        double pureAmount = 0;

        /// <summary>
        /// Selects how ItemDiscount is read: Amount is a flat sum per row, Percent is a percentage
        /// of the gross, Fixed is a sum per unit, and PackagePercent is a count of free units or
        /// packs.
        /// </summary>
        public EDiscountType DiscountType { get; set; }
        public double ItemDiscount { get; set; }
        public double ItemDiscount2 { get; set; }

        public string DiscountTypeChar { get { return CalrenorOther.GetEnumDescription<EDiscountType>(DiscountType); } }
        public string DiscountTitle { get { return PackOrUnitDiscount + DiscountTypeChar; } }

        /// <summary>
        /// A Fixed discount is stored per unit but shown per pack when packing prices are enabled.
        /// Example: 5 per unit in a pack of 12 shows as 60.
        /// </summary>
        public double PackOrUnitDiscount
        {
            get
            {
                if (Packing != null && CSaleMgr.UseSalePackingPrice && this.DiscountType == EDiscountType.Fixed) return this.ItemDiscount * this.Packing.Qty;
                else return this.ItemDiscount;
            }
            set
            {
                if (Packing != null && CSaleMgr.UseSalePackingPrice && this.DiscountType == EDiscountType.Fixed) this.ItemDiscount = value / this.Packing.Qty;
                else this.ItemDiscount = value;
                // Passing false stops calcQty from overwriting a manually entered PackagePercent
                // discount with the price-list value.
                calcQty(false);
            }
        }

        /// <summary>
        /// Example for Percent: 4 × 50 × 10 / 100 gives 20. For PackagePercent, 2 free packs of 6
        /// at 50 give 600. Fixed (the final branch) rounds away from zero to a whole number, so 3 ×
        /// 2.5 = 7.5 gives 8.
        /// </summary>
        public double RowDiscountAmount
        {
            get
            {
                if (DiscountType == EDiscountType.Amount) discountAmount = ItemDiscount;
                else if (DiscountType == EDiscountType.Percent) discountAmount = Math.Round(InputQty * UnitAmount * ItemDiscount / 100, CurrencyUtility.IsBaseCurrency(SaleDoc) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits);
                else if (DiscountType == EDiscountType.PackagePercent) discountAmount = Math.Round((ItemDiscount * Packing?.Qty ?? ItemDiscount) * UnitAmount, CurrencyUtility.IsBaseCurrency(SaleDoc) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits);
                else discountAmount = Math.Round(InputQty * ItemDiscount, MidpointRounding.AwayFromZero);
                return discountAmount;
            }
        }
        //temp assignment to avoid calculation in NHSetter/getter
        double discountAmount = 0;

        /// <summary>
        /// Adds ItemDiscount2, the extra discount that Amount also subtracts, and caches the total
        /// in the field.
        /// </summary>
        public double DiscountAmount { get { return discountAmount = RowDiscountAmount + ItemDiscount2; } set { discountAmount = value; } }

        /// <summary>
        /// In WithTollAndTax mode the making, benefit and commission parts are added to the priced
        /// amount before the discount is taken off.
        /// </summary>
        public double RowAmount
        {
            get
            {
                if (this.SaleDoc.TaxInp != ETaxGovDocInp.WithTollAndTax) return PureAmount - RowDiscountAmount;
                else return PureAmount + MakingAmount + BenefitAmount + CommissionAmount - RowDiscountAmount;
            }
            // to ensure an exact calculation for modified amount 
            set
            {
                // Does nothing when Qty is zero in WithTollAndTax mode. When InputQty is not
                // positive, UnitAmount is also left unchanged.
                if (Qty == 0 && SaleDoc.TaxInp == ETaxGovDocInp.WithTollAndTax ) return;
                if (InputQty > 0)
                {
                    // With no discount the price is simply value / InputQty, computed in decimal.
                    if (ItemDiscount <= 0)
                        UnitAmount = Convert.ToDouble((decimal)value / (decimal)(InputQty));
                    else
                    {
                        switch (DiscountType)
                        {
                            // Inverts the Percent discount. Example: value 180, InputQty 4,
                            // discount 10 gives 180 / 3.6 = 50.
                            case EDiscountType.Percent: UnitAmount = (value / (InputQty * (100 - ItemDiscount) / 100)); break;
                            // Amount and Fixed discounts do not depend on UnitAmount, so adding
                            // the current discount back restores the gross before dividing.
                            case EDiscountType.Amount: UnitAmount = ((value + RowDiscountAmount) / InputQty); break;
                            case EDiscountType.Fixed: UnitAmount = ((value + RowDiscountAmount) / InputQty); break;
                            case EDiscountType.PackagePercent:
                                // Without packing mode the getter prices the free units into the
                                // quantity and removes them again, so the same quantity is used
                                // here. In packing mode it divides by the paid quantity, which is
                                // InputQty minus the free units.
                                if (!CGoodMgr.Instance().UsePacking)
                                    UnitAmount = (value / (InputQty + ItemDiscount - (ItemDiscount * Packing?.Qty ?? ItemDiscount)));
                                else
                                {
                                    if (this.Packing == null)
                                        UnitAmount = (value / (InputQty - ItemDiscount));
                                    else
                                        UnitAmount = (value / (InputQty - (ItemDiscount * Packing.Qty)));
                                }
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Total discount, including ItemDiscount2, divided per entered unit. Returns 0 when
        /// InputQty is not positive.
        /// </summary>
        public double UnitDiscountAmount { get { return InputQty <= 0 ? 0 : Math.Round(DiscountAmount / InputQty, CurrencyUtility.IsBaseCurrency(SaleDoc) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits); } }

        /// <summary>
        /// True only when a positive tax or toll was computed, not merely because the good is
        /// taxable.
        /// </summary>
        public bool HasTax { get { return TaxAndTollAmount > 0; } }
        public string HasTaxText { get { if (!HasTax) return ""; else return "*"; } }
        public double TaxAmount { get; set; }
        public double TollAmount { get; set; }
        public double TaxAndtollAmount { get { return TaxAndTollAmount; } }
        public double TaxAndTollAmount { get { return TaxAmount + (TollAmount); } }

        /// <summary>
        /// Rate on a 0 to 100 scale from the rate table, using the document date and the good's tax
        /// group. Returns 0 for a missing or untaxed good.
        /// </summary>
        public virtual double TaxAndTollPercent
        {
            get
            {
                if (Good?.HasTax != true) return 0.0;
                return CTaxTollRate.GetTaxAndTollPercent(DocDate, Good.TaxRateGroup);
            }
        }
        public virtual double TaxPercent
        {
            get
            {
                if (Good?.HasTax != true) return 0.0;
                return CTaxTollRate.GetTaxPercent(DocDate, Good.TaxRateGroup);
            }
        }
        public virtual double TollPercent
        {
            get
            {
                if (Good?.HasTax != true) return 0.0;
                return CTaxTollRate.GetTollPercent(DocDate, Good.TaxRateGroup);
            }
        }

        public virtual double Amount
        {
            // Amount is RowAmount less the extra row discount ItemDiscount2. The setter adds it
            // back and delegates the price solving to RowAmount.
            get { return RowAmount - ItemDiscount2; }
            set
            {
                RowAmount = value + ItemDiscount2;
            }
        }
        double IMarketSaleDocItem.Amount { get { return Amount; } }
        /// <summary>
        /// Reports the undiscounted PureAmount converted to base currency. Only the setter guards
        /// against a zero rate.
        /// </summary>
        double IGoodDocRefItem.Amount
        {
            get
            {
                if (!CurrencyUtility.IsBaseCurrency(SaleDoc) && CKernelMgr.Instance().UseMultiCurrency)
                    return PureAmount * SaleDoc.CurrentCurrencyRate;
                else
                    return PureAmount;
            }
            set
            {
                if (CurrencyUtility.IsBaseCurrency(SaleDoc) || !CKernelMgr.Instance().UseMultiCurrency || SaleDoc.CurrentCurrencyRate == 0) PureAmount = value;
                else PureAmount = value / SaleDoc.CurrentCurrencyRate;
            }
        }
        public bool IsAbShode(string xName)
        {
            // A null name never matches.
            return AbShodeKeywords.Any(keyword => xName?.Contains(keyword) ?? false);
        }
        public bool IsSeke(string xName)
        {
            return SekeKeywords.Any(keyword => xName?.Contains(keyword) ?? false);
        }
        /// <summary>
        /// The setter runs only in WithTollAndTax mode. It takes a target gross value, rebuilds
        /// price, making, benefit and quantity from it, then pushes any excess over the target into
        /// the discount.
        /// </summary>
        public double AmountWithTax
        {
            get => this.Amount + this.TaxAndTollAmount;
            set
            {
                if (SaleDoc?.TaxInp == ETaxGovDocInp.WithTollAndTax)
                {

                    // Restores the price-list price. When that price is not positive the setter
                    // stops, leaving UnitAmount already replaced.
                    UnitAmount = CalcUnitAmount();

                    if (UnitAmount <= 0) return;

                    // Step 2. Set discount type and update UnitAmount and calculate
                    DiscountType = EDiscountType.Amount;
                    ItemDiscount = 0;
                    // Step 3. Setting Making&Benefit Amounts and Updating QTY &TOT
                    CalculateMakingAndBenefitAmounts(Good, value, true);

                    //Step 4. Recalc total tax
                    CalcTotalTaxAmount();

                    // Step 5. Calculate difference between total amount and PureAmount
                    double TotalAmount = AmountWithTax; // This includes the amount and tax

                    // Calculate the difference
                    double difference = TotalAmount - value;
                    // The quantity is rounded up in CalculateMakingAndBenefitAmounts, so the
                    // result tends to overshoot; a positive difference is trimmed here.
                    AdjustAmountsForDifference(difference, value);
                    // Recalculate QTY and Unit amount
                    calcQty();
                }
            }
        }

        // === Tax Helper Methods ===
        public bool HasTaxItem => Good?.HasTax == true && SaleDoc?.HasTax == true;

        /// <summary>
        /// Tax applies only to the making and benefit share, not to the base. Example: 0.13 + 0.05
        /// at 10 percent tax gives 1 + 0.18 × 1.1 = 1.198; without tax it gives 1.18.
        /// </summary>
        private double GetTaxFactor(double makingPercent, double benefitPercent, double taxPercent)
        {
            if (!HasTaxItem)
                return 1 + (makingPercent + benefitPercent);
            return 1 + (makingPercent + benefitPercent) * (1 + taxPercent);
        }

        public ViewModel GetGoldPriceRates(string goodName)
        {
            bool isSeke = IsSeke(goodName);
            bool isAbShode = !isSeke && IsAbShode(goodName);

            // Seke and AbShode goods carry no making share. Otherwise a MakingAmount between 1 and
            // 99 is read as a percent (20 becomes 0.20); any other value falls back to the
            // MakingPercent field.
            double makingPercent = (isSeke || isAbShode) ? 0.0 : (MakingAmount.Between(1, 99) ? MakingAmount / 100.0 : MakingPercent);
            double benefitPercent = isSeke ? 0.0 : (isAbShode ? 0.0 : BenefitPercent);
            double taxPercent = 0.0;

            if (!isSeke && !isAbShode && HasTaxItem)
            {
                // Documents dated before the hard-coded cutoff use 9 percent and all others 10
                // percent; an invalid DocDate also gets 10 percent. The ordinal string comparison
                // relies on both dates sharing one fixed-width format.
                if (DocDate.ValidDate() && string.Compare(DocDate, "1404/01/01") < 0)
                {
                    taxPercent = 0.09;
                }
                else
                {
                    taxPercent = 0.10;
                }
            }

            // Values are boxed doubles. Callers read them back with ToString and double.Parse.
            return new ViewModel { { "MakingPercent", makingPercent }, { "BenefitPercent", benefitPercent }, { "TaxPercent", taxPercent } };
        }

        public double GetTaxFactorForGood(string goodName)
        {
            var rates = GetGoldPriceRates(goodName);

            var makingPercent = double.Parse(rates["MakingPercent"].ToString());
            var benefitPercent = double.Parse(rates["BenefitPercent"].ToString());
            var taxPercent = double.Parse(rates["TaxPercent"].ToString());

            return GetTaxFactor(
                makingPercent,
                benefitPercent,
                taxPercent
            );
        }
        /// <summary>
        /// Zeroes making, benefit and commission, builds the factor, and optionally solves InputQty
        /// as val / (factor × UnitAmount), rounded up to 2 decimals. Example: 1,198,000 / (1.198 ×
        /// 100,000) gives 10. UnitAmount must be nonzero when xRecalcQty is true.
        /// </summary>
        public double CalculateMakingAndBenefitAmounts(IGood xGood, double val,bool xRecalcQty = true)
        {
            // Step 1: Get pricing rates
            var rates = GetGoldPriceRates(xGood?.Name ?? "");
            var makingPercent = double.Parse(rates["MakingPercent"].ToString());
            var benefitPercent = double.Parse(rates["BenefitPercent"].ToString());
            var taxPercent = double.Parse(rates["TaxPercent"].ToString());

            // Step 2: Reset amounts
            MakingAmount = 0;
            BenefitAmount = 0;
            CommissionAmount = 0;

            // Step 3: Calculate tax factor
            var taxFactor = GetTaxFactor(makingPercent, benefitPercent, taxPercent);


            // Step 5: Calculate QTY adjustment
            if (xRecalcQty)
            {
                var qty = (val / (taxFactor * UnitAmount)).CalrenorCeiling(2);
                InputQty = qty;
            }

            // Step 6: Round making and benefit amounts
            MakingAmount = makingPercent != 0 ? (makingPercent * PureAmount).CalrenorTruncate(0) : 0;
            BenefitAmount = benefitPercent != 0 ? (benefitPercent * PureAmount).CalrenorTruncate(0) : 0;
            return taxFactor;
        }

        
        /// <summary>
        /// Reduces the making and benefit parts, and if needed sets ItemDiscount, so that
        /// AmountWithTax no longer exceeds xValue. Only a positive diff is handled.
        /// </summary>
        public void AdjustAmountsForDifference( double diff,double xValue )
        {
            
            // Determine proper factor based on business rules
            bool isSeke = IsSeke(this.Good?.Name ?? "");
            bool isAbShode = !isSeke && IsAbShode(this.Good?.Name ?? "");

            double taxPercent = 0;
            if (!isSeke && !isAbShode && HasTaxItem)
            {
                if (DocDate.ValidDate() && string.Compare(DocDate, "1404/01/01") < 0)
                {
                    taxPercent = 0.09; // 9%
                }
                else
                {
                    taxPercent = 0.10; // 10%
                }
            }

            // Calculate base amount by removing tax factor
            if (diff > 0)
            {
                // Removes tax from the excess and keeps whole units. Example: diff 1100 at 10
                // percent gives 1000.
                double baseDifference = Math.Floor(diff / (1 + taxPercent));

                double totalComponents = BenefitAmount + MakingAmount;
                if (totalComponents > 0)
                {
                    double benefitRatio = BenefitAmount / totalComponents;
                    double makingRatio = MakingAmount / totalComponents;

                    // Splits the reduction in proportion and never takes a part below zero.
                    // Example: making 13,000 and benefit 5,000 lose 722 and 277 of 1000.
                    double difBenefit = Math.Min(Math.Floor(baseDifference * benefitRatio), BenefitAmount);
                    double difMaking = Math.Min(Math.Floor(baseDifference * makingRatio), MakingAmount);

                    BenefitAmount -= difBenefit;
                    MakingAmount -= difMaking;

                    // Recalculate and get new difference
                    CalcTotalTaxAmount();
                    // The AmountWithTax getter is Amount plus TaxAndTollAmount, so this evaluates
                    // to zero and control reaches the branch that compares against xValue.
                    diff = AmountWithTax - (Amount + TaxAndTollAmount);
                }
                if (diff > 0)
                {
                    ItemDiscount = diff;
                }
                else
                {
                    if (AmountWithTax - xValue > 0)
                    {
                        // The remaining excess becomes the row discount. AmountWithTax set
                        // DiscountType to Amount beforehand.
                        ItemDiscount = AmountWithTax - xValue;
                    }
                }
            }
        }
        #endregion

        #region Param generic&auto properties

        public string Dsc { get; set; }
        #endregion
        #region Extra non generic&auto properties

        public virtual string ErrorHint { get { return null; } }
        public override decimal Vald0 { get => base.Vald0; set => base.Vald0 = value; }
        public override decimal Vald3 { get => base.Vald3; set => base.Vald3 = value; }
        public override decimal Vald4 { get => base.Vald4; set => base.Vald4 = value; }
        /// <summary>
        /// Entered quantity minus the base class's Vald0, converted to double.
        /// </summary>
        public double RemainedQty { get { return InputQty - (double)Vald0; } }
        public decimal IgnoreVald0
        {
            get
            {
                // Value supplied by the business-customization hook for this key; 0 when the hook
                // returns null.
                object ignoreVald0 = CKernelMgr.HandleBizCustomization.Handle(this, nameof(CSaleDocItem) + "." + nameof(IgnoreVald0), null, null);
                return Convert.ToDecimal(ignoreVald0 ?? 0);
            }
        }
        public double? PackingTelerance
        {
            get
            {
                if (PackingID == 0) return null;
                return Math.Abs(Convert.ToDouble(Good?.PackingDetails?
                    .FirstOrDefault(ii => Convert.ToInt32(ii["ID"]) == PackingID)?["Telerance"]));
            }
        }
        /// <summary>
        /// Null without a packing; otherwise true when the tolerance is effectively zero according
        /// to IsEqual.
        /// </summary>
        public bool? PackQtyIsExact => PackingID != 0 ? CKernelMgr.IsEqual(0.0, PackingTelerance ?? 0) : (bool?)null;


        /// <summary>
        /// Rebuilds Qty, and in packing mode InputQty, from the entry fields according to the
        /// active mode. Nothing but Weight changes unless both Unit and Good are set. Weight is
        /// recomputed on every call.
        /// </summary>
        public void calcQty(bool corrcectAshantyvn = true)
        {
            //The following line corrects the data for those opened docs in which data was set wrong!
            if (Unit != null && Good != null)
            {
                // Recomputes free units from the price-list percentage. Example: 25 packs at 10
                // percent gives floor(2.5) = 2. The single `&` evaluates both flags, and a false
                // argument skips this step.
                if (DiscountType == EDiscountType.PackagePercent & corrcectAshantyvn && SaleDoc.SalePrice != null && SaleDoc.SalePrice.GetGoodDiscountType(Good, DocDate, Batch) == EDiscountType.PackagePercent)
                    ItemDiscount = Math.Floor((CGoodMgr.Instance().UsePacking ? PackCount : InputQty) * (SaleDoc.SalePrice.GetGoodDiscountAmoutn(Good, DocDate, Batch) / 100));

                //Triple function! top priority to amount > higher sales unit > packing > base unit !!!
                if (CGoodMgr.Instance().UseSecondaryUnit)
                {
                    PackCount = 0;
                    // For the base unit, Qty is InputQty plus any PackagePercent free units. When
                    // Unit matches neither the base nor the secondary unit, Qty keeps its previous
                    // value.
                    if (this.Unit.ID == this.Good.Unit.ID)
                        Qty = InputQty + (DiscountType == EDiscountType.PackagePercent ? ItemDiscount : 0);
                    else if (this.Good.SecondaryUnit != null && this.Unit.ID == this.Good.SecondaryUnit.ID)
                    {
                        // A positive ratio from the customization hook overrides the good's
                        // UnitRatio. Example: 24 entered with a coefficient of 12 gives Qty 2.
                        double secondaryUnitRatio = Convert.ToDouble(CKernelMgr.HandleBizCustomization.Handle(SaleDoc, "SaleDocItem.CalcQty", null, null) ?? 0);
                        var coeff = secondaryUnitRatio > 0 ? secondaryUnitRatio : this.Good.UnitRatio;
                        Qty = DiscountType == EDiscountType.PackagePercent ? ((InputQty + ItemDiscount) / coeff) : ((InputQty) / (coeff));
                    }
                }
                else if (CGoodMgr.Instance().UsePacking)
                {
                    // Packing mode forces the base unit and makes PackCount the source. Example: 3
                    // packs of 12 plus 1 free pack gives Qty and InputQty 48; without a packing,
                    // PackCount counts base units.
                    Unit = Good.Unit;
                    if (this.Packing == null)
                    {
                        Qty = DiscountType == EDiscountType.PackagePercent ? (PackCount + ItemDiscount) : PackCount;
                        InputQty = Qty;
                    }
                    else
                    {
                        Qty = DiscountType == EDiscountType.PackagePercent ? ((PackCount + ItemDiscount) * Packing.Qty) : (PackCount * Packing.Qty);
                        InputQty = Qty;
                    }
                }
                else
                {
                    // Plain mode: PackCount is unused, and free units are added to the entered
                    // quantity.
                    PackCount = 0;
                    Qty = DiscountType == EDiscountType.PackagePercent ? InputQty + ItemDiscount : InputQty;
                }
            }
            Weight = CalcWeight();
        }

        /// <summary>
        /// Stock and price hints for one good. The undelivered quantity is computed only when some
        /// GoodOut inventory kind references this sale type. Example: ordered 100, delivered 60,
        /// returned 5 gives 45 undelivered; with supply 80, salable is 35. Otherwise salableQty
        /// stays 0.
        /// </summary>
        public static ViewModel GetCurrentItemInfo(Good.IGood xCurrentGoodItem, string xSaleDocType)
        {
            //Stock
            double supply = 0;
            double notDeliveredQty = 0;
            string buyPrice = "";
            double salableQty = 0; // Stock - NotDeliveredQty
            bool hasRefDocInvDocKind = false;

            if (AppConfig.Instance().UseInventory)
            {
                // Indexes the returned dictionary by the good's ID, so supply must be returned for
                // it.
                supply = CInventoryMgr.Instance().GetGoodsSupply(0, new[] { xCurrentGoodItem.ID })[xCurrentGoodItem.ID];

                // Single quotes are doubled before the type is embedded in the string literal.
                string safeSaleDocType = xSaleDocType?.Replace("'", "''");
                IList itemsActiveList = CInvDocKind.Get2ItemsActiveList(EInvDocType.GoodOut, "isnull({0}.HasRefDoc,0)=1 and '" + safeSaleDocType + "' in elements({0}.RefBizTypes)");
                if (itemsActiveList?.Cast<object[]>()?.ToList()?.Count > 0)
                {
                    DBSession dbs = new DBSession();
                    try
                    {
                        hasRefDocInvDocKind = true;
                        // Restricts the order sum to confirmed documents of the given sale type
                        // that contain this good.
                        string crit = Condition.Merge(
                             Condition.MakeNumeric("gd.DocStatus", (int)EDocStatus.Confirmed)
                            , Condition.Make("gd.DocType", xSaleDocType)
                            , Condition.MakeNumeric("sdi.Good.ID", xCurrentGoodItem.ID)
                            );
                        string qtySumQuery = "select sum(sdi.InputQty)\r\n                                       from CSaleDocItem sdi left join sdi.SaleDoc sd left join sd.GenericDoc gd\r\n                                       where " + crit;
                        // Sums are converted to long, so fractional quantities are truncated.
                        long orderItemQty = Convert.ToInt64(dbs.GetFirstResult(qtySumQuery))
                            ;
                        // Subquery of the matching order IDs, reused to filter the GoodIn and
                        // GoodOut inventory documents that reference those orders.
                        string orderIdsQuery = "select sd.ID\r\n                                       from CSaleDocItem sdi left join sdi.SaleDoc sd left join sd.GenericDoc gd\r\n                                       where " + crit;

                        crit = Condition.Merge(
                             Condition.MakeNumeric("invdi.Good.ID", xCurrentGoodItem.ID)
                            , Condition.Make("gd.DocType", "GoodIn")
                            , Condition.MakeIn("refDoc.ID", orderIdsQuery));

                        qtySumQuery = "select sum(invdi.InputQty)\r\n                                       from CInvDocItem invdi left join invdi.InvDoc inv left join inv.GenericDoc gd\r\n                                       left join gd.RefDoc refDoc where " + crit;

                        long returnedItemsQty = Convert.ToInt64(dbs.GetFirstResult(qtySumQuery));

                        crit = Condition.Merge(
                             Condition.MakeNumeric("invdi.Good.ID", xCurrentGoodItem.ID)
                            , Condition.Make("gd.DocType", "GoodOut")
                            , Condition.MakeIn("refDoc.ID", orderIdsQuery));

                        qtySumQuery = "select sum(invdi.InputQty)\r\n                                       from CInvDocItem invdi left join invdi.InvDoc inv left join inv.GenericDoc gd\r\n                                       left join gd.RefDoc refDoc where " + crit;

                        long deliveredItems = Convert.ToInt64(dbs.GetFirstResult(qtySumQuery));
                        notDeliveredQty = orderItemQty - deliveredItems + returnedItemsQty;

                        salableQty = supply - notDeliveredQty;
                    }
                    finally
                    {
                        // The session is closed in finally, so it is released even when a query
                        // throws.
                        dbs.Close();
                    }
                }
                else
                    notDeliveredQty = 0;
            }

            //Last buying price
            if (AppConfig.Instance().UsePurchase)
            {
                // Takes the unit price from the purchase row with the latest document date for
                // this good.
                object lastBuyPrice = DBOpr.GetSqlScaler("select top 1 unitAmount from PurchaseDocItem pi, GenericDoc gd where pi.PurchaseDocID = gd.ID and pi.GoodID = "
                    + xCurrentGoodItem.ID.ToString() + " order by gd.docdate desc");
                buyPrice = lastBuyPrice != null ? Convert.ToDouble(lastBuyPrice).ToString("#,#") : "";
            }
            ViewModel vm = new ViewModel();

            vm.Add("GoodsSupply", supply);
            vm.Add("LastPurchaseUnitAmount", buyPrice);
            vm.Add("HasRefDocInvDocKind", hasRefDocInvDocKind);
            vm.Add("NotDeliveredQty", notDeliveredQty);
            vm.Add("SalableQty", salableQty);

            return vm;
        }
        public virtual double CalcVolume()
        {
            return Volume;
        }
        /// <summary>
        /// Calls CalcVolume and stores the result in Volume as a side effect. A nonzero volume
        /// scales the good's weight; otherwise the good's own weight is returned.
        /// </summary>
        public virtual double CalcWeight()
        {
            if (Good == null) return 0;
            Volume = CalcVolume();
            if (Volume != 0)
                return Good.Weight * Volume;
            else return Good.Weight;
        }

        /// <summary>
        /// Price-list price for the good, date and batch, or 0 without a good or a price list. For
        /// the secondary unit it is divided by UnitRatio and rounded. Example: 1200 with ratio 12
        /// gives 100.
        /// </summary>
        public virtual double CalcUnitAmount()
        {
            if (Good == null) return 0;
            double unitAmount = 0;
            if (SaleDoc.SalePrice != null)
                unitAmount = SaleDoc.SalePrice.GetUnitPrice(Good, DocDate, Batch);
            if (Unit != null && Good.SecondaryUnit != null && CGoodMgr.Instance().UseSecondaryUnit && Unit.ID == Good.SecondaryUnit.ID)
                unitAmount = Math.Round(unitAmount / Good.UnitRatio, CurrencyUtility.IsBaseCurrency(SaleDoc) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits);
            return unitAmount;
        }
        /// <summary>
        /// Untaxed rows get zero tax and toll. In WithTollAndTax mode only making, benefit and
        /// commission are taxed, at 9 or 10 percent by date, and toll is 0. Otherwise tax and toll
        /// are percentages of Amount. Example: Amount 1000 at 9 and 1 percent gives 90 and 10.
        /// </summary>
        public virtual void CalcTotalTaxAmount()
        {
            if (Good == null || !HasTaxItem)
            {
                TaxAmount = 0;
                TollAmount = 0;
            }

            // First condition: if TaxInp is WithTollAndTax
            else if (SaleDoc.TaxInp == ETaxGovDocInp.WithTollAndTax)
            {
                // xTaxRate = 0.09 if before 1404/01/01 ,If after > 0.1
                double xTaxRate = (DocDate.ValidDate() && string.Compare(DocDate, "1404/01/01") < 0) ? 0.09 : 0.1;
                var calcAmount = PureAmount ;
                var calcDiscount = RowDiscountAmount;
                var calcIDscount = ItemDiscount2;
                
                double calcAmount2 = (SaleDoc.TaxInp == ETaxGovDocInp.WithTollAndTax) ? (MakingAmount + BenefitAmount + CommissionAmount) : 0;
         
                // Calculate taxes
                TaxAmount = ((double)(calcAmount2 * xTaxRate)).CalrenorTruncate(CurrencyUtility.IsBaseCurrency(SaleDoc) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits);
                TollAmount = 0;
            }
            else
            {
                // Otherwise: use Amount calculation
                TaxAmount = (Amount * TaxPercent / 100.0).CalrenorTruncate(CurrencyUtility.IsBaseCurrency(SaleDoc) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits);
                TollAmount = (Amount * TollPercent / 100.0).CalrenorTruncate(CurrencyUtility.IsBaseCurrency(SaleDoc) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits);
            }
        }


        /// <summary>
        /// Runs validation inside a session supplied by RunWithDBISession. All overloads end in the
        /// ISession version.
        /// </summary>
        public virtual void Validate()
        {
            CalrenorOther.RunWithDBISession(_ => Validate(_));
        }
        public virtual void Validate(DBSession dbs)
        {
            Validate(dbs.Session);
        }
        public virtual void Validate(ISession s)
        {

            // Delivery sheets skip the price and tax checks, and proformas skip the forced-tax
            // check.
            bool xWithoutUnitAmount = (SaleDoc is CDeliverySheet);
            bool xPureInvoice = SaleDoc is CProforma;
            string concatChar = ", ";
            // Collects every failed check into one comma-joined message and throws a single
            // exception that names the row.
            string errorText = CalrenorString.ConcatNonEmpty(concatChar,
                Good == null ? "كالا وارد نشده است".Translate() : null
                , Unit == null ? "واحد كالا وارد نشده است".Translate() : null
                , (Qty == 0 || InputQty  == 0) ? "مقدار وارد نشده است".Translate() : null
                , !xWithoutUnitAmount && UnitAmount == 0 ? "بهاي واحد وارد نشده است".Translate() : null
                , !xWithoutUnitAmount && HasTax && (SaleDoc.HasTax && (SaleDoc.TaxInp == ETaxGovDocInp.WithTollAndTax || Good?.HasTax != false)) == false ? "محاسبه ارزش افزوده صحيح نيست".Translate() : null
                , !xWithoutUnitAmount && !xPureInvoice && SaleDoc.DocKind != EDocKind.GeneralSale && ((Good?.ForceTax ?? false) && !SaleDoc.HasTax) ? "كالاي با ارزش افزوده الزامي دارد".Translate() : null
            );
            if (!errorText.Empty(false)) throw new Exception("سطر {0} {1}".Translate(RowNo, errorText));
        }


        #endregion
        /// <summary>
        /// Dereferences Good, and Unit when there is no packing, so it expects a complete row.
        /// Numbers use the invariant culture.
        /// </summary>
        public override string LogDescription
        {
            get
            {
                return "سطر ".Translate() + RowNo.ToString() + " " + Good.Name + " " +
                    (Packing == null ? InputQty.ToString(CultureInfo.InvariantCulture) + " " + Unit.Name : PackCount.ToString(CultureInfo.InvariantCulture) + " " + PackingName) +
                    " مبلغ ".Translate() + Amount.ToString(CultureInfo.InvariantCulture); ;
            }
        }
        public override string FullLogDescription
        {
            get
            {
                // Prefixes the parent document's description, so SaleDoc must be set.
                return SaleDoc.FullLogDescription + " » " + LogDescription;
            }
        }


        #region Abstract implementation

        /// <summary>
        /// Base rows report no default; 0 means none.
        /// </summary>
        public virtual int GetDefaultPackingOrUnitID()
        {
            return 0;
        }
        #endregion

        //redundant
        CAccount IGoodDocRefItem.Account { get { return null; } set { } }
        /// <summary>
        /// Returns null and ignores writes, like Account just above.
        /// </summary>
        CSubSb IGoodDocRefItem.SubSb { get { return null; } set { } }
    }
}
