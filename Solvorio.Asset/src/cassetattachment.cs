/*
 * An adjustment entry on an asset's trace history. It carries a description, a financial
 * reference, and changes to cost and initial depreciation. Validate enforces the date, description
 * and amount rules before the entry is accepted.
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
	public class AssetAttachmentsType : BindingSetType<CAssetAttachment> { }
	/// <summary>
	/// Tedil
	/// </summary>
	[GetOrNew("AssetGood,Date", "FinancialRef,Cost,InitialDepreciation,Dsc")]
	public class  CAssetAttachment: CAssetTrace
	{
		#region Properties
		public override string TraceName { get { return "تعديل"; } }

		string dsc;
		public string  Dsc
		{
		    get { return dsc; }
		    set { dsc = value; }
		}

		string financialRef;
		public string  FinancialRef
		{
		    get { return financialRef; }
		    set { financialRef = value; }
		}

		double cost;
		public double  Cost
		{
		    get { return cost; }
		    set { cost = value; }
		}

		double initialDepreciation;
		public double  InitialDepreciation
		{
		    get { return initialDepreciation; }
		    set { initialDepreciation = value; }
		}


		#endregion Properties



		#region methods
		#region Validate

		public override void Validate()
		{
			base.Validate();
			// String comparison against the asset's usage date, so it relies on both dates sharing
			// one format. An adjustment on the usage date itself passes.
			if (this.Date.CompareTo(AssetGood.UsageDate) < 0)
				throw new Exception("تاريخ تعديل از تاريخ استفاده دارايي كوچكتر است");
			if (CalrenorOther.Empty(this.Dsc))
				throw new Exception("شرح تعديل وارد نشده است");
			// Only one of the two amounts needs to be nonzero. For example, Cost 0 with
			// InitialDepreciation 500 passes, while 0 and 0 throws. Negative amounts are accepted.
			if (this.Cost == 0 && this.InitialDepreciation == 0)
				throw new Exception("بهاي تمام شده يا استهلاك اوليه تعديل وارد نشده است");
		}
		#endregion
	}
	#endregion
}
