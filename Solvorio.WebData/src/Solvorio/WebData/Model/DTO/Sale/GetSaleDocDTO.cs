/*
 * Defines the JSON shapes for sale documents: a flat record, the full document with its lines, and
 * small nested references for the POS device, generic document, price-list item, batch and agent.
 * GetSaleDocDTO holds its lines in Items, and those lines nest Good, Batch, Unit and Packing
 * references, so a full document serializes as one tree. GetSaleDocsDTO instead puts document
 * header fields and one line's fields side by side in a single flat record. Each key is fixed by a
 * System.Text.Json JsonPropertyName attribute equal to the property name, so renaming a property
 * leaves its JSON key unchanged unless the attribute changes too.
 */
using Solvorio.Good;
using Solvorio.Human;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using WebSolvorio.Model.DTO;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Sale;

/// <summary>
/// A flat record with no Items collection, unlike GetSaleDocDTO. Header fields come first, then the
/// fields after the items marker, which hold a single line and are prefixed Item.
/// </summary>
public class GetSaleDocsDTO
{
    [JsonPropertyName("ID")]
    public int ID { get; set; }
    [JsonPropertyName("DocNo")]
    public int DocNo { get; set; }
    /// <summary>
    /// Dates travel as preformatted strings rather than DateTime, so no date parsing happens on
    /// read and the text is whatever the producer wrote.
    /// </summary>
    [JsonPropertyName("DocDate")]
    public string? DocDate { get; set; }
    /// <summary>
    /// The enum value is sent as is; DocStatusTitle further down carries its display text.
    /// </summary>
    [JsonPropertyName("DocStatus")]
    public EDocStatus DocStatus { get; set; }
    [JsonPropertyName("Comments")]
    public string? Comments { get; set; }
    [JsonPropertyName("CustomerName")]
    public string? CustomerName { get; set; }
    [JsonPropertyName("CurrentCurrencySymbol")]
    public string? CurrentCurrencySymbol { get; set; }
    [JsonPropertyName("TotalWeight")]
    public double TotalWeight { get; set; }
    [JsonPropertyName("AttachmentCount")]
    public int AttachmentCount { get; set; }
    [JsonPropertyName("ReleaseDate")]
    public string? ReleaseDate { get; set; }
    [JsonPropertyName("ExpirationDate")]
    public string? ExpirationDate { get; set; }
    /// <summary>
    /// Derived counts are nullable, so null (not provided) stays distinct from a real 0 and
    /// serializes as null rather than 0.
    /// </summary>
    [JsonPropertyName("DerivedSaleOrderCount")]
    public int? DerivedSaleOrderCount { get; set; }
    [JsonPropertyName("DerivedDeliverySheetCount")]
    public int? DerivedDeliverySheetCount { get; set; }
    [JsonPropertyName("DerivedInvoiceCount")]
    public int? DerivedInvoiceCount { get; set; }

    [JsonPropertyName("HasRefSaleDocTitle")]
    public string? HasRefSaleDocTitle { get; set; }
    [JsonPropertyName("PlaceCodeName")]
    public string? PlaceCodeName { get; set; }
    [JsonPropertyName("ProjectCodeName")]
    public string? ProjectCodeName { get; set; }
    [JsonPropertyName("AgentName")]
    public string? AgentName { get; set; }
    [JsonPropertyName("DerivedRejectInvoiceCount")]
    public int? DerivedRejectInvoiceCount { get; set; }

    /// <summary>
    /// Header totals are nullable doubles, unlike the non-nullable item fields below, so a record
    /// can leave them out. As doubles they can show binary rounding, for example 0.1 + 0.2 yields
    /// 0.30000000000000004.
    /// </summary>
    [JsonPropertyName("Amount")]
    public double? Amount { get; set; }
    [JsonPropertyName("TaxAndTollAmount")]
    public double? TaxAndTollAmount { get; set; }
    [JsonPropertyName("SaleDocAmount")]
    public double? SaleDocAmount { get; set; }
    [JsonPropertyName("DebitPayable")]
    public double? DebitPayable { get; set; }
    [JsonPropertyName("Paid")]
    public double? Paid { get; set; }
    [JsonPropertyName("Remain")]
    public double? Remain { get; set; }
    [JsonPropertyName("TotalQty")]
    public double? TotalQty { get; set; }

    //--------------------------items

    [JsonPropertyName("DocStatusTitle")]
    public string? DocStatusTitle { get; set; }

    /// <summary>
    /// Item fields are non-nullable, so a record without a line still serializes them as 0 or false
    /// rather than null.
    /// </summary>
    [JsonPropertyName("ItemRowNo")]
    public int ItemRowNo { get; set; }
    [JsonPropertyName("ItemGoodName")]
    public string? ItemGoodName { get; set; }
    [JsonPropertyName("ItemWeight")]
    public double ItemWeight { get; set; }
    /// <summary>
    /// Integer, so a fractional input such as 2.5 cannot be held here, whereas GetSaleDocItemDTO
    /// keeps InputQty as a double.
    /// </summary>
    [JsonPropertyName("ItemInputQtyOrPackCount")]
    public int ItemInputQtyOrPackCount { get; set; }
    [JsonPropertyName("ItemUnitOrPackingName")]
    public string? ItemUnitOrPackingName { get; set; }
    [JsonPropertyName("ItemPackOrUnitAmount")]
    public double ItemPackOrUnitAmount { get; set; }
    [JsonPropertyName("ItemDiscountAmount")]
    public double ItemDiscountAmount { get; set; }
    [JsonPropertyName("ItemAmount")]
    public double ItemAmount { get; set; }
    [JsonPropertyName("ItemDsc")]
    public string? ItemDsc { get; set; }

}

/// <summary>
/// The full document view built on FinDocDTO, with currency, status, customer, agent, price list,
/// place, project, POS device, totals and the Items lines. Nested references are nullable and
/// serialize as null when not set.
/// </summary>
public class GetSaleDocDTO : FinDocDTO {

    [JsonPropertyName("CurrentCurrency")]
    public ECurrency CurrentCurrency { get; set; }
    /// <summary>
    /// The agreement rate is a string rather than a number, so its format is whatever the producer
    /// wrote and nothing here parses it.
    /// </summary>
    [JsonPropertyName("CurrencyAgreementRate")]
    public string? CurrencyAgreementRate { get; set; }
    [JsonPropertyName("CurrentCurrencyTitle")]
    public string? CurrentCurrencyTitle { get; set; }
    [JsonPropertyName("UserAllowConfirm")]
    public bool UserAllowConfirm { get; set; }
    [JsonPropertyName("DocStatusTitle")]
    public string? DocStatusTitle { get; set; }
    [JsonPropertyName("DocDescription")]
    public string? DocDescription { get; set; }
    /// <summary>
    /// Readonly and UserAllowConfirm are plain flags passed to the client; nothing in this class
    /// enforces them.
    /// </summary>
    [JsonPropertyName("Readonly")]
    public bool Readonly { get; set; }
    [JsonPropertyName("HasGenLdItems")]
    public bool HasGenLdItems { get; set; }
    [JsonPropertyName("GenericDoc")]
    public GetGenericDocInSaleDocDTO? GenericDoc { get; set; }
    [JsonPropertyName("IsPrinted")]
    public bool IsPrinted { get; set; }

    [JsonPropertyName("OrderType")]
    public ESaleOrderType OrderType { get; set; }
    [JsonPropertyName("ReleaseDate")]
    public string? ReleaseDate { get; set; }
    [JsonPropertyName("SalePrice")]
    public GetSalePriceInSaleDocDTO? SalePrice { get; set; }
    [JsonPropertyName("Customer")]
    public GetCustomerInSaleDocDTO? Customer { get; set; }
    [JsonPropertyName("Agent")]
    public GetAgentInSaleDocDTO? Agent { get; set; }
    [JsonPropertyName("AgentIsDebited")]
    public bool AgentIsDebited { get; set; }
    [JsonPropertyName("DeliveryAddress")]
    public string? DeliveryAddress { get; set; }
    [JsonPropertyName("IsExport")]
    public bool IsExport { get; set; }
    [JsonPropertyName("HasTax")]
    public bool HasTax { get; set; }
    [JsonPropertyName("Discount")]
    public double Discount { get; set; }
    [JsonPropertyName("TotalDiscount")]
    public double TotalDiscount { get; set; }
    /// <summary>
    /// The Persist values sit beside unprefixed counterparts such as PayableAmount. This class has
    /// no rule linking them, so the code that fills it must set each one.
    /// </summary>
    [JsonPropertyName("PersistTotalQty")]
    public double PersistTotalQty { get; set; }
    [JsonPropertyName("PersistTotalWeight")]
    public double PersistTotalWeight { get; set; }
    [JsonPropertyName("PersistPayableAmount")]
    public double PersistPayableAmount { get; set; }
    [JsonPropertyName("PayableAmount")]
    public double PayableAmount { get; set; }
    [JsonPropertyName("IgnorePayableAmount")]
    public double IgnorePayableAmount { get; set; }
    [JsonPropertyName("MainPayableAmount")]
    public double MainPayableAmount { get; set; }
    [JsonPropertyName("Hint")]
    public string? Hint { get; set; }
    /// <summary>
    /// Place and Project reuse the generic CalrenorTreeDTO rather than dedicated types.
    /// </summary>
    [JsonPropertyName("Place")]
    public CalrenorTreeDTO? Place { get; set; }
    [JsonPropertyName("Project")]
    public CalrenorTreeDTO? Project { get; set; }

    [JsonPropertyName("PersistApxAmount")]
    public double PersistApxAmount { get; set; }
    [JsonPropertyName("TaxAmount")]
    public double TaxAmount { get; set; }
    [JsonPropertyName("TollAmount")]
    public double TollAmount { get; set; }
    [JsonPropertyName("TaxAndTollAmount")]
    public double TaxAndTollAmount { get; set; }
    [JsonPropertyName("PosDevice")]
    public GetPosDeviceInSaleDocDTO? PosDevice { get; set; }
    /// <summary>
    /// Items serializes as null when unset and as [] when empty, so readers must handle both.
    /// </summary>
    [JsonPropertyName("Items")]
    public IList<GetSaleDocItemDTO>? Items { get; set; }

    /// <summary>
    /// Vald0 and Vald1 are decimal here while GetSaleDocItemDTO.Vald0 is double, so the same key
    /// carries different numeric types at document and line level.
    /// </summary>
    [JsonPropertyName("Vald0")]
    public decimal Vald0 { get; set; }
    [JsonPropertyName("Vald1")]
    public decimal Vald1 { get; set; }
    [JsonPropertyName("Valb0")]
    public bool Valb0 { get; set; }
}

/// <summary>
/// One document line with nested Good, Batch, Unit and Packing references plus quantities, amounts,
/// discounts and tax figures. ID and RefDocID are declared here next to whatever CalrenorDTO
/// supplies.
/// </summary>
public class GetSaleDocItemDTO : CalrenorDTO
{
    [JsonPropertyName("ID")]
    public int ID { get; set; }
    [JsonPropertyName("RefDocID")]
    public int RefDocID { get; set; }
    [JsonPropertyName("RowNo")]
    public int RowNo { get; set; }
    [JsonPropertyName("Good")]
    public GetGoodInSaleDocItemDTO? Good { get; set; }
    [JsonPropertyName("Batch")]
    public GetBatchInSaleDocItemDTO? Batch { get; set; }
    [JsonPropertyName("Unit")]
    public GetUnitInSaleDocItemDTO? Unit { get; set; }
    [JsonPropertyName("Packing")]
    public GetPackingInSaleDocItemDTO? Packing { get; set; }
    [JsonPropertyName("PackCount")]
    public int PackCount { get; set; }
    [JsonPropertyName("GoodCodeText")]
    public string? GoodCodeText { get; set; }
    [JsonPropertyName("GoodUnitName")]
    public string? GoodUnitName { get; set; }
    [JsonPropertyName("GoodNameText")]
    public string? GoodNameText { get; set; }
    /// <summary>
    /// Qty and InputQty are stored separately, and this class computes neither from the other.
    /// </summary>
    [JsonPropertyName("Qty")]
    public double Qty { get; set; }
    [JsonPropertyName("InputQty")]
    public double InputQty { get; set; }
    [JsonPropertyName("Volume")]
    public double Volume { get; set; }
    [JsonPropertyName("Weight")]
    public double Weight { get; set; }
    [JsonPropertyName("UnitAmount")]
    public double UnitAmount { get; set; }
    /// <summary>
    /// DiscountType is a string here, while GetSalePriceItemInSaleDocDTO uses the EDiscountType
    /// enum plus a separate DiscountTypeChar.
    /// </summary>
    [JsonPropertyName("DiscountType")]
    public string? DiscountType { get; set; }
    [JsonPropertyName("ItemDiscount")]
    public double ItemDiscount { get; set; }
    [JsonPropertyName("ItemDiscount2")]
    public double ItemDiscount2 { get; set; }
    [JsonPropertyName("TaxAmount")]
    public double TaxAmount { get; set; }
    [JsonPropertyName("TollAmount")]
    public double TollAmount { get; set; }
    [JsonPropertyName("Dsc")]
    public string? Dsc { get; set; }
    [JsonPropertyName("TotalWeight")]
    public double TotalWeight { get; set; }
    [JsonPropertyName("QtyUnitAmount")]
    public double QtyUnitAmount { get; set; }
    [JsonPropertyName("DiscountAmount")]
    public double DiscountAmount { get; set; }
    [JsonPropertyName("PureAmount")]
    public double PureAmount { get; set; }
    [JsonPropertyName("Vald0")]
    public double Vald0 { get; set; }
    /// <summary>
    /// TaxAndTollPercent carries no Range bound, unlike TollPercent and TaxPercent below, so
    /// DataAnnotations validation accepts any value for it.
    /// </summary>
    [JsonPropertyName("TaxAndTollPercent")]
    public double TaxAndTollPercent { get; set; }
    /// <summary>
    /// As with the other Range attributes, 0 to 100 applies only where DataAnnotations validation
    /// runs; deserializing 120 still stores 120.
    /// </summary>
    [Range(0, 100)]
    [JsonPropertyName("TollPercent")]
    public double TollPercent { get; set; }
    [Range(0, 100)]
    [JsonPropertyName("TaxPercent")]
    public double TaxPercent { get; set; }

}
/// <summary>
/// A POS device node with one nested SubSb node, the same shape as GetAgentInSaleDocDTO below.
/// </summary>
public class GetPosDeviceInSaleDocDTO : CalrenorTreeDTO
{
    [JsonPropertyName("SubSb")]
    public CalrenorTreeDTO SubSb { get; set; }
}

/// <summary>
/// Every field is a string, including RefDocID, unlike the int RefDocID on document lines, so an ID
/// arrives as quoted text.
/// </summary>
public class GetGenericDocInSaleDocDTO
{
    [JsonPropertyName("GenLdRefNo")]
    public string? GenLdRefNo { get; set; }

    [JsonPropertyName("RefDocID")]
    public string? RefDocID { get; set; }

    [JsonPropertyName("RefDocType")]
    public string? RefDocType { get; set; }
}

/// <summary>
/// A price-list line that identifies its good three ways (GoodID, GoodCode and the nested Good
/// node) and also carries text forms for display.
/// </summary>
public class GetSalePriceItemInSaleDocDTO : CalrenorDTO
{
    [JsonPropertyName("GoodName")]
    public string? GoodName { get; set; }
    [JsonPropertyName("GoodCodeText")]
    public string? GoodCodeText { get; set; }
    /// <summary>
    /// GoodCode is a long and GoodCodeText its text form; they are independent properties, and
    /// nothing here keeps them in step.
    /// </summary>
    [JsonPropertyName("GoodCode")]
    public long GoodCode { get; set; }
    [JsonPropertyName("GoodID")]
    public int GoodID { get; set; }
    [JsonPropertyName("UnitPrice")]
    public double UnitPrice { get; set; }
    [JsonPropertyName("Good")]
    public CalrenorTreeDTO? Good { get; set; }
    [JsonPropertyName("SalePrice")]
    public GetSalePriceInSaleDocItemInSaleDocDTO? SalePrice { get; set; }
    [JsonPropertyName("DiscountType")]
    public EDiscountType DiscountType { get; set; }
    [JsonPropertyName("DiscountTypeChar")]
    public string? DiscountTypeChar { get; set; }
    [JsonPropertyName("DiscountAmount")]
    public double DiscountAmount { get; set; }
    /// <summary>
    /// BarcodeID and BatchID are non-nullable ints, so an unset value serializes as 0.
    /// </summary>
    [JsonPropertyName("BarcodeID")]
    public int BarcodeID { get; set; }
    [JsonPropertyName("BarcodeText")]
    public string? BarcodeText { get; set; }
    [JsonPropertyName("BatchID")]
    public int BatchID { get; set; }
    [JsonPropertyName("ExpireDateText")]
    public string? ExpireDateText { get; set; }
    [JsonPropertyName("Batch")]
    public GetBatchInSaleDocDTO? Batch { get; set; }
}
/// <summary>
/// A minimal price-list reference that adds only a Title to CalrenorDTO.
/// </summary>
public class GetSalePriceInSaleDocItemInSaleDocDTO : CalrenorDTO
{
    [JsonPropertyName("Title")]
    public string? Title { get; set; }
}



/// <summary>
/// A batch reference with its expiry in two string forms, ExpireDate and ExpireMDate, plus BatchNo;
/// neither date is parsed here.
/// </summary>
public class GetBatchInSaleDocDTO : CalrenorDTO
{
    [JsonPropertyName("ExpireDate")]
    public string? ExpireDate { get; set; }
    [JsonPropertyName("ExpireMDate")]
    public string? ExpireMDate { get; set; }
    [JsonPropertyName("BatchNo")]
    public string? BatchNo { get; set; }
}

/// <summary>
/// The same shape as GetPosDeviceInSaleDocDTO: a tree node plus a nested SubSb node.
/// </summary>
public class GetAgentInSaleDocDTO : CalrenorTreeDTO
{
    [JsonPropertyName("SubSb")]
    public CalrenorTreeDTO SubSb { get; set; }
}
