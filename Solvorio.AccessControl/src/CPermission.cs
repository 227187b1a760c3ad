/*
 * Models access control records: CPermission ties one CAction to one CBaseUser with a name, rank
 * and extra condition, and CRole is a user-like principal whose System and SubSystem values set
 * its administrative level. A role with System "SECURITY" and SubSystem "ACCESSCONTROL" is a full
 * admin; one with System "SECURITY" and a non-empty SubSystem is an admin of that subsystem.
 * IsPermitted, HaveAccess, IsAdminOf and GetAdminSystems check these levels first and otherwise
 * defer to the base class. Membership is kept on both sides: AddMember also registers the role
 * with the user. Save checks that the name and subsystem are set and that no other role has the
 * same name before persisting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Solvorio.Common;

using Solvorio.Resource;
using Solvorio.Messenger;
using NHibernate;

namespace Solvorio.AccessControl
{
	/// <summary>
	/// Represents the permission of a User to perform a kind of Action on the System
	/// </summary>
	[GetOrNew("Action,User", EGetOrNewMatchOptions.Exact)]
	public class CPermission : CPersistable
	{
		public CPermission()
			: base()
		{
		}

		private string extraCondition;

		int rank;

		string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string ExtraCondition
        {
            get { return extraCondition; }
			set
			{
				extraCondition = value;
			}
		}

		CAction action;
		[Loggable(false, false)]
		public CAction Action
		{
			get { return action; }
			set { action = value; }
		}

		CBaseUser user;
		[Loggable(false, false)]
		public CBaseUser User
		{
			get { return user; }
			set { user = value; }
		}

        public int Rank
        {
            get { return rank; }
            set { rank = value; }
        }

		public override string LogDescription
		{
			get { return Action != null ? Action.Caption : ""; }
		}
	}


	/// <summary>Describes a Role</summary>
	public class CRole : CBaseUser, ILoggable
	{
		string subSystem;
		string system;

		public override bool IsSystemObj
		{
			get
			{
				// Admin, system-admin and built-in roles report as system objects whatever the
				// stored flag says, so the setter can only change the result for ordinary roles.
				return IsAdmin || IsSystemAdmin || IsBuiltIn || base.IsSystemObj;
			}
			set 
			{
				base.IsSystemObj = value;
			}
		}

		public override bool IsAdmin
		{
			get
			{
				if (SubSystem?.Equals("ACCESSCONTROL") ?? false)
					return System?.Equals("SECURITY") ?? false;
				else
					return false;
			}
		}

		public override bool IsSystemAdmin
		{
			get
			{
				// Because "ACCESSCONTROL" is non-empty, every full admin is also a system admin,
				// so callers test IsAdmin first.
				return (System?.Equals("SECURITY") ?? false) && !CalrenorOther.Empty(SubSystem);
			}
		}

		public static CRole New()
		{
			return new CRole
			{
				Permissions = new BindingSet<CPermission>(),
				Members = new BindingSet<CAppUser>(),
			};
		}

		public override void OnGetX(ISession dbs)
		{
			base.OnGetX(dbs);

			Members?.GetEnumerator().Reset();
		}

		public override bool IsPermitted(string xActionName)
		{
			if (IsAdmin)
				return true;

			// A null or blank name is refused even for system admins, but full admins above are
			// permitted anyway.
			if (xActionName == null || xActionName.Trim() == "")
				return false;

			if (IsSystemAdmin)
			{
				DBSession dbs = new DBSession(false, true);
				// A system admin is permitted any action defined in its own subsystem, e.g. a
				// SECURITY/SALES role gets an action only if an action of that name has SubSystem
				// "SALES"; otherwise the base rules decide.
				object obj = dbs.Session.CreateQuery("Select Count(a.ID) From CAction a Where a.Name=? And a.SubSystem=?")
					.SetString(0, xActionName)
					.SetString(1, SubSystem)
					.SetMaxResults(1).UniqueResult();
				dbs.Close();

				if (Convert.ToInt32(obj) > 0)
					return true;
			}

			return base.IsPermitted(xActionName);
		}

		internal override bool HaveAccess(string xSubSystem)
		{
			if (IsAdmin)
				return true;

			if (xSubSystem == null || xSubSystem.Trim() == "")
				return false;

			if (SubSystem == xSubSystem) // this role belongs to this subsystem
				return true;

			return base.HaveAccess(xSubSystem);
		}

		/// <summary>
		/// Return all users, who are members of this role
		/// </summary>
		/// <returns>IList of CAppUser</returns>
		public IList<CAppUser> GetMembers()
		{
			return Members.ToList();
		}

		[Exportable(false)]
		public ISet<CAppUser> Members { get; set; }

        public void AddMember(CAppUser xAppUser)
		{
			if (xAppUser == null)
				return;

			// Duplicates are detected by ID, not by reference, so a separately loaded copy of an
			// already added user is ignored.
			foreach (CAppUser au in Members)
				if (au.ID == xAppUser.ID)
					return;

			Members.Add(xAppUser);
			// Links the role back on the user side so both collections agree.
			xAppUser.AddRole(this);
		}

		public void RemoveMember(CAppUser xAppUser)
		{
			if (xAppUser == null)
				return;

			foreach (CAppUser au in Members)
				if (au.ID == xAppUser.ID)
				{
					// Returning right after Remove stops the loop before it continues over the
					// changed set.
					Members.Remove(au);
					return;
				}
		}

		public override bool IsAdminOf(string system)
		{
			if (IsAdmin)
				return true;
			else if (IsSystemAdmin)
			{
				if (SubSystem == system)
					return true;
				else
					return false;
			}
			else
				return false;
		}

		public override IList<ISystem> GetAdminSystems()
		{
			// An unsaved role has no admin systems yet, whatever its System and SubSystem values.
			if (IsNew)
				return new List<ISystem>();

			if (IsAdmin)
			{
				return AccessMgr.Instance().GetSystems();
			}
			else
			{
				if (IsSystemAdmin)
				{
					// A system admin manages exactly one system, built from its SubSystem and the
					// role name.
					return new List<ISystem>(new ISystem[] { new CSystem(SubSystem, Name) });
				}
				else
					return new List<ISystem>();
			}
		}

		public override string SubSystem
		{
			get
			{
				return subSystem;
			}
			set
			{
				subSystem = value;
			}
		}

		public override string System
		{
			get
			{
				return system;
			}
			set
			{
				system = value;
			}
		}

		public override void Save()
		{
			if (Name == null || Name == "")
				throw new Exception("نام گروه وارد نشده است".Translate());

			if (SubSystem == null || SubSystem == "")
				throw new Exception("سيستم وارد نشده است".Translate());


			DBSession dbs = new DBSession(false, true);
			// Excluding the role's own ID lets an existing role be saved again under its current
			// name without matching itself.
			global::System.Collections.IList roles = dbs.Session.CreateQuery("From CRole r Where r.Name=? And r.ID<>?")
					.SetString(0, Name)
					.SetInt32(1, ID)
					.List();
			dbs.Close();

			if (roles.Count > 0)
				throw new Exception("نام گروه موجود است".Translate());

			base.Save();
		}
		
		/// <summary>
		/// Gets RoleName
		/// </summary>
		public string RoleName
		{
			get
			{
				// System-admin roles show a translated label with the role name inserted; other
				// roles show the plain name.
				if (IsSystemAdmin)
					return "مدير سيستم {0}".Translate(Name);
				else
					return Name;
			}
		}

		/// <summary>
		/// Gets description
		/// </summary>
		public string Dsc
		{
			get 
			{ 
				if(IsAdmin) return "گروه مديران ارشد ".Translate();
				else if(IsSystemAdmin) return "گروه مديران سيستم {0}".Translate(Name);
				else if(IsBuiltIn) return "گروه سيستمي".Translate();
				else return "گروه عادي".Translate();
			}
		}

		#region ILoggable Members

		string ILoggable.LogSystem
		{
			get
			{
				return "ACCESSCONTROL";
			}
		}

		public override string LogDocTitle
		{
			get 
			{ 
				return "گروه کاربر".Translate();
			}
		}

		public string LogDocDate
		{
			get { return null; }
		}

        public long LogDocNo
        {
			// The role's persistent ID serves as its log document number.
			get { return ID; }
        }

        string ILoggable.LogDescription
		{
			get
			{
				return "گروه [{0}]".Translate(Name);
			}
		}

		#endregion
	}
}
