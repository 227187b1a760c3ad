/*
 * Row shape for the Permission table watcher: integer ID and BaseUserID, string Name and ActionID.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class Permission
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int BaseUserID { get; set; }
        public string ActionID { get; set; }
    }
}
