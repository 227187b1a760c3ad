// 001.2: users, roles and permissions. A user gets a password, roles and permissions of its own and keeps them in
// MariaDB; CRole checks its name; AccessMgr.CreateAction makes the action tree once and keeps it up to date.
using Solvorio.AccessControl;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P001;

[Collection("Program")]
public class Job001_2Tests
{
    // A new user with a role and a permission of its own; the password is changed; a second AddRole of the same role
    // adds nothing and RemoveRole takes it away again; a role that adds the user as its member keeps it.
    [Fact]
    public async Task Job001_2()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
        var mgr = AccessMgr.Instance();
        var root = mgr.CreateAction("J2" + id, "J2" + id, "Job001_2");
        var print = mgr.CreateAction("J2" + id, "PRINT_" + id, "print", root, true);
        var export = mgr.CreateAction("J2" + id, "EXPORT_" + id, "export", root, true);
        var role = CRole.New();
        role.Name = "Job001_2 " + id;
        role.SubSystem = "J2" + id;
        role.AddPermission(new CPermission { Action = print });
        role.Save();

        var user = CAppUser.New();
        user.LoginName = "j2" + id;
        user.Email = "j2@example.com";
        user.AddRole(role);
        user.AddRole(CPersistable.Get<CRole>(role.ID));
        user.AddPermission(new CPermission { Action = export });
        user.Save();
        mgr.CurrentUser = user;
        user.ResetPassword("first");
        await user.ChangePasswordAsync("first", "second");

        user = CAppUser.GetByLoginName(user.LoginName, true);
        Assert.Equal(0, user.CheckPassword("second"));
        Assert.Equal(2, user.CheckPassword("first"));
        Assert.Equal(user.LoginName, user.Name);
        Assert.Equal(new[] { role.ID }, user.GetRoles().Select(r => r.ID));
        Assert.True(user.IsMemberOf(role));
        Assert.True(user.IsPermitted("PRINT_" + id));
        Assert.True(user.IsPermitted("EXPORT_" + id));

        user.RemoveRole(role);
        user.Save();
        user = CAppUser.GetByLoginName(user.LoginName, true);
        Assert.False(user.IsMemberOf(role));
        Assert.False(user.IsPermitted("PRINT_" + id));
        Assert.True(user.IsPermitted("EXPORT_" + id));

        var team = CRole.New();
        team.Name = "Job001_2 team " + id;
        team.SubSystem = "J2" + id;
        team.AddMember(user);
        team.Save();
        Assert.True(CAppUser.GetByLoginName(user.LoginName, true).IsMemberOf(team));
    }

    // What is refused: a second role of the same name, a role without a subsystem, a password change with a wrong old
    // password, an empty hash, a reset for a login name nobody has.
    [Fact]
    public async Task Job001_2_Refused()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
        var role = CRole.New();
        role.Name = "Job001_2 " + id;
        role.SubSystem = "J2" + id;
        role.Save();
        var twin = CRole.New();
        twin.Name = role.Name;
        twin.SubSystem = role.SubSystem;
        Assert.Equal("نام گروه موجود است", Assert.Throws<Exception>(() => twin.Save()).Message);
        twin.Name = "Job001_2 twin " + id;
        twin.SubSystem = null;
        Assert.Equal("سيستم وارد نشده است", Assert.Throws<Exception>(() => twin.Save()).Message);

        var user = Job001_1Tests.NewUser("j2r" + id, "secret");
        var error = await Assert.ThrowsAsync<Exception>(() => user.ChangePasswordAsync("wrong", "other"));
        Assert.Equal("کلمۀ عبور نامعتبر است", error.Message);
        Assert.Equal(0, CAppUser.GetByLoginName(user.LoginName).CheckPassword("secret"));
        Assert.Equal(2, CAppUser.GetByLoginName(user.LoginName).CheckPassword(new byte[0]));
        Assert.Equal("کاربر موجود نمي باشد", Assert.Throws<Exception>(() => CAppUser.ResetPassword("nobody" + id, "x")).Message);
    }

    // CreateAction runs again on every schema update: the second run updates the action of that name in that
    // subsystem instead of adding one; the tree (Parent, IsLeaf) is kept in MariaDB.
    [Fact]
    public void Job001_2_CreateActionAgain()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
        var mgr = AccessMgr.Instance();
        var root = mgr.CreateAction("J2A" + id, "J2A" + id, "Job001_2");
        var first = mgr.CreateAction("J2A" + id, "VIEW_" + id, "view", root, true);
        var again = mgr.CreateAction("J2A" + id, "VIEW_" + id, "view again", root, true);

        Assert.Equal(first.ID, again.ID);
        var stored = CAction.GetByName("VIEW_" + id, "J2A" + id);
        Assert.Equal(first.ID, stored.ID);
        Assert.Equal("view again", stored.Caption);
        Assert.True(stored.IsLeaf);
        Assert.Equal(root.ID, stored.Parent.ID);
        Assert.Null(CAction.GetByName("VIEW_" + id, "J2B" + id));
        Assert.Equal(new[] { "J2A" + id, "VIEW_" + id }, mgr.GetCachedActionsOfSystem("J2A" + id).Select(a => a.Name).OrderBy(n => n.Length));
    }
}
