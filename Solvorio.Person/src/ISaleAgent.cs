/*
 * Contract for a sale agent: the common person contracts plus IsDebited and Percent;
 * IShippingAgent builds on it.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Classic;

namespace Solvorio.Person
{
    [TagDescription("عامل فروش", "عوامل فروش")]
    public interface ISaleAgent : IPerson, Solvorio.Tree.ITreeBiz,
        IPersistable, IBizObject, IAttachmentMaster, ILifecycle, ICurrencyable, ILoggable
    {
        bool IsDebited { get; set; }
        double Percent { get; set; }
    }
}
