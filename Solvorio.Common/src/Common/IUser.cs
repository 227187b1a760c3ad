/*
 * Describes a user by ID, login name and name. It checks permission by action name and admin
 * rights in general, as system admin, or for a named system, and it can list the ISystem entries
 * that user administers.
 */
using System.Collections.Generic;

namespace Solvorio.Common
{
    public interface IUser
    {
        int ID { get; set; }
        string LoginName { get; set; }
        string Name { get; set; }
        bool IsPermitted(string ActionName);
        bool IsAdmin { get; }
        bool IsSystemAdmin { get; }
        IList<ISystem> GetAdminSystems();
        bool IsAdminOf(string system);
        string ClientInfo { get; set; }
    }
}
