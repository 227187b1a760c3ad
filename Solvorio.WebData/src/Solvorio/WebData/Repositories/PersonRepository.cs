/*
 * Connects the person trees (customers, vendors, sale agents, purchase agents and plain persons)
 * to a web layer that exchanges loosely typed ViewModel dictionaries. The list methods ask each
 * type's factory from CPersonMgr for the tree nodes under the current user's roots. The Get
 * methods either build a new node or leaf with its business record when the ID is 0, or load a
 * stored one by node ID through GetXNode or by business-record ID. ConvertPersonToViewModel
 * flattens a person or node into key/value pairs, and ConvertViewModelToPerson writes edited
 * values back before the Save methods run Validate and SubSbValidate and then persist. Merge,
 * delete, work-type and spreadsheet import methods hand the actual work to the factories and
 * helpers.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Tree;
using Solvorio.WebData.Factories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.WebData.Repositories;

/// <summary>
/// Holds no state apart from the injected tree-type factory, and only the spreadsheet import uses
/// that. Every other method goes through static managers such as CPersonMgr and CPersistable, so
/// one instance can serve any number of calls.
/// </summary>
public class PersonRepository : IPersonRepository
{
    /// <summary>
    /// Resolves the tree-type name passed to SavePersonFromExcel into a factory. It is set once in
    /// the constructor and never reassigned.
    /// </summary>
    private readonly IWebTreeTypeFactory _webTreeTypeFactory;

    /// <summary>
    /// The factory is stored as given. A null value would only show up as an exception when
    /// SavePersonFromExcel calls GetTreeType on it.
    /// </summary>
    public PersonRepository(IWebTreeTypeFactory webTreeTypeFactory)
    {
        _webTreeTypeFactory = webTreeTypeFactory;
    }

    /// <summary>
    /// Returns flat rows of Name, SSN, ID and SubSbCode for active persons, ordered by name, as
    /// ViewModel rows rather than tree nodes. It does not filter by the user's tree roots the way
    /// the tree list methods below do.
    /// </summary>
    public Task<IList<ViewModel>> GetPersons(bool xShowIdle = true)
    {
        // Select uses {0} as the entity alias. The left join keeps persons without a sub-account,
        // whose SubSbCode is then null.
        QueryParam xQueryParam = new()
        {
             Select = "{0}.Name as Name,{0}.SSN as SSN ,{0}.ID  as ID,subsb.Code  as SubSbCode",
             Join = " left join {0}.SubSb subsb",
             Condition = Condition.GetActiveCondition("{0}") +" order by {0}.Name"
        };
        // typeof(IPerson) picks the entity that the {0} placeholders refer to. The task is
        // returned as it is, so this method adds no async state of its own.
        return CPersistable.GetListAsync<ViewModel>(typeof(IPerson), xQueryParam);
    }

    public async Task<IList<IPersonNode>> GetCustomers(bool xShowIdle = true)
    {
        // Only roots the current user may see are listed. xShowIdle is not used here, so idle
        // customers are included. Results are sorted by CodeName and come back null if the factory
        // returns null.
        var parentcnd = CPersonMgr.GetFactory<ICustomer>().GetTreeCondition(ETreePart.Root, "{0}", Condition.MakeIn("{0}", CPersonMgr.GetFactory<ICustomer>().GetUserRootIDs()));
        return (await CPersonMgr.GetFactory<ICustomer>().GetTreeListForUserAsync(null, parentcnd, "", true))?.OrderBy(a => a.CodeName).ToList();
    }

    /// <summary>
    /// Follows the same pattern as GetCustomers with the sale-agent factory: roots are limited to
    /// the user's root IDs, there is no business-record condition, and results are ordered by
    /// CodeName or come back null.
    /// </summary>
    public async Task<IList<IPersonNode>> GetSaleAgents(bool xShowIdle = true)
    {
        // GetTreeCondition builds a condition that keeps only root nodes whose IDs are in the
        // user's root list. MakeIn turns that ID list into an IN condition on the {0} alias.
        var parentcnd = CPersonMgr.GetFactory<ISaleAgent>().GetTreeCondition(ETreePart.Root, "{0}", Condition.MakeIn("{0}", CPersonMgr.GetFactory<ISaleAgent>().GetUserRootIDs()));
        // The empty third argument is the business-record condition slot that GetVendors fills
        // with the active condition, so no such filter applies to sale agents.
        return (await CPersonMgr.GetFactory<ISaleAgent>().GetTreeListForUserAsync(null, parentcnd, "", true))?.OrderBy(a => a.CodeName).ToList();
    }

    /// <summary>
    /// Mirrors GetSaleAgents with the purchase-agent factory, including root filtering and CodeName
    /// ordering.
    /// </summary>
    public async Task<IList<IPersonNode>> GetPurchaseAgents(bool xShowIdle = true)
    {
        var parentcnd = CPersonMgr.GetFactory<IPurchaseAgent>().GetTreeCondition(ETreePart.Root, "{0}", Condition.MakeIn("{0}", CPersonMgr.GetFactory<IPurchaseAgent>().GetUserRootIDs()));
        // The ?. keeps a null list from the factory as null instead of throwing inside OrderBy, so
        // callers must handle a null result.
        return (await CPersonMgr.GetFactory<IPurchaseAgent>().GetTreeListForUserAsync(null, parentcnd, "", true))?.OrderBy(a => a.CodeName).ToList();
    }

    /// <summary>
    /// Flattens a bare IPerson, not a tree node, into a dictionary for the web layer. Every read
    /// uses ?., so a null person still yields a full model of defaults: ID 0, Real type, empty
    /// strings and false flags. IsLeaf is set to true because there is no node to ask.
    /// </summary>
    public ViewModel ConvertPersonToViewModel(IPerson xPerson, bool xIsList)
    {
        ViewModel result = new ViewModel();
        // The list shape carries the fields a grid row needs. The detail shape adds tax flags,
        // contact, manager and registration fields, and customer-only values.
        if (xIsList)
        {
            // AllowEditPrc comes from the vendor factory's setting rather than from the person, so
            // every row built here carries the same value. CodeName is built by interpolation, so
            // for a null person its code part is empty rather than the 0 that the Code entry gets.
            ViewModel personViewModel = new ViewModel
                {
                    { "ID", xPerson?.ID ?? 0 },
                    { "PersonType", xPerson?.PersonType ?? EPersonType.Real },
                    { "SubSbCode", xPerson?.SubSb?.Code ?? 0 },
                    { "SubSbID", xPerson?.SubSb?.ID ?? 0 },
                    { "IsLeaf", true },
                    { "IsActive", xPerson?.IsActive ?? false },
                      { "IsIdle", xPerson?.IsIdle ?? false },
                    { "IsReal", xPerson?.IsReal??false },
                    { "IsLegal", xPerson?.IsLegal??false },
                    { "Code", xPerson?.Code ?? 0 },
                    { "SubSb",new ViewModel
                                    {
                                        { "ID", xPerson?.SubSb?.ID ?? 0 },
                                        { "Code", xPerson?.SubSb?.Code ?? 0 },
                                        { "Name", xPerson?.SubSb?.Name ?? "" },
                                        { "CodeName", xPerson?.SubSb?.CodeName ?? "" }
                                    }
                    },
                        { "Comments", xPerson?.Comments ?? "" },
                    { "CodeName", $"{xPerson?.Code}‏ {xPerson?.Name}" },
                    { "Name", xPerson?.Name ?? "" },
                    { "FName", xPerson?.FName ?? "" },
                    { "LName", xPerson?.LName ?? "" },
                    { "City", xPerson?.City ?? "" },
                    { "State", xPerson?.State ?? "" },
                    { "Address", xPerson?.Address ?? "" },
                    { "Tel", xPerson?.Tel ?? "" },
                    { "SSN", xPerson?.SSN ?? "" },
                    { "EconomicalCode", xPerson?.EconomicalCode ?? "" },
                    { "SubscriptionNo", xPerson?.SubscriptionNo ?? "" },
                    { "LoginName", xPerson?.LoginName ?? "" },
                    { "CompanyName", xPerson?.CompanyName ?? "" },
                    { "AllowEditPrc",CPersonMgr.GetFactory<IVendor>()?.AllowEditPrc??false},

                };
                result = personViewModel;

        }
        else
        {
            // Code, Comments, Name and the two HC code entries are stored as read, without
            // defaults. In this shape they can be null where the list shape holds 0 or an empty
            // string.
            ViewModel personViewModel = new ViewModel
            {
                { "ID", xPerson?.ID ?? 0 },
                { "PersonType", xPerson?.PersonType ?? EPersonType.Real },
                { "SubSbID", xPerson?.SubSb?.ID ?? 0 },
                { "SubSbCode", xPerson?.SubSb?.Code ?? 0 },
                { "SubSb",new ViewModel
                            {
                                { "ID", xPerson?.SubSb?.ID ?? 0 },
                                { "Code", xPerson?.SubSb?.Code ?? 0 },
                                { "Name", xPerson?.SubSb?.Name ?? "" },
                                { "CodeName", xPerson?.SubSb?.CodeName ?? "" }
                            }
                },
                { "IsLeaf", true },
                { "IsActive", xPerson?.IsActive ?? false },
                { "IsReal", xPerson?.IsReal??false },
                { "IsLegal", xPerson?.IsLegal??false },
                    { "IsIdle", xPerson?.IsIdle ?? false },
                { "Code", xPerson?.Code },
                    { "Comments", xPerson?.Comments },
                { "CodeName", $"{xPerson?.Code}‏ {xPerson?.Name}" },
                { "Name", xPerson?.Name },
                { "HCForoushandeType1Code", xPerson?.HCForoushandeType1Code },
                { "HCKharidarType1Code", xPerson?.HCKharidarType1Code },
                { "FName", xPerson?.FName ?? "" },
                { "LName", xPerson?.LName ?? "" },
                { "Foreign", xPerson?.Foreign??false },
                { "JointVenture", xPerson?.JointVenture??false },
                { "HasTaxGov", xPerson?.HasTaxGov??false },
                { "City", xPerson?.City ?? "" },
                { "State", xPerson?.State ?? "" },
                { "Address", xPerson?.Address ?? "" },
                { "Tel", xPerson?.Tel ?? "" },
                { "SSN", xPerson?.SSN ?? "" },
                { "CompanyName", xPerson?.CompanyName ?? "" },
                { "AccountNo", xPerson?.AccountNo ?? "" },
                { "PostalCode", xPerson?.PostalCode ?? "" },
                { "BirthDate", xPerson?.BirthDate ?? "" },
                { "Fax", xPerson?.Fax ?? "" },
                { "Email", xPerson?.Email ?? "" },
                    { "AllowEditPrc",CPersonMgr.GetFactory<IVendor>()?.AllowEditPrc??false},
                    { "Mobile", xPerson?.Mobile ?? "" },
                         { "RegisterNo", xPerson?.RegisterNo ?? "" },
                        { "BranchNo", xPerson?.BranchNo ?? "" },
                        { "Activity", xPerson?.Activity ?? "" },
                        { "ChiefTel", xPerson?.ChiefTel ?? "" },
                        { "ChiefName", xPerson?.ChiefName ?? "" },
                        { "CommercialManagerTel", xPerson?.CommercialManagerTel ?? "" },
                        { "CommercialManagerName", xPerson?.CommercialManagerName ?? "" },
                        { "FinancialManagerTel", xPerson?.FinancialManagerTel ?? "" },
                        { "FinancialManagerName", xPerson?.FinancialManagerName ?? "" },
                        { "OperationManagerTel", xPerson?.OperationManagerTel ?? "" },
                        { "OperationManagerName", xPerson?.OperationManagerName ?? "" },
                        { "BirthPlace", xPerson?.BirthPlace ?? "" },
                        { "RegisterPlace", xPerson?.RegisterPlace ?? "" },
                        { "DadName", xPerson?.DadName ?? "" },
                        { "Gender", xPerson?.Gender }
                    

            };
            personViewModel.Add("IdNo", xPerson?.IdNo);
            personViewModel.Add("LoginName", xPerson?.LoginName);
            result = personViewModel;
            // Only customers get credit, discount, delivery address and shop name in the detail
            // view.
            if (xPerson is ICustomer customer)
            {
                // customer is non-null inside this block because a type pattern never matches
                // null, so no ?. is needed. DeliveryAddress and ShopName default to empty strings,
                // while the two numbers are copied as they are.
                result["CreditAmount"] = customer.CreditAmount;
                result["DiscountPercent"] = customer.DiscountPercent;
                result["DeliveryAddress"] = customer.DeliveryAddress ?? "";
                result["ShopName"] = customer.ShopName ?? "";
            }

        }
        return result;
    }

    /// <summary>
    /// Flattens a tree node instead of a bare person. A leaf node (CPersonLeaf) reads person fields
    /// from its business record cast to CPerson, and a group node gets empty, false or null
    /// defaults for those fields. xGetPath controls whether the node's Path is included; otherwise
    /// Path is null. After either shape is built, UseUser is added from the factory that matches
    /// RootTags.
    /// </summary>
    public ViewModel ConvertPersonToViewModel(IPersonNode personNode, bool xIsList, bool xGetPath=false)
    {
  
         ViewModel result = new ViewModel();
        // personNode must not be null. BizRef is read without ?. in the list branch, and RootTags
        // is read without it in the switch below.
        if (xIsList)
        {
            // SubSb values come from the CPerson business record for leaves and from the node
            // itself for groups. For a leaf whose record has a SubSb with ID 7, both SubSbID and
            // SubSb.ID are 7, whatever the node's own SubSb holds.
            ViewModel personViewModel = new ViewModel
                {
                    { "ID", personNode?.ID ?? 0 },
                    { "PersonType", personNode?.PersonType ?? EPersonType.Real },
                    { "BizRefID", personNode.BizRef?.ID ?? 0 },
                    { "ParentID", personNode?.Parent?.ID ?? 0 },
                    { "SubSbID", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.ID??0:(personNode?.SubSb?.ID ?? 0) },
                    { "IsLeaf", personNode?.IsLeaf ?? false },
                    { "IsActive", personNode?.IsActive ?? false },
                    { "IsIdle", personNode?.IsIdle ?? false },
                    { "IsReal", personNode?.IsReal??false },
                    { "IsLegal", personNode?.IsLegal??false },
                    { "Code", personNode?.Code ?? 0 },
                    { "Path", xGetPath? personNode?.Path:null },
                    { "SubSbCode", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.Code??0:(personNode?.SubSb?.Code ?? 0) },
                    { "SubSb",new ViewModel
                                    {
                                        { "ID", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.ID??0:(personNode?.SubSb?.ID ?? 0)},
                                        { "Code", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.Code??0:(personNode?.SubSb?.Code ?? 0) },
                                        { "Name", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.Name??"":(personNode?.SubSb?.Name ?? "") },
                                        { "CodeName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.CodeName??"":(personNode?.SubSb?.CodeName ?? "")}
                                    }
                    },
                    { "RootTags", personNode?.RootTags },
                    { "Comments", personNode?.Comments ?? "" },
                    { "CodeName", personNode?.CodeName ?? "" },
                    { "Name", personNode?.Name ?? "" },
                    { "FName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.FName:"" },
                    { "LName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.LName:"" },
                    { "City", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.City:"" },
                    { "Description", personNode is CPersonLeaf? ((CPersonLeaf)personNode)?.Description:"" },
                    { "State", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.State:"" },
                    { "Address", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.Address:"" },
                    { "Tel", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.Tel:"" },
                    { "SSN", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SSN:"" },
                    { "EconomicalCode", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.EconomicalCode:"" },
                    { "SubscriptionNo", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubscriptionNo:"" },
                    { "CompanyName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.CompanyName:"" },
                    { "AllowEditPrc",CPersonMgr.GetFactory<IVendor>()?.AllowEditPrc??false},

                };
            result = personViewModel;
        }
        else
        {
            // The detail shape also carries tax, credit, debit, manager-contact and user fields.
            // SalePriceID is looked up only when RootTags is "ICustomer", and other trees get 0.
            // State is normalized only in this shape. User is null when BizRef is not a CPerson;
            // otherwise it is a nested model of the linked user's ID, Name, LoginName as Username,
            // and IsActive, each null if no user is linked.
            ViewModel personViewModel = new ViewModel
            {
                { "ID", personNode?.ID ?? 0 },
                { "PersonType", personNode?.PersonType ?? EPersonType.Real },
                { "BizRefID", personNode?.BizRef?.ID ?? 0 },
                { "ParentID", personNode?.Parent?.ID ?? 0 },
                { "SubSbID", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.ID??0:(personNode?.SubSb?.ID ?? 0) },
                { "SubSb",new ViewModel
                            {
                                { "ID", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.ID??0:(personNode?.SubSb?.ID ?? 0)},
                                { "Code", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.Code??0:(personNode?.SubSb?.Code ?? 0) },
                                { "Name", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.Name??"":(personNode?.SubSb?.Name ?? "") },
                                { "CodeName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.CodeName??"":(personNode?.SubSb?.CodeName ?? "")}
                            }
                },
                { "SubSbCode", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubSb?.Code??0:(personNode?.SubSb?.Code ?? 0) },
                { "IsLeaf", personNode?.IsLeaf ?? false },
                { "IsActive", personNode?.IsActive ?? false },
                { "IsReal", personNode?.IsReal??false },
                { "IsLegal", personNode?.IsLegal??false },
                    { "IsIdle", personNode?.IsIdle ?? false },
                    { "RootTags", personNode?.RootTags },
                    { "Code", personNode?.Code },
                    { "Path", xGetPath? personNode?.Path ?? "" : null },
                    { "Comments", personNode?.Comments },
                    { "CodeName", personNode?.CodeName },
                    { "Name", personNode.Name },
                    { "Description", personNode is CPersonLeaf? ((CPersonLeaf)personNode)?.Description:"" },
                { "HCForoushandeType1Code", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.HCForoushandeType1Code:null },
                { "HCKharidarType1Code", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.HCKharidarType1Code:null },
                { "SalePriceID", personNode?.RootTags=="ICustomer"?CCustomerSalePrice.GetSalePrice(personNode)?.ID??0:0},
                { "WorkTypeID", personNode is CPersonLeaf?((CPerson)personNode?.BizRef)?.WorkTypeID :""},
                { "FName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.FName:"" },
                { "LName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.LName:"" },
                { "Foreign", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.Foreign:false },
                { "JointVenture", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.JointVenture:false },
                { "HasTaxGov", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.HasTaxGov:false },
                { "City", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.City:"" },
                { "State", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.State?.CalrenorPersianCharNormalization():"" },
                { "Address", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.Address:"" },
                { "Tel", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.Tel:"" },
                { "SSN", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SSN:"" },
                { "CompanyName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.CompanyName:"" },
                { "AccountNo", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.AccountNo:"" },
                { "CreditAmount", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.CreditAmount:null},
                { "DebitAmount", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.DebitAmount:null},
                { "EconomicalCode", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.EconomicalCode:null },
                { "SubscriptionNo", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.SubscriptionNo:null },
                { "EconomicalCodeSSN", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.EconomicalCodeSSN:"" },
                { "DiscountPercent", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.DiscountPercent:null},
                { "DeliveryAddress", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.DeliveryAddress:"" },
                { "PostalCode", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.PostalCode:""},
                { "Fax", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.Fax:"" },
                { "AllowEditPrc",CPersonMgr.GetFactory<IVendor>()?.AllowEditPrc??false},
                { "Mobile", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.Mobile:"" },
                { "RegisterNo", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.RegisterNo:"" },
                { "BranchNo", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.BranchNo:"" },
                { "Activity", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.Activity:"" },
                { "ActivityField", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.ActivityField:"" },
                { "ChiefTel", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.ChiefTel:"" },
                { "ChiefName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.ChiefName:"" },
                { "CommercialManagerTel", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.CommercialManagerTel:"" },
                { "CommercialManagerName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.CommercialManagerName:"" },
                { "FinancialManagerTel", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.FinancialManagerTel:"" },
                { "FinancialManagerName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.FinancialManagerName:"" },
                { "OperationManagerTel", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.OperationManagerTel:"" },
                { "OperationManagerName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.OperationManagerName:"" },
                    { "Percent", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.Percent:null},
                    { "IsDebited", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.IsDebited:false},
                        { "LoginName", personNode is CPersonLeaf? ((CPerson)personNode?.BizRef)?.LoginName:null},
                    { "User",((personNode?.BizRef as CPerson)==null)?null:new ViewModel
                                {
                                    { "ID", (personNode?.BizRef as CPerson).User?.ID },
                                    { "Name", (personNode?.BizRef as CPerson).User?.Name },
                                    { "Username", (personNode?.BizRef as CPerson).User?.LoginName },
                                    { "IsLeaf", true },
                                    { "IsActive", (personNode?.BizRef as CPerson).User?.IsActive }
                                }
                    }
                };
            result = personViewModel;
        }
        // UseUser is added only for the listed root tags. Other tags leave it absent from the
        // model.
        switch (personNode.RootTags)
        {
            // Each case reads UseUser from that tree's factory cast with as to CPersonFactory, so
            // the factory must be a CPersonFactory for the value to be read.
            case "ISaleAgent":
                { result["UseUser"] = (CPersonMgr.GetFactory<ISaleAgent>() as CPersonFactory).UseUser; }
                break;
            case "ICustomer":
                { result["UseUser"] = (CPersonMgr.GetFactory<ICustomer>() as CPersonFactory).UseUser; }
                break;
            case "IVendor":
                { result["UseUser"] = (CPersonMgr.GetFactory<IVendor>() as CPersonFactory).UseUser; }
                break;
            case "IPurchaseAgent":
                { result["UseUser"] = (CPersonMgr.GetFactory<IPurchaseAgent>() as CPersonFactory).UseUser; }
                break;
            case "ICashier":
                { result["UseUser"] = (CPersonMgr.GetFactory<ICashier>() as CPersonFactory).UseUser; }
                break;
            case "IPerson":
                { result["UseUser"] = (CPersonMgr.GetFactory<IPerson>() as CPersonFactory).UseUser; }
                break;

        }
        return result;
    }

    /// <summary>
    /// Writes posted form values onto an existing node and, for leaves, onto its CPerson business
    /// record, then returns the same node. Text fields are passed through
    /// CalrenorPersianCharNormalization, booleans count as false when blank, and some numeric
    /// fields keep the old value when blank or zero. The sub-account is loaded from storage on the
    /// way.
    /// </summary>
    public async Task<IPersonNode> ConvertViewModelToPerson(IPersonNode xPerson, ViewModel xModel)
    {
        string? modelCode = xModel["Code"]?.ToString();
        // An empty code or "0" keeps the node's current code, so a new record keeps whatever code
        // the factory assigned. Non-numeric text makes long.Parse throw.
        xPerson.Code = (modelCode.Empty() || modelCode.Equals("0")) ? xPerson.Code : long.Parse(modelCode);
        // Interpolating a null value gives an empty string, so Comments is never null before
        // normalization.
        xPerson.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization();

        // Only a positive ID is copied, so a model with ID 0 leaves the node's own identity in
        // place and it is saved as new.
        if (Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0)
        {
            // Convert.ToInt32 throws FormatException on non-numeric text, so ID and ParentID must
            // be numeric when present.
            xPerson.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0");
        }
        if (Convert.ToInt32(xModel["ParentID"]?.ToString() ?? "0") > 0)
        {
            // This sets the ID on the existing Parent object rather than replacing the reference.
            // It assumes Parent is not null whenever a ParentID is sent.
            xPerson.Parent.ID = Convert.ToInt32(xModel["ParentID"]?.ToString() ?? "0");
        }
        // Blank IsIdle and IsLeaf count as false. Any other text must be "True" or "False" in any
        // case, or Convert.ToBoolean throws. Because IsLeaf is read from the model, a form that
        // omits it marks the node as a group and skips every leaf field below.
        xPerson.IsIdle = ($"{xModel["IsIdle"]}".Empty()) ? false : Convert.ToBoolean($"{xModel["IsIdle"]}");
        xPerson.IsLeaf = ($"{xModel["IsLeaf"]}".Empty()) ? false : Convert.ToBoolean($"{xModel["IsLeaf"]}");
        // PersonType is required. An empty or missing value makes Convert.ToInt32 throw.
        xPerson.PersonType = (EPersonType)Convert.ToInt32($"{xModel["PersonType"]}");
        // SubSb arrives as a JSON object. Its ID property must exist, or GetProperty throws. A
        // missing SubSb gives ID 0, which is then looked up.
        var subsb = xModel["SubSb"] == null ? (System.Text.Json.JsonElement?)null : System.Text.Json.JsonDocument.Parse($"{xModel["SubSb"]}").RootElement;
        // With SubSb {"ID":15} this gives 15. An ID sent as the JSON string "15" also gives 15,
        // because the element's text is converted rather than its numeric value.
        int subSbID = subsb != null && !$"{subsb.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{subsb.Value.GetProperty("ID")}") : 0;
        // GetAsync runs even when the ID is 0, and whatever it returns replaces the node's
        // sub-account, so the form has to send SubSb on every save.
        xPerson.SubSb = await CPersistable.GetAsync<CSubSb>(subSbID);
        string? name = $"{xModel["Name"]}".CalrenorPersianCharNormalization()?.ToString();
        xPerson.Name = name;
        // Group nodes carry no business record, so everything after this applies only to leaves
        // and assumes BizRef is a CPerson.
        if (!xPerson.IsLeaf) return xPerson;
        ((CPerson)xPerson.BizRef).Foreign = $"{xModel["Foreign"]}".Empty()? false: Convert.ToBoolean($"{xModel["Foreign"]}");
        ((CPerson)xPerson.BizRef).JointVenture = $"{xModel["JointVenture"]}".Empty() ? false : Convert.ToBoolean($"{xModel["JointVenture"]}");
        ((CPerson)xPerson.BizRef).HasTaxGov = $"{xModel["HasTaxGov"]}".Empty() ? false : Convert.ToBoolean($"{xModel["HasTaxGov"]}");
        ((CPerson)xPerson.BizRef).Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization();
        ((CPerson)xPerson.BizRef).IsIdle = $"{xModel["IsIdle"]}".Empty() ? false : Convert.ToBoolean($"{xModel["IsIdle"]}");
        // Each text field in the leaf block is copied the same way: interpolate (blank for null),
        // normalize, then assign to the CPerson record. A field missing from the model therefore
        // overwrites the stored value with a blank rather than keeping it.
        string? fname = $"{xModel["FName"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).FName = fname;
        string? lname = $"{xModel["LName"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).LName = lname;
               string? companyName = $"{xModel["CompanyName"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).CompanyName = companyName;
        // city is read here but assigned after RegisterNo and BranchNo. The order has no effect
        // because every read comes from the model and every write goes to a different field.
        string? city= $"{xModel["City"]}".CalrenorPersianCharNormalization()?.ToString();
        string? registerNo = $"{xModel["RegisterNo"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).RegisterNo = registerNo;
        string? branchNo= $"{xModel["BranchNo"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).BranchNo = branchNo;
        ((CPerson)xPerson.BizRef).City = city;
        string? state = $"{xModel["State"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).State = state;
        string? tel = $"{xModel["Tel"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).Tel = tel;
        string? fax = $"{xModel["Fax"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).Fax = fax;
        string? ssn = $"{xModel["SSN"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).SSN = ssn;
        string? mobile = $"{xModel["Mobile"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).Mobile = mobile;
        string? email =$"{xModel["Email"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).Email = email;
        string? postalCode = $"{xModel["PostalCode"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).PostalCode = postalCode;
        string? address = $"{xModel["Address"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).Address = address;
        // WorkTypeID is only overwritten when positive, so clearing it in the form does not reset
        // a stored value.
        if (Convert.ToInt32(xModel["WorkTypeID"]?.ToString() ?? "0") > 0)
        {
            ((CPerson)xPerson.BizRef).WorkTypeID = Convert.ToInt32(xModel["WorkTypeID"]?.ToString() ?? "0");
        }
        // EconomicalCode, SubscriptionNo and AccountNo are overwritten even when blank, unlike
        // WorkTypeID above.
        string? economicalCode = $"{xModel["EconomicalCode"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).EconomicalCode = economicalCode;
        string? subscriptionNo = $"{xModel["SubscriptionNo"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).SubscriptionNo = subscriptionNo;
        string? accountNo = $"{xModel["AccountNo"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).AccountNo = accountNo;
        // The two tax-role codes are left unchanged when absent and are cast from their integer
        // values otherwise.
        if (!$"{xModel["HCForoushandeType1Code"]}".Empty())
        {
            ((CPerson)xPerson.BizRef).HCForoushandeType1Code = (EHCForoushandeType1Code)Convert.ToInt32($"{xModel["HCForoushandeType1Code"]}");
        }
        if (!$"{xModel["HCKharidarType1Code"]}".Empty())
        {
            ((CPerson)xPerson.BizRef).HCKharidarType1Code = (EHCKharidarType1Code)Convert.ToInt32($"{xModel["HCKharidarType1Code"]}");
        }

        // Credit and discount reset to 0 when empty for customers. Vendor debit and sale-agent
        // percent/debited flag keep their old values when empty.
        if (xPerson.RootTags == "ICustomer")
        {
            // DeliveryAddress is written only for customer trees. Leaves of other trees keep their
            // stored value.
            string? deliveryAddress = $"{xModel["DeliveryAddress"]}".CalrenorPersianCharNormalization()?.ToString();
            ((CPerson)xPerson.BizRef).DeliveryAddress = deliveryAddress;
            if (!$"{xModel["CreditAmount"]}".ToString().Empty())
            {
                double creditAmount = Convert.ToDouble($"{xModel["CreditAmount"]}");
                ((CPerson)xPerson.BizRef).CreditAmount = creditAmount;
            }
            else
                ((CPerson)xPerson.BizRef).CreditAmount = 0;

            if (!$"{xModel["DiscountPercent"]}".ToString().Empty())
            {
                double discountPercent = Convert.ToDouble($"{xModel["DiscountPercent"]}");
                ((CPerson)xPerson.BizRef).DiscountPercent = discountPercent;
            }
            else
                ((CPerson)xPerson.BizRef).DiscountPercent = 0;
        }
        else if (xPerson.RootTags == "IVendor")
        {
            if (!$"{xModel["DebitAmount"]}".ToString().Empty())
            {
                // DebitAmount uses the same culture-dependent parse as the customer amounts.
                double debitAmount = Convert.ToDouble($"{xModel["DebitAmount"]}");
                ((CPerson)xPerson.BizRef).DebitAmount = debitAmount;
            }
        }
        else if (xPerson.RootTags == "ISaleAgent")
        {
            if (!$"{xModel["Percent"]}".ToString().Empty())
            {
                double percent = Convert.ToDouble($"{xModel["Percent"]}");
                ((CPerson)xPerson.BizRef).Percent = percent;
            }
            // When present, IsDebited must be "True" or "False" in any case, or Convert.ToBoolean
            // throws.
            if (!$"{xModel["IsDebited"]}".ToString().Empty())
            {
                bool isDebited = Convert.ToBoolean($"{xModel["IsDebited"]}");
                ((CPerson)xPerson.BizRef).IsDebited = isDebited;
            }
        }


        // The manager names and phones and the login name are copied for every leaf, whatever its
        // tree type, after the type-specific block.
        string? commercialManagerName = $"{xModel["CommercialManagerName"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).CommercialManagerName = commercialManagerName;
        string? commercialManagerTel = $"{xModel["CommercialManagerTel"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).CommercialManagerTel = commercialManagerTel;
        string? financialManagerName = $"{xModel["FinancialManagerName"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).FinancialManagerName = financialManagerName;
        string? financialManagerTel = $"{xModel["FinancialManagerTel"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).FinancialManagerTel = financialManagerTel;
        string? operationManagerName = $"{xModel["OperationManagerName"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).OperationManagerName = operationManagerName;
        string? operationManagerTel = $"{xModel["OperationManagerTel"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).OperationManagerTel = operationManagerTel;
        string? chiefName = $"{xModel["ChiefName"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).ChiefName = chiefName;
        string? chiefTel = $"{xModel["ChiefTel"]}".CalrenorPersianCharNormalization()?.ToString();
        ((CPerson)xPerson.BizRef).ChiefTel = chiefTel;
        ((CPerson)xPerson.BizRef).LoginName = ($"{xModel["LoginName"]}" ?? "")?.CalrenorPersianCharNormalization();

        // Nothing is persisted here; the node and its record change only in memory.
        return xPerson;
    }
    /// <summary>
    /// Loads a tree node by primary key in a fresh session and lets it load its extra data through
    /// OnGetX before the session closes. Most Get methods here use it for existing records and for
    /// parent nodes, and they pass on a null result.
    /// </summary>
    public async Task<ITreeNode> GetXNode(int xID)
    {
        // The node is loaded and OnGetX runs within one session, which is closed in all cases.
        // Anything not loaded by OnGetX may be unavailable once the session closes.
        DBSession dbs = new(false);
        try
        {
            // Every node lookup by ID goes through the customer factory's node type, including
            // vendors and agents. This relies on that node type covering all person trees.
            var a = await CPersistable.GetAsync(dbs, CPersonMgr.CustomerFactory.NodeType, xID);
            // The cast throws InvalidCastException if the loaded object is not null and not an
            // ITreeNode.
            var node = (ITreeNode?)a;
            // OnGetX runs through RunAsync while the session is still open. The await completes
            // before the finally block, which is what keeps the session open for it.
            await RunAsync(() =>
            {
                if (node != null)
                    node.OnGetX(dbs.Session);
            });

            return node;
        }
        finally
        {
            // Closing in finally also covers a load or an OnGetX call that throws, so the session
            // never outlives the call.
            dbs.Close();
        }
    }

    /// <summary>
    /// Loads an existing sale agent by business-record ID when that is positive, otherwise by node
    /// ID. With xBizRefID 42 the condition is "{0}.BizRef.ID=42", matched against the sale-agent
    /// node type.
    /// </summary>
    public async Task<IPersonNode?> GetSaleAgent(int xId, int xBizRefID = 0)
    {
        IPersonNode? saleAgent = null;
        if (xBizRefID > 0)
        {
            // as IPersonNode turns a result of any other type into null instead of throwing.
            saleAgent = (await CPersistable.GetXAsync(CPersonMgr.GetFactory<ISaleAgent>().NodeType, "{0}.BizRef.ID=" + xBizRefID)) as IPersonNode;
        }
        else
        {
            saleAgent = await GetXNode(xId) as IPersonNode;
        }
        return saleAgent;
    }
    /// <summary>
    /// Returns a new unsaved group node or leaf when xId is 0, and the stored record otherwise. A
    /// new leaf gets a business record from the factory, because ConvertViewModelToPerson casts
    /// BizRef to CPerson for leaves.
    /// </summary>
    public async Task<IPersonNode?> GetSaleAgent(int xId, bool xIsLeaf, int xParentID, int xBizRefID = 0)
    {
        // The parent is only fetched when creating (ID 0). For existing records, the ID alone
        // decides what is loaded.
        ITreeNode? parentNode = (xParentID > 0 && xId == 0) ? await GetXNode(xParentID) : null;
        // With xId 0, xIsLeaf false gives a group node from NewNode and true gives a leaf from
        // NewLeaf, both created with parentNode. For any other xId this stays null and is not
        // used.
        IPersonNode? newCustomerNode = (xId != 0) ? null : !xIsLeaf ? CPersonMgr.GetFactory<ISaleAgent>().NewNode(parentNode) : CPersonMgr.GetFactory<ISaleAgent>().NewLeaf(parentNode);

        if (xId == 0)
        {
            if (xIsLeaf)
            {
                // A new leaf needs a business record. A freshly created one is kept. One that
                // already exists in storage is reloaded by ID through the factory.
                if (newCustomerNode.BizRef == null)
                    newCustomerNode.BizRef = (ITreeBiz)CPersonMgr.GetFactory<ISaleAgent>().NewBiz(parentNode);
                else if (!newCustomerNode.BizRef.IsNew)
                    newCustomerNode.BizRef = (ITreeBiz)CPersonMgr.GetFactory<ISaleAgent>().GetBiz(newCustomerNode.BizRef.ID);
            }
        }
        if (xBizRefID > 0)
        {
            // A positive BizRefID takes precedence over the ID. The result is cast with "as" to
            // the customer node interface, so a node that does not implement it comes back as
            // null.
            return (await CPersistable.GetXAsync(CPersonMgr.GetFactory<ISaleAgent>().NodeType, "{0}.BizRef.ID=" + xBizRefID)) as ICustomerNode;
        }
        else
        {
            // Reached only with xBizRefID 0: ID 0 returns the node built above, and any other ID
            // is loaded through GetXNode.
            return (xId == 0) ? (IPersonNode)newCustomerNode : (IPersonNode)(await GetXNode(xId));
        }
    }

    /// <summary>
    /// Same lookup as the two-argument GetSaleAgent, against the purchase-agent node type.
    /// </summary>
    public async Task<IPersonNode?> GetPurchaseAgent(int xId, int xBizRefID = 0)
    {
        if (xBizRefID > 0)
        {
               return (await CPersistable.GetXAsync(CPersonMgr.GetFactory<IPurchaseAgent>().NodeType, "{0}.BizRef.ID=" + xBizRefID)) as IPersonNode;
        }
        else
        {
            // This is a hard cast, so a loaded node that is not an IPersonNode throws instead of
            // becoming null.
            return (IPersonNode?)(await GetXNode(xId));
        }
    }
    /// <summary>
    /// Builds or loads a purchase agent the same way as the longer GetSaleAgent overload, differing
    /// only in how the final result is chosen.
    /// </summary>
    public async Task<IPersonNode?> GetPurchaseAgent(int xId, bool xIsLeaf, int xParentID, int xBizRefID = 0)
    {
        // Example: xId 0 with xParentID 9 loads node 9 as the parent, while xId 5 with xParentID 9
        // loads no parent at all.
        ITreeNode? parentNode = (xParentID > 0 && xId == 0) ? await GetXNode(xParentID) : null;
        IPersonNode? newCustomerNode = (xId != 0) ? null : !xIsLeaf ? CPersonMgr.GetFactory<IPurchaseAgent>().NewNode(parentNode) : CPersonMgr.GetFactory<IPurchaseAgent>().NewLeaf(parentNode);

        if (xId == 0)
        {
            if (xIsLeaf)
            {
                if (newCustomerNode.BizRef == null)
                {
                    newCustomerNode.BizRef = (ITreeBiz)CPersonMgr.GetFactory<IPurchaseAgent>().NewBiz(parentNode);
                }
                else if (!newCustomerNode.BizRef.IsNew)
                    newCustomerNode.BizRef = (ITreeBiz)CPersonMgr.GetFactory<IPurchaseAgent>().GetBiz(newCustomerNode.BizRef.ID);
            }
        }
        // A new node (ID 0) is returned even when BizRefID is set. Otherwise BizRefID wins over
        // ID.
        return (IPersonNode?)((xId == 0) ? newCustomerNode : (xBizRefID > 0) ? (await CPersistable.GetXAsync(CPersonMgr.GetFactory<IPurchaseAgent>().NodeType, "{0}.BizRef.ID=" + xBizRefID)) as ICustomerNode : (await GetXNode(xId)));
    }
    /// <summary>
    /// Loads an existing customer by business-record ID when that is positive, otherwise by node
    /// ID. The final cast to ICustomerNode? throws if the loaded node does not implement it.
    /// </summary>
    public async Task<ICustomerNode?> GetCustomer(int xId, int xBizRefID = 0)
    {
        return (ICustomerNode?)((xBizRefID > 0) ? (await CPersistable.GetXAsync(CPersonMgr.CustomerFactory.NodeType, "{0}.BizRef.ID=" + xBizRefID)) as IPersonNode : (await GetXNode(xId)));
    }

    /// <summary>
    /// Builds or loads a customer. ID 0 with no BizRefID gives a new group node or leaf under the
    /// optional parent; any other combination loads a stored node.
    /// </summary>
    public async Task<ICustomerNode?> GetCustomer(int xId, bool xIsLeaf, int xParentID, int xBizRefID = 0)
    {
        ITreeNode? parentNode = (xParentID > 0 && xId == 0) ? await GetXNode(xParentID) : null;
        IPersonNode? newCustomerNode = (xId != 0) ? null : !xIsLeaf ? CPersonMgr.CustomerFactory.NewNode(parentNode) : CPersonMgr.CustomerFactory.NewLeaf(parentNode);
        if (xId == 0)
        {
            if (xIsLeaf)
            {
                if (newCustomerNode.BizRef == null)
                    newCustomerNode.BizRef = (ITreeBiz)CPersonMgr.GetFactory<ICustomerNode>().NewBiz(parentNode);
                else if (!newCustomerNode.BizRef.IsNew)
                    newCustomerNode.BizRef = (ITreeBiz)CPersonMgr.GetFactory<ICustomerNode>().GetBiz(newCustomerNode.BizRef.ID);
            }
        }
        // Unlike the agent and vendor versions, a positive BizRefID wins here even when ID is 0,
        // and the newly built node is discarded.
        if (xId == 0 && xBizRefID == 0) return (ICustomerNode)newCustomerNode;
        // Example: GetCustomer(0, true, 0, 42) loads the customer whose BizRef ID is 42, and
        // GetCustomer(17, true, 0) loads node 17 through GetXNode.
        return (ICustomerNode?)((xBizRefID > 0) ? (await CPersistable.GetXAsync(CPersonMgr.CustomerFactory.NodeType, "{0}.BizRef.ID=" + xBizRefID)) as ICustomerNode : (await GetXNode(xId)));
    }

    public async Task<IList<IPersonNode>> GetVendors(bool xShowIdle = true)
    {
        // Vendors are the only tree list that respects xShowIdle: false adds the active-only
        // condition.
        var bizCnd = xShowIdle ? "" : Condition.GetActiveCondition("{0}");
        // Roots are filtered by the user's root IDs, as in the other tree list methods.
        var parentcnd = CPersonMgr.GetFactory<IVendor>().GetTreeCondition(ETreePart.Root, "{0}", Condition.MakeIn("{0}", CPersonMgr.GetFactory<IVendor>().GetUserRootIDs()));
        // bizCnd fills the business-record condition slot, so with xShowIdle false only active
        // vendors appear. Ordering and null handling match GetCustomers.
        return (await CPersonMgr.GetFactory<IVendor>().GetTreeListForUserAsync(null, parentcnd, bizCnd, true))?.OrderBy(a => a.CodeName).ToList();
    }
    /// <summary>
    /// Uses the same build-or-load logic as GetPurchaseAgent: ID 0 always returns the new node,
    /// even when a BizRefID is given.
    /// </summary>
    public async Task<IVendorNode?> GetVendor(int xId, bool xIsLeaf, int xParentID, int xBizRefID = 0)
    {
        ITreeNode? parentNode = (xParentID > 0 && xId == 0) ? await GetXNode(xParentID) : null;
        IPersonNode? newVendorNode = (xId != 0) ? null : !xIsLeaf ? CPersonMgr.VendorFactory.NewNode(parentNode) : CPersonMgr.VendorFactory.NewLeaf(parentNode);
        if (xId == 0)
        {
            if (xIsLeaf)
            {
                if (newVendorNode.BizRef == null)
                    newVendorNode.BizRef = (ITreeBiz)CPersonMgr.GetFactory<IVendorNode>().NewBiz(parentNode);
                else if (!newVendorNode.BizRef.IsNew)
                    newVendorNode.BizRef = (ITreeBiz)CPersonMgr.GetFactory<IVendorNode>().GetBiz(newVendorNode.BizRef.ID);
            }
        }
        // The result is hard-cast to IVendorNode?, so a loaded object of another type throws
        // instead of becoming null.
        return (IVendorNode?)((xId == 0) ? newVendorNode : (xBizRefID > 0) ? await CPersistable.GetXAsync(CPersonMgr.VendorFactory.NodeType, "{0}.BizRef.ID=" + xBizRefID) : (await GetXNode(xId)));

    }
    /// <summary>
    /// Loads an existing vendor by business-record ID when that is positive; it never builds a new
    /// node.
    /// </summary>
    public async Task<IVendorNode?> GetVendor(int xId, int xBizRefID = 0)
    {

        // Without a BizRefID, the record is loaded directly by ID as a person node, without the
        // tree's OnGetX step.
        return (IVendorNode?)(xBizRefID > 0 ? await CPersistable.GetXAsync(CPersonMgr.VendorFactory.NodeType, "{0}.BizRef.ID=" + xBizRefID) : await CPersistable.GetAsync<IPersonNode>(xId));

    }
    /// <summary>
    /// Deletes one customer node or leaf. It returns false only when the lookup gives null and
    /// throws when the customer factory does not allow deletion.
    /// </summary>
    public async Task<bool> DeleteCustomer(int xID, bool xIsLeaf)
    {
        // The second argument is always true, so the xIsLeaf parameter has no effect. With a
        // non-zero ID this loads the existing node.
        var person = await GetCustomer(xID, true, 0);
        var relatedFactory = CPersonMgr.GetFactory<ICustomer>();
        // With xID 0 the lookup returns a newly built leaf rather than null, so this early return
        // covers only IDs that do not load.
        if (person == null) return false;
        // The permission check runs after the lookup, so a missing record returns false even for
        // users who may not delete.
        if (!relatedFactory.AllowDelete) throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
        // Leaves are removed together with their business record. Group nodes are deleted on their
        // own.
        if (person?.IsLeaf ?? false)
        {
            await RunAsync(() => CTree<ITreeNode, ITreeLeaf, ITreeBiz>.DeleteLeafWithBizRef(relatedFactory, person));
        }
        else
        {
            // For a group node, DeleteAsync is awaited on the node directly. person cannot be null
            // here because of the earlier return.
            await person?.DeleteAsync();
        }
        // true only means the delete call returned without throwing; failures reach the caller as
        // exceptions.
        return true;
    }

    /// <summary>
    /// Passes the ID string unchanged to CPersonMgr.ConvertPersonType on RunAsync and returns true
    /// once it completes. Failures surface as exceptions rather than as false, and the manager
    /// decides what the default empty string selects.
    /// </summary>
    public async Task<bool> ConvertPersonType(string xPersonIDs ="")
    {
        return await RunAsync(() =>
        {
            CPersonMgr.ConvertPersonType(xPersonIDs);
            return true;
        });
    }
    /// <summary>
    /// Follows the same steps as DeleteCustomer, using GetVendor and the vendor factory.
    /// </summary>
    public async Task<bool> DeleteVendor(int xID, bool xIsLeaf)
    {
        // A non-zero ID loads the stored node, while ID 0 gives a freshly built leaf that then
        // takes the leaf delete path.
        var person = await GetVendor(xID, true, 0);
        var relatedFactory = CPersonMgr.GetFactory<IVendor>();
        if (person == null) return false;
        if (!relatedFactory.AllowDelete) throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
        if (person?.IsLeaf ?? false)
        {
            await RunAsync(() => CTree<ITreeNode, ITreeLeaf, ITreeBiz>.DeleteLeafWithBizRef(relatedFactory, person));
        }
        else
        {
            await person?.DeleteAsync();
        }
        return true;
    }
    /// <summary>
    /// Follows the same steps as DeleteCustomer, using the longer GetSaleAgent overload and the
    /// sale-agent factory.
    /// </summary>
    public async Task<bool> DeleteSaleAgents(int xID, bool xIsLeaf)
    {
        var person = await GetSaleAgent(xID, true, 0);
        var relatedFactory = CPersonMgr.GetFactory<ISaleAgent>();
        if (person == null) return false;
        if (!relatedFactory.AllowDelete) throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
        if (person?.IsLeaf ?? false)
        {
            await RunAsync(() => CTree<ITreeNode, ITreeLeaf, ITreeBiz>.DeleteLeafWithBizRef(relatedFactory, person));
        }
        else
        {
            await person?.DeleteAsync();
        }
        return true;
    }
    
    /// <summary>
    /// Follows the same steps as DeleteCustomer, using the longer GetPurchaseAgent overload and the
    /// purchase-agent factory.
    /// </summary>
    public async Task<bool> DeletePurchaseAgents(int xID, bool xIsLeaf)
    {
        var person = await GetPurchaseAgent(xID, true, 0);
        var relatedFactory = CPersonMgr.GetFactory<IPurchaseAgent>();
        if (person == null) return false;
        if (!relatedFactory.AllowDelete) throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
        if (person?.IsLeaf ?? false)
        {
            await RunAsync(() => CTree<ITreeNode, ITreeLeaf, ITreeBiz>.DeleteLeafWithBizRef(relatedFactory, person));
        }
        else
        {
            await person?.DeleteAsync();
        }
        return true;
    }
    
    public async Task<ICustomerNode?> SaveCustomer(ICustomerNode xCustomer, bool xIsNewSuSb = false, string xSubSbName = "", string xNewSubSbCode = "0", int SalePriceID = 0)
    {
        // Validation runs before saving, so a missing or non-leaf sub-account throws and nothing
        // is written. The sale price is linked only after a successful save and only when the ID
        // resolves.
        Validate(xCustomer, xIsNewSuSb, xSubSbName, xNewSubSbCode);
        // Save runs synchronously on the calling thread, and only after Validate has returned
        // without throwing.
        xCustomer?.Save();
        // GetAsync runs even for the default SalePriceID 0. A null result simply skips
        // SetSalePrice.
        var salePrice = await CPersistable.GetAsync<CSalePrice>(SalePriceID);
        if (salePrice != null)
           CCustomerSalePrice.SetSalePrice(xCustomer, salePrice);
        return xCustomer;
    }

    /// <summary>
    /// Performs the same checks as Validate: it resolves the sub-account through SubSbValidate,
    /// then validates the node for groups or the person record for leaves. Its default
    /// xNewSubSbCode is empty, and SubSbValidate converts the code only when xIsNewSuSb is true, so
    /// callers asking for a new sub-account must pass a numeric code.
    /// </summary>
    public void ValidateCustomer(DBSession dbs, IPersonNode? xPerson, bool xIsNewSuSb = false, string xNewSubSbName = "", string xNewSubSbCode = "")
    { 
        SubSbValidate(xPerson, xIsNewSuSb, xNewSubSbName, xNewSubSbCode);
        // Group nodes only get their own Validate. The person-specific steps below need a leaf
        // whose BizRef is an IPerson.
        if (!xPerson.IsLeaf) { xPerson?.Validate(); }
        else
        {
            // This flag is fixed to true, so the branch below that inherits or creates a
            // sub-account for a new person never runs.
            bool xChkOnFirstSave = true;
            var leaf = xPerson as IPersonLeaf;
            var person = xPerson?.BizRef as IPerson;
            if (xChkOnFirstSave)
            {
                // A person with no first or last name takes the new sub-account name as first
                // name, unless that name is one of the two generic catch-all names.
                if (person.FName.Empty() && person.LName.Empty() &&
                    !person.SubSbName.Empty() &&
                    !xNewSubSbName.CalrenorEqual("متفرقه") &&
                    !xNewSubSbName.CalrenorEqual("ساير"))
                person.FName = xNewSubSbName;
            }
            else if (person.IsNew)
            {
                if (leaf != null && leaf.Parent != null && (leaf.Parent as IPersonNode)?.SubSb != null && leaf.Parent.IsLeaf)
                    person.SubSb = (leaf.Parent as IPersonNode).SubSb;
                else
                    person.SubSb = leaf.GetNewSubSb();
            }
            // A newly created sub-account with no name takes the person's name, so it is never
            // saved unnamed.
            if ((person.SubSb).IsNew && (person.SubSb).Name.Empty())
            {
                 (person.SubSb).Name = person.Name;
            }
            // person.Validate runs after the name defaults above, so those defaults are in place
            // when validation checks the record.
            person.Validate();
            // The validated person is assigned back so the node saves the same instance.
            xPerson.BizRef = person;
        }
    }

    /// <summary>
    /// Validates, then saves synchronously and returns the same instance. Any exception from
    /// validation leaves the vendor unsaved.
    /// </summary>
    public IVendorNode? SaveVendor(IVendorNode xVendor, bool xIsNewSuSb = false, string xSubSbName = "", string xNewSubSbCode = "0")
    {
        Validate(xVendor, xIsNewSuSb, xSubSbName, xNewSubSbCode);
        xVendor?.Save();
        return xVendor;
    }

    /// <summary>
    /// Shared by every Save method. It first resolves and checks the sub-account, then either
    /// validates a group node or, for a leaf, fills name defaults, validates the business record
    /// and assigns it back to BizRef.
    /// </summary>
    public void Validate(IPersonNode xPerson, bool xIsNewSuSb = false, string xNewSubSbName = "", string xNewSubSbCode = "0")
    {
        SubSbValidate(xPerson, xIsNewSuSb, xNewSubSbName, xNewSubSbCode);
        if (!xPerson.IsLeaf) { xPerson?.Validate(); }
        else
        {
            // Fixed to true as in ValidateCustomer, so only the name-default branch is taken.
            bool xChkOnFirstSave = true;
            var leaf = xPerson as IPersonLeaf;
            var person = xPerson?.BizRef as IPerson;
            if (xChkOnFirstSave)
            {
                // Example: a person with blank first and last names, a non-empty SubSbName and
                // xNewSubSbName "Main" ends up with FName "Main". The check reads
                // person.SubSbName, but the value assigned is xNewSubSbName.
                if (person.FName.Empty() && person.LName.Empty() &&
                    !person.SubSbName.Empty() &&
                    !xNewSubSbName.CalrenorEqual("متفرقه") &&
                    !xNewSubSbName.CalrenorEqual("ساير"))
                    person.FName = xNewSubSbName;
            }
            else if (person.IsNew)
            {
                if (leaf != null && leaf.Parent != null && (leaf.Parent as IPersonNode)?.SubSb != null && leaf.Parent.IsLeaf)
                    person.SubSb = (leaf.Parent as IPersonNode).SubSb;
                else
                    person.SubSb = leaf.GetNewSubSb();
            }
            // SubSb was set and checked for null by SubSbValidate earlier in this method, so it
            // can be read directly here.
            if ((person.SubSb).IsNew && (person.SubSb).Name.Empty())
            {
                (person.SubSb).Name = person.Name;
            }
            person.Validate();
            xPerson.BizRef = person;
        }
    }

    /// <summary>
    /// Chooses the sub-account for a leaf's person record. With xIsNewSuSb false, the leaf's
    /// current SubSb is copied to the person. With true, the code picks between a fresh auto-coded
    /// account, an existing account found by code, and a new account with that code. Every path
    /// ends by requiring a non-null leaf sub-account.
    /// </summary>
    public void SubSbValidate(IPersonNode? xPerson, bool xIsNewSuSb = false, string xNewSubSbName = "", string xNewSubSbCode = "0")
    {
        // Only leaves have their own sub-account. Group nodes pass through unchanged.
        if (!xPerson.IsLeaf) return;
        var leaf = xPerson as IPersonLeaf;
        var person = xPerson?.BizRef as IPerson;

        // Example: xIsNewSuSb true with code "0" and name "North" gives a fresh account named
        // North, while code "1203" first looks up account 1203.
        if (xIsNewSuSb)
        {
            // Code 0 means a new sub-account with an automatic code. xNewSubSbCode must be
            // numeric, or Convert.ToInt64 throws.
            if (Convert.ToInt64(xNewSubSbCode) == 0)
            {
                // GetNewSubSb on the leaf supplies the new account. Only its name is set here, so
                // its code is whatever that call gave it.
                person.SubSb = leaf.GetNewSubSb();
                person.SubSb.Name = xNewSubSbName;
            }
            else
            {
                // An existing sub-account with the given code is reused, and the passed name is
                // ignored. Otherwise a new one is made with that exact code and name.
                var existingCSubSb = CTree<CSubSb>.GetByCode(Convert.ToInt64(xNewSubSbCode));
                if (existingCSubSb != null)
                {
                    person.SubSb = existingCSubSb;
                }
                else
                {
                    person.SubSb = leaf.GetNewSubSb();
                    person.SubSb.Code = Convert.ToInt64(xNewSubSbCode);
                    person.SubSb.Name = xNewSubSbName;
                }
            }
        }
        else
        { person.SubSb = leaf.SubSb; }

        // Reached on every path, so a leaf with no sub-account fails here before anything is
        // saved. Translate formats the message with the person's name.
        if (person.SubSb == null)
            throw new Exception("تفصيلي مرتبط با شخص با نام {0} انتخاب نشده است!".Translate(person.Name));

        // Persons may only post to leaf sub-accounts. A group sub-account is rejected.
        if (!person.SubSb.IsLeaf)
            throw new Exception(person.SubSb.IsNotLeafErrorText(person.Name));
    }
    
    /// <summary>
    /// Uses the same validate-then-save sequence as SaveVendor, applied to a sale-agent node.
    /// </summary>
    public IPersonNode? SaveSaleAgents(IPersonNode xAgent, bool xIsNewSuSb = false, string xSubSbName = "", string xNewSubSbCode = "0")
    {
        Validate(xAgent, xIsNewSuSb, xSubSbName, xNewSubSbCode);
        xAgent?.Save();
        return xAgent;
    }
    
    /// <summary>
    /// Uses the same validate-then-save sequence as SaveVendor, applied to a purchase-agent node.
    /// </summary>
    public IPersonNode? SavePurchaseAgents(IPersonNode xPurchaseAgent, bool xIsNewSuSb = false, string xSubSbName = "", string xNewSubSbCode = "0")
    {
        Validate(xPurchaseAgent, xIsNewSuSb, xSubSbName, xNewSubSbCode);
        xPurchaseAgent?.Save();
        return xPurchaseAgent;
    }

    /// <summary>
    /// Loads both customers, checks that both exist and that the IDs differ, then passes them to
    /// CustomerFactory.Merge as source and destination on RunAsync.
    /// </summary>
    public async Task<IPersonNode?> MergeCustomer(int xSourceID, int xDestinationID)
    {
        // Passing true and parent 0 with a non-zero ID loads the stored node. An ID of 0 yields a
        // new unsaved leaf, which the null checks below do not reject.
        var srcNode = await GetCustomer(xSourceID, true, 0);
        var dstNode = await GetCustomer(xDestinationID, true, 0);

        // The existence checks run before the same-ID check, so merging a missing ID with itself
        // reports it as missing.
        if (srcNode == null) throw new Exception(" مشتري مبدا نامشخص است");
        if (dstNode == null) throw new Exception(" مشتري مقصد نامشخص است");
        if (xSourceID == xDestinationID) throw new Exception("مشتري مبدا و مقصد يکسان است");

        await RunAsync(() => CPersonMgr.CustomerFactory.Merge(srcNode, dstNode));
        // The destination node is returned as loaded before the merge and is not reloaded.
        return dstNode;
    }
    
    /// <summary>
    /// Applies the same checks, in the same order, as MergeCustomer, using GetVendor and
    /// VendorFactory.
    /// </summary>
    public async Task<IPersonNode?> MergeVendor(int xSourceID, int xDestinationID)
    {
        var srcNode = await GetVendor(xSourceID, true, 0);
        var dstNode = await GetVendor(xDestinationID, true, 0);

        if (srcNode == null) throw new Exception(" فروشنده مبدا نامشخص است");
        if (dstNode == null) throw new Exception(" فروشنده مقصد نامشخص است");
        if (xSourceID == xDestinationID) throw new Exception("فروشنده مبدا و مقصد يکسان است");

        await RunAsync(() => CPersonMgr.VendorFactory.Merge(srcNode, dstNode));
        // As in MergeCustomer, the destination is returned as it was loaded before the merge.
        return dstNode;
    }
    
    /// <summary>
    /// Applies the same checks, in the same order, as MergeCustomer, using the longer GetSaleAgent
    /// overload and the sale-agent factory.
    /// </summary>
    public async Task<IPersonNode?> MergeSaleAgent(int xSourceID, int xDestinationID)
    {
        var srcNode = await GetSaleAgent(xSourceID, true, 0);
        var dstNode = await GetSaleAgent(xDestinationID, true, 0);

        if (srcNode == null) throw new Exception(" عامل فروش مبدا نامشخص است");
        if (dstNode == null) throw new Exception(" عامل فروش مقصد نامشخص است");
        if (xSourceID == xDestinationID) throw new Exception("عامل فروش مبدا و مقصد يکسان است");

        await RunAsync(() => CPersonMgr.GetFactory<ISaleAgent>().Merge(srcNode, dstNode));
        return dstNode;
    }

    /// <summary>
    /// Applies the same checks, in the same order, as MergeCustomer, using the longer
    /// GetPurchaseAgent overload and the purchase-agent factory.
    /// </summary>
    public async Task<IPersonNode?> MergePurchaseAgent(int xSourceID, int xDestinationID)
    {
        var srcNode = await GetPurchaseAgent(xSourceID, true, 0);
        var dstNode = await GetPurchaseAgent(xDestinationID, true, 0);

        if (srcNode == null) throw new Exception(" كارپرداز مبدا نامشخص است");
        if (dstNode == null) throw new Exception(" كارپرداز مقصد نامشخص است");
        if (xSourceID == xDestinationID) throw new Exception("كارپرداز مبدا و مقصد يکسان است");

        await RunAsync(() => CPersonMgr.GetFactory<IPurchaseAgent>().Merge(srcNode, dstNode));
        return dstNode;
    }

    /// <summary>
    /// Saves the work type on RunAsync and returns the same instance. A null argument skips the
    /// save and comes back as null.
    /// </summary>
    public async Task<CPersonWorkType> SavePersonWorkType(CPersonWorkType xPersonWorkType)
    {
        await RunAsync(() =>
        {
            xPersonWorkType?.Save();
        });
        return xPersonWorkType;
    }

    /// <summary>
    /// Fetches every work type through CPersonWorkType.GetList on RunAsync.
    /// </summary>
    public async Task<IList<CPersonWorkType>> GetPersonWorkTypes()
    {
        return await RunAsync(() => CPersonWorkType.GetList());
    }
    /// <summary>
    /// Returns false when the ID does not load. With ID 0, GetPersonWorkType returns a new unsaved
    /// object, so DeleteAsync is called on that and true is returned.
    /// </summary>
    public async Task<bool> DeletePersonWorkType(int xID)
    {
        var PersonWorkType = await GetPersonWorkType(xID);
        if (PersonWorkType == null) return false;
        await PersonWorkType?.DeleteAsync();
        return true;
    }
    /// <summary>
    /// A non-zero ID is looked up with a condition string built from the integer, in the same way
    /// as the BizRef lookups above.
    /// </summary>
    public async Task<CPersonWorkType> GetPersonWorkType(int xId = 0)
    {
        // ID 0 returns a new unsaved work type instead of looking one up.
        return await RunAsync(() => (xId == 0) ? new CPersonWorkType() : CPersonWorkType.Get<CPersonWorkType>("{0}.ID=" + xId));
    }
    /// <summary>
    /// Maps a lookup's factory to a short key such as "Customer" or "Vendor". A null LookupInfo or
    /// a null Factory gives an empty string.
    /// </summary>
    public string GetRelatedKeyToFactory(LookupInfo? xLookupInfo)
    {
        if (xLookupInfo?.Factory == null)
            return ""; else
        {
            var relatedKey = "";
            // Factories are compared by reference against the manager's instances. Any other
            // factory gives an empty key.
            if (xLookupInfo.Factory == CPersonMgr.GetFactory<ICustomer>())
                relatedKey = "Customer";
            else if (xLookupInfo.Factory == CPersonMgr.GetFactory<IVendor>())
                relatedKey = "Vendor";
            else if (xLookupInfo.Factory == CPersonMgr.GetFactory<IPurchaseAgent>())
                relatedKey = "PurchaseAgent";
            else if (xLookupInfo.Factory == CPersonMgr.GetFactory<ISaleAgent>())
                relatedKey = "SaleAgent";
            else if (xLookupInfo.Factory == CPersonMgr.GetFactory<IPerson>())
                relatedKey = "Person";
            return relatedKey;
        }
    }
    /// <summary>
    /// Imports spreadsheet rows into the person tree named by xTreeType. Each row is mapped by
    /// column position into a PersonExcelItemDto, then PersonExcelHandler.Save does the work and
    /// reports per-row messages. Mapping and saving run inside one RunAsync call, and ToList forces
    /// every row to be parsed first, so a parse error in any row aborts the import before anything
    /// is saved.
    /// </summary>
    public async Task<object> SavePersonFromExcel(List<ViewModel> xModels, string xTreeType, bool xUseSubsbCode, EPersonType xPersonType, bool xUpdateExisting, int xSubSbID=0)
    {
        return await RunAsync(() =>
        {
            // RowNumber is read by key and must be an integer. Every other field is read by
            // position through PersonProp, and only column 1 is numeric: blank gives GroupCode1 0,
            // and anything else must parse as a long. Example: a row whose first value is "12" and
            // sixth value is "Ali" gives GroupCode1 12 and Name "Ali".
            var rows =
                xModels.Select(vm => new PersonExcelItemDto()
                {
                    RowIndex = int.Parse($"{vm["RowNumber"]}"),
                    GroupCode1 = (Empty(PersonProp(vm, 1)) ? 0 : long.Parse(PersonProp(vm, 1))),
                    RootNodeName = PersonProp(vm, 2),
                    SubNodeCode = PersonProp(vm, 3),
                    SubNodeName = PersonProp(vm, 4),
                    Code = PersonProp(vm, 5),
                    Name = PersonProp(vm, 6),
                    LName = PersonProp(vm, 7),
                    SSN = PersonProp(vm, 8),
                    EcoCode = PersonProp(vm, 9),
                    Tel = PersonProp(vm, 10),
                    Mobile = PersonProp(vm, 11),
                    Mobile2 = PersonProp(vm, 12),
                    State = PersonProp(vm, 13),
                    City = PersonProp(vm, 14),
                    PostalCode = PersonProp(vm, 15),
                    Address = PersonProp(vm, 16),
                    Address2 = PersonProp(vm, 17),
                    Comments = PersonProp(vm, 18),
                    vals0 = PersonProp(vm, 19),
                    vals1 = PersonProp(vm, 20),
                    vals2 = PersonProp(vm, 21),
                    vals3 = PersonProp(vm, 22),
                    vals4 = PersonProp(vm, 23),
                    WorkType = PersonProp(vm, 24),
                    SubsbCode = PersonProp(vm, 25),
                    JointVenture = ToBooleanFa(PersonProp(vm, 26)),
                    Foreign = ToBooleanFa(PersonProp(vm, 27)),
                }).ToList();
            // Both lists are filled by PersonExcelHandler.Save through out parameters and returned
            // to the caller as per-row messages and successes.
            List<string> messages = new(), succeeded = new();
            // The tree-type name is resolved here through the injected factory.
            var treeFactory = _webTreeTypeFactory.GetTreeType(xTreeType);
            // xSubSbID defaults to 0. Whatever GetX returns for it is handed to the handler as the
            // sub-account.
            var subSb = CPersistable.GetX<CSubSb>(xSubSbID);
            // The tree type string selects the factory. The cast throws if that factory is not an
            // IPersonFactory. The real/legal flag is passed as a bool, so any person type other
            // than Real is treated as not real.
            var customers = PersonExcelHandler.Save(rows, (IPersonFactory)treeFactory, out messages, out succeeded, xUseSubsbCode, xPersonType == EPersonType.Real, xUpdateExisting , subSb);
            // Status_Code is always 0 here. Per-row failures are reported only through the message
            // list.
            return new { Status_Code = 0, Messeages = messages, Successed = succeeded };
        });
    }
    /// <summary>
    /// Reads a column value by its position among the row's keys instead of by key name.
    /// </summary>
    static string PersonProp(ViewModel vm, int colIndex)
    {
        // Columns are 1-based and picked by key position, so the spreadsheet column order must
        // match the key insertion order of each row model. An out-of-range index yields an empty
        // string rather than throwing.
        if ((colIndex - 1) < 0 || (colIndex - 1) >= vm.Keys.Count)
            return "";
        // A present key whose value is null returns null here, not an empty string, so callers
        // that parse the result must cope with null as well as empty.
        return vm[vm.Keys.ElementAt(colIndex - 1)]?.ToString();
    }
    static bool ToBooleanFa(string val)
    {
        // Accepts "True"/"false" through bool.TryParse, and otherwise treats only the Persian word
        // for "has" or a case-insensitive "true" as true. Any other text, including empty or null,
        // gives false.
        return bool.TryParse(val, out var b) ? b : (val == "دارد" || string.Equals(val, "true", StringComparison.OrdinalIgnoreCase));
    }
}
