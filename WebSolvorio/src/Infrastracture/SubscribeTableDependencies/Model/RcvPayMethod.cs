/*
 * Plain property bag of three integers: ID, ObjVer and Side.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class RcvPayMethod
    {
        public int ID { get; set; }
        public int ObjVer { get; set; }
        public int Side { get; set; }
    }
}
