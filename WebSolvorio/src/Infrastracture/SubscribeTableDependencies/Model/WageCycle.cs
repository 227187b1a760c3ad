/*
 * Plain property bag with integer ID, ObjVer, EmployeeGroupID and WageDocID, a string Title and a
 * ReadOnly flag.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class WageCycle
    {
        public int ID { get; set; }
        public int ObjVer { get; set; }
        public int EmployeeGroupID { get; set; }
        public int WageDocID { get; set; }
        public string Title { get; set; }
        public bool ReadOnly { get; set; }
    }
}
