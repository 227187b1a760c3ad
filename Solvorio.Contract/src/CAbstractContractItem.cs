/*
 * Represents one goods row of a contract and derives its amounts from the good, unit, packing,
 * quantities, price, discounts, insurance, tax and toll. Setting Good, Unit, Packing, InputQty or
 * PackCount calls calcQty, which syncs Qty to InputQty and refreshes weight. Amount is InputQty
 * times UnitAmount minus DiscountAmount, and CalcTotalTaxAmount derives tax and toll from it, so
 * it must run after price, quantity and discount are set. Descriptive members read through
 * ParentDoc, which must be set before they are used.
 */
using System;
using System.Globalization;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Sale;
using Solvorio.Resource;
using System.Data;

namespace Solvorio.Contract {
  public abstract class CAbstractContractItem: CPersistable, IGoodDocRefItem {

    private CAbstractContract parentDoc;
    /// <summary>
    /// Null when the parent contract does not also implement IGoodDocRef.
    /// </summary>
    IGoodDocRef IGoodDocRefItem.Doc { get { return ParentDoc as IGoodDocRef; } }
    public virtual CAbstractContract ParentDoc {
      get { return parentDoc; }
      set { parentDoc = value; }
    }

    public virtual int DocNo {
      get { return ParentDoc.DocNo; }
      set { }
    }

    public string DocDate {
      get { return ParentDoc.DocDate; }
    }

    public string DocDescription {
      get { return ParentDoc.DocTypeTitle + " " + DocNo; }
    }

    public int RowNo { get; set; }

    IGood good;

    public IGood Good {
      get { return good; }
      set {
        good = value;
        calcQty();
      }
    }

    /// <summary>
    /// The setter parses the text as a 64-bit integer, so non-numeric text makes Convert.ToInt64
    /// throw. It looks the good up by code through the sale manager's factory and copies the good's
    /// default unit. It then recomputes tax, which reads ParentDoc.
    /// </summary>
    public virtual string GoodCodeText {
      get {
        return Good?.Code.ToString()??"";
      }
      set {
        this.Good = CSaleMgr.GoodFactory.GetBiz("{0}.Code=" +
          Convert.ToInt64(value).ToString());
        if (this.Good != null)
          Unit = Good.Unit;
        CalcTotalTaxAmount();
      }
    }

    public virtual string GoodName {
      get {
        return Good?.Name ?? "";
      }
    }

    public virtual string GoodCodeName {
      get {
        return Good?.CodeName ?? "";
      }
    }
    public string GoodComments {
      get {
        return Good?.Comments ?? "";
      }
    }
    /// <summary>
    /// The description is appended after a dash only when it is not empty, e.g. "Bolt" and "M8"
    /// give "Bolt - M8".
    /// </summary>
    public virtual string GoodNameDsc {
      get {
        return GoodName + ( CalrenorOther.Empty(Dsc) ? "" : " - " + Dsc);
      }
    }
    public virtual string GoodNameComments {
      get {
        return GoodName + (CalrenorOther.Empty(GoodComments) ? "" : CalrenorOther.newline + GoodComments);
      }
    }
    public virtual string GoodNameDscComments {
      get {
        return GoodNameDsc + (CalrenorOther.Empty(GoodComments) ? "" : CalrenorOther.newline + GoodComments);
      }
    }
    CGoodUnit unit = null;

    public CGoodUnit Unit {
      get { return unit; }
      set {
        unit = value;
        calcQty();
      }
    }
    public int UnitID {
      get {
        return Unit==null?0:Unit.ID; 
      }
      set {
        Unit = ((CGoodUnit)Get(typeof(CGoodUnit), value));
      }
    }

    public string UnitName {
      get {
        if (Unit != null)
          return Unit.Name;
        else
          return "";
      }
    }

    /// <summary>
    /// Qty's setter does not trigger calcQty, unlike InputQty's; calcQty copies InputQty into Qty
    /// once Good and Unit are both set.
    /// </summary>
    double qty;
    public double Qty {
      get { return qty; }
      set { qty = value; }
    }
    double inputQty;
    public double InputQty {
      get { return inputQty; }
      set {
        inputQty = value;
        calcQty();
      }
    }

    public string InputQtyUnitTitle {
      get {
        return CalrenorOther.fnts(InputQty, CKernelMgr.Instance().QtyDecimalDigits) + " " + UnitName;
      }
    }
    /// <summary>
    /// Scales UnitAmount by InputQty / Qty, returning 0 when Qty is zero; e.g. 50 * (4 / 2) = 100.
    /// </summary>
    public double QtyUnitAmount {
      get {
        if (Qty == 0)
          return 0;
        else
          return UnitAmount * (InputQty / Qty);
      }
    }
    CPacking packing = null;

    public CPacking Packing {
      get { return packing; }
      set {
        packing = value;
        calcQty();
      }
    }

    public int PackingID {
      get {
        if (Packing == null)
          return 0;
        else
          return Packing.ID;
      }
      set {
        Packing = ((CPacking)Get(typeof(CPacking), value));
      }
    }

    public string PackingName {
      get {
        if (Packing != null)
          return Packing.Name;
        else
          return "";
      }
    }

    public int UnitOrPackingID {
      get {
        if (packing != null)
          return packing.ID;
        else
          if (unit != null)
            return unit.ID;
          else
          return 0;
      }
      set {
        Packing = ((CPacking)Get(typeof(CPacking), value));
      }
    }



    public double PackCountForPrint {
      get {
        if (packing != null)
          return PackCount;
        else
          return 0;
      }
    }
    
    double packCount;
    public double PackCount {
      get { return packCount; }
      set {
        packCount = value;
        calcQty();
      }
    }
    

    double volume;
    public double Volume {
      get { return volume; }
      set { volume = value; }
    }
    double weight;
    public double Weight {
      get { return weight; }
      set { weight = value; }
    }
    
    /// <summary>
    /// Rounded to a whole number, midpoint away from zero: weight 2.5 times qty 3 is 7.5, giving 8.
    /// </summary>
    public double TotalWeight { 
      get{ return Math.Round(weight*qty, MidpointRounding.AwayFromZero); }
    } 

    double unitAmount;

    public virtual double UnitAmount {
      get { return unitAmount; }
      set { unitAmount = value; }
    }

    public double GetAverageDerivedUnitAmount(string excludeDocType) {
      return UnitAmount;
    }
    public double PureAmount {
      get {
        return Math.Round(InputQty * UnitAmount, CKernelMgr.Instance().CurrencyDecimalDigits);
      }
    }

    private EDiscountType discountType;
    public EDiscountType DiscountType {
      get { return discountType; }
      set { discountType = value; }
    }

    public double ItemDiscount { get; set; }
    public double ItemDiscount2 { get; set; }
    /// <summary>
    /// The setter maps any text other than "%" or "$" to Zero.
    /// </summary>
    public string DiscountTypeChar {
      get {
        switch (DiscountType) {
          case EDiscountType.Percent:
            return "%";
          case EDiscountType.Value:
            return "$";
          default:
            return "#";
        }
      }
      set {
        DiscountType =
          value=="%"?EDiscountType.Percent:
          value=="$"?EDiscountType.Value:
          EDiscountType.Zero;
      }
    }
    /// <summary>
    /// Value type takes ItemDiscount as a row total. Percent takes that percent of InputQty *
    /// UnitAmount, e.g. 10 on 3 units at 200 gives 60. Any other type treats ItemDiscount as a
    /// per-unit amount, e.g. 5 on 3 units gives 15. Percent and the per-unit case are rounded to
    /// whole numbers.
    /// </summary>
    public double rowDiscountAmount {
      get {
        if (DiscountType == EDiscountType.Value)
          return ItemDiscount;
        else
          if (DiscountType == EDiscountType.Percent)
          return Math.Round(InputQty * UnitAmount * ItemDiscount / 100, MidpointRounding.AwayFromZero);
        else
          return Math.Round(InputQty * ItemDiscount, MidpointRounding.AwayFromZero);
      }
    }

    double discountAmount;
    /// <summary>
    /// Each read recomputes rowDiscountAmount plus ItemDiscount2 into the field, so a value
    /// assigned through the setter is overwritten on the next read.
    /// </summary>
    public double DiscountAmount {
      get {
        discountAmount = rowDiscountAmount + ItemDiscount2;
        return discountAmount;
      }
      set { discountAmount = value; }
    }

    /// <summary>
    /// Value and Zero types return ItemDiscount unchanged; Percent returns that percent of
    /// UnitAmount rounded to a whole number.
    /// </summary>
    public double UnitDiscountAmount {
      get {
        if (DiscountType == EDiscountType.Value || DiscountType==EDiscountType.Zero)
          return ItemDiscount;
        else
          return Math.Round(UnitAmount * ItemDiscount / 100, MidpointRounding.AwayFromZero);
      }
    }

    /// <summary>
    /// E.g. 5 percent of a PureAmount of 1234 is 61.7, which rounds to 62.
    /// </summary>
    public double InsureAmount {
      get {
        return Math.Round(insurePercent * PureAmount / 100, MidpointRounding.AwayFromZero);
      }
    }

    double insurePercent;
    public double InsurePercent {
      get { return insurePercent; }
      set { insurePercent = value; }
    }

    /// <summary>
    /// Reflects the last CalcTotalTaxAmount result or values assigned directly.
    /// </summary>
    public bool HasTax {
      get { return TaxAndtollAmount > 0; }
    }


    public string HasTaxText {
      get {
        if (HasTax)
          return "*";
        else
          return "";
      }
    }

    double taxAmount;
    public double TaxAmount {
      get { return taxAmount; }
      set { taxAmount = value; }
    }
    double tollAmount;
    public double TollAmount {
      get { return tollAmount; }
      set { tollAmount = value; }
    }
    public double TaxAndtollAmount {
      get { return TaxAmount + TollAmount; }
    }
    public double AmountWithTax {
      get { return Amount + TaxAndtollAmount; }
    }
    public double AmountWithInsure {
      get { return Amount - InsureAmount; }
    }

    /// <summary>
    /// E.g. 3 units at 200 with a 60 discount gives 540, rounded to the currency decimal digits.
    /// </summary>
    public virtual double Amount {
      get {
        return Math.Round(InputQty * UnitAmount - DiscountAmount, CKernelMgr.Instance().CurrencyDecimalDigits);
      }
    }

    string dsc;
    public string Dsc {
      get { return dsc; }
      set { dsc = value; }
    }
    public virtual string ErrorHint {
      get { return null; }
    }

    /// <summary>
    /// Qty is reset to InputQty only when both Unit and Good are set, and the packing count to zero
    /// then too when there is no packing. Weight is recalculated in every case.
    /// </summary>
    public void calcQty() {
      if (Unit != null && Good != null) {
        if (Packing == null)
          packCount = 0;
        // Qty's setter does not call calcQty, so this assignment does not recurse.
        Qty = InputQty;
      }
      weight = CalcWeight();
    }
    public virtual double CalcVolume() {
      return volume;
    }

    /// <summary>
    /// With volume 0 the plain good weight is used; otherwise good weight times volume, e.g. 2 * 3
    /// = 6. The volume from CalcVolume is stored first.
    /// </summary>
    public virtual double CalcWeight() {
      if (good == null)
        return 0;
      else {
        volume=CalcVolume();
        if (volume != 0)
          return good.Weight * volume;
        else
          return good.Weight;
      }
    }
    
    /// <summary>
    /// Tax and toll are cleared unless the parent document and the good are both taxable. Otherwise
    /// each is Amount times its percent, passed through CalrenorTruncate with DecimalDigits for
    /// base-currency documents or CurrencyDecimalDigits otherwise.
    /// </summary>
    public virtual void CalcTotalTaxAmount() {
      if (!ParentDoc.HasTax ||
        Good == null ||
        !Good.HasTax) {
        TaxAmount = 0;
        TollAmount = 0;
      } else {
        this.TaxAmount =
          (Amount * TaxPercent / 100).CalrenorTruncate(
            ParentDoc.IsBaseCurrency() ?
            CKernelMgr.Instance().DecimalDigits :
            CKernelMgr.Instance().CurrencyDecimalDigits);
        this.TollAmount =
          (Amount * TollPercent / 100).CalrenorTruncate(
            ParentDoc.IsBaseCurrency() ?
            CKernelMgr.Instance().DecimalDigits :
            CKernelMgr.Instance().CurrencyDecimalDigits);
      }
    }
    /// <summary>
    /// Rate depends on the document date and the good's tax rate group, with an empty group when
    /// the good is not taxable; Good must be set.
    /// </summary>
    public virtual double TaxPercent {
      get {
        return CTaxTollRate.GetTaxPercent(DocDate, Good.HasTax ? Good.TaxRateGroup : "");
      }
    }
    public virtual double TollPercent {
      get {
        return CTaxTollRate.GetTollPercent(DocDate, Good.HasTax ? Good.TaxRateGroup : "");
      }
    }

    /// <summary>
    /// ParentDoc, RowNo, ItemDiscount2 and Batch are not copied. Setting InputQty triggers calcQty
    /// on the destination, which can overwrite the Qty copied just before. Weight is copied after
    /// the last calcQty call, so it keeps the source value.
    /// </summary>
    public virtual void CopyTo(CAbstractContractItem DstItem) {
      DstItem.Good = this.Good;
      DstItem.Unit = this.Unit;
      DstItem.Qty = this.Qty;
      DstItem.InputQty = this.InputQty;
      DstItem.Packing = this.Packing;
      DstItem.PackCount = this.PackCount;
      DstItem.Volume = this.Volume;
      DstItem.Weight = this.Weight;
      DstItem.UnitAmount = this.UnitAmount;
      DstItem.ItemDiscount = this.ItemDiscount;
      DstItem.DiscountType = this.DiscountType;
      DstItem.InsurePercent = this.InsurePercent;
      DstItem.TaxAmount = this.TaxAmount;
      DstItem.TollAmount = this.TollAmount;
      DstItem.Dsc = this.Dsc;
    }

    /// <summary>
    /// Each failed check throws a plain Exception whose message comes from the resource manager.
    /// </summary>
    public virtual void Validate() {
      if (this.Good == null)
        throw new Exception(ResourceMgr.Instance().GetString("کالا وارد نشده است"));
      if (this.Unit == null)
        throw new Exception(ResourceMgr.Instance().GetString("واحد كالا وارد نشده است"));
      if (this.UnitAmount == 0)
        throw new Exception(ResourceMgr.Instance().GetString("بهاي واحد كالاي ") + this.Good.Name +
          ResourceMgr.Instance().GetString(" صحيح نيست"));
      if (this.InsurePercent < 0 || this.InsurePercent > 100)
        throw new Exception(ResourceMgr.Instance().GetString("محدوده درصد بيمه صحيح نيست"));
      if (DiscountType == EDiscountType.Percent)
        if (this.ItemDiscount < 0 || this.ItemDiscount > 100)
          throw new Exception(ResourceMgr.Instance().GetString("محدوده درصد تخفيف کالا صحيح نيست"));
    }

    /// <summary>
    /// Good must be set, and Unit too when there is no packing; numbers use the invariant culture.
    /// </summary>
    public override string LogDescription {
      get {
        return "سطر " + RowNo +
          " " + Good.Name + " " +
          (Packing == null ? InputQty.ToString(CultureInfo.InvariantCulture) + " " + Unit.Name
            : PackCount.ToString(CultureInfo.InvariantCulture) + " " + PackingName);
      }
    }

    public override string FullLogDescription {
      get {
        return ParentDoc.FullLogDescription + " » " + LogDescription;
      }
    }

    //---  interface IGoodDocRefItem  ---//

    public CBatch Batch { get; set; }
    /// <summary>
    /// Setting back-derives the unit price as value / InputQty through a decimal conversion, or 0
    /// when InputQty is 0, e.g. 540 over 3 units gives 180.
    /// </summary>
    double IGoodDocRefItem.Amount {
      get { return Amount; }
      set { this.unitAmount = (double)(decimal)(InputQty == 0 ? 0 : value / InputQty); }
    }
    /// <summary>
    /// Account and SubSb are not kept on the row: getters return null and assignments are ignored.
    /// </summary>
    public CAccount Account {
      get { return null; }
      set { }
    }

    public CSubSb SubSb {
      get { return null; }
      set { }
    }

    public string DocTypeTitle {
      get {
        return ParentDoc.DocTypeTitle;
      }
    }
    public string DocStatusTitle {
      get { return ParentDoc.DocStatusTitle; }
    }

  } //CAbstractContractItem
}
