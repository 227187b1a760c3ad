/*
 * Records a repair period for an asset as a trace whose start date is the inherited Date, matched
 * on asset and date. Validation rejects edits to an asset already past draft and in repair status,
 * and rejects a start date after the end date.
 */
using System;

using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate;
using NHibernate.Mapping;

namespace Solvorio.Asset
{   
    /// <summary>
    /// Matched on asset and date.
    /// </summary>
    [GetOrNew("AssetGood,Date","StartDate,EndDate,Comments",EGetOrNewConflictOptions.TreatAsDifferent,EGetOrNewMatchOptions.Equal)]
    public class CAssetRepair:CAssetTrace
    {
        public override string TraceName => "تعمير";
        
        /// <summary>
        /// StartDate has no storage of its own: reading or writing it reads or writes the inherited
        /// Date, so the Date key in the match attribute and StartDate are one value.
        /// </summary>
        public string StartDate { get { return Date; } set { Date = value; } }
        
        private string endDate;
        public string EndDate { get { return endDate; } set { endDate = value; } }
        

        public override string DisplayText => "از تاريخ " + StartDate + " تا " + EndDate + " - " + Comments;

        public override void Validate()
        {
            // This check runs before base validation, so a non-draft asset whose status is Repair
            // blocks the edit whatever the dates are.
            if (AssetGood != null && AssetGood.SaveStatus != EAssetGoodSaveStatus.Draft && AssetGood.AssetStatus == EAssetGoodAssetStatus.Repair)
                throw new Exception("مشخصات تعمير دارايي در حال تعمير پس از محاسبات قابل ويرايش نيست");
            base.Validate();            
            // Dates are compared as plain strings, so this ordering is only meaningful for a
            // fixed-width, year-first date format; a null EndDate makes CompareTo return a
            // positive result, which throws.
            if (Date.CompareTo(EndDate) > 0)
                throw new Exception("تاريخ شروع از تاريخ پايان بزرگتر است");
        }
                
        public CAssetRepair()
        {
            
        }

    }
}
