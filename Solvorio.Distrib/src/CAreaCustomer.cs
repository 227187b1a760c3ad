/*
 * Holds one customer's contact and shop details plus a single text field of sale order numbers,
 * with no behavior.
 */
namespace Solvorio.Distrib
{
    public class CAreaCustomer
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string ShopName { get; set; }
        public string Tel { get; set; }
        public string Mobile { get; set; }
        public string Address { get; set; }
        public string SaleOrderNos { get; set; }

    }
}
