/*
 * Holds query field paths for CGenLdItem reports and two access-filter builders. One builder works
 * on entity properties and the other on raw SQL ID columns. Both join account and sub-account
 * conditions with Merge. Place, center and project conditions are added only when CKernelMgr
 * enables those features.
 */
using Solvorio.Common;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    public partial class CGenLdItem
    {
        /// <summary>
        /// Field paths for queries over "from CGenLdItem genLdItem" (the alias the reports use).
        /// </summary>
        public const string CGenericDocField = "genLdItem.GenericDoc", DebitField = "genLdItem.Debit",
            CreditField = "genLdItem.Credit", IDField = "ID";

        /// <summary>
        /// The explicit interface member forwards to the base Tag, so the interface and the base
        /// class share one value.
        /// </summary>
        object IGenLdItem.Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }

        public static string GetUserCondition(string alias = "{0}", IUser usr = null)
        {
            // The alias is used as a prefix. "x" gives "x.Account", and the default "{0}" stays as
            // a placeholder to be filled in later.
            return Condition.Merge(
                CKernelMgr.AccountFactory.GetUserCondition(alias + ".Account", usr, false, false),
                CKernelMgr.SubSbFactory.GetUserCondition(alias + ".SubSb", usr, false, false),
                CKernelMgr.Instance().UsePlace ? CKernelMgr.PlaceFactory.GetUserCondition(alias + ".Place", usr, false, false) : "",
                CKernelMgr.Instance().UseCenter ? CKernelMgr.CenterFactory.GetUserCondition(alias + ".Center", usr, false, false) : "",
                CKernelMgr.Instance().UseProject ? CKernelMgr.ProjectFactory.GetUserCondition(alias + ".Project", usr, false, false) : ""
            );
        }

        public static string GetSqlUserCondition(string alias = "{0}", IUser usr = null)
        {
            // Same rule as GetUserCondition but on the ID columns, for SQL text rather than entity
            // queries.
            return Condition.Merge(
                CKernelMgr.AccountFactory.GetSqlUserCondition(alias + ".AccountID", usr, false, false),
                CKernelMgr.SubSbFactory.GetSqlUserCondition(alias + ".SubSbID", usr, false, false),
                CKernelMgr.Instance().UsePlace ? CKernelMgr.PlaceFactory.GetSqlUserCondition(alias + ".PlaceID", usr, false, false) : "",
                CKernelMgr.Instance().UseCenter ? CKernelMgr.CenterFactory.GetSqlUserCondition(alias + ".CenterID", usr, false, false) : "",
                CKernelMgr.Instance().UseProject ? CKernelMgr.ProjectFactory.GetSqlUserCondition(alias + ".ProjectID", usr, false, false) : ""
            );
        }
    }
}
