/*
 * Watches three SQL tables for inserts, updates and deletes and passes each real change to one
 * OnChanged event. SubscribeTableDependency builds a SqlTableDependency for BaseUser rows, one for
 * Permission rows and one for UserRoles rows read from AppUserRoles. It gives each a change
 * handler and a console error logger, then starts them in that order. Notifications with
 * ChangeType.None are dropped, and BaseUser changes go on only when UserType is "AppUser".
 * Subscribers receive just the changed entity, so they must tell the three types apart themselves.
 */
using Solvorio.WebData.Model.TableDependency;
using TableDependency.SqlClient;
using TableDependency.SqlClient.Base.Enums;
using WebCommon.SubscribeTableDependencies;

namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{

    public class SubscribeAppUserTableDependency : ISubscribeTableDependency
    {
        /// <summary>
        /// Set to the BaseUser watcher once it has started, and null until SubscribeTableDependency
        /// runs.
        /// </summary>
        public TableDependency.SqlClient.Base.Abstracts.ITableDependency SqlTableDependency { get; set; }

        public void SubscribeTableDependency(string connectionString)
        {
            // The nulls keep the library defaults for table name, schema, mapper, update-of
            // columns and filter, so the table is resolved from the BaseUser type;
            // DmlTriggerType.All reports inserts, updates and deletes.
            SqlTableDependency<BaseUser> userDependency = new(connectionString, null, null, null, null, null, DmlTriggerType.All);

            userDependency.OnChanged += delegate (object _, TableDependency.SqlClient.Base.EventArgs.RecordChangedEventArgs<BaseUser> e)
            {
                // Skips notifications with no real change, and user rows whose UserType is
                // anything other than "AppUser", so other user kinds never reach subscribers.
                if (e.ChangeType == TableDependency.SqlClient.Base.Enums.ChangeType.None ||
                    e.Entity.UserType != "AppUser")
                    return;

                OnChanged?.Invoke(e.Entity);
            };

            // Errors are only written to the console and are not passed to OnChanged subscribers.
            userDependency.OnError += (s, e) =>
            {
                Console.WriteLine($"BaseUser SqlTableDependency error: {e.Error.Message}");
            };

            userDependency.Start();
            SqlTableDependency = userDependency;

            SqlTableDependency<Permission> permissionDependency = new(connectionString, null, null, null, null, null, DmlTriggerType.All);

            permissionDependency.OnChanged += delegate (object _, TableDependency.SqlClient.Base.EventArgs.RecordChangedEventArgs<Permission> e)
            {
                if (e.ChangeType == TableDependency.SqlClient.Base.Enums.ChangeType.None)
                    return;

                OnChanged?.Invoke(e.Entity);
                
            };

            permissionDependency.OnError += (s, e) =>
            {
                Console.WriteLine($"CPermission SqlTableDependency error: {e.Error.Message}");
            };

            permissionDependency.Start();

            // The table name is given explicitly because the UserRoles class name differs from the
            // AppUserRoles table it watches.
            SqlTableDependency<UserRoles> userRolesDependency = new(connectionString, "AppUserRoles", null, null, null, null, DmlTriggerType.All);

            userRolesDependency.OnChanged += delegate (object _, TableDependency.SqlClient.Base.EventArgs.RecordChangedEventArgs<UserRoles> e)
            {
                if (e.ChangeType == TableDependency.SqlClient.Base.Enums.ChangeType.None)
                    return;

                OnChanged?.Invoke(e.Entity);
                
            };

            userRolesDependency.OnError += (s, e) =>
            {
                Console.WriteLine($"CRole SqlTableDependency error: {e.Error.Message}");
            };

            userRolesDependency.Start();
        }
        public event CalrenorChangedEventHandler OnChanged;
    }

}
