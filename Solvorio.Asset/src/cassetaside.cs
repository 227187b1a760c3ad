/*
 * A set-aside entry on an asset's trace history, covering a date range. StartDate is just another
 * name for the inherited Date. Validate rejects a range whose start is after its end.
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
	public class AssetAsidesType : BindingSetType<CAssetAside> { }
	/// <summary>
	/// Kenare gozari
	/// </summary>
	[GetOrNew("AssetGood,Date", "StartDate,EndDate,Comments")]
	public class  CAssetAside: CAssetTrace
	{
		#region Properties

		public override string TraceName { get { return "كنار گذاري".Translate(); } }

		/// <summary>
		/// Reads and writes Date directly, so both names always hold the same value.
		/// </summary>
		public string StartDate { get { return this.Date; } set { this.Date = value; } }

		public string EndDate { get; set; }

		public override string DisplayText
		{
			get
			{
				return "از تاريخ {0} تا {1} - {2}".Translate(StartDate, EndDate, Comments);
			}
		}

		#endregion Properties

		#region methods
		#region Validate

		public override void Validate()
		{
			base.Validate();
			// Plain string comparison, so it orders dates correctly only when both use the same
			// fixed-width format. A null EndDate counts as smaller than any string, so it also
			// fails the check.
			if (this.Date.CompareTo(this.EndDate) > 0)
				throw new Exception("تاريخ شروع از تاريخ پايان بزرگتر است");
		}
		#endregion
	}
	#endregion
}
