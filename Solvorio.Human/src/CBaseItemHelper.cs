/*
 * Keeps a process-wide cache of all base items loaded from the BaseItem table and serves filtered,
 * sorted views of it. Every read of AllBaseItems first runs a checksum query over the whole table
 * and reloads the cache when the checksum differs from the last one seen, so edits made elsewhere
 * are picked up on the next read. The list helpers build on AllBaseItems, the wage-cycle helpers
 * narrow it to the item IDs a cycle uses, and the lookup helpers search it by value index, ID or
 * variable name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate;
using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Human
{
    public static class CBaseItemHelper
    {
        #region CBaseItem Staff
        public static IList<CBaseItem> AllBaseItems
        {
            get
            {
                // The checksum check runs on every access. The ?? covers a first access where the
                // stored checksum and the table checksum are both 0, e.g. an empty table, and
                // nothing has been loaded yet.
                if (!CheckCacheIsValid())
                    return Refresh();
                return all_base_items ?? Refresh();
            }
        }
        private static IList<CBaseItem> all_base_items = null;

        /// <summary>
        /// Last checksum seen; it starts at 0, the same value the query returns for an empty table.
        /// </summary>
        private static int _TableHash = 0;
        private static bool CheckCacheIsValid()
        {
            // isnull turns the NULL that CHECKSUM_AGG gives over zero rows into 0, so the
            // conversions below always receive a number.
            var TableHash = CPersistable.GetSqlList<object>("SELECT isnull(CHECKSUM_AGG(BINARY_CHECKSUM(*)), 0) AS TableHash FROM BaseItem")
                .FirstOrDefault();
            var CheckValid = true;
            // Any difference, including the first read after start-up when the table has rows,
            // marks the cache stale and stores the new checksum for the next comparison.
            if (_TableHash != Convert.ToInt64($"{TableHash}"))
            {
                CheckValid = false;
                _TableHash = Convert.ToInt32($"{TableHash}");
            }
            return (CheckValid);
        }

        public static IList<CBaseItem> Refresh()
        {
            return CalrenorOther.RunWithDBISession<IList<CBaseItem>>(s => { return Refresh(s); }, false);
        }

        public static IList<CBaseItem> Refresh(DBSession dbs)
        {
            return Refresh(dbs?.Session);
        }

        public static IList<CBaseItem> Refresh(ISession s)
        {
            // Every Refresh overload ends here: the loaded list, ordered by DisplayOrder, replaces
            // the shared cache and is also returned.
            return all_base_items = CPersistable.GetList<CBaseItem>(s, "order by {0}.DisplayOrder");
        }

        /// <returns>لیست بدست آمده همواره مرتب شده است</returns>
        public static IList<CBaseItem> GetList(
            EBaseItemOrder xBaseItemOrder = EBaseItemOrder.Title)
        {
            // BillDisplay and Title produce new sorted lists, and Title treats null titles as
            // empty so they sort first. Any other order value returns the cached list itself in
            // DisplayOrder order, so callers must not modify it.
            switch (xBaseItemOrder)
            {
                case EBaseItemOrder.BillDisplay:
                    return AllBaseItems.OrderBy(x => x.BillDisplay).ToList();
                case EBaseItemOrder.Title:
                    return AllBaseItems.OrderBy(x => x.Title ?? "").ToList();
            }

            return AllBaseItems;
        }

        public static IList<CBaseItem> GetNonCalculativeList(
            EBaseItemOrder xBaseItemOrder = EBaseItemOrder.Title)
        {
            switch (xBaseItemOrder)
            {
                case EBaseItemOrder.BillDisplay:
                    return AllBaseItems.Where(x => x.ItemType != EItemType.Calculative)
                        .OrderBy(x => x.BillDisplay).ToList();
                case EBaseItemOrder.Title:
                    return AllBaseItems.Where(x => x.ItemType != EItemType.Calculative)
                        .OrderBy(x => x.Title).ToList();
            }
            return AllBaseItems.Where(x => x.ItemType != EItemType.Calculative).ToList();
        }

        /// <param name="xEditablesOnly">آیا فقط آیتم های قابل ویرایش نمایش داده شوند؟</param>
        /// <returns>لیست بدست آمده همواره مرتب شده است</returns>
        public static IList<CBaseItem> GetCurrentCycleList(bool xEditablesOnly = false,
            EBaseItemOrder xBaseItemOrder = EBaseItemOrder.Title, bool xContinuesOnly = false, bool xNonContinuesOnly = false)
        {
            return GetWageCycleItemsList(CHumanMgr.Instance().CurrentWageCycle, xEditablesOnly, xBaseItemOrder, xContinuesOnly, xNonContinuesOnly);
        }

        /// <param name="xEditablesOnly">آیا فقط آیتم های قابل ویرایش نمایش داده شوند؟</param>
        /// <returns>لیست بدست آمده همواره مرتب شده است</returns>
        public static IList<CBaseItem> GetWageCycleItemsList(CWageCycle xWageCycle, bool xEditablesOnly = false,
            EBaseItemOrder xBaseItemOrder = EBaseItemOrder.Title, bool xContinuesOnly = false,
            bool xNonContinuesOnly = false)
        {
            var biIds = xWageCycle.GetBaseItemIDs();

            #region Refresh if item not exists.
            // If the cycle references an ID the cache lacks, the cache is reloaded before
            // filtering; IDs still missing after the reload are simply left out.
            if (biIds.Any(x => !AllBaseItems.Any(y => y.ID == x)))
                Refresh();
            #endregion

            // The two flags are opposite filters on ResetOnNextMonth: xContinuesOnly keeps items
            // where it is false, xNonContinuesOnly keeps items where it is true, and setting both
            // returns an empty list.
            var retVal = GetList(xBaseItemOrder)
                .Where(x => biIds.Contains(x.ID) &&
                            (!xContinuesOnly || !x.ResetOnNextMonth) &&
                            (!xNonContinuesOnly || x.ResetOnNextMonth)).ToList();

            if (!xEditablesOnly)
                return retVal;

            // فقط قلم های غیر محاسباتی که اجازه منظور متغیرهای ماهانه دارند 
            var editContinuous = AccessMgr.Instance().CurrentUser.IsPermitted("EDIT_WAGE_CONTINUOUS_ITEMS");
            // Calculative items are never editable; items marked Continuous are kept only when the
            // current user holds the named permission.
            return retVal
                .Where(x => x.ItemType != EItemType.Calculative && (!x.Continuous || editContinuous))
                .ToList();
        }

        /// <returns>ممکن است نال باشد</returns>
        public static CBaseItem GetItem(int xValueIndex)
        {
            return AllBaseItems?.FirstOrDefault(x => x.ValueIndex == xValueIndex);
        }

        public static CBaseItem GetItemByID(int xID)
        {
            return AllBaseItems?.FirstOrDefault(x => x.ID == xID);
        }

        /// <returns>اگر نباشد -1 را بازگرداند</returns>
        public static int GetIndex(string xVarName, bool xThrowException = false)
        {
            // With xThrowException false, a missing name gives -1; with true, GetItem throws
            // instead.
            return GetItem(xVarName, xThrowException)?.ValueIndex ?? -1;
        }

        /// <summary>
        /// جستجوی آیتمی با نام داده شده و بازگرداندن آن
        /// </summary>
        /// <param name="xVarName">نام متغیر آیتم پایه</param>
        /// <param name="xThrowException">آیا در صورت عدم یافت شدن استثنا ایجاد شود</param>
        /// <returns>می تواند نال باشد</returns>
        public static CBaseItem GetItem(string xVarName, bool xThrowException = false)
        {
            // Both names are lower-cased and trimmed, so " jmm " finds an item whose VarName is
            // "JmM".
            CBaseItem retItem = AllBaseItems
                ?.FirstOrDefault(x => x.VarName?.ToLower()?.Trim() == xVarName?.ToLower()?.Trim());
            if (retItem != null || !xThrowException)
                return retItem;
            throw new CException(CalrenorExtensionMethods.Translate("ايتم پايه با عنوان {0} يافته نشد", new object[] { xVarName }));
        }
        #endregion

        #region Go To The Fish
        public static IList<CBaseItem> GetAllFishItems()
        {
            // Forces a reload regardless of the checksum before the list is assembled.
            Refresh();

            var retVal = new List<CBaseItem>();

            // Output order: Income items, the JmM total, Outcome items, JmA and JmK, Other items,
            // then JmP, with each group in title order from GetList. If a named total is absent,
            // GetItem returns null and that null is added.
            var items = GetList();
            foreach (var cBaseItem in items)
                if (cBaseItem.BillDisplay == EBillDisplay.Income)
                    retVal.Add(cBaseItem);

            retVal.Add(GetItem("JmM"));

            foreach (var cBaseItem in items)
                if (cBaseItem.BillDisplay == EBillDisplay.Outcome)
                    retVal.Add(cBaseItem);

            retVal.Add(GetItem("JmA"));
            retVal.Add(GetItem("JmK"));

            foreach (var cBaseItem in items)
                if (cBaseItem.BillDisplay == EBillDisplay.Other)
                    retVal.Add(cBaseItem);

            retVal.Add(GetItem("JmP"));

            return retVal;
        }
        #endregion

        public static int GetMaxDisplayOrder()
        {
            // Returns 0 when the cache is null or empty, because Max would throw on an empty
            // sequence.
            return AllBaseItems?.Any() != true ? 0 : AllBaseItems.Max(t => t.DisplayOrder);
        }
    }
}
