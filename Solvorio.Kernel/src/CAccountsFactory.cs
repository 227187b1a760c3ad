/*
 * Defines tree factories for CAccount, CSubSb, CPlace, CCenter and CProject, each a lazily created
 * singleton over a shared generic base. The base ties insert, edit and merge permissions to the
 * type name, blocks new roots for CAccount, and builds the review view. That view is a master list
 * for its own kind plus one detail list for each other enabled kind. The concrete factories supply
 * translated titles and access-control node lists, and create leaves or groups through the node
 * type's New method with a leaf flag. CSubSbFactory can also narrow its tree to the person or
 * bank-account group set in the kernel settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    public interface IAccountFactory<TNode> : ITreeFactory<TNode> where TNode : IGenericAccount
    {
    }
    public abstract class CAccountFactory<TNode> : CTreeFactory<TNode>, IAccountFactory<TNode>
        where TNode : IGenericAccount
    {
        /// <summary>
        /// Every account kind reports the same system string, whatever its node type.
        /// </summary>
        public override string System
        {
            get { return "BOOK"; }
        }

        public override bool AllowNewRoot
        {
            // Only the CAccount tree forbids new roots; other kinds defer to the base rule.
            get { return BizType != typeof(CAccount) ? base.AllowNewRoot : false; }
        }

        /// <summary>
        /// Permission names are built from the type name, for example CSubSb gives INSERT_SUBSB;
        /// AllowEdit and AllowMerge follow the same pattern with EDIT_ and MERGE_.
        /// </summary>
        public override bool AllowInsert => Solvorio.AccessControl.AccessMgr.Instance().IsPermitted("INSERT_" + AccountTypeName.ToUpper());

        public override bool AllowEdit => Solvorio.AccessControl.AccessMgr.Instance().IsPermitted("EDIT_" + AccountTypeName.ToUpper());

        public override bool AllowMerge => Solvorio.AccessControl.AccessMgr.Instance().IsPermitted("MERGE_" + AccountTypeName.ToUpper());

        /// <summary>
        /// Drops the first character of the type name, so CPlace becomes Place; GetView compares
        /// this text with EAccountType member names.
        /// </summary>
        public string AccountTypeName => BizType.Name.Substring(1);

        /// <summary>
        /// Only the Review action yields a view; every other action returns null.
        /// </summary>
        public override object GetView(object param, EViewAction action)
        {
            switch (action)
            {
                case EViewAction.Review:
                    ReviewInfo reviewInfo = new ReviewInfo();
                    reviewInfo.TreeFactory = this;
                    // The master caches general ledger items as well as its own node type.
                    reviewInfo.Master.CacheTypes = new Type[] { typeof(CGenLdItem), NodeType };
                    reviewInfo.Master.Name = AccountTypeName;
                    // Each title joins a translated word with BizTitle, so the caption follows the
                    // factory's kind.
                    reviewInfo.Master.Title = "مرور".Translate() + " " + BizTitle;
                    reviewInfo.Master.Columns.AddRange(AccountReview.GetColumns());
                    reviewInfo.Master.GetListAsync = AccountReview.GetReviewMasterDataAsync;
                    // The person and bank filters only apply to the detail-account factory at
                    // system level ChabokPro (20) or below, and only when param is an
                    // ESubSbReviewType.
                    if (this is CSubSbFactory && AppConfig.Instance(false).SystemLevel <= AppConfig.ECalrenorSystemLevel.ChabokPro && param is ESubSbReviewType)
                    {
                        // Person and BankAccount need a configured group, and a group ID of zero
                        // throws before any view is returned.
                        switch ((ESubSbReviewType)param)
                        {
                            case ESubSbReviewType.Person:
                                if (CKernelMgr.PersonSubSbGroupID == 0)
                                {
                                    throw new Exception("سرگروه تفصيلي اشخاص در تنظيمات مشخص نشده است".Translate());
                                }
                                reviewInfo.Master.Title = "مرور".Translate() + " " + "اشخاص".Translate();
                                // The doubled braces leave a literal {0} placeholder for the node
                                // alias, so group 12 gives {0}.Parent.ID=12 and only direct
                                // children of that group become master roots.
                                reviewInfo.Master.RootNodeCondition = string.Format("{{0}}.Parent.ID={0}", CKernelMgr.PersonSubSbGroupID);
                                break;
                            case ESubSbReviewType.BankAccount:
                                if (CKernelMgr.Instance().BankSubSbGroupID == 0)
                                {
                                    throw new Exception("سرگروه حساب بانكي در تنظيمات مشخص نشده است".Translate());
                                }
                                reviewInfo.Master.Title = "مرور".Translate() + " " + "حساب\u200Cهاي بانكي".Translate();
                                reviewInfo.Master.RootNodeCondition = $"{{0}}.Parent.ID={CKernelMgr.Instance().BankSubSbGroupID}";
                                break;
                            case ESubSbReviewType.None:
                                // None leaves the master unrestricted, as the else branch does for
                                // every other factory.
                                reviewInfo.Master.RootNodeCondition = null;
                                break;

                        }
                    }
                    else
                    {
                        reviewInfo.Master.RootNodeCondition = null;
                    }

                    // Adds one detail list for each account kind, skipping the review's own kind
                    // and any of place, center or project that is switched off in the kernel
                    // settings.
                    foreach (EAccountType itm in Enum.GetValues(typeof(EAccountType)))
                    {

                        if (itm == EAccountType.Place && !CKernelMgr.Instance().UsePlace) continue;
                        if (itm == EAccountType.Center && !CKernelMgr.Instance().UseCenter) continue;
                        if (itm == EAccountType.Project && !CKernelMgr.Instance().UseProject) continue;

                        if (AccountTypeName != itm.ToString())
                        {
                            var fact = CKernelMgr.GetAccountFactory(itm);
                            // Each detail takes its title and tree from the factory of its own
                            // kind.
                            var detailInfo = new ReviewDataInfo() { Name = itm.ToString(), Title = fact.BizTitle, TreeFactory = fact };
                            detailInfo.Columns.AddRange(AccountReview.GetColumns());
                            detailInfo.GetListAsync = AccountReview.GetReviewDetailDataAsync;
                            // The array is indexed by the numeric value of itm, so its entries are
                            // ordered to follow the EAccountType members; a value beyond the five
                            // entries would throw IndexOutOfRangeException.
                            Type[] types = { CKernelMgr.AccountFactory.NodeType, CKernelMgr.SubSbFactory.NodeType, CKernelMgr.PlaceFactory.NodeType, CKernelMgr.CenterFactory.NodeType, CKernelMgr.ProjectFactory.NodeType };
                            detailInfo.CacheTypes = new Type[] { types[(int)itm] };
                            reviewInfo.Details.Add(detailInfo);
                        }
                    }
                    return reviewInfo;
                default:
                    return null;
            }
        }
        public override void Test()
        {
        }
    }

    public class CAccountFactory : CAccountFactory<CAccount>
    {
        /// <summary>
        /// Created by Instance on first use and reused after that; each factory below follows the
        /// same pattern.
        /// </summary>
        private static CAccountFactory instance;
        public override string BizTitle
        {
            get { return "حساب معين".Translate(); }
        }

        public override string NodeTitle
        {
            get
            {
                return "گروه".Translate() + " " + "حساب".Translate();
            }
        }

        public override string BizPluralTitle
        {
            get { return "حساب ها".Translate(); }
        }

        public override string ManagerTitle => "ساختار حساب ها".Translate();


        public override async Task<IList> GetAccessControlNodeListAsync()
        {
            // Access control is given the full tree, with no filter condition.
            return (IList)await GetTreeListAsync(null, true);
        }
        public override CAccount NewLeaf(object param, DBSession dbs)
        {
            // param is cast to the node type and passed on with true for a leaf, while NewNode
            // passes false for a group; a param of another type makes the cast throw.
            return CAccount.New((CAccount)param, true, dbs);
        }

        public override CAccount NewNode(object param, DBSession dbs)
        {
            return CAccount.New((CAccount)param, false, dbs);
        }

        public static CAccountFactory Instance()
        {
            return instance ?? (instance = new CAccountFactory());
        }
    }

    public class CSubSbFactory : CAccountFactory<CSubSb>, ISubSbFactory
    {
        private static CSubSbFactory instance;
        public override string BizTitle
        {
            get { return "تفصيلي".Translate(); }
        }


        public override string NodeTitle
        {
            get
            {
                return "گروه".Translate() + " " + "تفصيلي".Translate();
            }
        }
        public override async Task<IList> GetAccessControlNodeListAsync()
        {
            // Paths that contain three or more slashes are excluded, so only the upper levels of
            // the detail tree are offered for access control.
            return (IList)await GetNodeListAsync("not path like '%/%/%/%'", true);
        }
        public override string BizPluralTitle
        {
            get { return "تفصيلي ها".Translate(); }
        }

        public override CSubSb NewLeaf(object param, DBSession dbs)
        {
            return CSubSb.New((CSubSb)param, true, dbs);
        }

        public override CSubSb NewNode(object param, DBSession dbs)
        {
            return CSubSb.New((CSubSb)param, false, dbs);
        }
        /// <summary>
        /// Returns the detail tree limited to the configured person or bank group, or the whole
        /// tree for None; a parameter that is not an ESubSbReviewType, including null, gives null.
        /// </summary>
        public IList<CSubSb> GetSubSbTreeListByParam(object xParam)
        {
            IList<CSubSb> treeList = default;
            if (xParam is ESubSbReviewType xSubSbReviewType)
            {
                switch (xSubSbReviewType)
                {
                    case ESubSbReviewType.Person:
                        if (CKernelMgr.PersonSubSbGroupID == 0)
                        {
                            throw new Exception("سرگروه تفصيلي اشخاص در تنظيمات مشخص نشده است".Translate());
                        }
                        // The condition picks the configured group by ID, for example {0}.ID=7
                        // when the person group is 7.
                        treeList = CKernelMgr.SubSbFactory.GetTreeList(CKernelMgr.SubSbFactory.GetTreeCondition(ETreePart.Self, "{0}", "{0}.ID=" + CKernelMgr.PersonSubSbGroupID.ToString()), true);
                        break;
                    case ESubSbReviewType.BankAccount:
                        // The check reads the same BankSubSbGroupID that the query below
                        // filters on.
                        if (CKernelMgr.Instance().BankSubSbGroupID == 0)
                        {
                            throw new Exception("سرگروه حساب بانكي در تنظيمات مشخص نشده است".Translate());
                        }
                        treeList = CKernelMgr.SubSbFactory.GetTreeList(CKernelMgr.SubSbFactory.GetTreeCondition(ETreePart.Self, "{0}", "{0}.ID=" + CKernelMgr.Instance().BankSubSbGroupID.ToString()), true);
                        break;
                    case ESubSbReviewType.None:
                    default:
                        // An empty filter leaves the tree unrestricted for None and for any other
                        // enum value.
                        treeList = CKernelMgr.SubSbFactory.GetTreeList(CKernelMgr.SubSbFactory.GetTreeCondition(ETreePart.Self, "{0}", ""), true);
                        break;
                }
            }
            return treeList;
        }

        public static CSubSbFactory Instance()
        {
            return instance ?? (instance = new CSubSbFactory());
        }
    }

    public class CPlaceFactory : CAccountFactory<CPlace>
    {
        private static CPlaceFactory instance;
        public override string BizTitle
        {
            get { return "محل".Translate(); }
        }

        public override string NodeTitle
        {
            get
            {
                return "گروه".Translate() + " " + "محل".Translate();
            }
        }
        public override string BizPluralTitle
        {
            get { return "محل ها".Translate(); }
        }
        public override async Task<IList> GetAccessControlNodeListAsync()
        {
            return (IList)await GetTreeListAsync(null, true);
        }
        public override CPlace NewLeaf(object param, DBSession dbs)
        {
            return CPlace.New((CPlace)param, true, dbs);
        }

        public override CPlace NewNode(object param, DBSession dbs)
        {
            return CPlace.New((CPlace)param, false, dbs);
        }

        public static CPlaceFactory Instance()
        {
            return instance ?? (instance = new CPlaceFactory());
        }
    }

    public class CCenterFactory : CAccountFactory<CCenter>
    {
        private static CCenterFactory instance;
        public override string BizTitle
        {
            get { return "مركزهزينه".Translate(); }
        }

        public override string NodeTitle
        {
            get
            {
                return "گروه".Translate() + " " + "مركزهزينه".Translate();
            }
        }
        public override string BizPluralTitle
        {
            get { return "مراكز هزينه".Translate(); }
        }
        public override async Task<IList> GetAccessControlNodeListAsync()
        {
            return (IList)await GetTreeListAsync(null, true);
        }
        public override CCenter NewLeaf(object param, DBSession dbs)
        {
            return CCenter.New((CCenter)param, true, dbs);
        }

        public override CCenter NewNode(object param, DBSession dbs)
        {
            return CCenter.New((CCenter)param, false, dbs);
        }

        public static CCenterFactory Instance()
        {
            return instance ?? (instance = new CCenterFactory());
        }
    }

    public class CProjectFactory : CAccountFactory<CProject>
    {
        private static CProjectFactory instance;
        public override string BizTitle
        {
            get { return "پروژه".Translate(); }
        }

        public override string NodeTitle
        {
            get
            {
                return "گروه".Translate() + " " + "پروژه".Translate();
            }
        }
        public override string BizPluralTitle
        {
            get { return "پروژه ها".Translate(); }
        }
        /// <summary>
        /// This factory overrides the synchronous GetAccessControlNodeList, while the others
        /// override the async one; the as cast gives null if the result is not an IList.
        /// </summary>
        public override IList GetAccessControlNodeList()
        {
            return GetTreeList(null, true) as IList;
        }
        public override CProject NewLeaf(object param, DBSession dbs)
        {
            return CProject.New((CProject)param, true, dbs);
        }

        public override CProject NewNode(object param, DBSession dbs)
        {
            return CProject.New((CProject)param, false, dbs);
        }

        /// <summary>
        /// Same lazily created singleton as the other factories.
        /// </summary>
        public static CProjectFactory Instance()
        {
            return instance ?? (instance = new CProjectFactory());
        }
    }
}
