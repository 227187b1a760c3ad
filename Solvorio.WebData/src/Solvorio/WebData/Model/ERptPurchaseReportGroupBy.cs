/*
 * Groupings for the purchase report: by good, vendor, or summary periods.
 */
namespace Solvorio.WebData.Model;

public enum ERptPurchaseReportGroupBy
{
    Good,
    Vendor,
    Summary,
    SummaryMonthly,
    SummaryDaily,
};
