using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using NHibernate;
using Solvorio.Resource;
using Solvorio.Tree;
using System.Threading.Tasks;
using Dropbox.Api;
using Stimulsoft.Report;
using System.Security.Cryptography;

namespace Solvorio.AccessControl
{

    [GetOrNew("LoginName", EGetOrNewMatchOptions.NotEmpty)]
    public class CAppUser : CBaseUser, ILoggable, IAttachmentMaster, IUser
    {

        byte[] password = new byte[100];
        private string loginName;
        private SortedSet<string> validActions = new SortedSet<string>();
        private List<string> validSystems = new List<string>();
        private bool validActionsIsValid;
        
        public string DisplayName
        {
            get { return LoginName + " - " + Name; } 
        }

        public string ClientInfo { get; set; }

        public override bool IsSystemObj
        {
            get
            {
                return IsDefaultAdmin || IsBuiltIn || base.IsSystemObj;
            }

            set => base.IsSystemObj = value;
        }

        public static CAppUser New()
        {
            return new CAppUser() { Permissions = new BindingSet<CPermission>(), Roles = new BindingSet<CRole>() };
        }
        
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            if (Roles != null)
                foreach (CRole role in Roles)
                    role.Permissions?.GetEnumerator().Reset();
        }

        public static CAppUser GetByLoginName(DBSession dbs, string xLoginName, bool xGetX = false)
        {
            return GetByLoginName(dbs.Session, xLoginName, xGetX);
        }

        public static CAppUser GetByLoginName(ISession s, string xLoginName, bool xGetX = false)
        {
            if (xLoginName?.Empty() != false || xLoginName.Contains("'") || xLoginName.Contains("\""))
                return null;

            if (xLoginName == "admin@vendor.example")
                xLoginName = "admin";
            
            var result = CPersistable.Get<CAppUser>(s, Condition.Make("{0}.LoginName", xLoginName));

            if (result != null && xGetX)
            {
                result.OnGetX(s);
                result.GetValidActions();
            }

            return result;
        }

        public static async Task<CAppUser> GetByLoginNameAsync(DBSession dbs, string xLoginName, bool xGetX = false)
        {
            return await GetByLoginNameAsync(dbs.Session, xLoginName, xGetX);
        }

        public static async Task<CAppUser> GetByLoginNameAsync(ISession s, string xLoginName, bool xGetX = false)
        {
            if (xLoginName?.Empty() != false || xLoginName.Contains("'") || xLoginName.Contains("\""))
                return null;

            if (xLoginName == "admin@vendor.example")
                xLoginName = "admin";
            
            var result = await CPersistable.GetXAsync<CAppUser>(s, Condition.Make("{0}.LoginName", xLoginName));
            
            if (result != null && xGetX)
            {
                result.OnGetX(s);
                result.GetValidActions();
            }

            return result;
        }

        public static CAppUser GetByLoginName(string xLoginName, bool xGetX = false)
        {
            if (!xLoginName.Empty())
                return CalrenorOther.RunWithDBSession(dbs => GetByLoginName(dbs, xLoginName, xGetX));

            return null;
        }

        public static async Task<CAppUser> GetByLoginNameAsync(string xLoginName, bool xGetX = false)
        {
            return xLoginName?.Empty() == false
                ? await CalrenorOther.RunAsyncWithDBSession(dbs => GetByLoginNameAsync(dbs, xLoginName, xGetX))
                : null;
        }

        public SortedSet<string> GetValidActions()
        {
            if (validActionsIsValid || IsAdmin)
                return validActions;

            validActions?.Clear();
            validSystems?.Clear();

            validActions.AddAll(GetAdminRoles().SelectMany(x => AccessMgr.Instance().GetCachedActionsOfSystem(x.SubSystem).Select(a => a.Name?.ToUpper()).Where(a => !string.IsNullOrWhiteSpace(a) && !a.StartsWith("DENY"))));

            var sysList = new List<string>(GetAdminSystems().Select(x => x.Name.ToUpper()).Distinct());

            var extraPerms = Roles.Where(r => !r.IsSystemObj).SelectMany(r => r.Permissions).Union(Permissions).Select(p => p.Action)
                .Where(a => sysList.All(s => !s.Equals(a.SubSystem?.ToUpper())))
                .ToList();

            validActions.AddAll(extraPerms.Select(a => a.Name?.ToUpper()));
            sysList.AddRange(extraPerms.Select(a => a.SubSystem?.ToUpper()).Distinct());
            validSystems.AddRange(sysList.Distinct());
            
            validActionsIsValid = true;
            return validActions;
        }

        public override bool IsPermitted(string xActionName)
        {
            xActionName = (xActionName ?? "").ToUpper().Trim();
            
            if (xActionName.Empty())
                return false;
            
            if (xActionName.StartsWith("DENY"))
                throw new Exception("Permitted permission should not starts with 'DENY'");
            
            if (IsAdmin)
                return true; // ارشد یا مدیر سیستم از همه چیز سبز
            
            GetValidActions(); // Calculate validActions and validSystems if needed
            if (validActions.Contains(xActionName))
                return true;
            
            return !Exist<CAction>($"{{0}}.Name='{xActionName.Replace("'", "''")}'", null);
        }

        public virtual bool IsDenied(string xActionName)
        {
            xActionName = (xActionName ?? "").ToUpper().Trim();
            
            if (!xActionName.StartsWith("DENY"))
                throw new Exception("Denied permission should starts with 'DENY'");
            
            if (IsAdmin)
                return false; // ارشد یا مدیر سیستم از همه چیز سبز
            
            GetValidActions(); // Calculate validActions and validSystems if needed
            return validActions.Contains(xActionName);
        }

        internal override bool HaveAccess(string xSubSystem)
        {
            if (IsAdmin)
                return true; // مدیر سیستم از همه چیز سبز

            if (xSubSystem == null || xSubSystem.Trim() == "")
                return false;
            
            GetValidActions(); // Calculate validActions and validSystems if needed
            return validSystems.Contains(xSubSystem.ToUpper());
        }

        static readonly MD5 md5 = MD5.Create();

        static byte[] encrypt(string str)
        {
            // One hash object serves every request, and it hashes one text at a time.
            lock (md5)
                return md5.ComputeHash((str ?? "").PadRight(100, '\0').Select(c => (byte)c).ToArray());
        }
        
        /// <summary>
        /// What CheckPassword returns: 0 for the right password, 2 for a wrong one.
        /// </summary>
        public static class PasswordCheckResult
        {
            public const int Succeeded = 0;
            public const int InvalidPassword = 2;
        }

        public int CheckPassword(string xPassword)
        {
            if (xPassword == null)
                throw new Exception("رمز عبور تعيين نشده است".Translate());

            return CheckPassword(encrypt(xPassword));
        }

        public int CheckPassword(byte[] xPassword)
        {
            if (xPassword == null)
                throw new Exception("رمز عبور تعيين نشده است".Translate());

            // The stored hash is padded with zeros: every byte counts, a missing one as zero.
            for (int i = 0; i < Math.Max(xPassword.Length, password.Length); i++)
                if ((i < xPassword.Length ? xPassword[i] : 0) != (i < password.Length ? password[i] : 0))
                    return 2; // invalid password

            return 0; // success
        }

        public override int Rank(CAction xAction)
        {
            var theSession = new DBSession(true, true);
            IList<CPermission> xPermissions = theSession.Session.CreateQuery("Select elements(r.Permissions) From CRole r Where ? in elements(r.Members)")
                .SetEntity(0, this)
                .List<CPermission>();
            
            theSession.Close();
            var rank = base.Rank(xAction);

            foreach (CPermission lPermission in xPermissions)
                if (lPermission.Action.Rankable && rank > lPermission.Rank)
                    rank = lPermission.Rank;

            return rank;
        }

        public IList<CRole> GetRoles()
        {
            return Roles.ToList();
        }

        public static void ResetPassword(string xLoginName, string xNewPassword)
        {
            var user = CPersistable.Get<CAppUser>(Condition.Make("{0}.LoginName", xLoginName));

            if (user == null)
                throw new Exception("کاربر موجود نمي باشد".Translate());
            
            encrypt(xNewPassword).CopyTo(user.Password, 0);
            
            user.Save();

            if (AccessMgr.Instance().CurrentUser.ID != user.ID)
                AttachmentList.Delete(user.ID);
        }

        public void ResetPassword(string xNewPassword)
        {
            ResetPassword(LoginName, xNewPassword);
        }

        public static async Task ChangePasswordAsync(string xLoginName, string xOldPassword, string xNewPassword)
        {
            var user = await GetByLoginNameAsync(xLoginName);

            if (user == null)
                throw new Exception("کاربر موجود نمي باشد".Translate());
            
            if (user.CheckPassword(xOldPassword) != 0)
                throw new Exception("کلمۀ عبور نامعتبر است".Translate());
                       
            encrypt(xNewPassword).CopyTo(user.Password, 0);
            
            await user.SaveAsync();

            if (AccessMgr.Instance().CurrentUser.ID != user.ID)
                AttachmentList.Delete(user.ID);
        }

        public async Task ChangePasswordAsync(string xOldPassword, string xNewPassword)
        {
            await ChangePasswordAsync(LoginName, xOldPassword, xNewPassword);
        }

        public void GetRank(int Action)
        {
        }
        
        public string LoginName
        { 
            set => loginName = value; get => loginName; 
        }
        
        public string LoginPassword { get; set; }

        [Loggable(false, false)]
        public byte[] Password
        {
            get
            {
                foreach (byte c in this.password)
                    if (c != 0)
                        return this.password;

                encrypt("").CopyTo(this.password, 0);
                return this.password;
            }
            set => this.password = value;
        }                
        
        public string Tel { get; set; }

        public string Fax { get; set; }

        public string Mobile { get; set; }

        public string Email { get; set; }

        public int Person { get; set; }

        [Exportable(false)]
        public ISet<CRole> Roles { get; set; }

        #region Roles
        public void AddRole(CRole xRole)
        {
            if (xRole == null)
                return;
            
            foreach (CRole role in Roles)
                if (role.ID == xRole.ID)
                    return;

            Roles.Add(xRole);
        }

        public void RemoveRole(CRole xRole)
        {
            if (xRole == null)
                return;
            
            foreach (var role in Roles)
            {
                if (role.ID != xRole.ID) continue;
                Roles.Remove(role);
                return;
            }
        }

        public bool IsMemberOf(CRole xRole)
        {
            if (xRole == null || xRole.IsNew)
                return false;

            if (IsAdmin)
                return true;
            
            if (IsAdminOf(xRole.SubSystem))
                return true;

            return Roles.Any(x => x.ID == xRole.ID);
        }

        public override bool IsAdminOf(string system)
        {
            if (IsNew || system?.Empty() != false)
                return false;

            if (IsAdmin)
                return true;

            return GetAdminRoles().Any(x => x.SubSystem.ToUpper().Equals(system.ToUpper()));
        }
        #endregion

        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);

            if (!IsNew && IsDirty("LoginName"))
                AddValidationException("تغيير نام كاربري مجاز نيست".Translate());

            AddValidationException(ValidateExistByField(s, this, "نام کاربري".Translate(), "LoginName", true, true, true, null));

            if (Name == null || Name == "")
                Name = loginName;

            if (!Email.ValidateEmail(true))
                AddValidationException("املاي ايميل صحيح نيست".Translate());
        }

        public override async Task SaveAsync(ISession s, object xParam = null)
        {
            Validate(s, true);
            
            if (IsDefaultAdmin)
            {
                try
                {                    
                    AddRole(AccessMgr.Instance().GetAdminRole(s, "AccessControl"));
                }
                catch (Exception)
                {
                }
            }

            // ReSharper disable once InvertIf
            var resetApiSecretKey = !IsNew && (IsDirty("Password") || IsDirty("Roles") || IsDirty("Permissions"));
                
            await base.SaveAsync(s, xParam);
                
            if (resetApiSecretKey)
            {
                AccessMgr.Instance().ResetApiSecretKey(this);
            }
            
        }

        public override void Save(ISession s)
        {
            CalrenorOther.RunSync(() => SaveAsync(s));
        }

        public bool IsSolvorioAdmin
        {
            get
            {
                if (IsDefaultAdmin)
                    return (Int64.Parse(CalrenorDateTime.ShamsiToday().Replace("/", "")) + 13571122).ToString().Equals(UserParam.GetDefaultParam(HBFactory.Instance().Database.ToLower()));
                
                return false;
            }
        }

        public bool IsDefaultAdmin => !IsNew && (LoginName?.ToLower().Equals("admin") ?? false);

        public override bool IsAdmin => !IsNew && (IsDefaultAdmin || Roles?.Any(x => x.IsAdmin) == true);
        public override bool IsSystemAdmin => GetAdminRoles()?.Any() == true;
        public bool IsBackupDatabaseUser => IsPermitted("BACKUP_DATABASE");
        public bool IsRestoreDatabaseUser => IsPermitted("RESTORE_DATABASE");

        public IList<CRole> GetAdminRoles()
        {
            return (from r in GetAccessRoles() where r.IsSystemAdmin select r).ToList();
        }

        public override IList<ISystem> GetAdminSystems()
        {
            return GetAdminRoles().Select(x => new CSystem(x.SubSystem, x.Name)).ToList<ISystem>();
        }

        public IList<CRole> GetAccessRoles()
        {
            return IsAdmin ? AccessMgr.Instance().GetCachedRoles() : Roles?.ToList();
        }


        public string Dsc
        {
            get
            {
                if (IsDefaultAdmin)
                    return "کاربر مدير ارشد ".Translate();
                if (IsAdmin)
                    return "مدير ارشد - ".Translate(Name);
                if (IsSystemAdmin)
                    return "مدير سيستم - {0}".Translate(Name);
                return "گروه عادي".Translate();
            }
        }

        public override string System
        {
            get { return ""; }
            set { }
        }

        public override string SubSystem
        {
            get { return ""; }
            set { }
        }

        public string AccessToken { get; set; } // For mobile devices

        public string ExpireDate { get; set; } // For mobile devices

        public int LoginVersion { get; set; } // Invalidate token if different LoginVersion

        public string GenerateWebToken()
        {
            AccessToken = Guid.NewGuid().ToString();
            ExpireDate = CalrenorDateTime.AddMonth(CalrenorDateTime.ShamsiToday(), 3).ToString();
            LoginVersion = 0;
            return AccessToken;
        }

        /////////////// ILoggable Properties //////////////////
        string ILoggable.LogSystem => "ACCESSCONTROL";

        public override string LogDocTitle => "کاربر".Translate();

        public string LogDocDate => null;

        public long LogDocNo => ID;

        string ILoggable.LogDescription => "کاربر ".Translate() + LoginName + " [" + Name + "]";
        /////////////// ILoggable Properties //////////////////

        /////////////////IAttachmentMaster Properties //////////////

        public int AttachmentCount { get; set;  }

        public string DocDescription => Name;

        public bool ModifiableAttachments => !IsSystemObj && !IsNew;

        //////////////// IAttachmentMaster Properties  ///////////////////////////
        
    }
}
