/*
 * A waste (write-off) entry on an asset's trace history, carrying a reason. Validate blocks edits
 * once the write-off has been processed. Save always validates first. CoptyTo copies the entry's
 * own fields to another instance.
 */
#region using




using System;


using NHibernate;
using NHibernate.Criterion;

using Solvorio.Common;

using Solvorio.Resource;
using Solvorio.Kernel;

#endregion
namespace Solvorio.Asset
{
	public class AssetWastesType : BindingSetType<CAssetWaste> { }
	/// <summary>
	/// Cancel
	/// </summary>
	[GetOrNew("AssetGood,Date", "Reason")]
	public class  CAssetWaste: CAssetTrace
	{
		#region Properties
		public override string TraceName { get { return "اسقاط"; } }

		public string  Reason { get; set; }

		#endregion Properties



		#region methods
		#region Validate

		public override void Validate()
		{
			// Runs before base.Validate. Editing is blocked only when an asset is set, is past
			// Draft, and is already Wasted.
			if (this.AssetGood != null && this.AssetGood.SaveStatus != EAssetGoodSaveStatus.Draft && this.AssetGood.AssetStatus == EAssetGoodAssetStatus.Wasted)
				throw new Exception("مشخصات اسقاط دارايي اسقاط شده پس از محاسبات قابل ويرايش نيست");

			base.Validate();
		}
		#endregion
		#region Save
		public override void Save(DBSession xDbs)
		{
			// A failed validation throws before base.Save, so nothing is stored.
			Validate();
			base.Save(xDbs);
		}
		#endregion
		#region Copy
		/// <summary>
		/// Copies only Date and Reason. The target keeps its own asset and comments.
		/// </summary>
		public void CoptyTo(CAssetWaste biz)
		{
			biz.Date = this.Date;
			biz.Reason = this.Reason;
		}
		#endregion

		#endregion
	}
}
