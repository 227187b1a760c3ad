/*
 * Extends ISaleAgent, so a shipping agent also has IsDebited and Percent, and adds CarPlak and
 * Introducer; the repeated base interfaces add no members.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Classic;

namespace Solvorio.Person
{
    [TagDescription("پيک")]
    public interface IShippingAgent : ISaleAgent, IPerson, Solvorio.Tree.ITreeBiz,
        IPersistable, IBizObject, IAttachmentMaster, ILifecycle, ICurrencyable, ILoggable
    {
        string CarPlak { get; set; }
        string Introducer { get; set; }
    }
}
