/*
 * Supplies the person-tree factory for the tax book: one shared instance, edit and merge flags
 * tied to access permissions, and builders for new persons, nodes and leaves. NewBiz gives a new
 * person a code and copies city and state from the stored person with the highest ID.
 * GetViewDataConditionMaker turns list-view search text into query conditions. Whether codes are
 * assigned or searched depends throughout on UseCode.
 */
using System;
using System.Linq;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Person;
using Solvorio.Resource;

namespace Solvorio.TaxBook
{
    /// <summary>
    /// <seealso cref="IPersonFactory" />
    /// </summary>
    public class TTMSPersonFactory : CTreeFactory<IPersonNode, IPersonLeaf, IPerson>, IPersonFactory
    {
        private static TTMSPersonFactory instance;
        /// <summary>
        /// Created on the first call and reused for every later call.
        /// </summary>
        public static TTMSPersonFactory Instance() { return instance ?? (instance = new TTMSPersonFactory()); }
        public override string System { get { return "TTMSPERSON"; } }

        public virtual bool ShowSubSb { get { return false; } }

        /// <summary>
        /// The insert permission is required to allow editing.
        /// </summary>
        public override bool AllowEdit { get { return AccessMgr.Instance().IsPermitted("INSERT_TTMS_PERSON"); } }

        public override bool AllowMerge { get { return AccessMgr.Instance().IsPermitted("MERGE_TTMS_PERSON"); } }

        public override string BizTitle { get { return ResourceMgr.Instance().GetString("شخص"); } }

        /// <summary>
        /// The {0} placeholder takes the query alias, so BizRef and its SubSb load in the same
        /// query.
        /// </summary>
        public override string JoinFetch { get { return "left join fetch {0}.BizRef icbzref left join fetch icbzref.SubSb"; } }

        public override Type BizType { get { return typeof(CPerson); } }

        public override Type NodeType { get { return typeof(IPersonNode); } }

        public override Type LeafType { get { return CPersonMgr.UseSingleTree ? typeof(IPersonLeaf) : typeof(IPersonLeaf); } }

        public override bool UseCode { get { return CTaxBookMgr.Instance().IsTaxBookMiniUsePersonCode; } }

        public bool UseSubSbPerPerson { get { return false; } }

        public override IPerson NewBiz(object param, DBSession dbs)
        {
            var personType = (param as IPersonNode)?.PersonType;
            var newPerson = CPerson.New(BizType, personType, dbs);
            // When codes are in use but GetNewCode returns 0, the next step uses one more than the
            // largest stored code; for example, a maximum of 41 gives 42.
            newPerson.Code = UseCode ? GetNewCode(null, param as ITreeNode, dbs) : 0;
            if (newPerson.Code == 0 && UseCode)
            {
                newPerson.Code = Convert.ToInt64(dbs.GetFirstResult(@"Select Max(c.Code) From " + BizType + @" c")) + 1;
            }
            
            // Defaults City and State from the person with the highest ID; with no stored person,
            // they stay as CPerson.New set them.
            if (CPersistable.Get(dbs, BizType, "order by {0}.ID desc" , false) is IPerson lastperson)
            {
                newPerson.City = lastperson.City; newPerson.State = lastperson.State;
            }
            return newPerson;
        }

        public override IPersonNode NewNode(object param, DBSession dbs)
        {
            var node = (!CPersonMgr.UseSingleTree ? (IPersonNode)CPersonNode.New((IPersonNode)param, dbs) : CPersonNode.New((IPersonNode)param, dbs));
            if (node != null)
            {
                // A root node (null param) gets code 0 when codes are off; other nodes keep the
                // code CPersonNode.New gave them.
                node.Code = param == null && !UseCode ? 0 : node.Code;
            }
            return node;
        }

        public override IPersonLeaf NewLeaf(object param, DBSession dbs)
        {
            var leaf = (!CPersonMgr.UseSingleTree ? (IPersonLeaf)CPersonLeaf.New((IPersonNode)param, dbs) : CPersonLeaf.New((IPersonNode)param, dbs));
            if (leaf != null)
            {
                // Leaves keep their generated code only while UseCode is true.
                leaf.Code = UseCode ? leaf.Code : 0;
            }
            return leaf;
        }

        public override object GetView(object param, EViewAction action)
        {
            return null;
        }

        public override string GetViewDataConditionMaker(IView view, object param)
        {
            // Only list views that query on search build conditions here; every other view falls
            // back to the base behaviour.
            if (view is IListView && (view as IListView).QueryOnSearch)
            {
                var ncondition = Convert.ToString(param);
                var sText = (view as IListView).SearchText;
                sText = sText.Trim();
                if (CalrenorOther.Empty(sText))
                    return ncondition;
                // Each non-empty word adds its own condition through Condition.Merge. With codes
                // on, "abc 12" adds a Name match for abc, then Name-or-Code for 12.
                foreach (var s in sText.Split(' ').Where(x => !CalrenorOther.Empty(x)))
                {
                    ncondition = Condition.Merge(ncondition, Condition.MergeOr(Condition.MakeLike("{0}.Name", s), UseCode && CalrenorString.IsNumber(s) ? Condition.MakeLike("ltrim({0}.Code)", s) : ""));
                }
                return ncondition;
            }
            return base.GetViewDataConditionMaker(view, param);
        }

        public override void Test()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Mirrors AllowEdit, so it follows the INSERT_TTMS_PERSON permission.
        /// </summary>
        public bool AllowEditPrc { get { return AllowEdit; } }

        public bool UseUser { get { return false; } }

    }
}
