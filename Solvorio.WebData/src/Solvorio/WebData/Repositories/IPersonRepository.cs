/*
 * Declares the contract for reading, converting, saving, deleting and merging person records of
 * several kinds (customers, vendors, sale agents and purchase agents), plus person work types.
 * Most lookups and changes return tasks. The conversions between IPersonNode or IPerson and
 * ViewModel are synchronous, and so are SaveVendor, SaveSaleAgents and SavePurchaseAgents. Callers
 * depend only on these signatures and their default values.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Tree;
using Solvorio.WebData.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace Solvorio.WebData.Repositories;

public interface IPersonRepository {

    /// <summary>
    /// xShowIdle defaults to true on these list getters, so a call with no argument passes true.
    /// </summary>
    Task<IList<IPersonNode>> GetCustomers(bool xShowIdle = true);
    Task<IList<ViewModel>> GetPersons(bool xShowIdle = true);
    Task<IList<IPersonNode>> GetSaleAgents(bool xShowIdle = true);
    /// <summary>
    /// Each kind has two overloads: this one also takes isIdle and parentID, the shorter one takes
    /// only iD, and in both bizRefID is 0 when omitted.
    /// </summary>
    Task<IPersonNode> GetSaleAgent(int iD, bool isIdle, int parentID, int bizRefID = 0);
    Task<IPersonNode> GetSaleAgent(int iD, int bizRefID = 0);
    Task<IList<IPersonNode>> GetPurchaseAgents(bool xShowIdle = true);
    /// <summary>
    /// This overload takes an IPersonNode and an optional xGetPath flag that defaults to false; the
    /// next one takes a plain IPerson and has no path flag.
    /// </summary>
    ViewModel ConvertPersonToViewModel(IPersonNode personNode, bool xIsList, bool xGetPath = false);
    ViewModel ConvertPersonToViewModel(IPerson xPerson, bool xIsList);
    /// <summary>
    /// Takes the existing node together with the model and returns a task, unlike the two
    /// synchronous conversions above.
    /// </summary>
    Task<IPersonNode> ConvertViewModelToPerson(IPersonNode xPerson, ViewModel xModel);
    Task<IPersonNode> GetPurchaseAgent(int iD, bool isIdle, int parentID, int bizRefID = 0);
    Task<IPersonNode> GetPurchaseAgent(int iD, int bizRefID = 0);
    Task<ICustomerNode> GetCustomer(int iD, bool isIdle, int parentID, int bizRefID = 0);
    Task<ICustomerNode> GetCustomer(int iD, int bizRefID = 0);
    Task<IList<IPersonNode>> GetVendors(bool xShowIdle = true);
    Task<IVendorNode> GetVendor(int iD, bool isIdle, int parentID, int bizRefID = 0);
    Task<IVendorNode> GetVendor(int iD, int bizRefID = 0);
    Task<bool> DeleteCustomer(int xID, bool xIsLeaf = false);
    Task<bool> DeleteVendor(int xID, bool xIsLeaf = false);
    Task<bool> DeleteSaleAgents(int xID, bool xIsLeaf = false);
    Task<bool> DeletePurchaseAgents(int xID, bool xIsLeaf = false);
    /// <summary>
    /// SaveCustomer is the only asynchronous save and the only one with SalePriceID (default 0).
    /// All four saves take xIsNewSuSb, which defaults to false, with empty-string defaults for
    /// xNewSubSbName and xNewSubSbCode.
    /// </summary>
    Task<ICustomerNode> SaveCustomer(ICustomerNode xCustomer, bool xIsNewSuSb = false, string xNewSubSbName = "", string xNewSubSbCode = "", int SalePriceID = 0);
    IVendorNode SaveVendor(IVendorNode xVendor, bool xIsNewSuSb = false, string xNewSubSbName = "", string xNewSubSbCode = "");
    IPersonNode SaveSaleAgents(IPersonNode xPerson, bool xIsNewSuSb = false, string xNewSubSbName = "", string xNewSubSbCode = "");
    IPersonNode SavePurchaseAgents(IPersonNode xPerson, bool xIsNewSuSb = false, string xNewSubSbName = "", string xNewSubSbCode = "");
    Task<IPersonNode> MergeCustomer(int xSourceID, int xDestinationID);
    /// <summary>
    /// The ids arrive as one string, empty by default.
    /// </summary>
    Task<bool> ConvertPersonType(string xPersonIDs = "");
    Task<IPersonNode> MergeVendor(int xSourceID, int xDestinationID);
    Task<IPersonNode> MergeSaleAgent(int xSourceID, int xDestinationID);
    Task<IPersonNode> MergePurchaseAgent(int xSourceID, int xDestinationID);
    Task<CPersonWorkType> SavePersonWorkType(CPersonWorkType xPersonWorkType);
    Task<CPersonWorkType> GetPersonWorkType(int xId);
    Task<bool> DeletePersonWorkType(int xID);
    Task<IList<CPersonWorkType>> GetPersonWorkTypes();
    string GetRelatedKeyToFactory(LookupInfo xLookupInfo);
    /// <summary>
    /// Returns Task&lt;object&gt;, so the caller must cast the result; xSubSbID defaults to 0.
    /// </summary>
    Task<object> SavePersonFromExcel(System.Collections.Generic.List<ViewModel> xModels, string xTreeType, bool xUseSubsbCode, EPersonType xPersonType, bool xUpdateExisting, int xSubSbID = 0);
}
