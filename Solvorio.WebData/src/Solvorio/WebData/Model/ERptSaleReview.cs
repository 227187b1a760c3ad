/*
 * Sale review choices by good, customer or sale agent; Good is 0.
 */
namespace Solvorio.WebData.Model;

public enum ERptSaleReview
{
    Good,
    Customer,
    SaleAgent
};
