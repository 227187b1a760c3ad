/*
 * Works out, for each row of a delivery permit, how much of the referenced sale order's quantity
 * and discount is still open, and rejects the permit when its rows go beyond that.
 * GetAvailableOrdersQty loads the order and sums each good's ordered quantity, amount and
 * discount. It subtracts what other active permits on the same order already hold and caps rows by
 * the remaining credit. The two validation methods use these figures and throw on excess, and
 * Validate runs both only for active documents up to the registered status.
 */
using Solvorio.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Resource;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.AccessControl;

namespace Solvorio.Sale
{
    public class CDeliveryPermit : CSaleDocBase
    {
        public string ExpirationDate { get; set; }
        public override string DocTypeTitle => CSaleMgr.DeliveryPermitTitle;
        public override string PluralDocTypeTitle => CSaleMgr.DeliveryPermitsTitle;
        public static string DOC_TYPE => "DeliveryPermit";
        public override string LatinDocTypeTitle => DOC_TYPE;

        /// <summary>
        /// Opens its own session and closes it in finally, so the session is released even when the
        /// calculation throws.
        /// </summary>
        public Dictionary<CSaleDocItem, double[]> GetAvailableOrdersQty()
        {
            DBSession dbs = new DBSession();
            try
            {
                return GetAvailableOrdersQty(dbs);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Returns three numbers per row: [0] quantity still allowed, [1] discount still allowed,
        /// [2] the order's total discount for the good. Returns null with no referenced or loadable
        /// order. Rows are walked in order and each consumes quantity, discount and credit, so
        /// later rows of the same good see less.
        /// </summary>
        public virtual Dictionary<CSaleDocItem, double[]> GetAvailableOrdersQty(DBSession dbs)
        {
            if (RefDocID == 0)
                return null;
            CSaleOrder order = Get<CSaleOrder>(dbs, RefDocID);
            if (order == null)
                return null;
            var usedDeliveryPermits = OtherDeliveryPermits(dbs);
            // Permited holds the quantity [0] and discount [1] that other permits already took for
            // each good; it is an array so the loop below can add this permit's rows into it.
            var ordersQtyByGood = order.Items.GroupBy(x => x.GoodID)
                .Select(x => new { GoodID = x.Key, qty = x.Sum(i => i.Qty), amount = x.Sum(i => i.PureAmount), discount = x.Sum(i => i.DiscountAmount), Permited = new double[2]{ usedDeliveryPermits?.SelectMany(p => p.Items.Where(pi => pi.GoodID == x.Key)).Sum(pi => pi.Qty) ?? 0 , usedDeliveryPermits?.SelectMany(p => p.Items.Where(pi => pi.GoodID == x.Key)).Sum(pi => pi.DiscountAmount) ?? 0 } }).ToList();
            var remainCreditaAmount = DebitedCreditRemain(dbs, true);
            var Result = new Dictionary<CSaleDocItem, double[]>();
            foreach (var item in Items)
            {
                double[] addedResult = new double[3];
                Result.Add(item, addedResult);
                var availableOrder = ordersQtyByGood.FirstOrDefault(x => x.GoodID == item.GoodID);
                // A row left at zeros has nothing available: credit is used up, the good is not on
                // the order, or all its ordered quantity is already permitted.
                if (remainCreditaAmount <= 0 || availableOrder == null || availableOrder.qty <= availableOrder.Permited[0])
                    continue;
                // Example: 10 ordered and 4 on other permits gives 6; at unit price 200 with
                // credit 1000, 6 × 200 = 1200 exceeds credit, so the row is cut to 1000 / 200 = 5.
                addedResult[0] = availableOrder.qty - availableOrder.Permited[0];
                if (item.UnitAmount > 0 && item.UnitAmount * addedResult[0] > remainCreditaAmount)
                    addedResult[0] = remainCreditaAmount / item.UnitAmount;

                if (item.DiscountAmount > 0)
                {
                    addedResult[1] = Math.Max(0, availableOrder.discount - availableOrder.Permited[1]);
                    // Also capped by this row's share of the order discount, in proportion to its
                    // pure amount against the order's pure amount for the good, then rounded down
                    // to a whole number.
                    addedResult[1] = Math.Floor(Math.Min(addedResult[1], availableOrder.discount * item.PureAmount / availableOrder.amount));
                    availableOrder.Permited[1] += item.DiscountAmount;
                }
                addedResult[2] = availableOrder.discount;

                addedResult[0] = Math.Floor(addedResult[0] * 100) / 100;
                // Adding this row's quantity and taking off its amount with tax makes later rows
                // draw only on what is left.
                availableOrder.Permited[0] += item.Qty;
                remainCreditaAmount -= (item.AmountWithTax);
            }
            return Result;
        }

        private IList<CDeliveryPermit> OtherDeliveryPermits(DBSession dbs)
        {
            return GetList<CDeliveryPermit>(dbs, new QueryParam { Condition = Condition.Merge(Condition.GetActiveCondition(),
                                    Condition.MakeNumeric("{0}.GenericDoc.RefDoc", RefDocID),
                                    Condition.MakeNumericNotEqual("{0}", ID)) } );
        }

        /// <summary>
        /// Throws when the summed quantity of a good over a row and the rows after it exceeds that
        /// row's available quantity. With dirtyQtyOnly, the check is skipped unless some row's quantity or unit
        /// price changed, and only changed rows are checked.
        /// </summary>
        public virtual void ValidateAvailableOrdersQty(DBSession dbs, bool dirtyQtyOnly = false)
        {
            if (Items?.Any() != true)
                return;
            if (dirtyQtyOnly)
            {
                var isrowDirty = Items.Any(x => x.IsDirty(nameof(x.Qty), true) || x.IsDirty(nameof(x.UnitAmount), true));
                if (isrowDirty == false)
                    return;
            }
            // Registered documents skip the check when no row's quantity or unit price rose above
            // its loaded value and the payable amount didn't rise above the stored one.
            if (DocStatus >= EDocStatus.OPRegistered)
            {
                var isRowIncrease = Items.All(x => x.Qty <= Convert.ToDouble(x.GetLoadedState(nameof(x.Qty)))
                && x.UnitAmount <= Convert.ToDouble(x.GetLoadedState(nameof(x.UnitAmount))));
                if (isRowIncrease && PayableAmount <= Convert.ToDouble(GetLoadedState(nameof(PersistPayableAmount))))  //اگر اضافه نبود
                    return;
            }
            var availableOrdersQty = GetAvailableOrdersQty(dbs) ?? new Dictionary<CSaleDocItem, double[]>();
            foreach (var x in Items.Where(x => !dirtyQtyOnly || x.IsDirty("Qty", true) || x.IsDirty("UnitAmount", true)))
            {
                availableOrdersQty.TryGetValue(x, out var qtyarr);
                var availableorderqty = Math.Max(qtyarr?[0] ?? 0, 0);
                // Earlier rows of the same good are already subtracted inside the available
                // figure, so only this row and later ones are summed; ReferenceEquals finds this
                // exact row instance.
                if (Items.SkipWhile(y => !ReferenceEquals(y, x)).Where(y => y.GoodID == x.GoodID).Sum(z => z.DiscountType == EDiscountType.SkipchArzeshAfzode ? z.Qty - z.ItemDiscount : z.Qty) > availableorderqty)
                {
                    throw new Exception("بر اساس مانده مرجع يا اعتبار حداكثر مقدار مجاز {0} مقدار {1} {2} مي باشد! ".Translate(x.GoodName, availableorderqty, x.UnitName));
                }
            }
        }

        /// <summary>
        /// Always returns null, since failures surface as exceptions. Documents below the
        /// registered status check every row, registered ones only changed rows.
        /// </summary>
        public override string Validate(DBSession dbs, bool asException = true)
        {
            base.Validate(dbs);
            if (IsActive && DocStatus <= EDocStatus.OPRegistered)
            {
                ValidateAvailableOrdersQty(dbs, DocStatus == EDocStatus.OPRegistered);
                ValidateAvailableOrdersDiscount(dbs, DocStatus == EDocStatus.OPRegistered);
            }
            return null;
        }

        /// <summary>
        /// The first query sums ItemDiscount per good on the referenced order; the second sums it
        /// per good over other active permits on that order.
        /// </summary>
        private void ValidateAvailableOrdersDiscount(DBSession dbs, bool dirtyQtyOnly = false)
        {
            if (Items?.Any() != true)
                return;
            var lastDiscount = GetList<ViewModel>(dbs, typeof(CSaleDocItem),
                new QueryParam
                {
                    Select = $"{{0}}.Good.ID as GoodID, Sum({{0}}.ItemDiscount) as ItemDiscount",
                    Condition = Condition.MakeNumeric($"{{0}}.SaleDoc", RefDocID) + " Group By {0}.Good.ID"
                });
            var Result = GetList<ViewModel>(dbs, typeof(CDeliveryPermit),
                new QueryParam
                {
                    Select = $"i.Good.ID as GoodID, Sum(i.ItemDiscount) as ItemDiscount",
                    Join = $"join {{0}}.Items i",
                    Condition = Condition.Merge(Condition.GetActiveCondition(),
                                    Condition.MakeNumeric("{0}.GenericDoc.RefDoc", RefDocID),
                                    Condition.MakeNumericNotEqual("{0}", ID)) + " Group By i.Good.ID"
                });

            foreach (var x in Items.Where(x => !dirtyQtyOnly || x.IsDirty("ItemDiscount", true)))
            {
                var lastdiscount = (double)(lastDiscount.FirstOrDefault(c => (int)c["GoodID"] == x.GoodID)?["ItemDiscount"] ?? 0.0);
                // These two discount types check a row alone against the order total; other types
                // check this permit's discounts for the good plus other permits'. Example: order
                // 100, other permits 60, rows 30 and 20 give 110, which throws.
                if (x.DiscountType == EDiscountType.DarsadBedonTakhfif || x.DiscountType == EDiscountType.ArzeshAfzodeBedonTakhfif)
                {
                    if (x.ItemDiscount > lastdiscount)
                        throw new Exception("بر اساس مانده مرجع يا اعتبار حداكثر مقدار مجاز تخفيف {0} مقدار {1} مي باشد! ".Translate(x.GoodName, lastdiscount));
                }
                else
                {
                    var lastQtyDiscount = (double)(Result.Where(c => (int)c["GoodID"] == x.GoodID).Sum(s => (double)s["ItemDiscount"]));
                    if (Items.Where(y => y.GoodID == x.GoodID).Sum(z => z.ItemDiscount) + lastQtyDiscount > lastdiscount)
                    {
                        throw new Exception("بر اساس مانده مرجع يا اعتبار حداكثر مقدار مجاز تخفيف {0} مقدار {1} مي باشد! ".Translate(x.GoodName, lastdiscount));
                    }
                }
            }
        }
    }
}
