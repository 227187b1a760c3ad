/*
 * Builds the web application's single business manager. On first use it connects the database
 * factory from the first configured database, then creates the module managers that the
 * configuration enables, registering document types with the treasury manager as it goes. It also
 * keeps the logged-in web sessions in a static dictionary keyed by access token and guarded by one
 * lock. Login adds a session carrying a per-user login version, and LogOut removes it. GetUserID
 * and GetCurrentUser accept a token only up to the user's expire date, and GetCurrentUser also
 * prunes the dictionary once it grows large.
 */
using System.Collections;
using Solvorio.AccessControl;
using Solvorio.Asset;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Contract;
using Solvorio.Human;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.Treasury;
using Solvorio.TaxBook;
using System.Security.Cryptography;
 

namespace Solvorio.WebData;

/// <summary>
/// عامل مدیریت یکتای برنامه تجاری کاربر
/// </summary>
public class WebDataMgr
{
    #region Construction
    /// <summary>
    /// Created lazily by Instance and reused for the life of the process.
    /// </summary>
    private static WebDataMgr instance = null;

    public static WebDataMgr Instance()
    {
        // Fast path that skips the lock once the manager exists.
        if (instance != null)
            return instance;

        lock (CalrenorOther.CalrenorLockObject)
        {
            // The second check inside the lock ensures that two threads racing past the first
            // check build only one manager.
            if (instance == null)
                instance = new WebDataMgr();
            return instance;
        }
    }

    private WebDataMgr()
    {
        #region مديريت تجاري نرم افزار
        // اتصال به بانک اطلاعاتي
        var hbFactory = HBFactory.Instance();
        // Connects only when the factory is not yet connected, so an existing connection is reused
        // unchanged.
        if (hbFactory is { Connected: false })
        {
            // Only the first database entry in the configuration is used.
            var dbConfig = AppConfig.Instance().Databases.FirstOrDefault();
            hbFactory.AssemblyNames = new ArrayList(AppConfig.Instance().Assemblies?.Select(s => s.Name).ToArray() ?? []);
            // With no database configured, Connect is skipped and the factory stays disconnected,
            // so ValidateLoginUser later returns its no-database message.
            if (dbConfig != null)
                hbFactory.Connect(
                    $"Server={dbConfig.ServerName};" +
                    $"Database={dbConfig.DatabaseName};" +
                    $"User Id={dbConfig.UserId};" +
                    $"Password={AppConfig.Decode(dbConfig.Password)}");
        }
        
        // Each flag-gated block calls the manager's Instance; the discard exists only to force the
        // manager to be created.
        if (AppConfig.Instance().UseTreasury)
        {
            // The pay-permit item is registered before the treasury manager is created, and only
            // when pay permits are enabled.
            if (CTreasuryMgr.UsePayPermit)
                CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CPayPermitItem), "xxx");

            _ = CTreasuryMgr.Instance();
        }

        if (AppConfig.Instance().UseBook)
            _ = CBookMgr.Instance();

        if (AppConfig.Instance().UseInventory)
            _ = CInventoryMgr.Instance();

        if (AppConfig.Instance().UseSale)
        {
            CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CInvoice), "xxx");
            CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CInvoice), "xxx");
            CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CRejectInvoice), "xxx");
            CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CSaleOrder), "xxx");

            _ = CSaleMgr.Instance();
            // The sale and purchase blocks also create the inventory manager, so it exists
            // whenever either module is on, even if UseInventory is false.
            _ = CInventoryMgr.Instance();
        }

        if (AppConfig.Instance().UsePurchase)
        {
            CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CPurchaseInvoice), "xxx");
            CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CPurchaseInvoice), "xxx");
            CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CPurchaseOrder), "xxx");
            CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CPurchaseRejectInvoice), "xxx");
            
            _ = CPurchaseMgr.Instance();
            _ = CInventoryMgr.Instance();
        }

        if (AppConfig.Instance().UseTaxBook)
        {
            CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CTTMSPurchaseTreasury), "xxx");
            // Sale treasury is registered here only when the sale module is off; contract-in
            // treasury likewise only when the contract module is off.
            if (!AppConfig.Instance().UseSale)
                CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CTTMSSaleTreasury), "xxx");
            CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CTTMSExportTreasury), "xxx");
            if (!AppConfig.Instance().UseContract)
                CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CTTMSContractInTreasury), "xxx");
            CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CTTMSImportTreasury), "xxx");
            CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CTTMSContractOutTreasury), "xxx");
            CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CTTMSRentTreasury), "xxx");
            CTreasuryMgr.RegisterStaredPaySubjectUI(typeof(CTTMSEstateActivityTreasury), "xxx");

            CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CTTMSPurchaseTreasury), "xxx");
            if (!AppConfig.Instance().UseSale)
                CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CTTMSSaleTreasury), "xxx");
            CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CTTMSExportTreasury), "xxx");
            if (!AppConfig.Instance().UseContract)
                CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CTTMSContractInTreasury), "xxx");
            CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CTTMSImportTreasury), "xxx");
            CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CTTMSContractOutTreasury), "xxx");
            CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CTTMSRentTreasury), "xxx");
            CTreasuryMgr.RegisterStaredRcvSubjectUI(typeof(CTTMSEstateActivityTreasury), "xxx");
            
            _ = CTaxBookMgr.Instance();
            // The tax book's lists offer the document types that the parts registered with the kernel (GetDocTypes).
            IDoc registered(Type type) => CKernelMgr.Instance().GetDocInfo(type)?.Item1;
            // Each tax-book slot receives the first item of the kernel's GetDocInfo for the
            // matching journal, receive, pay, sale or purchase type, or null when the kernel has
            // no info for that type.
            var taxBook = CTaxBookMgr.Instance();
            (taxBook.JournalDocInfo, taxBook.RcvDocInfo, taxBook.PayDocInfo) = (registered(typeof(CJournal)), registered(typeof(CRcv)), registered(typeof(CPay)));
            (taxBook.SaleDocInfo, taxBook.SaleRejectDocInfo) = (registered(CSaleMgr.SaleDocTypeFactory.InvoiceType), registered(CSaleMgr.SaleDocTypeFactory.RejectInvoiceType));
            (taxBook.PurchaseDocInfo, taxBook.PurchaseRejectDocInfo) = (registered(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType),
                registered(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseRejectInvoiceType));
        }

        if (AppConfig.Instance().UseAsset)
            _ = CAssetMgr.Instance();

        if (AppConfig.Instance().UseContract)
            _ = CContractMgr.Instance();
        
        if (AppConfig.Instance().UseHuman)
            _ = CHumanMgr.Instance();
        #endregion مديريت تجاري نرم افزار
    }
    #endregion Construction
    /// <summary>
    /// One entry per login: the same user ID can appear under several tokens, told apart by
    /// LoginVersion. The shown methods read and change this dictionary only while holding
    /// usersLock.
    /// </summary>
    public static Dictionary<string, CAppUser> CurrentUsers = new();

    private static readonly object usersLock = new();

    /// <summary>
    /// Loads the user by login name on a thread-pool task, checks the password, generates a web
    /// token and records the session; it returns null for an unknown name, a failed check or any
    /// exception.
    /// </summary>
    public async Task<CAppUser?> Login(string xLoginName, string xPassword)
    {

        var loginTask = new Task<CAppUser?>(() =>
        {
            return CAppUser.GetByLoginName(xLoginName);
        });
        loginTask.Start();

        CAppUser? user = null;
        if (await loginTask is { } tmpUser)
        {
            try
            {
                // An empty password is never accepted, even when the password check reports
                // success.
                if (tmpUser.CheckPassword(xPassword) == CAppUser.PasswordCheckResult.Succeeded && !xPassword.Empty())
                {
                    tmpUser.GenerateWebToken();

                    lock (usersLock)
                    {
                        var logins = CurrentUsers?.Where(w => w.Value.ID == tmpUser.ID).ToList();
                        // Example: if the user already holds sessions with versions 1 and 3,
                        // maxVer is 3 and the new session gets version 4; a first login gets
                        // version 1.
                        var maxVer = (logins.Count != 0 ? logins?.Max(m => m.Value.LoginVersion) : 0) ?? 0;
                        tmpUser.LoginVersion = ++maxVer;
                        // If the new token is already a key, the stored entry is not replaced, but
                        // the user is still returned.
                        if (CurrentUsers != null && !CurrentUsers.ContainsKey(tmpUser.AccessToken))
                            CurrentUsers.Add(tmpUser.AccessToken, tmpUser);
                    }

                    user = tmpUser;
                }
                else
                {
                    user = null;
                }
            }
            catch (Exception e)
            {
                user = null;
            }
        }

        return user;
    }

    /// <summary>
    /// Returns true only when the token was present and removed; an empty or unknown token gives
    /// false.
    /// </summary>
    public async Task<bool> LogOut(string xToken)
    {
        if (xToken.Empty())
            return false;

        var result = false;
        try
        {
            lock (usersLock)
            {
                if (CurrentUsers != null && CurrentUsers.ContainsKey(xToken))
                {
                    CurrentUsers.Remove(xToken);
                    result = true;
                }
            }
        }
        catch (Exception e)
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Returns an empty string on success and a message otherwise; throws when the name or password
    /// is empty; returns a message early when the database is not connected.
    /// </summary>
    public async Task<string> ValidateLoginUser(string xUserName, string xPassword)
    {
        if (!HBFactory.Instance().Connected)
            return "دسترسي به بانک اطلاعاتي انجام نشده است";

        if (xUserName.Empty() || xPassword.Empty())
            throw new Exception("نام كاربري يا رمز عبور وارد نشده");

        var accessMgr = AccessMgr.Instance();
        var loginTask = new Task<int>(() =>
        {
            return accessMgr.Login(xUserName, xPassword, true).Item1;
        });
        loginTask.Start();
        var loginResult = await loginTask;

        switch (loginResult)
        {
            case CAppUser.PasswordCheckResult.Succeeded:
                return "";
            case 1:
                return "نام کاربري وجود ندارد";
            case CAppUser.PasswordCheckResult.InvalidPassword:
                return "رمز عبور صحيح نيست";
            default:
                return "خطا در ورود به سيستم";
        }
    }

    /// <summary>
    /// Returns 0 for an unknown token or a past expire date. The expire day itself still counts as
    /// valid because the comparison is less-than-or-equal. Expired entries are not removed here.
    /// </summary>
    public int GetUserID(string webToken)
    {
        CAppUser? user;
        lock (usersLock)
            user = CurrentUsers.ContainsKey(webToken) ? CurrentUsers[webToken]: null;
        var res = user!=null && CalrenorDateTime.ShamsiToday().CompareTo(user.ExpireDate)<=0 ? user.ID: 0;
        return res;
    }
    

    public CAppUser? GetCurrentUser(string webToken)
    {
        lock (usersLock)
        {
            if (webToken == null || !CurrentUsers.ContainsKey(webToken)) 
                return null;
            
            var res = CurrentUsers[webToken];
            // Today after the expire date drops the session at once and reports no user.
            if (CalrenorDateTime.ShamsiToday().CompareTo(res.ExpireDate) > 0)
            {
                CurrentUsers.Remove(webToken);
                return null;
            }

            // Once 500 or more sessions exist, every lookup runs a cleanup; the entry just found
            // is returned even if that cleanup removes it.
            if (CurrentUsers.Count >= 500)
                usersOptimization();

            return res;
        }
    }

    /// <summary>
    /// Runs under usersLock held by its caller. It first removes expired sessions, then keeps only
    /// the highest LoginVersion per user ID; for example, a user with versions 1, 2 and 3 keeps
    /// only the version-3 token.
    /// </summary>
    void usersOptimization()
    {
        var tmpUsers = CurrentUsers.Where(w => CalrenorDateTime.ShamsiToday().CompareTo(w.Value.ExpireDate) > 0).ToList();
        foreach (var user in tmpUsers)
            CurrentUsers.Remove(user.Key);
        var userGroups = CurrentUsers.GroupBy(g => g.Value.ID).Select(s => new
        {
            User = s.OrderByDescending(o => o.Value.LoginVersion).Skip(1)
        }).ToList();
        foreach (var w in userGroups)
            w.User.ToList().ForEach(i => CurrentUsers.Remove(i.Key));
    }

    /// <summary>
    /// Loads the user by ID and delegates the change; any failure from either call reaches the
    /// caller.
    /// </summary>
    public async Task ChangePassword(int xUserId, string xOldPassword, string xNewPassword)
    {
        var user = await CAppUser.GetXAsync<CAppUser>(xUserId);
        await user.ChangePasswordAsync(xOldPassword, xNewPassword);
    }
}
