// AuthRepository: the IAuthRepository of the web program (written for the build). Sign-in tokens are JWTs signed with
// the user's API secret key (CAppUser.AccessToken, which AccessMgr.ResetApiSecretKey renews), so a token is refused once
// it has run out, once its user's key is renewed or when another key signed it; users, roles, actions and logs come
// from AccessControl and Log.
using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.WebAuthentication.Model;

namespace Solvorio.WebAuthentication.Repositories
{
    public class AuthRepository : IAuthRepository
    {
        private static readonly JwtSecurityTokenHandler handler = new() { MapInboundClaims = false };

        /// <summary>
        /// Tokens given up by LogOut, kept until they run out.
        /// </summary>
        private static readonly ConcurrentDictionary<string, DateTime> loggedOut = new();

        private readonly JWTConfig config;

        /// <summary>
        /// Issuer and audience are written into the tokens and checked when given.
        /// </summary>
        public AuthRepository(JWTConfig xConfig = null)
        {
            config = xConfig ?? new JWTConfig();
        }

        public CAppUser CurrentUser { get; set; }

        #region Tokens

        /// <summary>
        /// While the login timer (AccessMgr.UserApplicationTimer, minutes) is set, a token lasts that long and each request
        /// rotates it; otherwise it lasts ExpireDateByDay days, or the three months of a web token.
        /// </summary>
        public string GenerateToken(CAppUser xUser)
        {
            if (CalrenorOther.Empty(xUser.AccessToken))
            {
                AccessMgr.Instance().ResetApiSecretKey(xUser);
                xUser.Save();
            }
            var timer = AccessMgr.Instance().UserApplicationTimer;
            var expires = timer != 0 ? DateTime.UtcNow.AddMinutes(timer)
                : config.ExpireDateByDay is int days ? DateTime.UtcNow.AddDays(days) : DateTime.UtcNow.AddMonths(3);
            var claims = new[]
            {
                new Claim(JwtRegisteredClaimNames.NameId, xUser.ID.ToString()),
                new Claim(JwtRegisteredClaimNames.UniqueName, xUser.LoginName ?? ""),
                new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString("N"))
            };
            return handler.WriteToken(new JwtSecurityToken(config.Issuer, config.Audience, claims, DateTime.UtcNow, expires,
                new SigningCredentials(signingKey(xUser), SecurityAlgorithms.HmacSha256)));
        }

        private static SymmetricSecurityKey signingKey(CAppUser xUser) => new(Encoding.UTF8.GetBytes(xUser.AccessToken));

        /// <summary>
        /// The claims of a token that its user's key signed and that has not run out or been logged out, with its user;
        /// null for any other.
        /// </summary>
        private ClaimsPrincipal validate(string xToken, out CAppUser xUser)
        {
            xUser = null;
            if (CalrenorOther.Empty(xToken) || loggedOut.ContainsKey(xToken) || !handler.CanReadToken(xToken))
                return null;
            try
            {
                var id = int.Parse(handler.ReadJwtToken(xToken).Claims.First(c => c.Type == JwtRegisteredClaimNames.NameId).Value);
                var user = CPersistable.GetX<CAppUser>(id);
                if (user == null || CalrenorOther.Empty(user.AccessToken))
                    return null;
                var principal = handler.ValidateToken(xToken, new TokenValidationParameters
                {
                    ValidateIssuer = config.Issuer != null,
                    ValidIssuer = config.Issuer,
                    ValidateAudience = config.Audience != null,
                    ValidAudience = config.Audience,
                    IssuerSigningKey = signingKey(user),
                    ClockSkew = TimeSpan.Zero
                }, out _);
                xUser = user;
                return principal;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool ValidateToken(string xJwtToken) => validate(xJwtToken, out _) != null;

        public CAppUser GetUserByToken(string xWebToken)
        {
            validate(xWebToken, out var user);
            return user;
        }

        /// <summary>
        /// 0 for a token that is refused.
        /// </summary>
        public int GetUserID(string webToken) => GetUserByToken(webToken)?.ID ?? 0;

        /// <summary>
        /// When the token runs out (UTC), whether or not it is still accepted.
        /// </summary>
        public DateTime GetExpireDate(string xWebToken) => handler.ReadJwtToken(xWebToken).ValidTo;

        public string GetUserNameByToken(string xWebToken) => GetUserByToken(xWebToken)?.LoginName;

        public IEnumerable<Claim> GetClaimsByToken(string xWebToken) => validate(xWebToken, out _)?.Claims ?? Enumerable.Empty<Claim>();

        /// <summary>
        /// Null for an unknown user or a wrong password; the user logged in becomes the current one.
        /// </summary>
        public CAppUser Login(string xLoginName, string xPassword)
        {
            var result = AccessMgr.Instance().Login(xLoginName, xPassword, true);
            if (result.Item1 != 0)
                return null;
            return CurrentUser = result.Item2;
        }

        /// <summary>
        /// The token is refused from then on; false when it was not accepted anyway.
        /// </summary>
        public bool LogOut(string xToken)
        {
            if (!ValidateToken(xToken))
                return false;
            foreach (var expired in loggedOut.Where(t => t.Value < DateTime.UtcNow).ToList())
                loggedOut.TryRemove(expired.Key, out _);
            loggedOut[xToken] = GetExpireDate(xToken);
            return true;
        }

        /// <summary>
        /// The token's user becomes the current user of the repository (one a request), which the rotation middleware
        /// makes AccessMgr's for the rest of the request; a refused token throws.
        /// </summary>
        public Task AuthorizeByToken(string token)
        {
            var user = GetUserByToken(token) ?? throw new UnauthorizedAccessException("توكن ورود معتبر نيست".Translate());
            CurrentUser = user;
            return Task.CompletedTask;
        }

        public void InvalidateUserTokens(int xUserID)
        {
            var user = CPersistable.Get<CAppUser>(xUserID);
            AccessMgr.Instance().ResetApiSecretKey(user);
            user.Save();
        }

        /// <summary>
        /// Minutes; 0 turns the timer off. xIsDefault puts back the default, no timer. Gives the timer now in force.
        /// </summary>
        public double SetApplicationTimer(double xValue, bool xIsDefault = false)
        {
            Param.SetParam("UserApplicationTimer", xIsDefault ? "0" : ((int)xValue).ToString());
            return AccessMgr.Instance().UserApplicationTimer;
        }

        #endregion

        #region Users

        public async Task<CAppUser> ChangePassword(int xUserId, string xOldPassword, string xNewPassword)
        {
            var user = await CPersistable.GetXAsync<CAppUser>(xUserId);
            await user.ChangePasswordAsync(xOldPassword, xNewPassword);
            return await CPersistable.GetXAsync<CAppUser>(xUserId);
        }

        public async Task<CAppUser> ResetPassword(int xUserId, string xNewPassword)
        {
            var user = await CPersistable.GetXAsync<CAppUser>(xUserId);
            user.ResetPassword(xNewPassword);
            return await CPersistable.GetXAsync<CAppUser>(xUserId);
        }

        /// <summary>
        /// xIsActive: only the users that are not idle.
        /// </summary>
        public Task<IList<CAppUser?>> GetUsers(bool xIsActive = false) =>
            CPersistable.GetListAsync<CAppUser>(xIsActive ? "{0}.IsIdle = 0" : null);

        public ViewModel ConvertUserToViewModel(CAppUser xInput, bool xGetX = false, bool xGetAccessToken = false)
        {
            var vm = new ViewModel
            {
                { "ID", xInput.ID }, { "LoginName", xInput.LoginName }, { "Name", xInput.Name }, { "Tel", xInput.Tel },
                { "Fax", xInput.Fax }, { "Mobile", xInput.Mobile }, { "Email", xInput.Email },
                { "Description", xInput.Description }, { "IsIdle", xInput.IsIdle }, { "IsAdmin", xInput.IsAdmin }
            };
            if (xGetX)
            {
                vm.Add("Roles", xInput.Roles?.Select(r => ConvertUserRoleToViewModel(r)).ToList());
                vm.Add("Permissions", xInput.Permissions?.Select(ConvertPermissionToViewModel).ToList());
            }
            if (xGetAccessToken)
                vm.Add("AccessToken", GenerateToken(xInput));
            return vm;
        }

        public async Task<CAppUser> GetUser(int xID, bool xGetX = false) =>
            xGetX ? await CPersistable.GetXAsync<CAppUser>(xID) : await CPersistable.GetAsync<CAppUser>(xID);

        public Task<bool> DeleteUser(int xID) => delete<CAppUser>(xID);

        private static async Task<bool> delete<T>(int xID) where T : CPersistable
        {
            var x = await CPersistable.GetAsync<T>(xID);
            if (x == null)
                return false;
            await x.DeleteAsync();
            return true;
        }

        public CAppUser SaveUser(CAppUser xUser)
        {
            xUser.Save();
            return xUser;
        }

        /// <summary>
        /// Onto xUser, or a new user when it is null; only the keys the view model holds are set.
        /// </summary>
        public Task<CAppUser> ConvertViewModelToAppUser(ViewModel xVm, CAppUser xUser)
        {
            var user = xUser ?? CAppUser.New();
            if (xVm.ContainsKey("LoginName")) user.LoginName = xVm.GetString("LoginName");
            if (xVm.ContainsKey("Name")) user.Name = xVm.GetString("Name");
            if (xVm.ContainsKey("Tel")) user.Tel = xVm.GetString("Tel");
            if (xVm.ContainsKey("Fax")) user.Fax = xVm.GetString("Fax");
            if (xVm.ContainsKey("Mobile")) user.Mobile = xVm.GetString("Mobile");
            if (xVm.ContainsKey("Email")) user.Email = xVm.GetString("Email");
            if (xVm.ContainsKey("Description")) user.Description = xVm.GetString("Description");
            if (xVm.ContainsKey("IsIdle")) user.IsIdle = xVm.GetBoolean("IsIdle");
            return Task.FromResult(user);
        }

        #endregion

        #region Actions and roles

        public async Task<IEnumerable<CAction>> GetUserActions(int xUserID, IEnumerable<int> xRoleIds) =>
            await GetUserActions(await CPersistable.GetXAsync<CAppUser>(xUserID), xRoleIds);

        /// <summary>
        /// The actions granted to the user itself and to those of the given roles.
        /// </summary>
        public async Task<IEnumerable<CAction>> GetUserActions(CAppUser xUser, IEnumerable<int> xRoleIds)
        {
            var permissions = (xUser.Permissions ?? Enumerable.Empty<CPermission>()).ToList();
            foreach (var roleId in xRoleIds ?? Enumerable.Empty<int>())
                permissions.AddRange((await CPersistable.GetXAsync<CRole>(roleId))?.Permissions ?? Enumerable.Empty<CPermission>());
            return permissions.Select(p => p.Action).Where(a => a != null).GroupBy(a => a.ID).Select(g => g.First()).ToList();
        }

        public async Task<IEnumerable<CAction>> GetAllUserActions() => await CPersistable.GetListAsync<CAction>();

        public ViewModel ConvertActionToViewModel(CAction action) => new ViewModel
        {
            { "ID", action.ID }, { "Name", action.Name }, { "Caption", action.Caption }, { "SubSystem", action.SubSystem },
            { "Rankable", action.Rankable }, { "IsLeaf", action.IsLeaf }, { "ParentID", action.Parent?.ID ?? 0 }
        };

        public async Task<IEnumerable<CRole>> GetUserRoles() => await CPersistable.GetListAsync<CRole>();

        public ViewModel ConvertUserRoleToViewModel(CRole xRole, bool xGetX = false)
        {
            var vm = new ViewModel
            {
                { "ID", xRole.ID }, { "Name", xRole.Name }, { "Description", xRole.Description },
                { "System", xRole.System }, { "SubSystem", xRole.SubSystem }, { "IsAdmin", xRole.IsAdmin }
            };
            if (xGetX)
            {
                vm.Add("Permissions", xRole.Permissions?.Select(ConvertPermissionToViewModel).ToList());
                vm.Add("MemberIDs", xRole.Members?.Select(m => m.ID).ToList());
            }
            return vm;
        }

        public ViewModel ConvertPermissionToViewModel(CPermission xPermission) => new ViewModel
        {
            { "ID", xPermission.ID }, { "Name", xPermission.Name }, { "ActionID", xPermission.Action?.ID ?? 0 },
            { "ActionName", xPermission.Action?.Name }, { "Caption", xPermission.Action?.Caption },
            { "Rank", xPermission.Rank }, { "ExtraCondition", xPermission.ExtraCondition }
        };

        public async Task<CRole> GetUserRole(int xID, bool GetX = false) =>
            GetX ? await CPersistable.GetXAsync<CRole>(xID) : await CPersistable.GetAsync<CRole>(xID);

        public Task<bool> DeleteRole(int xID) => delete<CRole>(xID);

        public Task<CRole> SaveRole(CRole xRole)
        {
            xRole.Save();
            return Task.FromResult(xRole);
        }

        /// <summary>
        /// Onto xRole, or a new role when it is null; only the keys the view model holds are set.
        /// </summary>
        public Task<CRole> ConvertViewModelUserRole(ViewModel xVm, CRole xRole)
        {
            var role = xRole ?? CRole.New();
            if (xVm.ContainsKey("Name")) role.Name = xVm.GetString("Name");
            if (xVm.ContainsKey("Description")) role.Description = xVm.GetString("Description");
            if (xVm.ContainsKey("SubSystem")) role.SubSystem = xVm.GetString("SubSystem");
            return Task.FromResult(role);
        }

        #endregion

        #region Logs

        /// <summary>
        /// The activity-log filters and grid (AddLogsSideView), filled with the given filter values.
        /// </summary>
        public IFormFieldContainer GetLogs(ViewModel? xFiltersValue = null)
        {
            var logs = new FormFieldCollection();
            logs.AddLogsSideView(0, 0);
            logs.BuildControls();
            if (xFiltersValue != null)
                logs.SetValues(xFiltersValue);
            return logs;
        }

        /// <summary>
        /// The log entries of one object.
        /// </summary>
        public IFormFieldContainer GetLog(int xID) => new FormFieldCollection().AddLogsSideView(xID, 0);

        public ViewModel ConvertLogToViewModel(Log xLog) => new ViewModel
        {
            { "ID", xLog.ID }, { "System", xLog.System }, { "SystemTitle", xLog.SystemTitle }, { "IPTitle", xLog.IPTitle },
            { "UserTitle", xLog.UserTitle }, { "Date", xLog.Date }, { "Time", xLog.Time }, { "ActionTitle", xLog.ActionTitle },
            { "DocTitle", xLog.DocTitle }, { "DocDate", xLog.DocDate }, { "DocNo", xLog.DocNo },
            { "Description", xLog.Description }, { "ObjectID", xLog.ObjectID }
        };

        public Task<Tuple<TextValues[], Log>> GetLogStates(int xLogID)
        {
            var log = Log.Get(xLogID);
            return Task.FromResult(Tuple.Create(log?.GetLogState(), log));
        }

        public IList<ViewModel> ConvertLogStatesToViewModel(TextValues[] xTextValues, int xParentID = 0, int xObjectID = 0) =>
            (xTextValues ?? new TextValues[0]).Select(tv => new ViewModel
            {
                { "Text", tv.Text }, { "Values", tv.Values }, { "ParentID", xParentID }, { "ObjectID", xObjectID }
            }).ToList();

        #endregion
    }
}
