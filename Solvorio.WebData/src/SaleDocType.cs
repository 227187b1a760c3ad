/// <summary>
/// Holds the accepted sale document names as string constants, each equal to its own identifier
/// through nameof, for use as switch labels.
/// </summary>
public static class SaleDocType
{
    public const string CProforma = nameof(CProforma);
    public const string CSaleOrder = nameof(CSaleOrder);
    public const string CInvoice = nameof(CInvoice);
    public const string CRejectInvoice = nameof(CRejectInvoice);
    public const string CSaleDocItem = nameof(CSaleDocItem);
    public const string CDeliveryPermit = nameof(CDeliveryPermit);
    public const string CDeliverySheet = nameof(CDeliverySheet);
}
