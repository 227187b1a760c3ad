/*
 * Declares the contract for authentication and user administration: issuing, checking and reading
 * tokens, login and logout, password changes, and reading, saving and deleting users, roles,
 * actions and logs. Most token operations are synchronous, but AuthorizeByToken returns a Task, as
 * do the user, role and action lookups and deletes. The Convert methods map domain objects to
 * ViewModel, and two of them map a ViewModel back onto an existing user or role. CurrentUser can
 * be read and written through the interface.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Common;


namespace Solvorio.WebAuthentication.Repositories
{
    public interface IAuthRepository
    {
        CAppUser CurrentUser { get; set; }
        public string GenerateToken(CAppUser xUser);
        public bool ValidateToken(string xJwtToken);
                
        public CAppUser GetUserByToken(string xWebToken);
        public int GetUserID(string webToken);
        public DateTime GetExpireDate(string xWebToken);
        public string GetUserNameByToken(string xWebToken);
        public IEnumerable<Claim> GetClaimsByToken(string xWebToken);
        public CAppUser Login(string xLoginName, string xPassword);
        public bool LogOut(string xToken);
        public Task AuthorizeByToken(string token);
        public void InvalidateUserTokens(int xUserID);
        public Task<CAppUser> ChangePassword(int xUserId, string xOldPassword, string xNewPassword);
        public Task<CAppUser> ResetPassword(int xUserId, string xNewPassword);
        /// <summary>
        /// The element type is nullable, so callers should expect null entries in the list.
        /// </summary>
        public Task<IList<CAppUser?>> GetUsers(bool xIsActive = false);
        public ViewModel ConvertUserToViewModel(CAppUser xInput, bool xGetX = false, bool xGetAccessToken = false);
        public Task<CAppUser?> GetUser(int xID, bool xGetX = false);
        public Task<bool> DeleteUser(int xID);
        /// <summary>
        /// Two overloads: this one takes the user's ID, the next takes the user object, and both
        /// take role IDs.
        /// </summary>
        public Task<IEnumerable<CAction>> GetUserActions(int xUserID, IEnumerable<int> xRoleIds);
        public Task<IEnumerable<CAction>> GetUserActions(CAppUser xUser ,IEnumerable<int> xRoleIds);
        public Task<IEnumerable<CAction>> GetAllUserActions();
        public ViewModel ConvertActionToViewModel(CAction action);
        public Task<IEnumerable<CRole>> GetUserRoles();
        public ViewModel ConvertUserRoleToViewModel(CRole xRole, bool xGetX = false);
        public CAppUser SaveUser(CAppUser xUser);
        /// <summary>
        /// Takes the ViewModel together with an existing user, and may return null.
        /// </summary>
        public Task<CAppUser?> ConvertViewModelToAppUser(ViewModel xVm, CAppUser xUser);
        public ViewModel ConvertPermissionToViewModel(CPermission xPermission);
        public Task<CRole?> GetUserRole(int xID, bool GetX = false);
        public Task<bool> DeleteRole(int xID);
        public Task<CRole> SaveRole(CRole xRole);
        public Task<CRole?> ConvertViewModelUserRole(ViewModel xVm, CRole xRole);
		public double SetApplicationTimer(double xValue, bool xIsDefault = false);
        /// <summary>
        /// The filter parameter defaults to null when omitted.
        /// </summary>
        public IFormFieldContainer GetLogs(ViewModel? xFiltersValue = null);
        public IFormFieldContainer GetLog(int xID);
        public ViewModel ConvertLogToViewModel(Log xLog);
        /// <summary>
        /// Returns a Tuple pairing the TextValues array with the Log itself.
        /// </summary>
        public Task<Tuple<TextValues[], Log>> GetLogStates(int xLogID);
        /// <summary>
        /// xParentID and xObjectID both default to 0 when omitted.
        /// </summary>
        public IList<ViewModel> ConvertLogStatesToViewModel(TextValues[] xTextValues, int xParentID =0 , int xObjectID =0);
    }
}
