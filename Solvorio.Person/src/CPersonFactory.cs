/*
 * Builds person records as a tree of root, group nodes and leaves, plus the person entity behind
 * each leaf. It also decides permissions, titles and query conditions for the tag type this
 * factory is registered under. NewLeaf creates the leaf and passes it to NewBiz, so the new person
 * gets the leaf's code and person type and a new subsidiary-ledger entry. It then takes City and
 * State from the newest person under the same root. Permission checks read the shared factories
 * registry, so any tag on the same root can grant an action if it is this factory's tag or a
 * subtype of it.
 */
using System;
using System.Linq;
using System.Reflection;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Person
{
    public class CPersonFactory : CTreeFactory<IPersonNode, IPersonLeaf, IPerson>, IPersonFactory
	{
		public static void RegisterFactory<TTag>(string rootName = null)
		{
			AbstractTreeFactory<IPersonNode, IPerson>.RegisterFactory<CPersonFactory, TTag>(rootName);
		}

		public override string System
		{
			get { return "PERSON"; }
		}

        public virtual bool ShowSubSb
        {
            get { return false; }
        }

        public bool UseUser
        {
            get
            {
			    // Cashier tags always use a user, and sale-agent tags do when UseMarketAsVaset is
			    // on. Any other tag needs a positive parameter named after the tag type plus
			    // "UseUser", e.g. "ICustomerUseUser".
			    return 
				    typeof(ICashier).IsAssignableFrom(TagType) ||
					(typeof(ISaleAgent).IsAssignableFrom(TagType) && AccessMgr.UseMarketAsVaset)
					? true 
					: Param.GetIntParam(TagType.Name + "UseUser", true) > 0;
            }
        }

		protected bool IsPermittedByTag(string action)
		{
			// Example: action "EDIT" with a registered ICustomer tag checks the permission
			// "EDIT_ICUSTOMER". Only factories whose root node has this factory's root ID are
			// considered.
			return factories.Where(e => e.Value.RootNode.ID == this.RootNode.ID)
				.Select(e => e.Key)
				.Where(i => this.TagType.IsAssignableFrom(i))
				.Any(i => AccessMgr.Instance().IsPermitted((action + "_" + i.Name).ToUpper()));
		}

		public override bool AllowInsert
		{
			get
			{
				return IsPermittedByTag("INSERT") ||
					(AppConfig.Instance(false).UseTaxBook && AccessMgr.Instance().IsPermitted("INSERT_TTMS_PERSON"));
			}
		}

		public override bool AllowEdit
		{
			get
			{
				// Edit is also granted by the insert permission INSERT_TTMS_PERSON when the tax
				// book is enabled, the same way AllowInsert is.
				return IsPermittedByTag("EDIT") || (AppConfig.Instance(false).UseTaxBook &&
							AccessMgr.Instance().IsPermitted("INSERT_TTMS_PERSON"));
			}
		}

		public virtual bool AllowEditPrc
		{
			get
			{
				return IsPermittedByTag("EDITPRC");
			}
		}

		public override bool AllowMerge
		{
			get
			{
				return IsPermittedByTag("MERGE");
			}
		}

		public override string BizTitle
		{
			get
			{
				// Falls back to the base title when there is no tag type, no
				// TagDescriptionAttribute, or no Description on it.
				return TagType?.GetCustomAttribute<TagDescriptionAttribute>()?.Description?.Translate() ?? base.BizTitle;
            }
		}

		public override string BizPluralTitle
		{
			get
			{
				return TagType?.GetCustomAttribute<TagDescriptionAttribute>()?.Description2?.Translate() ?? base.BizPluralTitle;
            }
        }

		/// <summary>
		/// {0} is the leaf alias; the person and its ledger entry are fetched in the same query.
		/// </summary>
		public override string JoinFetch => @"left join fetch {0}.BizRef icbzref left join fetch icbzref.SubSb";

		public override Type BizType
		{
			get { return typeof(CPerson); }
		}

		public override IPerson NewBiz(object param, DBSession dbs)
		{
			var pType = (param as IPersonNode)?.PersonType;
			var result = CPerson.New(BizType, pType, dbs);
			// UseCode is false here, so Code stays 0 unless a subclass turns codes on.
			result.Code = !UseCode ? 0 : GetNewCode(null, param as ITreeNode, dbs);
		    if (result.Code == 0 && UseCode)
		        result.Code = Convert.ToInt64(dbs.GetFirstResult($"Select Max(c.Code) From {BizType} c")) + 1;
			if (param is IPersonLeaf)
			{
				result.SubSb = ((IPersonLeaf)param).GetNewSubSb(dbs);
				result.Leaf = (IPersonLeaf)param;
			}
			// A non-leaf parameter, or a leaf that returned no entry, gets a fresh ledger entry.
			if (result.SubSb == null)
				result.SubSb = CSubSb.New(null, true, dbs);

			// Must run after Leaf is set, because under UseMarketAsVaset the number is scoped by
			// the leaf's path.
			result.SubscriptionNo = CPerson.GetNewSubscriptionNo(dbs, result);

            // The person on the highest-ID leaf under this root supplies default City and State;
            // nothing is copied for an empty tree.
            var lastP = (IPerson)dbs.GetFirstResult($"Select p.BizRef From {LeafType} p Where {string.Format(RootCondition, "p.Parent")} Order By p.ID Desc");
            if (lastP != null)
            {
                result.City = lastP.City;
                result.State = lastP.State;
            }
            return result;
        }

		public override Type NodeType
		{
			get { return typeof(IPersonNode); }
		}

		public override IPersonNode NewRoot(object param, DBSession dbs)
		{
			return CPersonNode.New(null, dbs);
		}

		public override IPersonNode NewNode(object param, DBSession dbs)
		{
			// A null parameter places the node directly under the root.
			var result = CPersonNode.New((IPersonNode)(param ?? rootNode), dbs);
            if (result != null)
                result.Code = (param == null && !UseCode) ? 0 : result.Code;
            // If a tag type carries both the vendor and customer tags, the customer default wins
            // because it is assigned second.
            if (HasTag<IVendor>())
				result.SubSb = result.Parent?.SubSb ?? CPersonMgr.VendorDefaultSubSbNode;
			if (HasTag<ICustomer>()) 
				result.SubSb = result.Parent?.SubSb ?? CPersonMgr.CustomerDefaultSubSbNode;
			return result;
		}

		public override Type LeafType
		{
			get { return typeof(CPersonLeaf); }
		}

		public override IPersonLeaf NewLeaf(object param, DBSession dbs)
		{
			var result = CPersonLeaf.New((IPersonNode)(param ?? RootNode), dbs);
            if (result != null)
			{
				// NewBiz gets the leaf itself, so CPerson.Init copies the leaf's code and person
				// type.
				result.BizRef = NewBiz(result, dbs);
				result.Code = UseCode ? result.Code : 0;
			}
            return result;
		}

		public override bool UseCode
		{
			get
			{
				return false;
			}
		}

		public override object GetView(object param, EViewAction action)
		{
			return null;
		}

        public override string GetViewDataConditionMaker(IView view, object param)
        {
            // Empty search text returns the incoming condition unchanged. Otherwise each
            // space-separated word becomes a LIKE on Name, and also on the trimmed Code when codes
            // are used and the word is numeric. For example, "ali 12" yields two Name conditions
            // merged into p.
            if (view is IListView && ((IListView)view).QueryOnSearch)
            {
				var p = Convert.ToString(param);
                var searchText = ((IListView)view).SearchText;
				searchText = searchText.Trim();
				if (searchText.Empty())
					return p;
                var words = searchText.Split(' ').Where(x => !x.Empty())
                    .Select(x => UseCode && CalrenorString.IsNumber(x)? Condition.MergeOr(
                        Condition.MakeLike("{0}.Name", x, false),
                        Condition.MakeLike("ltrim({0}.Code)", x, false)
                    ) : Condition.MakeLike("{0}.Name", x, false));

                if (words != null && words.Any())
                    p = Condition.Merge(p, words);

                return p;
            }

            return base.GetViewDataConditionMaker(view, param);
        }


        public override string GetUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false)
		{
			var result = base.GetUserCondition(alias, usr, biz, not);

            // Sale-agent lists require a non-null alias when markets act as the vaset and the user
            // isn't its admin. When a sale agent is logged in, they are also narrowed to that
            // agent's LoginName.
            if (typeof(ISaleAgent).IsAssignableFrom(TagType))
            {
                var loggedSa = CPersonMgr.Instance().CurrentSaleAgent;

				result = Condition.Merge(
					AccessMgr.UseMarketAsVaset && !AccessMgr.UseMarketAsVasetUserIsAdmin
						? $"not {alias} is null" : null,
					loggedSa == null ? null : Condition.Make(alias + ".LoginName", loggedSa.LoginName),
					result);
			}

			return result;
		}

		public override void Test()
		{
		}

    }
}
