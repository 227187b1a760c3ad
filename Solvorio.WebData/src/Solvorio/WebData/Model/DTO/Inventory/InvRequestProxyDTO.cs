/*
 * Extends CalrenorPersistableDTO with place and project names, a string date, status as both enum
 * and title, comments, attachment count, document number and a read-only flag.
 */
using System.Text.Json.Serialization;
using Solvorio.Kernel;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Inventory;

public class InvRequestProxyDTO : CalrenorPersistableDTO
{
	[JsonPropertyName("PlaceName")]
	public string          PlaceName         { get; set; }
	
	[JsonPropertyName("ProjectName")]
	public string          ProjectName       { get; set; }
	
	[JsonPropertyName("DocDate")]
	public string          DocDate           { get; set; }
	
	[JsonPropertyName("DocStatus")]
	public EDocStatus      DocStatus         { get; set; }
	
	[JsonPropertyName("DocStatusTitle")]
	public string          DocStatusTitle    { get; set; }
	
	[JsonPropertyName("Comments")]
	public string          Comments          { get; set; }
	
	[JsonPropertyName("AttachmentCount")]
	public int             AttachmentCount   { get; set; }
	
	[JsonPropertyName("DocNo")]
	public int DocNo        { get; set; }
	
	/// <summary>
	/// Readonly here is a plain bool, so a missing key reads as false, unlike the nullable Readonly
	/// in GetInvRequestDTO.
	/// </summary>
	[JsonPropertyName("Readonly")]
	public bool            Readonly          { set; get; }
}
