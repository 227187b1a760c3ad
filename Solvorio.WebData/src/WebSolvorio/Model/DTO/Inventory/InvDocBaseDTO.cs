/*
 * Defines the write and read shapes of an inventory document. SaveInvDocDTO and its
 * SaveInvDocItemDTO rows are the write side and refer to related records through CalrenorDTO
 * objects and plain IDs. GetInvDocDTO, built on FinDocDTO, and its GetInvDocItemDTO rows are the
 * read side; they add titles, description strings, totals and confirmation flags next to the same
 * references. Small nested types give stock, kind, packing, good, unit and batch their own shapes.
 * Standalone types carry reference-document summaries, status-change counts and conversion
 * results. Nothing here computes values; every field is carried as sent.
 */
using Solvorio.Inventory;
using Solvorio.Kernel;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using WebCommon;

namespace WebSolvorio.Model.DTO.Inventory
{
    /// <summary>
    /// Derives from CalrenorDTO, not FinDocDTO, so it redeclares DocNo, DocDate, Comments,
    /// RefDocID, DocStatus and SubSb itself and has no RefDoc, RefDocNo, DocKind or ConfirmDate. A
    /// field added to FinDocDTO does not reach this type.
    /// </summary>
    public class SaveInvDocDTO : CalrenorDTO
    {
        [JsonPropertyName("DocNo")]
        public int DocNo { get; set; }

        [JsonPropertyName("DocDate")]
        public string DocDate { get; set; }

        [JsonPropertyName("Comments")]
        public string Comments { get; set; }

        [JsonPropertyName("RefDocID")]
        public int RefDocID { get; set; }

        [JsonPropertyName("DocStatus")]
        public EDocStatus DocStatus { get; set; }

        [JsonPropertyName("SubSb")]
        public virtual CalrenorDTO SubSb { get; set; }

        [JsonPropertyName("QtyComments")]
        public string QtyComments { get; set; }

        [JsonPropertyName("PriceComments")]
        public string PriceComments { get; set; }

        /// <summary>
        /// Stock, Place, Center, Project and the two kinds are plain CalrenorDTO references here.
        /// GetInvDocDTO returns richer types or adds a separate description string under the same
        /// names.
        /// </summary>
        [JsonPropertyName("Stock")]
        public CalrenorDTO Stock { get; set; }

        [JsonPropertyName("Place")]
        public CalrenorDTO Place { get; set; }

        [JsonPropertyName("Center")]
        public CalrenorDTO Center { get; set; }

        [JsonPropertyName("Project")]
        public CalrenorDTO Project { get; set; }

        [JsonPropertyName("InvDocKind")]
        public CalrenorDTO InvDocKind { get; set; }

        [JsonPropertyName("DirectGoodOutInvDocKind")]
        public CalrenorDTO DirectGoodOutInvDocKind { get; set; }

        [JsonPropertyName("IsDirect")]
        public bool IsDirect { get; set; }

        /// <summary>
        /// QtyStatus is a plain int on the write side, whereas GetInvDocDTO types it as EQtyStatus.
        /// </summary>
        [JsonPropertyName("QtyStatus")]
        public int QtyStatus { get; set; }

        /// <summary>
        /// Items has no initializer, so it is null, not empty, when the JSON has no Items member;
        /// code that iterates it must allow for that.
        /// </summary>
        [JsonPropertyName("Items")]
        public IList<SaveInvDocItemDTO> Items { get; set; }

        [JsonPropertyName("ObjVer")]
        public int ObjVer { get; set; }
    }

    /// <summary>
    /// One row of a saved document. PackCount and InputQty are ints, so a fractional JSON number
    /// for either fails to deserialize, whereas GetInvDocItemDTO returns Qty as a double.
    /// </summary>
    public class SaveInvDocItemDTO : CalrenorDTO
    {
        [JsonPropertyName("RowNo")]
        public string RowNo { get; set; }

        /// <summary>
        /// Good uses GoodInInvDocItemDTO, which adds only an optional Code to the CalrenorDTO
        /// reference.
        /// </summary>
        [JsonPropertyName("Good")]
        public GoodInInvDocItemDTO Good { get; set; }

        [JsonPropertyName("Dsc")]
        public string Dsc { get; set; }
        
        [JsonPropertyName("UnitID")]
        public int UnitID { get; set; }

        /// <summary>
        /// UnitID and PackingID are both plain ints, and an unset one arrives as 0.
        /// </summary>
        [JsonPropertyName("PackingID")]
        public int PackingID { get; set; }

        [JsonPropertyName("PackCount")]
        public int PackCount { get; set; }

        [JsonPropertyName("InputQty")]
        public int InputQty { get; set; }

        /// <summary>
        /// BatchInSaveInvDocDTO declares only BatchNo; the barcode is sent on this row's own
        /// Barcode instead.
        /// </summary>
        [JsonPropertyName("Batch")]
        public BatchInSaveInvDocDTO Batch { get; set; }

        [JsonPropertyName("Barcode")]
        public string Barcode { get; set; }

        [JsonPropertyName("SubSb")]
        public CalrenorDTO SubSb { get; set; }

        [JsonPropertyName("Account")]
        public CalrenorDTO Account { get; set; }

        [JsonPropertyName("Account2")]
        public CalrenorDTO Account2 { get; set; }

        [JsonPropertyName("UnitAmount")]
        public double UnitAmount { get; set; }

        [JsonPropertyName("TaxAndTollAmount")]
        public double TaxAndTollAmount { get; set; }
    }

    public class GoodInInvDocItemDTO : CalrenorDTO
    {
        /// <summary>
        /// Code is nullable, so a missing or null JSON Code stays null instead of becoming 0, which
        /// keeps "absent" distinct from 0.
        /// </summary>
        [JsonPropertyName("Code")]
        public long? Code { get; set; }
    }


    /// <summary>
    /// Read model of an inventory document. It inherits the header from FinDocDTO and pairs several
    /// references with a ready-made text: PlaceDsc with Place, CenterDsc with Center and SubSbDsc
    /// with SubSb.
    /// </summary>
    public class GetInvDocDTO : FinDocDTO
    {
        [JsonPropertyName("QtyComments")]
        public string QtyComments { get; set; }

        [JsonPropertyName("PriceComments")]
        public string PriceComments { get; set; }

        [JsonPropertyName("Stock")]
        public GetStockDTOInInvDoc Stock { get; set; }

        [JsonPropertyName("PlaceDsc")]
        public string PlaceDsc { get; set; }
        
        [JsonPropertyName("Place")]
        public CalrenorDTO Place { get; set; }

        [JsonPropertyName("CenterDsc")]
        public string CenterDsc { get; set; }
        
        [JsonPropertyName("Center")]
        public CalrenorDTO Center { get; set; }

        [JsonPropertyName("ProjectDsc")]
        public string ProjectDsc { get; set; }
        
        [JsonPropertyName("Project")]
        public CalrenorDTO Project { get; set; }

        [JsonPropertyName("InvDocKind")]
        public GetInvDocKindInInvDocDTO InvDocKind { get; set; }

        [JsonPropertyName("DirectGoodOutInvDocKind")]
        public DirectGoodOutInvDocKindDTO DirectGoodOutInvDocKind { get; set; }

        [JsonPropertyName("IsDirect")]
        public bool IsDirect { get; set; }

        [JsonPropertyName("IsDirectText")]
        public string IsDirectText { get; set; }


        [JsonPropertyName("QtyStatus")]
        public EQtyStatus QtyStatus { get; set; }

        [JsonPropertyName("HasReport")]
        public bool HasReport { get; set; }

        [JsonPropertyName("InvDocStatusTitle")]
        public string InvDocStatusTitle { get; set; }

        [JsonPropertyName("DocStatusTitle")]
        public string DocStatusTitle { get; set; }

        [JsonPropertyName("InvDocKindTitle")]
        public string InvDocKindTitle { get; set; }

        [JsonPropertyName("InvDocType")]
        public EInvDocType InvDocType { get; set; }

        [JsonPropertyName("DocType")]
        public string DocType { get; set; }

        [JsonPropertyName("DocTypeKindTitle")]
        public string DocTypeKindTitle { get; set; }

        [JsonPropertyName("CreatorName")]
        public string CreatorName { get; set; }

        [JsonPropertyName("DocKindTitle")]
        public string DocKindTitle { get; set; }

        [JsonPropertyName("SubSbDsc")]
        public string SubSbDsc { get; set; }

        /// <summary>
        /// Declared without new or override, so code that holds the object as a FinDocDTO reads the
        /// base SubSb, not this one.
        /// </summary>
        [JsonPropertyName("SubSb")]
        public CalrenorTreeDTO SubSb { get; set; }

        [JsonPropertyName("RefDocDescription")]
        public string RefDocDescription { get; set; } = null;

        [JsonPropertyName("UserAllowQtyConfirm")]
        public bool UserAllowQtyConfirm { get; set; }

        [JsonPropertyName("UserAllowConfirm")]
        public bool UserAllowConfirm { get; set; }

        [JsonPropertyName("IsSystemObj")]
        public bool IsSystemObj { get; set; }

        [JsonPropertyName("StockName")]
        public string StockName { get; set; }

        [JsonPropertyName("RefDocType")]
        public string RefDocType { get; set; }

        [JsonPropertyName("RefDocTypeTitle")]
        public string RefDocTypeTitle { get; set; }

        /// <summary>
        /// Amount, AmountSum, the tax figures, TotalAmountWithTax and both quantity totals are
        /// carried as the sender computed them. Nothing in this type keeps them consistent with
        /// Items.
        /// </summary>
        [JsonPropertyName("Amount")]
        public double Amount { get; set; }

        [JsonPropertyName("AmountSum")]
        public double AmountSum { get; set; }

        [JsonPropertyName("TaxAmount")]
        public double TaxAmount { get; set; }

        [JsonPropertyName("TaxAndTollAmount")]
        public double TaxAndTollAmount { get; set; }

        [JsonPropertyName("TotalAmountWithTax")]
        public double TotalAmountWithTax { get; set; }

        [JsonPropertyName("TotalQty")]
        public double TotalQty { get; set; }

        [JsonPropertyName("PersistTotalQty")]
        public double PersistTotalQty { get; set; }

        /// <summary>
        /// Dates in these DTOs are strings, so their format is whatever the producer writes, and
        /// deserialization does no date validation.
        /// </summary>
        [JsonPropertyName("TaxEffectiveDate")]
        public string TaxEffectiveDate { get; set; }

        [JsonPropertyName("ConfirmerName")]
        public string ConfirmerName { get; set; }

        [JsonPropertyName("Supply")]
        public double Supply { get; set; }

        /// <summary>
        /// Holds the rows returned with the document; it is null when the JSON lacks Items.
        /// </summary>
        [JsonPropertyName("Items")]
        public IList<GetInvDocItemDTO> Items { get; set; }
    }

    public class GetStockDTOInInvDoc : CalrenorDTO
    {
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        
        [JsonPropertyName("AdjustDate")]
        public string AdjustDate { get; set; }

        [JsonPropertyName("PricingDate")]
        public string PricingDate { get; set; }

        [JsonPropertyName("InAdjust")]
        public bool InAdjust { get; set; }

        [JsonPropertyName("Readonly")]
        public bool Readonly { get; set; }
    }

    /// <summary>
    /// This type declares no JsonPropertyName attributes, so its member names follow whatever
    /// naming policy the serializer is configured with. The attributed members around it keep their
    /// exact names.
    /// </summary>
    public class GetInvDocKindInInvDocDTO : CalrenorDTO
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string EffectInPricing { get; set; }
        public string EffectInSupply { get; set; }
    }

    public class DirectGoodOutInvDocKindDTO : CalrenorDTO
    {
        [JsonPropertyName("Name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// One row of a returned document, holding several views of the same data. The good appears as
    /// GoodID, GoodName and Good; the unit as UnitID and Unit; the packing as PackingID and
    /// Packing; and the batch as Batch beside a flat BatchNo and Barcode. Nothing here requires
    /// which of these the sender fills.
    /// </summary>
    public class GetInvDocItemDTO : CalrenorDTO
    {
        [JsonPropertyName("RowNo")]
        public string RowNo { get; set; }
                
        /// <summary>
        /// Both GoodID and GoodName are CalrenorTreeDTO objects, not scalar values.
        /// </summary>
        [JsonPropertyName("GoodID")]
        public CalrenorTreeDTO GoodID { get; set; }

        [JsonPropertyName("GoodName")]
        public CalrenorTreeDTO GoodName { get; set; }

        [JsonPropertyName("Good")]
        public GoodDTOInInvDoc Good { get; set; }

        /// <summary>
        /// The attribute applies to the property below despite the blank line between them.
        /// </summary>
        [JsonPropertyName("Dsc")]

        public string Dsc { get; set; }

        [JsonPropertyName("UnitID")]
        public int UnitID { get; set; }

        [JsonPropertyName("UnitName")]
        public int UnitName { get; set; }
        
        [JsonPropertyName("Unit")]
        public UnitDTO Unit { get; set; }

        [JsonPropertyName("PackingID")]
        public int PackingID { get; set; }

        /// <summary>
        /// PackingInGetInvDoc adds vase and quantity figures plus the packing good's name and ID.
        /// </summary>
        [JsonPropertyName("Packing")]
        public PackingInGetInvDoc Packing { get; set; }

        [JsonPropertyName("PackCount")]
        public int PackCount { get; set; }

        [JsonPropertyName("InputQty")]
        public int InputQty { get; set; }

        [JsonPropertyName("Batch")]
        public BatchInGetInvDocDTO Batch { get; set; }

        [JsonPropertyName("Barcode")]
        public string Barcode { get; set; }

        /// <summary>
        /// SubSb, Account and Account2 are CalrenorTreeDTO here but plain CalrenorDTO in
        /// SaveInvDocItemDTO.
        /// </summary>
        [JsonPropertyName("SubSb")]
        public CalrenorTreeDTO SubSb { get; set; }

        [JsonPropertyName("Account")]
        public CalrenorTreeDTO Account { get; set; }

        [JsonPropertyName("Account2")]
        public CalrenorTreeDTO Account2 { get; set; }

        [JsonPropertyName("UnitAmount")]
        public double UnitAmount { get; set; }

        [JsonPropertyName("TaxAndTollAmount")]
        public double TaxAndTollAmount { get; set; }

        [JsonPropertyName("AccountDsc")]
        public string AccountDsc { get; set; }

        [JsonPropertyName("SubSbDsc")]
        public string SubSbDsc { get; set; }

        /// <summary>
        /// Amount, AmountWithTax and Qty arrive as the sender computed them. TaxPercent and
        /// TaxAndTollPercent are not applied to them in this type.
        /// </summary>
        [JsonPropertyName("Amount")]
        public double Amount { get; set; }

        [JsonPropertyName("AmountWithTax")]
        public double AmountWithTax { get; set; }

        [JsonPropertyName("Qty")]
        public double Qty { get; set; }

        [JsonPropertyName("VaseCount")]
        public int VaseCount { get; set; }


        [JsonPropertyName("BatchNo")]
        public string BatchNo { get; set; }

        [JsonPropertyName("TaxPercent")]
        public double TaxPercent { get; set; }

        [JsonPropertyName("TaxAndTollPercent")]
        public double TaxAndTollPercent { get; set; }
    }

    /// <summary>
    /// Packing detail for a returned row. VaseInPack, QtyInVase and Qty are independent doubles,
    /// and this type enforces no relation between them.
    /// </summary>
    public class PackingInGetInvDoc : CalrenorDTO
    {
        [JsonPropertyName("VaseInPack")]
        public double VaseInPack { get; set; }

        [JsonPropertyName("QtyInVase")]
        public double QtyInVase { get; set; }

        [JsonPropertyName("Qty")]
        public double Qty { get; set; }

        [JsonPropertyName("PackingGoodName")]
        public string PackingGoodName { get; set; }

        
        [JsonPropertyName("PackingGoodID")]
        public int PackingGoodID { get; set; }
        
        [JsonPropertyName("Name")]
        public string Name { get; set; }

           
    }

    /// <summary>
    /// The good shape returned inside an item derives from CalrenorTreeDTO rather than CalrenorDTO,
    /// and DefaultUnitOrPackingID is a single int.
    /// </summary>
    public class GoodDTOInInvDoc : CalrenorTreeDTO
    {
        [JsonPropertyName("DefaultUnitOrPackingID")]
        public int DefaultUnitOrPackingID { get; set; }

        [JsonPropertyName("Unit")]
        public UnitDTO Unit { get; set; }
    }

    /// <summary>
    /// Shared by GetInvDocItemDTO.Unit and GoodDTOInInvDoc.Unit.
    /// </summary>
    public class UnitDTO : CalrenorDTO  
    {
        [JsonPropertyName("Name")]
        public string Name { get; set; }
    }

    public class BatchInSaveInvDocDTO : CalrenorDTO
    {
        [JsonPropertyName("BatchNo")]
        public string BatchNo { get; set; }
    }

    /// <summary>
    /// The read-side batch adds Barcode to the BatchNo that BatchInSaveInvDocDTO carries.
    /// </summary>
    public class BatchInGetInvDocDTO : CalrenorDTO
    {
        [JsonPropertyName("BatchNo")]
        public string BatchNo { get; set; }

        [JsonPropertyName("Barcode")]
        public string Barcode { get; set; }
    }

    public class GetListInvDocRefBizTypeDTO
    {
        [JsonPropertyName("Text")]
        public string Text { get; set; }

        [JsonPropertyName("Value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// A flat summary of a referenced document with no base type. Unlike FinDocDTO it has no
    /// RefDoc, so it cannot nest.
    /// </summary>
    public class InvDocRefDocDTO
    {
        [JsonPropertyName("DocDate")]
        public string DocDate { get; set; }

        [JsonPropertyName("DocNo")]
        public int DocNo { get; set; }

        [JsonPropertyName("DocKindTitle")]
        public string DocKindTitle { get; set; }

        [JsonPropertyName("Comments")]
        public string Comments { get; set; }
    }

    /// <summary>
    /// Reports a status change over several documents: two counts, a message and the target status
    /// title. Nothing here ties ChangedDocsCount to DocsCount, and both default to 0.
    /// </summary>
    public class ChangeStatusDocsDTO
    {
        [JsonPropertyName("DocsCount")]
        public int DocsCount { get; set; }

        [JsonPropertyName("ChangedDocsCount")]
        public int ChangedDocsCount { get; set; }

        [JsonPropertyName("Message")]
        public string Message { get; set; }

        [JsonPropertyName("ToStatusTitle")]
        public string ToStatusTitle { get; set; }
    }

    /// <summary>
    /// The conversion result is a report flag and a message, with no base type.
    /// </summary>
    public class SaveConvertToInvDocsDTO
    {
        [JsonPropertyName("HasReport")]
        public bool HasReport { get; set; }

        [JsonPropertyName("MessageResult")]
        public string MessageResult { get; set; }
    }

}
