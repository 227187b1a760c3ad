/*
 * Contract for a customer record: the common person contracts plus credit amount, discount
 * percentage, delivery address and shop name.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Classic;

namespace Solvorio.Person
{
    [TagDescription("مشتري", "مشتريان")]
    public interface ICustomer : IPerson, Solvorio.Tree.ITreeBiz,
        IPersistable, IBizObject, IAttachmentMaster, ILifecycle, ICurrencyable, ILoggable
    {
        double CreditAmount { get; set; }
        /// <summary>
        /// Stored as a double, like CreditAmount.
        /// </summary>
        double DiscountPercent { get; set; }
        string DeliveryAddress { get; set; }
        string ShopName { get; set; }
    }
}
