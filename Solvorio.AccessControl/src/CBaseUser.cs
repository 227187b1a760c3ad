/*
 * Base persistent user that answers permission questions by querying stored CPermission rows and
 * keeps its own Permissions set for editing. IsPermitted and HaveAccess only test whether a
 * matching row exists, while Rank loads the matching rows and reduces them to the lowest rank.
 * AddPermission and RemovePermission edit the in-memory set, so Permissions must be non-null
 * before they are called. Admin checks, system names and the log title are left to subclasses.
 */
using System;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Resource;
using System.Security.Policy;
using System.Collections;

namespace Solvorio.AccessControl
{
    [GetOrNew("Name", EGetOrNewMatchOptions.EqualFirst)]
    public abstract class CBaseUser : CPersistable
    {
        public string Name { get; set; }

        [Exportable(false)]
        public ISet<CPermission> Permissions { get; set; }

        /// <summary>
        /// Runs the base hook first; the set is touched only when it is non-null.
        /// </summary>
        public override void OnGetX(NHibernate.ISession dbs)
        {
            base.OnGetX(dbs);
            if (Permissions != null)
                Permissions.GetEnumerator().Reset();
        }

        public bool IsBuiltIn { get; set; }
        public string StatusTitle
        {
            get
            {
                // Returns one of two labels passed through Translate, chosen by IsActive.
                if (!IsActive)
                    return Resource.CalrenorExtensionMethods.Translate("غيرفعال");
                return Resource.CalrenorExtensionMethods.Translate("فعال");
            }
        }
        public string Description { get; set; }

        public bool IsReadOnly
        {
            get { return IsSystemObj; }
        }

        public abstract bool IsAdminOf(string system);

        public abstract IList<ISystem> GetAdminSystems();

        public abstract bool IsAdmin { get; }

        public abstract bool IsSystemAdmin { get; }

        public virtual bool IsPermitted(string xActionName)
        {
            // An empty action name gives false without a query; otherwise the result is true only
            // when a permission row links this user's ID to an action of exactly that name.
            if (CalrenorOther.Empty(xActionName)) return false;
            return Exist<CPermission>(Condition.Merge(Condition.MakeNumeric("{0}.User", this.ID), Condition.Make("{0}.Action.Name", xActionName)));
        }

        internal virtual bool HaveAccess(string xSubSystem)
        {
            if (CalrenorOther.Empty(xSubSystem)) return false;
            // Works like IsPermitted, but any action in the given subsystem is enough.
            return Exist<CPermission>(Condition.Merge(Condition.MakeNumeric("{0}.User", ID), Condition.Make("{0}.Action.SubSystem", xSubSystem)));
        }

        public virtual int Rank(string xActionName)
        {
            CAction a = CAction.GetByName(xActionName);
            // Returns -1 when no action has this name, which callers can tell apart from the
            // int.MaxValue the other overload returns when no rankable permission exists.
            if (a == null) return -1;
            return Rank(a);
        }

        public virtual int Rank(CAction xAction)
        {
            DBSession Sess = new DBSession(false, true);

            // Action and User are fetched in the same query because the session is closed before
            // the loop reads p.Action.
            IList permissions =
                Sess.Session.CreateQuery("From CPermission p left join fetch p.Action left join fetch p.User Where p.Action=? and p.User=?")
                    .SetEntity(0, xAction)
                    .SetEntity(1, this)
                    .List();
            Sess.Close();
            // The lowest Rank among rankable permissions wins; for example, ranks 3 and 1 give 1,
            // and no rankable match leaves int.MaxValue.
            int r = int.MaxValue;
            foreach (CPermission p in permissions)
                if (p.Action.Rankable && r > p.Rank)
                    r = p.Rank;
            return r;
        }

        public void AddPermission(CPermission xPermission)
        {
            if (xPermission == null) return;
            // The back-reference is set before adding so the permission points at this user; a
            // null Permissions set throws here.
            xPermission.User = this;
            Permissions.Add(xPermission);
        }

        public void RemovePermission(CPermission xPermission)
        {
            if (xPermission == null) return;
            // User on the removed permission is left as it was.
            Permissions.Remove(xPermission);
        }

        public IList GetPermissions()
        {
            // Returns a copy, so callers changing the list don't change Permissions.
            IList Result = new ArrayList();
            foreach (CPermission permission in Permissions)
            {
                Result.Add(permission);
            }
            return Result;
        }

        public abstract string System { get; set; }

        public abstract string SubSystem { get; set; }

        public abstract string LogDocTitle { get;}

        public override string LogDescription
        {
            get
            {
                return Name;
            }
        }
    }
}
