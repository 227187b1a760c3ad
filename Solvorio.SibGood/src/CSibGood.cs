// A good of the trade parts' goods trees. Beside what every good has (006's
// CGood), the inventory keeps its reorder point and quantity and its place in each stock (IInvGood).
using System.Linq;
using Newtonsoft.Json.Linq;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Purchase;

namespace Solvorio.SibGood
{
    public partial class CSibGood : CGood, IInvGood, IPurchaseGood
    {
        public new static CSibGood New(object param, DBSession dbs)
        {
            var good = new CSibGood();
            good.Init(param, dbs);
            return good;
        }

        public double OrderPoint { get; set; }
        public double OrderQty { get; set; }
        public string Location { get; set; }

        /// <summary>
        /// The place kept for the stock in Location's list of {StockID, Location}; a Location that is no such list is
        /// the place in every stock.
        /// </summary>
        public string GetLocationTitle(int? xStockID)
        {
            if (Location.Empty())
                return "";
            if (!Location.TrimStart().StartsWith("["))
                return Location;
            return JArray.Parse(Location).OfType<JObject>()
                .Where(o => (int?)o["StockID"] == xStockID)
                .Select(o => (string)o["Location"]).FirstOrDefault() ?? "";
        }

        public string LocationTitle => GetLocationTitle(CInventoryMgr.Instance().CurrentStockID);

        /// <summary>
        /// The accounts a purchase and a purchase return of the good post to, before its groups' (IPurchaseGood).
        /// </summary>
        public CAccount PurchaseAccount { get; set; }
        public CAccount PurchaseRejectAccount { get; set; }
    }
}
