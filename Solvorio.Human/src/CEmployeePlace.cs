/*
 * Represents an employee place as a node in a CTree hierarchy, where each place is either a leaf
 * or an inner node under a parent. The overload without a session obtains one through
 * RunWithDBSession and hands it to the overload that calls Init. The tree's node and leaf hooks
 * both route back to New.
 */
using Solvorio.Tree;
using Solvorio.Common;
using NHibernate;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Human
{
    public class CEmployeePlace : CTree<CEmployeePlace>
    {
        public static CEmployeePlace New(CEmployeePlace xParent, bool xIsLeaf)
        {
            return CalrenorOther.RunWithDBSession(dbs => New(xParent, xIsLeaf, dbs));
        }

        public static CEmployeePlace New(CEmployeePlace xParent, bool xIsLeaf, DBSession dbs)
        {
            var o = new CEmployeePlace { IsLeaf = xIsLeaf };
            o.Init(xParent, dbs);
            return o;
        }

        public override string DisplayName
        {
            get
            {
                // The code is shown only when positive: code 12 gives "12- " plus the name, and
                // code 0 shows the name alone.
                return (Code > 0) ? Code + "- " + Name : Name;
            }
        }

        protected override CEmployeePlace OnNewNode(object param)
        {
            return New((CEmployeePlace)param, false);
        }

        protected override CEmployeePlace OnNewLeaf(object param)
        {
            return New((CEmployeePlace)param, true);
        }

        /// <summary>
        /// Code and Name are each checked with ValidateExistByField, and any exception returned is
        /// recorded with AddValidationException.
        /// </summary>
        public override void OnValidate(NHibernate.ISession s)
        {
            base.OnValidate(s);
            AddValidationException(ValidateExistByField(s, this, "شماره".Translate(), "Code", true, true, true));
            AddValidationException(ValidateExistByField(s, this, "عنوان".Translate(), "Name", true, false, true));
        }
    }
}
