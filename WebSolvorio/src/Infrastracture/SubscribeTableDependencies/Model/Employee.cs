/*
 * Row shape for the Employee table watcher, mapping just the ID and ObjVer columns.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class Employee
    {
        public int ID { get; set; }
        public int ObjVer { get; set; }
    }
}
