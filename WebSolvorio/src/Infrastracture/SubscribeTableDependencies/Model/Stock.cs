/*
 * Property bag made only of an integer ID and ObjVer.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class Stock
    {
        public int ID { get; set; }
        public int ObjVer { get; set; }
    }
}
