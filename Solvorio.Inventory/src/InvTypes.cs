// The inventory enums.
using System.ComponentModel;

namespace Solvorio.Inventory
{
    /// <summary>
    /// Direction of an inventory document (InvDoc.InvDocType, InvDocKind.InvDocType). The requisition bits follow them,
    /// so the four together cover every document status bit (CInvAdjust.GetSupplyItems passes them as one mask).
    /// The other names are the ones other parts use for the same directions.
    /// </summary>
    public enum EInvDocType
    {
        [Description("رسيد")]
        GoodIn = 1,
        [Description("حواله")]
        GoodOut = 2,
        [Description("درخواست خريد کالا")]
        InvReqIn = 4,
        [Description("درخواست کالا از انبار")]
        InvReqout = 8,
        GoodInReq = InvReqIn, GoodOutReq = InvReqout,
        Add = GoodIn, In = GoodIn, Input = GoodIn, ReceiptGood = GoodIn, InHouseIn = GoodIn, OpenInventory = GoodIn,
        SaleGoodReturn = GoodIn, OutgoingReturn = GoodIn,
        Cut = GoodOut, Output = GoodOut, OUTPUT = GoodOut, IssueGood = GoodOut, InHouseOut = GoodOut, Outgoing = GoodOut,
    }

    /// <summary>
    /// Quantity status of an inventory document: bits above those of EDocStatus, so that queries mask
    /// (DocStatus | QtyStatus) together; the order is draft, confirmed, observed (priced).
    /// </summary>
    public enum EQtyStatus
    {
        [Description("ممنوع الاثر")]
        PricingForbidden = 1 << 9,
        [Description("پيش نويس مقداري")]
        QtyDraft = 1 << 10,
        [Description("تاييد مقداري")]
        QtyConfirm = 1 << 11,
        [Description("رسيدگي")]
        QtyObserved = 1 << 12,
        [Description("برگشتي")]
        Rejected = 1 << 13,
        // Other names callers use.
        Draft = QtyDraft, PackList = QtyDraft, Confirmed = QtyConfirm, QtyConf = QtyConfirm, DocConfirmed = QtyConfirm,
        FillQty = QtyConfirm,
        // The web repositories': a document in draft, confirmed, observed (priced).
        Unprocessed = QtyDraft, Normal = QtyDraft, ExistWaiting = QtyDraft, Unverified = QtyConfirm, Verified = QtyObserved,
        PriceConfirmed = QtyObserved,
    }

    public enum EInvAdjustStatus
    {
        [Description("شمارش اول")]
        Counting1 = 1,
        [Description("شمارش دوم")]
        Counting2 = 2,
        [Description("شمارش سوم")]
        Counting3 = 3,
        [Description("پايان")]
        Done = 4,
    }

    /// <summary>
    /// Where a document stands in the transfer of data between stocks (CInvDoc.TransferStatus).
    /// </summary>
    public enum ETransferDataStatus
    {
        None = 0,
    }
}

namespace Solvorio.Inventory
{
    /// <summary>
    /// How issues are priced (CInventoryMgr.Pricing), set on a group of the inventory goods tree and inherited by
    /// its goods; 0 on a group means "as its parent".
    /// </summary>
    public enum EPricingMethod
    {
        [Description("ميانگين ساده")]
        SimpleAverage = 1,
        [Description("اولين صادره از اولين وارده")]
        FIFO = 2,
        [Description("اولين صادره از آخرين وارده")]
        LIFO = 3,
        [Description("ميانگين متحرك")]
        MovingAverage = 4,
    }
}
