/*
 * Models an inventory pricing document for an optional stock, with a set of per-good pricing rows,
 * plus static lookups for the latest pricing, its date and the list of pricings. The lookups build
 * HQL conditions that filter by stock, and most of them do so only when the inventory manager's
 * PricingByStock flag is on and a stock is given. GenerateGenLdItems takes the goods-out inventory
 * documents linked to this pricing and has each rebuild its ledger items against it. It can then
 * condense the ledger items and moves the document toward confirmation. Items are attached through
 * AddNewItem, which sets the back-reference.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Resource;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.Inventory
{
    /// <summary>
    /// The HQL selects the inventory documents whose InvPricing is in the {0} list of pricings.
    /// </summary>
    [ExportDepHql("Select d From CInvDoc d Where d.InvPricing In ({0})")]
    public class CInvPricing : CFinDoc, ILoggable
    {
        /// <summary>
        /// When true, the pricing does not cover every good: GetLastPricingDate ignores such
        /// pricings and GenerateGenLdItems throws on them.
        /// </summary>
        private bool incomplete;

        private CStock stock;

        private ISet<CInvPricingItem> items;

        public CStock Stock
        {
            get { return stock; }
            set { stock = value; }
        }
        public bool Incomplete
        {
            get { return incomplete; }
            set { incomplete = value; }
        }

        /// <summary>
        /// Gives a fresh document an empty BindingSet, which AddNewItem and GetItems use without a
        /// null check.
        /// </summary>
        public static CInvPricing New()
        {
            return new CInvPricing
            {
                Items = new BindingSet<CInvPricingItem>()
            };
        }
        /// <summary>
        /// After the base load, an enumerator is taken on Items while the session is still in hand;
        /// a null Items is skipped.
        /// </summary>
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            Items?.GetEnumerator().Reset();
        }


        public override string DocTypeTitle => "قيمت‌گذاري حواله‌ها".Translate();
        public override string LogSystem => "INVENTORY";

        public override string DocType => "InvPricing";

        /// <summary>
        /// In per-stock mode the base numbering condition also gets a filter on the current stock's
        /// ID, so document numbers are ranged per stock.
        /// </summary>
        public override string GetDocNoRangeCondition(string xDocDate)
        {
            return Condition.Merge(
                base.GetDocNoRangeCondition(xDocDate),
                CInventoryMgr.Instance().PricingByStock
                ? Condition.MakeInNumeric("{0}.Stock", CInventoryMgr.Instance().CurrentStockID)
                : "",
                true
            );
        }

        public string PricingDate { get; set; }

        public ISet<CInvPricingItem> Items { get { return items; } set { items = value; } }

        public string IncompleteTitle => Incomplete ? "ناقص".Translate() : "همه کالاها".Translate();

        public string StockName => Stock == null ? "" : stock.Name;

        /// <summary>
        /// An item that already has a persisted identity gets ID and ObjVer set to 0, so it is
        /// stored as a new row under this pricing. For example, a row with ID 57 becomes ID 0.
        /// </summary>
        public void AddNewItem(CInvPricingItem xItem)
        {
            if (!xItem.IsNew)
            {
                xItem.ID = 0;
                xItem.ObjVer = 0;
            }
            Items.Add(xItem);
            xItem.InvPricing = this;
        }

        public static CInvPricing GetLastInvPricing(CStock xStock, bool xWithItems)
        {
            return CalrenorOther.RunSync(() => GetLastInvPricingAsync(xStock, xWithItems));
        }

        public static Task<CInvPricing> GetLastInvPricingAsync(CStock xStock, bool xWithItems)
        {
            // Without per-stock mode or a stock, the condition is empty and every pricing
            // qualifies.
            var condition = CInventoryMgr.Instance().PricingByStock && xStock != null ? Condition.MakeNumeric("{0}.Stock", xStock.ID, true) : "";
            // Sorting by date, then by ID, both descending, puts the latest pricing first; two
            // pricings on the same date are ordered by the higher ID.
            condition += " order by {0}.PricingDate desc, {0}.ID desc";
            // Both calls get the same condition, so xWithItems only decides whether GetXAsync or
            // GetAsync loads the record.
            return xWithItems
                ? CPersistable.GetXAsync<CInvPricing>(condition)
                : CPersistable.GetAsync<CInvPricing>(condition);
        }
        public IList<CInvPricingItem> GetItems(long xGoodCode = 0)
        {
            // A code of 0 returns every item; any other code keeps only the rows whose good has
            // that code.
            return Items.Where(i => xGoodCode == 0 || i.Good.Code == xGoodCode).ToList();
        }

        /// <summary>
        /// Opens a database session and goes through the DBSession and ISession overloads, which
        /// run the query.
        /// </summary>
        public static string GetLastPricingDate(CStock xStock)
        {
            return CalrenorOther.RunWithDBISession(s => GetLastPricingDate(s, xStock), true);
        }

        public static string GetLastPricingDate(DBSession dbs, CStock xStock)
        {
            return GetLastPricingDate(dbs?.Session, xStock);
        }

        public static string GetLastPricingDate(ISession s, CStock xStock)
        {
            // Only complete pricings count toward the latest date.
            string hql = "select max(p.PricingDate) from CInvPricing p where p.Incomplete = 0";
            if (CInventoryMgr.Instance().PricingByStock && xStock != null)
                hql += " and p.Stock.ID = " + xStock.ID;
            // Convert.ToString turns a null result, meaning no matching pricing, into an empty
            // string.
            return Convert.ToString(DBSession.GetFirstResult(s, hql));
        }

        public static IList<CInvPricing> GetList(CStock xStock)
        {
            return CalrenorOther.RunSync(() => GetListAsync(xStock));
        }
        public static Task<IList<CInvPricing>> GetListAsync(CStock xStock)
        {
            // This list always filters by stock, with a null stock becoming ID 0, whatever the
            // PricingByStock setting; results run oldest date first.
            return CPersistable.GetListAsync<CInvPricing>(Condition.MakeNumeric("{0}.Stock", xStock == null ? 0 : xStock.ID, true) + " order by {0}.PricingDate", false);
        }

        public override void GenerateGenLdItems(ISession s)
        {
            // Ledger items that already exist on a document past Confirmed are left as they are.
            if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Confirmed)
                return;
            if (Incomplete)
                throw new CException("قيمت گذاري ناقص است");

            GenLdItems.Clear();

            // Only goods-out documents priced by this pricing are regenerated.
            string hql = "from CInvDoc i where i.InvPricing.ID = " + ID + " and i.InvDocType = " + (int)EInvDocType.GoodOut;
            foreach (CInvDoc invDoc in DBSession.GetList(s, hql))
            {
                // Each document's ledger items are cleared before they are rebuilt, so that
                // repeated runs do not duplicate entries.
                invDoc.GenLdItems.Clear();
                invDoc.GenerateGenLdItemsFor(s, this);
            }

            if (CInventoryMgr.Instance().BriefGenLdsInvGoodOut)
                GenericDoc.BrfGenLdItems(s);

            UpToConfirm(s, false);
        }
    } // class


    public class InvPricingItemsType : BindingSetType<CInvPricingItem>
    {
    }

    /// <summary>
    /// One priced good in a pricing, with its quantity, unit amount, moving and simple average unit
    /// amounts, total amount and date.
    /// </summary>
    public class CInvPricingItem : CPersistable
    {
        public int InvDocItemID { get; set; }
        public int InvDocID { get; set; }
        private IGood good;
        private CInvDoc invDoc;
        private CInvPricing invPricing;
        private double qty;
        private double unitAmount;
        private double movingAverageUnitAmount;
        private double amount;
        private string docDate;
        private double simpleAverageUnitAmount;

        public double SimpleAverageUnitAmount
        {
            get { return simpleAverageUnitAmount; }
            set { simpleAverageUnitAmount = value; }
        }

        public string DocDate
        {
            get { return docDate; }
            set { docDate = value; }
        }
        public double Amount
        {
            get { return amount; }
            set { amount = value; }
        }
        public double MovingAverageUnitAmount
        {
            get { return movingAverageUnitAmount; }
            set { movingAverageUnitAmount = value; }
        }

        public CInvPricing InvPricing
        {
            get { return invPricing; }
            set { invPricing = value; }
        }
        public IGood Good
        {
            get { return good; }
            set { good = value; }
        }
        /// <summary>
        /// Reads 0 when no good is set.
        /// </summary>
        public int GoodID { get { return Good == null ? 0 : Good.ID; } }

        public double Qty
        {
            get { return qty; }
            set { qty = value; }
        }

        public double UnitAmount
        {
            get { return unitAmount; }
            set { unitAmount = value; }
        }
    }
} // namespace
