using System;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Asset
{
    /// <summary>
    /// What an asset card and its monthly snapshot (CAssetGoodHistory) both keep: number, group, statuses, dates and the
    /// running values of cost and depreciation. Each of the two has its own table.
    /// </summary>
    public abstract class CAssetGoodBase : CPersistable
    {
        public int AssetNo { get; set; }
        public string Name { get; set; }
        public string PlakNo { get; set; }
        public string Comments { get; set; }
        public CAssetGroup AssetGroup { get; set; }
        public int AssetGroupID => AssetGroup?.ID ?? 0;
        public string CodeName => AssetNo + " - " + Name;

        public EAssetGoodAssetStatus AssetStatus { get; set; }
        public EAssetGoodSaveStatus SaveStatus { get; set; }
        public ECurrentStatus CurrentStatus { get; set; }
        /// <summary>
        /// The current status before a transfer request changed it; 0 when none did.
        /// </summary>
        public ECurrentStatus PrevStatus { get; set; }
        public EOwnershipType OwnershipType { get; set; }

        public string GainDate { get; set; }
        public string UsageDate { get; set; }
        public string ArrivalDate { get; set; }
        public string ExpirationDate { get; set; }

        /// <summary>
        /// Cost as bought, and the depreciation it came with; confirming the card starts TotalValue and
        /// TotalDepreciation from them.
        /// </summary>
        public double AssetValue { get; set; }
        public double CumulativeDepreciation { get; set; }
        public double TotalValue { get; set; }
        public double TotalDepreciation { get; set; }
        public double MonthDepreciation { get; set; }
        /// <summary>
        /// The salvage value, below which the book value is not depreciated.
        /// </summary>
        public double WastedValue { get; set; }
        /// <summary>
        /// The fraction of a rial left over when a month's depreciation was rounded, carried to the next month.
        /// </summary>
        public double RoundRemain { get; set; }
        public double ReEvaluationValue { get; set; }
        public double ReEvaluationTotalDepreciation { get; set; }
        public double ReEvaluationMonthDepreciation { get; set; }
        public double ReEvaluationExtra { get; set; }

        public virtual double BookValue => TotalValue - TotalDepreciation;

        /// <summary>
        /// The expiration date is the usage date plus the group's depreciation years; with xOverwrite an expiration date
        /// already entered is replaced too.
        /// </summary>
        public void UpdateExpirationDate(bool xOverwrite)
        {
            if (AssetGroup == null || !UsageDate.ValidDate() || !xOverwrite && !ExpirationDate.Empty())
                return;
            ExpirationDate = CalrenorDateTime.AddMonth(UsageDate, (int)Math.Round(AssetGroup.DepreciationValue * 12));
        }

        /// <summary>
        /// A problem when a required party or place is missing (required), or when the one given is inactive.
        /// </summary>
        public static ValidationException ValidateNullOrIdle(IBizObject xObj, string xTitle, bool xRequired = true)
        {
            if (xObj == null)
                return xRequired ? new ValidationException("{0} وارد نشده است".Translate(xTitle)) : null;
            return xObj.IsIdle ? new ValidationException("{0} غير فعال است".Translate(xTitle)) : null;
        }

        /// <summary>
        /// The asset groups the user may see.
        /// </summary>
        public string GetUserCondition(string alias = "{0}", IUser usr = null)
            => CAssetMgr.Instance().AssetGroupFactory?.GetUserCondition(alias + ".AssetGroup", usr);

        /// <summary>
        /// The holders, locations and, where used, places, centers and projects of transfers the user may see.
        /// </summary>
        public string GetUserTransCondition(string alias = "{0}", IUser usr = null)
            => Condition.Merge(CKernelMgr.SubSbFactory?.GetUserCondition(alias + ".Responsible", usr),
                CAssetMgr.Instance().AssetLocationFactory?.GetUserCondition(alias + ".Location", usr),
                CKernelMgr.Instance().UsePlace ? CKernelMgr.PlaceFactory?.GetUserCondition(alias + ".Place", usr) : null,
                CKernelMgr.Instance().UseCenter ? CKernelMgr.CenterFactory?.GetUserCondition(alias + ".Center", usr) : null,
                CKernelMgr.Instance().UseProject ? CKernelMgr.ProjectFactory?.GetUserCondition(alias + ".Project", usr) : null);
    }
}
