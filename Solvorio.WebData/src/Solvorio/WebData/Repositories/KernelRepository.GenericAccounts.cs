/*
 * Maps kernel tree entities (places, centers, projects, generic accounts, SubSbs and accounts) to
 * and from ViewModel key/value objects. It also loads, creates, saves and deletes them through the
 * factories that CKernelMgr exposes, and edits each user's root and default IDs in a tree. List
 * queries are limited to the current user's root IDs, and conversions back from a ViewModel parse
 * its string values into typed properties. Most async methods wrap synchronous factory calls in a
 * task that is started and then awaited, so exceptions from the factory surface at the await.
 */
using System.Collections;
using System.Text.Json;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.AccessControl;
using Solvorio.WebData.Factories;
using CalrenorExtensionMethods = Solvorio.Common.CalrenorExtensionMethods;

namespace Solvorio.WebData.Repositories;

public partial class KernelRepository: IKernelRepository
{
    #region Place

    /// <summary>
    /// Builds a flat ViewModel from a place. The "Path" key is always present but is null unless
    /// xGetPath is set, and ParentID and BizRefID fall back to 0 when there is no parent or
    /// reference.
    /// </summary>
    public ViewModel ConvertPlaceToViewModel(CPlace xPlace, bool xGetPath = false)
    {
        if (xPlace == null)
            return null;
        ViewModel vmodel = new ViewModel();
        vmodel.Add("ID", xPlace.ID);
        vmodel.Add("Path", xGetPath ? xPlace.Path : null);
        vmodel.Add("ParentID", xPlace.Parent?.ID ?? 0);
        vmodel.Add("BizRefID", xPlace.BizRef?.ID ?? 0);
        vmodel.Add("Name", xPlace.Name);
        vmodel.Add("DisplayName", xPlace.DisplayName);
        // Code is sent as a string, and the reverse conversions read it back with long.Parse.
        vmodel.Add("Code", xPlace.Code.ToString());
        vmodel.Add("CodeName", xPlace.CodeName);
        vmodel.Add("IsLeaf", xPlace.IsLeaf);
        vmodel.Add("IsActive", xPlace.IsActive);
        vmodel.Add("BriefDsc", xPlace.BriefDsc);
        vmodel.Add("Comments", xPlace.Comments);
        return vmodel;
    }

    #endregion Place

    #region Center

    /// <summary>
    /// Returns the centers under the current user's root IDs, sorted by CodeName. With xGetIsIdle
    /// false, only active rows are kept, and a nonzero xCode narrows the result to that code.
    /// </summary>
    public async Task<IList> GetCenters(bool xGetIsIdle = true, int xCode = 0)
    {
        var task = new Task<IList>(() =>
        {
            string totalCondition = "";
            // The "{0}" placeholders stand for the table alias, which the factory fills in. The
            // parent-tree condition limits the query to the subtrees rooted at the IDs assigned to
            // the current user.
            string condition = CKernelMgr.CenterFactory.GetTreeCondition(ETreePart.Parent, "{0}", Condition.MakeIn("{0}", CKernelMgr.CenterFactory.GetUserRootIDs(AccessMgr.Instance().CurrentUser)), false);
            if (xGetIsIdle == false)
            {
                // totalCondition stays empty unless inactive rows must be excluded. The active
                // filter goes into both conditions so that parent nodes and listed rows are
                // filtered alike.
                totalCondition = Condition.Merge(totalCondition, Condition.GetActiveCondition("{0}"), true);
                condition = Condition.Merge(condition, Condition.GetActiveCondition("{0}"), true);
            }
            if (xCode != 0)
            {
                condition = Condition.Merge(condition, Condition.MakeNumeric("{0}.Code", $"{xCode}", true), true);
            }
            // The null-conditional chain makes the method return null instead of throwing when the
            // factory returns no list.
            return CKernelMgr.CenterFactory.GetTreeListForUser(null, condition, totalCondition, true)?.Cast<CCenter>()?.OrderBy(a => a.CodeName)?.ToList();
        });
        task.Start();
        return await task;
    }

    public ViewModel ConvertCenterToViewModel(CCenter xCenter, bool xGetPath = false)
    {
        if (xCenter == null)
            return null;
        ViewModel vmodel = new ViewModel();
        vmodel.Add("ID", xCenter.ID);
        vmodel.Add("Path", xGetPath ? xCenter.Path : null);
        vmodel.Add("ParentID", xCenter.Parent?.ID ?? 0);
        vmodel.Add("BizRefID", xCenter.BizRef?.ID ?? 0);
        vmodel.Add("Name", xCenter.Name);
        vmodel.Add("DisplayName", xCenter.DisplayName);
        vmodel.Add("Code", xCenter.Code.ToString());
        vmodel.Add("CodeName", xCenter.CodeName);
        vmodel.Add("IsLeaf", xCenter.IsLeaf);
        vmodel.Add("IsActive", xCenter.IsActive);
        vmodel.Add("BriefDsc", xCenter.BriefDsc);
        vmodel.Add("Comments", xCenter.Comments);
        return vmodel;
    }
    #endregion Center

    #region Project

    /// <summary>
    /// Works the same way as GetCenters, but over the project tree with ProjectFactory and
    /// CProject.
    /// </summary>
    public async Task<IList> GetProjects(bool xGetIsIdle = true, int xCode = 0)
    {
        var task = new Task<IList>(() =>
        {
            string totalCondition = "";
            string condition = CKernelMgr.ProjectFactory.GetTreeCondition(ETreePart.Parent, "{0}", Condition.MakeIn("{0}", CKernelMgr.ProjectFactory.GetUserRootIDs(AccessMgr.Instance().CurrentUser)), false);
            if (xGetIsIdle == false)
            {
                totalCondition = Condition.Merge(totalCondition, Condition.GetActiveCondition("{0}"), true);
                condition = Condition.Merge(condition, Condition.GetActiveCondition("{0}"), true);
            }
            if (xCode != 0)
            {
                condition = Condition.Merge(condition, Condition.MakeNumeric("{0}.Code", $"{xCode}", true), true);
            }
            return CKernelMgr.ProjectFactory.GetTreeListForUser(null, condition, totalCondition, true)?.Cast<CProject>()?.OrderBy(a => a.CodeName)?.ToList();
        });
        task.Start();
        return await task;
    }

    /// <summary>
    /// Produces the same key set as the place and center conversions, so callers can treat the
    /// three kinds alike.
    /// </summary>
    public ViewModel ConvertProjectToViewModel(CProject xProject, bool xGetPath = false)
    {
        if (xProject == null)
            return null;
        ViewModel vmodel = new ViewModel();
        vmodel.Add("ID", xProject?.ID);
        vmodel.Add("Path", xGetPath ? xProject?.Path : null);
        vmodel.Add("ParentID", xProject?.Parent?.ID ?? 0);
        vmodel.Add("BizRefID", xProject?.BizRef?.ID ?? 0);
        vmodel.Add("Name", xProject?.Name);
        vmodel.Add("DisplayName", xProject?.DisplayName);
        vmodel.Add("Code", xProject?.Code.ToString());
        vmodel.Add("CodeName", xProject?.CodeName);
        vmodel.Add("IsLeaf", xProject?.IsLeaf);
        vmodel.Add("IsActive", xProject?.IsActive);
        vmodel.Add("BriefDsc", xProject?.BriefDsc);
        vmodel.Add("Comments", xProject?.Comments);
        return vmodel;
    }
    #endregion Project

    #region Account

    /// <summary>
    /// Resolves one account-like entity. A leaf SubSb or Account with a nonzero ID is loaded
    /// directly by its class. When the ID is 0, a new unsaved leaf or node is created under
    /// xParent. Otherwise the factory's leaf or node list is queried by ID and the first match, or
    /// null, is returned.
    /// </summary>
    public async Task<IGenericAccount> GetGenericAccount(EAccountType xAccountType, int xId = 0, IGenericAccount xParent = null, bool xIsLeaf = true)
    {
        var task = new Task<IGenericAccount>(() =>
        {
            IGenericAccount account = null;
            if (xAccountType == EAccountType.SubSb && xIsLeaf && xId != 0)
                account = CSubSb.GetXX(xId);
            else if (xAccountType == EAccountType.Account && xIsLeaf && xId != 0)
                account = CAccount.GetX<CAccount>(xId);
            else
            {
                var factory = CKernelMgr.GetAccountFactory(xAccountType);
                if (xId == 0)
                    account = xIsLeaf ? (IGenericAccount)factory.NewLeaf(xParent) : (IGenericAccount)factory.NewNode(xParent);
                else
                    account = xIsLeaf ? factory.GetLeafList(Condition.Make("{0}", $"{xId}"), true).Cast<IGenericAccount>().FirstOrDefault() : factory.GetNodeList(Condition.Make("{0}", $"{xId}"), true).Cast<IGenericAccount>().FirstOrDefault();
            }
            return account;
        });
        task.Start();
        var result = await task;

        return result;
    }

    /// <summary>
    /// Copies the editable fields from the model onto the given account and returns the same
    /// instance.
    /// </summary>
    public IGenericAccount ConvertViewModelToGenericAccount(IGenericAccount xGenericAccount, ViewModel xModel)
    {
        string code = xModel["Code"]?.ToString();
        // An empty code or "0" keeps the current code. For example, "1203" becomes 1203, while a
        // non-numeric value makes long.Parse throw.
        xGenericAccount.Code = (!code.Empty() && code != "0") ? long.Parse(code) : xGenericAccount.Code;
        // Name, BriefDsc and Comments pass through the character normalization before storage. A
        // missing value renders as an empty string before normalization.
        xGenericAccount.Name = CalrenorExtensionMethods.CalrenorPersianCharNormalization($"{xModel["Name"]}");
        xGenericAccount.BriefDsc = CalrenorExtensionMethods.CalrenorPersianCharNormalization($"{xModel["BriefDsc"]}");
        xGenericAccount.Comments = CalrenorExtensionMethods.CalrenorPersianCharNormalization($"{xModel["Comments"]}");
        // Convert.ToBoolean accepts "True" or "False" in any case. An empty string throws a
        // FormatException, so the model must carry both flags.
        xGenericAccount.IsLeaf = Convert.ToBoolean($"{xModel["IsLeaf"]}");
        xGenericAccount.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"]}");

        return xGenericAccount;
    }

    /// <summary>
    /// Validates and then saves the account. Leaf SubSbs and leaf Accounts save together with their
    /// linked list of the other kind. If the cast does not match, the null-conditional calls do
    /// nothing. Any other type, or a null xAccountType, takes the generic Validate and Save path.
    /// </summary>
    public IGenericAccount SaveGenericAccount(IGenericAccount xGenericAccount, EAccountType? xAccountType = default)
    {
        if (xAccountType == EAccountType.SubSb && xGenericAccount.IsLeaf)
        {
            (xGenericAccount as CSubSb)?.Validate(true);
            (xGenericAccount as CSubSb)?.Save((xGenericAccount as CSubSb)?.Accounts?.ToList());
        }
        else if (xAccountType == EAccountType.Account && xGenericAccount.IsLeaf)
        {
            (xGenericAccount as CAccount)?.Validate(true);
            (xGenericAccount as CAccount)?.Save((xGenericAccount as CAccount)?.SubSbs?.ToList());
        }
        else
        {
            xGenericAccount?.Validate(true);
            xGenericAccount?.Save();
        }
        return xGenericAccount;
    }

    /// <summary>
    /// Checks the factory's AllowDelete flag first and throws a fixed message when deletion is not
    /// allowed. Leaves are removed through DeleteLeafWithBizRef together with their business
    /// reference, and nodes through IPersistable.Delete. A null account skips both branches and
    /// still returns true.
    /// </summary>
    public async Task<bool> DeleteGenericAccount(IGenericAccount xGenericAccount, EAccountType xAccountType)
    {
        var task = new Task<bool>(() =>
        {
            var factory = CKernelMgr.GetAccountFactory(xAccountType);
            if (!factory.AllowDelete)
                throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
            if (xGenericAccount?.IsLeaf ?? false)
                CTree<ITreeNode, ITreeLeaf, ITreeBiz>.DeleteLeafWithBizRef(factory, xGenericAccount);
            else
                (xGenericAccount as IPersistable)?.Delete();

            return true;
        });
        task.Start();
        var result = await task;

        return result;
    }

    #endregion Account

    #region Access

    /// <summary>
    /// Applies the submitted root IDs and default IDs for each user in the tree. Only users whose
    /// values actually changed get a reset API secret key. Any failure is rethrown as a new
    /// exception whose message is a fixed prefix followed by the original message.
    /// </summary>
    public bool SaveTreeAccess(ITreeFactory xFactory, List<ViewModel> xModelList)
    {
        try
        {
            var modelUsers = ConvertViewModelToUserRoots(xModelList, xFactory);
            List<CAppUser> updatedUsers = new List<CAppUser>();
            foreach (var item in modelUsers)
            {
                bool change = false;
                var oldRootID = xFactory.GetUserRootIDs(item.User);
                // A null stored value counts as a change, so users with no previous roots always
                // get the new value written.
                if (!(oldRootID?.Equals(item.RootIDs) ?? false))
                {
                    xFactory.SetUserRootIDs(item.RootIDs, item.User);
                    change = true;
                }
                var oldDefaultID = xFactory.GetUserDefaultID(item.User);
                if (!(oldDefaultID?.Equals(item.DefaultID) ?? false))
                {
                    xFactory.SetUserDefaultID(item.DefaultID, item.User);
                    change = true;

                }
                if (change)
                    updatedUsers.Add(item.User);
            }
            // Keys are reset only after every user has been processed. A failure partway through
            // therefore leaves earlier settings written but no keys reset.
            updatedUsers?.ForEach((CAppUser user) =>
            {
                AccessMgr.Instance().ResetApiSecretKey(user);
            });
            return true;
        }
        catch (Exception exp)
        {
            throw new Exception("ثبت با خطا مواجه شد " + exp.Message);
        }
    }

    /// <summary>
    /// Looks up the tree type by its name, loads the node with the given ID (null if none matches),
    /// and asks that factory for the next code under the node.
    /// </summary>
    public async Task<long> GetNewCode(string TreeType, int NodeID)
    {
        var factory = _webTreeTypeFactory.GetTreeType(TreeType);
        var nodeList = await factory.GetNodeListAsync(Condition.MakeNumeric("{0}.ID", NodeID, true), true);
        var node = nodeList?.Cast<ITreeNode>()?.FirstOrDefault();
        return factory.GetNewCode(null, node);
    }

    /// <summary>
    /// Runs the factory's access-control node list query as a task. A null factory yields null.
    /// </summary>
    public async Task<IList> GetAccessControlNodeList(ITreeFactory xFactory)
    {
        var task = new Task<IList>(() =>
        {
            try
            {
                return xFactory?.GetAccessControlNodeList();
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
            }
        });
        task.Start();
        var result = await task;

        return result;
    }

    /// <summary>
    /// Turns each row into a CUserRoots for the factory. UserID must convert to an int, and
    /// DefaultID and RootIDs are kept as their string forms, which are empty when a value is null.
    /// </summary>
    private IList<CUserRoots> ConvertViewModelToUserRoots(List<ViewModel> xModelList, ITreeFactory xFactory)
    {
        List<CUserRoots> users = new List<CUserRoots>();
        xModelList?.ForEach((ViewModel viewModel) =>
        {
            CUserRoots user = new CUserRoots();
            user.Factory = xFactory;
            var userID = Convert.ToInt32($"{viewModel["UserID"]}");
            user.User = CAppUser.Get<CAppUser>(userID);
            user.DefaultID = $"{viewModel["DefaultID"]}";
            user.RootIDs = $"{viewModel["RootIDs"]}";
            users.Add(user);
        });
        return users;
    }

    #endregion Access

    #region SubSb

    /// <summary>
    /// Builds the SubSb's base fields plus an "Accounts" list of account view models. With xIsList,
    /// the SubSb's in-memory accounts are used. Otherwise they are loaded again as leaves by their
    /// IDs.
    /// </summary>
    public async Task<ViewModel> ConvertSubSbToViwModel(CSubSb xSubsb, bool xIsList = true, bool xGetX = false, bool xGetPath = false)
    {
        if (xSubsb == null) return null;
        ViewModel vmodel = new ViewModel();
        vmodel.Add("ID", xSubsb.ID);
        vmodel.Add("Path", xGetPath ? xSubsb.Path : null);
        vmodel.Add("ParentID", xSubsb.Parent?.ID ?? 0);
        vmodel.Add("BizRefID", xSubsb.BizRef?.ID ?? 0);
        vmodel.Add("Name", xSubsb.Name);
        vmodel.Add("DisplayName", xSubsb.DisplayName);
        vmodel.Add("Code", xSubsb.Code.ToString());
        vmodel.Add("CodeName", xSubsb.CodeName);
        vmodel.Add("IsLeaf", xSubsb.IsLeaf);
        vmodel.Add("IsActive", xSubsb.IsActive);
        vmodel.Add("BriefDsc", xSubsb.BriefDsc);
        vmodel.Add("Comments", xSubsb.Comments);
        var factory = CKernelMgr.GetAccountFactory(EAccountType.Account);
        IList accounts;
        if (xIsList)
        {
            accounts = new List<CAccount>();
            ((List<CAccount>)accounts).AddRange(xSubsb.Accounts);
        }
        else
            accounts = await factory.GetLeafListAsync(Condition.MakeIn("{0}", xSubsb.Accounts.Select(a => $"{a.ID}").ToList()));
        if (accounts != null)
        {
            // The negations cancel out, so this reduces to xGetX && xIsList. Full reloading of
            // each account therefore happens only in list mode.
            xGetX = !xGetX == false && xIsList == true;
            List<ViewModel> lstAccounts = new List<ViewModel>();
            foreach (CAccount acc in accounts)
            {
                // In list mode without reloading, the path is included. When reloading, the path
                // comes from the second conversion and depends on xGetPath.
                ViewModel mdlAcc = ConvertAccountToViewModel(acc, xGetX == false && xIsList == true);
                if(xGetX)
                {
                    // Loads the account again by ID and merges its converted fields into the entry
                    // built from the in-memory copy.
                    mdlAcc.AddAll(ConvertAccountToViewModel(CPersistable.GetX<CAccount>(acc.ID), xGetPath));
                }
                lstAccounts.Add(mdlAcc);
            }

            vmodel.Add("Accounts", lstAccounts);
        }
        return vmodel;
    }

    /// <summary>
    /// Extends the shared key set with accounting fields: nature, chapter type and title, and flags
    /// for the SubSb, center, project and multi-currency dimensions.
    /// </summary>
    public ViewModel ConvertAccountToViewModel(CAccount xAccount, bool xGetPath = false)
    {
        if (xAccount == null)
            return null;
        ViewModel vmodel = new ViewModel();
        vmodel.Add("ID", xAccount.ID);
        vmodel.Add("Path", xGetPath ? xAccount.Path : null);
        vmodel.Add("ParentID", xAccount.Parent?.ID ?? 0);
        vmodel.Add("BizRefID", xAccount.BizRef?.ID ?? 0);
        vmodel.Add("Name", xAccount.Name);
        vmodel.Add("DisplayName", xAccount.DisplayName);
        vmodel.Add("Code", xAccount.Code.ToString());
        vmodel.Add("CodeName", xAccount.CodeName);
        vmodel.Add("IsLeaf", xAccount.IsLeaf);
        vmodel.Add("IsActive", xAccount.IsActive);
        vmodel.Add("BriefDsc", xAccount.BriefDsc);
        vmodel.Add("Comments", xAccount.Comments);
        vmodel.Add("AccountNature", xAccount.Nature);
        vmodel.Add("TTMSChapterType", xAccount.TTMSChapterType);
        vmodel.Add("TTMSChapterTypeTitle", xAccount.TTMSChapterTypeTitle);
        vmodel.Add("HasSubSb", xAccount.HasSubSb);
        vmodel.Add("HasCenter", xAccount.HasCenter);
        vmodel.Add("HasProject", xAccount.HasProject);
        vmodel.Add("HasMultiCurrency", xAccount.HasMultiCurrency);
        return vmodel;
    }

    /// <summary>
    /// Applies the model to an account in the same way as ConvertViewModelToGenericAccount, plus
    /// its own fields. When HasSubSb is set, it also syncs the linked SubSbs with the "SubSbKeys"
    /// JSON array.
    /// </summary>
    public IGenericAccount ConvertViewModelToAccount(CAccount xAccount, ViewModel xModel) 
    {
        string code = xModel["Code"]?.ToString();
        xAccount.Code = (!code.Empty() && code != "0") ? long.Parse(code) : xAccount.Code;
        xAccount.TTMSChapterType = Convert.ToInt32($"{xModel["TTMSChapterType"]}");
        xAccount.Name = CalrenorExtensionMethods.CalrenorPersianCharNormalization($"{xModel["Name"]}");
        xAccount.BriefDsc = CalrenorExtensionMethods.CalrenorPersianCharNormalization($"{xModel["BriefDsc"]}");
        xAccount.Comments = CalrenorExtensionMethods.CalrenorPersianCharNormalization($"{xModel["Comments"]}");
        // AccountNature arrives as an integer and is cast to the enum without a range check.
        xAccount.Nature = (EAccountNature)Convert.ToInt32($"{xModel["AccountNature"]}");
        xAccount.HasSubSb = Convert.ToBoolean($"{xModel["HasSubSb"]}");
        xAccount.HasCenter = Convert.ToBoolean($"{xModel["HasCenter"]}");
        xAccount.HasProject = Convert.ToBoolean($"{xModel["HasProject"]}");
        // When multi-currency is disabled in the kernel, the flag is forced to false whatever the
        // model says.
        xAccount.HasMultiCurrency = CKernelMgr.Instance().UseMultiCurrency ? Convert.ToBoolean($"{xModel["HasMultiCurrency"]}") : false;
        xAccount.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"]}");
        if (xAccount.HasSubSb == true)
        {
            // SubSbKeys must be a JSON array. Invalid JSON or any other kind of element makes
            // parsing or enumeration throw.
            var subsbKeyArray = JsonDocument.Parse($"{xModel["SubSbKeys"]}").RootElement.EnumerateArray();
            var previousSubsbKey = xAccount.SubSbs.Select(s => s.ID).ToList();
            List<int> subsbKeys = new List<int>();
            List<int> newSubsbKeys = new List<int>();
            // Splits the submitted IDs into the full set and the IDs not already linked. For
            // example, with existing {3, 5} and submitted [5, 8], the full set is {5, 8} and the
            // new set is {8}.
            foreach (var subsb in subsbKeyArray)
            {
                var subsbID = Convert.ToInt32($"{subsb}");
                subsbKeys.Add(subsbID);
                if (previousSubsbKey.Where(w => w == subsbID).Any())
                    continue;
                newSubsbKeys.Add(subsbID);
            }
            // Iterates over a copy, because removing from SubSbs while enumerating it directly
            // would break the enumeration.
            List<CSubSb> subsbs = new List<CSubSb>();
            subsbs.AddRange(xAccount.SubSbs);
            foreach (CSubSb subsb in subsbs?.ToList())
            {
                // Unsaved SubSbs (ID 0) are never removed here. Saved ones missing from the
                // submitted keys, such as 3 in the example, are unlinked.
                if (subsb.ID != 0 && !subsbKeys.Contains(subsb.ID))
                    xAccount.SubSbs.Remove(subsb);
            }
            if (newSubsbKeys.Any())
            {
                // All newly linked SubSbs are fetched in a single query and appended.
                var newSubsb = CPersistable.GetList<CSubSb>(Condition.MakeInNumeric("{0}", newSubsbKeys), false);
                xAccount.SubSbs.AddAll(newSubsb);
            }
        }
        return xAccount;
    }

    #endregion SubSb
}
