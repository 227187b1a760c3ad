/*
 * Links a customer node to a sale price, and reads or changes that link through string queries on
 * a DBSession. Each getter and the setter come in two forms: one uses the caller's session, and
 * the other opens its own session, calls the first form, then closes it (reads) or commits it
 * (setter).
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Person;
using NHibernate;
using NHibernate.Linq;

namespace Solvorio.Market
{
    public class CCustomerSalePrice : CPersistable
    {
        public IPersonNode CustomerNode { get; set; }
        public CSalePrice SalePrice { get; set; }

        public static CSalePrice GetSalePrice(DBSession dbs, IPersonNode customerNode)
        {
            // A null node is queried as ID 0. Only the first matching price comes back.
            return (CSalePrice)dbs.GetFirstResult(string.Format("Select csp.SalePrice From CCustomerSalePrice csp Where csp.CustomerNode.ID={0}", customerNode==null ? 0 : customerNode.ID));
        }

        public static CSalePrice GetSalePrice(IPersonNode customerNode)
        {
        DBSession dbs = new DBSession(false, true);
            CSalePrice res = GetSalePrice(dbs, customerNode);
            dbs.Close();
            return res;
        }

        public static CSalePrice GetSalePrice(DBSession dbs, IPerson customer)
        {
            // Unlike the node overload, this matches on the ID of the node's BizRef.
            return (CSalePrice)dbs.GetFirstResult(string.Format("Select csp.SalePrice From CCustomerSalePrice csp Where csp.CustomerNode.BizRef.ID={0}", customer == null ? 0 : customer.ID));
        }

        public static CSalePrice GetSalePrice(IPerson customer)
        {
            DBSession dbs = new DBSession(false, true);
            CSalePrice res = GetSalePrice(dbs, customer);
            dbs.Close();
            return res;
        }

        public static void SetSalePrice(DBSession dbs, IPersonNode customerNode, CSalePrice salePrice)
        {
            // A null price deletes the customer's records rather than storing a null.
            if (salePrice == null)
                dbs.Session.Delete("Select cs From CCustomerSalePrice cs Where cs.CustomerNode=" + (customerNode == null ? 0 : customerNode.ID).ToString());
            else
            {
                // Reusing an existing record means a repeated call updates the price instead of
                // adding a second row.
                CCustomerSalePrice rec = Get<CCustomerSalePrice>(dbs, "{0}.CustomerNode=" + (customerNode == null ? 0 : customerNode.ID).ToString());
                if (rec == null)
                    rec = new CCustomerSalePrice() { CustomerNode = customerNode };
                rec.SalePrice = salePrice;
                rec.Save(dbs);
            }
        }

        public static void SetSalePrice(IPersonNode customerNode, CSalePrice salePrice)
        {
        DBSession dbs = new DBSession(false, true);
            SetSalePrice(dbs, customerNode, salePrice);
            // The setter's own session is committed, not just closed, because it writes.
            dbs.Commit();
        }
    }
}
