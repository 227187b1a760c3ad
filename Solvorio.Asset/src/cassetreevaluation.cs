/*
 * A re-evaluation entry on an asset's trace history, carrying one amount. Validate checks the
 * asset's status, the entry date and the amount.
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
	public class AssetReEvaluationsType : BindingSetType<CAssetReEvaluation> { }
	/// <summary>
	/// TajdidArzyabi
	/// </summary>

	public class  CAssetReEvaluation: CAssetTrace
	{
		#region Properties
		public override string TraceName { get { return "تجديد ارزيابي"; } }

		public double Amount { get; set; }

		#endregion Properties



		#region methods
		#region Validate

		public override void Validate()
		{
			base.Validate();
			// Only assets whose status is Active or Depreciated pass. Every other status throws.
			if (AssetGood.AssetStatus != EAssetGoodAssetStatus.Active && AssetGood.AssetStatus != EAssetGoodAssetStatus.Depreciated)
				throw new Exception("تجديد ارزيابي فقط براي دارايي\u200cهاي كاملا مستهلك و فعال انجام مي\u200cشود");
			// The entry may fall on the usage date, but not before it. This is a string
			// comparison, so both dates must share one format.
			if (this.Date.CompareTo(AssetGood.UsageDate) < 0)
				throw new Exception("تاريخ تجديد ارزيابي از تاريخ استفاده دارايي كوچكتر است");
			// Only zero is rejected, so negative amounts pass.
			if (this.Amount == 0)
				throw new Exception("بهاي تجديد ارزيابي وارد نشده است");
		}
		#endregion
	}
	#endregion
}
