/*
 * Defines the data shapes for purchase documents. An import-row DTO holds raw text values next to
 * their resolved entity references. Two tax-book invoice subclasses delete an attached inventory
 * document before the base delete runs. A list proxy derives display and amount values from stored
 * fields. Enums carry display descriptions, and interfaces describe the document-type factory, the
 * document view and purchase goods.
 */
using System;

namespace Solvorio.Purchase
{
    /// <summary>
    /// Each raw text column sits beside its resolved entity (VendorName and Vendor, GoodName and
    /// Good, PlaceName and Place), so a row keeps what was read even when resolution fails. Qty and
    /// DiscAmount stay strings and must be parsed before use.
    /// </summary>
    public class PurchaseDocExcelITemDto
    {
        public int RowIndex { get; set; }
        public string DocDate { get; set; }
        public int DocNo { get; set; }
        public string VendorName { get; set; }
        public Person.CPerson Vendor { get; set; }
        public string SSN { get; set; }
        public double Amount { get; set; }
        public string GoodName { get; set; }
        public Good.CGood Good { get; set; }
        public string Qty { get; set; }
        public string TaxID { get; set; }
        public Kernel.CProject Project { get; set; }
        public string ProjectName { get; set; }
        public Kernel.CCenter Center { get; set; }
        public string CenterName { get; set; }
        public string UnitOrPackingName { get; set; }
        /// <summary>
        /// Typed as object, so callers must cast it to whatever unit or packing entity was
        /// resolved.
        /// </summary>
        public object UnitOrPacking { get; set; }
        public string PlaceName { get; set; }
        public Kernel.CPlace Place { get; set; }
        public string ReleaseDate { get; set; }
        public string Comment { get; set; }
        public string DiscAmount { get; set; }
        public string HasTax { get; set; }
        public string ItemDsc { get; set; }
        public string SaleInvoiceNo { get; set; }
        public string SaleInvoiceDocDate { get; set; }
    }
    public class CTaxBookPurchaseInvoice : CPurchaseInvoice
    {
        public override void OnLoad(NHibernate.ISession s, object id)
        {
            base.OnLoad(s, id);
        }
        /// <summary>
        /// The attached inventory document is deleted first, and the base veto result is returned
        /// unchanged. The null-conditional call skips invoices that have no inventory document.
        /// </summary>
        public override NHibernate.Classic.LifecycleVeto OnDelete(NHibernate.ISession s)
        {
            InvDoc?.Delete(s);
            return base.OnDelete(s);
        }
        /// <summary>
        /// The private setter means only this class can assign the inventory document that OnDelete
        /// removes.
        /// </summary>
        public Inventory.CInvDoc InvDoc { get; private set; }
        /// <summary>
        /// Forced to false for this invoice kind, whatever the base class would report.
        /// </summary>
        public override bool OnChangeStatusControlRefDoc => false;
    }
    public class CTaxBookPurchaseRejectInvoice : CPurchaseRejectInvoice
    {
        public override void OnLoad(NHibernate.ISession s, object id)
        {
            base.OnLoad(s, id);
        }
        public override NHibernate.Classic.LifecycleVeto OnDelete(NHibernate.ISession s)
        {
            // Deletes the attached inventory document the same way the tax-book purchase invoice
            // does, before the base delete.
            InvDoc?.Delete(s);
            return base.OnDelete(s);
        }
        public Inventory.CInvDoc InvDoc { get; private set; }
        public override bool OnChangeStatusControlRefDoc => false;
    }
    public class PurchaseDocProxy : Kernel.GenericDocProxy
    {
        public string SaleInvoiceNo { get; set; }
        public string SaleInvoiceDate { get; set; }
        public string VendorName { get; set; }
        public string VendorCity { get; set; }
        public string VendorAddress { get; set; }
        public string PurchaseAgentName { get; set; }
        public string RefDocDate { get; set; }
        /// <summary>
        /// A RefDocNo of 0 means there is no reference and shows as "-". Any other value is shown
        /// as its number, so 125 gives "125".
        /// </summary>
        public String RefDocNoTitle
        {
            get
            {
                if (RefDocNo != 0)
                    return RefDocNo + "";
                return "-";
            }
        }
        public double Amount { get; set; }
        public double TaxAndTollAmount { get; set; }
        public double PurchaseDocAmount { get; set; }
        public double CreditPayable { get; set; }
        public double Paid { get; set; }
        /// <summary>
        /// Computed on each read and not stored. For example, 1000 payable and 400 paid gives 600,
        /// and overpayment gives a negative value.
        /// </summary>
        public double Remain => CreditPayable - Paid;
        public double TotalQty { get; set; }
        public double TotalWeight { get; set; }
        public override decimal Vald0 { get; set; }
        public override decimal Vald1 { get; set; }
        public override string Vals0 { get; set; }
        public int DerivedPurchaseOrderCount { get; set; }
        public int DerivedPurchaseInvoiceCount { get; set; }
        public int DerivedRejectInvoiceCount { get; set; }
        public long VendorSubSbCode { get; set; }
        public long PlaceCode { get; set; }
        public long CenterCode { get; set; }
        public long ProjectCode { get; set; }
        public string ItemRowNo { get; set; }
        public string ItemGoodName { get; set; }
        public double ItemWeight { get; set; }
        public double ItemInputQty { get; set; }
        public double ItemPackCount { get; set; }
        public double ItemPackingQty { get; set; }
        /// <summary>
        /// A non-empty packing name means the item was entered in packs, so the pack count is used
        /// instead of the input quantity.
        /// </summary>
        public double ItemInputQtyOrPackCount
        {
            get
            {
                if (!Common.CalrenorOther.Empty(ItemPackingName))
                {
                    return ItemPackCount;
                }
                return ItemInputQty;
            }
        }
        public double ItemUnitAmount { get; set; }
        public double ItemDiscountAmount { get; set; }
        /// <summary>
        /// The multiplier is 1 when ItemPackingQty is zero or negative. For example, unit 50 × 3
        /// packs × 12 per pack gives 1800, and unit 50 × 7 with a packing quantity of 0 gives 350.
        /// ItemDiscountAmount is not used in this product.
        /// </summary>
        public double ItemAmount => ItemUnitAmount 
            * ItemInputQtyOrPackCount 
            * (ItemPackingQty > 0 ? ItemPackingQty : 1);
        public string ItemUnitName { get; set; }
        public string ItemPackingName { get; set; }
        /// <summary>
        /// Uses the same packing-name test as ItemInputQtyOrPackCount, so the shown unit name
        /// always matches the chosen quantity.
        /// </summary>
        public string ItemUnitOrPackingName
        {
            get
            {
                if(!Common.CalrenorOther.Empty(ItemPackingName))
                {
                    return ItemPackingName;
                }
                return ItemUnitName;
            }
        }
        public string ItemDsc { get; set; }
    }
    public class PurchaseReqProxy : Inventory.InvReqProxy
    {
        public String PurchaseAgentName { get; set; }
        public Int64 DerivedPurchaseInquiryCount { get; set; }
        public Int64 DerivedPurchaseOrderCount { get; set; }
        public Int64 DerivedPurchaseInvoiceCount { get; set; }
    }
    /// <summary>
    /// The Description attribute on each member supplies its display text.
    /// </summary>
    public enum EPurchaseApxType
    {
        [System.ComponentModel.Description("ثابت")]
        Fixed,
        [System.ComponentModel.Description("ويرايشي")]
        Variable,
        [System.ComponentModel.Description("درصدي")]
        Percental,
    }
    /// <summary>
    /// The values are 1, 2 and 4 rather than consecutive numbers.
    /// </summary>
    public enum EPurchaseReqComplimentStatus
    {
        [System.ComponentModel.Description("منتظر اقدام")]
        Waiting = 1,
        [System.ComponentModel.Description("اقدام شده")]
        Done = 2,
        [System.ComponentModel.Description("مختومه")]
        Closed = 4
    }
    /// <summary>
    /// Numbered 1 to 4 in season order.
    /// </summary>
    public enum ESeason
    {
        [System.ComponentModel.Description("بهار")]
        Spring = 1,
        [System.ComponentModel.Description("تابستان")]
        Summer = 2,
        [System.ComponentModel.Description("پاييز")]
        Fall = 3,
        [System.ComponentModel.Description("زمستان")]
        Winter = 4
    }
    /// <summary>
    /// Supplies the concrete runtime Type for each purchase document kind, plus registration hooks
    /// and review configuration. This lets shared code create documents without naming their
    /// classes.
    /// </summary>
    public interface IPurchaseDocTypeFactory
    {
        Type PurchaseReqCompliment { get;  }
        Type PurchaseInquiryType { get; }
        Type PurchaseOrderType { get; }
        Type PurchaseInvoiceType { get; }
        Type PurchaseRejectInvoiceType { get; }
        Type PurchaseDocItemType { get; }
        void RegisterDocInfos();
        void RegisterGoodDocRefInfos();
        /// <summary>
        /// The factory argument is optional and defaults to null.
        /// </summary>
        Tree.ReviewInfo ConfigReview(string reviewName, Tree.ITreeFactory factory = null);
    }
    public interface IPurchaseDocView
    {
        void New();
        Kernel.IPerson Vendor { get; set; }
    }
    public interface IPurchaseGood:Good.IGood
    {
        Kernel.CAccount PurchaseAccount { get; set; }
        Kernel.CAccount PurchaseRejectAccount { get; set; }
    }
    /// <summary>
    /// Adds purchase and purchase-reject accounts and tax flags to the generic good node.
    /// </summary>
    public interface IPurchaseGoodNode:Good.IGoodNode
    {
        Kernel.CAccount PurchaseAccount { get; set; }
        Kernel.CAccount PurchaseRejectAccount { get; set; }
        bool HasTax { get; set; }
        bool GoodContainName { get; set; }
    }
    /// <summary>
    /// Combines the purchase node members with the good-leaf contract. BizRef links the leaf to its
    /// good.
    /// </summary>
    public interface IPurchaseGoodLeaf:IPurchaseGoodNode,Good.IGoodLeaf
    {
        Good.IGood BizRef { get; set; }
    }
}
