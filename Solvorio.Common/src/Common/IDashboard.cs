/*
 * Declares the dashboard contracts. A dashboard registers items and lists them. Each item carries
 * a title, names, a main view, a parameter view and an Initialize action. A main view can refresh
 * and expose a side parameter view, which loads state and raises Close.
 */
using Solvorio.Common;
using System;
using System.Collections.Generic;

namespace Solvorio.Common
{
    public interface IDashboard
    {
        void RegisterItem(IDashboardItem item);
        void RegisterItem(IDashboardItem item, bool IsShopChart);
        IList<IDashboardItem> Items { get; }
    }
    
    public interface IDashboardItem
    {
        string Title { get; set; }
        IDashboardItemParamView ParamView { get; }
        IDashboardItemView View { get; set; }
        object FullView { get; set; }
        string System { get; set; }
        string Name { get; set; }
        Action Initialize { get; set; }
    }
    public interface IDashboardItemView
    {
        IDashboardItemParamView SideView { get; }
        void RefreshView();
    }
    public interface IDashboardItemParamView
    {
        void LoadState();
        event System.EventHandler Close;
    }
}
