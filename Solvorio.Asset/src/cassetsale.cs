/*
 * A sale entry on an asset's trace history, with price, tax and description. Validate first blocks
 * edits to a sale that has already been processed, then runs the base checks and its own checks.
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
	public class AssetSalesType : BindingSetType<CAssetSale> { }
	/// <summary>
	/// Sale
	/// </summary>
	[GetOrNew("AssetGood,Date", "Cost,Dsc")]
	public class  CAssetSale: CAssetTrace
	{
		#region Properties
		public override string TraceName { get { return "فروش"; } }

		double cost;
		public double  Cost
		{
		    get { return cost; }
		    set { cost = value; }
		}

		public double Tax { get; set; }

		string dsc;
		public string  Dsc
		{
		    get { return dsc; }
		    set { dsc = value; }
		}

		#endregion Properties



		#region methods
		#region Validate

		public override void Validate()
		{
			// Runs before base.Validate. The lock applies only when an asset is set, is no longer
			// Draft, and is already Sold. A Draft asset can still be edited.
			if (this.AssetGood != null && this.AssetGood.SaveStatus != EAssetGoodSaveStatus.Draft && this.AssetGood.AssetStatus == EAssetGoodAssetStatus.Sold)
				throw new Exception("مشخصات فروش دارايي فروش رفته پس از محاسبات قابل ويرايش نيست");

			base.Validate();
			// Only a zero price is rejected. Tax is not checked.
			if (this.Cost == 0)
				throw new Exception("مبلغ فروش وارد نشده است");
			// A sale dated on the acquisition date itself passes. This compares the dates as
			// strings.
			if (this.Date.CompareTo(AssetGood.GainDate) < 0)
				throw new Exception("تاريخ فروش بايد بعد از تاريخ تحصيل دارايي باشد");
		}
		#endregion
	}
	#endregion
}
