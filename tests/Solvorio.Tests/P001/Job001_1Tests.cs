// 001.1: log in and check permissions. AccessMgr.Login finds the user by login name and checks the password; the
// logged-in user's roles and permissions then answer IsPermitted, IsDenied, IsAdminOf and Rank.
using Solvorio.AccessControl;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P001;

[Collection("Program")]
public class Job001_1Tests
{
    internal static CAppUser NewUser(string loginName, string password, params CRole[] roles)
    {
        var user = CAppUser.New();
        user.LoginName = loginName;
        foreach (var role in roles)
            user.AddRole(role);
        user.Save();
        // The user sets the password; AccessMgr knows who is changing it.
        AccessMgr.Instance().CurrentUser = user;
        user.ResetPassword(password);
        return user;
    }

    // A plain role's permissions: granted actions pass, actions of the subsystem not granted don't, a DENY_ action
    // granted denies; Rank is the lowest rank granted on a rankable action.
    [Fact]
    public void Job001_1()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
        var mgr = AccessMgr.Instance();
        var sub = "J1" + id;
        var root = mgr.CreateAction(sub, sub, "Job001_1");
        var view = mgr.CreateAction(sub, "VIEW_" + id, "view", root, true);
        view.Rankable = true;
        view.Save();
        var deny = mgr.CreateAction(sub, "DENY_EDIT_" + id, "deny edit", root, true);
        mgr.CreateAction(sub, "EDIT_" + id, "edit", root, true);
        var role = CRole.New();
        role.Name = "Job001_1 " + id;
        role.SubSystem = sub;
        role.AddPermission(new CPermission { Action = view, Rank = 3 });
        role.AddPermission(new CPermission { Action = deny });
        role.Save();
        var user = NewUser("j1" + id, "secret", role);
        mgr.CurrentUser = null;

        Assert.Equal(1, mgr.Login("nobody" + id, "secret", true).Item1);
        Assert.Equal(2, mgr.Login(user.LoginName, "Secret", true).Item1);
        Assert.Null(mgr.CurrentUser);
        Assert.Equal(0, mgr.Login(user.LoginName, "secret", true).Item1);
        Assert.Equal(user.ID, mgr.CurrentUser.ID);

        Assert.True(mgr.IsPermitted("view_" + id));
        Assert.False(mgr.IsPermitted("EDIT_" + id));
        Assert.True(mgr.IsPermitted("NO_SUCH_ACTION_" + id));
        Assert.True(mgr.IsDenied("DENY_EDIT_" + id));
        Assert.False(mgr.CurrentUser.IsAdminOf(sub));
        Assert.Equal(3, mgr.CurrentUser.Rank(view.Name));
        var other = CRole.New();
        other.Name = "Job001_1 other " + id;
        other.SubSystem = sub;
        other.AddPermission(new CPermission { Action = view, Rank = 1 });
        other.Save();
        Assert.Equal(3, mgr.CurrentUser.Rank(view.Name));
        Assert.Equal(-1, mgr.CurrentUser.Rank("NO_SUCH_ACTION_" + id));
    }

    // Passwords checked at once, as the web program's requests check them, each get their own hash: the right one passes.
    [Fact]
    public void Job001_1_ConcurrentCheck()
    {
        var user = CPersistable.Get<CAppUser>(NewUser("j1c" + Guid.NewGuid().ToString("N").Substring(0, 10), "secret").ID);
        var results = new int[4000];
        Parallel.For(0, results.Length, i => results[i] = user.CheckPassword("secret"));
        Assert.Equal(0, results.Count(r => r != 0));
    }

    // A member of a subsystem's admin role may do every action of that subsystem except the DENY_ ones, and
    // administers that subsystem only.
    [Fact]
    public void Job001_1_AdminOf()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
        var mgr = AccessMgr.Instance();
        var sub = "J1A" + id;
        var root = mgr.CreateAction(sub, sub, "Job001_1");
        mgr.CreateAction(sub, "EDIT_" + id, "edit", root, true);
        mgr.CreateAction(sub, "DENY_EDIT_" + id, "deny edit", root, true);
        var user = NewUser("j1a" + id, "secret", mgr.CreateAdminRole(sub, "Job001_1 admins " + id));

        Assert.Equal(0, mgr.Login(user.LoginName, "secret", true).Item1);
        Assert.True(mgr.CurrentUser.IsAdminOf(sub.ToLower()));
        Assert.False(mgr.CurrentUser.IsAdminOf("J1A"));
        Assert.False(mgr.CurrentUser.IsAdmin);
        Assert.True(mgr.IsPermitted("EDIT_" + id));
        Assert.False(mgr.IsDenied("DENY_EDIT_" + id));
        Assert.True(mgr.HaveAccess(sub));
    }
}
