/*
 * Contract for a delivery agent: the common person contracts plus CarPlak and Introducer strings,
 * which IShippingAgent also declares.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Classic;

namespace Solvorio.Person
{
    public interface IDeliveryAgent : IPerson, Solvorio.Tree.ITreeBiz,
        IPersistable, IBizObject, IAttachmentMaster, ILifecycle, ICurrencyable, ILoggable
    {
        string CarPlak { get; set; }
        string Introducer { get; set; }
    }
}
