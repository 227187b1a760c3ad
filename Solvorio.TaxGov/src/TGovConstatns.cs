/*
 * Enumerations for tax-system documents: send statuses, party types, invoice types, invoice
 * subjects and settlement kinds, each labelled through a Description attribute. Several members
 * are aliases that share another member's value.
 */
using System.ComponentModel;

namespace Solvorio.TaxGov
{
    /// <summary>
    /// Each status is a distinct single bit, which lets a filter combine several into one mask. No
    /// member has the value 0, so default(ETaxGovDocSendStatus) matches no name.
    /// </summary>
    public enum ETaxGovDocSendStatus
    {
        #region Code Articles Clarify for the Code Analysis
        [Description("ارسال نشده")]
        #endregion
        OutBox = 0x1,

        [Description("در حال ارسال")]
        Sending = 0x0400,

        #region Code Articles Clarify for the Code Analysis
        [Description("ارسال بدون استعلام")]
        #endregion
        Sent = 0x2,

        #region Code Articles Clarify for the Code Analysis
        [Description("درحال بررسي")]
        #endregion
        Pending = 0x4,

        #region Code Articles Clarify for the Code Analysis
        [Description("ناموفق")]
        #endregion
        Failed = 0x8,

        #region Code Articles Clarify for the Code Analysis
        [Description("موفق")]
        #endregion
        Success = 0x10,

        #region Code Articles Clarify for the Code Analysis
        [Description("نامشخص")]
        #endregion
        UnKnown = 0x1000,

        // The initial entries' statuses the web part names; inquiring one marks it Successful.
        InitCapital = 0x20,
        InitAsset = 0x40,
        InitTrade = 0x80,
        InitOp = 0x100,
        // Names the web part uses
        UnSent = OutBox, Successful = Success, Eventually = UnKnown,
    }
    /// <summary>
    /// Values start at 1, so the default value 0 matches no member; the same holds for the other
    /// enums below.
    /// </summary>
    public enum ETaxGovDocTob
    {
        [Description("حقيقي")]
        Real = 1,

        [Description("حقوقي")]
        Legal = 2,

        [Description("مشاركت مدني")]
        Partnership = 3,

        [Description("اتباع غير ايراني")]
        NonNative = 4
    }
    public enum ETaxGovDocInty
    {
        [Description("يك")]
        Type1 = 1,

        [Description("دو")]
        Type2 = 2,

        [Description("سه")]
        Type3 = 3
    }
    /// <summary>
    /// SaleInvoice and PurchaseInvoice share the values 1 and 4 with InsOrigin and InsReject, so at
    /// run time they cannot be told apart from those members.
    /// </summary>
    public enum ETaxGovDocIns
    {
        [Description("اصل")]
        InsOrigin = 1,

        [Description("اصلاح")]
        InsModify = 2,

        [Description("ابطال")]
        InsIdle = 3,

        [Description("برگشت")]
        InsReject = 4,
        // Names the web part uses: the invoice of a sale, and of its return
        SaleInvoice = InsOrigin, PurchaseInvoice = InsReject
    }
    public enum ETaxGovDocSetm
    {
        [Description("نقد")]
        Paid = 1,

        [Description("نسيه")]
        NotPaid = 2,

        [Description("نقد و نسيه")]
        SomePaid = 3,
        /// <summary>
        /// Loan shares the value 2 with NotPaid, so the two compare equal.
        /// </summary>
        Loan = NotPaid
    }
}
