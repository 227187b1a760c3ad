/*
 * Plain property bag with integer ID, ObjVer and BizRefID plus string Node_Type, Tags and Path
 * values.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class PersonTree
    {
        public int ID { get; set; }
        public int ObjVer { get; set; }
        public int BizRefID { get; set; }
        public string Node_Type { get; set; }
        public string Tags { get; set; }
        public string Path { get; set; }
    }
}
