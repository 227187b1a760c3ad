/*
 * Data holder of five integers: ID, ObjVer, SubjDocID, RcvPayId and RefDocID.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class RcvSbjItem
    {
        public int ID { get; set; }
        public int ObjVer { get; set; }
        public int SubjDocID { get; set; }
        public int RcvPayId { get; set; }
        public int RefDocID { get; set; }
    }
}
