/*
 * An asset location held in a CTree hierarchy, with a set of organizations attached. The New
 * overloads build a node or a leaf and initialize it under a parent. They either use a given
 * DBSession or run inside one from RunWithDBSession. OnNewNode and OnNewLeaf send tree-driven
 * creation through the same New path. OnValidate adds a uniqueness check on Code.
 */
#region reference

using System.Collections.Generic;

using NHibernate;
using NHibernate.Criterion;

using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Kernel;
using Solvorio.Tree;
#endregion

namespace Solvorio.Asset
{
	#region CAssetLocation
	public class CAssetLocation : CTree<CAssetLocation>
	{
		#region Properties
		public ISet<COrganization> Organizations { get; set; }
		#endregion

		public override void OnGetX(ISession dbs)
		{
			base.OnGetX(dbs);
			// Gets and resets an enumerator on each collection after the base load. Organizations
			// must be non-null by this point.
			this.Childs.GetEnumerator().Reset();
			this.Organizations.GetEnumerator().Reset();
		}

		#region Giving node

		public static CAssetLocation New(CAssetLocation xParent, bool xIsLeaf)
		{
			// Uses the same steps as the session overload, run inside a session that
			// RunWithDBSession supplies.
			return CalrenorOther.RunWithDBSession(delegate(DBSession dbs) { return New(xParent, xIsLeaf, dbs); });
		}

		public static CAssetLocation New(CAssetLocation xParent, bool xIsLeaf, DBSession dbs)
		{
			CAssetLocation lAssetLocation = new CAssetLocation();
			// IsLeaf is set before Init, so the base initialization already sees whether this is a
			// node or a leaf.
			lAssetLocation.IsLeaf = xIsLeaf;
			lAssetLocation.Init(xParent, dbs);
			return lAssetLocation;
		}

		#endregion

		#region Tostring
		public override string DisplayName
		{
			get
			{
				// A code of 0 or below shows only the name. For example, code 12 with name Hall
				// shows as "12- Hall".
				if (Code <= 0)
					return Name;
				return Code.ToString() + "- " + Name;
			}
		}
		#endregion

		#region Init
		public override void Init(ITreeNode xParent, DBSession dbs)
		{
			base.Init(xParent, dbs);
			// Runs after the base Init, so every location made through New starts with an empty,
			// non-null organization set.
			Organizations = new BindingSet<COrganization>();
		}
		#endregion

		#region Node and Leaf

		protected override CAssetLocation OnNewNode(object param)
		{
			// The param object must be the parent CAssetLocation. Any other type makes the cast
			// throw.
			return New((CAssetLocation)param, false);
		}

		protected override CAssetLocation OnNewLeaf(object param)
		{
			return New((CAssetLocation)param, true);
		}
		#endregion

		#region OnValidate
		public override void OnValidate(ISession s)
		{
			base.OnValidate(s);

			// Checks stored rows for an existing value in the Code field and adds any resulting
			// error to the validation list.
			AddValidationException(ValidateExistByField(s, this, "شماره".Translate(), "Code", true, true, true, null));
		}
		#endregion
	}
	#endregion
}
