/*
 * Contract for a purchase agent: the common person contracts plus a single Percent value.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Classic;

namespace Solvorio.Person
{
    [TagDescription("کارپرداز")]
    public interface IPurchaseAgent : IPerson, Solvorio.Tree.ITreeBiz,
        IPersistable, IBizObject, IAttachmentMaster, ILifecycle, ICurrencyable, ILoggable
    {
        /// <summary>
        /// A double, as in ISaleAgent.
        /// </summary>
        double Percent { get; set; }
    }
}
