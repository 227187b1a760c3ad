/*
 * Plain property bag with integer ID, RefDocID and ObjVer plus string DocType and ClassName
 * values.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class GenericDoc
    {
        public int ID { get; set; }
        public int RefDocID { get; set; }
        public int ObjVer { get; set; }
        public string DocType { get; set; }
        public string ClassName { get; set; }
    }
}
