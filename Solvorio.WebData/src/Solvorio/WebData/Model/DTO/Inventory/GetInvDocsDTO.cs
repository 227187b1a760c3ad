/*
 * Flat row that joins inventory document header fields with one item's details, all under fixed
 * JSON keys. The header side holds number, date, status, kind, totals and attachment count. The
 * item side holds row number, good, quantity, amount, and account, center, project and place
 * names. The class only carries data, and the values are filled elsewhere.
 */
using System.Text.Json.Serialization;
using Solvorio.AccessControl;
using Solvorio.Inventory;
using Solvorio.Kernel;

namespace Solvorio.WebData.Model.DTO.Inventory;

public class GetInvDocsDTO
{
	[JsonPropertyName("DocNo")]
	public int          DocNo           { get; set; }
	[JsonPropertyName("DocDate")]
	public string       DocDate         { get; set; }
	[JsonPropertyName("Comments")]
	public string       Comments        { get; set; }
	[JsonPropertyName("QtyComments")]
	public string       QtyComments     { get; set; }
	[JsonPropertyName("ItemRowNo")] 
	public int          ItemRowNo       { get; set; }
	[JsonPropertyName("ItemGoodName")]
	public string       ItemGoodName    { get; set; }
	[JsonPropertyName("ItemInputQty")]
	public double       ItemInputQty    { get; set; }
	[JsonPropertyName("ItemAmount")]
	public double       ItemAmount      { get; set; }
	[JsonPropertyName("ItemDsc")] 
	public string       ItemDsc         { get; set; }
	[JsonPropertyName("SubSbCodeName")]
	public string       SubSbCodeName        { get; set; }
	[JsonPropertyName("ItemAccountCodeName")]
	public string       ItemAccountCodeName  { get; set; }
	[JsonPropertyName("ItemAccount2CodeName")]
	public string       ItemAccount2CodeName { get; set; }
	[JsonPropertyName("ItemSubSbCodeName")]
	public string       ItemSubSbCodeName    { get; set; }
	[JsonPropertyName("CenterCodeName")]
	public string       CenterCodeName       { get; set; }
	[JsonPropertyName("ProjectCodeName")]
	public string       ProjectCodeName      { get; set; }
	[JsonPropertyName("PlaceCodeName")]
	public string       PlaceCodeName        { get; set; }
	/// <summary>
	/// InvDocType is a bare int rather than an enum like DocStatus, DocKind and QtyStatus, so any
	/// integer is accepted when it is read.
	/// </summary>
	[JsonPropertyName("InvDocType")] 
	public int          InvDocType           { get; set; }
	[JsonPropertyName("ID")]
	public int          ID            { get; set; }
	[JsonPropertyName("InvDocStatusTitle")]
	public string       InvDocStatusTitle   { get; set; }
	/// <summary>
	/// Each enum has a matching Title string beside it, such as DocStatusTitle and DocKindTitle;
	/// each pair is filled separately, and the class does not derive one from the other.
	/// </summary>
	[JsonPropertyName("DocStatus")]
	public EDocStatus   DocStatus     { get; set; }
	[JsonPropertyName("DocStatusTitle")]
	public string       DocStatusTitle    { get; set; }
	[JsonPropertyName("RefDocNo")]
	public int          RefDocNo     { get; set; }
	[JsonPropertyName("DocKindTitle")]
	public string       DocKindTitle      { get; set; }
	[JsonPropertyName("DocKind")]
	public EDocKind     DocKind           { get; set; }
	[JsonPropertyName("InvDocKindID")]
	public int          InvDocKindID  { get; set; }
	[JsonPropertyName("InvDocKindTitle")]
	public string       InvDocKindTitle   { get; set; }
	[JsonPropertyName("QtyStatus")]
	public EQtyStatus   QtyStatus     { get; set; }
	/// <summary>
	/// Amount and TotalQty are doubles held beside ItemAmount and ItemInputQty, and this class does
	/// not sum the items into them.
	/// </summary>
	[JsonPropertyName("Amount")] 
	public double       Amount        { get; set; }
	[JsonPropertyName("TotalQty")]
	public double       TotalQty      { get; set; }
	/// <summary>
	/// AttachmentCount and IsSystemObj default to 0 and false when missing from the JSON.
	/// </summary>
	[JsonPropertyName("AttachmentCount")]
	public int          AttachmentCount  { get; set; }
	[JsonPropertyName("IsSystemObj")]
	public bool         IsSystemObj       { get; set; }
}
