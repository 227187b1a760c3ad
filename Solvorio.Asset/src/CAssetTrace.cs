/*
 * Abstract base for dated asset events, each tied to an asset good and to an asset trace document.
 * Editing locks once the trace's date is at or before the start of the last closed month. Validate
 * requires a date and an open lock, and AssetTraceComparer orders traces by date and then by ID.
 */
using System;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.AccessControl;
using NHibernate.Classic;
using NHibernate;
using Solvorio.Resource;

namespace Solvorio.Asset
{
    [GetOrNew("AssetGood,Date", EGetOrNewMatchOptions.ExactlyOne)]
    public abstract class CAssetTrace : CPersistable
    {
        public abstract String TraceName { get; }

        public CAssetTraceDoc AssetTraceDoc { get; set; }
        public CAssetGood AssetGood { get; set; }
        public String Date { get; set; }
        public String Comments { get; set; }
        public virtual String DisplayText => Comments;

        public override bool CanEdit {
            get {
                if (!base.CanEdit)
                    return false;
                // Undated traces stay editable, so Validate reports the missing date rather than
                // the lock.
                if( CalrenorOther.Empty(Date) )
                    return true;
                var closedMonth = CAssetMgr.Instance().GetLastClosedMonth();
                if ((object)closedMonth == null)
                    return true;
                // Dates compare as strings, so a trace dated exactly at the closed month's start
                // is locked, and only strictly later strings stay editable.
                return Date.CompareTo(closedMonth.StartDate) > 0;
            }
            set { base.CanEdit = value; }
        }

        public virtual void Validate() {
            if (CalrenorOther.Empty(Date))
                throw new Exception("تاريخ " + TraceName + " وارد نشده است");
            if (!CanEdit)
                throw new Exception(TraceName + " قبل از ماه جاري قابل ويرايش نيست");
        }
    }

    public class AssetTraceComparer : IComparer<CAssetTrace> {
        public int Compare(CAssetTrace x, CAssetTrace y) {
            int r = x.Date.CompareTo(y.Date);
            // Equal dates fall back to ID so sorting stays deterministic.
            if (r == 0)
                return x.ID.CompareTo(y.ID);
            else return r;
        }
    }
}
