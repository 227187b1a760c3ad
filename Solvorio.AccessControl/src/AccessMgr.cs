// AccessMgr: the access-control manager, loaded by AppConfig from app.config (written for the build).
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.AccessControl
{
    /// <summary>
    /// Process-wide singleton: the logged-in user (one an async flow, so each web request has its own), its permissions
    /// and document kinds, the values kept for the session, and the admin roles and actions that the modules define.
    /// </summary>
    public class AccessMgr
    {
        private static AccessMgr instance;
        private static readonly System.Threading.AsyncLocal<CAppUser> currentUser = new System.Threading.AsyncLocal<CAppUser>();

        private readonly Dictionary<string, object> currents = new Dictionary<string, object>();
        private readonly Dictionary<string, IList<CAction>> actionsOfSystem = new Dictionary<string, IList<CAction>>();
        private IList<CRole> cachedRoles;

        public static AccessMgr Instance()
        {
            return instance ?? (instance = new AccessMgr());
        }

        private AccessMgr()
        {
            // Tree roots and user parameters of 004 ask the host for the current user.
            UserInfo.GetCurrentUser = () => CurrentUser;
        }

        public static ParamConfig[] GetParams()
        {
            return new[]
            {
                new ParamConfig("UsedDocKind", "شعبه هاي مورد استفاده"),
                new ParamConfig("UseMarketAsVaset", "استفاده از بازار به عنوان واسط"),
                new ParamConfig("UserApplicationTimer", "مدت اعتبار ورود كاربر"),
                new ParamConfig("SupportTagId", "شناسه برچسب پشتيباني"),
                new ParamConfig("OdooSupportCustomerID", "شناسه مشتري پشتيباني"),
                new ParamConfig("SynchFolder", "پوشه انتقال اطلاعات"),
            };
        }

        /// <summary>
        /// Makes the top administrators' role, the one CRole.IsAdmin knows.
        /// </summary>
        public void UpdateSchema()
        {
            CreateAdminRole("ACCESSCONTROL", "امنيت".Translate());
        }

        #region Session
        public CAppUser CurrentUser { get => currentUser.Value; set => currentUser.Value = value; }

        public event EventHandler SessionBeforeStarted;
        public event EventHandler SessionStarted;

        /// <summary>
        /// Item1: 0 logged in, 1 no such user, 2 wrong password. On success the user becomes CurrentUser and the
        /// session events run.
        /// </summary>
        public Tuple<int, CAppUser> Login(string xLoginName, string xPassword, bool xGetX)
        {
            var user = CAppUser.GetByLoginName(xLoginName, xGetX);
            if (user == null)
                return Tuple.Create(1, (CAppUser)null);

            var result = user.CheckPassword(xPassword);
            if (result != 0)
                return Tuple.Create(result, user);

            CurrentUser = user;
            cachedRoles = null;
            actionsOfSystem.Clear();
            SessionBeforeStarted?.Invoke(this, EventArgs.Empty);
            SessionStarted?.Invoke(this, EventArgs.Empty);
            return Tuple.Create(0, user);
        }

        public T GetCurrent<T>(string xKey)
        {
            lock (currents)
                return currents.TryGetValue(xKey, out var value) && value is T t ? t : default(T);
        }

        public void SetCurrent<T>(string xKey, T xValue)
        {
            lock (currents)
                currents[xKey] = xValue;
        }
        #endregion

        #region Permissions
        public bool IsPermitted(string xActionName)
        {
            return CurrentUser?.IsPermitted(xActionName) == true;
        }

        public bool IsDenied(string xActionName)
        {
            return CurrentUser?.IsDenied(xActionName) == true;
        }

        public bool HaveAccess(string xSubSystem)
        {
            return CurrentUser?.HaveAccess(xSubSystem) == true;
        }

        public bool AllowModifyConfirmedAttachments()
        {
            return IsPermitted("MODIFY_CONFIRMED_ATTACHMENTS");
        }

        public bool AllowModifyObservedAttachments()
        {
            return IsPermitted("MODIFY_OBSERVED_ATTACHMENTS");
        }

        /// <summary>
        /// Issues the user a new web token, so the tokens handed out before no longer match.
        /// </summary>
        public void ResetApiSecretKey(CAppUser xUser)
        {
            xUser?.GenerateWebToken();
        }
        #endregion

        #region Document kinds
        /// <summary>
        /// The document kinds (branches) in use, as bit flags 1, 2 and 4.
        /// </summary>
        public int UsedDocKind => Param.GetIntParam("UsedDocKind");

        /// <summary>
        /// The kinds the current user may see: branch one always, branch two with ACCESS_DOCKIND, branch three
        /// with ACCESS_DOCKIND3.
        /// </summary>
        public int AllowedDocKind()
        {
            var allowed = 1;
            if (IsPermitted("ACCESS_DOCKIND"))
                allowed |= 2;
            if (IsPermitted("ACCESS_DOCKIND3"))
                allowed |= 4;
            return allowed & (UsedDocKind | 1);
        }

        public bool DocKindVisible => AllowedDocKind() != 1;

        /// <summary>
        /// The condition on alias that keeps the document kinds the current user may not see out; empty when
        /// every kind in use is allowed.
        /// </summary>
        public string GetDocKindCondition(string alias)
        {
            var allowed = AllowedDocKind();
            if (allowed == (UsedDocKind | 1))
                return "";
            return Condition.MakeInNumeric(alias, new[] { 1, 2, 4 }.Where(k => (allowed & k) != 0));
        }
        #endregion

        #region Settings
        public static bool UseMarketAsVaset => Param.GetIntParam("UseMarketAsVaset") > 0;

        public static bool UseMarketAsVasetUserIsAdmin => UseMarketAsVaset && Instance().CurrentUser?.IsAdmin == true;

        public static bool UseMarketAsVasetUserIsTaxPayer => UseMarketAsVaset && !UseMarketAsVasetUserIsAdmin;

        /// <summary>
        /// Whether sale agents log in as users (the Market setting ISaleAgentUseUser).
        /// </summary>
        public static bool SaleAgentUseUser => Param.GetIntParam("ISaleAgentUseUser") > 0;

        public int UserApplicationTimer => Param.GetIntParam("UserApplicationTimer");

        /// <summary>
        /// In kilobytes, as Attachment reads it: unset (0) is 2 MB.
        /// </summary>
        public int AttachmentMaxSize => Param.GetIntParam("AttachmentMaxSize") is var kb && kb != 0 ? kb : 0x200000 / 1024;

        public string SupportTagId => Param.GetParam("SupportTagId");

        public string OdooSupportCustomerID => Param.GetParam("OdooSupportCustomerID");

        public string SynchFolder => Param.GetParam("SynchFolder");
        #endregion

        #region Roles, systems and actions
        /// <summary>
        /// The role of the administrators of a subsystem, made when missing.
        /// </summary>
        public CRole CreateAdminRole(string xSubSystem, string xTitle)
        {
            var role = CalrenorOther.RunWithDBSession(dbs => GetAdminRole(dbs.Session, xSubSystem));
            if (role != null)
                return role;

            role = CRole.New();
            role.Name = xTitle;
            role.System = "SECURITY";
            role.SubSystem = xSubSystem.ToUpper();
            role.Save();
            cachedRoles = null;
            return role;
        }

        public CRole GetAdminRole(ISession s, string xSubSystem)
        {
            return s.CreateQuery("From CRole r Where r.System='SECURITY' And r.SubSystem=:sub")
                .SetString("sub", xSubSystem.ToUpper())
                .SetMaxResults(1).List<CRole>().FirstOrDefault();
        }

        public IList<CRole> GetCachedRoles()
        {
            return cachedRoles ?? (cachedRoles = CalrenorOther.RunWithDBSession(dbs => dbs.Session.CreateQuery("From CRole").List<CRole>()));
        }

        /// <summary>
        /// The subsystems that have an administrators' role; they are also registered for Log's system titles.
        /// </summary>
        public IList<ISystem> GetSystems()
        {
            IList<ISystem> systems = GetCachedRoles().Where(r => r.IsSystemAdmin)
                .Select(r => (ISystem)new SystemInfo(r.SubSystem, r.Name)).ToList();
            Common.SystemInfo.RegisterAll(systems);
            return systems;
        }

        public IList<CAction> GetCachedActionsOfSystem(string xSubSystem)
        {
            var key = (xSubSystem ?? "").ToUpper();
            lock (actionsOfSystem)
            {
                if (!actionsOfSystem.TryGetValue(key, out var actions))
                    actionsOfSystem[key] = actions = CalrenorOther.RunWithDBSession(dbs =>
                        dbs.Session.CreateQuery("From CAction a Where Upper(a.SubSystem)=:sub").SetString("sub", key).List<CAction>());
                return actions;
            }
        }

        /// <summary>
        /// Makes the action, or brings the one of that name in that subsystem up to date, so it can run on every
        /// schema update. Actions made with xIsLeaf are the rights that are granted; the others group them.
        /// </summary>
        public CAction CreateAction(string xSubSystem, string xName, string xCaption, CAction xParent = null, bool xIsLeaf = false, string xComments = "")
        {
            var action = CAction.GetByName(xName, xSubSystem) ?? new CAction { Name = xName, SubSystem = xSubSystem };
            action.Caption = xCaption;
            action.Parent = xParent;
            action.IsLeaf = xIsLeaf;
            action.Comments = xComments;
            action.Save();
            lock (actionsOfSystem)
                actionsOfSystem.Remove((xSubSystem ?? "").ToUpper());
            return action;
        }

        /// <summary>
        /// The older form with a mark ("!") before the caption on the basic rights of a document; the action is the same.
        /// </summary>
        public CAction CreateAction(string xSubSystem, string xName, string xMark, string xCaption, CAction xParent, bool xIsLeaf = false, string xComments = "")
        {
            return CreateAction(xSubSystem, xName, xCaption, xParent, xIsLeaf, xComments);
        }
        #endregion
    }
}
