// Missing marker interface written from its callers (CPersonLeaf, 012 CPurchaseMgr.MergeVendors): a person leaf under the vendor role.
namespace Solvorio.Person
{
    public interface IVendorLeaf : IPersonLeaf
    {
    }
}
