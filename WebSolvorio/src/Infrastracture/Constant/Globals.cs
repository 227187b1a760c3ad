/*
 * Fills the web API bridge's table that maps request names to handler methods, and starts
 * listeners that watch database tables for changes. LoadObjectsInMainThread first builds the app
 * services wrapper and stores it on the object CApp.Instance() returns. It then adds one table
 * entry per request name, each pointing at a method on the object a manager's Instance() returns.
 * LoadObjects is a separate call: it starts a thread that creates five table listeners in a fixed
 * order against Conf.ConnectionString. Two of those listeners get the SignalR hub context so they
 * can push notifications to clients.
 */
using Solvorio.Common;
using Solvorio.AccessControl.Intfs;
using Solvorio.AccessControl.Managers;
using Solvorio.Account.Managers;
using Solvorio.Auth.Managers;
using Solvorio.Bank.Managers;
using Solvorio.BaseDocMng;
using Solvorio.BaseGood.BaseGoodMng;
using Solvorio.BaseGood.Managers;
using Solvorio.BaseInfo.Managers;
using Solvorio.Book.Constants;
using Solvorio.Book.Managers;
using Solvorio.BudgetAccountMng;
using Solvorio.Center.Managers;
using Solvorio.CurrencyMng;
using Solvorio.Good.Managers;
using Solvorio.GoodPrice.Managers;
using Solvorio.GoodStock.Managers;
using Solvorio.Helpers;
using Solvorio.Human.Managers;
using Solvorio.InvDoc.Managers;
using Solvorio.InvDocDsc.Managers;
using Solvorio.InventoryDoc.Managers;
using Solvorio.InventoryGood.Managers;
using Solvorio.MustHaveImplementation;
using Solvorio.Param.Managers;
using Solvorio.Person.Managers;
using Solvorio.Place.Managers;
using Solvorio.PrPayMng;
using Solvorio.PrPayUtilityMng;
using Solvorio.Project.Managers;
using Solvorio.PurchaseGood.Managers;
using Solvorio.RcvPayMethodMng;
using Solvorio.RcvPayMng;
using Solvorio.SaleDocMng;
using Solvorio.SaleGood.Managers;
using Solvorio.StockSubSbMng;
using Solvorio.Treasury.Managers;
using Solvorio.Wage.Managers;
using WebSolvorio.Infrastracture.SubscribeTableDependencies;
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;
using Microsoft.AspNetCore.SignalR;
using System;
using WebCommon.Runtime;

namespace WebSolvorio.Infrastracture.Constant
{
    /// <summary>
    /// Startup wiring that maps request names to handler delegates and starts database change
    /// listeners.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Builds the application services and fills the request routing table; it must finish
        /// before any request names are looked up.
        /// </summary>
        public static void LoadObjectsInMainThread(IHubContext<SignalRHub, ISignalRHub> _signalRHub, IServiceProvider serviceProvider)
        {

            // Two HTTP clients are made, one from each value of the flag, and handed to the app
            // services.
            AppMustHave createAppMustHave = new AppMustHave(HttpClientHandlerGen.Client(false), HttpClientHandlerGen.Client(true));
            // Checks that the app services type carries the required interface before it is
            // installed below.
            Must.HaveInterface<AppMustHave, MustHaveFunctions>();
            // The wrapper stored on this object is built from the AppMustHave type and the service
            // provider. Handlers added afterwards read it through the CApp object.
            CApp fApp = CApp.Instance();
            // Every handler registered below runs after this, so they can already reach the
            // installed services.
            fApp.Must = new MustHave(typeof(AppMustHave), serviceProvider);

            // Keys are the names clients send; if the table is a Dictionary, adding a key twice
            // throws and stops the rest of startup.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BaseUserMan.UserValidate", CAuthMng.Instance().userValidate);
            // Both login-related entries go to CAuthMng. The other BaseUserMan key, further down,
            // goes to CAccessControlMng, so the key prefix alone does not tell which manager
            // handles a request.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BaseUserMan.ChangePassword", CAuthMng.Instance().changePassword);

            // Each delegate is bound to the current singleton instance here, so the table keeps
            // that instance even if it is later replaced.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BudgetAccountTitleMan.Load", CBudgetAccountMng.Instance().BudgetAccountTitleLoad);
            // A method group used as a value becomes a delegate of the table's value type. Every
            // method listed here must match that delegate's signature, or the file does not
            // compile.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BudgetAccountTitleMan.Save", CBudgetAccountMng.Instance().BudgetAccountTitleSave);
            // LoadLeafList and LoadList are separate keys on one manager. The same pair recurs for
            // the Place, Project, Account, GoodStock, SubSb, RcvSbj, PaySbj and Person keys.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BudgetAccountTitleMan.LoadLeafList", CBudgetAccountMng.Instance().BudgetAccountTitleLoadLeafList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BudgetAccountTitleMan.LoadList", CBudgetAccountMng.Instance().BudgetAccountTitleLoadList);



            // All three ParamMan keys go to CParamMng. Save maps to ParamSave, while UserParamDel
            // and UserParam use the same text in the key and the method name.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("ParamMan.Save", CParamMng.Instance().ParamSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("ParamMan.UserParamDel", CParamMng.Instance().UserParamDel);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("ParamMan.UserParam", CParamMng.Instance().UserParam);


            // CBaseInfoMng also serves the FYearMan keys further down, so this manager answers
            // under two prefixes.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("ServerMessageInfoMan.Load", CBaseInfoMng.Instance().ServerMessageInfoLoad);



            // This one BaseUserMan key is handled by CAccessControlMng, unlike the two CAuthMng
            // keys at the top of the list.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BaseUserMan.LoadListByRoleID", CAccessControlMng.Instance().BaseUserLoadListByRoleID);



            // The PermissionMan, RoleMan and UserRolesMan keys all resolve to CAccessControlMng,
            // so a change to that manager affects all three groups.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PermissionMan.LoadList", CAccessControlMng.Instance().PermissionLoadList);
            // LoadForBaseUser and LoadForRole are distinct entries, and the client picks one by
            // the key it sends.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PermissionMan.LoadForBaseUser", CAccessControlMng.Instance().PermissionLoadForBaseUser);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PermissionMan.LoadForRole", CAccessControlMng.Instance().PermissionLoadForRole);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PermissionMan.Save", CAccessControlMng.Instance().PermissionSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PermissionMan.Delete", CAccessControlMng.Instance().PermissionDelete);

            // RoleMan also has a LoadForBaseUser key, like PermissionMan. The different prefixes
            // keep the two keys from colliding in the table.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RoleMan.LoadList", CAccessControlMng.Instance().RoleLoadList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RoleMan.Save", CAccessControlMng.Instance().RoleSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RoleMan.Delete", CAccessControlMng.Instance().RoleDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RoleMan.LoadForBaseUser", CAccessControlMng.Instance().RoleLoadForBaseUser);

            // UserRolesMan registers Save, Load (under the misspelled key below) and Delete, and
            // has no LoadList entry.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("UserRolesMan.Save", CAccessControlMng.Instance().UserRolesSave);
            // The key is spelled "Loag", and clients must send it exactly that way; renaming it
            // breaks existing callers.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("UserRolesMan.Loag", CAccessControlMng.Instance().UserRolesLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("UserRolesMan.Delete", CAccessControlMng.Instance().UserRolesDelete);

            // Both WindowsCallSignalRMan entries are served by CAuthMng, the same manager that
            // handles the login keys.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WindowsCallSignalRMan.Save", CAuthMng.Instance().WindowsCallSignalRSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WindowsCallSignalRMan.Load", CAuthMng.Instance().WindowsCallSignalRLoad);

            // The key ends in CheckPermission, while the method is
            // CheckPermissionsForUpdateDocState. Clients only see the key, so the method can be
            // renamed if this line is updated with it.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BaseDocChangeStateMan.CheckPermission", CBaseDocMng.Instance().CheckPermissionsForUpdateDocState);


            // Bank and bank account keys share CBankMng. Each key suffix maps to a method name
            // that carries the entity name, for example BankMan.Load to BankLoad.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BankMan.Load", CBankMng.Instance().BankLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BankMan.Save", CBankMng.Instance().BankSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BankMan.Delete", CBankMng.Instance().BankDelete);
            // These account entries use the BankAccountMan prefix but stay on CBankMng, next to
            // the bank entries.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BankAccountMan.Load", CBankMng.Instance().BankAccountLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BankAccountMan.Save", CBankMng.Instance().BankAccountSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BankAccountMan.Delete", CBankMng.Instance().BankAccountDelete);
            // LoadBalance is routed to CalculateBankAccountBalance, so this key does not follow
            // the method name.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BankAccountMan.LoadBalance", CBankMng.Instance().CalculateBankAccountBalance);

            // CenterMan has only Load, Save and Delete, and no list or lookup entries.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("CenterMan.Load", CCenterMng.Instance().CenterLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("CenterMan.Save", CCenterMng.Instance().CenterSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("CenterMan.Delete", CCenterMng.Instance().CenterDelete);


            // These keys end in "Mng" rather than "Man", and clients must use them as written.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("CurrencyMng.Load", CCurrencyMng.Instance().CurrencyLoad);
            // Currency and currency rate keys share CCurrencyMng. Rates have a LoadList entry that
            // plain currencies lack, and neither group has a Delete entry.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("CurrencyMng.Save", CCurrencyMng.Instance().CurrencySave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("CurrencyRateMng.Load", CCurrencyMng.Instance().CurrencyRateLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("CurrencyRateMng.Save", CCurrencyMng.Instance().CurrencyRateSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("CurrencyRateMng.LoadList", CCurrencyMng.Instance().CurrencyRateLoadList);


            // BaseGoodMan is the only goods group with SaveRange, which is an entry separate from
            // Save.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BaseGoodMan.Load", CBaseGoodMng.Instance().BaseGoodLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BaseGoodMan.Save", CBaseGoodMng.Instance().BaseGoodSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BaseGoodMan.Delete", CBaseGoodMng.Instance().BaseGoodDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BaseGoodMan.SaveRange", CBaseGoodMng.Instance().BaseGoodSaveRange);

            // GoodMan offers several load entries: a plain load, a lookup, an inventory variant
            // and the sale and purchase variants below.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodMan.Load", CGoodMng.Instance().GoodLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodMan.LoadLookup", CGoodMng.Instance().GoodLoadLookup);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodMan.LoadForInv", CGoodMng.Instance().GoodLoadForInv);
            // Unlike LoadForInv, these two keys repeat the Good prefix after the dot, so clients
            // must send GoodMan.GoodLoadForSaleInv and GoodMan.GoodLoadForPurchaseInv exactly.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodMan.GoodLoadForSaleInv", CGoodMng.Instance().GoodLoadForSaleInv);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodMan.GoodLoadForPurchaseInv", CGoodMng.Instance().GoodLoadForPurchaseInv);
            // GoodMan has Save but no Delete entry.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodMan.Save", CGoodMng.Instance().GoodSave);

            // Every MethodMan key goes to CRcvMethodMng. Each method name is the Method prefix
            // plus the key suffix.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("MethodMan.Load", CRcvMethodMng.Instance().MethodLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("MethodMan.Save", CRcvMethodMng.Instance().MethodSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("MethodMan.Find", CRcvMethodMng.Instance().MethodFind);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("MethodMan.Verify", CRcvMethodMng.Instance().MethodVerify);
            // LoadPg maps to MethodLoadPg, and the Pg suffix is used as it stands in both.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("MethodMan.LoadPg", CRcvMethodMng.Instance().MethodLoadPg);
            // The two PaymentXChange entries are separate keys, so confirming and verifying are
            // two distinct requests.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("MethodMan.PaymentXChangeConfirm", CRcvMethodMng.Instance().MethodPaymentXChangeConfirm);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("MethodMan.PaymentXChangeVerify", CRcvMethodMng.Instance().MethodPaymentXChangeVerify);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("MethodMan.Check", CRcvMethodMng.Instance().MethodCheck);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("MethodMan.BoardingCard", CRcvMethodMng.Instance().MethodBoardingCard);

            // PlaceMan lists Save before Load. The order of Add calls does not affect lookups; it
            // only decides which duplicate key would throw first.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PlaceMan.Save", CPlaceMng.Instance().PlaceSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PlaceMan.Load", CPlaceMng.Instance().PlaceLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PlaceMan.Delete", CPlaceMng.Instance().PlaceDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PlaceMan.LoadLeafList", CPlaceMng.Instance().PlaceLoadLeafList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PlaceMan.LoadList", CPlaceMng.Instance().PlaceLoadList);

            // ProjectMan follows the same five-suffix set as PlaceMan, on its own manager.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("ProjectMan.Save", CProjectMng.Instance().ProjectSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("ProjectMan.Load", CProjectMng.Instance().ProjectLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("ProjectMan.Delete", CProjectMng.Instance().ProjectDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("ProjectMan.LoadLeafList", CProjectMng.Instance().ProjectLoadLeafList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("ProjectMan.LoadList", CProjectMng.Instance().ProjectLoadList);

            // AccountMan goes to CAccountMng, not to the CBankMng that handles BankAccountMan.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("AccountMan.Save", CAccountMng.Instance().AccountSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("AccountMan.Load", CAccountMng.Instance().AccountLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("AccountMan.Delete", CAccountMng.Instance().AccountDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("AccountMan.LoadLeafList", CAccountMng.Instance().AccountLoadLeafList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("AccountMan.LoadList", CAccountMng.Instance().AccountLoadList);

            // "GoodStock." and "GoodStockMan." are separate keys routed to two different managers.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodStock.Save", CStockMng.Instance().GoodStockSave);
            // The GoodStock. prefix has no Man suffix and is served by CStockMng. The GoodStockMan
            // keys further down offer a different set, including LoadStartOfTrn.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodStock.Load", CStockMng.Instance().GoodStockLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodStock.Delete", CStockMng.Instance().GoodStockDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodStock.LoadLeafList", CStockMng.Instance().GoodStockLoadLeafList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodStock.LoadList", CStockMng.Instance().GoodStockLoadList);

            // SubSbMan, RcvSbjMan and PaySbjMan each register the same five suffixes, each on its
            // own manager.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SubSbMan.Save", CSubSbMng.Instance().SubSbSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SubSbMan.Load", CSubSbMng.Instance().SubSbLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SubSbMan.Delete", CSubSbMng.Instance().SubSbDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SubSbMan.LoadLeafList", CSubSbMng.Instance().SubSbLoadLeafList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SubSbMan.LoadList", CSubSbMng.Instance().SubSbLoadList);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvSbjMan.Save", CRcvSbjMng.Instance().RcvSbjSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvSbjMan.Load", CRcvSbjMng.Instance().RcvSbjLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvSbjMan.Delete", CRcvSbjMng.Instance().RcvSbjDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvSbjMan.LoadLeafList", CRcvSbjMng.Instance().RcvSbjLoadLeafList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvSbjMan.LoadList", CRcvSbjMng.Instance().RcvSbjLoadList);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("PaySbjMan.Save", CPaySbjMng.Instance().PaySbjSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PaySbjMan.Load", CPaySbjMng.Instance().PaySbjLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PaySbjMan.Delete", CPaySbjMng.Instance().PaySbjDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PaySbjMan.LoadLeafList", CPaySbjMng.Instance().PaySbjLoadLeafList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PaySbjMan.LoadList", CPaySbjMng.Instance().PaySbjLoadList);

            // PersonMan has seven entries: the five shared suffixes plus CheckNationalCode and
            // Find.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PersonMan.Save", CPersonMng.Instance().PersonSave);
            // CheckNationalCode maps to PersonNationalCodeCheck, where the words appear in a
            // different order than in the key.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PersonMan.CheckNationalCode", CPersonMng.Instance().PersonNationalCodeCheck);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PersonMan.Find", CPersonMng.Instance().PersonFind);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PersonMan.Load", CPersonMng.Instance().PersonLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PersonMan.Delete", CPersonMng.Instance().PersonDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PersonMan.LoadLeafList", CPersonMng.Instance().PersonLoadLeafList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PersonMan.LoadList", CPersonMng.Instance().PersonLoadList);

            // InventoryDocMan and InventoryGoodMan use Create for a new record, while InvDocMan,
            // WageDocMan and RcvPayDocMan use New.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InventoryDocMan.Load", CInventoryDocMng.Instance().InventoryDocLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InventoryDocMan.Create", CInventoryDocMng.Instance().InventoryDocCreate);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InventoryDocMan.Save", CInventoryDocMng.Instance().InventoryDocSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InventoryDocMan.Delete", CInventoryDocMng.Instance().InventoryDocDelete);

            // The manager type here is CInventoryGoodMan, ending in Man rather than Mng like its
            // neighbours.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InventoryGoodMan.Load", CInventoryGoodMan.Instance().InventoryGoodLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InventoryGoodMan.Create", CInventoryGoodMan.Instance().InventoryGoodCreate);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InventoryGoodMan.Save", CInventoryGoodMan.Instance().InventoryGoodSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InventoryGoodMan.Delete", CInventoryGoodMan.Instance().InventoryGoodDelete);

            // Document managers expose short method names such as New, Load and Save, so the key
            // prefix is the only thing that tells them apart.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocMan.New", CInvDocMng.Instance().New);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocMan.Load", CInvDocMng.Instance().Load);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocMan.LoadList", CInvDocMng.Instance().LoadList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocMan.Save", CInvDocMng.Instance().Save);
            // InvDocMan registers both ConfirmDoc and BackToDraft. The same pair appears under
            // SaleDocMan, PurchaseGoodMan and RcvPayDocMan.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocMan.ConfirmDoc", CInvDocMng.Instance().ConfirmDoc);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocMan.BackToDraft", CInvDocMng.Instance().BackToDraft);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocMan.Delete", CInvDocMng.Instance().Delete);

            // InvDocDscMan has LoadList but no single Load entry.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocDscMan.New", CInvDocDscMng.Instance().New);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocDscMan.LoadList", CInvDocDscMng.Instance().LoadList);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocDscMan.Save", CInvDocDscMng.Instance().Save);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("InvDocDscMan.Delete", CInvDocDscMng.Instance().Delete);

            // GoodStockMan goes to CGoodStockMng, a different type from the CStockMng that handles
            // the GoodStock. keys above.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodStockMan.Load", CGoodStockMng.Instance().GoodStockLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodStockMan.Save", CGoodStockMng.Instance().GoodStockSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodStockMan.Delete", CGoodStockMng.Instance().GoodStockDelete);
            // LoadStartOfTrn exists only under the GoodStockMan prefix.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodStockMan.LoadStartOfTrn", CGoodStockMng.Instance().GoodStockLoadStartOfTrn);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodStockMan.LoadList", CGoodStockMng.Instance().GoodStockLoadList);

            // SaleDocMan carries the ConfirmDoc and BackToDraft pair, while SaleGoodMan below has
            // only Load, Save, Create and Delete.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SaleDocMan.Load", CSaleDocMng.Instance().SaleDocLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SaleDocMan.Save", CSaleDocMng.Instance().SaleDocSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SaleDocMan.Create", CSaleDocMng.Instance().SaleDocCreate);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SaleDocMan.Delete", CSaleDocMng.Instance().SaleDocDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SaleDocMan.ConfirmDoc", CSaleDocMng.Instance().SaleDocConfirmDoc);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SaleDocMan.BackToDraft", CSaleDocMng.Instance().SaleDocBackToDraft);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("SaleGoodMan.Load", CSaleGoodMng.Instance().SaleGoodLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SaleGoodMan.Save", CSaleGoodMng.Instance().SaleGoodSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SaleGoodMan.Create", CSaleGoodMng.Instance().SaleGoodCreate);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("SaleGoodMan.Delete", CSaleGoodMng.Instance().SaleGoodDelete);

            // Unlike SaleGoodMan, PurchaseGoodMan also registers ConfirmDoc and BackToDraft.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PurchaseGoodMan.Load", CPurchaseGoodMng.Instance().PurchaseGoodLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PurchaseGoodMan.Save", CPurchaseGoodMng.Instance().PurchaseGoodSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PurchaseGoodMan.Create", CPurchaseGoodMng.Instance().PurchaseGoodCreate);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PurchaseGoodMan.Delete", CPurchaseGoodMng.Instance().PurchaseGoodDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PurchaseGoodMan.ConfirmDoc", CPurchaseGoodMng.Instance().PurchaseGoodConfirmDoc);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PurchaseGoodMan.BackToDraft", CPurchaseGoodMng.Instance().PurchaseGoodBackToDraft);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodPriceMan.Save", CGoodPriceMng.Instance().GoodPriceSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodPriceMan.Load", CGoodPriceMng.Instance().GoodPriceLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("GoodPriceMan.Delete", CGoodPriceMng.Instance().GoodPriceDelete);




            // The FYearMan keys go to CBaseInfoMng, the same manager used for
            // ServerMessageInfoMan.Load.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("FYearMan.Save", CBaseInfoMng.Instance().FYearSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("FYearMan.Load", CBaseInfoMng.Instance().FYearLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("FYearMan.Delete", CBaseInfoMng.Instance().FYearDelete);


            // BookDocMan, BookItemMan and BookTemplateMan each use their own manager.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BookDocMan.Load", CBookDocMng.Instance().BookDocLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BookDocMan.Save", CBookDocMng.Instance().BookDocSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BookDocMan.Delete", CBookDocMng.Instance().BookDocDelete);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("BookItemMan.Load", CBookItemMng.Instance().BookItemLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BookItemMan.Save", CBookItemMng.Instance().BookItemSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BookItemMan.Delete", CBookItemMng.Instance().BookItemDelete);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("BookTemplateMan.Save", CBookTemplateMng.Instance().BookTemplateSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BookTemplateMan.Delete", CBookTemplateMng.Instance().BookTemplateDelete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BookTemplateMan.Load", CBookTemplateMng.Instance().BookTemplateLoad);
            // The key is spelled LoadLookup while the method is BookTemplateLoadLookUp. Only the
            // key text matters to clients.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("BookTemplateMan.LoadLookup", CBookTemplateMng.Instance().BookTemplateLoadLookUp);

            // The Operation, JobGroupInvolve, JobGroup, WorkingPlace, Employee and RuleParameter
            // keys all go to CHumanMng.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("OperationMan.Save", CHumanMng.Instance().OperationSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("OperationMan.Load", CHumanMng.Instance().OperationLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("OperationMan.Delete", CHumanMng.Instance().OperationDelete);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("JobGroupInvolveMan.Save", CHumanMng.Instance().JobGroupInvolveSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("JobGroupInvolveMan.Load", CHumanMng.Instance().JobGroupInvolveLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("JobGroupInvolveMan.Delete", CHumanMng.Instance().JobGroupInvolveDelete);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("JobGroupMan.Save", CHumanMng.Instance().JobGroupSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("JobGroupMan.Load", CHumanMng.Instance().JobGroupLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("JobGroupMan.Delete", CHumanMng.Instance().JobGroupDelete);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("WorkingPlaceMan.Save", CHumanMng.Instance().WorkingPlaceSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WorkingPlaceMan.Load", CHumanMng.Instance().WorkingPlaceLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WorkingPlaceMan.Delete", CHumanMng.Instance().WorkingPlaceDelete);



            // EmployeeMan is the only CHumanMng group with a lookup entry.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("EmployeeMan.Save", CHumanMng.Instance().EmployeeSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("EmployeeMan.Load", CHumanMng.Instance().EmployeeLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("EmployeeMan.Delete", CHumanMng.Instance().EmployeeDelete);
            // This key is LoadLookUp with a capital U, while WageDocMan and RcvPayDocMan use
            // LoadLookup. Whether a client may mix the two spellings depends on the table's key
            // comparer.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("EmployeeMan.LoadLookUp", CHumanMng.Instance().EmployeeLoadLookUp);




            // The WageDocMan and WageCycleMan keys both resolve to CWageMng, and the document keys
            // map to short method names such as New and Load.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageDocMan.New", CWageMng.Instance().New);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageDocMan.Save", CWageMng.Instance().Save);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageDocMan.Delete", CWageMng.Instance().Delete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageDocMan.Load", CWageMng.Instance().Load);
            // LoadLookup here matches the RcvPayDocMan casing, not the EmployeeMan one.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageDocMan.LoadLookup", CWageMng.Instance().LoadLookup);

            // The four wage cycle steps are registered as separate requests, so the client decides
            // what order they are called in.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageCycleMan.Step1", CWageMng.Instance().Step1);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageCycleMan.Step2", CWageMng.Instance().Step2);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageCycleMan.Step3", CWageMng.Instance().Step3);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageCycleMan.Step4", CWageMng.Instance().Step4);

            // Each of the five PrPay type groups registers Save, Load and Delete on CPrPayMng.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayLoanTypeMan.Save", CPrPayMng.Instance().PrPayLoanTypeSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayLoanTypeMan.Load", CPrPayMng.Instance().PrPayLoanTypeLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayLoanTypeMan.Delete", CPrPayMng.Instance().PrPayLoanTypeDelete);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayOverWorkTypeMan.Save", CPrPayMng.Instance().PrPayOverWorkTypeSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayOverWorkTypeMan.Load", CPrPayMng.Instance().PrPayOverWorkTypeLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayOverWorkTypeMan.Delete", CPrPayMng.Instance().PrPayOverWorkTypeDelete);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayAddAndSubtTypeMan.Save", CPrPayMng.Instance().PrPayAddAndSubtTypeSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayAddAndSubtTypeMan.Load", CPrPayMng.Instance().PrPayAddAndSubtTypeLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayAddAndSubtTypeMan.Delete", CPrPayMng.Instance().PrPayAddAndSubtTypeDelete);

            // The key keeps the spelling Goverment, which matches the method name, and clients
            // send it as written.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayGovermentalTypeMan.Save", CPrPayMng.Instance().PrPayGovermentalTypeSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayGovermentalTypeMan.Load", CPrPayMng.Instance().PrPayGovermentalTypeLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayGovermentalTypeMan.Delete", CPrPayMng.Instance().PrPayGovermentalTypeDelete);

            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayAbsenceTypeMan.Save", CPrPayMng.Instance().PrPayAbsenceTypeSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayAbsenceTypeMan.Load", CPrPayMng.Instance().PrPayAbsenceTypeLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("PrPayAbsenceTypeMan.Delete", CPrPayMng.Instance().PrPayAbsenceTypeDelete);

            // Every WageUtilityMan key goes to CPrPayUtilityMng and names a load. Each method name
            // is WageUtility plus the key suffix.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageUtilityMan.PrWageCycleLoad", CPrPayUtilityMng.Instance().WageUtilityPrWageCycleLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageUtilityMan.PrWageCycleTableLoad", CPrPayUtilityMng.Instance().WageUtilityPrWageCycleTableLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageUtilityMan.EmployeesWithoutContractLoad", CPrPayUtilityMng.Instance().WageUtilityEmployeesWithoutContractLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageUtilityMan.PrWageDocTraceLoad", CPrPayUtilityMng.Instance().WageUtilityPrWageDocTraceLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("WageUtilityMan.PrWageCycleWageInfoLoad", CPrPayUtilityMng.Instance().WageUtilityPrWageCycleWageInfoLoad);

            // RuleParameterMan is registered after the other CHumanMng groups, and its position in
            // this list does not affect dispatch.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RuleParameterMan.Save", CHumanMng.Instance().RuleParameterSave);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RuleParameterMan.Load", CHumanMng.Instance().RuleParameterLoad);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RuleParameterMan.Delete", CHumanMng.Instance().RuleParameterDelete);


            // TreasuryMan has only this one entry.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("TreasuryMan.LoadLeafList", CTreasuryMng.Instance().TreasuryLoadLeafList);

            // NewRcv and NewPay are entries separate from New, all on the same manager.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvPayDocMan.New", CRcvPayMng.Instance().New);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvPayDocMan.NewRcv", CRcvPayMng.Instance().NewRcv);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvPayDocMan.NewPay", CRcvPayMng.Instance().NewPay);
            // These keys map to bare method names on CRcvPayMng, as the InvDocMan and WageDocMan
            // keys do on their managers.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvPayDocMan.Save", CRcvPayMng.Instance().Save);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvPayDocMan.Delete", CRcvPayMng.Instance().Delete);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvPayDocMan.Load", CRcvPayMng.Instance().Load);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvPayDocMan.LoadLookup", CRcvPayMng.Instance().LoadLookup);
            // Besides ConfirmDoc and BackToDraft, RcvPayDocMan also registers
            // DocChangeStateUpdate.
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvPayDocMan.ConfirmDoc", CRcvPayMng.Instance().ConfirmDoc);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvPayDocMan.BackToDraft", CRcvPayMng.Instance().BackToDraft);
            WebApiBridge.DictionaryHttpRequestExecuter.Add("RcvPayDocMan.DocChangeStateUpdate", CRcvPayMng.Instance().DocChangeStateUpdate);

        }
        /// <summary>
        /// Starts every table listener on one new background thread so that startup does not wait
        /// for them to subscribe.
        /// </summary>
        public static void LoadObjects(IHubContext<SignalRHub, ISignalRHub> _signalRHub, IServiceProvider serviceProvider, string source)
        {

            // The thread is not a background thread and nothing joins it; an exception thrown here
            // is caught and written to the error output, and ends that thread.
            new Thread(() =>
            {
                // One try covers all five listeners, so a single catch handles the whole sequence.
                try
                {
                // The listeners run one after another on this thread, so a failure stops every
                // listener after it.
                SubscribeAppUserTableDependency item1 = new SubscribeAppUserTableDependency();
                // Conf.ConnectionString is read again for each listener, so each one uses the
                // value current when it is created.
                item1.SubscribeTableDependency(Conf.ConnectionString);

                // Only the Employee and WageCycle listeners receive the hub context, because only
                // they push notifications to clients.
                SubscribeEmployeeTableDependency item2 = new SubscribeEmployeeTableDependency(_signalRHub);
                item2.SubscribeTableDependency(Conf.ConnectionString);

                // The FYear, WageDoc and AppUser listeners only raise their own OnChanged event,
                // and no handler is attached to it here.
                SubscribeFYearTableDependency item3 = new SubscribeFYearTableDependency();
                item3.SubscribeTableDependency(Conf.ConnectionString);

                // This listener sends the changed row's ID to all clients through the hub passed
                // in here.
                SubscribeWageCycleTableDependency item4 = new SubscribeWageCycleTableDependency(_signalRHub);
                item4.SubscribeTableDependency(Conf.ConnectionString);

                // It is last in the sequence, so it starts only if the four before it did not
                // throw.
                SubscribeWageDocTableDependency item5 = new SubscribeWageDocTableDependency();
                item5.SubscribeTableDependency(Conf.ConnectionString);
                }
                catch (Exception ex)
                {
                    // Writing the exception prints its ToString text, which includes the type,
                    // message and stack trace.
                    Console.Error.WriteLine(ex);
                }
            }).Start();

        }
    }
}
