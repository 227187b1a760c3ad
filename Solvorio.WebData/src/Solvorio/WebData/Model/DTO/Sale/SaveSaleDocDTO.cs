/*
 * Carries a sale document as nested JSON. SaveSaleDocDTO is the header and holds lists of goods
 * rows, Apxes entries and DocItems rows. The Get-prefixed classes after them are separate flat
 * shapes for hints, figures about a good and brief document listings, and the save classes do not
 * reference them. Linked entities such as customer, agent, place and project travel as CalrenorDTO
 * objects, so only that type's members are read or written for them. Dates are plain strings that
 * nothing here parses or checks. Every key is pinned by JsonPropertyName except GetHintDTO.Hint,
 * and the Range bounds act only under DataAnnotations validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Solvorio.AccessControl;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using WebCommon;
using Solvorio.Purchase;


namespace Solvorio.WebData.Model.DTO.Sale
{
    public class SaveSaleDocDTO : CalrenorDTO
    {
        /// <summary>
        /// DocNo is an int here but a string in SaveDocItemInSaleDocDTO and GetSaleDocsBriefDTO.
        /// Under default settings this member accepts only an unquoted JSON number.
        /// </summary>
        [JsonPropertyName("DocNo")]
        public int DocNo { get; set; }
        /// <summary>
        /// DocDate is kept as text, so its format is whatever the sender and the consumer agree on,
        /// and nothing here validates it.
        /// </summary>
        [JsonPropertyName("DocDate")]
        public string DocDate { get; set; }
        [JsonPropertyName("Comments")]
        public string Comments { get; set; }
        /// <summary>
        /// GenericDoc is a nested object holding a single RefDocID. When the key is absent, the
        /// property stays null rather than holding a RefDocID of 0.
        /// </summary>
        [JsonPropertyName("GenericDoc")]
        public SaveGenericDocInSaleDoc GenericDoc { get; set; }
        [JsonPropertyName("DocStatus")]
        public EDocStatus DocStatus { get; set; }
        [JsonPropertyName("DeliveryAddress")]
        public string DeliveryAddress { get; set; }
        /// <summary>
        /// The declared type is CalrenorDTO. System.Text.Json reads and writes only CalrenorDTO's members
        /// unless polymorphism is configured, so extra members of a subtype are dropped.
        /// </summary>
        [JsonPropertyName("SubSb")]
        public virtual CalrenorDTO SubSb { get; set; }
        [JsonPropertyName("HasTax")]
        public bool HasTax { get; set; }
        [JsonPropertyName("Hint")]
        public string Hint { get; set; }
        [JsonPropertyName("CurrentCurrency")]
        public ECurrency CurrentCurrency { get; set; }
        /// <summary>
        /// The agreed rate travels as a string, unlike Discount, so any numeric parsing is left to
        /// the consumer.
        /// </summary>
        [JsonPropertyName("CurrencyAgreementRate")]
        public string CurrencyAgreementRate { get; set; }
        [JsonPropertyName("Discount")]
        public double Discount { get; set; }
        [JsonPropertyName("OrderType")]
        public ESaleOrderType OrderType { get; set; }
        [JsonPropertyName("ReleaseDate")]
        public string ReleaseDate { get; set; }
        [JsonPropertyName("SalePrice")]
        public CalrenorDTO SalePrice { get; set; }
        /// <summary>
        /// The JSON key is "Customer" while the C# name is CustomerID, and the value is a whole
        /// CalrenorDTO object rather than a number. Code must use CustomerID, and clients must send
        /// Customer.
        /// </summary>
        [JsonPropertyName("Customer")]
        public CalrenorDTO CustomerID { get; set; }
        [JsonPropertyName("Agent")]
        public CalrenorDTO Agent { get; set; }
        [JsonPropertyName("AgentIsDebited")]
        public bool AgentIsDebited { get; set; }
        [JsonPropertyName("IsExport")]
        public bool IsExport { get; set; }
        [JsonPropertyName("Place")]
        public CalrenorDTO Place { get; set; }
        [JsonPropertyName("Project")]
        public CalrenorDTO Project { get; set; }
        [JsonPropertyName("ExpirationDate")]
        public string ExpirationDate { get; set; }
        [JsonPropertyName("InSeasonRpt")]
        public bool InSeasonRpt { get; set; }
        [JsonPropertyName("IsSumTotal")]
        public bool IsSumTotal { get; set; }
        [JsonPropertyName("SarfaslType")]
        public ESarfaslType SarfaslType { get; set; }
        [JsonPropertyName("VajhType")]
        public EVajhType VajhType { get; set; }
        [JsonPropertyName("DeliveryAgent")]
        public CalrenorDTO DeliveryAgent { get; set; }
        /// <summary>
        /// Items, Apxes and DocItems deserialize into list instances when present and stay null
        /// when their keys are omitted, so readers must allow for null as well as empty.
        /// </summary>
        [JsonPropertyName("Items")]
        public IList<SaveSaleDocItemDTO> Items { get; set; }
        [JsonPropertyName("Apxes")]
        public IList<SaveApxesInSaleDocDTO> Apxes { get; set; }
        [JsonPropertyName("DocItems")]
        public IList<SaveDocItemInSaleDocDTO> DocItems { get; set; }
    }

    /// <summary>
    /// Wraps only the referenced document's ID so that the header can nest it as an object.
    /// </summary>
    public class SaveGenericDocInSaleDoc
    {
        [JsonPropertyName("RefDocID")]
        public int RefDocID { get; set; }
    }
    /// <summary>
    /// Describes one DocItems row, combining amount and currency data with bank, branch, account
    /// and due-date text and a nested RcvChq object. That nested object has its own SubSb key,
    /// separate from this row's SubSb and SubSb2.
    /// </summary>
    public class SaveDocItemInSaleDocDTO : CalrenorDTO
    {
        [JsonPropertyName("Method")]
        public CalrenorDTO Method { get; set; }

        [JsonPropertyName("IsRcv")]
        public bool IsRcv { get; set; }

        [JsonPropertyName("HasMultiCurrency")]
        public bool HasMultiCurrency { get; set; }

        [JsonPropertyName("CurrentCurrency")]
        public ECurrency CurrentCurrency { get; set; }

        [JsonPropertyName("Amount")]
        public double Amount { get; set; }

        [JsonPropertyName("Comments")]
        public string Comments { get; set; }

        /// <summary>
        /// DocNo is text on this row, so a numeric document number must be sent quoted here under
        /// default settings.
        /// </summary>
        [JsonPropertyName("DocNo")]
        public string DocNo { get; set; }

        [JsonPropertyName("SubSb")]
        public CalrenorDTO SubSb { get; set; }

        [JsonPropertyName("Place")]
        public CalrenorDTO Place { get; set; }

        [JsonPropertyName("Bank")]
        public string Bank { get; set; }

        [JsonPropertyName("Branch")]
        public string Branch { get; set; }

        [JsonPropertyName("BranchCode")]
        public string BranchCode { get; set; }

        [JsonPropertyName("AccountNo")]
        public string AccountNo { get; set; }

        [JsonPropertyName("DueDate")]
        public string DueDate { get; set; }

        [JsonPropertyName("RcvChq")]
        public RcvChqInDocItemInSaleDocDTO RcvChq { get; set; }

        [JsonPropertyName("DocDate")]
        public string DocDate { get; set; }

        [JsonPropertyName("Status")]
        public ERcvPayDocDueableStatus Status { get; set; }

        [JsonPropertyName("Usage")]
        public CalrenorDTO Usage { get; set; }

        [JsonPropertyName("SubSb2")]
        public CalrenorDTO SubSb2 { get; set; }

        [JsonPropertyName("Reciever")]
        public string Reciever { get; set; }

        [JsonPropertyName("ChqDeck")]
        public CalrenorDTO ChqDeck { get; set; }

    }

    public class RcvChqInDocItemInSaleDocDTO
    {
        [JsonPropertyName("SubSb")]
        public CalrenorDTO SubSb { get; set; }
    }

    /// <summary>
    /// Amount is an int, so a JSON value with a fraction such as 12.5 fails to deserialize rather
    /// than being rounded.
    /// </summary>
    public class SaveApxesInSaleDocDTO : CalrenorDTO
    {
        [JsonPropertyName("Amount")]
        public int Amount { get; set; }
    }

    /// <summary>
    /// Describes one goods row. The price, quantity and discount fields are independent doubles,
    /// and nothing in this class computes one from another.
    /// </summary>
    public class SaveSaleDocItemDTO : CalrenorDTO
    {
        [JsonPropertyName("RowNo")]
        public int RowNo { get; set; }

        [JsonPropertyName("Good")]
        public CalrenorDTO Good { get; set; }

        [JsonPropertyName("Packing")]
        public CalrenorDTO Packing { get; set; }

        [JsonPropertyName("Unit")]
        public CalrenorDTO Unit { get; set; }

        [JsonPropertyName("Dsc")]
        public string Dsc { get; set; }

        [JsonPropertyName("PackCount")]
        public double PackCount { get; set; }

        [JsonPropertyName("InputQty")]
        public double InputQty { get; set; }

        [JsonPropertyName("PackOrUnitAmount")]
        public double PackOrUnitAmount { get; set; }

        [JsonPropertyName("UnitAmount")]
        public double UnitAmount { get; set; }

        [JsonPropertyName("DiscountType")]
        public EDiscountType DiscountType { get; set; }

        [JsonPropertyName("PackOrUnitDiscount")]
        public double PackOrUnitDiscount { get; set; }

        [JsonPropertyName("ItemDiscount")]
        public double ItemDiscount { get; set; }

        /// <summary>
        /// Batch is null when the key is absent; otherwise it is a nested object carrying only
        /// BarcodeText.
        /// </summary>
        [JsonPropertyName("Batch")]
        public SaveBatchInsaleDocDTO Batch { get; set; }

        [JsonPropertyName("RefDocID")]
        public int RefDocID { get; set; }
        /// <summary>
        /// TollPercent and TaxPercent are each bounded 0 to 100 inclusive under validation, so 110
        /// fails. TaxAndTollPercent carries no bound and is not derived from them here.
        /// </summary>
        [JsonPropertyName("TollPercent")]
        [Range(0, 100)]
        public double TollPercent { get; set; }
        [JsonPropertyName("TaxPercent")]
        [Range(0, 100)]
        public double TaxPercent { get; set; }
        [JsonPropertyName("TaxAndTollPercent")]
        public double TaxAndTollPercent { get; set; }


    }

    public class SaveBatchInsaleDocDTO
    {
        [JsonPropertyName("BarcodeText")]
        public string BarcodeText { get; set; }
    }

    /// <summary>
    /// Because Hint has no JsonPropertyName, it follows the serializer's naming policy: it appears
    /// as "hint" under a camel-case policy and as "Hint" without one.
    /// </summary>
    public class GetHintDTO
    {
        public string Hint { get; set; }
    }

    /// <summary>
    /// Holds flat figures for one good. LastPurchaseUnitAmount is text, while the quantities are
    /// doubles.
    /// </summary>
    public class GetGoodInfoInSaleDoc
    {
        [JsonPropertyName("GoodsSupply")]
        public double GoodsSupply { get; set; }
        [JsonPropertyName("LastPurchaseUnitAmount")]
        public string LastPurchaseUnitAmount { get; set; }
        [JsonPropertyName("HasRefDocInvDocKind")]
        public bool HasRefDocInvDocKind { get; set; }
        [JsonPropertyName("NotDeliveredQty")]
        public double NotDeliveredQty { get; set; }
        [JsonPropertyName("SalableQty")]
        public double SalableQty { get; set; }
    }

    public class GetSaleDocsBriefDTO : CalrenorDTO
    {
        [JsonPropertyName("DocDate")]
        public string DocDate { get; set; }
        [JsonPropertyName("DocNo")]
        public string DocNo { get; set; }
        [JsonPropertyName("Comments")]
        public string Comments { get; set; }
        [JsonPropertyName("CustomerName")]
        public string CustomerName { get; set; }

    }

    public class GetSaleDocCustomerSubsDTO
    {
        [JsonPropertyName("SubSb")]
        public CalrenorTreeDTO SubSb { get; set; }
    }

    /// <summary>
    /// A listing row that carries both IDs and display names for customer, agent and SubSb, plus
    /// the Place and SubSb nodes themselves. The money figures are separate doubles, and nothing
    /// here computes Remained from DebitPayable and Paid.
    /// </summary>
    public class GetSaleDocBriefDTO : CalrenorDTO
    {
        [JsonPropertyName("IsIdle")]
        public bool IsIdle { get; set; }

        [JsonPropertyName("IsActive")]
        public bool IsActive { get; set; }

        [JsonPropertyName("DocNo")]
        public int DocNo { get; set; }

        [JsonPropertyName("DocKind")]
        public EDocKind DocKind { get; set; }

        [JsonPropertyName("DocDate")]
        public string DocDate { get; set; }

        [JsonPropertyName("Comments")]
        public string Comments { get; set; }

        [JsonPropertyName("Place")]
        public CalrenorTreeDTO Place { get; set; }

        [JsonPropertyName("PlaceName")]
        public string PlaceName { get; set; }

        [JsonPropertyName("CustomerID")]
        public int CustomerID { get; set; }

        [JsonPropertyName("CustomerName")]
        public string CustomerName { get; set; }

        [JsonPropertyName("AgentID")]
        public int AgentID { get; set; }

        [JsonPropertyName("AgentName")]
        public string AgentName { get; set; }

        [JsonPropertyName("SubSbID")]
        public int SubSbID { get; set; }

        [JsonPropertyName("SubSbName")]
        public string SubSbName { get; set; }

        [JsonPropertyName("SubSb")]
        public CalrenorTreeDTO SubSb { get; set; }

        [JsonPropertyName("DebitPayable")]
        public double DebitPayable { get; set; }

        [JsonPropertyName("Paid")]
        public double Paid { get; set; }

        /// <summary>
        /// CurrentCurrency is the enum value and CurrentCurrencySymbol is separate display text,
        /// and nothing here keeps the two in step.
        /// </summary>
        [JsonPropertyName("CurrentCurrency")]
        public ECurrency CurrentCurrency { get; set; }

        [JsonPropertyName("CurrentCurrencySymbol")]
        public string CurrentCurrencySymbol { get; set; }

        [JsonPropertyName("Remained")]
        public double Remained { get; set; }

        [JsonPropertyName("Amount")]
        public double Amount { get; set; }
    }
}
