/*
 * Row shape for the role-link watcher, which reads it from the AppUserRoles table.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class UserRoles
    {
        public int AppUserID { get; set; }
        public int RoleID { get; set; }
    }
}
