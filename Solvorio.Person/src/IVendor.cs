/*
 * Contract for a vendor: the common person contracts plus debit amount, activity field and shop
 * name.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Classic;

namespace Solvorio.Person
{
    [TagDescription("فروشنده", "فروشندگان")]
    public interface IVendor : IPerson, Solvorio.Tree.ITreeBiz,
        IPersistable, IBizObject, IAttachmentMaster, ILifecycle, ICurrencyable, ILoggable
    {
        double DebitAmount { get; set; }
        string ActivityField { get; set; }
        /// <summary>
        /// Matches ICustomer.ShopName in name and type.
        /// </summary>
        string ShopName { get; set; }
    }
}
