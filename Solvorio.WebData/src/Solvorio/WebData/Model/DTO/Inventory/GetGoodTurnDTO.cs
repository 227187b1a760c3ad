/*
 * One row of in and out movement data for a good, kept flat under fixed JSON keys. It holds
 * quantities and amounts in and out, earlier and remaining figures, and the stock, unit, good,
 * batch and document the row belongs to. The class only carries values and does not compute or
 * check any relation between the In, Out, Old and Remain figures, so whoever fills it owns their
 * consistency.
 */
using System.Text.Json.Serialization;
using Solvorio.Inventory;

namespace Solvorio.WebData.Model.DTO.Inventory;

public class GetGoodTurnDTO
{
	/// <summary>
	/// The amount and quantity fields are doubles, so sums built from them on the receiving side
	/// can carry floating-point rounding; for example, 0.1 + 0.2 gives 0.30000000000000004.
	/// </summary>
	[JsonPropertyName("AmountIn")]
	public double           AmountIn          { get; set; }
	[JsonPropertyName("AmountOut")] 
	public double           AmountOut         { get; set; }
	[JsonPropertyName("UnitAmountIn")]
	public double           UnitAmountIn      { get; set; }
	[JsonPropertyName("UnitAmountOut")]
	public double           UnitAmountOut     { get; set; }
	[JsonPropertyName("OldAmount")]
	public double           OldAmount         { get; set; }
	[JsonPropertyName("OldRemain")]
	public double           OldRemain         { get; set; }
	[JsonPropertyName("OldUnitAmount")]
	public double           OldUnitAmount     { get; set; }
	[JsonPropertyName("RemainAmount")]
	public double           RemainAmount      { get; set; }
	[JsonPropertyName("RemainUnitAmount")]
	public double           RemainUnitAmount  { get; set; }
	[JsonPropertyName("StockId")]
	public int              StockId           { get; set; }
	[JsonPropertyName("StockName")]
	public string           StockName         { get; set; }
	/// <summary>
	/// StockCode and GoodCode are long while StockId, GoodID, UnitID, BatchID and DocID are int, so
	/// codes and identifiers are separate values and must not be swapped.
	/// </summary>
	[JsonPropertyName("StockCode")]
	public long             StockCode         { get; set; }
	[JsonPropertyName("UnitID")]
	public int              UnitID            { get; set; }
	[JsonPropertyName("UnitName")]
	public string           UnitName          { get; set; }
	[JsonPropertyName("GoodCode")]
	public long             GoodCode          { get; set; }
	[JsonPropertyName("GoodID")]
	public int              GoodID            { get; set; }
	[JsonPropertyName("GoodCodeName")]
	public string           GoodCodeName      { get; set; }
	[JsonPropertyName("GoodName")]
	public string           GoodName          { get; set; }
	[JsonPropertyName("GoodComments")] 
	public string           GoodComments      { get; set; }
	[JsonPropertyName("GoodLocationTitle")]
	public string           GoodLocationTitle { get; set; }
	[JsonPropertyName("GoodWeight")]
	public double           GoodWeight        { get; set; }
	/// <summary>
	/// ExpireDate, ExpireMDate and DocDate are plain strings with no parsing or format rule here,
	/// so the text sent is whatever the producer wrote.
	/// </summary>
	[JsonPropertyName("ExpireDate")] 
	public string           ExpireDate        { get; set; }
	[JsonPropertyName("ExpireMDate")]
	public string           ExpireMDate       { get; set; }
	[JsonPropertyName("HasExpireDate")]
	public bool             HasExpireDate     { get; set; }
	[JsonPropertyName("Barcode")]
	public string           Barcode           { get; set; }
	[JsonPropertyName("BatchID")]
	public int              BatchID           { get; set; }
	[JsonPropertyName("BatchName")]
	public string           BatchName         { get; set; }
	[JsonPropertyName("BatchNo")]
	public string           BatchNo           { get; set; }
	[JsonPropertyName("DocDate")]
	public string           DocDate           { get; set; }
	[JsonPropertyName("DocID")]
	public int              DocID             { get; set; }
	[JsonPropertyName("DocKindTitle")]
	public string           DocKindTitle      { get; set; }
	[JsonPropertyName("DocNoSt")]
	public string           DocNoSt           { get; set; }
	[JsonPropertyName("DocTypeTitle")]
	public string           DocTypeTitle      { get; set; }
	/// <summary>
	/// DocType is the EInvDocType enum while DocTypeTitle beside it is free text; the two are set
	/// separately and nothing here keeps them in step.
	/// </summary>
	[JsonPropertyName("DocType")] 
	public EInvDocType      DocType           { get; set; }
	[JsonPropertyName("DocNo")]
	public int              DocNo             { get; set; }
	[JsonPropertyName("Dsc")]
	public string           Dsc               { get; set; }
	[JsonPropertyName("QtyIn")]
	public double           QtyIn             { get; set; }
	[JsonPropertyName("QtyOut")]
	public double           QtyOut            { get; set; }
	/// <summary>
	/// QtyStatus uses the EQtyStatus enum, the same type as in GetInvDocsDTO, so both payloads
	/// share its values.
	/// </summary>
	[JsonPropertyName("QtyStatus")]
	public EQtyStatus       QtyStatus         { get; set; }
	[JsonPropertyName("SecondaryQtyTitle")]
	public string           SecondaryQtyTitle { get; set; }
	[JsonPropertyName("Remain")]
	public double           Remain            { get; set; }
	[JsonPropertyName("Taged")]
	public bool             Taged             { get; set; }
	[JsonPropertyName("Title")]
	public string           Title             { get; set; }
}
