/*
 * Sale report groupings, mirroring the purchase ones with Customer in Vendor's place.
 */
namespace Solvorio.WebData.Model;

public enum ERptSaleReportGroupBy
{
    Good,
    Customer,
    Summary,
    SummaryMonthly,
    SummaryDaily,
};
