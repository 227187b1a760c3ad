/*
 * Plain property bag of three integers: ID, ObjVer and SaleDocID.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class SaleDocItem
    {
        public int ID { get; set; }
        public int ObjVer { get; set; }
        public int SaleDocID { get; set; }
    }
}
