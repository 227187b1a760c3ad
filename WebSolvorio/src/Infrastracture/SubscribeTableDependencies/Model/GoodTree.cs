/*
 * Plain property bag with integer ID, ObjVer and BizRefID plus a string Node_Type.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class GoodTree
    {
        public int ID { get; set; }
        public int ObjVer { get; set; }
        public int BizRefID { get; set; }
        public string Node_Type { get; set; }
    }
}
