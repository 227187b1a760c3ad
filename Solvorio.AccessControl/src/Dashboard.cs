/*
 * Process-wide registry of dashboard items, filtered first by the current user's access rights and
 * then by the user's saved "Dashboard" parameter. Items registered with the flagged overload go to
 * a separate shop list, which takes the place of the regular list once it has any entries.
 */
using Solvorio.Common;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Solvorio.AccessControl
{
    public class Dashboard : IDashboard
    {
        static Dashboard instance;
        public static Dashboard Instance()
        {
            // Created on the first call and reused afterwards.
            return instance ?? (instance = new Dashboard());
        }
        private Dashboard()
        {
            Items = new List<IDashboardItem>();
            ItemsShop = new List<IDashboardItem>();
        }
        public void RegisterItem(IDashboardItem item)
        {
            Items.Add(item); 
        }
        public void RegisterItem(IDashboardItem item, bool IsShopChart)
        {
            // The flag is not read; any call to this overload adds to ItemsShop.
            ItemsShop.Add(item);
        }


        public IList<IDashboardItem> Items { get; private set; }
        public IList<IDashboardItem> ItemsShop { get; private set; }
        public IList<IDashboardItem> GetPermittedItems()
        {
            List<IDashboardItem> result = new List<IDashboardItem>();
            // Items is reassigned here, so once ItemsShop has entries, later reads of Items return
            // the shop list as well.
            Items = ItemsShop.Count > 0 ? ItemsShop : Items;
            foreach (IDashboardItem item in Items)
            {
                if (AccessMgr.Instance().IsPermitted(item.Name))
                {
                    result.Add(item);
                }
            }
            return result;
        }
        public IList<IDashboardItem> VisibleItems
        {
            get {
                List<IDashboardItem> result = new List<IDashboardItem>();
                // The parameter holds quoted names separated by commas, such as 'Sales','Stock'; a
                // missing value becomes a single empty entry that matches nothing.
                string[] designShowItems = (UserParam.GetUserParam("Dashboard") ?? "").Split(',');
                foreach (IDashboardItem item in GetPermittedItems())
                {
                    foreach (string showItem in designShowItems)
                    {
                        // The match is exact, so a space after a comma or a missing quote hides
                        // the item, and a name listed twice adds the item twice.
                        if ("'" + item.Name + "'" == showItem)
                        {
                            result.Add(item);
                        }
                    }
                }
                return result;
            }
            private set { }
        }
    }
}
