/*
 * Models one row of a purchase invoice or order: the good, its batch, unit or packing, quantities,
 * price, discounts, tax and the SubSb, Center and Project selections. Binding setters resolve
 * entities, often through a short-lived DBSession, then call calcQty. calcQty derives Qty from
 * InputQty or PackCount according to the secondary-unit or packing mode, and refreshes Weight.
 * Amounts chain upward: PureAmount prices the quantity, RowAmount removes the row discount, Amount
 * removes ItemDiscount2, and AmountWithTax adds tax and toll. The RowAmount and Amount setters
 * back-solve UnitAmount. Many read-only members delegate to PurchaseDoc, so it must be set before
 * they are read.
 */
using System;
using System.Linq; 
using System.Globalization;
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate;
using Solvorio.Kernel; 
using Solvorio.Good;
using Solvorio.Tree;

/*
 *  سطرهای فاکتور خرید
 *  
 */
namespace Solvorio.Purchase{
    [TagDescription("سطر فاكتور / سفارش خريد", null)]
    public class CPurchaseDocItem : CPersistable, IGoodDocRefItem{
        /// <summary>
        /// Backing value written by the PureAmount getter and setter. The interface Amount setter
        /// reads it right after assigning PureAmount.
        /// </summary>
        private double pureAmount;
        /// <summary>
        /// Holds the last discount computed by rowDiscountAmount or DiscountAmount; each read of
        /// either overwrites it.
        /// </summary>
        private double discountAmount;
        IGoodDocRef IGoodDocRefItem.Doc { get { return PurchaseDoc; } }
        public CAbstractPurchaseDoc PurchaseDoc { get; set; }

        public virtual int RefDocID { get; set; }

        /// <summary>
        /// The setter discards its value, so the number always comes from PurchaseDoc.
        /// </summary>
        public virtual int DocNo {
            get{ return PurchaseDoc.DocNo; }
            set{}
        }
        public virtual IPerson Vendor { get { return PurchaseDoc.Vendor; } set{} }
        /// <summary>
        /// These document-level texts are read live from PurchaseDoc and are not stored on the row.
        /// </summary>
        public string DocDate { get{ return PurchaseDoc.DocDate; } }
        public string DocTypeTitle { get{ return PurchaseDoc.DocTypeTitle; } }
        public string DocStatusTitle { get{ return PurchaseDoc.DocStatusTitle; } }
        public string VendorName { get{ return PurchaseDoc.VendorName; } }
        public int RowNo { get; set; }

        //کالا
        public IGood Good{ get; set; }
        public int GoodID{
            get{ return Good?.ID ?? 0;}
            // Opens its own session to load the good, then calls OnGetX on it. The cast to CGood
            // throws if a non-null good is of another type. The session is closed in finally.
            set{ var ses = new DBSession(false, true); try{ Good = Get<IGood>(ses, value); ((CGood)Good)?.OnGetX(ses.Session); }finally{ ses.Close(); } }
        }
        public string GoodCodeText {
            get{ return Good?.Code+""  ?? "";}
            set{
                var ses = new DBSession(false, true);
                long l = 0;
                // Only text that parses as a long is looked up as a good code; any other text
                // clears Good.
                Good = long.TryParse(value, out l) ? CPurchaseMgr.GoodFactory.GetBiz(ses, "{0}.Code=" + value) : null;
                if(Good != null){
                    // The default unit is the secondary unit only when that mode is on and
                    // DefaultUnitOrPackingID names it. Otherwise the base unit is used, and in
                    // packing mode the packing with that ID is chosen, staying null if none
                    // matches.
                    if(CGoodMgr.Instance().UseSecondaryUnit && Good.SecondaryUnit!=null && Good.SecondaryUnit.ID==Good.DefaultUnitOrPackingID){
                        this.Unit = Good.SecondaryUnit;
                    }else{
                        this.Unit = Good.Unit;
                        if (CGoodMgr.Instance().UsePacking){
                            this.Packing = null;
                            foreach(var p in Good.Packings) if(p.ID==Good.DefaultUnitOrPackingID) this.Packing = p;
                        }
                    }
                }
                if(Good != null){
                    // A batch that belongs to a different good is dropped. In barcode mode the
                    // first batch of the good with a non-empty barcode is then proposed.
                    if(Batch != null && Batch.GoodID != Good.ID) Batch = null;
                    if(Batch == null && CGoodMgr.Instance().UseBarcode){
                        this.Batch = Good.Batches.Where(b => !b.Barcode.Empty()).FirstOrDefault();
                    }
                }else{
                    // Clearing the good also zeroes the binding quantities. Their setters call
                    // calcQty, which leaves Qty alone without a good and resets Weight to 0.
                    Batch = null; PackCountForBinding = 0; InputQtyForBinding = 0;
                }
                ses.Close(); 
                // Runs after the session is closed, so the new unit or packing is applied to Qty
                // and Weight.
                calcQty(); 
            }
        }
        public virtual string GoodName { get {return Good?.Name ?? "";} }
        public string GoodComments { get {return Good?.Comments ?? "";} }
        public virtual string GoodNameDsc { get { return GoodName + (Dsc.Empty() ? "" : " - " + Dsc); } set { } }
        public virtual string GoodNameComments { get { return GoodName + (GoodComments.Empty() ? "" : CalrenorOther.newline + GoodComments); } }
        public virtual string GoodNameDscComments { get { return GoodNameDsc + (GoodComments.Empty() ? "" : CalrenorOther.newline + GoodComments);} }
        
        //تفصیلی ها
        public CAccount Account {
            // Each read opens and closes a separate session to resolve the account; the setter is
            // ignored.
            get {
                var ses = new DBSession(false, true);
                try{
                    return GoodAccount(ses);
                }finally {
                    ses.Close();
                }
            }
            set {}
        }
        public CAccount GoodAccount(DBSession dbs){return GoodAccount(dbs?.Session);}
        /// <summary>
        /// Purchase reject invoices use the reject account and all other documents use the purchase
        /// account; both depend on the good and on the document's IsImport. Good is cast to
        /// IPurchaseGood.
        /// </summary>
        public CAccount GoodAccount(ISession s){
            return PurchaseDoc is CPurchaseRejectInvoice ?
                CPurchaseMgr.Instance().GetPurchaseRejectAcconutFor(s, (IPurchaseGood)Good, PurchaseDoc.IsImport):
                CPurchaseMgr.Instance().GetPurchaseAcconutFor(s, (IPurchaseGood)Good, PurchaseDoc.IsImport);
        }

        //بچ/بارکد
        public CBatch Batch { get; set; }
        /// <summary>
        /// BatchID and BarcodeID are the same batch ID under two names; each setter loads the batch
        /// by that ID.
        /// </summary>
        public int BatchID { get{ return Batch?.ID ?? 0; } set{ Batch = Get<CBatch>(value); } }
        public int BarcodeID { get{ return Batch?.ID ?? 0; } set{ Batch = Get<CBatch>(value); } }
        public string BarcodeText {
            // For goods with an expiry date the batch ID is shown as text, otherwise the batch's
            // barcode. The result is empty when there is no batch.
            get { return Batch != null ? (Batch.Good.HasExpireDate ? "" + Batch.ID : Batch.Barcode) : ""; }

            /*برای گره خوردن بارکد با کالا و بچ*/
            set{
                // Finds the last row of the same document that has a good and this barcode text,
                // which may be this row. If such a row exists and the barcode maps to exactly one
                // good, nothing changes.
                var dplrs = this.PurchaseDoc.Items.Where(i=>i.Good!=null && i.BarcodeText?.Equals(value) == true).LastOrDefault();
                if(dplrs != null){
                    var goods = CBatch.GetGoods<IPurchaseGood>(value);
                    if(goods.Count==1){
                        return; //فقط بار اول پیشنهاد نشه کالا و تعداد
                    }
                }

                var escaped = value?.Replace("'", "''");
                // Candidates match either on batch ID as text or on barcode. Single quotes in the
                // value are doubled before it is placed in the filter text.
                var batches = CPersistable.GetList<CBatch>("Cast({0}.ID As String)='" + escaped + "' Or {0}.Barcode = '" + escaped + "'", false);
                // Keeps the first candidate that matches by the same rule the getter uses: by ID
                // for goods with an expiry date, by barcode otherwise.
                this.Batch = batches.Where(b => b.Good.HasExpireDate ? ""+b.ID==value : b.Barcode==value).FirstOrDefault();
                //پیشنهاد کالا
                if(Batch!=null) GoodCodeText = ""+Batch.Good?.Code;
            }
        }

        //واحد/بسته بندی
        public CGoodUnit Unit { get; set; }
        public int UnitID { get{ return Unit?.ID ?? 0; }
            set{
                this.Unit = Get<CGoodUnit>(value);
                // Changing the unit re-derives Qty through calcQty.
                calcQty();var i = UnitAmount;
            }
        }
        public string UnitName { get{ return Unit?.Name ?? "";}
            set{
                this.Unit = CGoodUnit.GetByName(value);
                calcQty();var i = UnitAmount;
            }
        }
        public double Qty { get; set; }
        public double InputQty { get; set; }
        /// <summary>
        /// The binding wrappers store the raw entry and then call calcQty, so Qty follows each
        /// edit.
        /// </summary>
        public double InputQtyForBinding { get{return InputQty;} set{ InputQty = value; calcQty(); }}
        /// <summary>
        /// The quantity is formatted with QtyDecimalDigits and followed by the unit name.
        /// </summary>
        public string InputQtyUnitTitle{ get{ return InputQty.fnts(CKernelMgr.Instance().QtyDecimalDigits) + " " + UnitName; }  }

        /// <summary>
        /// Scales the price from the entered unit to a unit of Qty. For example, InputQty 24 in a
        /// secondary unit with ratio 12 gives Qty 2, so UnitAmount 10 becomes 120. The result is 0
        /// when Qty is 0, which avoids dividing by zero.
        /// </summary>
        public double QtyUnitAmount {get{ return Qty == 0 ? 0 : UnitAmount * (InputQty / Qty);}  set{}}
        public CPacking Packing { get; set; }
        public int PackingID { get{ return Packing?.ID ?? 0;}
            set{
                this.Packing = Get<CPacking>(value);
                calcQty();
            }
        }
        public string PackingName { get{ return Packing?.Name ?? ""; } }
        /// <summary>
        /// Reads the packing ID when a packing is set, or the unit ID otherwise. The setter always
        /// treats its value as a packing ID.
        /// </summary>
        public int UnitOrPackingID{
            get{ return Packing?.ID ?? UnitID;}
            set{
                this.Packing = Get<CPacking>(value); calcQty(); 
            }
        }
        public object UnitOrPacking { 
            get{ return (object)Packing ?? (object)Unit;} 
            set{
                // A packing goes through PackingID, which recalculates Qty. Any other value clears
                // the packing and is cast to CGoodUnit without a recalculation.
                if(value is CPacking){
                    this.PackingID = ((CPacking)value).ID;
                }else{
                    Packing = null;
                    Unit = (CGoodUnit)value;
                }
            } 
        }

        public string UnitOrPackingName{
            get{ return Packing?.Name ?? UnitName; }
            set{
                // Empty text or the unit's own name clears the packing. Other text is looked up
                // among Good's packings, so Good must be set first.
                if(value.Empty(false) 
                || value.CalrenorEqual(UnitName, true)
                ){
                    this.Packing = null;
                }else{
                    this.Packing = Good.GetPackingByName(value); 
                }
                calcQty();
            }
        }
        /// <summary>
        /// Reported as 0 when the row has no packing, even if PackCount holds a value.
        /// </summary>
        public double PackCountForPrint{get{ return Packing == null ? 0 : PackCount;}}
        public double PackCount { get; set; }
        public double PackCountForBinding { get{ return PackCount;} set{ PackCount = value; calcQty(); } }

        public double Volume { get; set; }
        public double Weight { get; set; }
        /// <summary>
        /// Weight is per unit of Qty; the total is rounded to QtyDecimalDigits.
        /// </summary>
        public double TotalWeight { get{ return System.Math.Round(this.Weight * this.Qty, CKernelMgr.Instance().QtyDecimalDigits);} set{} }
 

        /// <summary>
        /// Whatever the customization handler returns, or 0 when it returns null.
        /// </summary>
        public decimal IgnoreVald0 { get { return(decimal)(CKernelMgr.HandleBizCustomization.Handle(this, "CPurchaseDocItem.IgnoreVald0", null) ?? 0m); }}
        public override decimal Vald0 { get => base.Vald0; set => base.Vald0 = value; }
        /*مقدار دریافت نشده*/
        public double RemainedQty { get { return InputQty - (double)Vald0; } }
 

        //(Price) قیمت
        public virtual double UnitAmount { get; set; }  //با ارز اصلی یا پایه
        double IGoodDocRefItem.UnitAmount {
            // Converts to base currency only for a foreign-currency document with multi-currency
            // on and a nonzero rate. For example, UnitAmount 5 at rate 3 reads as 15.
            get{ return PurchaseDoc.IsBaseCurrency() || !CKernelMgr.Instance().UseMultiCurrency || PurchaseDoc.CurrentCurrencyRate == 0 ? UnitAmount : (UnitAmount * PurchaseDoc.CurrentCurrencyRate);}
            set {
                // The price is converted from base currency and stored directly.
                if (PurchaseDoc.IsBaseCurrency()
                || !CKernelMgr.Instance().UseMultiCurrency
                || PurchaseDoc.CurrentCurrencyRate == 0    
                ) {
                    UnitAmount = value;
                } else { 
                    UnitAmount = value / PurchaseDoc.CurrentCurrencyRate;
                }
            }
        }
        /// <summary>
        /// excludeDocType is ignored; the row's own UnitAmount is returned.
        /// </summary>
        public double GetAverageDerivedUnitAmount(string excludeDocType){return UnitAmount; }

        //محاسبات مبالغ
        public double PureAmount{
            get{
                //تعداد
                double ItemDiscountQty = !CGoodMgr.Instance().UsePacking && DiscountType == EDiscountType.F ? ItemDiscount : 0;
                decimal qty = (decimal)(InputQty + ItemDiscountQty);
                //قیمت
                decimal p = (decimal)this.UnitAmount;
                //مبلغ
                decimal a = qty * p;
                //گرد کردن
                int digits = Solvorio.Kernel.CurrencyUtility.IsBaseCurrency(PurchaseDoc) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits;
                // Persian culture truncates while other cultures round; Math.Round on decimal
                // rounds half to even. At 2 digits, 12.355 truncates to 12.35 but rounds to 12.36.
                if (Common.AppConfig.Instance().CultureIsFa){
                    a = a.CalrenorTruncate(digits);
                }else{
                    a = Math.Round(a, digits);
                }
                
                // Each read refreshes the backing field, so the setter's value lasts only until
                // the next get.
                pureAmount = (double)a;
                return pureAmount;
            } 
            set{ pureAmount = value; }
        }
        //تخفیف ها
        public EDiscountType DiscountType { get; set; }
        public double ItemDiscount { get; set; }
        public double ItemDiscount2 { get; set; }
        public string DiscountTypeChar{get{ return CalrenorOther.GetEnumDescription<EDiscountType>(DiscountType);}}
        public string DiscountTitle { get { return PackOrUnitDiscount + DiscountTypeChar;}}
        public double PackOrUnitDiscount{
            // For per-quantity discounts on a packed row, the value is shown per pack and stored
            // per unit. A 0.5 unit discount with a 12-unit pack shows as 6, and setting 6 stores
            // 0.5.
            get{ return Packing != null && DiscountType == EDiscountType.Qty ? ItemDiscount * Packing.Qty : ItemDiscount; }
            set { if (Packing != null && DiscountType == EDiscountType.Qty ){ ItemDiscount = value / Packing.Qty;} else { ItemDiscount = value;}; calcQty(); }
        }
        /// <summary>
        /// The Amount type is a fixed sum. P is a percent of InputQty times UnitAmount. F values
        /// the free quantity, times the pack size when packed, at UnitAmount. Any other type
        /// multiplies InputQty by ItemDiscount and rounds to a whole number away from zero.
        /// </summary>
        private double rowDiscountAmount {
            get {
                if(DiscountType == EDiscountType.Amount){
                    discountAmount = ItemDiscount;
                }else if(DiscountType == EDiscountType.P){
                    discountAmount = System.Math.Round(InputQty * UnitAmount * ItemDiscount / 100, CKernelMgr.Instance().CurrencyDecimalDigits);
                }else if(DiscountType == EDiscountType.F){
                    discountAmount = System.Math.Round(((ItemDiscount * Packing?.Qty) ?? ItemDiscount) * UnitAmount, CKernelMgr.Instance().CurrencyDecimalDigits); //تخفیف کالا برحسب یک کارتن
                }else{
                     discountAmount = System.Math.Round(InputQty * ItemDiscount, MidpointRounding.AwayFromZero);  //تخفیف کالا برحسب تعدادی از کالای پایه یا دوم
                }
                return discountAmount;
            }
        }
        /// <summary>
        /// Adds the second discount to the row discount. A set value lasts only until the next read
        /// recomputes it.
        /// </summary>
        public double DiscountAmount { get {return discountAmount = rowDiscountAmount + ItemDiscount2;} set { discountAmount = value; } }

        //مبلغ پس از تخفیف سطر و غیر مشمول مالیات و عوارض
        public double RowAmount {
            get{
                return PureAmount - rowDiscountAmount;
            } 
            set{
                // Back-solves UnitAmount from a target row total and leaves it unchanged when
                // InputQty is not positive.
                if(InputQty > 0){
                    if(ItemDiscount <= 0){
                        // With no discount the price is the total over the quantity, divided in
                        // decimal.
                        UnitAmount = System.Convert.ToDouble((decimal)value / (decimal)InputQty);
                    }else{
                        switch(DiscountType){
                            case EDiscountType.P1:
                                
                                break;
                            case EDiscountType.P:
                                // Undoes the percent: a total of 90 for 10 units at 10% gives 90 /
                                // 9 = 10.
                                UnitAmount = value / (InputQty * (100 - ItemDiscount) / 100); 
                                break;
                            case EDiscountType.Amount:
                                // The discount here does not depend on UnitAmount, so adding it
                                // back is exact. A total of 95 with discount 5 over 10 units gives
                                // 10.
                                UnitAmount = (value + rowDiscountAmount) / InputQty;
                                break;
                            case EDiscountType.Qty://بر حسب پایه
                                UnitAmount = (value + rowDiscountAmount) / InputQty;
                                break;
                            case EDiscountType.F:
                                // Without packing mode the getter prices the free units into the
                                // quantity and removes them again, so the same quantity is used
                                // here. In packing mode it divides by the paid quantity, which is
                                // InputQty minus the free units.
                                if(!CGoodMgr.Instance().UsePacking)
                                    UnitAmount = value / (InputQty + ItemDiscount - ((ItemDiscount * Packing?.Qty) ?? ItemDiscount));
                                else{
                                    if(Packing == null)
                                        UnitAmount = value / (InputQty - ItemDiscount);
                                    else
                                        UnitAmount = value / (InputQty - ItemDiscount * Packing.Qty);
                                }
                                break;
                        }
                    }
                }
            }
        }
        public double UnitDiscountAmount{ 
            // Spreads DiscountAmount over InputQty, rounded to DecimalDigits. The result is 0 when
            // InputQty is not positive.
            get{ return InputQty > 0 ? System.Math.Round(DiscountAmount / InputQty, CKernelMgr.Instance().DecimalDigits) : 0;}
        }
        public virtual double Amount{
            // The setter adds ItemDiscount2 back and goes through the RowAmount setter. Setting 80
            // with ItemDiscount2 10 asks for a RowAmount of 90.
            get{ return RowAmount - ItemDiscount2; } //پس از تخفیف سطر
            set{ RowAmount = value + ItemDiscount2;}
        }
        double IGoodDocRefItem.Amount{
            get{
                // Exposes PureAmount, the amount before any discount, converted to base currency
                // like UnitAmount.
                return PurchaseDoc.IsBaseCurrency() || !CKernelMgr.Instance().UseMultiCurrency ? PureAmount : PureAmount * PurchaseDoc.CurrentCurrencyRate;
            }
            set{
                if(PurchaseDoc.IsBaseCurrency() 
                || !CKernelMgr.Instance().UseMultiCurrency
                || PurchaseDoc.CurrentCurrencyRate == 0    
                ) {
                    PureAmount = value;
                } else { 
                    PureAmount = value / PurchaseDoc.CurrentCurrencyRate;
                }
                if(InputQty != 0){
                    // Reads the backing field because the PureAmount getter would recompute the
                    // total from the old UnitAmount and discard the assigned value.
                    UnitAmount = pureAmount / InputQty;
                }
            }
        }
        public double SaleUnitPrice { get; set; }

        //سایر
        public string Dsc { get; set; }

        public virtual string ErrorHint{get{return null;}}


        //مالیات و عوارض
        public bool HasTax{ get { return Good?.HasTax ?? false; } }
        public double TaxAmount { get; set; }
        public double TollAmount { get; set; }
        public double TaxAndTollAmount { get { return TaxAmount + TollAmount;}}
        public double AmountWithTax { get { return Amount + TaxAndTollAmount; } }
        /// <summary>
        /// Rates are looked up by the document's TaxEffectiveDate and the good's tax group. An
        /// empty group is used when there is no good or the good has no tax.
        /// </summary>
        public virtual double TaxAndTollPercent{get { return CTaxTollRate.GetTaxAndTollPercent(this.PurchaseDoc.TaxEffectiveDate, Good?.HasTax ?? false ? this.Good.TaxRateGroup : ""); }}
        public virtual double TaxPercent { get { return CTaxTollRate.GetTaxPercent(this.PurchaseDoc.TaxEffectiveDate, Good?.HasTax ?? false ? this.Good.TaxRateGroup: "");}}
        public virtual double TollPercent { get { return CTaxTollRate.GetTollPercent(this.PurchaseDoc.TaxEffectiveDate, Good?.HasTax ?? false ? this.Good.TaxRateGroup: "");}}

        //محاسبات  
        public void calcQty(){
            if(Unit != null && Good != null){
                if(CGoodMgr.Instance().UseSecondaryUnit){
                    PackCount = 0;
                    if(Unit.ID == Good.Unit.ID){
                        Qty = InputQty + (DiscountType == EDiscountType.F ? ItemDiscount : 0);
                    }else if(Good.SecondaryUnit != null && Unit.ID == Good.SecondaryUnit.ID){
                        _ = Convert.ToDouble(CKernelMgr.HandleBizCustomization.Handle(PurchaseDoc, "PurchaseDocItem.CalcQty", null) ?? 0);
                        Qty = (DiscountType == EDiscountType.F ? InputQty + ItemDiscount : InputQty) / Good.UnitRatio;
                    }
                }else if(CGoodMgr.Instance().UsePacking){
                    Unit = Good.Unit;
                    if(Packing == null){
                        Qty = DiscountType == EDiscountType.F ? PackCount + ItemDiscount : PackCount;
                    }else{
                        Qty = (DiscountType == EDiscountType.F ? PackCount + ItemDiscount : PackCount) * Packing.Qty;
                    }
                    InputQty = Qty;
                }else{
                    PackCount = 0;
                    Qty = DiscountType == EDiscountType.F ? InputQty + ItemDiscount : InputQty;
                }
            }
            Weight = CalcWeight();
        }
        public virtual double CalcVolume(){
            return this.Volume;
        }
        /// <summary>
        /// The good's weight is scaled by Volume when CalcVolume gives a nonzero value. Otherwise
        /// the good's weight is used unscaled.
        /// </summary>
        public virtual double CalcWeight(){
            if(Good == null) return 0;
            Volume = CalcVolume();
            if(Volume != 0)
                return this.Good.Weight * Volume;
            else
                return this.Good.Weight;
        }

        /// <summary>
        /// Copies values and shared references, but not PurchaseDoc, RowNo, ItemDiscount2 or tax
        /// amounts. The closing calcQty may re-derive the copied Qty under the current mode.
        /// </summary>
        public virtual void CopyTo(CPurchaseDocItem dstItem){
            dstItem.Good = this.Good;
            dstItem.Batch = this.Batch;
            dstItem.Unit = this.Unit;
            dstItem.Qty = this.Qty;
            dstItem.InputQty = this.InputQty;
            dstItem.Packing = this.Packing;
            dstItem.PackCount = this.PackCount;
            dstItem.Volume = this.Volume;
            dstItem.Weight = this.Weight;
            dstItem.UnitAmount = this.UnitAmount;
            dstItem.SaleUnitPrice = this.SaleUnitPrice;
            dstItem.ItemDiscount = this.ItemDiscount;
            dstItem.DiscountType = this.DiscountType;
            dstItem.Dsc = this.Dsc;
            dstItem.SubSb = this.SubSb;
            dstItem.Center = this.Center;
            dstItem.Project = this.Project;
            dstItem.calcQty();
        }
        public virtual void Validate(DBSession dbs){
            // Checks run in order and the first failure throws with a translated message.
            if (Good==null){
                throw new Exception("كالا وارد نشده است".Translate());
            }else if (this.Unit == null){
                throw new Exception("واحد كالا وارد نشده است".Translate());
            }else if (this.Qty == 0 || this.InputQty == 0){
                throw new Exception("مقدار كالا صحيح نيست".Translate());
            }else if (this.PurchaseDoc.UseUnitAmount && this.UnitAmount == 0){
                throw new Exception("بهاي واحد كالاي ".Translate()+Good.Name+" صحيح نيست".Translate());
            }else if(DiscountType == EDiscountType.P && (ItemDiscount > 100 || ItemDiscount < 0 )){
                throw new Exception("درصد تخفيف كالا {0} صحيح نيست".Translate("\"" + GoodName+"\""));
            }
            // Only purchase invoices are checked, and only when accounting settings apply. The row
            // must then pick a SubSb if the good's account reports HasSubSb.
            if(this.PurchaseDoc is CPurchaseInvoiceBase && SubSb == null && CPurchaseMgr.HasPurchaseDocGenld && CPurchaseMgr.Instance().ShowPurchaseDocItemAccounts && !AppConfig.Instance().UseChabok){
                if(GoodAccount(dbs)?.HasSubSb ?? false)
                    throw new Exception("تفصيلي {0} انتخاب نشده است!".Translate(this.LogDescription));
            }
        }
        public virtual void Validate(){
            // Opens a session for the overload above and always closes it.
            var ses = new DBSession(false, true);
            try{
                Validate(ses);
            }finally{
                ses.Close();
            }
        }

        /// <summary>
        /// Uses Good.Name and Unit.Name directly and formats numbers with the invariant culture.
        /// Packed rows show the pack count and packing name instead of the quantity and unit.
        /// </summary>
        public override string LogDescription { get { return "سطر ".Translate()+this.RowNo+" "+ this.Good.Name + " " + (this.Packing==null ? this.InputQty.ToString(CultureInfo.InvariantCulture) + " " + Unit.Name : this.PackCount.ToString(CultureInfo.InvariantCulture) + " " + this.PackingName) + " مبلغ ".Translate()+this.Amount.ToString(CultureInfo.InvariantCulture);}}
        public override string FullLogDescription { get { return this.PurchaseDoc.FullLogDescription + " » " + this.LogDescription; } }

        public CSubSb SubSb { get; set; }
        /// <summary>
        /// Each ID setter loads its entity by ID; the code-text setters parse the text with Val64
        /// and look the entity up by code.
        /// </summary>
        public int SubSbID { get{ return SubSb?.ID ?? 0; } set { SubSb = Get<CSubSb>(value); }}
        public string SubSbCodeText { get{ return SubSb?.Code+""  ?? "";} set{ SubSb = CSubSb.GetByCode(value.Val64(), false); } }
        public long SubSbCode { get { return SubSb?.Code ?? 0;}}
        public string SubSbName { get { return SubSb?.Name ?? "";}}
        public CCenter Center { get; set; }
        public int CenterID { get{ return Center?.ID ?? 0; } set { Center = Get<CCenter>(value); }}
        public string CenterCodeText { get{ return Center?.Code+""  ?? "";} set{ Center = CCenter.GetByCode(value.Val64(), false); } }
        public long CenterCode { get { return Center?.Code ?? 0;}}
        public string CenterName { get { return Center?.Name ?? "";}}
        public CProject Project { get; set; }
        public int ProjectID { get{ return Project?.ID ?? 0; } set { Project = Get<CProject>(value); }}
        public string ProjectCodeText { get{ return Project?.Code+""  ?? "";} set{ Project = CProject.GetByCode(value.Val64(), false); } }
        public long ProjectCode { get { return Project?.Code ?? 0;}}
        public string ProjectName { get { return Project?.Name ?? "";}}
    }
}//Solvorio.Purchase
