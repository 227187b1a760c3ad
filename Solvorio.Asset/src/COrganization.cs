/*
 * Models organizations as a tree of CTree nodes. New opens its own DBSession, creates the node
 * through Init and closes the session. Init creates the Locations set and, for a root node, builds
 * a built-in user role whose name is derived from the organization name. Both Save overloads
 * validate before calling the base save, so invalid or duplicate organizations raise an exception
 * instead of being persisted.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Tree;
using Solvorio.Kernel;

namespace Solvorio.Asset
{
    public class COrganization : CTree<COrganization>
    {
        public CRole UserGroup { get; set; }
        public CSubSb SubSbGroup { get; set; }
        public ISet<CAssetLocation> Locations { get; set; }

        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            Childs.GetEnumerator().Reset();
            Locations.GetEnumerator().Reset();
        }

        public static COrganization New(COrganization xParent, bool xIsLeaf)
        {
            // The session is opened only for initialization and is closed before the node is
            // returned; the node itself is not saved here.
            DBSession s = new DBSession(false, true);
            COrganization t = New(xParent, xIsLeaf, "", s);
            s.Close();
            return t;
        }

        public static COrganization New(COrganization xParent, bool xIsLeaf, string xName, DBSession dbs)
        {
            COrganization s = new COrganization
            {
                IsLeaf = xIsLeaf,
                Name = xName
            };
            s.Init(xParent, dbs);
            return s;
        }

        /// <summary>
        /// Code 12 and Name "A" give "12- A"; a Code of 0 or less shows only the Name.
        /// </summary>
        public override string DisplayName => (Code > 0 ? Code.ToString() + "- " : "") + Name;
            
        public override void Init(ITreeNode xParent, DBSession dbs)
        {
            base.Init(xParent, dbs);

            Locations = new BindingSet<CAssetLocation>();

            // Only root organizations get a user group; child nodes leave UserGroup unset, which
            // Validate accepts.
            if (Parent == null)
            {
                CRole s = CRole.New();
                s.IsBuiltIn = true;
                string t = "گروه كاربران";
                // Name must not be null here, because it is trimmed. The fixed word is added only
                // when the name does not already start with it, which avoids repeating that word
                // in the role name.
                if (!Name.Trim().StartsWith("اداره"))
                    t += " اداره";
                t += $" {Name}";
                s.Name = t;
                UserGroup = s;
            }
        }

        protected override COrganization OnNewNode(object param)
        {
            // The tree passes the parent as param, and a non-COrganization value fails the cast.
            return New((COrganization)param, false);
        }

        protected override COrganization OnNewLeaf(object param)
        {
            return New((COrganization)param, true);
        }

        public void Validate(DBSession dbs)
        {
            if (Code == 0)
                throw new Exception("كد اداره نامعتبر است");
            if (CalrenorOther.Empty(Name))
                throw new Exception("نام اداره خالي است");
            if (Parent == null && SubSbGroup == null)
                throw new Exception("سرگروه تفصيلي اداره نا مشخص است");
            if (Parent == null && UserGroup == null)
                throw new Exception("براي اداره گروه كاربري ايجاد نشده است");
            // The duplicate checks exclude the record's own ID, so re-saving an existing
            // organization does not match itself; names are compared after trimming on both sides.
            if (Exist<COrganization>(dbs, Condition.Merge($"{{0}}<>{ID}", Condition.MakeNumeric("{0}.Code", Code, true), true),
                null))
                throw new CException($"واحد سازماني شماره {Code} موجود است");
            if (Exist<COrganization>(dbs,
                Condition.Merge($"{{0}}<>{ID}", Condition.Make("LTrim(RTrim({0}.Name))", Name.Trim()), true), null))
                throw new CException($"واحد سازماني با نام {Name} موجود است");
        }

        public override void Save(DBSession xDbs)
        {
            Validate(xDbs);
            base.Save(xDbs);
        }

        public override void Save()
        {
            // The parameterless path runs the bool overload of Validate rather than the
            // session-based one.
            Validate(true);
            base.Save();
        }
    }
}
