/*
 * Base for the asset ledger documents below; each is tied to one CAssetMonth whose dates and title
 * drive its postings.
 */
using Kernel=Solvorio.Kernel;
using Common=Solvorio.Common;


using Solvorio.Resource;
using NHibernate;

namespace Solvorio.Asset
{
    public class CAssetDoc : Kernel.CFinDoc
    {
        private CAssetMonth assetMonth;
        public CAssetMonth AssetMonth
        {
            get { return assetMonth; }
            set { assetMonth = value; }
        }

    }
}
