/*
 * Base data-transfer shapes: an ID-only root with persistable and tree variants. JsonPropertyName
 * pins each JSON name as written, so a serializer naming policy does not rename these properties.
 */
using System.Text.Json.Serialization;

namespace WebCommon;

public class CalrenorDTO
{
	[JsonPropertyName("ID")]
	public int  ID { get; set; }
	
}

public class CalrenorPersistableDTO:CalrenorDTO
{
	[JsonPropertyName("ObjVer")]
	public int ObjVer { get; set; }	
	
	[JsonPropertyName("IsIdle")]
	public bool IsIdle { get; set; }	
}

public class CalrenorTreeDTO:CalrenorDTO
{
	[JsonPropertyName("Code")]
	public long Code { get; set; }

	[JsonPropertyName("CodeName")]
	public string CodeName { get; set; }
	
	[JsonPropertyName("Name")]
	public string Name { get; set; }

}
