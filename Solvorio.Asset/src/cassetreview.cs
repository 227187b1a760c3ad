/*
 * A review entry on an asset's trace history, recording who reviewed it and a description.
 * Validate requires a reviewer after the base checks pass. The description is optional.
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
	public class AssetReviewsType : BindingSetType<CAssetReview> { }
	/// <summary>
	/// review
	/// </summary>
	[GetOrNew("AssetGood,Date", "Reviewer,Dsc")]
	public class  CAssetReview: CAssetTrace
	{
		#region Properties
		public override string TraceName { get { return "بازبيني"; } }

		string reviewer;
		public string  Reviewer
		{
		    get { return reviewer; }
		    set { reviewer = value; }
		}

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
			base.Validate();
			if (CalrenorOther.Empty(this.Reviewer))
				throw new Exception("بازديد كننده وارد نشده است");
		}
		#endregion
	}
	#endregion
}
