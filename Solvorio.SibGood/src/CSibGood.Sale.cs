// What the sale keeps on a good (ISaleGood), the accounts its sales and
// returns post to before its groups' (CSaleMgr.GetSaleAcconutFor) and the distributor's percent.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Sale;

namespace Solvorio.SibGood
{
    public partial class CSibGood : ISaleGood
    {
        public virtual CAccount SaleAccount { get; set; }
        public virtual CAccount SaleRejectAccount { get; set; }
        public virtual CSubSb SaleSubSb { get; set; }
        public virtual double DistribPercent { get; set; }

        /// <summary>
        /// The good's own sale and return accounts, where set, are accounts that lines are posted to (leaves).
        /// </summary>
        public void ValidateAccounts()
        {
            foreach (var account in new[] { SaleAccount, SaleRejectAccount })
                if (account != null && !account.IsLeaf)
                    throw new ValidationException("{0} معين نيست".Translate(account.CodeName));
        }
    }
}
