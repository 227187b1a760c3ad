/*
 * Dashboard entry whose views are built on demand: reading View or FullView while its field is
 * null calls Initialize, which is expected to fill them through the setters.
 */
using Solvorio.Common;
using System;

namespace Solvorio.AccessControl
{
    public class DashboardItem : IDashboardItem
    {
        private IDashboardItemView view;
        private object fullView;
        public string Title { get; set; }
        public string System { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Reading this triggers View's lazy initialization.
        /// </summary>
        public IDashboardItemParamView ParamView { get { return View.SideView; } }
        public IDashboardItemView View
        {
            set { view = value; }
            get
            {
                // A null Initialize throws here; if it leaves view null, null is returned and
                // Initialize runs again on the next read.
                if (view == null)
                    Initialize();
                return view;
            }
        }
        public object FullView
        {
            set { fullView = value; }
            get
            {
                if (fullView == null)
                    Initialize();
                return fullView;
            }
        }
        public Action Initialize { get; set; }
    }
}
