/*
 * Extends FinDocDTO with place, project, center and stock data plus status and type text. Place,
 * Project and Center are CalrenorTreeDTO objects, each with a separate Dsc string beside it.
 */
using System.Text.Json.Serialization;
using WebSolvorio.Model.DTO;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Inventory;

public class GetInvRequestDTO: FinDocDTO
{
	[JsonPropertyName("PlaceDsc")]
	public string       PlaceDsc        { get; set; }
	
	[JsonPropertyName("Place")]
	public CalrenorTreeDTO   Place      { get; set; }
	
	[JsonPropertyName("UserAllowConfirm")]
	public bool         UserAllowConfirm  { get; set; }
	
	[JsonPropertyName("ProjectDsc")]
	public string       ProjectDsc      { get; set; }
	
	[JsonPropertyName("Project")]
	public CalrenorTreeDTO   Project    { get; set; }
	
	[JsonPropertyName("SubSbDsc")]
	public string       SubSbDsc     { get; set; }
	
	[JsonPropertyName("CenterDsc")]
	public string       CenterDsc       { get; set; }
	
	[JsonPropertyName("Center")]
	public CalrenorTreeDTO   Center    { get; set; }
	
	[JsonPropertyName("DocStatusTitle")]
	public string       DocStatusTitle   { get; set; }
	
	[JsonPropertyName("DocType")]
	public string       DocType          { get; set; }
	
	[JsonPropertyName("DocTypeTitle")]
	public string       DocTypeTitle     { get; set; }
	
	[JsonPropertyName("StockName")]
	public string       StockName       { get; set; }
	
	/// <summary>
	/// Stock is a plain string here, while Place, Project and Center are objects.
	/// </summary>
	[JsonPropertyName("Stock")]
	public string       Stock    { get; set; }
	
	/// <summary>
	/// Readonly and ExistTypeContract are nullable, so they stay null when their keys are missing
	/// rather than reading as false.
	/// </summary>
	[JsonPropertyName("Readonly")]
	public bool?    Readonly     { get; set; }
	
	[JsonPropertyName("ExistTypeContract")]
	public bool?    ExistTypeContract    { get; set; }
}
