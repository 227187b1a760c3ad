/*
 * A transfer entry on an asset's trace history. It records who is responsible, the place, center,
 * project, location and plaque number. Each code property reads 0 when its reference is null, and
 * setting a code replaces the reference with the result of the matching GetByCode lookup. Validate
 * uses settings from CAssetMgr and CKernelMgr to decide which fields are required. Save always
 * validates before storing.
 */
#region using




using System;


using NHibernate;
using NHibernate.Criterion;

using Solvorio.Common;
using Solvorio.Tree;

using Solvorio.Resource;
using Solvorio.Kernel;

#endregion

namespace Solvorio.Asset
{
	public class AssetTransType : BindingSetType<CAssetTrans> { }
	/// <summary>
	/// Trans
	/// </summary>
	[GetOrNew("AssetGood,Date", "Responsible,Place,Center,Location,PlakNo,Project")]
	public class CAssetTrans : CAssetTrace
	{
		#region Properties
		public override string TraceName { get { return "انتقال"; } }

		public CSubSb Responsible { get; set; }
		[StorageIgnore]
		public long ResponsibleCode
		{
			get { return Responsible?.Code ?? 0; }
			// Setting the code triggers a lookup, so the stored reference follows whatever
			// GetByCode returns for that value.
			set { Responsible = CSubSb.GetByCode(value); }
		}
		[StorageIgnore]
		public string ResponsibleName
		{
			get { return Responsible?.Name ?? ""; }
		}

		public CPlace Place { get; set; }
		[StorageIgnore]
		public long PlaceCode
		{
			get { return Place?.Code ?? 0; }
			set { Place = CPlace.GetByCode(value); }
		}

		public CCenter Center { get; set; }
		[StorageIgnore]
		public long CenterCode
		{
			get { return Center?.Code ?? 0; }
			set { Center = CCenter.GetByCode(value); }
		}

		public CProject Project { get; set; }
		[StorageIgnore]
		public long ProjectCode
		{
			get { return Project?.Code ?? 0; }
			set { Project = CProject.GetByCode(value); }
		}

		public CAssetLocation Location { get; set; }
		[StorageIgnore]
		public long LocationCode
		{
			get { return Location?.Code ?? 0; }
			set { Location = CAssetLocation.GetByCode(value); }
		}

		public string PlakNo { get; set; }

		public bool FirstTransUpdateFlag { get; set; }

		public CSubSb Gainer { get; set; }

		public COrganization Organization { get; set; }
		#endregion Properties

		#region methods
		#region Validate
		public override void Validate()
		{
			base.Validate();

			// A plaque number or a responsible party is required only when UseAssetAcc is off.
			// When it is on, both may be empty.
			if (!CAssetMgr.Instance().UseAssetAcc && CalrenorOther.Empty(this.PlakNo) && Responsible == null)
				throw new Exception("شماره پلاك يا تحويل گيرنده وارد نشده است");

			if (CKernelMgr.Instance().UsePlace && this.Place == null)
				throw new Exception("محل وارد نشده است");
			if (CKernelMgr.Instance().UseCenter && this.Center == null)
				throw new Exception("مركزهزينه وارد نشده است");
			// A project is required only when both the kernel-wide UseProject flag and the
			// asset-level AssetProjectRequired flag are on.
			if (CKernelMgr.Instance().UseProject && CAssetMgr.Instance().AssetProjectRequired && this.Project == null)
				throw new Exception("پروژه وارد نشده است");
		}
		#endregion
		#region Save
		public override void Save(DBSession xDbs)
		{
			// An invalid entry throws here before base.Save runs, so it never reaches storage.
			Validate();
			base.Save(xDbs);
		}
		#endregion
		#region Copy
		/// <summary>
		/// Copies only the date, plaque, comments and five references. FirstTransUpdateFlag, Gainer
		/// and Organization stay unchanged on the target, as does AssetGood.
		/// </summary>
		public void CoptyTo(CAssetTrans biz)
		{
			biz.Date = this.Date;
			biz.PlakNo = this.PlakNo;
			biz.Comments = this.Comments;
			biz.Responsible = this.Responsible;
			biz.Location = this.Location;
			biz.Place = this.Place;
			biz.Center = this.Center;
			biz.Project = this.Project;
		}
		#endregion

		#endregion
	}
}
