using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Sale;

/// <summary>
/// The sale document's customer and sale price, and a sale item's good, batch, unit and packing, as GetSaleDocDTO
/// names them.
/// </summary>
public class GetCustomerInSaleDocDTO : CalrenorTreeDTO
{
    [JsonPropertyName("SubSb")]
    public CalrenorTreeDTO SubSb { get; set; }
}

public class GetSalePriceInSaleDocDTO : GetSalePriceInSaleDocItemInSaleDocDTO
{
}

public class GetGoodInSaleDocItemDTO : CalrenorTreeDTO
{
}

public class GetBatchInSaleDocItemDTO : GetBatchInSaleDocDTO
{
}

public class GetUnitInSaleDocItemDTO : CalrenorDTO
{
    [JsonPropertyName("Name")]
    public string Name { get; set; }
}

public class GetPackingInSaleDocItemDTO : CalrenorDTO
{
    [JsonPropertyName("Name")]
    public string Name { get; set; }
    [JsonPropertyName("Qty")]
    public double Qty { get; set; }
}
