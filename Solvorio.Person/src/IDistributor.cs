// A role interface: a CPersonMgr factory tag, implemented by CPerson; same shape as ISaleAgent.
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Classic;

namespace Solvorio.Person
{
    [TagDescription("توزيع کننده")]
    public interface IDistributor : IPerson, Solvorio.Tree.ITreeBiz,
        IPersistable, IBizObject, IAttachmentMaster, ILifecycle, ICurrencyable, ILoggable
    {
    }
}
