/*
 * Purchase review choices, by good or vendor; Good is 0.
 */
namespace Solvorio.WebData.Model;

public enum ERptPurchaseReview
{
    Good,
    Vendor,
};
