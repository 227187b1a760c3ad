/*
 * Holds per-month asset records and related persistent types. CAssetGoodHistory stores an asset's
 * values after a monthly calculation, along with the organizational units it was assigned to.
 * BookValue is derived from the stored after-calculation totals. Each linked unit has ID, Code and
 * Name accessors. Setting a Code replaces the linked object by looking it up with GetByCode.
 * CAssetTraceDoc groups CAssetTrace items under one date and comment text.
 */
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.Kernel;
using NHibernate;

namespace Solvorio.Asset
{
    /// <summary>
    /// The first list names the asset, month, asset number and plate number fields; the second
    /// names further fields. The Error conflict option and the AllEnteredMatch option apply to both
    /// lists.
    /// </summary>
    [GetOrNew("AssetGood,AssetMonth,AssetNo,PlakNo", 
        "Name,AssetGroup,Responsible,Place,Center,Location,AssetValue,RoundRemain," +
        "TotalValue,TotalDepreciation,CumulativeDepreciation,MonthDepreciation,WastedValue," +
        "TotalDepreciationAfterCalc,TotalValueAfterCalc", EGetOrNewConflictOptions.Error, EGetOrNewMatchOptions.AllEnteredMatch)]
    public class CAssetGoodHistory : CAssetGoodBase
    {
        public double TotalDepreciationAfterCalc { get; set; }
        public double TotalValueAfterCalc { get; set; }
        public EAssetGoodAssetStatus AssetStatusAfterCalc { get; set; }

        /// <summary>
        /// Book value is the calculated total value minus the calculated total depreciation; for
        /// example, 1000 minus 300 gives 700.
        /// </summary>
        public override double BookValue => TotalValueAfterCalc - TotalDepreciationAfterCalc;

        public double ReEvaluationValueAfterCalc { get; set; }
        public double ReEvaluationTotalDepreciationAfterCalc { get; set; }
        public double ReEvaluationExtraAfterCalc { get; set; }

        public CAssetGood AssetGood { get; set; }
        public CAssetMonth AssetMonth { get; set; }
        public CSubSb Gainer { get; set; }
        public COrganization Organization { get; set; }
        public CSubSb Responsible { get; set; }
        public CPlace Place { get; set; }
        public CCenter Center { get; set; }
        public CProject Project { get; set; }
        public CAssetLocation Location { get; set; }

        /// <summary>
        /// Each unit link reports 0 for ID or Code and an empty Name when the link is null.
        /// </summary>
        public int ResponsibleID => Responsible?.ID ?? 0;
        /// <summary>
        /// Assigning a code replaces Responsible with the result of the lookup; the second argument
        /// passed to GetByCode is false.
        /// </summary>
        public long ResponsibleCode { get => Responsible?.Code ?? 0L; set => Responsible = CSubSb.GetByCode(value, false); }
        public string ResponsibleName => Responsible?.Name ?? "";

        public int PlaceID => Place?.ID ?? 0;
        public long PlaceCode { get => Place?.Code ?? 0L; set => Place = CPlace.GetByCode(value, false); }
        public string PlaceName => Place?.Name ?? "";

        public int CenterID => Center?.ID ?? 0;
        public long CenterCode { get => Center?.Code ?? 0L; set => Center = CCenter.GetByCode(value, false); }
        public string CenterName => Center?.Name ?? "";

        public int ProjectID => Project?.ID ?? 0;
        public long ProjectCode { get => Project?.Code ?? 0L; set => Project = CProject.GetByCode(value, false); }
        public string ProjectName => Project?.Name ?? "";

        public int LocationID => Location?.ID ?? 0;
        public long LocationCode { get => Location?.Code ?? 0L; set => Location = CAssetLocation.GetByCode(value, false); }
        public string LocationName => Location?.Name ?? "";
    }

    /// <summary>
    /// جدول اموال افت كرده و اموال كمتر از حد
    /// </summary>
    public class CAssetNonUsablesTable : CPersistable
    {
        private string date;
        private int value;

        /// <summary>
        /// تاريخ ورود به جدول
        /// </summary>
        public string Date { get => date; set => date = value; }
        /// <summary>
        /// The field shares its name with the setter's implicit parameter, so "this." is needed;
        /// without it the parameter would be assigned to itself.
        /// </summary>
        public int Value { get => value; set => this.value = value; }
    }

    /// <summary>
    /// سابقه دائی دارائی مانند سند حسابداری است پس بایستی به تعداد لازم قلم داشته باشد
    /// </summary>
    public class CAssetTraceDoc : CPersistable
    {
        public string DocDate { get; set; }
        public string Comments { get; set; }

        public ISet<CAssetTrace> Items { get; set; }
    }

    /// <summary>
    /// Binds CAssetTrace as the element type for the Items collection type.
    /// </summary>
    public class AssetTraceDocItemsType : BindingSetType<CAssetTrace>
    {

    }
}
