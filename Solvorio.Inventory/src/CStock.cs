// A stock (warehouse). Documents, requisitions, stock-takings and pricings
// belong to one; its user group limits who sees it; its goods groups are the inventory tree's groups kept there.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Inventory
{
    public class CStock : CPersistable
    {
        public static CStock New() => new CStock { GoodGroups = new BindingSet<IInvGoodNode>() };

        public int Code { get; set; }
        public string Name { get; set; }
        public string TitleName => Code + " - " + Name;
        public CPlace Place { get; set; }
        public string Address { get; set; }
        public string Responsible { get; set; }
        /// <summary>
        /// Set while a stock-taking runs on the stock (CInvAdjust): no document may be entered meanwhile.
        /// </summary>
        public bool InAdjust { get; set; }
        public string AdjustDate { get; set; }
        public bool IsProductStock { get; set; }
        /// <summary>
        /// The folder where this stock's data is exchanged with other stocks.
        /// </summary>
        public string SynchFolder { get; set; }
        /// <summary>
        /// Only members of this role (and the inventory's admins) see the stock.
        /// </summary>
        public CRole UserGroup { get; set; }
        /// <summary>
        /// The groups of the inventory goods tree kept in the stock (the other side of their Stocks).
        /// </summary>
        public ISet<IInvGoodNode> GoodGroups { get; set; }
        public void AddGoodGroup(IInvGoodNode xNode) => GoodGroups.Add(xNode);

        // The default ledger sub-account, centre and project of the documents of each direction.
        public CSubSb GoodInSubSb { get; set; }
        public CSubSb GoodOutSubSb { get; set; }
        public CCenter GoodInCenter { get; set; }
        public CCenter GoodOutCenter { get; set; }
        public CProject GoodInProject { get; set; }
        public CProject GoodOutProject { get; set; }


        public override void OnValidate(NHibernate.ISession s)
        {
            base.OnValidate(s);
            if (Name.Empty())
                AddValidationException("نام انبار نامشخص است".Translate());
        }

        /// <summary>
        /// A stock saved with no user group gets the inventory's admin role, so that it stays visible to them.
        /// </summary>
        public override void Save(NHibernate.ISession s)
        {
            if (UserGroup == null)
                UserGroup = AccessMgr.Instance().GetAdminRole(s, CInvDoc.LOG_SYSTEM);
            base.Save(s);
        }

        /// <summary>
        /// Whether a document of this stock dated up to xDate still has draft quantities.
        /// </summary>
        /// <summary>
        /// The date of the stock's last pricing, empty while it has none.
        /// </summary>
        public string PricingDate => CInvPricing.GetLastInvPricing(this, false)?.PricingDate ?? "";

                public bool ExistDraftInvDoc(string xDate)
            => Exist<CInvDoc>(Condition.Merge(Condition.MakeNumeric("{0}.Stock", ID),
                Condition.Make("{0}.GenericDoc.DocDate", null, xDate),
                "{0}.QtyStatus = " + (int)EQtyStatus.QtyDraft), null);

        public static IList<CStock> GetList() => GetList<CStock>("order by {0}.Code");

        /// <summary>
        /// The stocks the current user may see: all for the inventory's admins, else those of the user's roles.
        /// </summary>
        public static List<CStock> GetPermittedList()
        {
            var user = AccessMgr.Instance().CurrentUser;
            if (user == null || user.IsAdminOf(CInvDoc.LOG_SYSTEM))
                return GetList<CStock>("order by {0}.Code");
            return GetList<CStock>("order by {0}.Code").Where(st => st.UserGroup == null || user.IsMemberOf(st.UserGroup)).ToList();
        }

        public static string GetPermittedIDs() => string.Join(",", GetPermittedList().Select(st => st.ID));

        public static Task<string> GetPermittedIDsAsync() => Task.FromResult(GetPermittedIDs());

        /// <summary>
        /// ID and name rows (object[]) of the permitted stocks, for lists to choose from.
        /// </summary>
        public static IList GetPermitted2ItemsList() => GetPermittedList().Select(st => new object[] { st.ID, st.Name }).ToList();

        /// <summary>
        /// Whether the current user may see every stock that keeps the goods group (every stock, when none is given).
        /// </summary>
        public static bool IsPermitted(IInvGoodNode xNode)
        {
            var permitted = GetPermittedList().Select(st => st.ID).ToList();
            var stockIDs = xNode == null
                ? GetList().Select(st => st.ID)
                : GetList(typeof(CStock), new QueryParam { Select = "{0}.ID", Join = "join {0}.GoodGroups g", Condition = "g.ID=" + xNode.ID })
                    .Cast<object>().Select(System.Convert.ToInt32);
            return stockIDs.All(permitted.Contains);
        }

        /// <summary>
        /// The stock's goods groups, read in the session given.
        /// </summary>
        public IList<IInvGoodNode> GetGoodGroups(DBSession dbs) => (Get<CStock>(dbs, ID) ?? this).GoodGroups?.ToList() ?? new List<IInvGoodNode>();
    }
}
