/*
 * Persistent tree node for persons, exposing its EPersonType, three separately settable flags
 * (IsReal, IsLegal, IsBoth) and a CSubSb.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Classic;

namespace Solvorio.Person
{
    public interface IPersonNode : Solvorio.Tree.ITreeNode,
        IPersistable, IBizObject
    {
        EPersonType PersonType { get; set; }
        bool IsReal { get; set; }
        bool IsLegal { get; set; }
        bool IsBoth { get; set; }
        CSubSb SubSb { get; set; }
    }
}
