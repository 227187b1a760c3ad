/*
 * Two averaging choices for a sale report; arAvg is the default 0.
 */
namespace Solvorio.WebData.Model
{
    public enum ERptSaleAccDemandAvgType
    {
        arAvg,
        wAvg
    }
}
